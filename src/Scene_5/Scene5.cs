/*
 * Runs a forest-hut scene on top of SceneBase. On entry it rebuilds the door, lantern, chair and
 * pop-up state from _GameSaveLoad.GameData(), then reacts to clicks, hovers and items dragged from
 * the inventory. The hut key dropped on the door opens the route to Scene 7, and the chair dropped
 * at the lantern spot lets the lantern be taken. The window pop-up plays a one-time animation
 * before later clicks lead on. Each change is written to the game data and saved at once, and that
 * saved state is what PreviousScene and SetDelegate read on the next visit.
 */
using UnityEngine;
using System.Collections;

public class Scene5 : SceneBase {

    #region Variables
    public ParticleEmitter[] particleRain;
    public UIButton[] animWindow;

    public UIPanel panelAnimWindow;
    public Animation playAnimWindow;
    public UIButton[] showAnimWindow;

    public UIButtonMelvato hutDoor;
    public UIButton getLantern;
    public ParticleEmitter blinkPopUp;

    protected Vector3 mousePos;
    protected float lerpTime = 5f;
    #endregion

    #region SceneBase functions
    public override void SetGameMode() {
        base.SetGameMode();
    }

    public override void PreviousScene() {
		GlobalDefines.Instance.ON_MINIGAME_WINDOW = false;
		// The interface panel is dismissed only when arriving from Scene 55 outside HOG and
		// minigame modes, while it still sits above y -389 and is not mid-transition. The game UI
		// collider is then reset to its lowered size.
		if(GlobalDefines.Instance.PREVIOUS_SCENE == "Scene 55" && (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG  && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame)){
            if (interfaceController.interfaceManager.transform.localPosition.y > -389f) {
                if(!interfaceController.interfaceManager.IsTransitioning){
                    interfaceController.StopCountingDismissInterface();
                    interfaceController.interfaceManager.Dismiss();
                    interfaceController.uiGame.GetComponent<BoxCollider>().center = new Vector3(0f, -23f, 1f);
                    interfaceController.uiGame.GetComponent<BoxCollider>().size = new Vector3(700f, 128f, 1f);
                }
            }
        }
		// Written after the check above so that the check still sees the scene the player came
		// from.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 5";
        StartCoroutine(LoadAmbience());
        for (int i = 0; i < particleRain.Length; i++) {
            particleRain[i].emit = true;
        }

        // The door sprite appears only after the key has been used on it: frame 1 shows while the
        // hut switch is still Idle, frame 0 after that.
        if (_GameSaveLoad.GameData().itemState.hutKey.itemState == ItemState.Used1) {
            if (_GameSaveLoad.GameData().itemState.switchHut.itemState == ItemState.Idle) {
                hutDoor.gotoAndStop(1);
            }else{
                hutDoor.gotoAndStop(0);
            }
        }else{
            hutDoor.Hide(true);
        }

        // Once the key has left the Idle state, the window pop-up is hidden and stops reacting to
        // hover and clicks.
        if (_GameSaveLoad.GameData().itemState.hutKey.itemState != ItemState.Idle) {
            for (int i = 0; i < popUp.Length; i++) {
                if (popUp[i].name == "PopUp Window") {
                    popUp[i].Hide(true);
                    popUp[i].RemoveInputDelegate(ChangeCursor);
                    popUp[i].RemoveValueChangedDelegate(ShowPopUp);
                }
            }
        }

        // An uncollected lantern stays visible. Otherwise the lantern object is deactivated and
        // the background swaps to its lantern-off sprite.
        if (_GameSaveLoad.GameData().itemState.lantern.itemState == ItemState.Idle) {
            GameObject.Find("lantern").GetComponent<UIButton>().Hide(false);
            GameObject.Find("lantern").GetComponent<UIButton>().gameObject.SetActive(true);
        }else{
            GameObject.Find("lantern").GetComponent<UIButton>().gameObject.SetActive(false);
            GameObject.Find("Background Lentera Off").GetComponent<UIButton>().Hide(false);
            GameObject.Find("Background Lentera On").GetComponent<UIButton>().Hide(true);
        }

        getLantern.SetInputDelegate(CheckOverDropItem);
        getLantern.SetValueChangedDelegate(CheckDropItem);
        getLantern.GetComponent<BoxCollider>().enabled = true;
        // After the wound is tended and the chair placed, the GetLantern collider is switched off
        // so it no longer takes clicks or drops, and the placed chair is shown.
        if (_GameSaveLoad.GameData().finishTendWound && _GameSaveLoad.GameData().itemState.chair.itemState == ItemState.Used1) {
            getLantern.GetComponent<BoxCollider>().enabled = false;
            GameObject.Find("chair_item").GetComponent<UIButton>().Hide(false);
        }

        // The first-visit flag is cleared and saved before the delayed comment starts, so the
        // journal update and the comment happen on one visit only.
        if (_GameSaveLoad.GameData().firstTimeScene5) {
            interfaceController.UpdateJournal(3);
            _GameSaveLoad.GameData().firstTimeScene5 = false;
			_GameSaveLoad.Save();
			StartCoroutine(WaitAWhileForComment());
        }
    }

