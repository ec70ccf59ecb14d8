/*
 * Runs a sliding-token puzzle on a row of eleven slots, 80 units apart from -400 to 400. Moon and
 * star buttons start on opposite sides of an empty centre slot; the player picks a token, then
 * clicks the space to slide it. SetDelegate either deals the opening layout or rebuilds a saved
 * one. CheckMoon and CheckStar choose the active token, CheckSpace moves it and CheckWin counts
 * tokens sitting on their goal side. SaveData stores the row as Moon/Star/Space items in the save
 * game, and finishing, by a win or by Skip, plays effects, fades in bgFinished and loads the next
 * location.
 */
using UnityEngine;
using System.Collections;

public class Suitcase : SceneBase {
	public UIButton[] moon;
	public UIButton[] star;
	public UIButton[] allReset;
	public UIButton space;
	public UIButton reset;
	public UIButton bgFinished;
	protected float posTemp;
	/// <summary>
	/// The x of the empty slot: it keeps its default 0 on a fresh start, is restored from the save,
	/// and takes each moved token's old x in CheckSpace.
	/// </summary>
	protected float spacePos;
	/// <summary>
	/// Token chosen by CheckMoon or CheckStar that is waiting for a click on the space; null when
	/// nothing is selected.
	/// </summary>
	protected UIButton activeCard;
	/// <summary>
	/// Positions are comma-separated and read with Module.GetItemPos from index 1. These are the
	/// left-hand slots, where CheckWin wants moons, yet ShowTrueAnswers and Reset start the stars
	/// here, in reverse order.
	/// </summary>
	protected string moonAnswer = "-400,-320,-240,-160,-80";
	protected string starAnswer = "80,160,240,320,400";
	/// <summary>
	/// All eleven slots in order. SaveData and the restore path in SetDelegate both walk this list,
	/// so item n of the saved string describes slot n, and slot 6 (x = 0) is the opening space.
	/// </summary>
	protected string allAnswer = "-400,-320,-240,-160,-80,0,80,160,240,320,400";

	protected int count;
	protected bool canReset;
	protected bool win;

	/// <summary>
	/// Seconds before canReset is set again after a reset; a restored game waits this minus 3,
	/// which is 2 seconds.
	/// </summary>
	protected int elapsedTransition = 5;

	public override void SetGameMode() {
		
		GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
		nextLocation[0] = GameObject.Find("Back").GetComponent<UIButton>();
		nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
	}
	
	public override void PreviousScene () {
		
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 4";
	}
	
	public override void SetDelegate () {
		
		CustomCursor.HideCursor(false);

		nextLocation[0].SetValueChangedDelegate(LoadLevel);
		nextLocation[1].SetValueChangedDelegate(CheckSkip);

		// An empty saved string means no layout was stored, so the opening arrangement is dealt
		// instead of restored.
		if (_GameSaveLoad.GameData().miniGameState.suitcase == string.Empty) {
			space.SetValueChangedDelegate(CheckSpace);
			StartCoroutine(ShowTrueAnswers(0.1f));
		} else {
			string suitcase = _GameSaveLoad.GameData().miniGameState.suitcase;
			int countMoon = 0;
			int countStar = 0;
			// Rebuilds the row slot by slot: each Moon item goes to the next unused moon button
			// and each Star item to the next star, so buttons are reassigned left to right, and
			// any other item marks the space. Zero-length animations place the tokens at once.
			for (int a = 0; a < Module.GetItemCount(suitcase); a++) {
				posTemp = System.Convert.ToInt32(Module.GetItemPos(allAnswer, a+1));
				if (Module.GetItemPos(suitcase, a+1) == "Moon") {
					AnimatePosition.Do(moon[countMoon].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(posTemp, moon[countMoon].transform.localPosition.y, moon[countMoon].transform.localPosition.z), EZAnimation.linear, 0.0f, 0.0f);
					moon[countMoon].SetValueChangedDelegate(CheckMoon);
					countMoon++;
				} else if (Module.GetItemPos(suitcase, a+1) == "Star") {
					AnimatePosition.Do(star[countStar].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(posTemp, star[countStar].transform.localPosition.y, star[countStar].transform.localPosition.z), EZAnimation.linear, 0.0f, 0.0f);
					star[countStar].SetValueChangedDelegate(CheckStar);
					countStar++;
				} else {
					spacePos = posTemp;
					space.SetValueChangedDelegate(CheckSpace);
				}
			}
			StartCoroutine(WaitTransition(elapsedTransition-3));
		}
		// Of the language variants of the reset button, the first whose name contains the current
		// language code is used; if none matches, reset keeps its inspector value.
		foreach (UIButton temp in allReset) {
			if ((temp.name).Contains(GlobalDefines.Instance.GAME_LANGUAGE)) {
				reset = temp;
				break;
			}
		}
		reset.Hide(false);
		reset.SetValueChangedDelegate(CheckReset);

		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal; //change cursor
		Invoke("CallHelpForMG", 0.2f);
	}

