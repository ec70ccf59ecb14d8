/*
 * Runs a scene with three exits and no objects of its own. It sets a hover cursor and a location
 * label for each exit and the pop-up triggers. LoadLevel maps the exits to Scene 41, Scene 43 and
 * Scene 44. Every other event, delegate and pop-up call goes to SceneBase unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene42 : SceneBase
{
    public override void SetGameMode()
    {
        base.SetGameMode();
    }
    public override void PreviousScene()
    {
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 42";
    }
    public override IEnumerator LoadAllSound()
    {
        return base.LoadAllSound();
    }
    /// <summary>
    /// Each name is checked independently. "PopUp Carpet" and "Prevent PopUp Click" only change the
    /// cursor and show no label.
    /// </summary>
    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("church_outside");
        }
        if (name == "Right Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
            showText.ShowTextBox("church_hostel");
        }
        if (name == "Up Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("church_bastipmal_font");
        }
        if (name == "PopUp Carpet")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
        if (name == "Prevent PopUp Click")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
    }
    public override void CheckDropItem(IUIObject obj)
    {
        base.CheckDropItem(obj);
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

        // Drop handling here is done by SceneBase.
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
    /// "Bottom Location" goes back to Scene 41, "Right Location" to Scene 43 and "Up Location" to
    /// Scene 44. Any other name loads nothing and leaves loadName unchanged.
    /// </summary>
    public override void LoadLevel(string name)
    {
        if (name == "Bottom Location")
        {
            loadName = "Scene 41";
            Application.LoadLevel(loadName);
        }

        if (name == "Right Location")
        {
            loadName = "Scene 43";
            Application.LoadLevel(loadName);
        }

        if (name == "Up Location")
        {
            loadName = "Scene 44";
            Application.LoadLevel(loadName);
        }
    }
    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);
    }
}
