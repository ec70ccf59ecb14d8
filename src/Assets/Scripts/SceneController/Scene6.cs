/*
 * Runs the hut location, with a switch pop-up, a padlocked toolbox pop-up, four pickups and an
 * entry into the toolbox hidden-object scene. All progress lives in the saved game data.
 * PreviousScene reads it to decide what appears, and each action writes a new state and saves at
 * once. Dropping the pliers on the padlock starts a chain of animation callbacks, CutPadlock,
 * ToolboxOpened, HidePliersAnim and CloseToolboxPopUp, that keeps input locked until the toolbox
 * entry is enabled.
 */
using System.Collections;
using UnityEngine;

public class Scene6 : SceneBase {
	#region VARIABLE
	/// <summary>
	/// Entry into the hidden-object scene. It is enabled with a 183×133 collider and hover and
	/// click delegates once the pliers are Used1 while the fishing rod is Locked, or after the
	/// wound is tended while the nails are Locked.
	/// </summary>
	public UIButton hogToolbox;
	public UIButton hogToolboxPic;
	#endregion

	#region PUBLIC METHODS
	public Scene6() {}

	public override void SetGameMode() {
		base.SetGameMode();
	}

	public override void PreviousScene() {
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 6";
		// Shows each of the four pickups only while its saved state is still Locked; pickups with
		// other names are not touched.
		for(int i = 0; i < itemToGet.Length; i++) {
			if(string.Equals(itemToGet[i].name,"blacktape")) {
				if(_GameSaveLoad.GameData().itemState.blacktape.itemState == ItemState.Locked) {
					itemToGet[i].Hide(false);
				}
			} else if(string.Equals(itemToGet[i].name,"emptyoilcan")) {
				if(_GameSaveLoad.GameData().itemState.emptyOilCan.itemState == ItemState.Locked) {
					itemToGet[i].Hide(false);
				}
			} else if(string.Equals(itemToGet[i].name,"mousetrap")) {
				if(_GameSaveLoad.GameData().itemState.mouseTrap.itemState == ItemState.Locked) {
					itemToGet[i].Hide(false);
				}
			}else if(string.Equals(itemToGet[i].name,"pliers")) {
				if(_GameSaveLoad.GameData().itemState.pliers.itemState == ItemState.Locked) {
					itemToGet[i].Hide(false);
				}
			}
		}
		
		// The popUp index order matters here: index 0 is dropped once the switch has been used,
		// and index 1 once the pliers are Used1.
		if(_GameSaveLoad.GameData().itemState.switchHut.itemState != ItemState.Locked) {
			popUp[0].Hide(true);
		}
		
		if(_GameSaveLoad.GameData().itemState.pliers.itemState == ItemState.Used1) {
			popUp[1].Hide(true);
			hogToolboxPic.Hide(false);
			if(_GameSaveLoad.GameData().itemState.fishingRod.itemState == ItemState.Locked) {
				ShowParticleHOGSparkle(true);
				hogToolbox.Hide(false);
				hogToolbox.GetComponent<BoxCollider>().enabled = true;
				hogToolbox.GetComponent<BoxCollider>().size = new Vector3(183,133,0);
				hogToolbox.SetInputDelegate(ChangeCursor);
				hogToolbox.SetValueChangedDelegate(CheckDropItem);
			}
		}

		// Reopens the entry after the wound is tended until the nails are found, using the same
		// set-up as the block above and CloseToolboxPopUp.
		if(_GameSaveLoad.GameData().finishTendWound) {
			if(_GameSaveLoad.GameData().itemState.nails.itemState == ItemState.Locked) {
				hogToolboxPic.Hide(false);
				hogToolbox.Hide(false);
				hogToolbox.GetComponent<BoxCollider>().enabled = true;
				hogToolbox.GetComponent<BoxCollider>().size = new Vector3(183,133,0);
				ShowParticleHOGSparkle(true);
				hogToolbox.SetInputDelegate(ChangeCursor);
				hogToolbox.SetValueChangedDelegate(CheckDropItem);
			}
		}
	}

	public override IEnumerator LoadAllSound() {
		return base.LoadAllSound();
	}

