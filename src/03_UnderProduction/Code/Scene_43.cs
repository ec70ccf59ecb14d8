/*
 * Runs a scene with one exit and a "HOG Church Dorm" button that leads to a separate scene. The
 * flashlight's saved item state decides whether the button is offered. While the flashlight is
 * Hidden, PreviousScene shows the button with its sparkle and wires its handlers. Once it is
 * Obtained, both are hidden. A click goes through CheckDropItem to LoadLevel, which calls CallHOG
 * and loads the "HOG Church Dorm" scene, but only while the flashlight is still Hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene43 : SceneBase
{
    #region Variable
    /// <summary>
    /// Button that opens the "HOG Church Dorm" scene. Its handlers are attached in PreviousScene,
    /// not in SetDelegate, and only while the flashlight is Hidden.
    /// </summary>
    public UIButton hogChurchDorm;
    #endregion

    public override void SetGameMode()
    {
        base.SetGameMode();
    }

    public override void PreviousScene()
    {
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 43";

        // Only Hidden and Obtained are handled. Any other flashlight state leaves the button and
        // sparkle as they are.
        if (_GameSaveLoad.GameData().itemState.flashlight.itemState == ItemState.Hidden)
        {
            ShowParticleHOGSparkle(true);
            hogChurchDorm.Hide(false);
            hogChurchDorm.SetInputDelegate(ChangeCursor);
            hogChurchDorm.SetValueChangedDelegate(CheckDropItem);
        }
        else if (_GameSaveLoad.GameData().itemState.flashlight.itemState == ItemState.Obtained)
        {
            ShowParticleHOGSparkle(false);
            hogChurchDorm.Hide(true);
        }
    }

    public override IEnumerator LoadAllSound()
    {
        return base.LoadAllSound();
    }
    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("church_cloister");
        }
        if (name == "PopUp Carpet")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
        // Hovering the button gives the zoom cursor and shows its label.
        if (name == "HOG Church Dorm")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
            showText.ShowTextBox("HOG_Church_Dorm");
        }
        if (name == "Prevent PopUp Click")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
    }
    public override void CheckDropItem(IUIObject obj)
    {
        base.CheckDropItem(obj);

        // HOG Church Dorm
        if (obj.name == "HOG Church Dorm" && interfaceController.objToDrag == null)
        {
            LoadLevel(obj);
        }
    }

    public override void DropEvent(UIButton obj)
    {
        string nameItem = string.Empty;
        UIButton objectTemp = null;

        nameItem = obj.name;
        objectTemp = obj.Data as UIButton;

        #region obj.name Click_Banana
        if (nameItem == obj.name && objectTemp.name.ToLower() == string.Empty)
        {
        }
        #endregion

        base.DropEvent(obj);
    }
    public override void GetItem(IUIObject obj)
    {
        base.GetItem(obj);
    }
    public override void SetDelegate()
    {
        base.SetDelegate();
    }
    public override void RemoveDelegate()
    {
        base.RemoveDelegate();
    }

    public override void ShowPopUp(IUIObject obj)
    {
        base.ShowPopUp(obj);
    }
    public override void SetPopUpDelegate()
    {
        base.SetPopUpDelegate();
    }
    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
    {
        base.PopUpPanelFinish(panel, transision);
    }
    public override void RemovePopUpDelegate()
    {
        base.RemovePopUpDelegate();

    }
    public override void ClosePopUp()
    {
        base.ClosePopUp();
    }

    public override void ClickEvent(IUIObject obj)
    {
        base.ClickEvent(obj);
    }

    /// <summary>
    /// "Bottom Location" returns to Scene 42.
    /// </summary>
    public override void LoadLevel(string name)
    {
        // Back To Cloister
        if (name == "Bottom Location")
        {
            loadName = "Scene 42";
            Application.LoadLevel(loadName);
        }

        // Call HOG
        if (name == "HOG Church Dorm" && _GameSaveLoad.GameData().itemState.flashlight.itemState == ItemState.Hidden)
        {
            CallHOG();

            loadName = "HOG Church Dorm";
            Application.LoadLevel(loadName);
        }
    }
    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);
    }
}
