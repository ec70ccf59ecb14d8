/*
 * Runs the puzzle scene with a carpet popup and a doorknob popup, and keeps the scene's look in
 * step with saved item states and flags. PreviousScene replays saved progress onto the scene: the
 * carpet, door, boot and exit. The popup set-up and tear-down methods add and remove handlers
 * according to that same state. Clicks and drops lead to a chain of steps: opening the carpet,
 * using the crowbar on the stone trace, taking the key, putting it in the lock, turning it and
 * loading the next location. Each step saves at once. Input is locked during animations and
 * unlocked in their completion callbacks or coroutines.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Scene12 : SceneBase 
{
	/**
	 * Set a game mode
	**/
	public override void SetGameMode()
	{
		//Set game mode
		base.SetGameMode();
	}
	
	public override void PreviousScene()
	{
		// Sets the shared previous-scene marker to this scene before the saved state is replayed
		// onto the view.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 12";

		// Once the key has left Normal (obtained, placed or turned), the carpet popup is hidden so
		// it can't be opened again; break stops at the first popup with that name.
		if(_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState != ItemState.Normal)
		{
			for(int i = 0; i < popUp.Length ; i++)
			{
				if(popUp[i].name == "PopUp Carpet")
				{
					popUp[i].Hide(true);
					break;
				}
			}
		}
		
		// Used2 is set only when the placed key is clicked, so this restores the opened door:
		// doorknob popup hidden, open door shown and nextLocation[1] enabled; any other state
		// keeps that exit hidden.
		if(_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState == ItemState.Used2)
		{	
			for(int i = 0; i < popUp.Length ; i++)
			{
				if(popUp[i].name == "PopUp DoorKnob")
				{
					popUp[i].Hide(true);
					break;
				}
			}
			
			GameObject.Find("Door Open").GetComponent<UIButton>().Hide(false);
			
			nextLocation[1].Hide(false);
		}
		else
		{
			nextLocation[1].Hide(true);
		}
		
		// The carpet flag is saved when the carpet is clicked; which opened-carpet image shows
		// depends on whether the crowbar has reached Used1 in DropEvent.
		if(_GameSaveLoad.GameData().triggerCarpetScene12)
		{
			
			
			if(_GameSaveLoad.GameData().itemState.crowbar.itemState != ItemState.Used1)
			{
				GameObject.Find("Carpet Open1").GetComponent<UIButton>().Hide(false);
			}
			else
			{
				GameObject.Find("Carpet Open2").GetComponent<UIButton>().Hide(false);
			}
		}
		
		// The boot stays visible only while Normal; GetItem moves it to Obtained.
		if(_GameSaveLoad.GameData().itemState.boot.itemState == ItemState.Normal)
		{
			GameObject.Find("boot").GetComponent<UIButton>().Hide(false);
		}
		
	}
	
	/**
	 * Load all sounds
	**/
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	
	/**
	 * Set cusor when mouse enter/out object
	**/
	public override void SetCursorOrShowTextMode(string name)
	{
		// These are separate ifs rather than else-ifs, but the names are distinct, so at most one
		// branch sets the cursor.
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("mansion_outside");
		}
		
		// Key objects only change the cursor and show no text box.
		if(name == "mansion_doorknob" || name == "mansion_key")
		{
			
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
			
		}
		
		if(name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("mansion_hall");
		}
		
		if(name == "PopUp Carpet" || name == "PopUp DoorKnob")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	/**
	 * Check all any object drop on this scene
	**/
	public override void CheckDropItem(IUIObject obj)
	{
		//!! alway call this function first to make sure no error
		base.CheckDropItem(obj);
		
		//To know what object drop in to scene 
		if(obj.name == "mansion_doorknob")
		{
			// A null objToDrag means a plain click with no dragged item, so a drop onto the
			// doorknob does nothing here.
			if(interfaceController.objToDrag == null)
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				interfaceController.PlaySFX("S12_DoorKnob");
				
				UIButtonMelvato objAnimShake = obj as UIButtonMelvato;
				
				// Input stays locked until AnimDoorKnobFinished unlocks it after animation code 0
				// ends.
				UIManager.instance.LockInput();
				objAnimShake.SetAnimCompleteDelegate(AnimDoorKnobFinished);
				objAnimShake.playAnimCode(0);
				
				
			}
		}
		else if(obj.name == "Carpet")
		{
			
			// The collider is disabled first so the carpet can't be clicked again while it fades
			// out over 0.5s. The stone trace and opened carpet are then revealed. The flag is
			// saved so that PreviousScene and SetPopUpDelegate rebuild this state later.
			if(interfaceController.objToDrag == null)
			{
				HintSystem.RemoveThisHint("Scene 12,Carpet,PopUp Carpet");
				interfaceController.PlaySFX("S12_ClickCarpet");
				
				UIButton objButton = obj as UIButton;
				objButton.GetComponent<BoxCollider>().enabled = false;
				FadeSprite.Do(objButton, EZAnimation.ANIM_MODE.To,new Color(1f,1f,1f,0f),EZAnimation.linear,0.5f,0.0f,null,nullSprite);
				
				GameObject.Find("Stone Trace").GetComponent<UIButton>().Hide(false);
				
				
				for(int i = 0 ; i < popUpButton.Length ; i++)
				{
					if(popUpButton[i].name == "Carpet Open")
					{
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),Color.white,EZAnimation.linear,0.5f,0.0f,null,nullSprite);
						break;
					}
				}
					
				GameObject.Find("Carpet Open1").GetComponent<UIButton>().Hide(false);
				
				_GameSaveLoad.GameData().triggerCarpetScene12 = true;
				_GameSaveLoad.Save();
				
				// The grandparent of a popup button is the popup manager, the same name
				// SetPopUpDelegate compares against.
				RefreshPopUpBlink(obj.transform.parent.parent.name);
							
			}
		}
		else if(obj.name == "Stone Trace")
		{
			// A plain click only shows a comment; a drop with a dragged item goes to DropEvent,
			// which decides by the item's name.
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("stonetrace_without_crowbar");
			}
			else
			{
				DropEvent((UIButton)(obj));
			}
		}
		else if(obj.name == "DropKey")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("maindoor_without_key");
			}
			else
			{
				DropEvent((UIButton)(obj));
			}
		}
		else if(obj.name == "mansion_key")
		{
			if(interfaceController.objToDrag == null)
			{
				interfaceController.PlaySFX("S12_ClickMansionKey");

				HintSystem.RemoveThisHint("Scene 12,mansion_key,PopUp DoorKnob");
				
				// The cursor stays hidden and input locked through AnimKeyFinished,
				// WaitAWhileToOpenDoor and AnimDoorOpenFinished, which restores both.
				CustomCursor.HideCursor(true);
				UIManager.instance.LockInput();
				
				UIButtonMelvato objKey = obj as UIButtonMelvato;
				
				// Used2 is saved before the animation plays, so PreviousScene shows the open door
				// even if the scene is re-entered afterwards.
				_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState = ItemState.Used2;
				_GameSaveLoad.Save();

				objKey.SetAnimCompleteDelegate(AnimKeyFinished);
				objKey.gotoAndPlay(0);
				
				CancelInvokePopUpBlink();
			}
		}
		
		
	}
	
	/**
	 * Drag make drop happen
	**/
	public override void DropEvent(UIButton obj)
	{
		// obj is the drop target and obj.Data the dragged item's button; the item's lowercased
		// name picks the reaction, and any other item falls through to base.DropEvent.
		string name = string.Empty;
		UIButton get = null;
		
		name = obj.name;
		get = obj.Data as UIButton;

		if(name == obj.name)
		{
			if(get.name.ToLower() == "item_crowbar")
			{		
				// The crowbar is marked Used1 and consumed at once; WaitAnimCrowbar finishes the
				// reveal after 1.5s, and the return skips the base handling.
				HintSystem.RemoveThisHint("Scene 12,Stone Trace,PopUp Carpet");
				
				UIManager.instance.LockInput();
	
				GameObject.Find("Crowbar Anim").GetComponent<UIButton>().Hide(false);
				GameObject.Find("Crowbar Anim").GetComponent<Animation>().Play();			
				
				_GameSaveLoad.GameData().itemState.crowbar.itemState = ItemState.Used1;
				_GameSaveLoad.Save();

				interfaceController.UsedItem(get);
					
				StartCoroutine(WaitAnimCrowbar(obj));
				
				CustomCursor.HideCursor(true);
				CancelInvokePopUpBlink();
				return;
			}
			else if(get.name.ToLower() == "item_mansion_maindoor_key")
			{
				interfaceController.PlaySFX("S12_UseMansionKey");
				HintSystem.RemoveThisHint("Scene 12,DropKey,PopUp DoorKnob");
				// Shows the key sitting in the lock; mansion_key then becomes clickable and leads
				// to the Used2 branch in CheckDropItem.
				GameObject.Find("mansion_key").GetComponent<UIButton>().Hide(false);

				// Detaches DropKey's handlers so later hovers and drops there no longer reach this
				// scene; SetPopUpDelegate also skips wiring it once the state is Used1.
				GameObject.Find("DropKey").GetComponent<UIButton>().RemoveInputDelegate(CheckOverDropItem);
				GameObject.Find("DropKey").GetComponent<UIButton>().RemoveValueChangedDelegate(this.CheckDropItem);
				
				_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				
				interfaceController.UsedItem(get);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				return;
			}
		}
		
		base.DropEvent(obj);
		
	}
	

	/**
	 * Get item when click on it
	**/
	public override void GetItem(IUIObject obj)
	{
		// Clicks made while dragging an item are ignored.
		if(interfaceController.objToDrag != null)
			return ;
		
		base.GetItem(obj);
		UIButton itemclick = obj as UIButton;
		
		// whatUse is stored with the item as its target; for the key it is "DropKey", the name of
		// the drop target in the doorknob popup.
		string whatUse = string.Empty;
		if(obj.name == "boot")
		{
					
			HintSystem.RemoveThisHint("Scene 12,boot,");
				
			whatUse = "FishPond";
			_GameSaveLoad.GameData().itemState.boot.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.boot.useFor = whatUse;
			// The state change above reaches disk through the Save at the end of this method.
			RefreshBlink();
			
		}
		else if(obj.name == "mansion_maindoor_key")
		{
			interfaceController.UpdateJournal(7);
					
			HintSystem.RemoveThisHint("Scene 12,mansion_maindoor_key,PopUp Carpet");
			
			whatUse = "DropKey";
			_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.mansionMainDoorKey.useFor = whatUse;

			// Picking up the key finishes the carpet popup: the popup is hidden, matching
			// PreviousScene's rule for a non-Normal key, and it closes after 0.5s.
			GameObject.Find("Carpet Open").GetComponent<UIButton>().Hide(false);
			RefreshPopUpBlink(obj.transform.parent.parent.name);

			for(int i = 0; i < popUp.Length ; i++)
			{
				if(popUp[i].name == "PopUp Carpet")
				{
					popUp[i].Hide(true);
					break;
				}
			}

			StartCoroutine(WaitToClose());
		}
		// Both branches and any other item name end up here; for an unknown name whatUse stays
		// empty. The item is then hidden and all state changes above are saved.
		interfaceController.GetItem(itemclick,whatUse);
		
		itemclick.Hide(true);
		
		_GameSaveLoad.Save();
	}
	
	
	public override void SetDelegate()
	{	
		//To call the base
		base.SetDelegate();
	}
	
	public override void RemoveDelegate()
	{
		//Call the base
		base.RemoveDelegate();
	}
	
	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}
	/**
	 * Set the delegates to PopUp (after the Pop up is showed!!!)
	**/
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
		// The grandparent name of popUpButton[0] tells which popup is open, so the popup must
		// contain at least one button.
		if(popUpButton[0].transform.parent.parent.name == "PopUp Carpet Manager")
		{
			for(int i = 0 ; i < popUpButton.Length ; i++)
			{
				if(popUpButton[i].name == "Carpet")
				{
					// The carpet is wired for clicks only before it has been opened; afterwards it
					// stays hidden.
					if(!_GameSaveLoad.GameData().triggerCarpetScene12)
					{
						popUpButton[i].AddValueChangedDelegate(this.CheckDropItem);
					}
					else
					{
						popUpButton[i].Hide(true);
					}
				}
				else if(popUpButton[i].name == "Stone Trace")
				{
					// The stone trace is visible only after the carpet is open and before the
					// crowbar is used. Its handlers are attached whenever the crowbar is unused,
					// matching the unconditional removal in RemovePopUpDelegate.
					if(!_GameSaveLoad.GameData().triggerCarpetScene12 || _GameSaveLoad.GameData().itemState.crowbar.itemState == ItemState.Used1)
					{
						popUpButton[i].Hide(true);
					}
					
					if(_GameSaveLoad.GameData().itemState.crowbar.itemState != ItemState.Used1)
					{
						popUpButton[i].AddInputDelegate(this.CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(this.CheckDropItem);
					}
				}
				else if(popUpButton[i].name == "Carpet Open")
				{
					if(!_GameSaveLoad.GameData().triggerCarpetScene12)
					{
						popUpButton[i].Hide(true);
					}
				}
				else if(popUpButton[i].name == "Stone Discover")
				{
					// Stone Discover, the key and the paper appear only after the crowbar reaches
					// Used1. Crowbar Anim always starts hidden until DropEvent shows it.
					if(_GameSaveLoad.GameData().itemState.crowbar.itemState != ItemState.Used1)
					{
						popUpButton[i].Hide(true);
					}
				}
				else if(popUpButton[i].name == "mansion_maindoor_key")
				{
					if(_GameSaveLoad.GameData().itemState.crowbar.itemState != ItemState.Used1)
					{
						popUpButton[i].Hide(true);
					}
				}
				else if(popUpButton[i].name == "paper")
				{
					if(_GameSaveLoad.GameData().itemState.crowbar.itemState != ItemState.Used1)
					{
						popUpButton[i].Hide(true);
					}
				}
				else if(popUpButton[i].name == "Crowbar Anim")
				{
					popUpButton[i].Hide(true);
				}
			}
			
			
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp DoorKnob Manager")
		{
			for(int i = 0 ; i < popUpButton.Length ; i++)
			{
				if(popUpButton[i].name == "mansion_doorknob")
				{
					popUpButton[i].AddInputDelegate(this.ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(this.CheckDropItem);
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(192f,161f,0f);
				}
				else if(popUpButton[i].name == "DropKey")
				{
					// The lock target is shown and wired only while the key has not been placed
					// (Used1).
					if(_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState != ItemState.Used1)
					{
						popUpButton[i].Hide(false);
						
						popUpButton[i].AddInputDelegate(this.CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(this.CheckDropItem);
					}
				}
				else if(popUpButton[i].name == "mansion_key")
				{
					// The placed key is hidden unless Used1. Its handlers are always attached, and
					// always removed on close.
					if(_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState != ItemState.Used1)
					{
						popUpButton[i].Hide(true);
					}
					
					popUpButton[i].AddInputDelegate(this.ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(this.CheckDropItem);
				}
			}
			
			
		}
		
	}
		
	public override void PopUpPanelFinish(UIPanelBase panel , EZTransition transision)
	{
		base.PopUpPanelFinish(panel,transision);
		// Runs after the popup's transition ends. The task flag makes objective marking and hint
		// removal happen only the first time the doorknob popup is shown.
		if(popUpButton[0].transform.parent.parent.name == "PopUp DoorKnob Manager")
		{
			if(!_GameSaveLoad.GameData().isTask7Finished)
			{
				_GameSaveLoad.GameData().isTask7Finished = true;
				_GameSaveLoad.Save();

				HintSystem.RemoveThisHint("Scene 12,PopUp DoorKnob,");
				//Mark Objective
				interfaceController.MarkObjectiveFinished("Task7","Task8");
				RefreshPopUpBlink(panel.transform.parent.name);
			}

			// RemovePopUpDelegate disables DropKey's collider on every close, so it is re-enabled
			// here at 100×100 while the key is still unplaced.
			if(_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState != ItemState.Used1)
			{
				for(int i = 0 ; i < popUpButton.Length ; i++)
				{
					if(popUpButton[i].name == "DropKey")
					{
						popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(100f,100f,0f);
						break;
					}
				}
			}
		}
	}
	/**
	 * Remove the delegates of PopUp Dialog (before the Pop up close!!!)
	**/
	public override void RemovePopUpDelegate()
	{
		
		base.RemovePopUpDelegate();
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp DoorKnob Manager")
		{
			for(int i = 0 ; i < popUpButton.Length ; i++)
			{
				if(popUpButton[i].name == "mansion_doorknob")
				{
					popUpButton[i].RemoveInputDelegate(this.ChangeCursor);
					popUpButton[i].RemoveValueChangedDelegate(this.CheckDropItem);
				}
				else if(popUpButton[i].name == "DropKey")
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					
					// Removal mirrors the condition used when adding. Once the key is placed,
					// DropEvent has already detached these handlers.
					if(_GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState != ItemState.Used1)
					{
						popUpButton[i].RemoveInputDelegate(this.CheckOverDropItem);
						popUpButton[i].RemoveValueChangedDelegate(this.CheckDropItem);
					}
				}
				else if(popUpButton[i].name == "mansion_key")
				{
					popUpButton[i].RemoveInputDelegate(this.ChangeCursor);
					popUpButton[i].RemoveValueChangedDelegate(this.CheckDropItem);
				}
			}
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp Carpet Manager")
		{
			for(int i = 0 ; i < popUpButton.Length ; i++)
			{
				// Carpet Open never gets handlers, so it is skipped.
				if(popUpButton[i].name != "Carpet Open")
				{
					if(popUpButton[i].name == "Carpet")
					{
						// Mirrors SetPopUpDelegate, which adds the carpet's handler only while the
						// carpet flag is false.
						if(!_GameSaveLoad.GameData().triggerCarpetScene12)
						{
							popUpButton[i].RemoveValueChangedDelegate(this.CheckDropItem);
						}
					}
					else if(popUpButton[i].name == "Stone Trace")
					{
						popUpButton[i].RemoveInputDelegate(this.CheckOverDropItem);
						popUpButton[i].RemoveValueChangedDelegate(this.CheckDropItem);
					}
				}
			}
		}
	}
	
	//Click close button to close this dialog
	public override void ClosePopUp()
	{
		base.ClosePopUp();
	}
	//Click anywhere to close this dialog
	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
	}
	
	
	public override void LoadLevel(string name)
	{
		// Bottom Location goes to Scene 10 and Up Location to Scene 13; any other name loads
		// nothing.
		if(name == "Bottom Location")
		{
			loadName = "Scene 10";
			Application.LoadLevel(loadName);
		}
		
		if(name == "Up Location")
		{
			loadName = "Scene 13";
			Application.LoadLevel(loadName);
		}
	}
	
	
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	private void AnimDoorKnobFinished(SpriteBase anim)
	{
		UIManager.instance.UnlockInput();

		
		// The first finished animation shows the first comment and saves the flag; every later
		// click shows the second comment.
		if(!_GameSaveLoad.GameData().triggerDoorKnobScene12)
		{
			showStaticComment.ShowStaticComment("doorknob_without_key1");
			_GameSaveLoad.GameData().triggerDoorKnobScene12 = true;
			_GameSaveLoad.Save();
		}
		else
		{
			showStaticComment.ShowStaticComment("doorknob_without_key2");
		}
	}
	
	private void AnimKeyFinished(SpriteBase anim)
	{
		// Hands off to a coroutine so the popup can close and timed waits can run before the door
		// opens.
		StartCoroutine(WaitAWhileToOpenDoor());
	}
	
	private void AnimDoorOpenFinished(SpriteBase anim)
	{
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.UnlockInput();
		
		// nextLocation[1] is the exit that PreviousScene enables once the door is open.
		LoadLevel(nextLocation[1],true);
	}
	
	IEnumerator WaitToClose()
	{
		yield return new WaitForSeconds(0.5f);
		ClosePopUp();
	}
	
	/// <summary>
	/// Timeline after the key animation: wait 1s, close the popup, wait 1s, then play the door
	/// sound and animation. Input stays locked throughout.
	/// </summary>
	IEnumerator WaitAWhileToOpenDoor()
	{
		yield return new WaitForSeconds(1f);
		ClosePopUp();
		yield return new WaitForSeconds(1f);
		
		interfaceController.PlaySFX("S12_DoorOpen");
		UIButtonMelvato objMelvato = GameObject.Find("Door Anim").GetComponent<UIButtonMelvato>();
		
		objMelvato.Hide(false);
		objMelvato.SetAnimCompleteDelegate(AnimDoorOpenFinished);
		objMelvato.gotoAndPlay(0);
	}
	
	IEnumerator WaitAnimCrowbar(UIButton obj)
	{
		// Waits for the crowbar animation before swapping the stone trace for the discovered
		// objects.
		yield return new WaitForSeconds(1.5f);
		
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		UIButton objButton = GameObject.Find("Stone Trace").GetComponent<UIButton>();
		objButton.GetComponent<BoxCollider>().enabled = false;
		FadeSprite.Do(objButton, EZAnimation.ANIM_MODE.To,new Color(1f,1f,1f,0f),EZAnimation.linear,0.5f,0.0f,null,nullSprite);
		
		GameObject.Find("Crowbar Anim").GetComponent<UIButton>().Hide(true);
		GameObject.Find("Stone Discover").GetComponent<UIButton>().Hide(false);
		GameObject.Find("mansion_maindoor_key").GetComponent<UIButton>().Hide(false);
		GameObject.Find("paper").GetComponent<UIButton>().Hide(false);
		
		// Each object fades in over 0.5s; ReleaseInput is passed only to the Stone Discover fade,
		// and the other two use nullSprite.
		FadeSprite.Do(GameObject.Find("Stone Discover").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),Color.white,EZAnimation.linear,0.5f,0.0f,null,ReleaseInput);
		FadeSprite.Do(GameObject.Find("mansion_maindoor_key").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),Color.white,EZAnimation.linear,0.5f,0.0f,null,nullSprite);
		FadeSprite.Do(GameObject.Find("paper").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),Color.white,EZAnimation.linear,0.5f,0.0f,null,nullSprite);
		// Swaps to the second opened-carpet image, the same choice PreviousScene makes once the
		// crowbar is Used1.
		GameObject.Find("Carpet Open1").GetComponent<UIButton>().Hide(true);
		GameObject.Find("Carpet Open2").GetComponent<UIButton>().Hide(false);
		
		RefreshPopUpBlink(obj.transform.parent.parent.name);
	}
}