	public override void SetCursorOrShowTextMode(string name){
		if(name == "Bottom Location"){
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("hut_outside");
		}
		else if(name == "PopUp Switch" ||
				name == "PopUp Toolbox") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		else if(name == "AnimSwitch") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
		else if(name == "HOG Toolbox Rect") {
			if(_GameSaveLoad.GameData().itemState.pliers.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.fishingRod.itemState == ItemState.Locked) {
				showText.ShowTextBox("hog_toolbox");
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			}
			if(_GameSaveLoad.GameData().finishTendWound && _GameSaveLoad.GameData().itemState.nails.itemState == ItemState.Locked && interfaceController.objToDrag == null) {
				showText.ShowTextBox("hog_toolbox");
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			}
		}
		else if(name == "Prevent PopUp Click") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}

	public override void CheckDropItem(IUIObject obj) {
		// Clicking the transparent switch sprite saves the switch as Used1 before any animation
		// runs. Input stays locked until the WaitForASecond coroutine unlocks it.
		if(obj.name == "AnimSwitch") {
			HintSystem.RemoveThisHint("Scene 6,AnimSwitch,PopUp Switch");
			interfaceController.PlaySFX("S6_Switch");
			for(int i = 0; i < popUp.Length; i++) {
				if(popUp[i].name == "PopUp Switch") {
					popUp[i].Hide(true);
					break;
				}
			}
			CustomCursor.HideCursor(true);
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
			_GameSaveLoad.GameData().itemState.switchHut.itemState = ItemState.Used1;
			_GameSaveLoad.Save();
			// PopUpPanelFinish left AnimSwitch at alpha 0; this fades it fully in over 0.5 s, then
			// WaitForASecond continues.
			FadeSprite.Do((SpriteRoot)obj,EZAnimation.ANIM_MODE.To,new Color(1f,1f,1f,1f),EZAnimation.linear,0.5f,0f,null,WaitForASecond);
			UIManager.instance.LockInput();
			RefreshPopUpBlink(obj.transform.parent.parent.name);
		} else if(obj.name == "Padlock") {
			// With an item being dragged, the click goes through DropEvent; without one, only a
			// comment is shown.
			if(interfaceController.objToDrag != null) {
				DropEvent((UIButton)obj);
			} else {
				showComment.ShowComment("padlock_without_pliers");
			}
		} else if(obj.name == "HOG Toolbox Rect") {
			if(_GameSaveLoad.GameData().itemState.pliers.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.fishingRod.itemState == ItemState.Locked && interfaceController.objToDrag == null) {
				LoadLevel(obj);
			}
			if(_GameSaveLoad.GameData().finishTendWound && _GameSaveLoad.GameData().itemState.nails.itemState == ItemState.Locked && interfaceController.objToDrag == null) {
				LoadLevel(obj);
			}
		}
	}
	
	public override void DropEvent(UIButton obj) {
		string _name = string.Empty;
		UIButton _dragItem = null;
		_name = obj.name;
		_dragItem = obj.Data as UIButton;
		// Only dragged pliers, matched by lower-case name, are handled here; any other item falls
		// through to SceneBase.DropEvent.
		if(_name == obj.name && string.Equals(_dragItem.name.ToLower(),"item_pliers")) {
			HintSystem.RemoveThisHint("Scene 6,Padlock,PopUp Toolbox");
			interfaceController.PlaySFX("S6_Pliers");
			PackedSprite temp = GameObject.Find("AnimPliers").GetComponent<PackedSprite>();
			temp.Hide(false);
			// Mode By, from alpha 0 to 1 over one second, fades the pliers in; CutPadlock then
			// plays their cutting animation.
			FadeSprite.Do(temp,EZAnimation.ANIM_MODE.By,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,1f,0f,null,CutPadlock);
			interfaceController.UsedItem(_dragItem);
	 		// The pliers are saved as Used1 at once, so a later visit skips the toolbox pop-up
	 		// even if the animation chain is cut short.
	 		_GameSaveLoad.GameData().itemState.pliers.itemState = ItemState.Used1;
			_GameSaveLoad.Save();
			CustomCursor.HideCursor(true);
	 		UIManager.instance.LockInput();
			CancelInvokePopUpBlink();
			// Returning keeps the base drop handling from also running for the pliers.
			return;
		}

		base.DropEvent(obj);
	}

