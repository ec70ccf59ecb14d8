/*
 * Drives one location's setup and interactions, choosing between two saved states with the
 * oldHouseRobohScene52 flag. Before that flag is set, PreviousScene consumes a finished "MG
 * Gembok" run and opens the Up exit once paperclipbended is Used2. It also plays the PopUp Hole
 * cutscene once. After the flag is set, it shows the collapsed background and enables only the
 * Left exit. It also starts the LateUpdate dizzy loop and locks input until WaitForStaticComment
 * releases it. SetDelegate advances objectives once each, guarded by saved task flags, and
 * LoadLevel maps exit names to scene names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene52 : SceneBase
{
	public GameObject focus;
	/// <summary>
	/// Emission is switched off only in the collapsed state.
	/// </summary>
	public ParticleEmitter raineffect;
	
	protected UIButton MGGembok;
	
	protected CC_DoubleVision dizzyEffect;
	/// <summary>
	/// Step of the LateUpdate state machine: the default 0 does nothing, 50 starts it, 60 picks a
	/// new target and 70 eases toward it.
	/// </summary>
	protected int urutDizzy;
	/// <summary>
	/// How many axes get a new target this round, from 0 to 2, with x taking the first one.
	/// </summary>
	protected int randArah;
	protected float getTimer;
	/// <summary>
	/// Target offset that dizzyEffect.displace is eased toward in step 70; an axis not retargeted
	/// keeps its previous target.
	/// </summary>
	protected Vector2 randDisplace;
	
	protected UIButtonMelvato bgOldHouse;
	protected UIButton bgOldHouseCollapse;
	protected UIButton bgDoorLocked;
	protected UIButton bgDoorOpen;
	
	/// <summary>
	/// Step counter for WaitForStaticComment: 0 means the clinic comment hasn't been shown yet, and
	/// 1 means the next done check releases input.
	/// </summary>
	protected int staticCommentCount = 0;
	
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 52";
		
		userInterface.mainCam.fieldOfView = 43f;
		userInterface.mainCam.transform.position = new Vector3(0f, 0f, userInterface.mainCam.transform.position.z);
		
		MGGembok = GameObject.Find("Scene 52/Background Manager/Panel Background/Minigame Gembok").GetComponent<UIButton>();
		dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
		bgOldHouse = GameObject.Find("Scene 52/Background Manager/Panel Background/BackgroundMiddle").GetComponent<UIButtonMelvato>();
		bgOldHouseCollapse = GameObject.Find("Scene 52/Background Manager/Panel Background/BackgroundCollapse").GetComponent<UIButton>();
		bgDoorLocked = GameObject.Find("Scene 52/Background Manager/Panel Background/DoorLocked").GetComponent<UIButton>();
		bgDoorOpen = GameObject.Find("Scene 52/Background Manager/Panel Background/DoorOpen").GetComponent<UIButton>();
		
		
		// Only the first object named "Bottom Location" is disabled, and nothing in this class
		// turns it back on.
		for(int i=0; i < nextLocation.Length; i++)
		{
			if(nextLocation[i].name == "Bottom Location")
			{
				nextLocation[i].GetComponent<BoxCollider>().enabled = false;
				break;
			}
		}
		
		// Up and Left both start disabled; the branches below re-enable one of them according to
		// saved progress.
		for(int i=0; i < nextLocation.Length; i++)
		{
			if(nextLocation[i].name == "Up Location")
			{
				nextLocation[i].GetComponent<BoxCollider>().enabled = false;
			}
			else if(nextLocation[i].name == "Left Location")
			{
				nextLocation[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
		
		if(!_GameSaveLoad.GameData().oldHouseRobohScene52)
		{
			// CheckDropItem sets ENTER_MG and NAME_OF_MG before loading the minigame, and clearing
			// ENTER_MG here makes the return get handled once.
			if(GlobalDefines.Instance.ENTER_MG)
			{
				GlobalDefines.Instance.ENTER_MG = false;
				
				if(GlobalDefines.Instance.NAME_OF_MG == "MG Gembok" && GlobalDefines.Instance.FINISH_MG)
				{
					GlobalDefines.Instance.FINISH_MG = false;
					
					// Marking both items Used2 is what the check below and later entries use to
					// show the door as open.
					_GameSaveLoad.GameData().itemState.paperclipbended.itemState = ItemState.Used2;
					_GameSaveLoad.GameData().itemState.hairpin.itemState = ItemState.Used2;
					_GameSaveLoad.Save();
					
					// Finishes Task42 and removes the minigame hint 1.5 s later.
					StartCoroutine(WaitRemoveObjective42());
				}
			}
			
			// Door-open state: the lock button and the locked door are hidden, and only the Up
			// exit is enabled.
			if(_GameSaveLoad.GameData().itemState.paperclipbended.itemState == ItemState.Used2)
			{
				MGGembok.Hide(true);
				bgDoorOpen.Hide(false);
				bgDoorLocked.Hide(true);
				
				for(int i=0; i < nextLocation.Length; i++)
				{
					if(nextLocation[i].name == "Up Location")
					{
						nextLocation[i].GetComponent<BoxCollider>().enabled = true;
					}
					else if(nextLocation[i].name == "Left Location")
					{
						nextLocation[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
			}
			
			// The flag is saved only at the end of PlayAnnieIntip, so leaving before it ends
			// replays the cutscene on the next entry.
			if(!_GameSaveLoad.GameData().intipAnnieScene52)
			{
				StartCoroutine(PlayAnnieIntip());
			}
		}
		else if(_GameSaveLoad.GameData().oldHouseRobohScene52)
		{
			// Input is unlocked and the cursor shown here, then both are locked again further
			// down, so the block ends with input locked until WaitForStaticComment finishes.
			UIManager.instance.UnlockInput();
			CustomCursor.HideCursor(false);
					
			// Stops the "53camera" clip on the shared main camera before the collapsed view is set
			// up.
			userInterface.mainCam.GetComponent<Animation>().Stop("53camera");
			
			// Once the collapse has happened, Left is the only exit turned back on.
			for(int i=0; i < nextLocation.Length; i++)
			{
				if(nextLocation[i].name == "Left Location")
				{
					nextLocation[i].GetComponent<BoxCollider>().enabled = true;
				}
				else if(nextLocation[i].name == "Up Location")
				{
					nextLocation[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
			
			for(int i=0; i < popUp.Length; i++)
			{
				if(popUp[i].name == "PopUp Hole")
				{
					popUp[i].Hide(true);
					break;
				}
			}
			
			raineffect.emit = false;
			
			dizzyEffect.enabled = true;
			// Starts the dizzy loop: LateUpdate moves from 50 to 60 on the next frame and then
			// alternates between 60 and 70.
			urutDizzy = 50;
			
			UIManager.instance.LockInput();
			CustomCursor.HideCursor(true);
			// Polls every second after a 0.5 s delay; the polling goes through two comment steps
			// before input comes back.
			InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
			interfaceController.PlaySFX("S52_HouseCollapse");
			
			MGGembok.Hide(true);
			bgOldHouseCollapse.Hide(false);
			
			// Alpha 1 on the collapsed sprite and 0 on the old house sprite swaps the two
			// backgrounds as well as their Hide states.
			if(bgOldHouseCollapse.GetComponentInChildren<exSprite>())
			{
				bgOldHouseCollapse.GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
			}
			
			bgOldHouse.Hide(true);
			
			if(bgOldHouse.GetComponentInChildren<exSprite>())
			{
				bgOldHouse.GetComponentInChildren<exSprite>().color = new Color(1,1,1,0);
			}
			
			bgDoorOpen.Hide(true);
			bgDoorLocked.Hide(true);
		}
	}
	
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	
	public override void SetCursorOrShowTextMode(string name)
	{
		// The checks are independent ifs matched on the hovered object's name; only the three
		// exits also show a text box.
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("cliff");
		}
		
		if(name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("old_house_inside");
		}
		
		if(name == "Left Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("clinic_outside");
		}
		
		if(name == "PopUp Hole")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if(name == "hole")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
		// Compared against the minigame button's own object name, which CheckDropItem matches as
		// "Minigame Gembok".
		if(name == MGGembok.name)
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		// A held item means this is a drop, which DropEvent handles; a plain click falls through
		// to the named-object cases.
		if(interfaceController.objToDrag != null)
		{
			DropEvent(obj as UIButton);
		}
		else if(interfaceController.objToDrag == null)
		{
			if(obj.name == "Minigame Gembok")
			{
				// These globals are what PreviousScene checks after the minigame scene returns
				// here.
				GlobalDefines.Instance.ENTER_MG = true;
				interfaceController.objToDrag = null;
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				GlobalDefines.Instance.NAME_OF_MG = "MG Gembok";
				LoadLevel(MGGembok, true);
				RefreshBlink();
				
				// Unhooks the button so further clicks don't call this again while the minigame
				// scene loads.
				MGGembok.RemoveValueChangedDelegate(CheckDropItem);;
			}
			else if(obj.name == "hole")
			{
				ClosePopUp();
			}
		}
	}
	
	public override void DropEvent(UIButton obj)
	{
		var name = string.Empty;
		var newObj = null as UIButton;
		
		name = obj.name;
		newObj = obj.Data as UIButton;
		
		base.DropEvent(obj);
	}
	
	public override void GetItem(IUIObject obj)
	{
		base.GetItem(obj);
	}
	
	public override void SetDelegate()
	{
		base.SetDelegate();
		
		interfaceController.UpdateJournal(37);
		
		MGGembok.SetInputDelegate(ChangeCursor);
		MGGembok.SetValueChangedDelegate(CheckDropItem);
		
		// After the collapse, Task43 is triggered once: the door hint is dropped and input stays
		// locked for the 1 s in WaitObjective43.
		if(_GameSaveLoad.GameData().oldHouseRobohScene52)
		{
			if(!_GameSaveLoad.GameData().isTriggerTask43)
			{
				HintSystem.RemoveThisHint("Scene 52,DoorOpen,");
				RefreshBlink();
				
				UIManager.instance.LockInput();
				StartCoroutine(WaitObjective43());
			}
		}
		else if(!_GameSaveLoad.GameData().oldHouseRobohScene52 && !_GameSaveLoad.GameData().isTriggerTask41)
		{
			// Only before the collapse: input stays locked until WaitObjective41 finishes waiting.
			UIManager.instance.LockInput();
			StartCoroutine(WaitObjective41());
		}
	}
	
	public override void RemoveDelegate()
	{
		base.RemoveDelegate();
		
		MGGembok.RemoveInputDelegate(ChangeCursor);
		MGGembok.RemoveValueChangedDelegate(CheckDropItem);
	}
	
	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}
	
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
		
		// Only the first "hole" button is hooked; a click on it reaches CheckDropItem, which
		// closes the pop-up.
		for(int i=0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "hole")
			{
				popUpButton[i].AddInputDelegate(ChangeCursor);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				break;
			}
		}
	}
	
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
	}
	
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
		
		for(int i=0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "hole")
			{
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				break;
			}
		}
	}
	
	public override void ClosePopUp()
	{
		base.ClosePopUp();
	}
	
	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
	}
	
	/// <summary>
	/// Maps an exit name to a scene; a name that matches none of them loads nothing.
	/// </summary>
	public override void LoadLevel(string name)
	{
		if(name == "Bottom Location")
		{
			loadName = "Scene 50";
			Application.LoadLevel (loadName);
		}
		else if(name == "Up Location")
		{
			loadName = "Scene 53";
			Application.LoadLevel (loadName);
		}
		else if(name == "Left Location")
		{
			loadName = "Scene 58"; // ke klinik outside
			Application.LoadLevel (loadName);
		}
		else if(name == MGGembok.name)
		{
			loadName = "MiniGame Gembok";
			Application.LoadLevel (loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	/// <summary>
	/// Two-step chain: once the current comment reports done, it shows the clinic comment; once
	/// that one is done, it stops polling and gives back the cursor and input.
	/// </summary>
	private void WaitForStaticComment()
	{
		if(interfaceController.showStaticComment.isDone)
		{
			if(staticCommentCount == 0)
			{
				staticCommentCount = 1;
				showStaticComment.ShowStaticComment("bleeding_needtogo_clinic", false, true);
				CancelInvoke("WaitForStaticComment");
				// Restarting the repeat gives the new comment 0.5 s before it is polled.
				InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
			}
			else if(staticCommentCount == 1)
			{
				CancelInvoke("WaitForStaticComment");
				CustomCursor.HideCursor(false);
				UIManager.instance.UnlockInput();
			}
		}
	}
	
	private void LateUpdate()
	{
		// Uses realtimeSinceStartup, which isn't affected by time scale, so each easing round
		// lasts one real second.
		switch(urutDizzy)
		{
			case 50:
				urutDizzy = 60;
			break;
			
			case 60:
				// Range(0, 3) with ints gives 0, 1 or 2; at 0 no axis gets a new target and the
				// previous one stays.
				randArah = UnityEngine.Random.Range(0, 3);
				
				if(randArah>0)
				{
					// Each new target has the opposite sign to the current offset and a size of
					// 0.1 to 0.8. For example, displace.x = 0.3 gives a target between -0.8 and
					// -0.1.
					if(dizzyEffect.displace.x <= 0)
					{
						randDisplace.x = UnityEngine.Random.Range(0.1f,0.8f);
					}
					else
					{
						randDisplace.x = -(UnityEngine.Random.Range(0.1f,0.8f));
					}
					
					randArah--;
				}
				
				if(randArah>0)
				{
					if(dizzyEffect.displace.y <= 0)
					{
						randDisplace.y = UnityEngine.Random.Range(0.1f,0.8f);
					}
					else
					{
						randDisplace.y = -(UnityEngine.Random.Range(0.1f,0.8f));
					}
					randArah--;
				}
				
				getTimer = Time.realtimeSinceStartup;
				
				urutDizzy = 70;
			break;
			
			case 70:
				// The factor is 0.8 × deltaTime per frame. At 60 fps that is about 0.0133, which
				// covers about 55% of the remaining distance in the one-second round, since
				// 0.9867^60 ≈ 0.45.
				dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, randDisplace, 0.8f * Time.deltaTime);
				
				if(Time.realtimeSinceStartup - getTimer >= 1)
				{
					urutDizzy = 60;
				}
			break;
		}
	}
	
	/// <summary>
	/// Runs for about 10.5 s in total (1 + 2.3 + 0.3 + 4 + 2 + 0.4 + 0.5) with input locked and the
	/// cursor hidden.
	/// </summary>
	private IEnumerator PlayAnnieIntip()
	{
		UIManager.instance.LockInput();
		CustomCursor.HideCursor(true);
		
		yield return new WaitForSeconds(1f);
		userInterface.mainCam.GetComponent<Animation>().Play("52camera");
		yield return new WaitForSeconds(2.3f);
		
		interfaceController.PlaySFX("S52_AnimJessica");
		
		for(int i=0; i < popUp.Length; i++)
		{
			if(popUp[i].name == "PopUp Hole")
			{
				// The panel is looked up by the pop-up's name plus " Manager" and stored in the
				// shared pop-up fields, so SetPopUpDelegate and ClosePopUp act on this panel.
				popUpManager = GameObject.Find(popUp[i].name + " Manager").GetComponent<UIPanelManager>();
				popUpPanel = popUpManager.GetComponentInChildren<UIPanel>();
				popUpButton = popUpPanel.GetComponentsInChildren<UIButton>();
				SetPopUpDelegate();
				popUpPanel.AddTempTransitionDelegate(PopUpPanelFinish);
			
				popUpPanel.BringIn();
				
				break;
			}
		}
		
		yield return new WaitForSeconds(0.3f);
		
		for(int i=0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "hole")
			{
				popUpButton[i].GetComponent<Animation>().Play("52popup_hole");
				break;
			}
		}
		
		yield return new WaitForSeconds(4f);
		
		showStaticComment.ShowStaticComment("JESSICA_52_1");
		
		for(int i=0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "hole")
			{
				popUpButton[i].GetComponent<Animation>().Stop("52popup_hole");
				break;
			}
		}
		
		yield return new WaitForSeconds(2f);
		
		showStaticComment.FadeTextBox();
		
		for(int i=0; i < popUp.Length; i++)
		{
			if(popUp[i].name == "PopUp Hole")
			{
				ClosePopUp();
				break;
			}
		}
		
		interfaceController.UpdateJournal(39);
		
		yield return new WaitForSeconds(0.4f);
		
		userInterface.mainCam.GetComponent<Animation>().Stop();
		
		// Moves the camera back to (0, 0, -10) over 0.5 s, matched by the wait that follows.
		AnimatePosition.Do(userInterface.mainCam.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0f, 0f, -10f), EZAnimation.linear, 0.5f, 0f, null, null);
		yield return new WaitForSeconds(0.5f);
		
		_GameSaveLoad.GameData().intipAnnieScene52 = true;
		_GameSaveLoad.Save();
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
	}
	
	private IEnumerator WaitObjective41()
	{
		// The 11 s wait covers the roughly 10.5 s PlayAnnieIntip cutscene when it is playing
		// during this entry; otherwise 1 s is enough.
		if(_GameSaveLoad.GameData().intipAnnieScene52)
		{
			yield return new WaitForSeconds(1f);
		}
		else if(!_GameSaveLoad.GameData().intipAnnieScene52)
		{
			yield return new WaitForSeconds(11f);
		}
		
		UIManager.instance.UnlockInput();

		// The saved flag is checked again after the wait, so the objective change and its save
		// happen only once.
		if(!_GameSaveLoad.GameData().isTriggerTask41)
		{
			interfaceController.MarkObjectiveFinished ("Task40");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective ("Task41");
			interfaceController.SetObjective ("Task42");
			
			_GameSaveLoad.GameData().isTriggerTask41 = true;
			_GameSaveLoad.Save();
		}
	}
	
	private IEnumerator WaitObjective43()
	{
		// Input stays locked from SetDelegate until this 1 s wait ends.
		yield return new WaitForSeconds(1f);
		UIManager.instance.UnlockInput();
		
		if(!_GameSaveLoad.GameData().isTriggerTask43)
		{
			interfaceController.UpdateJournal(41);
			
			interfaceController.MarkObjectiveFinished("Task41");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task43");
			
			_GameSaveLoad.GameData().isTriggerTask43 = true;
			_GameSaveLoad.Save();
		}
	}
	
	/// <summary>
	/// Task42 is marked finished 1.5 s after the minigame return is handled, along with the hint
	/// and blink refresh.
	/// </summary>
	private IEnumerator WaitRemoveObjective42()
	{
		yield return new WaitForSeconds(1.5f);
		
		interfaceController.MarkObjectiveFinished("Task42");
		HintSystem.RemoveThisHint("Scene 52,Minigame Gembok,");
		RefreshBlink();
	}
}
