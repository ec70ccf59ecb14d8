/*
 * Runs a dark scene that is lit in stages, driven entirely by saved item states. PreviousScene
 * restores the scene on entry. It also finishes the cable mini-game when the player returns from
 * it, which can consume the bulb and light the scene. CheckDropItem takes every click: while an
 * item is being dragged it hands off to DropEvent, which changes item states, saves, and for the
 * bulb leaves for the mini-game. Otherwise it handles clicks by object name. The adaFlashLight
 * flag and the sequence value are shared with LateUpdate, which reads them every frame. Delegates
 * added in PreviousScene and SetPopUpDelegate are removed by their Remove counterparts.
 */
using UnityEngine;
using System.Collections;

public class Scene47 : SceneBase {
	//Ini Decoration Variable
	public UIButtonMelvato btBackgroundDark, btBackgroundLight;
	/// <summary>
	/// Parked at (2000, 2000) on entry and only moved to follow the mouse by LateUpdate while
	/// adaFlashLight is true.
	/// </summary>
	public GameObject objMasking;
	/// <summary>
	/// Looked up by path in PreviousScene. Its cullingMask decides which layers are drawn, and it
	/// also converts the mouse position to world space.
	/// </summary>
	protected Camera MaskingCamera;
	private Vector3 mousePos;
	/// <summary>
	/// Set when the flashlight is in state Used1 or has just been dropped. Cleared again once bulb2
	/// reaches Used1, so the lit scene wins over the flashlight.
	/// </summary>
	private bool adaFlashLight;
	public UIButton btBoxLight;
	/// <summary>
	/// Hidden on every entry and shown only when bulb2 is Used1.
	/// </summary>
	protected PackedSprite psLamp;
	public UIButton hogCemeteryPost;
	/// <summary>
	/// Its emission is switched on or off only when gameLevel is 0.
	/// </summary>
	private ParticleEmitter blinkPiecePaper;
	//Ini Decoration Variable
	
	public Scene47() {
	}
	
	public override void SetGameMode() {
		base.SetGameMode();
	}
	
