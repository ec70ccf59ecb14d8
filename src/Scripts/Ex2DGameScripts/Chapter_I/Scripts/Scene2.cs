/*
 * Runs a car interior scene in which the player takes a car key, uses it on the dashboard, opens
 * the dashboard for a second key, and enters a hidden-object scene. The carKey state in
 * _GameSaveLoad moves from NotYetPickedUp to Obtained in GetItem, to Used1 in DropEvent, and to
 * Used2 when the dashboard is clicked in CheckDropItem. PreviousScene and SetDelegate rebuild
 * visuals, handlers and exits from these saved states on each entry, with the cutter state
 * deciding which exits work. Tutorial steps are shown through CallTutorial and dismissed by
 * CheckTutoButton, guided by tutoDone flags and sequenceTutorial.
 */
using UnityEngine;
using System.Collections;

public class Scene2 : SceneBase {
	/// <summary>
	/// carKeyBG shows the key before it is taken, and AnimCompleted later reuses it as the second
	/// key item.
	/// </summary>
	public UIButton carKeyBG,hogDashboard;
	/// <summary>
	/// Plays the key-turning animation once the key is in the dashboard.
	/// </summary>
	public PackedSprite anim_carkey;
	public UIButton hogDashboardOpen;

	public Scene2() : base() {}

	public override void SetGameMode () {
		base.SetGameMode();
	}

	public override void PreviousScene () {
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 2";

		// Once the key has left NotYetPickedUp, its pop-up and background are hidden; the else-if
		// is the exact opposite case.
		if (_GameSaveLoad.GameData().itemState.carKey.itemState != ItemState.NotYetPickedUp) {
			popUp[0].Hide(true);
			carKeyBG.Hide(true);
		} else if (_GameSaveLoad.GameData().itemState.carKey.itemState == ItemState.NotYetPickedUp) {
			carKeyBG.Hide(false);			
		}
		
		// Shows the whole chair in place of the broken one when the hammer is Used1 and the chair
		// has not been picked up.
		if(_GameSaveLoad.GameData().itemState.chair.itemState == ItemState.NotYetPickedUp &&
		   _GameSaveLoad.GameData().itemState.hammer.itemState == ItemState.Used1) {
			GameObject.Find ("Chair_Broken").GetComponent<UIButton>().Hide(true);			
			GameObject.Find ("chair").GetComponent<UIButton>().Hide(false);
		}

		// Before Used2 the closed dashboard shows with a 270x236 collider. After that the open
		// dashboard shows, and its clickable rect and sparkle appear only while something is left
		// to find: cutter not picked up, or rag obtained while the wrench is not picked up.
		if (_GameSaveLoad.GameData().itemState.carKey.itemState != ItemState.Used2) {
			hogDashboard.Hide(false);	
			hogDashboard.GetComponent<BoxCollider>().size = new Vector3(270f, 236f, 0);
		} else {
			GameObject.Find ("HOG Dashboard Open").GetComponent<UIButton>().Hide(false);
			if (_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.NotYetPickedUp 
			    || (_GameSaveLoad.GameData().itemState.rag.itemState == ItemState.Obtained 
			    && _GameSaveLoad.GameData().itemState.wrench.itemState == ItemState.NotYetPickedUp)) {
				hogDashboardOpen.Hide(false);
				hogDashboardOpen.GetComponent<BoxCollider>().enabled = true;
				hogDashboardOpen.GetComponent<BoxCollider>().size = new Vector3(300f, 180f, 0);

				ShowParticleHOGSparkle(true);
			}
		}

		// Before the key is taken, the dashboard gets the drop-hover handler; it gets ChangeCursor
		// when leatherSeat is Obtained. Neither branch sets a hover handler in the other cases.
		if (_GameSaveLoad.GameData().itemState.carKey.itemState == ItemState.NotYetPickedUp) {
			hogDashboard.SetInputDelegate(CheckOverDropItem);
		} else if (_GameSaveLoad.GameData().itemState.leatherSeat.itemState == ItemState.Obtained) {
			hogDashboard.SetInputDelegate(ChangeCursor);
		}
		hogDashboard.SetValueChangedDelegate(CheckDropItem);
		hogDashboardOpen.SetInputDelegate(ChangeCursor);
		hogDashboardOpen.SetValueChangedDelegate(CheckDropItem);

		// Marks tutorial flag 10 as done on the first entry.
		if (!_GameSaveLoad.GameData().tutoDone[10]) {
			_GameSaveLoad.GameData().tutoDone[10] = true;
			_GameSaveLoad.Save();
		}

		// The key sits in the dashboard but has not been turned, so the key animation shows after
		// ShowAnimKey's 0.2 second wait.
		if (_GameSaveLoad.GameData().itemState.carKey.itemState == ItemState.Used1) {
			StartCoroutine("ShowAnimKey");
		}

		// Once the cutter is Used2, the closed dashboard stays hidden.
		if (_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.Used2) {
			hogDashboard.Hide(true);
		}
	}