	public override void GetItem(IUIObject obj) {
		if(interfaceController.objToDrag != null)
			return;

		base.GetItem(obj);
		UIButton temp = obj as UIButton;
		showText.HideTextBox(true);
		string _useFor = string.Empty;
		// Each pickup is saved as Obtained, together with the name of what it is later used on.
		// Other names change no saved state but are still handed to the inventory and hidden.
		if(obj.name == "blacktape") {
			HintSystem.RemoveThisHint("Scene 6,blacktape,");
			_useFor = "item_brokenbucket";
			_GameSaveLoad.GameData().itemState.blacktape.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.blacktape.useFor = _useFor;
			RefreshBlink();
		} else if(obj.name == "mousetrap") {
			HintSystem.RemoveThisHint("Scene 6,mousetrap,");
			_useFor = "item_cheese";
			_GameSaveLoad.GameData().itemState.mouseTrap.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.mouseTrap.useFor = _useFor;
			RefreshBlink();
		} else if(obj.name == "emptyoilcan") {
			HintSystem.RemoveThisHint("Scene 6,emptyoilcan,");
			_useFor = "Refill Oil";
			_GameSaveLoad.GameData().itemState.emptyOilCan.itemState = ItemState.Obtained;	
			_GameSaveLoad.GameData().itemState.emptyOilCan.useFor = _useFor;
			RefreshBlink();
		} else if(obj.name == "pliers") {
			HintSystem.RemoveThisHint("Scene 6,pliers,");
			_useFor = "Padlock";
			_GameSaveLoad.GameData().itemState.pliers.itemState = ItemState.Obtained;	
			_GameSaveLoad.GameData().itemState.pliers.useFor = _useFor;
			RefreshBlink();
		} 

		interfaceController.GetItem(temp,_useFor);
		temp.Hide(true);
		_GameSaveLoad.Save();
	}

	public override void SetDelegate() {
		base.SetDelegate();
	}

	public override void RemoveDelegate() {
		base.RemoveDelegate();
	}

	public override void ShowPopUp(IUIObject obj) {
		base.ShowPopUp(obj);
	}