	/// <summary>
	/// The GameObject.Find lookups come first because the state branches below use MaskingCamera,
	/// psLamp and blinkPiecePaper. A renamed path returns null, and the GetComponent call would
	/// then throw NullReferenceException.
	/// </summary>
	public override void PreviousScene() {
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 47";
		adaFlashLight = false;
		//Ini Decoration Variable
		MaskingCamera = GameObject.Find("User Interface/UI Camera").GetComponent<Camera>();
		objMasking.transform.position = new Vector3(2000, 2000, 0);
		psLamp = GameObject.Find("Scene 47/Background Manager/Panel Background/lamp").GetComponent<PackedSprite>();
		psLamp.Hide(true);
		//Ini Decoration Variable
		blinkPiecePaper = GameObject.Find ("BlinkPiecePaper").GetComponent<ParticleEmitter>();
		
		// Only the first popup named "PopUp Bulb" is unhidden, because the loop breaks after the
		// match.
		if(_GameSaveLoad.GameData().itemState.bulb2.itemState == ItemState.Locked){
			//Bulb is locked but user see around and might find bulb
			//Show popup Bulb
			for (int iPopUp = 0; iPopUp < popUp.Length; iPopUp++){
				if(popUp[iPopUp].name == "PopUp Bulb"){
					popUp[iPopUp].Hide(false);
					break;
				}
			}
		}
		// The Locked and Obtained branches do the same thing. Both route the flashlight to
		// BG_CemeteryPost, save, and hook btBackgroundLight so that a drop reaches DropEvent. In
		// Used1 only the flag is set.
		if(_GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState == ItemState.Locked){
			//flashlight without batteries, use UV light for this spot
			_GameSaveLoad.GameData().itemState.flashlightWithBatteries.useFor = "BG_CemeteryPost";
			_GameSaveLoad.Save();
			// Each layer adds one bit to the mask, so this camera draws both the Default and the
			// Interface layers.
			MaskingCamera.cullingMask = (1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Interface"));
			//masking normal
			btBackgroundLight.SetValueChangedDelegate(CheckDropItem);
		}
		else if(_GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState == ItemState.Obtained ){
			//flashlight still not used, use UV light for this spot
			_GameSaveLoad.GameData().itemState.flashlightWithBatteries.useFor = "BG_CemeteryPost";
			_GameSaveLoad.Save();
			MaskingCamera.cullingMask = (1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Interface"));
			//masking normal
			btBackgroundLight.SetValueChangedDelegate(CheckDropItem);
		} else if (_GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState == ItemState.Used1 ) {
			//flashlight use UV light
			adaFlashLight = true;
		}
		
		// The box light stays clickable and droppable until bulb2 has been used.
		if (_GameSaveLoad.GameData().itemState.bulb2.itemState == ItemState.Locked ||
		    _GameSaveLoad.GameData().itemState.bulb2.itemState == ItemState.Obtained) {
			btBoxLight.Hide(false);
			btBoxLight.SetInputDelegate(CheckOverDropItem);
			btBoxLight.SetValueChangedDelegate(CheckDropItem);
		}
	
		// ENTER_MG is cleared on any return, but only a finished "MG Kabel" consumes the bulb.
		// These states are written before the bulb2 Used1 check below, so the same entry already
		// shows the lit scene.
		if (GlobalDefines.Instance.ENTER_MG) {
			GlobalDefines.Instance.ENTER_MG = false;
			if (GlobalDefines.Instance.NAME_OF_MG == "MG Kabel"
			    && GlobalDefines.Instance.FINISH_MG) {
				GlobalDefines.Instance.FINISH_MG = false;

				_GameSaveLoad.GameData().itemState.bulb2.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState = ItemState.Used2;
				// Removes the item_bulb2 entry that DropEvent added with Module.AddItem before the
				// mini-game started.
				_GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected,"item_bulb2");
				_GameSaveLoad.Save();

				HintSystem.RemoveThisHint("Scene 47,MiniGame Kabel,");
				
				// A temporary instance that exists only to be passed to UsedItem; it is destroyed
				// right after.
				UIButton item_yellow_bulb = Instantiate(Resources.Load("Inventory Item/item_bulb2", typeof(UIButton)), new Vector3(-300, 0, 0), Quaternion.identity) as UIButton;
				item_yellow_bulb.name = "item_bulb2";
				
				interfaceController.UsedItem(item_yellow_bulb,_GameSaveLoad.GameData().itemState.bulb2.useFor);
				Destroy(item_yellow_bulb.gameObject);
				interfaceController.PlaySFX ("S19_UseBulb");
				
				btBoxLight.Hide(true);
			}
		}

		// Lit state: the dark background is destroyed, the lamp is shown, the map popup is
		// unhidden, and one second later WaitAWhileToShowPopUp opens a popup.
		if (_GameSaveLoad.GameData().itemState.bulb2.itemState == ItemState.Used1) {
			//Slightly light
			Destroy(btBackgroundDark.gameObject);
			Resources.UnloadUnusedAssets();
			psLamp.Hide(false);
			for (int iPopUp = 0; iPopUp < popUp.Length; iPopUp++){
				if(popUp[iPopUp].name == "PopUp Map"){
					popUp[iPopUp].Hide(false);
					break;
				}
			}
			StartCoroutine(WaitAWhileToShowPopUp());

			// The paper blink shows only at gameLevel 0 while udAmbilPieceScene47 is still false.
			if (_GameSaveLoad.GameData().gameLevel == 0 && _GameSaveLoad.GameData().udAmbilPieceScene47 == false) {
				blinkPiecePaper.emit = true;
			}
			// The HOG entry point is offered only while nails3 is still Locked.
			if (_GameSaveLoad.GameData().itemState.nails3.itemState == ItemState.Locked){
				ShowParticleHOGSparkle(true);
				hogCemeteryPost.Hide(false);
				hogCemeteryPost.SetInputDelegate(ChangeCursor);
				hogCemeteryPost.SetValueChangedDelegate(CheckDropItem);
			}
			if (btBackgroundLight != null) {
				btBackgroundLight.GetComponent<BoxCollider>().enabled = false;
			}
			// Only the Interface layer is drawn now. adaFlashLight is forced false, which
			// overrides a Used1 flashlight so the mask stops following the mouse.
			MaskingCamera.cullingMask = (1 << LayerMask.NameToLayer("Interface"));
			adaFlashLight = false;
		}

		// Flashlight in use but scene not lit yet: both layers are drawn and the light background
		// stops taking clicks.
		if (adaFlashLight) {
			MaskingCamera.cullingMask = (1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Interface"));
			if (btBackgroundLight != null) {
				btBackgroundLight.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	
	public override IEnumerator LoadAllSound () {
		return base.LoadAllSound ();
	}
	
	/// <summary>
	/// Each name is tested in its own if, and at most one can match because the names differ.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name) {
		if (name == "Bottom Location") {
			//use named constant to prevent typo
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("cemetery_front");
		}
		//this is for hidden item not for inventory
		if(name == "PopUp Bulb"){
			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.zoom;
		}
		//this is for hidden item not for inventory
		if(name == "BackBulb" || name == "piecepaper"){
			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.item;
		}
		if(name == "PopUp Map"){
			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.zoom;
		}
		if(name == "Prevent PopUp Click"){
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		if(name == "HOG Cemetery Post"){
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			showText.ShowTextBox("HOG_Cemetery_Post");
		}
	}
	
	//Do what you want while cursor drop the item over
	public override void CheckDropItem (IUIObject obj) {
		// The base handler runs first. A non-null objToDrag means the click is a drop and goes to
		// DropEvent; otherwise the object's name decides what happens.
		base.CheckDropItem(obj);

		if (interfaceController.objToDrag != null) {
			DropEvent((UIButton)obj);
		} else if (interfaceController.objToDrag == null){
			
			if(obj.name == "HOG Cemetery Post") LoadLevel(obj);
			
			else if(obj.name == "BackBulb"){
				//dapet bulbs new
				HintSystem.RemoveThisHint("Scene 47,BackBulb,PopUp Bulb");
				// Taking the bulb removes its hint, adds bulb2 to the inventory for "MiniGame
				// Kabel", marks it Obtained, saves, closes the popup and resets the cursor.
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				string useFor = "MiniGame Kabel";
				
				UIButton item_bulb = Instantiate(Resources.Load("Inventory Item/item_bulb2", typeof(UIButton)), new Vector3(-300, 0, 0), Quaternion.identity) as UIButton;
				item_bulb.name = "bulb2";
				
				interfaceController.GetItem(item_bulb,useFor);
				Destroy(item_bulb.gameObject);
				Resources.UnloadUnusedAssets();
				
				_GameSaveLoad.GameData().itemState.bulb2.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.bulb2.useFor = useFor;
				ClosePopUp();
				_GameSaveLoad.Save();

				
				//Close Popup Bulb
				for (int iPopUp = 0; iPopUp < popUp.Length; iPopUp++){
					if(popUp[iPopUp].name == "PopUp Bulb"){
						popUp[iPopUp].Hide(true);
						break;
					}
				}
				
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				
			}
			
			else if ( obj.name == "piecepaper") {
				// The flag is saved first so that later popup setups hide the paper instead of
				// hooking it again.
				_GameSaveLoad.GameData().udAmbilPieceScene47 = true;
				_GameSaveLoad.Save();
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				
				if (_GameSaveLoad.GameData().gameLevel == 0) {
					blinkPiecePaper.emit = false;
				}

				// Removes this button's handlers before hiding it, so a second click cannot run
				// the pickup again.
				for (int iPopUpButton = 0; iPopUpButton < popUpButton.Length; iPopUpButton++){
					if( popUpButton[iPopUpButton].name == "piecepaper") {
						popUpButton[iPopUpButton].RemoveInputDelegate(ChangeCursor);
						popUpButton[iPopUpButton].RemoveValueChangedDelegate(CheckDropItem);
					}
				}
				
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				interfaceController.UpdateJournal(37);
				for(int iPopUpButton = 0; iPopUpButton < popUpButton.Length; iPopUpButton++){
					if(popUpButton[iPopUpButton].name == obj.name) {
						popUpButton[iPopUpButton].Hide(true);
					}
				}
				return;
			}
			
			else if(obj.name == btBoxLight.name) {
				showComment.ShowComment("need_bulb");
			}
			else if(obj.name == btBackgroundLight.name) {
				showComment.ShowComment("need_flashlightWithBatteries");
			}
		}
	}
	
	/*Drop Event will execute after you drop the item to the object in the level*/
	public override void DropEvent(UIButton obj) {
		string name = string.Empty;
		UIButton itemToUse = null;
		name = obj.name;
		// Data holds the dragged item; its name, compared in lower case, decides which branch
		// runs.
		itemToUse = obj.Data as UIButton;
		
		if (name == obj.name) {
			// Flashlight drop: the state becomes Used1, the background stops taking clicks, and
			// adaFlashLight starts the mouse-following mask in LateUpdate.
			if (itemToUse.name.ToLower() == "item_flashlight_batteries_result") {
				HintSystem.RemoveThisHint("Scene 47,BG_CemeteryPost,");
				_GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState = ItemState.Used1;
				interfaceController.UsedItem(itemToUse,_GameSaveLoad.GameData().itemState.flashlightWithBatteries.useFor);
				
				_GameSaveLoad.Save();
				RefreshBlink();

				btBackgroundLight.RemoveValueChangedDelegate(CheckDropItem);
				btBackgroundLight.GetComponent<BoxCollider>().enabled = false;
				
				adaFlashLight = true;
				return;
			}
			else if (itemToUse.name.ToLower() == "item_bulb2") {
				//Pemutaran di MG
				GlobalDefines.Instance.ENTER_MG = true;
				interfaceController.UsedItem(itemToUse);
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected,"item_bulb2");
				_GameSaveLoad.Save();
				interfaceController.objToDrag = null;
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				GlobalDefines.Instance.NAME_OF_MG = "MG Kabel";
				LoadLevel(btBoxLight,true);
				RefreshBlink();
				btBoxLight.RemoveValueChangedDelegate(CheckDropItem);
				return;
			}
		}
		// Any other dropped item is handled by the base class.
		base.DropEvent (obj);
	}
	
	//Do what you want while cursor click the item
	public override void GetItem(IUIObject obj) {
		base.GetItem(obj);
	}
	
	public override void SetDelegate() {
		base.SetDelegate();
	}

	/// <summary>
	/// Removes the handlers added in PreviousScene, both box light handlers and the HOG post's
	/// pair.
	/// </summary>
	public override void RemoveDelegate() {
		base.RemoveDelegate();
		btBackgroundLight.RemoveValueChangedDelegate(CheckDropItem);
		btBoxLight.RemoveInputDelegate(CheckOverDropItem);
		btBoxLight.RemoveValueChangedDelegate(CheckDropItem);
		
		hogCemeteryPost.RemoveInputDelegate(ChangeCursor);
		hogCemeteryPost.RemoveValueChangedDelegate(CheckDropItem);
	}
	
	/*
	 * Popup Item Collection
	 */
	
	public override void ShowPopUp(IUIObject obj){
		base.ShowPopUp(obj);
	}
	
	/// <summary>
	/// BackBulb is always hooked. The map's Background sprite is set to opaque white. The paper is
	/// hooked, with its blink moved onto it at level 0, or hidden if it was already taken.
	/// </summary>
	public override void SetPopUpDelegate(){
		base.SetPopUpDelegate();
		for(int iPopUpButton = 0; iPopUpButton < popUpButton.Length; iPopUpButton++){
			if(popUpButton[iPopUpButton].name == "BackBulb"){
				popUpButton[iPopUpButton].AddInputDelegate(ChangeCursor);
				popUpButton[iPopUpButton].AddValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[iPopUpButton].name == "Background" && popUpButton[iPopUpButton].transform.parent.parent.name == "PopUp Map Manager"){
				if(popUpButton[iPopUpButton].GetComponentInChildren<exSprite>()) {
					popUpButton[iPopUpButton].GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
				}
			}
			else if(popUpButton[iPopUpButton].name == "piecepaper") {
				if (_GameSaveLoad.GameData().udAmbilPieceScene47 == false) {
					if (_GameSaveLoad.GameData().gameLevel == 0) {
						blinkPiecePaper.transform.position = new Vector3(6f, 164f, 47f);
						blinkPiecePaper.emit = true;
					}
					popUpButton[iPopUpButton].AddInputDelegate(ChangeCursor);
					popUpButton[iPopUpButton].AddValueChangedDelegate(CheckDropItem);
				} else if ( _GameSaveLoad.GameData().udAmbilPieceScene47 == true) {
					popUpButton[iPopUpButton].Hide(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Only popUpButton[0]'s grandparent is checked to recognise the map popup, so this needs at
	/// least one popup button. In that case the journal and comment are updated, the Background
	/// collider is enabled and Close is made opaque.
	/// </summary>
	public override void PopUpPanelFinish(UIPanelBase panel,EZTransition transision){
		base.PopUpPanelFinish(panel,transision);
		if(popUpButton[0].transform.parent.parent.name == "PopUp Map Manager"){
			interfaceController.UpdateJournal(36);
			showStaticComment.ShowStaticComment("PopUp_Map");
			for(int iPopUpButton = 0; iPopUpButton < popUpButton.Length; iPopUpButton++){
				if(popUpButton[iPopUpButton].name == "Background"){
					popUpButton[iPopUpButton].GetComponent<BoxCollider>().enabled = true;
				} else if (popUpButton[iPopUpButton].name == "Close") {
					popUpButton[iPopUpButton].SetColor(new Color(1,1,1,1));
				}
			}
		}
	}

	/// <summary>
	/// Mirrors SetPopUpDelegate; at level 0 it also moves the paper blink back out of the popup.
	/// </summary>
	public override void RemovePopUpDelegate(){
		base.RemovePopUpDelegate();
		for(int iPopUpButton = 0; iPopUpButton < popUpButton.Length; iPopUpButton++){
			if(popUpButton[iPopUpButton].name == "BackBulb"){
				popUpButton[iPopUpButton].RemoveInputDelegate(ChangeCursor);
				popUpButton[iPopUpButton].RemoveValueChangedDelegate(CheckDropItem);
			} else if(popUpButton[iPopUpButton].name == "piecepaper") {
				popUpButton[iPopUpButton].RemoveInputDelegate(ChangeCursor);
				popUpButton[iPopUpButton].RemoveValueChangedDelegate(CheckDropItem);
				if (_GameSaveLoad.GameData().gameLevel == 0) {
					blinkPiecePaper.transform.position = new Vector3(-77, 215, 100);
				}
			}
		}
	}
	
	public override void ClosePopUp(){
		base.ClosePopUp();
	}
	
	public override void ClickEvent(IUIObject obj){
		base.ClickEvent(obj);
	}

	/// <summary>
	/// Only three names are handled; any other name loads nothing. The HOG level loads only while
	/// nails3 is Locked.
	/// </summary>
	public override void LoadLevel(string name) {
		if (name == "Bottom Location") {
			//this is constant variable for loadName, dont change unless you want to change the name of the level
			loadName = "Scene 46";
			Application.LoadLevel(loadName);
		} else if (name == "MiniGame Kabel") {
			//this is constant variable for loadName, dont change unless you want to change the name of the level
			CallMG();
			loadName = "MiniGame Kabel";
			Application.LoadLevel(loadName);
		} else if (name == "HOG Cemetery Post" && _GameSaveLoad.GameData().itemState.nails3.itemState == ItemState.Locked) {
			CallHOG();
			loadName = "HOG Cemetery Post";
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj) {
		base.PreventToNextLocation(obj);
	}
	
	/// <summary>
	/// Blocks input for one second, then unlocks it and opens the first entry of popUp.
	/// </summary>
	private IEnumerator WaitAWhileToShowPopUp () {
		UIManager.instance.LockInput();
		yield return new WaitForSeconds(1);
		UIManager.instance.UnlockInput();
		ShowPopUp(popUp[0]);
	}

	/// <summary>
	/// After one second it shows a static comment and sets sequence to 10, which LateUpdate waits
	/// on.
	/// </summary>
	private IEnumerator WaitAWhile () {
		yield return new WaitForSeconds(1);
		showStaticComment.ShowStaticComment("CEMETERY_POST_DARK", false, true);
		sequence = 10;
	}
	
	/// <summary>
	/// In sequence 10 it waits until the comment is done, then restores the cursor and input and
	/// loads nextLocation[0]. In sequence 15 it only restores the cursor and input. Both paths
	/// reset sequence to 0 so they run once.
	/// </summary>
	void LateUpdate () {
		switch (sequence) {
		case 0:
			break;
		case 10:
			if (showStaticComment.isDone) {
				CustomCursor.HideCursor(false);
				UIManager.instance.UnlockInput();
				LoadLevel(nextLocation[0],true);
				sequence = 0;
			}
			break;
		case 15:
			CustomCursor.HideCursor(false);
			UIManager.instance.UnlockInput();
			sequence = 0;
			break;
		default:
			break;
		}
		if (adaFlashLight) {
			// The mouse is converted to world space and z is fixed, so the mask keeps a constant
			// depth while following the cursor.
			mousePos = MaskingCamera.ScreenToWorldPoint(Input.mousePosition);
			mousePos.z = 964;
			objMasking.transform.position = mousePos;
		}
	}
}
