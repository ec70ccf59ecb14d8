/*
 * Drives one room of a point-and-click scene: it restores the room from saved item states, takes
 * dragged music sheets and piano keys into a pop-up, and runs an eleven-note piano puzzle.
 * PreviousScene reads the save data and shows or hides room sprites to match it. DropEvent records
 * each placed item in the save data, and once all three keys are placed the seven key buttons are
 * wired to KlikTuts. KlikTuts checks each press against Answer and, after eleven steps or one
 * wrong press, starts WaitPlayPiano. A solve starts the Update camera sequence, which reveals the
 * moved bookcase and opens the left exit.
 */
using UnityEngine;
using System;
using System.Collections;

public class Scene21 : SceneBase
{
	
	/// <summary>
	/// Number of playable piano key buttons (tuts0 to tuts6); also bounds the loops that enable,
	/// disable or unhook them.
	/// </summary>
	protected static int maxTuts = 7;
	public UIButton cupboard;
	/// <summary>
	/// Index of the current step in the eleven-note sequence; it indexes Answer, SignBenar and
	/// melvatoSign. A wrong press pushes it past maxSign so the sequence ends at once.
	/// </summary>
	protected int crrCheck;
	/// <summary>
	/// Marker sprites, one per step; frame 0 is reset, 1 marks a wrong press and 2 a right one.
	/// maxSign is static, so it already holds 11 when this instance array is sized.
	/// </summary>
	protected UIButtonMelvato[] melvatoSign = new UIButtonMelvato[maxSign];
	protected static int maxSign = 11;
	protected UIButton furnitureLightOn;
	protected UIButton hallwayLight;
	/// <summary>
	/// Five emitters switched on together for one second when the puzzle is solved.
	/// </summary>
	protected ParticleEmitter[] partikelSolve = new ParticleEmitter[5];
	protected UIButton key_1;
	protected UIButton key_3;
	protected UIButton key_6;
	protected UIButton lampLightOff;
	protected UIButton lampLightOn;
	protected UIButton music_Sheet_1;
	protected UIButton music_Sheet_2;
	protected UIButton slidedBookcase;
	protected UIButton[] btTuts = new UIButton[maxTuts];
	/// <summary>
	/// State of the Update camera sequence: 0 is idle, 50 starts it, and it then steps through 60,
	/// 70, 80, 90 and 100 before going back to 0.
	/// </summary>
	protected int urutZoomCamera = 0;
	/// <summary>
	/// Realtime timestamp that the timed steps of the Update sequence measure their waits from.
	/// </summary>
	protected float getTimer = 0;
	/// <summary>
	/// Per-step result of the current attempt; every entry must be true for the solve branch of
	/// WaitPlayPiano.
	/// </summary>
	protected bool[] SignBenar = new bool[maxSign];
	/// <summary>
	/// Expected key index for each step, filled in PreviousScene.
	/// </summary>
	protected int[] Answer = new int[maxSign];
	
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	
	/// <summary>
	/// Runs on entering the scene: it looks up scene objects by name, fills the puzzle data and
	/// sets visibility and colliders from the saved item states.
	/// </summary>
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 21";
		
		furnitureLightOn = GameObject.Find("FurnitureLightOn").GetComponent<UIButton>();
		hallwayLight = GameObject.Find("HallwayLight").GetComponent<UIButton>();
		key_1 = GameObject.Find("key_1").GetComponent<UIButton>();
		key_3 = GameObject.Find("key_3").GetComponent<UIButton>();
		key_6 = GameObject.Find("key_6").GetComponent<UIButton>();
		lampLightOff = GameObject.Find("LampLightOff").GetComponent<UIButton>();
		lampLightOn = GameObject.Find("LampLightOn").GetComponent<UIButton>();
		music_Sheet_1 = GameObject.Find("Music_Sheet_1").GetComponent<UIButton>();
		music_Sheet_2 = GameObject.Find("Music_Sheet_2").GetComponent<UIButton>();
		slidedBookcase = GameObject.Find("SlidedBookcase").GetComponent<UIButton>();
		