	public override void SetPopUpDelegate() {
		base.SetPopUpDelegate();
		for(int i = 0; i < popUpButton.Length; i++) {
			// AnimSwitch starts hidden and is shown only after the pop-up finishes opening. The
			// padlock gets drop-hover handling and a 150×150 collider.
			if(popUpButton[i].name == "AnimSwitch") {
				popUpButton[i].Hide(true);
				popUpButton[i].AddInputDelegate(ChangeCursor);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			} else if(popUpButton[i].name == "Padlock") {
				popUpButton[i].AddInputDelegate(CheckOverDropItem);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				popUpButton[i].GetComponent<BoxCollider>().enabled = true;
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(150,150,0);
			} else if(popUpButton[i].name == "AnimPliers" || popUpButton[i].name == "ToolboxOpen") {
				popUpButton[i].Hide(true);
			}
		}
	}

	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision) {
		base.PopUpPanelFinish(panel, transision);
		for(int i = 0; i < popUpButton.Length; i++) {
			if(popUpButton[i].name == "AnimSwitch") {
				popUpButton[i].Hide(false);
				// Alpha 0 keeps the switch shown but transparent, so its click in CheckDropItem
				// can fade it up.
				popUpButton[i].SetColor(new Color(1f,1f,1f,0f));
			} 
		}
	}

	public override void RemovePopUpDelegate() {
		base.RemovePopUpDelegate();
		// Mirrors SetPopUpDelegate: each delegate added there is removed here, and the padlock
		// collider is disabled and shrunk to zero.
		for(int i = 0; i < popUpButton.Length; i++) {
			if(popUpButton[i].name == "AnimSwitch") {
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			} else if(popUpButton[i].name == "Padlock") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(0,0,0);
			}
		}
	}

	public override void ClosePopUp() {
		base.ClosePopUp();
	}

	public override void ClickEvent(IUIObject obj) {
		base.ClickEvent(obj);
	}

	public override void LoadLevel(string name) {	
		// Two independent checks. The downward exit loads Scene 5, and the toolbox entry calls
		// CallHOG before loading the hidden-object scene.
		if(name == "Bottom Location") {
			loadName = "Scene 5";
			Application.LoadLevel(loadName);
		}
		if(name == "HOG Toolbox Rect") {	
			CallHOG();
			loadName = "HOG Toolbox";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation(IUIObject obj) {
		base.PreventToNextLocation(obj);
	}
	#endregion

	#region PRIVATE METHODS
	private void CutPadlock(EZAnimation anim) {
		// The subject is the AnimPliers sprite; its completion callback is queued before the
		// fade's sprite reference is cleared.
		PackedSprite temp = anim.GetSubject() as PackedSprite;
		temp.SetAnimCompleteDelegate(ToolboxOpened);
		temp.PlayAnim(0);
		anim.nullifySprite();
	}

	private void ToolboxOpened(SpriteBase sprite) {
		// Fades the pliers and the padlock out together over 0.5 s; only the pliers fade continues
		// the chain.
		FadeSprite.Do(sprite,EZAnimation.ANIM_MODE.To,new Color(1f,1f,1f,0f),EZAnimation.linear,0.5f,0f,null,HidePliersAnim);
		UIButton toFade = GameObject.Find("Padlock").GetComponent<UIButton>();
		FadeSprite.Do(toFade,EZAnimation.ANIM_MODE.To,new Color(1f,1f,1f,0f),EZAnimation.linear,0.5f,0f,null,nullSprite);
	}
	
	private void HidePliersAnim(EZAnimation anim) {
		PackedSprite temp = anim.GetSubject() as PackedSprite;
		temp.Hide(true);
		anim.nullifySprite();
		// After the fades, the padlock is hidden outright. The open toolbox then fades in over one
		// second while the closed one fades out, and the open toolbox's fade ends the chain.
		UIButton temp1 = GameObject.Find("Padlock").GetComponent<UIButton>();
		temp1.Hide(true);
		
		UIButton temp2 = GameObject.Find("ToolboxOpen").GetComponent<UIButton>();
		temp2.Hide(false);
		FadeSprite.Do(temp2,EZAnimation.ANIM_MODE.By,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,1f,0f,null,CloseToolboxPopUp);

		temp2 = GameObject.Find("ToolboxClose").GetComponent<UIButton>();
		FadeSprite.Do(temp2,EZAnimation.ANIM_MODE.To,new Color(1f,1f,1f,0f),EZAnimation.linear,1f,0f,null,nullSprite);
	}

	private void CloseToolboxPopUp(EZAnimation anim) {
		// Final step: it restores cursor and input, closes the pop-up and enables the toolbox
		// entry the same way PreviousScene does.
		anim.nullifySprite();		
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.UnlockInput();
		ClosePopUp();
		ShowParticleHOGSparkle(true);
		hogToolboxPic.Hide(false);
		hogToolbox.Hide(false);
		hogToolbox.GetComponent<BoxCollider>().enabled = true;
		hogToolbox.GetComponent<BoxCollider>().size = new Vector3(183,133,0);
		hogToolbox.SetInputDelegate(ChangeCursor);
		hogToolbox.SetValueChangedDelegate(CheckDropItem);

		popUp[1].Hide(true);
	}

	private void WaitForASecond(EZAnimation anim) {
		// The fade callback cannot wait itself, so it hands over to the coroutine that keeps the
		// flipped switch on screen.
		anim.nullifySprite();
		StartCoroutine(WaitForASecond());
	}
	
	private IEnumerator WaitForASecond() {
		// WaitForSeconds counts scaled time; afterwards the cursor and input return and the pop-up
		// closes.
		yield return new WaitForSeconds(1f);
		CustomCursor.HideCursor(false);
		UIManager.instance.UnlockInput();
		ClosePopUp();
	}
	#endregion
}
