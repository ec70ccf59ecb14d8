/*
 * Scene4 runs one scene of a point-and-click game. PreviousScene rebuilds which objects show from
 * the saved item states. Clicks and drops pass through CheckDropItem into DropEvent, and pickups
 * go through GetItem; all of them write item states into _GameSaveLoad.GameData() and save. Two
 * minigames are reached through GlobalDefines.Instance flags: DropEvent sets ENTER_MG and
 * NAME_OF_MG before loading the level, and PreviousScene reads and clears them, along with
 * FINISH_MG, to hand back or consume items. Pop-up buttons get their delegates in SetPopUpDelegate
 * and lose them in RemovePopUpDelegate, and several item uses run chained animation callbacks that
 * lock input until the last step unlocks it.
 */
using UnityEngine;
using System.Collections;

public class Scene4 : SceneBase {
	
	/// <summary>
	/// Every emitter in this array is switched on in PreviousScene; no code in this class switches
	/// them off again.
	/// </summary>
	public ParticleEmitter[] particleRain;
	/// <summary>
	/// Hidden in SetPopUpDelegate, then shown and played when the mouse trap result is dropped on
	/// the Weasel; its completion callback AnimMouseFinished starts the weasel-leaving chain.
	/// </summary>
	public PackedSprite animMouse;
	/// <summary>
	/// Hidden in SetPopUpDelegate, faded in by AnimMouseFinished and played by
	/// PlayAnimWeaselLeaving, whose completion callback ends the chain and unlocks input.
	/// </summary>
	public PackedSprite animWeaselLeaving;
	
	/// <summary>
	/// Gate for the Weasel click reaction: cleared on a click and set back to true 1.4 seconds
	/// later by WaitSFXWeasel, so repeated clicks inside that window play no extra sound or
	/// comment.
	/// </summary>
	protected bool canPlaySFXWeasel = true;
	
	public override void SetGameMode () {
		base.SetGameMode();
	}
	