	/// <summary>
	/// Deals the opening layout after a short delay. Moon a goes to the a-th slot of starAnswer
	/// (80, 160, ...). Star a goes to moonAnswer item star.Length - a, so with five stars star 0
	/// lands at -80 and star 4 at -400.
	/// </summary>
	IEnumerator ShowTrueAnswers(float time) {
		yield return new WaitForSeconds(time);
		for (int a = 0; a < moon.Length; a++) {
			posTemp = System.Convert.ToInt32(Module.GetItemPos(starAnswer, a+1));
			AnimatePosition.Do(moon[a].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(posTemp, 0, moon[a].transform.localPosition.z), EZAnimation.elasticOut, 0.0f, 0.0f);
			moon[a].SetValueChangedDelegate(CheckMoon);
		}
		for (int a = 0; a < star.Length; a++) {
			posTemp = System.Convert.ToInt32(Module.GetItemPos(moonAnswer, star.Length-a));
			AnimatePosition.Do(star[a].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(posTemp, 0, star[a].transform.localPosition.z), EZAnimation.elasticOut, 0.0f, 0.0f);
			star[a].SetValueChangedDelegate(CheckStar);
		}
		canReset = true;
	}

	IEnumerator WaitTransition(int time) {
		yield return new WaitForSeconds(time);
		canReset = true;
	}

	/// <summary>
	/// A press on the rusted item with nothing dragged only plays the stuck sound and shows a
	/// comment; when an item is being dragged, DropEvent decides what happens.
	/// </summary>
	public override void CheckDropItem(IUIObject obj) {
		
		if (obj.name == "Rusted Item") {
			if (interfaceController.objToDrag == null) {
                interfaceController.PlaySFX("S4_StuckSuitcase");

				//message, ini kalo pas mau ngedrag.. ngedrop
				showComment.ShowComment("suitcase_without_oilcan");
			} else {
				DropEvent((UIButton)obj);
			}
		}
	}
	
