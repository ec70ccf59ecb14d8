/*
 * Runs one location of the game: it restores the scene from saved flags on entry, picks cursors
 * and exit labels, and handles two pop-ups, a door knob and a window. Dropping the paperclip item
 * on DoorFarmhouse goes through CheckDropItem to DropEvent. DropEvent saves the new item states,
 * locks input and starts a fade chain: FadePaperClip1Finished to FadePaperClip4Finished, then
 * WaitAWhileToOpenDoor, FadeDoorCompleted and finally WaitASecond, which opens the left exit and
 * unlocks input. Several save-data flags are read and written across these methods. The sprite
 * fields are set only in PreviousScene, so it must run before DropEvent starts the chain.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
//NOTE: SCENE 30
public class Scene30 : SceneBase
{
	#region FIELD
		#region PROTECTED
		/// <summary>
		/// These sprites are found by name in PreviousScene and driven by the paperclip and door
		/// animation chain; they stay null until PreviousScene runs.
		/// </summary>
		protected UIButton bgDoor;
		protected UIButton bgDoorOpen;
		protected UIButton paperClip1;
		protected UIButton paperClip2;
		protected UIButton paperClip3;
		protected UIButton paperClip4;
		protected UIButton doorOpen;
		#endregion
	#endregion
		
	#region CONSTRUCTOR
	public Scene30()
	{
		
	}
	#endregion

	#region FUNCTION
		#region VIRTUAL FUNCTION
		public override void SetGameMode ()
		{
			base.SetGameMode ();
		}
		
		public override void PreviousScene ()
		{
			GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 30";
			
			bgDoor = GameObject.Find("BackgroundDoor").GetComponent<UIButton>();
			bgDoorOpen = GameObject.Find("BackgroundDoorOpen").GetComponent<UIButton>();
			paperClip1 = GameObject.Find("paperclip1").GetComponent<UIButton>();
			paperClip2 = GameObject.Find("paperclip2").GetComponent<UIButton>();
			paperClip3 = GameObject.Find("paperclip3").GetComponent<UIButton>();
			paperClip4 = GameObject.Find("paperclip4").GetComponent<UIButton>();
			doorOpen = GameObject.Find("DoorOpen").GetComponent<UIButton>();
			
			// The left exit starts hidden. It is shown again only when the paperclip state is
			// Used1, which DropEvent writes once the door has been picked.
			for (int i = 0; i < nextLocation.Length; i++)
			{
				if(nextLocation[i].name == "Left Location")
				{
					nextLocation[i].Hide(true);
					break;
				}
			}
			// Used1 means the door was already opened on an earlier visit. This block rebuilds
			// that state: the open door sprite, the left exit with the same 122 by 530 collider
			// that WaitASecond sets, and a hidden door-knob pop-up so the lockpick cannot be
			// replayed.
			if (_GameSaveLoad.GameData().itemState.paperclip.itemState == ItemState.Used1)
			{
				doorOpen.Hide(false);
				for (int i = 0; i < nextLocation.Length; i++)
				{
					if(nextLocation[i].name == "Left Location")
					{
						nextLocation[i].Hide(false);
						nextLocation[i].GetComponent<BoxCollider>().enabled = true;					
						nextLocation[i].GetComponent<BoxCollider>().size = new Vector3(122, 530, 0);			
						break;
					}
				}
				for (int i = 0; i < popUp.Length; i++)
				{
					if(popUp[i].name == "PopUp DoorKnob Farmhouse")
					{
						popUp[i].Hide(true);
						break;
					}
				}
			}
			
			// triggerWindowScene30 is set in DropEvent. After that the window pop-up stays hidden
			// on every later entry.
			if (_GameSaveLoad.GameData().triggerWindowScene30)
			{
				for (int i = 0; i < popUp.Length; i++)
				{
					if(popUp[i].name == "PopUp Window")
					{
						popUp[i].Hide(true);
						break;
					}
				}
			}
		}
		
		public override IEnumerator LoadAllSound ()
		{
			return base.LoadAllSound();
		}
		
		public override void SetCursorOrShowTextMode (string name)
		{
			// The hovered object's name picks the cursor shape, and each of the three exits also
			// shows its location text. A name not listed here leaves CURSOR_STATUS as it was.
			if(name == "Bottom Location")
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
				showText.ShowTextBox("farmhouse_outside");
			}
			else if(name == "Left Location")
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
				showText.ShowTextBox("farmhouse_living_room");
			}
			else if(name == "Up Location")
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
				showText.ShowTextBox("intersection_anniehouse_church");				
			}
			else if(name == "paper")
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
			}
			else if(name == "PopUp Window")
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;				
			}
			else if(name == "PopUp DoorKnob Farmhouse")
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			}
			else if(name == "Prevent PopUp Click")
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;					
			}
		}
		
		public override void CheckDropItem (IUIObject obj)
		{
			// The base handler runs first. After that, objToDrag tells an empty-handed click
			// (null) from an item drop. Only DoorFarmhouse passes a dropped item on to DropEvent.
			base.CheckDropItem(obj);
			if(obj.name == "DoorFarmhouse")
			{
				if(interfaceController.objToDrag == null)
				{
					showComment.ShowComment("doorfarmhouse_without_paperclip");
				}
				else
				{
					DropEvent(obj as UIButton);
				}
			}
			else if(obj.name == "Up Location")
			{
				// SetDelegate attaches this handler to Up Location only while the tomato soup is
				// not Used1. The blocking comment can therefore appear only before that.
				if(interfaceController.objToDrag == null)
				{
					showStaticComment.ShowStaticComment("prevent_to_anniehouse");
				}
			}
			else if(obj.name == "TambalWindow")
			{
				if(interfaceController.objToDrag == null)
				{
					showStaticComment.ShowStaticComment("FarmHouse_Window_Someone_Need_Help");
					RefreshPopUpBlink(obj.transform.parent.parent.name);
				}
			}
			else if(obj.name == "paper")
			{
				if(interfaceController.objToDrag == null)
				{
					// The taken flag is saved before the fade starts, so SetPopUpDelegate hides
					// the paper the next time the window opens.
					_GameSaveLoad.GameData().alreadyGotPaperScene30 = true;
					_GameSaveLoad.Save();
					//UpdateJournal
					interfaceController.UpdateJournal(15);

					UIButton paper = obj as UIButton;
					
					// Over 0.5 s the paper fades from alpha 1 to 0 while it scales from 1 to 1.2.
					// Its delegates are then removed from the first button named "paper", so
					// further clicks during or after the fade do nothing.
					FadeSprite.Do(paper, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0, null, nullSprite);														
					AnimateScale.Do(paper.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f, 1f, 1f), new Vector3(1.2f, 1.2f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
					for (int i = 0; i < popUpButton.Length; i++)
					{
						if(popUpButton[i].name == "paper")
						{
							popUpButton[i].RemoveInputDelegate(ChangeCursor);
							popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
							break;
						}
					}
				}
			}
		}
		
		public override void DropEvent (UIButton obj)
		{
			string whichItem = string.Empty;
			UIButton item = null;
			
			whichItem = obj.name;
			// Data carries the dragged inventory button. whichItem was just copied from obj.name,
			// so the branch depends only on the item's name compared in lower case, e.g.
			// "Item_PaperClip" matches.
			item = obj.Data as UIButton;
	
					if(whichItem == obj.name && item.name.ToLower() == "item_paperclip")
					{
						//UpdateJournal
						interfaceController.UpdateJournal(15);
						//Remove hint
						if(_GameSaveLoad.GameData().firstTimeSeeWindowScene30)
						{
							_GameSaveLoad.GameData().firstTimeSeeWindowScene30 = false;
							_GameSaveLoad.Save();
							HintSystem.RemoveThisHint("Scene 30,BackgroundWindow,PopUp Window");
						}
						
						// Guarded by the flag, so the window pop-up is hidden and blinking
						// refreshed only once; later entries hide it in PreviousScene.
						if(!_GameSaveLoad.GameData().triggerWindowScene30)
						{
							_GameSaveLoad.GameData().triggerWindowScene30 = true;
							_GameSaveLoad.Save();
							GameObject.Find("PopUp Window").GetComponent<UIButton>().Hide(true);
							RefreshBlink();
						}						
						
						GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
						
						HintSystem.RemoveThisHint("Scene 30,DoorFarmhouse,PopUp DoorKnob Farmhouse");
						
						// Input stays locked for the whole animation chain and is unlocked only in
						// WaitASecond.
						UIManager.instance.LockInput();
						
						//add bended paperclip to inventory
						_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_paperclipbended");
						
						// The paperclip is marked Used1 and saved before the animation plays. Any
						// later PreviousScene call therefore restores the open door, even if the
						// sequence did not finish.
						_GameSaveLoad.GameData().itemState.paperclip.itemState = ItemState.Used1;
						_GameSaveLoad.GameData().itemState.paperclipbended.itemState = ItemState.Obtained;
						_GameSaveLoad.GameData().itemState.paperclipbended.useFor = "Minigame Gembok";
						_GameSaveLoad.Save();
						
						//prevent accept mouse click
						GameObject.Find("DoorFarmhouse").GetComponent<BoxCollider>().enabled = false;
						
						interfaceController.UsedItem(item);
						CustomCursor.HideCursor(true);
						paperClip1.Hide(false);
						// Starts the chain. Each callback fades in the next clip and fades out the
						// previous one. The fade-in durations are 0.5, 1, 0.5 and 1 s for clips 1
						// to 4, followed by a 1 s wait, a 1 s door fade and another 1 s wait.
						FadeSprite.Do(paperClip1, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1,1,1,1), EZAnimation.linear, 0.5f, 0, null, FadePaperClip1Finished);					
						RefreshPopUpBlink(obj.transform.parent.parent.name);
					}
					else
					{
						base.DropEvent(obj);
					}
		}

		public override void GetItem (IUIObject obj)
		{
			// Clicks are ignored while an item is being dragged, so pickup and drop handling do
			// not overlap.
			if(interfaceController.objToDrag != null)
			{
				return;
			}
			base.GetItem(obj);
			
			UIButton pressedUIButton = obj as UIButton;
			
			string itemName = string.Empty;
			if(obj.name == string.Empty)
			{
				
			}
			
			// The pressed button is handed to the interface controller, then hidden in the scene
			// and the game is saved.
			interfaceController.GetItem(pressedUIButton, itemName);
			
			pressedUIButton.Hide(true);
			
			_GameSaveLoad.Save();
		}
		
		public override void SetDelegate ()
		{
			base.SetDelegate ();
			
			// Until the soup is used, Up Location runs CheckDropItem. An empty-handed click there
			// gives the blocking comment instead of leaving.
			if(_GameSaveLoad.GameData().itemState.tomatoSoup.itemState != ItemState.Used1)
			{
				for (int i = 0; i < nextLocation.Length; i++)
				{
					if(nextLocation[i].name == "Up Location")
					{
						nextLocation[i].SetValueChangedDelegate(CheckDropItem);
						break;
					}
				}	
			}
			
			// Once the paperclip has reached Used1 or Used2, the paper counts as taken whether or
			// not it was clicked, so the window pop-up will hide it.
			if(_GameSaveLoad.GameData().itemState.paperclip.itemState == ItemState.Used1 ||
				_GameSaveLoad.GameData().itemState.paperclip.itemState == ItemState.Used2)
			{
				if(!_GameSaveLoad.GameData().alreadyGotPaperScene30)
				{
					_GameSaveLoad.GameData().alreadyGotPaperScene30 = true;
					_GameSaveLoad.Save();					
				}
			}			
		}
		
		public override void RemoveDelegate ()
		{
			base.RemoveDelegate ();
	
		}
		
		public override void ShowPopUp (IUIObject obj)
		{
			base.ShowPopUp (obj);
		}
		
		public override void SetPopUpDelegate ()
		{
			base.SetPopUpDelegate ();
			
			// The grandparent name of the first pop-up button tells which pop-up is open.
			// PopUpPanelFinish and RemovePopUpDelegate use the same test, and it reads
			// popUpButton[0], so the array must not be empty.
			if (popUpButton[0].transform.parent.parent.name == "PopUp DoorKnob Farmhouse Manager")
			{
				for (int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "DoorFarmhouse")
					{
						popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						// The door gets a 100 by 200 collider so drops land on it. The open-door
						// and paperclip sprites are hidden each time the pop-up opens, so the
						// chain starts from a blank door.
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(100, 200, 0);
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}
					else if (popUpButton[i].name == "BackgroundDoorOpen")
					{
						popUpButton[i].Hide(true);
					}
					else if (popUpButton[i].name == "paperclip1")
					{
						popUpButton[i].Hide(true);
					}
					else if (popUpButton[i].name == "paperclip2")
					{
						popUpButton[i].Hide(true);
					}
					else if (popUpButton[i].name == "paperclip3")
					{
						popUpButton[i].Hide(true);
					}
					else if (popUpButton[i].name == "paperclip4")
					{
						popUpButton[i].Hide(true);
					}					
				}
			}
			else
			{
				// Annie is shown only while the first-view flag is set. PopUpPanelFinish then
				// fades her out over 2 s and clears the flag.
				if(_GameSaveLoad.GameData().firstTimeSeeWindowScene30)
				{
					GameObject.Find("AnnieWindow").GetComponent<PackedSprite>().Hide(false);
				}
				GameObject.Find("CarpetWindow").GetComponent<PackedSprite>().Hide(false);

				for (int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "TambalWindow")
					{
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}
					else if (popUpButton[i].name == "paper")
					{
						// The paper gets its handlers only if it has not been taken; otherwise it
						// is hidden. RemovePopUpDelegate checks the same flag before removing
						// them.
						if(!_GameSaveLoad.GameData().alreadyGotPaperScene30)
						{
							popUpButton[i].AddInputDelegate(ChangeCursor);
							popUpButton[i].AddValueChangedDelegate(CheckDropItem);
						}
						else
						{
							popUpButton[i].Hide(true);
						}
					}
				}
			}
		}
		
		public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision)
		{
			base.PopUpPanelFinish (panel, transision);
			
			if (popUpButton[0].transform.parent.parent.name == "PopUp DoorKnob Farmhouse Manager")
			{
				// Closing the first-visit flag here means it changes only after the door-knob
				// pop-up has finished opening.
				if(_GameSaveLoad.GameData().firstTimeScene30)
				{
					_GameSaveLoad.GameData().firstTimeScene30 = false;
					_GameSaveLoad.Save();
				}
			}
			else
			{
				if(_GameSaveLoad.GameData().firstTimeSeeWindowScene30)
				{
					showStaticComment.ShowStaticComment("Annie_Appear_Window");
					interfaceController.PlaySFX("S30_AnnieAppear");
					FadeSprite.Do(GameObject.Find("AnnieWindow").GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 2f, 0f, null, nullSprite);
		
					_GameSaveLoad.GameData().firstTimeSeeWindowScene30 = false;
					_GameSaveLoad.Save();
					HintSystem.RemoveThisHint("Scene 30,BackgroundWindow,PopUp Window");
				}
				// The coroutine is started by its string name so that
				// StopCoroutine("TriggerAnimCarpet") in RemovePopUpDelegate can stop it.
				StartCoroutine("TriggerAnimCarpet");			
			}			
		}
		
		public override void RemovePopUpDelegate ()
		{
			base.RemovePopUpDelegate ();
			
			if (popUpButton[0].transform.parent.parent.name == "PopUp DoorKnob Farmhouse Manager")
			{
				for (int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "DoorFarmhouse")
					{
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
						popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
						popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
					}
				}
			}
			else
			{
				for (int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "TambalWindow")
					{
						popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
					}
					else if (popUpButton[i].name == "paper")
					{
						if(!_GameSaveLoad.GameData().alreadyGotPaperScene30)
						{
							popUpButton[i].RemoveInputDelegate(ChangeCursor);
							popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
						}
					}
				}
				// Hiding the carpet sprite also ends the loop in TriggerAnimCarpet, which restarts
				// itself only while the sprite is visible.
				GameObject.Find("AnnieWindow").GetComponent<PackedSprite>().Hide(true);
				GameObject.Find("CarpetWindow").GetComponent<PackedSprite>().Hide(true);
				StopCoroutine("TriggerAnimCarpet");
			}
		}
		
		public override void ClosePopUp ()
		{
			base.ClosePopUp ();
		}
		
		public override void ClickEvent (IUIObject obj)
		{
			base.ClickEvent (obj);
		}
		
		public override void LoadLevel (string name)
		{			
			// The checks are separate ifs that map each exit to a scene. A name that matches none
			// of them loads nothing.
			if (name == "Bottom Location")
			{
				loadName = "Scene 27";
				Application.LoadLevel(loadName);
			}
			if (name == "Left Location")
			{
				loadName = "Scene 31";
				Application.LoadLevel(loadName);
			}
			if (name == "Up Location")
			{
				loadName = "Scene 34";
				Application.LoadLevel(loadName);
			}
		}

		public override void PreventToNextLocation (IUIObject obj)
		{
			base.PreventToNextLocation (obj);
		}
		
		#endregion
	#region FUNCTION
	private void FadePaperClip1Finished(EZAnimation anim)
	{
		// Each finished callback nullifies the sprite of the animation that just ended before
		// starting the next pair of fades.
		anim.nullifySprite();
		paperClip2.Hide(false);
		FadeSprite.Do(paperClip2, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1,1,1,1), EZAnimation.linear, 1f, 0, null, FadePaperClip2Finished);
		FadeSprite.Do(paperClip1, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), new Color(1,1,1,0), EZAnimation.linear, 1f, 0, null, nullSprite);		
	}
	private void FadePaperClip2Finished(EZAnimation anim)
	{
		anim.nullifySprite();
		paperClip3.Hide(false);
		FadeSprite.Do(paperClip3, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1,1,1,1), EZAnimation.linear, 0.5f, 0, null, FadePaperClip3Finished);
		FadeSprite.Do(paperClip2, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0, null, nullSprite);		
	}
	private void FadePaperClip3Finished(EZAnimation anim)
	{
		anim.nullifySprite();
		// The lockpick sound plays when the third clip appears, halfway through the chain.
		interfaceController.PlaySFX("S30_UseLockpick");
		paperClip4.Hide(false);
		FadeSprite.Do(paperClip4, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1,1,1,1), EZAnimation.linear, 1f, 0, null, FadePaperClip4Finished);
		FadeSprite.Do(paperClip3, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), new Color(1,1,1,0), EZAnimation.linear, 1f, 0, null, nullSprite);
	}
	private void FadePaperClip4Finished(EZAnimation anim)
	{
		anim.nullifySprite();
		StartCoroutine(WaitAWhileToOpenDoor());
	}
	private void FadeDoorCompleted(EZAnimation anim)
	{
		// A temporary copy of the bended paperclip prefab is loaded from Resources, registered
		// with the interface controller under "Minigame Gembok", and then destroyed. The saved
		// item state is written again here as well.
		UIButton paperclipbended = GameObject.Instantiate(Resources.Load("Inventory Item/item_paperclipbended", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton;
		paperclipbended.name = "paperclipbended";
		interfaceController.GetItem(paperclipbended, "Minigame Gembok");
		_GameSaveLoad.GameData().itemState.paperclipbended.itemState = ItemState.Obtained;					
		_GameSaveLoad.GameData().itemState.paperclipbended.useFor = "Minigame Gembok";
		_GameSaveLoad.Save();
		anim.nullifySprite();
		Destroy(paperclipbended.gameObject);
		StartCoroutine(WaitASecond());		
	}
	IEnumerator TriggerAnimCarpet()
	{
		// The integer overload of Random.Range excludes the maximum, so the wait is a whole 5 to 9
		// seconds before each carpet animation.
		yield return new WaitForSeconds(UnityEngine.Random.Range(5, 10));
		interfaceController.PlaySFX("S30_CarpetAnim");
		GameObject.Find("CarpetWindow").GetComponent<PackedSprite>().PlayAnim(0);
		if(GameObject.Find("CarpetWindow").GetComponent<PackedSprite>().IsHidden() == false)
		{
			StartCoroutine("TriggerAnimCarpet");
		}
	}
	
	IEnumerator WaitAWhileToOpenDoor()
	{
		// After a 1 s pause, the open-door background and door fade in over 1 s while the last
		// paperclip fades out; FadeDoorCompleted follows.
		yield return new WaitForSeconds(1f);
		bgDoorOpen.Hide(false);
		interfaceController.PlaySFX("S30_DoorOpen");
		FadeSprite.Do(bgDoorOpen, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1,1,1,1), EZAnimation.linear, 1f, 0, null, FadeDoorCompleted);
		doorOpen.Hide(false);
		FadeSprite.Do(doorOpen, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), new Color(1,1,1,1), EZAnimation.linear, 1f, 0, null, nullSprite);
		FadeSprite.Do(paperClip4, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), new Color(1,1,1,0), EZAnimation.linear, 1f, 0, null, nullSprite);
	}
	IEnumerator WaitASecond()
	{
		yield return new WaitForSeconds(1);
		// Closing step: the left exit opens with the same collider as in PreviousScene, the
		// door-knob pop-up is hidden, input and cursor are restored, and the pop-up closes.
		for (int i = 0; i < nextLocation.Length; i++)
		{
			if(nextLocation[i].name == "Left Location")
			{
				nextLocation[i].Hide(false);
				nextLocation[i].GetComponent<BoxCollider>().enabled = true;					
				nextLocation[i].GetComponent<BoxCollider>().size = new Vector3(122, 530, 0);			
				break;
			}
		}
		for (int i = 0; i < popUp.Length; i++)
		{
			if(popUp[i].name == "PopUp DoorKnob Farmhouse")
			{
				popUp[i].Hide(true);
				break;
			}
		}
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		ClosePopUp();
	}
	#endregion
#endregion
}
