/*
 * Runs a scene where the player wakes dizzy and finds paper in a hand. On entry the camera's
 * double-vision wobble starts, the hand_open background is hidden and the hand popup's collider is
 * resized. Until Task44 is recorded, two comments play in turn with input locked. Inside the hand
 * popup, a click on klik_hand shows hand_paper, and a click on hand_paper fades to hand_no_paper.
 * That last step saves progress, closes the popup and plays the "the_fact" movie. The save flags
 * keep the one-time steps from running again on later entries.
 */
using UnityEngine;
using System.Collections;

public class Scene61 : SceneBase {
	
	#region Member Variables

	// Reference level-specific elements here
	protected CC_DoubleVision dizzyEffect;
	/// <summary>
	/// Wobble state read by LateUpdate: 0 is idle, 50, 60 and 70 are the steps of the swing.
	/// </summary>
	protected int urutDizzy;
	protected int randArah;
	protected float getTimer;
	protected Vector2 randDisplace;
	/// <summary>
	/// The hand_open background button, hidden on entry and shown once the paper is taken.
	/// </summary>
	protected UIButton bgHandOpen;
	/// <summary>
	/// How many opening comments WaitForStaticComment has shown: 0, 1 or 2.
	/// </summary>
	protected int staticCommentCount; 
	#endregion
	
	#region Main Class Members
	
