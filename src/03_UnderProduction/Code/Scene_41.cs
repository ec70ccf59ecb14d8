/*
 * Runs the scene with the cemetery gate, where clicking the gate opens a pop-up panel. The first
 * time the pop-up opens, it advances the objectives, plays a five-second animation of Annie's
 * shadow and saves triggerGateScene41, so later openings keep the shadow hidden. PreviousScene
 * finds the buttons by hierarchy path. SetDelegate and the input handlers use those fields, so
 * PreviousScene has to run before them. While the pop-up is open, the panel's two buttons and
 * CheckGate are clickable and the scene exits in nextLocation are not. PopUpPanelClose swaps this
 * back and releases the input lock that the close click took.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Scene41 : SceneBase
{
    #region Variable

    // Gate To Cemetery
    protected UIButton gateToCemetery;
    /// <summary>
    /// Pop-up shown when the gate is clicked. Its GameObject name is the prefix for the Find paths
    /// of the three buttons inside it, so it has to be found before them.
    /// </summary>
    protected UIPanel panelToCemetery;
    /// <summary>
    /// Shadow sprite that only moves and fades on the first opening. It is re-hidden on every
    /// opening once triggerGateScene41 is true.
    /// </summary>
    protected UIButton AnnieToCemetery;

    /// <summary>
    /// Upper button inside the pop-up. It only plays a sound and shows a comment, while the lower
    /// button closes the panel. Both colliders are sized in SetDelegate and enabled only while the
    /// pop-up is open.
    /// </summary>
    protected UIButton PanelUpLocation;
    protected UIButton PanelBottomLocation;

    #endregion

    public override void SetGameMode()
    {
        base.SetGameMode();
    }
    public override void PreviousScene()
    {
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 41";

        interfaceController.UpdateJournal(32);

        // Setup Button
        gateToCemetery = GameObject.Find("Scene 41/Background Manager/Panel Background/Click_Gate").GetComponent<UIButton>();

        // Panel to Cemetery
        panelToCemetery = GameObject.Find("Scene 41/PopUp Gate Manager/Panel PopUp").GetComponent<UIPanel>();

        // Annie to Cemetery
        AnnieToCemetery = GameObject.Find(panelToCemetery.name + "/Annie Shadow").GetComponent<UIButton>();

        // Built paths resolve to, for example, "Panel PopUp/Bottom", so PanelBottomLocation.name
        // is "Bottom" and PanelUpLocation.name is "Gate Church". SetCursorOrShowTextMode and
        // CheckDropItem compare hovered names against these.
        PanelBottomLocation = GameObject.Find(panelToCemetery.name + "/Bottom").GetComponent<UIButton>();
        PanelUpLocation = GameObject.Find(panelToCemetery.name + "/Gate Church").GetComponent<UIButton>();

    }

    public override IEnumerator LoadAllSound()
    {
        return base.LoadAllSound();
    }

    /// <summary>
    /// Each check is a separate if, not an else-if chain, so a name matching more than one check
    /// ends with the status of the last match. "Bottom Location" and "Up Location" are the scene
    /// exits and also show a location label.
    /// </summary>
    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("intersection_anniehouse_church");
        }
        if (name == "Up Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("church_cloister");
        }
        if (name == gateToCemetery.name)
        {
            // Before the gate sequence has played, the gate shows the zoom cursor. After it has
            // played, the gate shows the up cursor.
            if (_GameSaveLoad.GameData().triggerGateScene41 == false)
            {
                GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
            }
            else if (_GameSaveLoad.GameData().triggerGateScene41 == true)
            {
                GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            }
        }
        if (name == "CheckGate")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
        }
        if (name == "Prevent PopUp Click")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
        if (name == PanelBottomLocation.name)
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
        if (name == PanelUpLocation.name)
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
        }
    }

    public override void CheckDropItem(IUIObject obj)
    {
        base.CheckDropItem(obj);

        // Clicks only act when no inventory item is being dragged.
        if (interfaceController.objToDrag == null)
        {
            if (obj.name == gateToCemetery.name)
            {
                // Open Panel
                panelToCemetery.AddTempTransitionDelegate(PopUpPanelFinish);
                // The finish callback is attached before BringIn, so PopUpPanelFinish is in place
                // when the transition completes.
                panelToCemetery.BringIn();
            }
            // When Click on Panel Gate Church
            else if (obj.name == PanelUpLocation.name)
            {
                interfaceController.PlaySFX("S41_ClickGate");
                showComment.ShowComment("find_other_way_to_cemetery");
            }
            // When Click on Panel Bottom // Close Panel
            else if (obj.name == PanelBottomLocation.name)
            {
                // Input and cursor stay locked during the dismiss transition. PopUpPanelClose
                // restores them when it ends.
                UIManager.instance.LockInput();
                CustomCursor.HideCursor(true);
                panelToCemetery.AddTempTransitionDelegate(PopUpPanelClose);
                panelToCemetery.Dismiss();
            }
            else if (obj.name == "CheckGate")
            {
                interfaceController.PlaySFX("S41_ClickGate");
                showStaticComment.ShowStaticComment("find_other_way_to_cemetery");
            }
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

        gateToCemetery.SetInputDelegate(ChangeCursor);
        gateToCemetery.SetValueChangedDelegate(CheckDropItem);

        // Set PopUp Panel
        PanelBottomLocation.GetComponent<BoxCollider>().size = new Vector3(1024f, 300f, 1f);
        // Bottom collider is 1024x300 centred at y -350, spanning y -500 to -200. The upper one,
        // 600 high centred at +100, spans -200 to 400. The two meet at -200 without overlapping.
        PanelBottomLocation.GetComponent<BoxCollider>().center = new Vector3(0f, -350f, 0f);
        // Disabled until PopUpPanelFinish enables it, so the hidden panel does not catch clicks.
        PanelBottomLocation.GetComponent<BoxCollider>().enabled = false;

        PanelBottomLocation.SetInputDelegate(ChangeCursor);
        PanelBottomLocation.SetValueChangedDelegate(CheckDropItem);

        PanelUpLocation.GetComponent<BoxCollider>().size = new Vector3(1024f, 600f, 1f);
        PanelUpLocation.GetComponent<BoxCollider>().center = new Vector3(0f, 100f, 0f);
        PanelUpLocation.GetComponent<BoxCollider>().enabled = false;

        PanelUpLocation.SetInputDelegate(ChangeCursor);
        PanelUpLocation.SetValueChangedDelegate(CheckDropItem);

        // CheckGate is looked up by name on each call rather than stored, and gets the same hover
        // and click handlers as the panel buttons.
        GameObject.Find("CheckGate").GetComponent<UIButton>().SetInputDelegate(ChangeCursor);
        GameObject.Find("CheckGate").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
    }
    public override void RemoveDelegate()
    {
        // Detaches the handlers that SetDelegate put on the gate and the two panel buttons.
        base.RemoveDelegate();

        gateToCemetery.RemoveInputDelegate(ChangeCursor);
        gateToCemetery.RemoveValueChangedDelegate(CheckDropItem);

        PanelBottomLocation.RemoveInputDelegate(ChangeCursor);
        PanelBottomLocation.RemoveValueChangedDelegate(CheckDropItem);

        PanelUpLocation.RemoveInputDelegate(ChangeCursor);
        PanelUpLocation.RemoveValueChangedDelegate(CheckDropItem);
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

        // Acts only for the cemetery pop-up.
        if (panel.name == panelToCemetery.name)
        {
            // Unhides every button under the panel, including Annie's shadow. The gate branch
            // below hides the shadow again if the sequence already ran.
            UIButton[] tempButtonList = panel.GetComponentsInChildren<UIButton>();
            foreach (UIButton _button in tempButtonList)
            {
                _button.Hide(false);
            }

            // Marks the pop-up as open. PopUpPanelClose resets this to an empty string.
            GlobalDefines.Instance.TEMP_IN_SCENE = "Pop Up Cemetery";

            // Change Body Collider to Pass Throught
            PanelBottomLocation.GetComponent<BoxCollider>().enabled = true;
            PanelUpLocation.GetComponent<BoxCollider>().enabled = true;

            // Disable Next Location
            for (int i = 0; i < nextLocation.Length; i++)
            {
                // Scene exits are switched off so clicks inside the pop-up cannot leave the scene.
                // PopUpPanelClose turns them back on.
                nextLocation[i].GetComponent<BoxCollider>().enabled = false;
            }

            // BG_Annie's collider grows to the full 1024x768 area while the pop-up is open and
            // shrinks to zero on close. CheckGate becomes a 300x300 target.
            GameObject.Find("BG_Annie").GetComponent<BoxCollider>().size = new Vector3(1024f, 768f, 0f);
            GameObject.Find("CheckGate").GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("CheckGate").GetComponent<BoxCollider>().size = new Vector3(300f, 300f, 0f);

            #region Open Gate
            // First opening: removes the gate hint, completes Task37 and sets Task38. It locks
            // input until FinishAnimAnnie runs.
            if (_GameSaveLoad.GameData().triggerGateScene41 == false)
            {

                HintSystem.RemoveThisHint("Scene 41,Click_Gate,");
                RefreshBlink();

                UIManager.instance.LockInput();
                CustomCursor.HideCursor(true);

                interfaceController.MarkObjectiveFinished("Task37");
                interfaceController.MarkAllObjectiveFinished();
                interfaceController.SetObjective("Task38");

                // Shown before the position, scale and fade animations, each lasting 5 seconds
                // with linear easing. Only the position animation has a finish callback, which is
                // what unlocks input and saves the flag.
                AnnieToCemetery.Hide(false);

                // Animation Move
                AnimatePosition.Do(AnnieToCemetery.gameObject, EZAnimation.ANIM_MODE.FROM, new Vector3(-70f, 0, -3f), new Vector3(-305f, 105f, -3f), EZAnimation.linear, 5f, 0f, null, FinishAnimAnnie);
                // Animate Scale
                AnimateScale.Do(AnnieToCemetery.gameObject, EZAnimation.ANIM_MODE.FROM, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f), EZAnimation.linear, 5f, 0f, null, null);
                // Fade Out
                FadeSprite.Do(AnnieToCemetery, EZAnimation.ANIM_MODE.FROM, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0.1f), EZAnimation.linear, 5f, 0f, null, nullSprite);
            }
            else if (_GameSaveLoad.GameData().triggerGateScene41 == true)
            {
                // Sequence already played, so the shadow stays hidden.
                AnnieToCemetery.Hide(true);
            }
            #endregion
        }
    }
    #region Popup Gate Manager
    protected void PopUpPanelClose(UIPanelBase panel, EZTransition transision)
    {
        // Reverses every collider change from PopUpPanelFinish and releases the lock taken by the
        // Bottom click in CheckDropItem.
        if (panel.name == panelToCemetery.name)
        {
            GlobalDefines.Instance.TEMP_IN_SCENE = string.Empty;

            for (int i = 0; i < nextLocation.Length; i++)
            {
                nextLocation[i].GetComponent<BoxCollider>().enabled = true;
            }

            GameObject.Find("BG_Annie").GetComponent<BoxCollider>().size = new Vector3(0f, 0f, 0f);
            GameObject.Find("CheckGate").GetComponent<BoxCollider>().enabled = false;

            PanelBottomLocation.GetComponent<BoxCollider>().enabled = false;
            PanelUpLocation.GetComponent<BoxCollider>().enabled = false;

            UIManager.instance.UnlockInput();
            CustomCursor.HideCursor(false);
        }
    }
    protected void FinishAnimAnnie(EZAnimation anim)
    {
        // The flag is set and saved only when the walk animation completes, then the lock from
        // PopUpPanelFinish is released.
        _GameSaveLoad.GameData().triggerGateScene41 = true;
        _GameSaveLoad.Save();

        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }
    #endregion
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
    /// Maps exit names to scenes: "Bottom Location" loads Scene 34 and "Up Location" loads Scene
    /// 42. Any other name loads nothing.
    /// </summary>
    public override void LoadLevel(string name)
    {
        if (name == "Bottom Location")
        {
            loadName = "Scene 34";
            Application.LoadLevel(loadName);
        }
        if (name == "Up Location")
        {
            loadName = "Scene 42";
            Application.LoadLevel(loadName);
        }
    }
    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);
    }
}
