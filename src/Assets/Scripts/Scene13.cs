/*
 * Runs one scene: on entry it either stages the butler's first arrival or places him by the
 * pocket-watch trigger, starts two pulsing light sprites and wires the butler's handlers. Exit
 * hotspot names drive both the cursor and caption shown on hover and the scene loaded on use. Once
 * the cleaned pocket watch item has any state other than None, SetDelegate plays a one-time Annie
 * appearance that keeps input locked until her slide animation calls back. LateUpdate waits for a
 * click while sequence is 1000.
 */
using UnityEngine;
using System.Collections;

public class Scene13 : SceneBase {

	public UIButton oldButler;
	public UIButton annie;

	public override void SetGameMode () {
		base.SetGameMode();
	}
	
	public override void PreviousScene () {
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 13";
		
		// First visit: the From mode slides the butler in from x = -300 to his placed position
		// over 1 second, while both cameras shake and the ambience fades out for Dialog1.
		if (_GameSaveLoad.GameData().firstTimeScene13) {
			interfaceController.PlaySFX("S13_OldButlerCome");
			
			AnimatePosition.Do (oldButler.gameObject, EZAnimation.ANIM_MODE.From, new Vector3(-300f, oldButler.transform.localPosition.y, oldButler.transform.localPosition.z),
				EZAnimation.linear, 0f, 1f);

			Crash.Do (userInterface.uiCam.gameObject, new Vector3(3f,0f,0f), 1f, 0f);
			Crash.Do (userInterface.mainCam.gameObject, new Vector3(3f,0f,0f), 1f, 0f);

			GameObject.Find("Prefab_Ambience").GetComponent<Ambience>().FadeAudioOff();

			interfaceController.PlayDialog("Dialog1");
		}else {
			// On later visits the butler is parked at x = -300 until triggerUsePocketWatch1 is
			// set.
			if (!_GameSaveLoad.GameData().triggerUsePocketWatch1) {
				oldButler.transform.localPosition = new Vector3(-300f, oldButler.transform.localPosition.y, oldButler.transform.localPosition.z);	
			}			
		}

		FadeSprite lampLightAnim = FadeSprite.Do (GameObject.Find("LampLight").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,1f), new Color(1f,1f,1f,0.6f), EZAnimation.linear, -1f, 0f, null, nullSprite);
		// pingPong makes each fade cycle back and forth between full alpha and 0.6 alpha.
		lampLightAnim.pingPong = true;