	/// <summary>
	/// The order matters: item visibility comes first, then minigame return handling, which can
	/// change item states, and only then the pop-up triggers are hidden, reading the states as they
	/// stand after that handling.
	/// </summary>
	public override void PreviousScene () {
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 4";
		StartCoroutine(LoadAmbience());
		for(int i = 0; i < particleRain.Length; i++) {
					particleRain[i].emit = true;
					}

		// The firewood flags pair firewood1..4 with itemToGet[0..3] by position, so the array must
		// keep that order; each piece is shown only while it has not been taken.
		if(_GameSaveLoad.GameData().itemState.firewood1.itemState == ItemState.Not_Obtained) {
			itemToGet[0].Hide(false);
		}
		if(_GameSaveLoad.GameData().itemState.firewood2.itemState == ItemState.Not_Obtained) {
			itemToGet[1].Hide(false);
			itemToGet[1].GetComponent<BoxCollider>().size = new Vector3(100f, 120f, 0f);
		}
		if(_GameSaveLoad.GameData().itemState.firewood3.itemState == ItemState.Not_Obtained) {
			itemToGet[2].Hide(false);
		}
		if(_GameSaveLoad.GameData().itemState.firewood4.itemState == ItemState.Not_Obtained) {
			itemToGet[3].Hide(false);
		}
		
		// carKey2 at Used1 means the trunk was opened in DropEvent, so the opened trunk and closed
		// suitcase are restored, with the gasoline shown only while it has not been taken.
		if(_GameSaveLoad.GameData().itemState.carKey2.itemState == ItemState.Used1) {
			if(background.GetComponentInChildren<exSprite>()) background.GetComponentInChildren<exSprite>().renderer.enabled = false;
			GameObject.Find ("trunk_open").GetComponent<UIButton>().Hide(false);
			GameObject.Find ("suitcase_close").GetComponent<UIButton>().Hide(false);
			if(_GameSaveLoad.GameData().itemState.gasoline.itemState == ItemState.Not_Obtained) {
				GameObject.Find("Gasoline Item").GetComponent<UIButton>().Hide(false);
			}
			
		}
		
		// SetDelegate clears firstTimeScene4 when the intro plays, so on any later visit the intro
		// figure stays hidden and its collider cannot be clicked.
		if(!_GameSaveLoad.GameData().firstTimeScene4) {
			GameObject.Find ("Annie2Anim").GetComponent<UIButton>().Hide(true);
			GameObject.Find ("Annie2Anim").GetComponent<BoxCollider>().enabled = false;
		}
	
		//เช็คการออกจาก mini game
		if(GlobalDefines.Instance.ENTER_MG) {
			// The flag is cleared at once so a single minigame return is handled only once, even
			// if this method runs again.
			GlobalDefines.Instance.ENTER_MG = false;
			
			if(GlobalDefines.Instance.NAME_OF_MG == "MG Rat") {
				// On a finished rat game the cheese trap is marked Used1 and cut from
				// itemCollected, which DropEvent added to before leaving, and the trap with the
				// mouse is then given with the Weasel as its target.
				if(GlobalDefines.Instance.FINISH_MG) {
					GlobalDefines.Instance.FINISH_MG = false;
					
					//เอาอาหารออก//
					_GameSaveLoad.GameData().itemState.mouseTrapWithCheese.itemState = ItemState.Used1;
					_GameSaveLoad.Save();
					_GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, "item_mousetrapandcheese");
					_GameSaveLoad.Save();
					for(int i = 0; i < popUp.Length; i++) {
						if(popUp[i].name == "PopUp TreeHole") {
								popUp[i].Hide(true);
						}
					}
					HintSystem.RemoveThisHint("Scene 4,minigame_rat,PopUp TreeHole");
					// A temporary button is created from the prefab at x = -300 only to hand to
					// interfaceController.GetItem, and it is destroyed once the item is registered
					// and saved.
					UIButton uiButton = Instantiate(Resources.Load("Inventory Item/item_mouse_trap_result", typeof(UIButton)), new Vector3(-300f, 0f, 0f), Quaternion.identity) as UIButton;
        			uiButton.name = "mouse_trap_result";
					interfaceController.GetItem(uiButton, "Weasel");
					_GameSaveLoad.GameData().itemState.mouseTrapWithMouse.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.mouseTrapWithMouse.useFor = "Weasel";
					_GameSaveLoad.Save();
					GameObject.Destroy(uiButton.gameObject);
					
				}
				else {
					// If the rat game was left unfinished, the cheese trap goes back into the
					// inventory as Obtained with minigame_rat as its target, so the player can try
					// again.
					UIButton uiButton = Instantiate(Resources.Load("Inventory Item/item_mousetrapandcheese", typeof(UIButton)), new Vector3(-300f, 0f, 0f), Quaternion.identity) as UIButton;
        			uiButton.name = "mousetrapandcheese";
					interfaceController.GetItem(uiButton, "minigame_rat");
					_GameSaveLoad.GameData().itemState.mouseTrapWithCheese.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.mouseTrapWithCheese.useFor = "minigame_rat";
					_GameSaveLoad.Save();
					GameObject.Destroy(uiButton.gameObject);
				}
				
			}
			else if(GlobalDefines.Instance.NAME_OF_MG == "MG Suitcase") {
				if(GlobalDefines.Instance.FINISH_MG) {
					// finishMGSuitcase is saved so that later visits show the open suitcase and
					// hide Rusted Item in SetPopUpDelegate.
					_GameSaveLoad.GameData().finishMGSuitcase = true;
					_GameSaveLoad.Save();
				}
				
				
				
				// On a finished suitcase game the oilcan state steps forward. From Obtained, the
				// filled can is handed back and the state becomes Used1; from Used1, the can is
				// cut from itemCollected and the state becomes Used2.
				if(GlobalDefines.Instance.FINISH_MG) {
					HintSystem.RemoveThisHint("Scene 4,Rusted Item,PopUp CarTrunk");
					if(_GameSaveLoad.GameData().itemState.oilcan.itemState == ItemState.Obtained) {
						UIButton uiButton = Instantiate(Resources.Load("Inventory Item/item_oilcanfilled", typeof(UIButton)), new Vector3(300f, 0f, 0f), Quaternion.identity) as UIButton;
    					uiButton.name = "oilcanfilled";
						interfaceController.GetItem(uiButton, "Rusted Item");
						GameObject.Destroy(uiButton.gameObject);
						_GameSaveLoad.GameData().itemState.oilcan.itemState = ItemState.Used1;
					}
					else if(_GameSaveLoad.GameData().itemState.oilcan.itemState == ItemState.Used1) {
						_GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, "item_oilcanfilled");
						_GameSaveLoad.Save();
						_GameSaveLoad.GameData().itemState.oilcan.itemState = ItemState.Used2;
					}
					
				}
				else {
					// If the suitcase game was left unfinished, the filled oilcan goes back into
					// the inventory and its state is left as it was.
					UIButton uiButton = Instantiate(Resources.Load("Inventory Item/item_oilcanfilled", typeof(UIButton)), new Vector3(300f, 0f, 0f), Quaternion.identity) as UIButton;
    					uiButton.name = "oilcanfilled";
						interfaceController.GetItem(uiButton, "Rusted Item");
						GameObject.Destroy(uiButton.gameObject);
				}
				_GameSaveLoad.GameData().itemState.oilcan.useFor = "Rusted Item";
				_GameSaveLoad.Save();
				// For the suitcase game FINISH_MG is cleared only here, after both checks above
				// have read it.
				GlobalDefines.Instance.FINISH_MG = false;
			}
		}
		
		// After the suitcase game is done, the closed suitcase is swapped for the open one, and
		// the handkerchief is shown until it is picked up.
		if(_GameSaveLoad.GameData().finishMGSuitcase) {
			GameObject.Find ("suitcase_close").GetComponent<UIButton>().Hide(true);
			GameObject.Find ("suitcase_open").GetComponent<UIButton>().Hide(false);
			if(_GameSaveLoad.GameData().itemState.handkerchief.itemState == ItemState.Not_Obtained) {
					GameObject.Find("handkerchief Item").GetComponent<UIButton>().Hide(false);
				}
		}
		
		// Each loop hides one pop-up trigger once that pop-up's reward has left Not_Obtained:
		// handkerchief for CarTrunk, mouse trap for TreeHole and oilcan for UnderCar. The loop
		// stops at the first name that matches.
		if(_GameSaveLoad.GameData().itemState.handkerchief.itemState != ItemState.Not_Obtained) {
			for(int i = 0; i < popUp.Length; i++) {
				
				if(popUp[i].name == "PopUp CarTrunk") {
					popUp[i].Hide(true);
					break;
				}
			}
		}
		if(_GameSaveLoad.GameData().itemState.mouseTrapWithMouse.itemState != ItemState.Not_Obtained) {
			for(int i = 0; i < popUp.Length; i++) {
				
				if(popUp[i].name == "PopUp TreeHole") {
					popUp[i].Hide(true);
					break;
				}
			}
		}
		if(_GameSaveLoad.GameData().itemState.oilcan.itemState != ItemState.Not_Obtained) {
			for(int i = 0; i < popUp.Length; i++) {
				
				if(popUp[i].name == "PopUp UnderCar") {
					popUp[i].Hide(true);
					break;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Loads nothing and only yields one frame.
	/// </summary>
	public override IEnumerator LoadAllSound () {
		yield return null;
	}

	
	//เช็คสถานะเวลาอยู่ใน sceneนี้
	public override void SetCursorOrShowTextMode (string name) {
		// Sets the cursor to match the hovered object's name; a name that matches no branch leaves
		// the cursor status unchanged.
		if(name == "Up Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("hut_outside");
		}
		else if(name.Contains("firewood") || name == "gasoline") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
		else if(name == "Right Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
			showText.ShowTextBox("back_passenger_seat");
		}
		else if(name == "PopUp UnderCar" || name == "PopUp CarTrunk" || name == "PopUp TreeHole") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		else if(name == "Prevent PopUp Click") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	//เช็ค info ข้างใน object
	public override void CheckDropItem (IUIObject obj) {
		// objToDrag being null means a plain click with no item held, which only shows a comment;
		// when an item is being dragged, the call goes to DropEvent instead.
		if(interfaceController.objToDrag == null) {
			if(obj.name == "trunk") {
				showComment.ShowComment("trunk_without_key");
				
			}
			else if(obj.name == "minigame_rat") {
				
				// Before the cheese trap has been obtained the mouse gives one comment, and after
				// it another.
				if(_GameSaveLoad.GameData().itemState.mouseTrapWithCheese.itemState == ItemState.Not_Obtained) {
					showComment.ShowComment("mouse1");
				}
				else {
					showComment.ShowComment("mouse2");	
				}
			}
			else if(obj.name == "Refill Oil") {
				showComment.ShowComment("oil_without_oilcan");
			}
			else if(obj.name == "Weasel") {
				// The sound and comment play only when the gate is open; the coroutine reopens it
				// 1.4 seconds later.
				if(canPlaySFXWeasel) {
					canPlaySFXWeasel = false;
					interfaceController.PlaySFX("S4_WeaselAngry");
					showComment.ShowComment("oil_with_weasel");
					StartCoroutine(WaitSFXWeasel());
				}
			}
			else if(obj.name == "Rusted Item") {
				interfaceController.PlaySFX("S4_StuckSuitcase");
				showComment.ShowComment("suitcase_without_oilcan");
			}
		}
		else {
			DropEvent(obj as UIButton);
		}
	}
	
	//เช็คว่าของนั้นใช้กับ object อะไร
	public override void DropEvent (UIButton obj) {
		// obj is the drop target and obj.Data holds the dragged inventory button. That button's
		// name, lowercased, chooses the branch, and any name not listed falls through to
		// base.DropEvent.
		string objName = string.Empty;
		UIButton uiButtonData = null;
		
		objName = obj.name;
		uiButtonData = obj.Data as UIButton;
		if(objName == (obj as UIButton).name) {
			
			// Input is locked before the one-second fade of BackgroundClose, and
			// FinishPopUpTransition unlocks it when the fade ends. Meanwhile the trunk contents
			// are revealed and faded in from alpha 0.
			if(uiButtonData.name.ToLower () == "item_carkey2") {
				HintSystem.RemoveThisHint("Scene 4,trunk,PopUp CarTrunk");
				interfaceController.PlaySFX("S4_UseKeyCar");
				UIManager.instance.LockInput();
				FadeSprite.Do(GameObject.Find("BackgroundClose").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, Color.white.SetAlpha(0f), new EZAnimation.Interpolator(EZAnimation.linear), 1, 0, null, FinishPopUpTransition);
				if(GameObject.Find("BackgroundClose").GetComponent<UIButton>().GetComponentInChildren<exSprite>()) {
				FadeSpriteEx2d.Do(GameObject.Find("BackgroundClose").GetComponent<UIButton>().GetComponentInChildren<exSprite>(), Ex2dAnimation.ANIM_MODE.To, Color.white.SetAlpha(0f), new Ex2dAnimation.Interpolator(Ex2dAnimation.linear), 1, 0, null, null);
				}
				if(background.GetComponentInChildren<exSprite>()) background.GetComponentInChildren<exSprite>().renderer.enabled = false;
				GameObject.Find("BackgroundClose").GetComponent<BoxCollider>().enabled = false;
				
				GameObject.Find("trunk").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find("gasoline").GetComponent<UIButton>().Hide(false);
				GameObject.Find("Rusted Item").GetComponent<UIButton>().Hide(false);
				GameObject.Find("Rusted Item").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("Rusted Item").GetComponent<BoxCollider>().size = new Vector3(227f, 108f, 0f);
				FadeSprite.Do(GameObject.Find("gasoline").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.From, Color.white.SetAlpha(0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 1, 0, null, null);
				FadeSprite.Do(GameObject.Find("Rusted Item").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.From, Color.white.SetAlpha(0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 1, 0, null, null);
				GameObject.Find ("trunk_open").GetComponent<UIButton>().Hide(false);
				GameObject.Find ("suitcase_close").GetComponent<UIButton>().Hide(false);
				GameObject.Find("Gasoline Item").GetComponent<UIButton>().Hide(false);
				
				// Saving Used1 is what lets PreviousScene and SetPopUpDelegate restore the open
				// trunk on later visits.
				_GameSaveLoad.GameData().itemState.carKey2.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(uiButtonData);
				interfaceController.objToDrag = null;
				// Passes the name of the target's grandparent object.
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(uiButtonData.name.ToLower () == "item_mousetrapandcheese") {
				GlobalDefines.Instance.ENTER_MG = true;
				interfaceController.UsedItem(uiButtonData);
				// The trap goes back into itemCollected before the minigame; PreviousScene cuts it
				// out again with CutText only if the game was finished.
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_mousetrapandcheese");
				_GameSaveLoad.Save();
				interfaceController.objToDrag = null;
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				interfaceController.StopSFX("S4_ClickMouse");
				mainCam.GetComponent<BlurEffect>().enabled = false;
				
				// ENTER_MG and NAME_OF_MG are both set before the level loads, so PreviousScene
				// can tell on return which minigame was played.
				GlobalDefines.Instance.NAME_OF_MG = "MG Rat";
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				LoadLevel(GameObject.Find("minigame_rat").GetComponent<UIButton>(), true);
				
			}
			else if(uiButtonData.name.ToLower () == "item_emptyoilcan") {
				// The empty can can be filled only after the mouse has been released, meaning
				// mouseTrapWithMouse is at Used1; before that, the player gets the Weasel comment
				// and the wrong-item sound.
				if(_GameSaveLoad.GameData().itemState.mouseTrapWithMouse.itemState == ItemState.Used1) {
					HintSystem.RemoveThisHint("Scene 4,Refill Oil,PopUp UnderCar");
				GameObject.Find("Refill Oil").GetComponent<BoxCollider>().enabled = false;
				_GameSaveLoad.GameData().itemState.emptyOilCan.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().itemState.oilcan.itemState = ItemState.Obtained;
				_GameSaveLoad.Save();
				GameObject.Find("oilcanfilled").GetComponent<UIButton>().Hide(false);
				GameObject.Find("oilcanfilled").GetComponent<Animation>().Play();
				GameObject.Find("item_oilcan_empty").GetComponent<UIButton>().Hide(false);
				GameObject.Find("item_oilcan_empty").GetComponent<Animation>().Play();
				interfaceController.UsedItem(uiButtonData);
				for(int i = 0; i < popUp.Length; i++) {
						if(popUp[i].name == "PopUp UnderCar") {
								popUp[i].Hide(true);
							break;
						}
					}
				// The cursor is hidden and input locked while the can animations play;
				// WaitAnimOilcan restores both after 4.5 seconds and picks up the filled can.
				CustomCursor.HideCursor(true);
				
  				UIManager.instance.LockInput();
				
				StartCoroutine(WaitAnimOilcan());
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				}
				else {
					showStaticComment.ShowStaticComment("oil_with_weasel");
					interfaceController.PlaySFX("WrongItem");
				}
			}
			else if(uiButtonData.name.ToLower () == "item_mouse_trap_result") {
				HintSystem.RemoveThisHint("Scene 4,Weasel,PopUp UnderCar");
				// Used1 is saved first, so SetPopUpDelegate hides the Weasel on later openings.
				// Input stays locked until AnimWeaselLeavingCompleted, the last step of the
				// animation chain.
				_GameSaveLoad.GameData().itemState.mouseTrapWithMouse.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(uiButtonData);
				animMouse.Hide(false);
				animMouse.SetAnimCompleteDelegate(AnimMouseFinished);
				animMouse.PlayAnim(0);
				
				interfaceController.PlaySFX("S4_RatRelease");
				CustomCursor.HideCursor(true);
				
  				UIManager.instance.LockInput();
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(uiButtonData.name.ToLower () == "item_oilcanfilled") {
				// Follows the same pattern as the rat trap: the item is re-added to itemCollected,
				// the flags are set and then the suitcase minigame level is loaded.
				GlobalDefines.Instance.ENTER_MG = true;
				interfaceController.UsedItem(uiButtonData);
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_oilcanfilled");
				_GameSaveLoad.Save();
				interfaceController.objToDrag = null;
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				mainCam.GetComponent<BlurEffect>().enabled = false;
				
				GlobalDefines.Instance.NAME_OF_MG = "MG Suitcase";
				LoadLevel(GameObject.Find("Rusted Item").GetComponent<UIButton>(), true);
			}
			else {
				base.DropEvent(obj);
			}
		}
		else {
			if(obj.name == "Rusted Item" && uiButtonData.name.ToLower () == "item_emptyoilcan") {
				showStaticComment.ShowStaticComment("oilcan_without_oil");
				interfaceController.PlaySFX("WrongItem");
			}
			else {
				base.DropEvent(obj);
			}
		}
	}
	
	//เช็คของที่เราจะได้เมื่อเค้า click ที่เป็น general object
	public override void GetItem (IUIObject obj) {
		// Ignored while an item is being dragged. Each branch sets the item state and its use
		// target, then the object is handed to the inventory, hidden, and everything is saved once
		// at the end.
		if(interfaceController.objToDrag != null) {
			return;
		}
		base.GetItem(obj);
		UIButton castedObj = obj as UIButton;
		string useFor = string.Empty;
		
		if(obj.name == "firewood1") {
			// Hint keys have the form "Scene 4,object,pop-up"; the firewood keys leave the third
			// field empty.
			HintSystem.RemoveThisHint("Scene 4,firewood1,");
			useFor = "Fireplace";
			_GameSaveLoad.GameData().itemState.firewood1.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.firewood1.useFor = useFor;
			RefreshBlink();
		}
		else if(obj.name == "firewood2") {
			HintSystem.RemoveThisHint("Scene 4,firewood2,");
			useFor = "Fireplace";
			_GameSaveLoad.GameData().itemState.firewood2.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.firewood2.useFor = useFor;
			RefreshBlink();
		}
		else if(obj.name == "firewood3") {
			HintSystem.RemoveThisHint("Scene 4,firewood3,");
			useFor = "Fireplace";
			_GameSaveLoad.GameData().itemState.firewood3.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.firewood3.useFor = useFor;
			RefreshBlink();
		}
		else if(obj.name == "firewood4") {
			HintSystem.RemoveThisHint("Scene 4,firewood4,");
			useFor = "Fireplace";
			_GameSaveLoad.GameData().itemState.firewood4.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.firewood4.useFor = useFor;
			RefreshBlink();
		}
		else if(obj.name == "gasoline") {
			HintSystem.RemoveThisHint("Scene 4,gasoline,PopUp CarTrunk");
			useFor = "firewood";
			_GameSaveLoad.GameData().itemState.gasoline.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.gasoline.useFor = useFor;
			GameObject.Find ("Gasoline Item").GetComponent<UIButton>().Hide(true);
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
		}
		else if(obj.name == "oilcanfilled") {
			// This branch has no hint removal; WaitAnimOilcan reaches it after the refill
			// animation.
			useFor = "Rusted Item";
			_GameSaveLoad.GameData().itemState.oilcan.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.oilcan.useFor = useFor;
			RefreshBlink();
		}
		else if(obj.name == "handkerchief") {
			HintSystem.RemoveThisHint("Scene 4,handkerchief,PopUp CarTrunk");
			useFor = "Table Hut";
			_GameSaveLoad.GameData().itemState.handkerchief.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.handkerchief.useFor = useFor;
			GameObject.Find("handkerchief Item").GetComponent<UIButton>().Hide(true);
			
			// Once the handkerchief is taken, the CarTrunk trigger is hidden and the pop-up is
			// closed, matching what PreviousScene does on later visits.
			for(int i = 0; i < popUp.Length; i++) {
				
				if(popUp[i].name == "PopUp CarTrunk") {
					popUp[i].Hide(true);
					break;
				}
			}
			
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			ClosePopUp();
			
		}
		// If no name matched, useFor stays an empty string when it is passed here.
		interfaceController.GetItem(castedObj, useFor);
		castedObj.Hide(true);
		
		_GameSaveLoad.Save();
		
	}
	
	public override void SetDelegate () {
		base.SetDelegate ();
		// The flag is cleared and saved before the intro runs, so the intro never replays even if
		// the scene is left partway through it. WaitAWhile unlocks the input locked here.
		if(_GameSaveLoad.GameData().firstTimeScene4) {
			_GameSaveLoad.GameData().firstTimeScene4 = false;
			_GameSaveLoad.Save();
			GameObject.Find ("Annie2Anim").GetComponent<UIButton>().Hide(false);
			UIManager.instance.LockInput();
			interfaceController.MarkObjectiveFinished("Task1");
			StartCoroutine (WaitAWhile ());
		}
	}
	
	public override void RemoveDelegate () {
		base.RemoveDelegate ();
	}
	
	public override void ShowPopUp (IUIObject obj) {
		base.ShowPopUp (obj);
	}
		
	
	public override void SetPopUpDelegate () {
		base.SetPopUpDelegate();
		// Both animation sprites start hidden each time the pop-ups are wired; only the mouse-trap
		// drop reveals them.
		animMouse.Hide(true);
		animWeaselLeaving.GetComponent<PackedSprite>().Hide(true);
		
		for(int i = 0; i < popUpButton.Length; i++) {
			if(popUpButton[i].name == "Refill Oil") {
				popUpButton[i].AddInputDelegate(CheckOverDropItem);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "Weasel") {
				// The Weasel accepts clicks and drops, with a 400 by 181 collider, only until the
				// mouse trap is used; after that it stays hidden and cannot be clicked.
				if(_GameSaveLoad.GameData().itemState.mouseTrapWithMouse.itemState != ItemState.Used1) {
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(400f, 181f, 0f);
				}
				else {
					popUpButton[i].Hide(true);
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(popUpButton[i].name == "oilcanfilled" || popUpButton[i].name == "item_oilcan_empty") {
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "item_oilcan_empty") {
				popUpButton[i].AddInputDelegate(CheckOverDropItem);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "BackgroundClose") {
					// Once the trunk is open, the cover is hidden. Otherwise its sprite is reset
					// to opaque white, since the car-key fade leaves it at alpha 0.
					if(_GameSaveLoad.GameData().itemState.carKey2.itemState == ItemState.Used1) {
						popUpButton[i].Hide(true);
					}
					else {
						popUpButton[i].GetComponentInChildren<exSprite>().color = new Color(1f, 1f, 1f, 1f);
					}
			}
			else if(popUpButton[i].name == "Rusted Item") {
				// Rusted Item is visible only between opening the trunk and finishing the suitcase
				// game, but it gets its delegates in every case.
				if(_GameSaveLoad.GameData().itemState.carKey2.itemState == ItemState.Used1 && !_GameSaveLoad.GameData().finishMGSuitcase) {
					popUpButton[i].Hide(false);
				}
				else {
					popUpButton[i].Hide(true);
				}
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "suitcase_open") {
				if(!_GameSaveLoad.GameData().finishMGSuitcase) {
					popUpButton[i].Hide(true);
				}
				
			}
			else if(popUpButton[i].name == "handkerchief") {
				if(!_GameSaveLoad.GameData().finishMGSuitcase) {
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "gasoline") {
				// The second check wins. For example, with carKey2 at Used1 and the gasoline
				// already Obtained, the button is first shown and then hidden.
				if(_GameSaveLoad.GameData().itemState.carKey2.itemState == ItemState.Used1) {
					popUpButton[i].Hide(false);
				}
				else {
					popUpButton[i].Hide(true);
				}
				
				if(_GameSaveLoad.GameData().itemState.gasoline.itemState != ItemState.Not_Obtained) {
					popUpButton[i].Hide(true);
				}
				popUpButton[i].AddInputDelegate(ChangeCursor);
				popUpButton[i].AddValueChangedDelegate(GetItem);
			}
			else if(popUpButton[i].name == "minigame_rat" || popUpButton[i].name == "minigame_suitcase") {
				popUpButton[i].AddInputDelegate(CheckOverDropItem);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "trunk") {
				// The trunk takes drops only until the car key has been used; after that its
				// collider is turned off.
				if(_GameSaveLoad.GameData().itemState.carKey2.itemState != ItemState.Used1) {
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
				else {
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
	}
	
	//เช็คความเคลื่อนไหว object เมื่อ pop upเปิดเสร็จ
	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision) {
		// Branches on the name of the panel's parent. The UnderCar branch switches on
		// popUpParticle[0..2], so the array needs at least three entries.
		base.PopUpPanelFinish(panel, transision);
		if(panel.transform.parent.name == "PopUp UnderCar Manager") {
			interfaceController.PlaySFX("S4_OilDripping");
			GameObject.Find("Refill Oil").GetComponent<BoxCollider>().enabled = true;
			popUpParticle[0].emit = true;
			popUpParticle[1].emit = true;
			popUpParticle[2].emit = true;
			
		}else if(panel.transform.parent.name == "PopUp CarTrunk Manager") {
			for(int i = 0; i < popUpButton.Length; i++) {
				if(popUpButton[i].name == "gasoline") {
					if(_GameSaveLoad.GameData().itemState.gasoline.itemState == ItemState.Not_Obtained) {
						// While the gasoline has not been taken, its collider centre is moved by
						// -1 on z; once taken, the centre goes back to zero.
						popUpButton[i].GetComponent<BoxCollider>().center = new Vector3(0f, 0f, -1f);
						break;
					}
					else {
						popUpButton[i].GetComponent<BoxCollider>().center = Vector3.zero;
					}
				}
				else if(popUpButton[i].name == "Rusted Item") {
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(227f, 108f, 0f);
				}
			}
		}
		else if(panel.transform.parent.name == "PopUp TreeHole Manager") {
			// This looping sound is stopped in RemovePopUpDelegate and when the cheese trap is
			// dropped.
			interfaceController.PlaySFXLoop("S4_ClickMouse");
		}
		
	}
	
	public override void RemovePopUpDelegate () {
		// Undoes the delegate wiring by button name and stops the looping mouse sound.
		base.RemovePopUpDelegate();
		interfaceController.StopSFX("S4_ClickMouse");
		for(int i = 0; i < popUpButton.Length; i++) {
			if(popUpButton[i].name == "Refill Oil") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			if(popUpButton[i].name == "Background Oil") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "minigame_rat") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "oilcanfilled") {
				// The drip sound from PopUpPanelFinish is stopped when the oilcanfilled button is
				// reached in the list, and the refill target's collider is turned off.
				interfaceController.StopSFX("S4_OilDripping");
				
				GameObject.Find("Refill Oil").GetComponent<BoxCollider>().enabled = false;
			}
			else if(popUpButton[i].name == "Rusted Item") {
				popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "Weasel") {
				popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "gasoline") {
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
				popUpButton[i].RemoveValueChangedDelegate(GetItem);
			}
			else if(popUpButton[i].name == "trunk") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "minigame_rat") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
	}
	
	public override void ClosePopUp () {
		// Switches off the three emitters that PopUpPanelFinish turns on for the UnderCar pop-up.
		base.ClosePopUp();
		popUpParticle[0].emit = false;
		popUpParticle[1].emit = false;
		popUpParticle[2].emit = false;
	}
	
	public override void ClickEvent (IUIObject obj) {
		base.ClickEvent(obj);
	}
	
	//_______________loadlevel name files________________
	public override void LoadLevel (string	name) {
		// Maps a location or target name to a level name, stored in loadName: Right Location goes
		// to Scene 3, Up Location to Scene 5, and the two minigame targets call CallMG first. A
		// name that matches nothing loads no level.
		if(name == "Right Location") {
			loadName = "Scene 3";
			Application.LoadLevel(loadName);
		}
		else if(name == "Up Location") {
			loadName = "Scene 5";
			Application.LoadLevel(loadName);
		}
		else if(name == "minigame_rat") {
			CallMG();
			loadName = "MiniGame Rat";
			Application.LoadLevel(loadName);
		}
		else if(name == "Rusted Item") {
			// ENTER_MG is set here as well, so the suitcase game counts as entered on this path
			// too.
			GlobalDefines.Instance.ENTER_MG = true;
			CallMG();
			loadName = "MiniGame Suitcase";
			userInterface.mainCam.GetComponent<BlurEffect>().enabled = false;
			Application.LoadLevel(loadName);
		}
		
	}
	public override void PreventToNextLocation (IUIObject obj) {
		base.PreventToNextLocation (obj);
	}
	
	private void FinishPopUpTransition(EZAnimation anim) {
		// Called when the BackgroundClose fade in the car-key branch ends; it hides the faded
		// cover and releases the input lock taken in DropEvent.
		anim.nullifySprite();
		GameObject.Find("BackgroundClose").GetComponent<UIButton>().Hide(true);
		UIManager.instance.UnlockInput();
	}
	private void AnimMouseFinished(SpriteBase sprite) {
			// Runs when the mouse animation ends. Over 0.5 seconds the mouse fades out, the
			// leaving weasel fades in and the static Weasel fades out; that last fade's callback
			// starts the leaving animation.
			FadeSprite.Do(animMouse, EZAnimation.ANIM_MODE.To, Color.white.SetAlpha(0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0, null, nullSprite);
			animWeaselLeaving.GetComponent<PackedSprite>().Hide(false);
			FadeSprite.Do(animWeaselLeaving, EZAnimation.ANIM_MODE.From, Color.white.SetAlpha(0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0, null, nullSprite);
			// The Weasel collider is turned off first, so it cannot be clicked while it fades.
			GameObject.Find("Weasel").GetComponent<BoxCollider>().enabled = false;
			FadeSprite.Do(GameObject.Find("Weasel").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, Color.white.SetAlpha(0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0, null, PlayAnimWeaselLeaving);
	}
	private void PlayAnimWeaselLeaving(EZAnimation anim) {
		anim.nullifySprite();
		interfaceController.PlaySFX("S4_WeaselChaseRat");
		// The completion callback is set before PlayAnim, so the end of this animation triggers
		// AnimWeaselLeavingCompleted.
		animWeaselLeaving.SetAnimCompleteDelegate(AnimWeaselLeavingCompleted);
		animWeaselLeaving.GetComponent<PackedSprite>().PlayAnim(0);
	}
	private void AnimWeaselLeavingCompleted(SpriteBase sprite) {
		// Fades the leaving animation out and returns the cursor and input, closing the chain
		// started in DropEvent.
		FadeSprite.Do(GameObject.Find("Anim Weasel Leaving").GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.To, Color.white.SetAlpha(0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0, null, nullSprite);
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.UnlockInput();
	}
	IEnumerator WaitSFXWeasel() {
		// Reopens the Weasel click gate after 1.4 seconds.
		yield return new WaitForSeconds(1.4f);
		canPlaySFXWeasel = true;
	}
	
	IEnumerator WaitAWhile() {
		// The intro runs about 3 seconds: after 1 second the sound plays and the cursor is locked
		// and hidden, after 0.5 more the figure animates, and after 1.5 more the comment shows and
		// input and cursor come back.
		yield return new WaitForSeconds(1f);
		
		interfaceController.PlaySFX("S4_GhostAppear");
		
		Screen.lockCursor = true;
		CustomCursor.HideCursor(true);
			
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("Annie2Anim").GetComponent<Animation>().Play();
		yield return new WaitForSeconds(1.5f);
		showStaticComment.ShowStaticComment("scene4_annie");
		UIManager.instance.UnlockInput();
		Screen.lockCursor = false;
		CustomCursor.HideCursor(false);
		
		// The figure is hidden and its collider turned off, as PreviousScene does on later visits.
		GameObject.Find ("Annie2Anim").GetComponent<UIButton>().Hide(true);
		GameObject.Find ("Annie2Anim").GetComponent<BoxCollider>().enabled = false;
	}
	IEnumerator WaitAnimOilcan() {
		// After 4.5 seconds the cursor and input are restored and the filled can is collected.
		// GetItem does nothing if objToDrag is still set at that point.
		yield return new WaitForSeconds(4.5f);
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.UnlockInput();
		GetItem(GameObject.Find("oilcanfilled").GetComponent<UIButton>());
		ClosePopUp();
	}
	void Update () {
		// Sequence 100 zooms in and 200 zooms out, at 40 degrees of field of view per second, and
		// each case resets sequence to 0 at its limit. For example, going from 43 to 23 is 20
		// degrees, which takes about 0.5 seconds.
		switch(sequence) {
		case 0:
		break;
		case 100:
			 userInterface.mainCam.fieldOfView -= 40 * Time.deltaTime;
			// The field of view is clamped to 23 so an overshoot within one frame is undone.
			if(userInterface.mainCam.fieldOfView < 23) {
				userInterface.mainCam.fieldOfView = 23;
				sequence = 0;
			}
			break;
		case 200:
			
			 userInterface.mainCam.fieldOfView += 40 * Time.deltaTime;
			// The field of view is clamped to 43, the zoom-out limit.
			if(userInterface.mainCam.fieldOfView > 43) {
				userInterface.mainCam.fieldOfView = 43;
				sequence = 0;
			}
			break;
		}
	}
}
