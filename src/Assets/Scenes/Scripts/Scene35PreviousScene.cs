/*
 * Runs the scene where the way up is blocked by a bush until the player uses the garden shears
 * inside the bush pop-up. PreviousScene restores the saved state on entry: the "door_open" button,
 * and whether "Up Location" is usable. The pop-up wires its drop target only while the shears are
 * Obtained. DropEvent marks them Used1 and starts WaitBushes, which plays the cutting sequence and
 * then opens the path. A first visit also runs a one-second input lock that moves the objective
 * from Task28 to Task29 once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GameDataEditor;

public class Scene35 : SceneBase
{
	protected UIButton bgDoorOpen;

	public override void SetGameMode()
	{
		base.SetGameMode ();
	}
	
	public override void PreviousScene()
	{
		// Records this scene before anything else so the next scene can tell where the player came
		// from.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 35";
		bgDoorOpen = GameObject.Find ("Scene 35/Background Manager/Panel Background/door_open").GetComponent<UIButton>();

		// The flag is written by Scene36.ShowDoorOpen, so the door seen from here matches the one
		// opened there.
		if(_GameSaveLoad.GameData().openDoorScene36 == true)
		{
			bgDoorOpen.Hide (false);
		}

		// The path up starts blocked on every entry and is re-enabled below only when the shears
		// are already Used1, the same end state that WaitBushes leaves behind.
		for (int i=0; i<nextLocation.Length; i++) {
			if (nextLocation [i].name == "Up Location") {
				nextLocation [i].GetComponent<BoxCollider> ().enabled = false; 
				break;
			}
		}

		if(_GameSaveLoad.GameData().itemState.gardenShearWithGloves2.itemState == ItemState.Used1)
		{ 
			for (int i=0; i<popUp.Length; i++) {
				if (popUp [i].name == "PopUp Bush") {
					popUp [i].Hide (true);
					break;
				}
			}
			for (int i=0; i<nextLocation.Length; i++) {
				if (nextLocation [i].name == "Up Location") {
					nextLocation [i].GetComponent<BoxCollider> ().enabled = true; 
					break;
				}
			}	
		}

	}

	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound ();
	}

	public override void SetCursorOrShowTextMode(string name)
	{
		// These are separate ifs, not else-ifs, but the names are distinct so at most one branch
		// applies.
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox ("intersection_anniehouse_church");
		}
		if(name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox ("annie_door");
		}
		if(name == "PopUp Bush")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}

	public override void CheckDropItem (IUIObject obj)
	{
		base.CheckDropItem (obj);
		// Releasing a dragged item runs DropEvent, while an empty-handed tap on the house target
		// only shows a hint comment.
		if (interfaceController.objToDrag != null) 
		{
			
			DropEvent((UIButton)obj);
			
		} else if(interfaceController.objToDrag == null && obj.name.ToLower() == "annie_outside_house") 
		{
			showComment.ShowComment ("need_gardenshear");
			return;
		}
	}

	public override void DropEvent(UIButton obj)
	{
		string name = string.Empty;
		UIButton thisButton = null;
		name = obj.name;
		// The dropped inventory item arrives through obj.Data, and obj is the target button it was
		// dropped on.
		thisButton = obj.Data as UIButton;

		if(name == obj.name)
		{
			if (thisButton.name.ToLower () == "item_garden_shear_result2") {
				
				// The Obtained check stops a second drop from replaying the animation after the
				// state has become Used1.
				if (_GameSaveLoad.GameData ().itemState.gardenShearWithGloves2.itemState == ItemState.Obtained) {
					HintSystem.RemoveThisHint ("Scene 35,annie_outside_house,PopUp Bush");
					_GameSaveLoad.GameData ().itemState.gardenShearWithGloves2.itemState = ItemState.Used1;
					interfaceController.UsedItem (thisButton, _GameSaveLoad.GameData().itemState.gardenShearWithGloves2.useFor);
					// Input stays locked and the cursor hidden until the end of WaitBushes, which
					// undoes both.
					UIManager.instance.LockInput ();
					CustomCursor.HideCursor (true);

					for (int i=0; i<popUpButton.Length; i++) {
						if (popUpButton [i].name == "anim_gardenshears") {
							popUpButton [i].Hide (false);
							popUpButton [i].PlayAnim (0);
							break;
						}
					}


					StartCoroutine (WaitBushes ());		

					// Passes the name of the target's grandparent to RefreshPopUpBlink.
					RefreshPopUpBlink (obj.transform.parent.parent.name);
				}
			}

			// Saves after any drop here, whether or not the dropped item was the shears.
			_GameSaveLoad.Save ();
			
		}
		else
		{
			base.DropEvent(obj);
		}
	}
	
	
	public override void GetItem(IUIObject obj)
	{
		base.GetItem (obj);
	}

	public override void SetDelegate()
	{	
		base.SetDelegate ();
		// isTask29Triggered is false only on the first visit, so the lock and the objective change
		// happen once.
		if(_GameSaveLoad.GameData().isTask29Triggered == false)
		{
			UIManager.instance.LockInput ();
			StartCoroutine (WaitForOneSecond ());			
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
	
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate ();
		
		for (int i=0; i<popUpButton.Length; i++) {
			if (popUpButton [i].name == "annie_outside_house") 
			{
			
				if(_GameSaveLoad.GameData().itemState.gardenShearWithGloves2.itemState == ItemState.Obtained)
				{
					// The drop target is enlarged and wired only while the shears are Obtained, so
					// before the player has them or after use the house cannot take a drop.
					popUpButton [i].GetComponent<BoxCollider> ().size = new Vector3 (310, 430, 0);
					popUpButton [i].AddInputDelegate (CheckOverDropItem);
					popUpButton [i].AddValueChangedDelegate (CheckDropItem);
				}
				
			} 
			else if(popUpButton[i].name == "anim_bushes")
			{
				// Both animation buttons start hidden each time the pop-up opens; WaitBushes shows
				// them as needed.
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "anim_gardenshears")
			{
				popUpButton[i].Hide(true);
			}
		}
	}
	
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish (panel,transision);
	}
	
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate ();
		for (int i=0; i<popUpButton.Length; i++) {
			if (popUpButton [i].name == "annie_outside_house") {
				popUpButton [i].RemoveInputDelegate (CheckOverDropItem);
				popUpButton [i].RemoveValueChangedDelegate (CheckDropItem);
				break;
			}
		}
	}
	
	public override void ClosePopUp()
	{	
		base.ClosePopUp ();
	}
	
	
	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent (obj);

		if(obj.name == "Gate")
		{
			showStaticComment.ShowStaticComment("Gate");
		}
		
	}

	public override void LoadLevel(string name)
	{

		if(name == "Bottom Location")
		{
			// Bottom leads back to Scene 34 and Up leads to Scene 36, which has the matching path
			// back to this scene.
			loadName = "Scene 34";
			Application.LoadLevel(loadName);

		}
		if(name == "Up Location")
		{	
			loadName = "Scene 36";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
	IEnumerator WaitForOneSecond()
	{
		yield return new WaitForSeconds (1f);
		UIManager.instance.UnlockInput ();
		// Rechecked after the wait and set before the objective calls, so Task28 and Task29 are
		// updated at most once even if the coroutine is started again.
		if(_GameSaveLoad.GameData().isTask29Triggered == false)
		{
			_GameSaveLoad.GameData().isTask29Triggered = true;
			_GameSaveLoad.Save();
			
			interfaceController.MarkObjectiveFinished ("Task28");
			interfaceController.MarkAllObjectiveFinished ();
			interfaceController.SetObjective ("Task29");
		}
	}

	/// <summary>
	/// Timed cutting sequence of about 2.7 s in total (0.4 + 0.6 + 0.6 + 0.6 + 0.5), with input
	/// already locked by DropEvent.
	/// </summary>
	IEnumerator WaitBushes()
	{
		yield return new WaitForSeconds (0.4f);
		interfaceController.PlaySFX ("S35_UseGardenShear");

		for (int i=0; i<popUpButton.Length; i++) {
			if (popUpButton [i].name == "anim_gardenshears") {
				// Step one: the shears slide to local y -90 over 0.6 s while the bush sprite
				// appears on frame 0.
				AnimatePosition.Do (popUpButton [i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (0, -90, popUpButton [i].transform.localPosition.z), EZAnimation.linear, 0.6f, 0);
			}
			else if(popUpButton[i].name == "anim_bushes")
			{
				popUpButton[i].Hide(false);
				UIButtonMelvato animButton = popUpButton[i] as UIButtonMelvato;
				animButton.gotoAndStop(0);
			}
		}
		

		yield return new WaitForSeconds (0.6f);
		interfaceController.PlaySFX ("S35_UseGardenShear2");
		for (int i=0; i<popUpButton.Length; i++) {
			if (popUpButton [i].name == "anim_gardenshears") {
				// Step two: the shears move to y -145 and the bush advances to frame 1.
				AnimatePosition.Do (popUpButton [i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (0, -145, popUpButton [i].transform.localPosition.z), EZAnimation.linear, 0.5f, 0);
			}
			else if(popUpButton[i].name == "anim_bushes")
			{
				UIButtonMelvato animButton = popUpButton[i] as UIButtonMelvato;
				animButton.gotoAndStop(1);
			}
		}
		

		yield return new WaitForSeconds (0.6f);
		interfaceController.PlaySFX ("S35_UseGardenShear3");
		for (int i=0; i<popUpButton.Length; i++) {
			if (popUpButton [i].name == "anim_gardenshears") {
				AnimatePosition.Do (popUpButton [i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (0, -175, popUpButton [i].transform.localPosition.z), EZAnimation.linear, 0.5f, 0);
			}
		}

		yield return new WaitForSeconds (0.6f);
		interfaceController.PlaySFX ("S35_UseGardenShear4");
		for (int i=0; i<popUpButton.Length; i++) {
			// The house target is hidden and unhooked as well as the animations, so the used
			// shears cannot be dropped on it again.
			if (popUpButton [i].name == "annie_outside_house") {
				popUpButton [i].Hide (true);
				popUpButton [i].RemoveInputDelegate (CheckOverDropItem);
				popUpButton [i].RemoveValueChangedDelegate (CheckDropItem);
			}
			else if(popUpButton[i].name == "anim_gardenshears")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "anim_bushes")
			{
				popUpButton[i].Hide(true);
			}
		}

		yield return new WaitForSeconds (0.5f);
		// Input, cursor and path are restored only after the pop-up closes, in the same way
		// PreviousScene restores them for a saved Used1 state.
		ClosePopUp ();
		UIManager.instance.UnlockInput ();
		CustomCursor.HideCursor (false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		for (int i=0; i<popUp.Length; i++) {
			if (popUp [i].name == "PopUp Bush") {
				popUp [i].Hide (true);
				break;
			}
		}	

		for (int i=0; i<nextLocation.Length; i++) {
			if (nextLocation [i].name == "Up Location") {
				nextLocation [i].GetComponent<BoxCollider> ().enabled = true; 
				break;
			}
		}
	}
}
