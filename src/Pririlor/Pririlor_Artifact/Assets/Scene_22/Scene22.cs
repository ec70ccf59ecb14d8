/*
 * Runs one scene where a matches item must be dropped on a blocker before the upward exit and a
 * hidden-object room open. On entry, PreviousScene rebuilds that state from saved item data.
 * SetDelegate wires the blocker only while the matches are unused. DropEvent marks them used,
 * saves and starts a fade whose callback, FinishedFadingInBG, lights the candles, enables the exit
 * and the secret room, and restores input. The secret room stays clickable only while the files
 * item is NeverGot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Scene22 : SceneBase {
    public UIButton needMatches;
	/// <summary>
	/// Candle objects that are switched on once the matches are used, both when the scene is
	/// restored and after the fade.
	/// </summary>
	public GameObject[] candlesPar;
	
    protected UIButton hogSecretRoom;
    public override void SetGameMode() {
        base.SetGameMode();
    }

    public override void PreviousScene(){		
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 22";
		
        // hogSecretRoom is assigned only here, yet SetCursorOrShowTextMode, CheckDropItem,
        // LoadLevel and RemoveDelegate read it, so this must have run before any of them.
        hogSecretRoom = GameObject.Find ("Scene 22/Background Manager/Panel Background/HOG Secret Room").GetComponent<UIButton>();
        if (_GameSaveLoad.GameData().itemState.matches5.itemState == ItemState.Used1) {
            needMatches.Hide(true);
            for(int i = 0; i < candlesPar.Length; i++) {
                candlesPar[i].gameObject.SetActive(true);
            }
            // The secret room sparkles and takes clicks only until the files item is collected.
            // After that its collider is disabled, so it cannot be entered again.
            if(_GameSaveLoad.GameData().itemState.files.itemState == ItemState.NeverGot) {
                ShowParticleHOGSparkle(true);
                hogSecretRoom.SetInputDelegate(ChangeCursor);
                hogSecretRoom.SetValueChangedDelegate(CheckDropItem);
            }else if(_GameSaveLoad.GameData().itemState.files.itemState != ItemState.NeverGot) {
                ShowParticleHOGSparkle(false);
                hogSecretRoom.GetComponent<BoxCollider>().enabled = false;
            }
        }else {
            // With the matches still unused, the secret room stays unclickable.
            hogSecretRoom.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public override IEnumerator LoadAllSound(){
        return base.LoadAllSound ();
    }
	
    public override void SetCursorOrShowTextMode(string name) {
        if (name == "Bottom Location") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("mansion_office");
        }
        if (name == "Up Location") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("mansion_secret_room");
        }
        // Matched by the button's object name, not by a fixed string.
        if(name == hogSecretRoom.name) {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
            showText.ShowTextBox("HOG_SECRET_TUNNEL");
        }
        if(name == "Prevent PopUp Click") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
    }
	
    public override void CheckDropItem(IUIObject obj){
		base.CheckDropItem(obj);
        if(obj.name == hogSecretRoom.name){
            // A click with nothing being dragged enters the room. A drop onto it does nothing here
            // beyond the base handling.
            if (interfaceController.objToDrag == null) {
                LoadLevel(obj);
            }
        }else if(obj.name == "NeedMatches") {
            // A bare click on the blocker gives a hint comment. Dropping any item hands it to
            // DropEvent, which checks what it is.
            if (interfaceController.objToDrag == null) {
                showComment.ShowComment( "secret_way_without_matches");
            }else {
                DropEvent((UIButton)obj);
            }
        }
    }

    public override void DropEvent(UIButton obj){
        string objName = string.Empty;
        UIButton tempButton = null;
        objName = obj.name;
        tempButton = obj.Data as UIButton;

        // Only the item whose lowercased name is item_matches5 clears the blocker. Any other
        // dropped item falls through to the base handling.
        if(objName == obj.name && tempButton.name.ToLower() == "item_matches5") {
            HintSystem.RemoveThisHint("Scene 22,NeedMatches,");
            // The used state is saved before the fade starts. The cursor stays hidden and input
            // stays locked until FinishedFadingInBG restores them.
            _GameSaveLoad.GameData().itemState.matches5.itemState = ItemState.Used1;
            _GameSaveLoad.Save();
            interfaceController.UsedItem(tempButton);
            CustomCursor.HideCursor(true);
            UIManager.instance.LockInput();
            // Fades the blocker to fully transparent. FinishedFadingInBG is the end callback that
            // finishes the unlock.
            FadeSprite.Do(needMatches,EZAnimation.ANIM_MODE.To,new Color(1.0f, 1.0f, 1.0f, 0.0f),EZAnimation.linear,1f,0f,null,FinishedFadingInBG);
            RefreshPopUpBlink(obj.transform.parent.parent.name);
        }else{
            base.DropEvent(obj);
        }
    }

    public override void GetItem(IUIObject obj){
        // Clicks are ignored while an item is being dragged.
        if(interfaceController.objToDrag != null) return;
		base.GetItem(obj);
        UIButton newButton = obj as UIButton;
        string itemName = string.Empty;
		
        // The item name is passed as an empty string.
        interfaceController.GetItem(newButton,itemName);
        newButton.Hide(true);
        _GameSaveLoad.Save();
    }

    public override void SetDelegate() {
        base.SetDelegate();
        // Before the matches are used, the blocker listens for drops and the Up Location collider
        // is off. That stops the player leaving upward until the candles are lit.
        if(_GameSaveLoad.GameData().itemState.matches5.itemState != ItemState.Used1){
            needMatches.SetInputDelegate(CheckOverDropItem);
            needMatches.SetValueChangedDelegate(CheckDropItem);
            for (int i = 0; i < nextLocation.Length; i++) {
                if(nextLocation[i].name == "Up Location") {
                    nextLocation[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }
	
    public override void RemoveDelegate() {
        base.RemoveDelegate();
        hogSecretRoom.RemoveInputDelegate(ChangeCursor);
        hogSecretRoom.RemoveValueChangedDelegate(CheckDropItem);
    }
    public override void ShowPopUp(IUIObject obj) {
        base.ShowPopUp(obj);
    }

    public override void SetPopUpDelegate() {
        base.SetPopUpDelegate();
    }

    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision){
        base.PopUpPanelFinish(panel,transision);
    }
    public override void RemovePopUpDelegate() {
        base.RemovePopUpDelegate();
    }

    public override void ClosePopUp() {
        base.ClosePopUp();
    }

    public override void ClickEvent(IUIObject obj){
        base.ClickEvent(obj);
    }

    /// <summary>
    /// Bottom Location loads Scene 21, and Up Location loads Scene 23. The secret room loads HOG
    /// Secret Room only while the files item is NeverGot, after CallHOG runs. Any other name loads
    /// nothing.
    /// </summary>
    public override void LoadLevel(string name){
        if(name == "Bottom Location") {
            loadName = "Scene 21";
            Application.LoadLevel(loadName);
        }
        if(name == "Up Location") {
            loadName = "Scene 23";
            Application.LoadLevel(loadName);
        }
        if(name == hogSecretRoom.name) {
            if(_GameSaveLoad.GameData().itemState.files.itemState == ItemState.NeverGot) {
                CallHOG();
                loadName = "HOG Secret Room";
                Application.LoadLevel(loadName);
            }
        }
    }

    public override void PreventToNextLocation(IUIObject obj){
        base.PreventToNextLocation(obj);
    }
    /// <summary>
    /// This fade-end callback reverses every restriction set up while the matches were unused. It
    /// unhooks and hides the blocker, lights the candles, and wires and enables the secret room. It
    /// also re-enables Up Location and gives back cursor and input locked in DropEvent.
    /// </summary>
    private void FinishedFadingInBG(EZAnimation anim) {
        needMatches.RemoveInputDelegate(CheckOverDropItem);
        needMatches.RemoveValueChangedDelegate(CheckDropItem);
        needMatches.Hide(true);
        interfaceController.PlaySFX("S7_IgniteFire");
        for(int i = 0; i < candlesPar.Length; i++) {
            candlesPar[i].gameObject.SetActive(true);
        }
        ShowParticleHOGSparkle(true);
        hogSecretRoom.SetInputDelegate(ChangeCursor);
        hogSecretRoom.SetValueChangedDelegate(CheckDropItem);
        for(int i = 0; i < nextLocation.Length; i++) {
            if(nextLocation[i].name == "Up Location") {
                nextLocation[i].GetComponent<BoxCollider>().enabled = true;
            }
        }
        hogSecretRoom.GetComponent<BoxCollider>().enabled = true;
        CustomCursor.HideCursor(false);
        UIManager.instance.UnlockInput();
        anim.nullifySprite();
    }
}