	/// <summary>
	/// Only the filled oil can is handled here; every other item goes to the base class. Each use
	/// steps the oil can from Obtained to Used1, or from Used1 to Used2, records the target and
	/// saves before the item is consumed.
	/// </summary>
	public override void DropEvent (UIButton obj) {
		
		string tempObj = string.Empty;
		UIButton tempRealObj = null;
		tempObj = obj.name;
		tempRealObj = obj.Data as UIButton;
		if (tempObj == obj.name && tempRealObj.name.ToLower() == "item_oilcanfilled") {
			if (_GameSaveLoad.GameData().itemState.oilcan.itemState == ItemState.Obtained) {
				_GameSaveLoad.GameData().itemState.oilcan.itemState = ItemState.Used1;
			} else if (_GameSaveLoad.GameData().itemState.oilcan.itemState == ItemState.Used1) {
				_GameSaveLoad.GameData().itemState.oilcan.itemState = ItemState.Used2;
			}
			_GameSaveLoad.GameData().itemState.oilcan.useFor = "Rusted Item";
			_GameSaveLoad.Save();
			interfaceController.UsedItem(tempRealObj as UIButton);
			UIManager.instance.LockInput();
			// After the first use a fresh oil can is loaded from Resources and handed back through
			// GetItem, then the temporary object is destroyed.
			if (_GameSaveLoad.GameData().itemState.oilcan.itemState == ItemState.Used1) {
				UIButton tempBtn = Instantiate(Resources.Load("Inventory Item/item_oilcanfilled", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton;
				tempBtn.name = "oilcanfilled";
				interfaceController.GetItem(tempBtn, "Rusted Item");
				Destroy(tempBtn.gameObject);
			}
			
			// The Back handlers are removed before Back and Skip are looked up again and given
			// LoadLevel and CheckSkip afresh. Input stays locked until FadeBGRustedFinished
			// releases it.
			nextLocation[0].RemoveInputDelegate(ChangeCursor);
			nextLocation[0].RemoveValueChangedDelegate(LoadLevel);

			nextLocation[0] = GameObject.Find("Back").GetComponent<UIButton>();
			nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
			nextLocation[0].SetValueChangedDelegate(LoadLevel);
			nextLocation[1].SetValueChangedDelegate(CheckSkip);
			(GameObject.Find("Bottom Location").GetComponent<UIButton>() as UIButton).Hide(true);
		} else {
			base.DropEvent (obj);
		}
	}

	/// <summary>
	/// Animation-end handler that starts the mini-game, lets the interface bring in its UI and
	/// releases the input lock taken in DropEvent.
	/// </summary>
	private void FadeBGRustedFinished(EZAnimation anim) {
		CallMG();
		interfaceController.beginBringInUI = true;
		UIManager.instance.UnlockInput();
	}

	/// <summary>
	/// Rebuilds the saved row from the buttons' current x. For each of the eleven slots it adds
	/// Moon if a moon lies within 1 unit, otherwise Star if a star does, otherwise Space, then
	/// writes the save. The opening layout becomes five Star items, one Space and five Moon items.
	/// </summary>
	private void SaveData() {
		_GameSaveLoad.GameData().miniGameState.suitcase = string.Empty;
		float tempPos = 0;
		bool check = false;
		for (int a = 0; a < Module.GetItemCount(allAnswer); a++) {
			check = false;
			tempPos = System.Convert.ToInt32(Module.GetItemPos(allAnswer, a+1));
			for (int b = 0; b < moon.Length; b++) {
				if (Mathf.Abs(moon[b].transform.localPosition.x - tempPos) < 1) {
					_GameSaveLoad.GameData().miniGameState.suitcase = Module.AddItem(_GameSaveLoad.GameData().miniGameState.suitcase, "Moon");
					check = true;
					break;
				}
			}
			if (!check) {
				for (int b = 0; b < star.Length; b++) {
					if (Mathf.Abs(star[b].transform.localPosition.x - tempPos) < 1) {
						_GameSaveLoad.GameData().miniGameState.suitcase = Module.AddItem(_GameSaveLoad.GameData().miniGameState.suitcase, "Star");
						check = true;
						break;
					}
				}
			}
			if (!check) {
				_GameSaveLoad.GameData().miniGameState.suitcase = Module.AddItem(_GameSaveLoad.GameData().miniGameState.suitcase, "Space");
			}
		}
		_GameSaveLoad.Save();
	}
	
	/// <summary>
	/// Clears every selection highlight and token handler before Reset re-deals and rebinds them,
	/// then waits the full elapsedTransition before setting canReset.
	/// </summary>
	public void CheckReset(IUIObject obj) {
		canReset = false;
		
		for (int i = 0; i < moon.Length; i++) {
			moon[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
			moon[i].RemoveValueChangedDelegate(CheckMoon);
		}
		for (int i = 0; i < star.Length; i++)
		{
			star[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
			star[i].RemoveValueChangedDelegate(CheckStar);
        }
		
		Reset();
		StartCoroutine(WaitTransition(elapsedTransition));
	}
	
	/// <summary>
	/// Returns the tokens to the opening layout with a 0.5 s linear slide, staggered 0.2 s per
	/// index. It also puts the space back at 0 and drops any selection; SaveData runs as soon as
	/// the slides are started.
	/// </summary>
	private void Reset() {
		spacePos = 0;
		activeCard = null;
		for (int a = 0; a < moon.Length; a++) {
			posTemp = System.Convert.ToInt32(Module.GetItemPos(starAnswer, a+1));
			AnimatePosition.Do(moon[a].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(posTemp, 0, moon[a].transform.localPosition.z), EZAnimation.linear, 0.5f, a*0.2f);
			moon[a].SetValueChangedDelegate(CheckMoon);
		}
		for (int a = 0; a < star.Length; a++) {
			posTemp = System.Convert.ToInt32(Module.GetItemPos(moonAnswer, star.Length-a));
			AnimatePosition.Do(star[a].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(posTemp, 0, star[a].transform.localPosition.z), EZAnimation.linear, 0.5f, a*0.2f);
			star[a].SetValueChangedDelegate(CheckStar);
		}
		
		SaveData();
	}
	
	
	/// <summary>
	/// Selects the pressed moon: it is set to DISABLED as its selected look and stored as
	/// activeCard, while every other moon and all stars go back to NORMAL, so only one token is
	/// highlighted at a time.
	/// </summary>
	public void CheckMoon(IUIObject obj) {
        interfaceController.PlaySFX("MG_Suitcase_Swap");
        for (int a = 0; a < moon.Length; a++) {
			if(moon[a] != obj)
				moon[a].SetControlState(UIButton.CONTROL_STATE.NORMAL);	
			else {
				moon[a].SetControlState(UIButton.CONTROL_STATE.DISABLED);
				activeCard = moon[a];
			}
		}
		
		for (int a = 0; a < star.Length; a++) {
			star[a].SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
	}
	
	//same function
	public void CheckStar(IUIObject obj) {
        interfaceController.PlaySFX("MG_Suitcase_Swap");
        for (int a = 0; a < star.Length; a++)
		{
			if(star[a] != obj)
				star[a].SetControlState(UIButton.CONTROL_STATE.NORMAL);	
			else {
				star[a].SetControlState(UIButton.CONTROL_STATE.DISABLED);
				activeCard = star[a];
			}
		}
		
		for (int a = 0; a < moon.Length; a++) {
			moon[a].SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
	}

	/// <summary>
	/// Moves the selected token into the empty slot only if that slot lies ahead of it: stars may
	/// only move right and moons only left, hence the reversed subtraction.
	/// </summary>
	public void CheckSpace (IUIObject obj) {
		if(activeCard != null) {
			bool move = false;
			float posDist = 0;
			if (activeCard.name == "Star") {
				posDist = spacePos - activeCard.transform.localPosition.x;
			} else if (activeCard.name == "Moon") {
				posDist = activeCard.transform.localPosition.x - spacePos;
			}
			if (posDist > 0) {
				// The second test covers the first, so any forward gap up to two widths plus 0.1
				// passes. With a width of 80 and the space at 0, a star at -80 (gap 80) or at -160
				// (gap 160) may move, but one at -240 (gap 240) may not.
				if ((posDist - activeCard.width) <= 0.1f || ((posDist - (activeCard.width * 2)) <= 0.1f)) {
					move = true;
				}
			}
			if(move) {
                interfaceController.PlaySFX("MG_Suitcase_Swap");
                AnimatePosition.Do(activeCard.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(spacePos, 0, activeCard.transform.localPosition.z), EZAnimation.elasticOut, 0.2f, 0.1f, null, CheckWin);
				// The slide is queued with a 0.1 s delay, so x is still the token's old slot here
				// and becomes the new space; CheckWin runs when the slide ends.
				spacePos = activeCard.transform.localPosition.x;
			} else {
                interfaceController.PlaySFX("MG_Suitcase_Swap");
                // A move that isn't allowed drops the selection.
                activeCard.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				activeCard = null;
			}
		}
	}

	/// <summary>
	/// Counts slots holding the right kind of token within 0.1 units: indices 0-5 (x from -400 to
	/// 0) need moons and 6-10 (80 to 400) need stars, with x = 0 never counted. A count of 10 means
	/// every goal slot is filled, and the game finishes.
	/// </summary>
	public void CheckWin (EZAnimation anim) {
		count = 0;
		float temp = 0;
		
		for (int a = 0; a < Module.GetItemCount(allAnswer); a++) {
			temp = System.Convert.ToInt32(Module.GetItemPos(allAnswer, a+1));
			if (a < 6) {
				for (int b = 0; b < moon.Length; b++) {
					if (Mathf.Abs(moon[b].transform.localPosition.x - temp) <= 0.1f && temp != 0) {
						count++;
						break;
					}
				}
			} else if (a > 5) {
				for (int b = 0; b < star.Length; b++) {
					if (Mathf.Abs(star[b].transform.localPosition.x - temp) <= 0.1f && temp != 0) {
						count++;
						break;
					}
				}
			}
		}
		
		if (count == 10) {
			MiniGameFinish();
		}
	}

	public override void SetCursorOrShowTextMode (string name) {
		
		//arrow must be down
		if (name == "Bottom Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	/// <summary>
	/// Leaving by Back or the bottom arrow before a win clears FINISH_MG. Every exit saves the row,
	/// returns to game mode, dismisses the interface with a queued mode switch and loads
	/// PREVIOUS_SCENE, which PreviousScene sets.
	/// </summary>
	public override void LoadLevel(string name) {
		//this one goto previous page. so, check it only
		if(name == "Back" || name == "Bottom Location") {
			if (!win) {
				GlobalDefines.Instance.FINISH_MG = false;
			}
		}
		
		SaveData();
		GlobalDefines.Instance.GAME_MODE = GameMode.onGame1;

		interfaceController.StopAllCoroutines();
		
		interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
		interfaceController.interfaceManager.Dismiss();
		
		loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
		Application.LoadLevel(loadName);
	}

	private void CheckSkip(IUIObject obj) {
		MiniGameFinish();
	}

	/// <summary>
	/// Shared end path for a win and for Skip: input is locked, the finish particles start and
	/// WaitAWhile plays the closing fade.
	/// </summary>
	private void MiniGameFinish() {
		UIManager.instance.LockInput();
		for (int i = 0; i < particleMGFinished.Length; i++) {
			particleMGFinished[i].emit = true;
		}
        interfaceController.PlaySFX("Hint_Full");
        StartCoroutine(WaitAWhile());
	}

	/// <summary>
	/// Runs when the finish fade completes: it unlocks input, marks the mini-game finished and
	/// leaves through the Skip location.
	/// </summary>
	private void FadeBGFinished(EZAnimation anim) {
		UIManager.instance.UnlockInput();
		GlobalDefines.Instance.FINISH_MG = true;
		LoadLevel(nextLocation[1], true);
	}
	
	/// <summary>
	/// After 3 seconds the game counts as won, so a later Back no longer clears FINISH_MG.
	/// bgFinished then fades from transparent to white over 1 s, along with a child exSprite if one
	/// is present.
	/// </summary>
	private IEnumerator WaitAWhile() {
		
		yield return new WaitForSeconds(3);
		win = true;
		bgFinished.Hide(false);
        interfaceController.PlaySFX("MG_Suitcase_Finish");

		FadeSprite.Do(bgFinished, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), Color.white, EZAnimation.linear, 1f, 0.0f, null, FadeBGFinished);
		if(bgFinished.GetComponentInChildren<exSprite>()) {
			FadeSpriteEx2d.Do(bgFinished.GetComponentInChildren<exSprite>(), Ex2dAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), Color.white, Ex2dAnimation.linear, 1f, 0.0f);
		}
	}
}