		FadeSprite lightAnim = FadeSprite.Do (GameObject.Find("Light").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,1f), new Color(1f,1f,1f,0.6f), EZAnimation.linear, -1f, -1f, null, nullSprite);
		lightAnim.pingPong = true;

		// Both butler handlers are set here, so they are in place whichever branch ran above.
		oldButler.SetInputDelegate(CheckOverTalkItem);
		oldButler.SetValueChangedDelegate(CheckDropItem);
	}

	public override IEnumerator LoadAllSound () {
		return base.LoadAllSound();
	}

	/// <summary>
	/// Names not listed leave the cursor unchanged; the Wastafel pop-up sets the zoom cursor
	/// without a caption.
	/// </summary>
	public override void SetCursorOrShowTextMode (string name) {
		if (name == "Bottom Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("mansion_door");
		}
		if (name == "Up Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("mansion_2ndFloor");
		}
		if (name == "Left1 Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("mansion_office_corridor");
		}
		if (name == "Left2 Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("mansion_dining_room");
		}
		if (name == "Right1 Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
			showText.ShowTextBox("mansion_living_room");
		}
		if (name == "Right2 Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
			showText.ShowTextBox("mansion_storage");
		}
		if (name == "PopUp Wastafel") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		if (name == "Prevent PopUp Click") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}

	public override void CheckDropItem (IUIObject obj) {
		base.CheckDropItem (obj);

		// Runs only when nothing is being dragged, so an empty click on the butler gets the
		// refusal comment while the pocket-watch trigger is unset.
		if ((obj.name == "Old Butler") && (interfaceController.objToDrag == null)) {
			if ( !_GameSaveLoad.GameData().triggerUsePocketWatch1 ) {
				showComment.ShowComment("oldbutler_without_pocketwatch");
			}
		}		
	}

	public override void DropEvent (UIButton obj) {
		base.DropEvent (obj);
	}

	public override void GetItem (IUIObject obj) {
		// Pickups are ignored while an item is held, so a drag is not replaced.
		if (interfaceController.objToDrag != null) {
			return;
		}
		
		base.GetItem (obj);
		
		UIButton enable = obj as UIButton;
		string getItemNameBtn = string.Empty;
		
		interfaceController.GetItem (enable, getItemNameBtn);
		enable.Hide (true);
		
		// Saving after hiding the button keeps the pickup when the scene reloads.
		_GameSaveLoad.Save();
	}

	public override void SetDelegate () {
		// In COMMENT status the base delegates are skipped and only the exit hotspots receive
		// ChangeCursor.
		if (GlobalDefines.Instance.GAME_STATUS != GameStatus.COMMENT) {
			base.SetDelegate();
		}
		else {
			for (int i=0; i<nextLocation.Length; i++) {
				nextLocation[i].SetInputDelegate(ChangeCursor);
			}
		}

		if ( (_GameSaveLoad.GameData().itemState.pocketWatchClean2.itemState != ItemState.None) && 
				(_GameSaveLoad.GameData().annieAppearScene13 == false) ) {
			// The flag is set and saved before the cutscene starts, so a reload mid-animation will
			// not replay it. The cursor is hidden and input locked until WaitAnimAnnieFinished.
			_GameSaveLoad.GameData().annieAppearScene13 = true;
			_GameSaveLoad.Save();
			
			CustomCursor.HideCursor(true);
			UIManager.instance.LockInput();
			annie.Hide (false);
			StartCoroutine (WaitAWhileToComment());
		}
	}

	public override void RemoveDelegate () {
		// Mirrors SetDelegate, removing ChangeCursor from the exit hotspots while in COMMENT
		// status.
		if (GlobalDefines.Instance.GAME_STATUS != GameStatus.COMMENT) {
			base.RemoveDelegate();
		}
		else {
			for (int i=0; i<nextLocation.Length; i++) {
				nextLocation[i].RemoveInputDelegate(ChangeCursor);
			}
		}
	}

	public override void ShowPopUp (IUIObject obj){
		base.ShowPopUp(obj);
	}

	public override void SetPopUpDelegate () {
		base.SetPopUpDelegate();
	}

	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision) {
		base.PopUpPanelFinish(panel, transision);
	}

	public override void RemovePopUpDelegate () {
		base.RemovePopUpDelegate();
	}

	public override void ClosePopUp () {
		base.ClosePopUp();
	}

	public override void ClickEvent (IUIObject obj) {
		base.ClickEvent (obj);
	}

	/// <summary>
	/// Each exit name is stored in loadName before loading; an unknown name loads nothing.
	/// </summary>
	public override void LoadLevel (string name) {
		if (name == "Bottom Location") {
			loadName = "Scene 12";
			Application.LoadLevel(loadName);
		}
		if (name == "Up Location") {
			loadName = "Scene 17";
			Application.LoadLevel(loadName);
		}
		if (name == "Left1 Location") {
			loadName = "Scene 20";
			Application.LoadLevel(loadName);
		}
		if (name == "Left2 Location") {
			loadName = "Scene 24";
			Application.LoadLevel(loadName);
		}
		if (name == "Right1 Location") {
			loadName = "Scene 14";
			Application.LoadLevel(loadName);
		}
		if (name == "Right2 Location") {
			loadName = "Scene 15";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj) {
		base.PreventToNextLocation (obj);
	}

	/// <summary>
	/// Completion callback for Annie's slide; undoes the hide, cursor and input lock set in
	/// SetDelegate.
	/// </summary>
	private void WaitAnimAnnieFinished (EZAnimation anim) {
		annie.Hide (true);
		CustomCursor.HideCursor(false);
		UIManager.instance.UnlockInput();
	}

	private IEnumerator WaitAWhileToComment () {
		// After 0.5 s the comment appears, then Annie slides from x = -185 to x = -255 over 2 s.
		yield return new WaitForSeconds(0.5f);
		showStaticComment.ShowStaticComment("jessica_13_2", false, true);
		AnimatePosition.Do(annie.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(-185f, -40f, 964f), new Vector3(-255f, -40f, 964f), EZAnimation.linear, 2f, 0f, null, WaitAnimAnnieFinished);
	}

	private void LateUpdate () {
		switch (sequence) {
		case 0:
			break;

		case 1000:
			// The first left click at sequence 1000 ends the demo, and moving sequence to 200 (the
			// default no-op case) stops it from firing again.
			if (Input.GetMouseButtonDown(0)) {
				CallDemoEnd();
				sequence = 200;
			}
			break;

		default:
			break;
		}
	}
}
