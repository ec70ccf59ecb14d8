/*
 * Runs a pair-matching minigame in which each bug button has a partner whose name is the same with
 * a leading "F". Clicking a bug selects it: it stops animating, rises to a higher draw layer and
 * shows its glow, and a timer releases it if no second click follows. A correct second click
 * removes both bugs, appends their names to the saved minigame state and counts one pair toward
 * the total needed to win. On load, SetDelegate reads that saved list back, hides every bug
 * already matched and restores the pair count, then checks for a win after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bug :  SceneBase {

	/// <summary>
	/// Bug buttons are matched by name: a button named N pairs with the button named "F" + N.
	/// </summary>
	public List<UIButton> bug;
	/// <summary>
	/// Glow sprites are found by name: "glow" + N for bug N, and "Fglow" + N for bug "F" + N.
	/// </summary>
	public List<PackedSprite> bugGlow;
	
	[HideInInspector]
	public float waitForReleasedBug = 5.0f;
	
	/// <summary>
	/// Matched bug names, added through Module.AddItem and copied into miniGameState.bug, two names
	/// per matched pair.
	/// </summary>
	protected string saveData = string.Empty;
	/// <summary>
	/// Pairs matched so far; CheckWin compares it with totalBugPair.
	/// </summary>
	protected int countToWin = 0;
	protected int totalBugPair = 10;
	/// <summary>
	/// First bug of the current attempt, or null when no bug is selected.
	/// </summary>
	protected UIButton activeBug = null;
	
	public override void SetGameMode()
	{
		GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
		interfaceController.beginBringInUI = false;
		
		nextLocation[0] = GameObject.Find("Back").GetComponent<UIButton>();
		nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
	}
		public override void PreviousScene () 
	{
		interfaceController.beginBringInUI = true;
	}
	public override void SetDelegate()
	{
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.FINISH_MG = false;
		nextLocation[0].SetValueChangedDelegate(LoadLevel);
		nextLocation[1].SetValueChangedDelegate(CheckSkip);
		for(int i = 0; i < bug.Count; i++)
		{
			bug[i].GetComponent<Animation>().wrapMode = WrapMode.Loop;
			bug[i].SetValueChangedDelegate(CheckBug);
			bug[i].SetInputDelegate(CheckClick);
		}
		
		saveData = _GameSaveLoad.GameData().miniGameState.bug;
		if(saveData != string.Empty)
		{
			// Each matched pair saved two names, so the item count halves to the pair count, e.g.
			// 6 saved names give countToWin = 3.
			countToWin = Module.GetItemCount(_GameSaveLoad.GameData().miniGameState.bug)/2;
			for(int i = 0; i < Module.GetItemCount(saveData); i++)
			{
				for(int j = 0; j < bug.Count; j++)
				{
					// Item positions are passed as i + 1, so they count from one.
					if(bug[j].name == Module.GetItemPos(saveData,i+1))
					{
						bug[j].Hide(true);
						SetGlowDisable(bug[j].name);
					}
				}
			}
		}
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		// The delayed check lets a game restored with every pair already matched finish without
		// any click.
		Invoke("CallHelpForMG",0.2f);
		StartCoroutine(CheckWinNow());
	}
	
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	/// <summary>
	/// Turns pointer-move events into NO_CHANGE, so moving the pointer over a bug leaves the button
	/// unchanged.
	/// </summary>
	public void CheckClick(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE)
		{
			ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
		}
	}
	
	public void CheckBug(IUIObject obj)
	{
		UIButton bugs = obj as UIButton;
		bool isCheck = false;
		
		// First pick: disabling its control keeps a second click on the same bug from reaching
		// this method while it is selected.
		if(activeBug == null)
		{
			activeBug = bugs;
			activeBug.controlIsEnabled = false;
			SetGlowVisible(activeBug.name, true);
			activeBug.SetDrawLayer(3);
			
			foreach(AnimationState state in activeBug.animation) {
				state.speed = 0;
			} 
			StartCoroutine("CheckTimer");
			isCheck = true;
		}
		else if(activeBug.name.Substring(0,1) == "F")
		{
			// The active bug is an "F" bug, so its partner is its name without the first letter,
			// e.g. "F3" pairs with "3".
			string bugsName = activeBug.name.Substring(1,  (activeBug.name.Length-1)); 
			if(bugsName == bugs.name && bugs.controlState != UIButton.CONTROL_STATE.DISABLED)
			{
				foreach(AnimationState state in bugs.animation) 
		        {
		            state.speed = 0;
		        }
				SetDisable(activeBug, bugs);
				isCheck = true;
			}
		}
		else if("F"+activeBug.name == obj.name && bugs.controlState != UIButton.CONTROL_STATE.DISABLED)
		{
			// The active bug is a plain N, so the clicked bug matches only if it is named "F" + N.
			foreach(AnimationState state in bugs.animation) 
	        {
	            state.speed = 0;
	        }
			SetDisable(activeBug, bugs);
			isCheck = true;
		}
		//if bugs diklik tapi bukan bugs pasangannya
		if(!isCheck && activeBug != null)
		{
			// Wrong second bug: the release timer is stopped and the first bug goes back to its
			// unselected animation, layer, glow and control state.
			StopAllCoroutines();
			foreach(AnimationState state in activeBug.animation) 
	        {
	            state.speed = 1;
	        }
			activeBug.SetDrawLayer(0);
			SetGlowVisible(activeBug.name, false);
			activeBug.controlIsEnabled = true;
			activeBug = null;
		}
	}
	
	/// <summary>
	/// Removes a matched pair. The first bug already has its control off from being selected, so
	/// only the second bug's control state is set to disabled, and both colliders are turned off so
	/// neither can be clicked again while it fades.
	/// </summary>
	private void SetDisable(UIButton firstBug, UIButton secondBug)
	{
		interfaceController.PlaySFX("MG_BugPair");
		
		Instantiate(Resources.Load("MiniGames/Bug/ParticleObj", typeof(PackedSprite)), new Vector3(firstBug.transform.localPosition.x, firstBug.transform.localPosition.y, 963f), Quaternion.identity);
		Instantiate(Resources.Load("MiniGames/Bug/ParticleObj", typeof(PackedSprite)), new Vector3(secondBug.transform.localPosition.x, secondBug.transform.localPosition.y, 963f), Quaternion.identity);
			
		// The state is saved right after each pair, so a reload keeps every match made so far.
		saveData = Module.AddItem(saveData, firstBug.name);
		saveData = Module.AddItem(saveData, secondBug.name);
		_GameSaveLoad.GameData().miniGameState.bug = saveData;
		_GameSaveLoad.Save();
		countToWin++;
		
		secondBug.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		firstBug.GetComponent<BoxCollider>().enabled = false;
		secondBug.GetComponent<BoxCollider>().enabled = false;
		
		FadeSprite.Do(secondBug, EZAnimation.ANIM_MODE.To, new Color(secondBug.color.r, secondBug.color.g,secondBug.color.b,0f), EZAnimation.linear, 0.5f, 0, null, null);
		SetGlowDisable(secondBug.name);
		
		FadeSprite.Do(firstBug, EZAnimation.ANIM_MODE.To, new Color(firstBug.color.r, firstBug.color.g,firstBug.color.b,0f), EZAnimation.linear, 0.5f, 0, null, null);
		SetGlowDisable(firstBug.name);
		StopCoroutine("CheckTimer");
		activeBug = null;
		CheckWin();
	}
	
	public void CheckSkip(IUIObject obj)
	{
		MinigameFinished();
	}
	
	private void CheckWin()
	{
		if(countToWin >= totalBugPair)
		{
			MinigameFinished();
		}
	}
	
	private void SetGlowVisible(string name, bool visible)
	{
		// Builds the glow name, e.g. "F3" gives "Fglow3" and "3" gives "glow3".
		string cutString = name.Substring(0,1);
		string glowName = string.Empty;
		if(cutString == "F")
			glowName = cutString + "glow" + name.Substring(1,(name.Length-1));
		else
			glowName = "glow"+name;
		
		for(int i = 0; i < bugGlow.Count; i++)
		{
			if(glowName == bugGlow[i].name)
			{
				// Shown glows go to layer 4 and hidden ones back to layer 1.
				if(visible)	bugGlow[i].SetDrawLayer(4);
				else		bugGlow[i].SetDrawLayer(1);
				break;
			}
		}
	}
	
	private void SetGlowDisable(string name)
	{
		string cutString = name.Substring(0,1);
		string glowName = string.Empty;
		if(cutString == "F")
			glowName = cutString + "glow" + name.Substring(1,(name.Length-1));
		else
			glowName = "glow"+name;
		
		for(int i = 0; i < bugGlow.Count; i++)
		{
			if(glowName == bugGlow[i].name)
			{
				bugGlow[i].Hide(true);
				break;
			}
		}
	}
	
	IEnumerator CheckWinNow()
	{
		yield return new WaitForSeconds(1f);
		CheckWin();
	}
	
	IEnumerator CheckTimer()
	{
		yield return new WaitForSeconds(waitForReleasedBug);
		// activeBug may already be null if a match cleared it before the timer ran out.
		if(activeBug != null)
		{
			foreach(AnimationState state in activeBug.animation) 
	        {
	            state.speed = 1;
	        }
			SetGlowVisible(activeBug.name, false);
			activeBug.SetDrawLayer(0);
			activeBug.controlIsEnabled = true;
			activeBug = null;
		}
	}
	
	/// <summary>
	/// The name argument is not used; the scene loaded is always
	/// GlobalDefines.Instance.PREVIOUS_SCENE.
	/// </summary>
	public override void LoadLevel(string name)
	{
		GlobalDefines.Instance.GAME_MODE = GameMode.onGame2;
		interfaceController.StopAllCoroutines();
		interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
        interfaceController.interfaceManager.Dismiss();
		loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
		Application.LoadLevel(loadName);
	}
}