	public override void SetGameMode ()
	{
		base.SetGameMode();
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 61";
		
		dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
		bgHandOpen = GameObject.Find("Scene 61/Background Manager/Panel Background/hand_open").GetComponent<UIButton>();
		
		if (bgHandOpen != null) {
			bgHandOpen.Hide(true);
		}
		
		// Resizes the collider of the popup named "PopUp Hand" to 125 × 90; the loop stops at the
		// first match.
		for (int i = 0; i < popUp.Length; i++) {
			if (popUp[i].name == "PopUp Hand") {
				popUp[i].GetComponent<BoxCollider>().size = new Vector3(125f, 90f, 1f);
				break;
			}
		}
		
		dizzyEffect.enabled = true;
		urutDizzy = 50;
	}
	
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	
	public override void SetCursorOrShowTextMode (string name)
	{
		if (name == "Bottom Location") {
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
		if (name == "PopUp Hand") {
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if (name == "Prevent PopUp Click") {
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
		// Both hand buttons show the item cursor while hovered.
		if (name == "klik_hand" || name == "hand_paper") {
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
	}
	
	/// <summary>
	/// A drag in progress makes the click count as a drop. Otherwise a click on klik_hand hides it
	/// and fades hand_paper from alpha 0 to 1 over 0.5 s, with input locked until
	/// ShowHandWithPaper. A click on hand_paper reveals hand_open, saves ambilPieceScene61, fades
	/// hand_paper out and fades hand_no_paper in, and ShowHandNoPaper carries on from there.
	/// </summary>
	public override void CheckDropItem (IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		if (interfaceController.objToDrag != null) {
			DropEvent((UIButton)obj);	
		} else if (interfaceController.objToDrag == null) {
			if (obj.name == "klik_hand") {
				UIManager.instance.LockInput();
				for (int i = 0; i < popUpButton.Length; i++) {
					if (popUpButton[i].name == "klik_hand") {
						popUpButton[i].Hide(true);
					} else if (popUpButton[i].name == "hand_paper") {
						popUpButton[i].Hide(false);
			            FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0f), new Color(1, 1, 1, 1f), EZAnimation.linear, 0.5f, 0f, null, ShowHandWithPaper);									
					}
				}	
			} else if (obj.name == "hand_paper") {
				UIManager.instance.LockInput();
				bgHandOpen.Hide(false);
				_GameSaveLoad.GameData ().ambilPieceScene61=true;
				_GameSaveLoad.Save();
				for (int i = 0; i < popUpButton.Length; i++) {
					if (popUpButton[i].name == "hand_paper") {
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1f), new Color(1, 1, 1, 0f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);									
					} else if (popUpButton[i].name == "hand_no_paper") {
						popUpButton[i].Hide(false);
			            FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0f), new Color(1, 1, 1, 1f), EZAnimation.linear, 0.5f, 0f, null, ShowHandNoPaper);									
					}
				}
			}	
		}
	}
	
	public override void DropEvent (UIButton obj)
	{
		string get_name_button = string.Empty;
		UIButton btn = null;
		
		get_name_button = obj.name;
		btn = obj.Data as UIButton;
		
		if(get_name_button == obj.name && btn.name.ToLower() == string.Empty){
		
		}
		
		base.DropEvent(obj);
	}
	
	public override void GetItem (IUIObject obj)
	{
		base.GetItem(obj);
	}
	
	/// <summary>
	/// Removes Scene 41's gate hint once, guarded by triggerGateScene41. While Task44 is unset,
	/// input is locked and the cursor hidden while SetObjective44 runs. WaitForStaticComment polls
	/// every second, starting after 0.5 s.
	/// </summary>
	public override void SetDelegate ()
	{
		base.SetDelegate();
		
		if(_GameSaveLoad.GameData().triggerGateScene41==false){
			HintSystem.RemoveThisHint("Scene 41,Click_Gate,");
			
			_GameSaveLoad.GameData().triggerGateScene41=true;
			_GameSaveLoad.Save();
		}
		
		if (_GameSaveLoad.GameData().isTriggerTask44 == false) {
			UIManager.instance.LockInput();
			StartCoroutine(SetObjective44());
			CustomCursor.HideCursor(true);
			InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
		}
	}
	
	public override void RemoveDelegate ()
	{
		base.RemoveDelegate();
	}
	
	public override void ShowPopUp (IUIObject obj)
	{
		base.ShowPopUp(obj);
	}
	
	public override void SetPopUpDelegate ()
	{
		base.SetPopUpDelegate();
		
		// klik_hand gets a 200 × 200 collider and is wired to ChangeCursor and CheckDropItem.
		// hand_paper is wired the same way but starts hidden, so it reacts only after klik_hand's
		// click shows it. hand_no_paper stays hidden until the paper is taken.
		for (int i = 0; i < popUpButton.Length; i++) {
			if (popUpButton[i].name == "klik_hand") {
				popUpButton[i].GetComponent<BoxCollider>().enabled = true;
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(200f, 200f, 1f);
				popUpButton[i].AddInputDelegate(ChangeCursor);						
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			} else if (popUpButton[i].name == "hand_no_paper") {
				popUpButton[i].Hide(true);
			} else if (popUpButton[i].name == "hand_paper") {
				popUpButton[i].Hide(true);
				popUpButton[i].AddInputDelegate(ChangeCursor);						
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
		}	
	}
	
	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
	}

	public override void RemovePopUpDelegate ()
	{
		base.RemovePopUpDelegate();
		
		// Unhooks klik_hand's handlers; null entries are skipped and the loop stops at the first
		// match.
		for (int i = 0; i < popUpButton.Length; i++) {
			if (popUpButton[i] != null) {
				if (popUpButton[i].name == "klik_hand") {
					popUpButton[i].RemoveInputDelegate(ChangeCursor);						
					popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				break;
				}
			}
		}
	}
	
	public override void ClosePopUp ()
	{
		base.ClosePopUp();
	}

	public override void ClickEvent (IUIObject obj)
	{
		base.ClickEvent(obj);
	}
	
	public override void LoadLevel (string name)
	{
		// The only exit leads back to "Scene 60"; the wobble is stopped and the effect disabled
		// first.
		if (name == "Bottom Location") {
			urutDizzy = 0;
			dizzyEffect.enabled = false;
		loadName = "Scene 60";
		Application.LoadLevel (loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	#endregion
	
	#region Helper Methods
	/// <summary>
	/// Plays the two opening comments in turn, each only after the previous one reports isDone.
	/// Restarting the repeat after each comment puts the next check 0.5 s later and then every
	/// second after that. On the pass after the second comment is done, polling ends, the cursor is
	/// shown and input is unlocked.
	/// </summary>
	private void WaitForStaticComment()
	{
		if (interfaceController.showStaticComment.isDone) {
			if (staticCommentCount == 0) {
				staticCommentCount = 1;
				showStaticComment.ShowStaticComment("shock_seeherself_bed", false, true);
				
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
			} else if (staticCommentCount == 1) {
				staticCommentCount = 2;
				showStaticComment.ShowStaticComment("something_on_myhand", false, true);
				
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
			} else if (staticCommentCount == 2) {
				CancelInvoke("WaitForStaticComment");
				CustomCursor.HideCursor(false);
				UIManager.instance.UnlockInput();
			}
		}
	}
	#endregion
	
	#region Animation Callbacks
	
	private void AnimAnnieFinished(EZAnimation anim) {
		UIManager.instance.UnlockInput();
	}
	
	private void ShowCommentAnnieToMansion(){
				
		showStaticComment.ShowStaticComment("annie_to_mansion");
	}
	
	#endregion
	
	#region Coroutines
	protected void ShowHandWithPaper(EZAnimation anim)
	{
		UIManager.instance.UnlockInput();
		anim.nullifySprite();
	}

	/// <summary>
	/// Called once hand_no_paper has faded in. It closes the popup and sets urutDizzy to 0, so
	/// LateUpdate stops moving the offset. Then it saves "the_fact" as the scene's movie and starts
	/// WaitToPlayMovie.
	/// </summary>
	protected void ShowHandNoPaper(EZAnimation anim)
	{
		anim.nullifySprite();
		
		ClosePopUp();
		urutDizzy = 0;

		_GameSaveLoad.GameData().MovieScene61 = "the_fact";
		_GameSaveLoad.Save();

		StartCoroutine(WaitToPlayMovie());
	}
	
	void LateUpdate () {
		// Same state machine as Scene60.LateUpdate: each second, 0 to 2 axes get a target of
		// opposite sign sized 0.1 to 0.8, and the offset eases toward it by 0.8 × deltaTime per
		// frame.
		switch (urutDizzy)
			{
				case 50: urutDizzy = 60; break;
				case 60: 
				randArah = Random.Range(0 , 3);
			
						if (randArah > 0) {
							if (dizzyEffect.displace.x <= 0) {
								randDisplace.x = Random.Range(0.1f, 0.8f);
							} else {
								randDisplace.x = 0 - Random.Range(0.1f, 0.8f);
							}
							randArah --;
						}
				
						if (randArah > 0) {
							if (dizzyEffect.displace.y <= 0) {
								randDisplace.y = Random.Range(0.1f, 0.8f);
							} else {
								randDisplace.y = 0 - Random.Range(0.1f, 0.8f);
							}
							randArah --;
						}
				getTimer = Time.realtimeSinceStartup;	
				urutDizzy = 70;	
					break;
				case 70:
				dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, randDisplace, 0.8f * Time.deltaTime);
				if (Time.realtimeSinceStartup - getTimer >= 1f) {
					urutDizzy = 60;
				}
				break;
			}
	}
	
	/// <summary>
	/// After 2 s it shows the cursor and unlocks input. Then, if Task44 is still unset, it finishes
	/// Task43 and all objectives, sets Task44 and saves the flag so this does not repeat on later
	/// entries.
	/// </summary>
	IEnumerator SetObjective44 ()
	{
		yield return new WaitForSeconds(2f);
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		
		if (_GameSaveLoad.GameData().isTriggerTask44 == false) {
			interfaceController.MarkObjectiveFinished("Task43");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task44");
			_GameSaveLoad.GameData().isTriggerTask44 = true;
			_GameSaveLoad.Save();
		}
	}	

	/// <summary>
	/// Waits 1 s after the popup closes, unlocks input, and saves that "the_fact" has played before
	/// starting it.
	/// </summary>
	IEnumerator WaitToPlayMovie()
	{
		yield return new WaitForSeconds(1f);
		
		UIManager.instance.UnlockInput();

		_GameSaveLoad.GameData().isAlreadyPlayMovieTheFact = true;
		_GameSaveLoad.Save();

		interfaceController.PlayMovie("the_fact");
	}
	#endregion
}