    public override IEnumerator LoadAllSound() {
        return base.LoadAllSound();
    }

    /// <summary>
    /// Each location or pop-up name sets its own cursor, and location names also show their
    /// caption. A name that matches none leaves the cursor unchanged.
    /// </summary>
    public override void SetCursorOrShowTextMode(string name) {
        if (name == "Up1 Location") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("hut_inside");
        }
        if (name == "Up2 Location") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("hut_storage");
        }
        if (name == "Up Location") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("forest");
        }
        if (name == "Bottom Location") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("Collision");
        }
        if (name == "PopUp Window" || name == "PopUp SignBoard") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
        if (name == "Prevent PopUp Click") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
    }

    public override void CheckDropItem(IUIObject obj) {
        // Clicking the lantern spot with nothing dragged only shows a comment; with an item being
        // dragged, DropEvent handles the drop.
        if (obj.name == "GetLantern") {
            if (interfaceController.objToDrag == null) {
                showComment.ShowComment("getLantern_without_chair");
            } else {
                DropEvent(obj as UIButton);
            }
        } else if (obj.name == "Check Board") {
            if (interfaceController.objToDrag == null) {
                showComment.ShowComment("signboard_to_mansion");
            }
        }
    }

    public override void DropEvent(UIButton obj) {
        string name = string.Empty;
        UIButton temp = null;
        name = obj.name;
        // The dropped inventory item is read from the target's Data, and its lower-cased name
        // picks the case. Any other item falls through to base.DropEvent.
        temp = obj.Data as UIButton;
        if (name == obj.name) {
            if (temp.name.ToLower() == "item_hutkey") {
                // Using the key saves it as Used1 and fades the door in from transparent over one
                // second, with input locked until ReleaseInput. It also rewires Up1 Location from
                // the locked-door handler to normal navigation, so that exit now loads Scene 7.
                HintSystem.RemoveThisHint("Scene 5,Hut Door,Hut Door");
                _GameSaveLoad.GameData().itemState.hutKey.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
                hutDoor.Hide(false);
                if (_GameSaveLoad.GameData().itemState.switchHut.itemState == ItemState.Idle) {
                    hutDoor.gotoAndStop(1);
                } else {
                    hutDoor.gotoAndStop(0);
                }

                UIManager.instance.LockInput();
                FadeSprite.Do(hutDoor, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f),
                Color.white, EZAnimation.linear, 1f, 0f, null, ReleaseInput);
				
                for (int i = 0; i < nextLocation.Length; i++) {
                    if (nextLocation[i].name == "Up1 Location") {
                        nextLocation[i].RemoveInputDelegate(DisableOver);
                        nextLocation[i].SetInputDelegate(ChangeCursor);
                        nextLocation[i].SetValueChangedDelegate(LoadLevel);
                    }
                }

                interfaceController.PlaySFX("S5_OpenDoor");
                interfaceController.UsedItem(temp);
                RefreshBlink();
                return;
            } else if (temp.name.ToLower() == "item_chair") {
                // Placing the chair turns off the GetLantern collider and shows the chair, which
                // is one of the conditions GetItem checks before the lantern can be taken.
                HintSystem.RemoveThisHint("Scene 5,GetLantern,");
                getLantern.GetComponent<BoxCollider>().enabled = false;
                _GameSaveLoad.GameData().itemState.chair.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
                interfaceController.UsedItem(temp);
                GameObject.Find("chair_item").GetComponent<UIButton>().Hide(false);
                RefreshBlink();
                return;
            }
        }
        base.DropEvent(obj);
    }

    public override void GetItem(IUIObject obj) {
        if (interfaceController.objToDrag != null) {
            return;
        }
        // The lantern skips base.GetItem because it may be refused below; every other object is
        // passed to the base first.
        if (obj.name != "lantern") {
            base.GetItem(obj);
        }
        UIButton hudObj = obj as UIButton;
        string useFor = string.Empty;
        // Taking the key also stops the window pop-up from reacting and closes the open pop-up.
        if (obj.name == "hutkey") {
            useFor = "Up1 Location";
            _GameSaveLoad.GameData().itemState.hutKey.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.hutKey.useFor = useFor;
            for (int i = 0; i < popUp.Length; i++) {
                if (popUp[i].name == "PopUp Window") {
                    popUp[i].RemoveInputDelegate(ChangeCursor);
                    popUp[i].RemoveValueChangedDelegate(ShowPopUp);
                }
            }
            ClosePopUp();
        } else if (obj.name == "lantern") {
            // Both a wound that is not yet tended and a chair that is not yet placed refuse the
            // lantern with the same comment. Only with both done is the lantern stored with useFor
            // Background Forest and saved, and the scene switched to the lantern-off background.
            if (!_GameSaveLoad.GameData().finishTendWound) {
                showStaticComment.ShowStaticComment("lantern_without_chair");
            } else {
                if (_GameSaveLoad.GameData().itemState.chair.itemState != ItemState.Used1) {
                    showStaticComment.ShowStaticComment("lantern_without_chair");
                } else {
                    HintSystem.RemoveThisHint("Scene 5,lantern,");
                    obj.gameObject.GetComponent<UIButton>().RemoveInputDelegate(CheckOverDropItem);
                    useFor = "Background Forest";
                    _GameSaveLoad.GameData().itemState.lantern.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.lantern.useFor = useFor;
                    interfaceController.GetItem(hudObj, useFor);
                    interfaceController.PlaySFX("GotItem");
                    hudObj.Hide(true);
                    hudObj.gameObject.SetActive(false);
                    GameObject.Find("Background Lentera Off").GetComponent<UIButton>().Hide(false);
                    GameObject.Find("Background Lentera On").GetComponent<UIButton>().Hide(true);
					_GameSaveLoad.Save();
					RefreshBlink();
                }
            }
            // Returns here so the lantern never reaches the shared hide-and-save steps below,
            // which its own branch already performs.
            return;
        }
        // Shared tail for the other items, including the key: the item goes to the inventory with
        // its useFor, which is empty unless set above, then it is hidden and the game saved.
        interfaceController.GetItem(hudObj, useFor);
        hudObj.Hide(true);
		_GameSaveLoad.Save();
    }

    public override void SetDelegate() {
        base.SetDelegate();
        // The pop-up blink particles are emitted only at game level 0.
        if (_GameSaveLoad.GameData().gameLevel == 0) {
            blinkPopUp.emit = true;
        }

        // Until the key is used, Up1 Location gets DisableOver, which turns hovering and clicks on
        // the door into locked-door feedback or a drop.
        if (_GameSaveLoad.GameData().itemState.hutKey.itemState != ItemState.Used1) {
            for (int i = 0; i < nextLocation.Length; i++) {
                if (nextLocation[i].name == "Up1 Location") {
                    nextLocation[i].SetInputDelegate(DisableOver);
                }
            }
        } 
    }

    public override void RemoveDelegate() {
        base.RemoveDelegate();
    }

    public override void ShowPopUp(IUIObject obj) {
        if (obj.name == "PopUp Window") {
            // On the first click, the window panel is brought in with input locked and the cursor
            // hidden. The animation starts only from the transition callback, once the panel has
            // arrived. After the animation ends and the flag is saved, later clicks go to
            // LoadLevel(obj, true) instead.
            if (!_GameSaveLoad.GameData().triggerPopUpWindowScene5) {
                HintSystem.RemoveThisHint("Scene 5,PopUp Window,");
                interfaceController.PlaySFX("PopUp_Click");
                CustomCursor.HideCursor(true);
                preventClick.Hide(false);
                showAnimWindow[0].Hide(false);
                showAnimWindow[1].Hide(false);
                playAnimWindow.transform.localPosition = Vector3.zero;
                playAnimWindow.transform.localScale = Vector3.one;
                UIManager.instance.LockInput();
                panelAnimWindow.AddTempTransitionDelegate(PlayAnimationWindow);
                panelAnimWindow.BringIn();
                GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
                RefreshBlink();
            } else {
                LoadLevel(obj, true);
            }
        } else {
            base.ShowPopUp(obj);
        }
    }

    public override void SetPopUpDelegate() {
        base.SetPopUpDelegate();

        // The signboard pop-up is recognised by the name of the grandparent of its first button,
        // so popUpButton must hold at least one element here.
        if (popUpButton[0].transform.parent.parent.name == "PopUp SignBoard Manager") {
            for (int i = 0; i < popUpButton.Length; i++) {
                if (popUpButton[i].name == "Check Board") {
                    popUpButton[i].AddInputDelegate(CheckOverDropItem);
                    popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                } else if (popUpButton[i].name == "Background") {
                    // Forces the background sprite back to opaque white, if the button has one.
                    if(popUpButton[i].GetComponentInChildren<exSprite>()){
                        popUpButton[i].GetComponentInChildren<exSprite>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }
    }

    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision) {
        base.PopUpPanelFinish(panel, transision);
        if (popUpButton[0].transform.parent.parent.name == "PopUp SignBoard Manager") {
            // Once the signboard panel has finished its transition, journal entry 4 is added and
            // the Check Board button is shown, its collider enabled and enlarged to 375 by 200.
            interfaceController.UpdateJournal(4);
            GameObject.Find ("Check Board").GetComponent<UIButton>().Hide(false);
            GameObject.Find ("Check Board").GetComponent<BoxCollider>().enabled = true;
			GameObject.Find ("Check Board").GetComponent<BoxCollider>().size = new Vector3(375f, 200f, 0f);
        }
    }

    public override void RemovePopUpDelegate() {
        base.RemovePopUpDelegate();
        if (popUpButton[0].transform.parent.parent.name == "PopUp SignBoard Manager") {
            // Undoes SetPopUpDelegate for Check Board and also disables its collider; the loop
            // stops at the first match.
            for (int i = 0; i < popUpButton.Length; i++) {
                if (popUpButton[i].name == "Check Board") {
                    popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                    popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                    popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    break;
                }
            }
        }
    }

    public override void ClosePopUp() {
        base.ClosePopUp();
        // Shows the cursor again, since ShowPopUp hides it for the window animation.
        CustomCursor.HideCursor(false);
    }

    public override void ClickEvent(IUIObject obj) {
        base.ClickEvent(obj);
    }

    public override void LoadLevel(string name) {
        // Maps each exit name to a scene: Up1 to Scene 7, Up2 to Scene 6, Bottom to Scene 4, Up to
        // Scene 55 and PopUp Window to MiniGame Window. Any other name loads nothing.
        if (name == "Up1 Location") {
            loadName = "Scene 7";
            Application.LoadLevel(loadName);
        } else if (name == "Up2 Location") {
            loadName = "Scene 6";
            Application.LoadLevel(loadName);
        } else if (name == "Bottom Location") {
            loadName = "Scene 4";
            Application.LoadLevel(loadName);
        } else if (name == "Up Location") {
            loadName = "Scene 55";
            Application.LoadLevel(loadName);
        } else if (name == "PopUp Window") {
            loadName = "MiniGame Window";
            Application.LoadLevel(loadName);
        }
    }
	
    public override void PreventToNextLocation(IUIObject obj) {
        base.PreventToNextLocation(obj);
    }

    /// <summary>
    /// Locked-door input handler. Hovering shows the minigame cursor, and leaving restores the
    /// normal cursor and hides comments. A press either treats a dragged item as a drop on the
    /// door, or plays the locked sound and comment.
    /// </summary>
    void DisableOver(ref POINTER_INFO ptr) {
        if (ptr.evt == (POINTER_INFO.INPUT_EVENT.MOVE)) {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.minigame;
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
        } else if (ptr.evt == (POINTER_INFO.INPUT_EVENT.MOVE_OFF)) {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
            showComment.HideComment(true);
        }
        if (ptr.evt == (POINTER_INFO.INPUT_EVENT.PRESS)) {
            if (interfaceController.objToDrag != null) {
                DropEvent((UIButton)ptr.targetObj);
            } else {
                interfaceController.PlaySFX("S5_DoorLocked");
                showComment.ShowComment("jessica_hut_door_without_key");
            }
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
        }
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }

    /// <summary>
    /// Runs as a one-time transition callback once the window panel has come in.
    /// </summary>
    void PlayAnimationWindow(UIPanelBase panel, EZTransition transition) {
        playAnimWindow.Play();
    }

    /// <summary>
    /// Callback for the panel's dismissal: it restores the cursor and input that ShowPopUp locked,
    /// and hides the two window sprites shown there.
    /// </summary>
    void HideAnimationWindow(UIPanelBase panel, EZTransition transition) {
        CustomCursor.HideCursor(false);
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.UnlockInput();
        showAnimWindow[0].Hide(true);
        showAnimWindow[1].Hide(true);
    }

    /// <summary>
    /// After a one-second pause, WaitAWhile marks the animation as seen, saves, and dismisses the
    /// panel with HideAnimationWindow attached.
    /// </summary>
    public void AnimWindowFinished() {
        StartCoroutine(WaitAWhile());
    }

    IEnumerator WaitAWhileForComment() {
        yield return new WaitForSeconds(1f);
        // Shown as a skippable comment in the primary text line.
        showStaticComment.ShowStaticComment("Jessica_5_1", false , true);
    }

    IEnumerator WaitAWhile() {
        yield return new WaitForSeconds(1f);
        _GameSaveLoad.GameData().triggerPopUpWindowScene5 = true;
        _GameSaveLoad.Save();
        preventClick.Hide(true);
		panelAnimWindow.AddTempTransitionDelegate(HideAnimationWindow);
		panelAnimWindow.Dismiss();
    }
    #endregion

    void Update() {
        switch (sequence) {
		  	case 0: break;
            case 100: break;
            case 150: break;
            case 200: break;
        }
    }
}