	public override IEnumerator LoadAllSound () {
		yield return null;
	}

	public override void SetCursorOrShowTextMode (string name) {
		// These are separate ifs, so each name is tested in turn. The dashboard rect sets zoom and
		// its label only under the same something-left-to-find condition used in PreviousScene.
		if (name == "Left Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("back_passenger_seat");
		} if (name == "Bottom Location") {
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
				showText.ShowTextBox("passenger_seat");
		} if (name == "PopUp CarKey") {
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		} if (name == "Prevent PopUp Click") {
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		} if (name == "HOG Dashboard") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		} if (name == "HOG Dashboard Rect") {
			if (_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.NotYetPickedUp 
			    || (_GameSaveLoad.GameData().itemState.rag.itemState == ItemState.Obtained 
			        && _GameSaveLoad.GameData().itemState.wrench.itemState == ItemState.NotYetPickedUp)) {
				showText.ShowTextBox("hog_dashboard");
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			}
		}
	}
	
	public override void CheckDropItem (IUIObject obj) {
		// For a click on the closed dashboard with nothing dragged, the car key state picks the
		// outcome. If the key is in neither Used1 nor Used2, a locked sound, comment and shake
		// play. If it is Used1, the dashboard opens.
		if (obj.name == "HOG Dashboard") {
			if(interfaceController.objToDrag == null) {
                if(_GameSaveLoad.GameData().itemState.carKey.itemState != ItemState.Used1 && 
				   _GameSaveLoad.GameData().itemState.carKey.itemState != ItemState.Used2) { //klo blum dapet kunci mobil
                    interfaceController.PlaySFX("S2_LockedDashboard");
                    showComment.ShowComment("dashboard_without_key");
					// Puts the dashboard back at a fixed local position before the shake starts.
					obj.gameObject.transform.localPosition = new Vector3(280.5955f, -256.7439f, 900);
					SmoothCrash.Do(obj.gameObject, new Vector3(2f,0,0), new Vector3(4f,0,0), 1f, 0f);
				}
				//klo kunci udh dipake buat buka trunk
				else if(_GameSaveLoad.GameData().itemState.carKey.itemState != ItemState.Used2) {
					HintSystem.RemoveThisHint("Scene 2,HOG Dashboard,");
					interfaceController.PlaySFX("S2_OpenDashboard");
					// AnimCompleted takes over after 1 second while the key animation plays; Used2
					// is saved at once.
					StartCoroutine(AnimCompleted());
					anim_carkey.PlayAnim(0);

					_GameSaveLoad.GameData().itemState.carKey.itemState = ItemState.Used2;
					_GameSaveLoad.Save();
					RefreshBlink();
				}
			} else {
				DropEvent(obj as UIButton);
			}
		} else if(obj.name == "HOG Dashboard Rect") {
			// A click on the open dashboard rect with nothing dragged enters through LoadLevel.
			if(interfaceController.objToDrag == null) {
				LoadLevel(obj);
			}
		}
	}

	public override void DropEvent (UIButton obj) {
		string objName = string.Empty;
		UIButton item = null;
		objName = obj.name; //  taruh di variabel baru dengan tipe yang sama.
		item = obj.Data as UIButton;

		// Only the car key is accepted; other items go to base.DropEvent.
		if (objName == obj.name && item.name.ToLower() == "item_carkey") { // ...di drop
			HintSystem.RemoveThisHint("Scene 2,HOG Dashboard,");
			// If tutorial step 2 is on screen, it is dismissed through its OK2 button.
			if(sequenceTutorial == 2) {
				CheckTutoButton(GameObject.Find("OK2").GetComponent<UIButton>());
			}

			_GameSaveLoad.GameData().tutoDone[1] = true;
			_GameSaveLoad.Save();

			interfaceController.PlaySFX("S2_UseKeyCar");
			// Used1 with useFor "trunk" is saved before UsedItem receives that same useFor.
			_GameSaveLoad.GameData().itemState.carKey.itemState = ItemState.Used1;
			_GameSaveLoad.GameData().itemState.carKey.useFor = "trunk";
			_GameSaveLoad.Save();

			anim_carkey.Hide(false);
			interfaceController.UsedItem(item,_GameSaveLoad.GameData().itemState.carKey.useFor);

			// Swaps the dashboard's hover handler from drop-hover to ChangeCursor and resets the
			// cursor, since no further drop is expected there.
			hogDashboard.RemoveInputDelegate(CheckOverDropItem);
			hogDashboard.SetInputDelegate(ChangeCursor);			
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
			RefreshBlink();
		} else {
			base.DropEvent(obj);
		}
	}

	public override void GetItem (IUIObject obj) {
		if(interfaceController.objToDrag != null) {return ;}

		base.GetItem (obj);
		// Dismisses the take-key tutorial button.
		CheckTutoButton(GameObject.Find("OKTakeCarKey").GetComponent<UIButton>());
		HintSystem.RemoveThisHint("Scene 2,carkey,PopUp CarKey");
		itemToGetNow = obj as UIButton;
		// The dashboard's name becomes the key's useFor and is also passed as the target to the
		// inventory.
		_GameSaveLoad.GameData().itemState.carKey.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.carKey.useFor = hogDashboard.name;
		interfaceController.GetItem(itemToGetNow,hogDashboard.name);
		itemToGetNow.Hide (true);
		carKeyBG.Hide (true);
		popUp[0].Hide(true);
		_GameSaveLoad.Save();

		// Refreshes the blink of the pop-up that holds the key before the pop-up closes.
		RefreshPopUpBlink(obj.transform.parent.parent.name);
		ClosePopUp();
	}

	public override void SetDelegate () {
		CustomCursor.HideCursor(false);

		// Before the cutter is Used1 or Used2, Bottom leads to Scene 1 and Left only shows a
		// comment through PreventToNextLocation. After that, Bottom is hidden and Left leads to
		// Scene 3.
		for (int i = 0; i < nextLocation.Length; i++) {
			if (nextLocation[i].name == "Bottom Location") {
				if(_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.Used1 
				   || _GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.Used2) {
					nextLocation[i].Hide(true);

					//buat dream journal yg sctor 1 dpt gambarnya spt ini
					if(_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.Used1 && _GameSaveLoad.GameData().journalPicAvailable[1] == false) {
						interfaceController.UpdateJournal(1);
					}
				} else {
					nextLocation[i].SetInputDelegate(ChangeCursor);
					nextLocation[i].SetValueChangedDelegate(LoadLevel);					
				}

			} else if (nextLocation[i].name == "Left Location") { //prevent k next loc
				if(_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.Used1 
				   || _GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.Used2) {
					nextLocation[i].SetInputDelegate(ChangeCursor);
					nextLocation[i].SetValueChangedDelegate(LoadLevel);
				} else {
					nextLocation[i].SetInputDelegate(ChangeCursor);
					nextLocation[i].SetValueChangedDelegate(PreventToNextLocation);				
				}
			}
		}

		// At game level 1 this sets tutoDone[5], so the tutorial 6 branch below can fire only at
		// other levels.
		if(_GameSaveLoad.GameData().gameLevel == 1 && _GameSaveLoad.GameData().tutoDone[5] == false) {
			_GameSaveLoad.GameData().tutoDone[5] = true;
			_GameSaveLoad.Save();
		}

		// Tutorial 2 runs when the key is taken but step 1 is not done. Otherwise tutorial 6 runs
		// once the dashboard has been opened.
		if(_GameSaveLoad.GameData().tutoDone[1] == false
		   && _GameSaveLoad.GameData().itemState.carKey.itemState != ItemState.NotYetPickedUp) {
			CallTutorial ("2");
		} else if(_GameSaveLoad.GameData().tutoDone[5] == false && _GameSaveLoad.GameData().itemState.carKey.itemState == ItemState.Used2) {
			CallTutorial ("6");
		}

	}

	public override void RemoveDelegate () {
		base.RemoveDelegate ();

	}

	public override void ShowPopUp (IUIObject obj) {
		base.ShowPopUp (obj);
	}

	public override void SetPopUpDelegate () {
		base.SetPopUpDelegate ();
	}
	
	public override void PopUpPanelFinish (UIPanelBase panel,EZTransition transision) {
		base.PopUpPanelFinish(panel, transision);
		
		// Tutorial 1 runs after the pop-up finishes opening, as long as tutoDone[0] is still
		// false.
		if(_GameSaveLoad.GameData().tutoDone[0] == false) {  //kalo mbuka kunci mobil
			CallTutorial ("1");
		}
	}

	public override void RemovePopUpDelegate () {
		base.RemovePopUpDelegate ();

		// Closing the pop-up while tutorial 1 is showing dismisses it.
		if(sequenceTutorial == 1) {
		CheckTutoButton(GameObject.Find("OK1").GetComponent<UIButton>());
		}
	}

	public override void ClosePopUp () {
		base.ClosePopUp();
	}

	public override void ClickEvent (IUIObject obj) {
		base.ClickEvent(obj);
		if(obj.name == "Steering Wheel") {
			showStaticComment.ShowStaticComment("steering_wheel");
		} else if(obj.name =="Car Seat") {
			showStaticComment.ShowStaticComment("car_seat");
		} else if(obj.name == "Check_WindShield") {
			showStaticComment.ShowStaticComment("scene2_WindShield");
		} else if(obj.name == "Check_Door") {
			showStaticComment.ShowStaticComment("scene2_door");
		}
	}

	public override void LoadLevel (string name) {
		// Unhooks the open dashboard's hover handler and hides the label before any scene change.
		hogDashboardOpen.RemoveInputDelegate(ChangeCursor);

		showText.HideTextBox(true);

		if (name == "Bottom Location") {
			loadName = "Scene 1";
			Application.LoadLevel(loadName);
		} else if (name == "Left Location") {
			loadName = "Scene 3";
			Application.LoadLevel(loadName);
		} else if(name == "HOG Dashboard Rect") {
			// The hidden-object scene opens only under the same something-left-to-find condition;
			// tutorial 6 is dismissed and CallHOG runs before loading.
			if (_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.NotYetPickedUp 
			    || (_GameSaveLoad.GameData().itemState.rag.itemState == ItemState.Obtained 
			        && _GameSaveLoad.GameData().itemState.wrench.itemState == ItemState.NotYetPickedUp)) {
				if(sequenceTutorial == 6) {
					CheckTutoButton(GameObject.Find("OK6").GetComponent<UIButton>());
				}

				CallHOG();

				loadName = "HOG Dashboard";
				Application.LoadLevel(loadName);
			}
		}
	}

	public override void PreventToNextLocation (IUIObject obj) {
		// Stands in for the Left exit before the cutter is used.
		showStaticComment.ShowStaticComment("jessica_1_4");
	}
	
	private void ShowHOGDashboardOpen(EZAnimation anim) {
		// Runs when the open dashboard has faded in: hides the closed one, then enables the rect's
		// 300x180 collider and the sparkle.
		anim.nullifySprite();
		hogDashboard.Hide(true);
		hogDashboardOpen.GetComponent<BoxCollider>().enabled = true;
		hogDashboardOpen.GetComponent<BoxCollider>().size = new Vector3(300f, 180f, 0);

		ShowParticleHOGSparkle(true);
	}

	IEnumerator ShowAnimKey() {
		yield return new WaitForSeconds(0.2f);

		anim_carkey.Hide(false);
	}

	IEnumerator AnimCompleted() {
		// After 1 second, this may show tutorial 6 and gives the second key for the trunk.
		// carKeyBG is renamed CarKey2 and moved to the open dashboard before going to the
		// inventory.
		yield return new WaitForSeconds(1f);

		if(_GameSaveLoad.GameData().tutoDone[5] == false) {
			CallTutorial ("6");
		}

		_GameSaveLoad.GameData().itemState.carKey2.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.carKey2.useFor = "trunk";

		carKeyBG.name = "CarKey2";
		carKeyBG.transform.position = hogDashboardOpen.transform.position;

		interfaceController.GetItem(carKeyBG,_GameSaveLoad.GameData().itemState.carKey2.useFor);
		_GameSaveLoad.Save();

		anim_carkey.Hide(true);
		
		GameObject.Find("HOG Dashboard Open").GetComponent<UIButton>().Hide(false);
		hogDashboardOpen.Hide(false);
		// The rect collider stays off until ShowHOGDashboardOpen enables it at the end of the
		// fade.
		hogDashboardOpen.GetComponent<BoxCollider>().enabled = false;
		
		// Crossfades over 0.5 seconds, closed dashboard out and open one in; the fade-in's
		// callback finishes the setup.
		FadeSprite.Do(hogDashboard, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		FadeSprite.Do(GameObject.Find("HOG Dashboard Open").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, ShowHOGDashboardOpen);
	}
}