		partikelSolve[0] = GameObject.Find("Scene 21/Particle/Particle_Solve/asep1").GetComponent<ParticleEmitter>();
		partikelSolve[1] = GameObject.Find("Scene 21/Particle/Particle_Solve/asep2").GetComponent<ParticleEmitter>();
		partikelSolve[2] = GameObject.Find("Scene 21/Particle/Particle_Solve/asep3").GetComponent<ParticleEmitter>();
		partikelSolve[3] = GameObject.Find("Scene 21/Particle/Particle_Solve/Star1").GetComponent<ParticleEmitter>();
		partikelSolve[4] = GameObject.Find("Scene 21/Particle/Particle_Solve/Star2").GetComponent<ParticleEmitter>();
		
		// One loop finds sign0 to sign10 and, for its first seven passes only, tuts0 to tuts6,
		// because maxTuts is smaller than maxSign.
		for (int i = 0; i < maxSign; i++) {
			melvatoSign[i] = GameObject.Find("Scene 21/PopUp PianoOffice Manager/Panel PopUp/sign" + i).GetComponent<UIButtonMelvato>();
			SignBenar[i] = false;
			if (i < maxTuts) {
				btTuts[i] = GameObject.Find("Scene 21/PopUp PianoOffice Manager/Panel PopUp/tuts" + i).GetComponent<UIButton>();
			}
		}
		
		// A press of btTuts[a] at step n counts as right only when a equals Answer[n]. For
		// example, the first press must be tuts6 (Answer[0] is 6) and the second tuts0.
		crrCheck = 0;
		Answer[0] = 6;
		Answer[1] = 0;
		Answer[2] = 2;
		Answer[3] = 5;
		Answer[4] = 4;
		Answer[5] = 1;
		Answer[6] = 3;
		Answer[7] = 0;
		Answer[8] = 1;
		Answer[9] = 4;
		Answer[10] = 6;
		
		// Clicking the cupboard goes through CheckDropItem, so a click with nothing dragged shows
		// its static comment.
		cupboard.SetValueChangedDelegate(CheckDropItem);
		
		// The unlit lamp is shown by default and swapped for the lit lamp and lit furniture only
		// when the bulb is Used2 and blacktape2 is Used1.
		lampLightOff.Hide(false);
		if (_GameSaveLoad.GameData().itemState.bulb.itemState == ItemState.Used2 && _GameSaveLoad.GameData().itemState.blacktape2.itemState == ItemState.Used1) {
			lampLightOff.Hide(true);
			lampLightOn.Hide(false);
			furnitureLightOn.Hide(false);
		}
		// musicsheet1 doubles as the puzzle flag: Used1 means it lies on the piano, and Used2 is
		// set by WaitPlayPiano on a solve, so it shows the sheet and also the slid bookcase with
		// the cupboard collider off.
		if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Used1 ||
		    _GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Used2)
		{
		  	music_Sheet_1.Hide(false);
		   	if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Used2) {
				if (clickUnusedEvent.Length > 0)
				{
					clickUnusedEvent[0].Hide(true);
				}
				slidedBookcase.Hide(false);
		      	cupboard.GetComponent<BoxCollider>().enabled = false;
		   	}
		}
		if (_GameSaveLoad.GameData().itemState.musicsheet2.itemState == ItemState.Used1) {
		   	music_Sheet_2.Hide(false);
		}
		if (_GameSaveLoad.GameData().itemState.pianokey1.itemState == ItemState.Used1) {
		   	key_1.Hide(false);
		}
		if (_GameSaveLoad.GameData().itemState.pianokey2.itemState == ItemState.Used1) {
		   	key_3.Hide(false);
		}
		if (_GameSaveLoad.GameData().itemState.pianokey3.itemState == ItemState.Used1) {
		   	key_6.Hide(false);
		}
		if (_GameSaveLoad.GameData().itemState.matches5.itemState == ItemState.Used1) {
		   	hallwayLight.Hide(false);
		}
		
		// The left exit is clickable only after the solve, and the piano pop-up collider is turned
		// off at the same time so the pop-up can no longer be opened. Each search stops at its
		// first match.
		for (int i = 0; i < nextLocation.Length; i++) {
			if (nextLocation[i].name == "Left Location") {
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Used2) {
					nextLocation[i].GetComponent<BoxCollider>().enabled = true;
					for (int j = 0; j < popUp.Length; j++) {
						if (popUp[j].name == "PopUp PianoOffice") {
							popUp[j].GetComponent<BoxCollider>().enabled = false;
							break;
						}
					}
				} else {
					nextLocation[i].GetComponent<BoxCollider>().enabled = false;
				}
				break;
			}
		}
		
		// Resets the camera sequence so that Update stays idle on entry.
		urutZoomCamera = 0;
	}
	
	public override System.Collections.IEnumerator LoadAllSound ()
	{
		return base.LoadAllSound ();
	}
	
	/// <summary>
	/// Maps a hovered hotspot name to a cursor shape and, for the three exits, a text box key; a
	/// name that matches none of these changes nothing.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name)
	{
		if (name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("mansion_office_corridor");
		}
		
		if (name == "Left Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("mansion_secret_way");
		}
		
		if (name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("mansion_office_desk");
		}
		
		if (name == "PopUp PianoOffice")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	/// <summary>
	/// With nothing being dragged, a click on a drop slot shows a hint whose key depends on whether
	/// a sheet is already placed. While an item is dragged, the click is treated as a drop and
	/// passed to DropEvent.
	/// </summary>
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		if (interfaceController.objToDrag == null)
		{
			if (obj.name == "EmptySheet") {
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Used1) {
					showComment.ShowComment("place_another_musicsheet");
				} else if (_GameSaveLoad.GameData().itemState.musicsheet2.itemState == ItemState.Used1) {
					showComment.ShowComment("place_another_musicsheet");
				} else {
					showComment.ShowComment("place_musicsheet");
				}
			} else if (obj.name == "emptyTuts1") {
				showComment.ShowComment("place_piano_tuts");
			} else if (obj.name == "emptyTuts2") {
				showComment.ShowComment("place_piano_tuts");
			} else if (obj.name == "emptyTuts3") {
				showComment.ShowComment("place_piano_tuts");
			} else if (obj.name == "cupboard") {
				showStaticComment.ShowStaticComment("mansion_office_cupboard");
			}
		}
		else if (interfaceController.objToDrag != null)
		{
			DropEvent(obj as UIButton);
		}
	}
	
	/// <summary>
	/// Handles an item dropped on a pop-up slot. obj.Data holds the dragged item, and its
	/// lower-cased name picks the branch, so the name must match one of the four strings for
	/// anything to happen.
	/// </summary>
	public override void DropEvent(UIButton obj)
	{
		string name = string.Empty;
		UIButton data = null;
		
		name = obj.name;
		data = obj.Data as UIButton;
		
		if (name == obj.name)
		{
			// A sheet drop marks musicsheet1 as Used1, shows the sheet in the room and fades in
			// its pop-up copy from alpha 0 to 1 over 0.5 seconds.
			if (data.name.ToLower() == "item_musicsheet1") {
				music_Sheet_1.Hide(false);
				_GameSaveLoad.GameData().itemState.musicsheet1.itemState = ItemState.Used1;
				interfaceController.UsedItem(data, _GameSaveLoad.GameData().itemState.musicsheet1.useFor);
				
				for (int i = 0; i < popUpButton.Length; i++) {
					// The shared EmptySheet slot is closed only once the other sheet is also
					// Used1, which leaves it open for the second sheet.
					if (popUpButton[i].name == "EmptySheet") {
						if (_GameSaveLoad.GameData().itemState.musicsheet2.itemState == ItemState.Used1) {
							HintSystem.RemoveThisHint("Scene 21,EmptySheet,PopUp PianoOffice");
							popUpButton[i].GetComponent<BoxCollider>().enabled = false;
							popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
							popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
						}
					} else if (popUpButton[i].name == "MusicSheet1") {
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.From, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, nullSprite);
					}
				}
				
				// Moves the objective from Task34 to Task35 once all five items are placed,
				// meaning none is still Unobtained or merely Obtained. The isTriggerTask35 flag,
				// saved at once, stops this from firing again; the same check follows every drop
				// branch.
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().isTriggerTask35 == false) {
					_GameSaveLoad.GameData().isTriggerTask35 = true;
					_GameSaveLoad.Save();
					
					interfaceController.MarkObjectiveFinished("Task34");
					interfaceController.MarkAllObjectiveFinished();
					interfaceController.SetObjective("Task35");
				}
			} else if (data.name.ToLower() == "item_musicsheet2") {
				// Mirrors the first sheet branch for musicsheet2, closing EmptySheet only if
				// musicsheet1 is already Used1.
				_GameSaveLoad.GameData().itemState.musicsheet2.itemState = ItemState.Used1;
				interfaceController.UsedItem(data, _GameSaveLoad.GameData().itemState.musicsheet2.useFor);
				music_Sheet_2.Hide(false);
				
				for (int i = 0; i < popUpButton.Length; i++) {
					if (popUpButton[i].name == "EmptySheet") {
						if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Used1) {
							HintSystem.RemoveThisHint("Scene 21,EmptySheet,PopUp PianoOffice");
							popUpButton[i].GetComponent<BoxCollider>().enabled = false;
							popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
							popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
						}
					} else if (popUpButton[i].name == "MusicSheet2") {
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.From, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, nullSprite);
					}
				}
				
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().isTriggerTask35 == false) {
					_GameSaveLoad.GameData().isTriggerTask35 = true;
					_GameSaveLoad.Save();
					
					interfaceController.MarkObjectiveFinished("Task34");
					interfaceController.MarkAllObjectiveFinished();
					interfaceController.SetObjective("Task35");
				}
			} else if (data.name.ToLower() == "item_pianokey1") {
				interfaceController.PlaySFX("S21_PlaceTuts");
				HintSystem.RemoveThisHint("Scene 21,emptyTuts1,PopUp PianoOffice");
				_GameSaveLoad.GameData().itemState.pianokey1.itemState = ItemState.Used1;
				interfaceController.UsedItem(data, _GameSaveLoad.GameData().itemState.pianokey1.useFor);
				key_1.Hide(false);
				
				for (int i = 0; i < popUpButton.Length; i++) {
					if (popUpButton[i].name == "emptyTuts1") {
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, FinishFade);
					} else if (popUpButton[i].name == "tuts0") {
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.From, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, nullSprite);
						
						// The last of the three keys to be placed wires all seven key buttons to
						// KlikTuts and sets them to the normal state; earlier keys skip this.
						if (_GameSaveLoad.GameData().itemState.pianokey2.itemState == ItemState.Used1 &&
						    _GameSaveLoad.GameData().itemState.pianokey3.itemState == ItemState.Used1) {
							for (int j = 0; j < maxTuts; j++) {
								btTuts[j].SetControlState(UIButton.CONTROL_STATE.NORMAL);
								btTuts[j].SetValueChangedDelegate(KlikTuts);
							}
						}
					}
				}
				
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().isTriggerTask35 == false) {
					_GameSaveLoad.GameData().isTriggerTask35 = true;
					_GameSaveLoad.Save();
					
					interfaceController.MarkObjectiveFinished("Task34");
					interfaceController.MarkAllObjectiveFinished();
					interfaceController.SetObjective("Task35");
				}
			} else if (data.name.ToLower() == "item_pianokey2") {
				interfaceController.PlaySFX("S21_PlaceTuts");
				HintSystem.RemoveThisHint("Scene 21,emptyTuts2,PopUp PianoOffice");
				_GameSaveLoad.GameData().itemState.pianokey2.itemState = ItemState.Used1;
				interfaceController.UsedItem(data, _GameSaveLoad.GameData().itemState.pianokey2.useFor);
				key_3.Hide(false);
				
				for (int i = 0; i < popUpButton.Length; i++) {
					if (popUpButton[i].name == "emptyTuts2") {
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, FinishFade);
					} else if (popUpButton[i].name == "tuts2") {
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.From, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, nullSprite);
						
						if (_GameSaveLoad.GameData().itemState.pianokey1.itemState == ItemState.Used1 &&
						    _GameSaveLoad.GameData().itemState.pianokey3.itemState == ItemState.Used1) {
							for (int j = 0; j < maxTuts; j++) {
								btTuts[j].SetControlState(UIButton.CONTROL_STATE.NORMAL);
								btTuts[j].SetValueChangedDelegate(KlikTuts);
							}
						}
					}
				}
				
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().isTriggerTask35 == false) {
					_GameSaveLoad.GameData().isTriggerTask35 = true;
					_GameSaveLoad.Save();
					
					interfaceController.MarkObjectiveFinished("Task34");
					interfaceController.MarkAllObjectiveFinished();
					interfaceController.SetObjective("Task35");
				}
			} else if (data.name.ToLower() == "item_pianokey3") {
				interfaceController.PlaySFX("S21_PlaceTuts");
				HintSystem.RemoveThisHint("Scene 21,emptyTuts3,PopUp PianoOffice");
				_GameSaveLoad.GameData().itemState.pianokey3.itemState = ItemState.Used1;
				interfaceController.UsedItem(data, _GameSaveLoad.GameData().itemState.pianokey3.useFor);
				key_6.Hide(false);
				
				for (int i = 0; i < popUpButton.Length; i++) {
					if (popUpButton[i].name == "emptyTuts3") {
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, FinishFade);
					} else if (popUpButton[i].name == "tuts5") {
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.From, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, null);
						
						if (_GameSaveLoad.GameData().itemState.pianokey1.itemState == ItemState.Used1 &&
						    _GameSaveLoad.GameData().itemState.pianokey2.itemState == ItemState.Used1) {
							for (int j = 0; j < maxTuts; j++) {
								btTuts[j].SetControlState(UIButton.CONTROL_STATE.NORMAL);
								btTuts[j].SetValueChangedDelegate(KlikTuts);
							}
						}
					}
				}
				
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Unobtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Obtained &&
				    _GameSaveLoad.GameData().isTriggerTask35 == false) {
					_GameSaveLoad.GameData().isTriggerTask35 = true;
					_GameSaveLoad.Save();
					
					interfaceController.MarkObjectiveFinished("Task34");
					interfaceController.MarkAllObjectiveFinished();
					interfaceController.SetObjective("Task35");
				}
			}
			
			// Saves after every drop, then refreshes the blink hints of the pop-up found two
			// levels up in the slot's hierarchy.
			_GameSaveLoad.Save();
			RefreshPopUpBlink(obj.transform.parent.parent.name);
		}
		else
		{
			if (obj.name == "emptyTuts1") {
				if (data.name.ToLower() == "item_pianokey2" || data.name.ToLower() == "item_pianokey3") {
					showStaticComment.ShowStaticComment("place_with_other_pianokey");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			} else if (obj.name == "emptyTuts2") {
				if (data.name.ToLower() == "item_pianokey1" || data.name.ToLower() == "item_pianokey3") {
					showStaticComment.ShowStaticComment("place_with_other_pianokey");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			} else if (obj.name == "emptyTuts3") {
				if (data.name.ToLower() == "item_pianokey1" || data.name.ToLower() == "item_pianokey2") {
					showStaticComment.ShowStaticComment("place_with_other_pianokey");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			}
			
			base.DropEvent(obj);
		}
	}
	
	/// <summary>
	/// Picking up a scene item is ignored while something is being dragged. Otherwise the item goes
	/// to the inventory, is hidden in the scene and the game is saved.
	/// </summary>
	public override void GetItem(IUIObject obj)
	{
		if (interfaceController.objToDrag != null)
			return;
		
		base.GetItem(obj);
		
		UIButton item = obj as UIButton;
		string tempString = string.Empty;
		
		interfaceController.GetItem(item, tempString);
		item.Hide(true);
		
		_GameSaveLoad.Save();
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
	
	/// <summary>
	/// Runs when the piano pop-up opens and rebuilds each slot from the save data, adding the drag
	/// and click delegates that RemovePopUpDelegate later takes off.
	/// </summary>
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
		
		for (int i = 0; i < popUpButton.Length; i++) {
			if (popUpButton[i].name == "EmptySheet") {
				// The || keeps EmptySheet open until both sheets are Used1, so one placed sheet
				// still leaves room for the other. Its collider is enlarged to 400 by 200.
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Used1 ||
				    _GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Used1) {
					popUpButton[i].Hide(false);
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(400f, 200f, 0f);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				} else {
					popUpButton[i].Hide(true);
				}
			} else if (popUpButton[i].name == "MusicSheet1") {
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Used1) {
					popUpButton[i].Hide(true);
				}
			} else if (popUpButton[i].name == "MusicSheet2") {
				if (_GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Used1) {
					popUpButton[i].Hide(true);
				}
			} else if (popUpButton[i].name == "emptyTuts1") {
				if (_GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.Used1) {
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				} else {
					popUpButton[i].Hide(true);
				}
			} else if (popUpButton[i].name == "emptyTuts2") {
				if (_GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.Used1) {
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				} else {
					popUpButton[i].Hide(true);
				}
			} else if (popUpButton[i].name == "emptyTuts3") {
				if (_GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.Used1) {
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				} else {
					popUpButton[i].Hide(true);
				}
			}
		}
		
		// The keys are playable only when all three are placed and the puzzle is not yet solved
		// (musicsheet1 not Used2). In every other case they stay disabled.
		if (_GameSaveLoad.GameData().itemState.pianokey1.itemState == ItemState.Used1 &&
			_GameSaveLoad.GameData().itemState.pianokey2.itemState == ItemState.Used1 &&
				_GameSaveLoad.GameData().itemState.pianokey3.itemState == ItemState.Used1) {
			if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Used2) {
				for (int i = 0; i < maxTuts; i++) {
					btTuts[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
					btTuts[i].SetValueChangedDelegate(KlikTuts);
				}
			} else {
				for (int i = 0; i < maxTuts; i++) {
					btTuts[i].SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
			}
		} else {
			for (int i = 0; i < maxTuts; i++) {
				btTuts[i].SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
	} // end of public override void SetPopUpDelegate()
	
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel,transision);
	}
	
	/// <summary>
	/// Undoes SetPopUpDelegate when the pop-up closes and unhooks KlikTuts from all seven keys, so
	/// pop-up input ends with the pop-up.
	/// </summary>
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
		
		for (int i = 0; i < popUpButton.Length; i++) {
			if (popUpButton[i].name == "EmptySheet") {
				popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			} else if (popUpButton[i].name == "emptyTuts1") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			} else if (popUpButton[i].name == "emptyTuts2") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			} else if (popUpButton[i].name == "emptyTuts3") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
		
		for (int i = 0; i < maxTuts; i++) {
			btTuts[i].RemoveValueChangedDelegate(KlikTuts);
		}
	} // end of public override void RemovePopUpDelegate()
	
	public override void ClosePopUp()
	{
		base.ClosePopUp();
	} // end of public override void ClosePopUp()
	
	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
		
		if (obj.name == "secretdoor_cabinet")
		{
			showStaticComment.ShowStaticComment("secretdoor_cabinet");
		}
	}
	
	/// <summary>
	/// Maps each exit hotspot to the scene it loads; any other name loads nothing.
	/// </summary>
	public override void LoadLevel(string name)
	{
		if (name == "Bottom Location")
		{
			loadName = "Scene 20";
			Application.LoadLevel(loadName);
		}
		else if (name == "Left Location")
		{
			loadName = "Scene 22";
			Application.LoadLevel(loadName);
		}
		else if (name == "Up Location")
		{
			loadName = "Scene 62";
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	/// <summary>
	/// Completion callback for the empty-slot fade-outs: hides the faded button and clears the
	/// animation's sprite.
	/// </summary>
	protected void FinishFade(EZAnimation anim)
	{
		UIButton furnitureLightOnClose = anim.GetSubject() as UIButton;
		furnitureLightOnClose.Hide(true);
		anim.nullifySprite();
	}
	
	/// <summary>
	/// Plays a key and advances the sequence, but only while both sheets are Used1. Otherwise it
	/// shows a comment and leaves crrCheck unchanged.
	/// </summary>
	protected void KlikTuts (IUIObject obj) {
		if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Used1 &&
		    _GameSaveLoad.GameData().itemState.musicsheet2.itemState == ItemState.Used1) {
			for (int a = 0; a < maxTuts; a++) {
				if (obj.name == btTuts[a].name) {
					// The key's index picks its sound, so btTuts[a] plays S21_piano_ followed by
					// a.
					interfaceController.PlaySFX("S21_piano_" + a.ToString());
					
					// A wrong press marks the current step, then sets crrCheck to 100. After the
					// increment it is 101, which is past maxSign, so the attempt ends at once
					// rather than waiting for eleven presses.
					if (a == Answer[crrCheck]) {
						melvatoSign[crrCheck].gotoAndStop(2);
						SignBenar[crrCheck] = true;
					} else {
						melvatoSign[crrCheck].gotoAndStop(1);
						SignBenar[crrCheck] = false;
						crrCheck = 100;
					}
					
					crrCheck++;
					
					// Input and cursor stay locked from here until WaitPlayPiano resets a failed
					// attempt or the Update sequence reaches 100.
					if (crrCheck >= maxSign) {
						UIManager.instance.LockInput();
						CustomCursor.HideCursor(true);
						StartCoroutine(WaitPlayPiano(obj.transform.parent.parent.name));
					}
					
					break;
				}
			}
		} else {
			showComment.ShowComment("piano_obtained_the_keys");
			return;
		}
	}
	
	/// <summary>
	/// Runs the post-solve camera sequence as a state machine on urutZoomCamera. It does nothing at
	/// 0 and is started when WaitPlayPiano sets it to 50.
	/// </summary>
	void Update () {
		// Starts a three-second pan up to y 140, keeping the camera's z, and stamps the time the
		// next waits are measured from.
		if (urutZoomCamera == 50) {
			AnimatePosition.Do(userInterface.mainCam.gameObject, EZAnimation.ANIM_MODE.To,
				new Vector3(0.0f, 140.0f, userInterface.mainCam.transform.position.z), EZAnimation.linear, 3.0f, 0.0f, null, null);
			getTimer = Time.realtimeSinceStartup;
			urutZoomCamera = 60;
		} else if (urutZoomCamera == 60) {
			// Narrows the field of view by 10 degrees a second and clamps it at 23; starting from
			// 43 this takes about two seconds.
			userInterface.mainCam.fieldOfView -= 10f * Time.deltaTime;
			if (userInterface.mainCam.fieldOfView < 23f) {
				userInterface.mainCam.fieldOfView = 23f;
				urutZoomCamera = 70;
			}
		} else if (urutZoomCamera == 70) {
			// Waits 3.5 seconds from the start of the pan, then plays the move sound, switches the
			// cupboard off and fades in the slid bookcase over one second.
			if (Time.realtimeSinceStartup - getTimer >= 3.5f) {
				interfaceController.PlaySFX("S21_CupboardMove");
				
				cupboard.GetComponent<BoxCollider>().enabled = false;
				if (clickUnusedEvent.Length > 0)
				{
					clickUnusedEvent[0].Hide(true);
				}
				slidedBookcase.Hide(false);
				FadeSprite.Do(slidedBookcase, EZAnimation.ANIM_MODE.From, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 1.0f, 0.0f, null, nullSprite);
				getTimer = Time.realtimeSinceStartup;
				urutZoomCamera = 80;
			}
		} else if (urutZoomCamera == 80) {
			if (Time.realtimeSinceStartup - getTimer >= 1.5f) {
				// This loop's index also reaches into nextLocation and popUp, so only their first
				// seven entries are checked for the left exit and the piano pop-up.
				for (int i = 0; i < maxTuts; i++) {
					btTuts[i].RemoveValueChangedDelegate(KlikTuts);
					
					if (i < nextLocation.Length) {
						if (nextLocation[i].name == "Left Location") {
							nextLocation[i].GetComponent<BoxCollider>().enabled = true;
						}
					}
					
					if (i < popUp.Length) {
						if (popUp[i].name == "PopUp PianoOffice") {
							popUp[i].GetComponent<BoxCollider>().enabled = false;
						}
					}
				}
				
				// Pans back to y 0 over two seconds and restamps the timer for the final wait.
				AnimatePosition.Do(userInterface.mainCam.gameObject, EZAnimation.ANIM_MODE.To,
					new Vector3(0.0f, 0.0f, userInterface.mainCam.transform.position.z), EZAnimation.linear, 2.0f, 0.0f, null, null);
				getTimer = Time.realtimeSinceStartup;
				urutZoomCamera = 90;
			}
		} else if (urutZoomCamera == 90) {
			// Widens the field of view back toward 43 at 10 degrees a second and clamps it there;
			// from 23 this takes about two seconds.
			userInterface.mainCam.fieldOfView += 10f * Time.deltaTime;
			if (userInterface.mainCam.fieldOfView > 43f) {
				userInterface.mainCam.fieldOfView = 43f;
				urutZoomCamera = 100;
			}
		} else if (urutZoomCamera == 100) {
			// Waits 2.5 seconds from the start of the return pan, which covers the two-second pan,
			// then gives input and cursor back and returns to idle.
			if (Time.realtimeSinceStartup - getTimer >= 2.5f) {
				UIManager.instance.UnlockInput();
				CustomCursor.HideCursor(false);
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				urutZoomCamera = 0;
			}
		}
	} // end of void Update
	
	/// <summary>
	/// Judges a finished attempt one second after the last press. It needs every SignBenar entry to
	/// be true, so an early stop after a wrong press always fails.
	/// </summary>
	IEnumerator WaitPlayPiano (string name) {
		yield return new WaitForSeconds(1f);
		string stateCheck = "true";
		for (int a = 0; a < maxSign; a++) {
			if (SignBenar[a] == false) {
				stateCheck = "false";
				break;
			}
		}
		
		if (stateCheck == "true") {
			HintSystem.RemoveThisHint("Scene 21,tuts3,PopUp PianoOffice");
			
			RefreshPopUpBlink(name);
			
			interfaceController.MarkObjectiveFinished("Task35");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task36");
			interfaceController.UpdateJournal(28);
			
			// Setting musicsheet1 to Used2 is what PreviousScene and SetPopUpDelegate read later
			// as the solved state, so the bookcase and left exit persist once it is saved at the
			// end.
			_GameSaveLoad.GameData().itemState.musicsheet1.itemState = ItemState.Used2;
			
			for(int i = 0; i < partikelSolve.Length; i++)
			{
				partikelSolve[i].emit = true;
			}
			
			yield return new WaitForSeconds(1f);
			
			for(int i = 0; i < partikelSolve.Length; i++)
			{
				partikelSolve[i].emit = false;
			}
			
			// Closes the pop-up and, half a second later, hands over to the Update camera
			// sequence. Input stays locked until that sequence finishes.
			ClosePopUp();
			yield return new WaitForSeconds(0.5f);
			urutZoomCamera = 50;
		} else {
			// A failed attempt clears every marker to frame 0 and every result, restarts at step 0
			// and unlocks input for another try.
			for (int a = 0; a < maxSign; a++) {
				SignBenar[a] = false;
				melvatoSign[a].gotoAndStop(0);
			}
			crrCheck = 0;
			UIManager.instance.UnlockInput();
			CustomCursor.HideCursor(false);
		}
		
		// Saves after either outcome, storing the Used2 state on a solve.
		_GameSaveLoad.Save();
	}
	
} // end of public class Scene21 : SceneBase
