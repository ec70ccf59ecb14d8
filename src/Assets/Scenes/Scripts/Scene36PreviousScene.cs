/*
 * Runs the scene with a hole in a door and a door that opens onto "Up Location". The tongs can be
 * picked up here and used in the "PopUp HoleDoor" pop-up to pull out the chisel handle. A first
 * use of item_tongs hands the tongs back as item_tongs2, and WaitAnimTongs finishes the reward
 * after the animation. Tapping the closed door empty-handed fades in the open-door sprite, and its
 * completion callback ShowDoorOpen saves openDoorScene36 and enables the path up. PreviousScene
 * must run first, because SetCursorOrShowTextMode, SetDelegate and RemoveDelegate all use the two
 * door buttons it looks up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GameDataEditor;

public class Scene36 : SceneBase
{
	protected UIButtonMelvato bgDoorOpen;
	protected UIButton btDoorOpen;
	
	public override void SetGameMode()
	{
		base.SetGameMode ();
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 36";
		bgDoorOpen = GameObject.Find ("Scene 36/Background Manager/Panel Background/DoorOpen").GetComponent<UIButtonMelvato>();
		btDoorOpen = GameObject.Find ("Scene 36/Background Manager/Panel Background/btDoorOpen").GetComponent<UIButton>();

		for (int i=0; i<itemToGet.Length; i++) {
			// The tongs pickup is shown only while neither tongs nor tongs2 has been obtained, so
			// it cannot appear again once either copy exists.
			if (itemToGet [i].name == "tongs" && _GameSaveLoad.GameData().itemState.tongs2.itemState == ItemState.UnObtained && _GameSaveLoad.GameData().itemState.tongs.itemState == ItemState.UnObtained) {
				itemToGet [i].Hide (false);
				break;
			}
		}

		for (int i=0; i<popUp.Length; i++) {
			if (popUp [i].name == "PopUp HoleDoor") {
				// Once the chisel handle is anything other than UnObtained, the hole has been used
				// and its pop-up stays hidden.
				if(_GameSaveLoad.GameData().itemState.chiselHandle.itemState != ItemState.UnObtained)
				{
					popUp [i].Hide (true);
				}
				break;
			}
		}
	}
	
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound ();
	}

	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox ("annie_house");
			
		}
		if(name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox ("annie_living_room");
		}
		if(name == "PopUp HoleDoor")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
		// Uses btDoorOpen from PreviousScene; it is null until PreviousScene has run.
		if(name == btDoorOpen.name)
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
	}
	
	public override void CheckDropItem (IUIObject obj)
	{
		
		base.CheckDropItem (obj);
		
		
		
		if(obj.name == "NeedTong")
		{
			
			// An empty hand on the hole only shows a hint, while a dragged item goes to DropEvent.
			if (interfaceController.objToDrag == null) 
			{
				showComment.ShowComment ("need_tongs2");
			}
			else
			{
				DropEvent((UIButton)obj);
			}
			

		}
		else if(obj.name == btDoorOpen.name)
		{
			// Only an empty-handed tap opens the door; a dragged item over it does nothing beyond
			// the base call.
			if(interfaceController.objToDrag == null)
			{
				interfaceController.PlaySFX("S36_DoorOpen");
				UIManager.instance.LockInput();	
				CustomCursor.HideCursor(true);
				bgDoorOpen.Hide(false);
				// The sprite is shown at alpha 0 and faded to alpha 1 over 0.7 s; input stays
				// locked until ShowDoorOpen runs on completion.
				bgDoorOpen.SetColor(new Color(1,1,1,0));
				FadeSprite.Do(bgDoorOpen, EZAnimation.ANIM_MODE.By, new Color (1, 1, 1, 0), new Color (1, 1, 1, 1), EZAnimation.linear, 0.7f, 0,null,new EZAnimation.CompletionDelegate(ShowDoorOpen));
		
			}		
		}

	}

	public override void DropEvent(UIButton obj)
	{
		string name = string.Empty;
		UIButton thisButton = null;
		name = obj.name;
		thisButton = obj.Data as UIButton;

		if(name == obj.name)
		{
			// Contains matches both "item_tongs" and "item_tongs2", so either copy can be used on
			// the hole.
			if(thisButton.name.ToLower().Contains("item_tongs") == true)
			{
				UIManager.instance.LockInput();
				HintSystem.RemoveThisHint("Scene 36,NeedTong,PopUp HoleDoor")	;

				// Using the first tongs spends them but grants tongs2 with the same target. For
				// example, tongs Obtained becomes tongs Used1, tongs2 Obtained, and "item_tongs2"
				// is added to itemCollected. Using tongs2 only marks it Used1.
				if(thisButton.name.ToLower() == "item_tongs")
				{
					_GameSaveLoad.GameData().itemState.tongs.itemState = ItemState.Used1;
					_GameSaveLoad.GameData().itemState.tongs2.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.tongs2.useFor = "NeedTong";
					_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_tongs2");
				}
				else
				{
					_GameSaveLoad.GameData().itemState.tongs2.itemState = ItemState.Used1;
				}
				
				interfaceController.UsedItem(thisButton);
				
				
				CustomCursor.HideCursor(true);

				for(int i=0; i < popUpButton.Length;i++)
				{
					if(popUpButton[i].name == "AnimTongs")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<Animation>().Play();
					}
				}
				// The chisel handle is marked Obtained here, before the animation, and
				// WaitAnimTongs also hands the button to interfaceController.
				_GameSaveLoad.GameData().itemState.chiselHandle.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.chiselHandle.useFor = "chiselblade";
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_chiselhandle");	
				StartCoroutine(WaitAnimTongs());

				RefreshPopUpBlink (obj.transform.parent.parent.name);
				// Returns before the Save below; WaitAnimTongs saves after the animation and
				// releases the input lock.
				return;
			}
								
			_GameSaveLoad.Save();
		}
		else
		{
			base.DropEvent(obj);	
		}
	}

	public override void GetItem(IUIObject obj)
	{
		// Pickups are ignored while an item is being dragged.
		if(interfaceController.objToDrag != null)
		{
			return;
		}
		base.GetItem (obj);

		UIButton thisButton = obj as UIButton;
		itemToGetNow = obj as UIButton;

		// Disabling the collider first stops a second tap from collecting the same item twice.
		itemToGetNow.GetComponent<BoxCollider>().enabled = false;

		if(itemToGetNow.name.ToLower() == "tongs")
		{
			HintSystem.RemoveThisHint("Scene 36,tongs,")	;
			string useFor = "NeedTong";
			interfaceController.GetItem(itemToGetNow,useFor);
			_GameSaveLoad.GameData().itemState.tongs.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.tongs.useFor = useFor;
			RefreshBlink();
		}
		// Any picked item is hidden and saved, even if it is not the tongs.
		thisButton.Hide (true);

		_GameSaveLoad.Save ();
	}

	public override void SetDelegate()
	{	
		base.SetDelegate ();

		// The saved flag decides between a closed door, which is clickable and blocks the path,
		// and an open door, which shows its sprite, is inert, and leaves the path usable.
		if(_GameSaveLoad.GameData().openDoorScene36 == false)
		{
			bgDoorOpen.Hide (true);
			btDoorOpen.GetComponent<BoxCollider>().enabled = true;
			btDoorOpen.SetInputDelegate(this.ChangeCursor);
			btDoorOpen.SetValueChangedDelegate(CheckDropItem);
			for (int i=0; i<nextLocation.Length; i++) {
				if (nextLocation [i].name == "Up Location") {
					nextLocation [i].GetComponent<BoxCollider> ().enabled = false; 
					break;
				}
			}
		}
		else if(_GameSaveLoad.GameData().openDoorScene36 == true)
		{
			bgDoorOpen.Hide (false);
			btDoorOpen.GetComponent<BoxCollider>().enabled = false;
			for (int i=0; i<nextLocation.Length; i++) {
				if (nextLocation [i].name == "Up Location") {
					nextLocation [i].GetComponent<BoxCollider> ().enabled = true; 
					break;
				}
			}
		}
		
	}
	
	public override void RemoveDelegate ()
	{
		base.RemoveDelegate ();
		btDoorOpen.RemoveInputDelegate(this.ChangeCursor);
		btDoorOpen.RemoveValueChangedDelegate(CheckDropItem);
	}
	
	public override void ShowPopUp (IUIObject obj)
	{
		base.ShowPopUp (obj);
	}
	
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate ();
		
		for (int i=0; i<popUpButton.Length; i++) {
			if (popUpButton [i].name == "NeedTong") 
			{
				popUpButton [i].GetComponent<BoxCollider>().enabled = true;
				// The hole target is re-enabled and resized on every pop-up open, and the tongs
				// animation starts hidden.
				popUpButton [i].GetComponent<BoxCollider>().size = new Vector3(300, 208, 0);
				popUpButton [i].AddInputDelegate (CheckOverDropItem);
				popUpButton [i].AddValueChangedDelegate (CheckDropItem);
			} 
			else if (popUpButton [i].name == "AnimTongs") 
			{
				popUpButton [i].Hide(true);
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
			if (popUpButton [i].name == "NeedTong") {
				popUpButton [i].RemoveInputDelegate (CheckOverDropItem);
				popUpButton [i].RemoveValueChangedDelegate (CheckDropItem);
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
	}
	
	public override void LoadLevel(string name)
	{
		if(name == "Bottom Location")
		{
			// Bottom returns to Scene 35 and Up leads to Scene 37.
			loadName = "Scene 35";
			Application.LoadLevel(loadName);
		}
		if(name == "Up Location")
		{
			loadName = "Scene 37";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
	
	/// <summary>
	/// Completion callback of the door fade. It unhooks the door button and saves openDoorScene36
	/// before releasing input, so the door stays open on later visits and in Scene 35.
	/// </summary>
	protected void ShowDoorOpen(EZAnimation anim)
	{
		btDoorOpen.GetComponent<BoxCollider>().enabled = false;
		btDoorOpen.RemoveInputDelegate(this.ChangeCursor);
		btDoorOpen.RemoveValueChangedDelegate(CheckDropItem);
		_GameSaveLoad.GameData().openDoorScene36 = true;
		_GameSaveLoad.Save();
		for (int i=0; i<nextLocation.Length; i++) {
			if (nextLocation [i].name == "Up Location") {
				nextLocation [i].GetComponent<BoxCollider> ().enabled = true; 
				break;
			}
		}
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		anim.nullifySprite();
	}
	/// <summary>
	/// Waits 1.5 s for the tongs animation before handing out the rewards, then closes the pop-up
	/// and hides the hole 0.2 s later.
	/// </summary>
	IEnumerator WaitAnimTongs()
	{

		yield return new WaitForSeconds(1.5f);

		for(int i=0; i<popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "AnimTongs")
			{
				// tongs2 is Obtained here only when the first tongs were just used; after a tongs2
				// use it is Used1 and no tongs are given back.
				if(_GameSaveLoad.GameData().itemState.tongs2.itemState == ItemState.Obtained)
				{
					// Renamed to "tongs2" before it is passed to interfaceController.GetItem.
					popUpButton[i].name = "tongs2";
					interfaceController.GetItem(popUpButton[i],"NeedTong");
					_GameSaveLoad.GameData().itemState.tongs2.itemState = ItemState.Obtained;
					
					_GameSaveLoad.GameData().itemState.tongs2.useFor = "NeedTong";
				}
				popUpButton[i].Hide(true);
			}
			else if (popUpButton[i].name == "chiselhandle") 
			{
				interfaceController.GetItem(popUpButton[i],"chiselblade");	
				_GameSaveLoad.GameData().itemState.chiselHandle.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.chiselHandle.useFor = "chiselblade";
				popUpButton[i].Hide(true);
			}
		}
		ClosePopUp();
		yield return new WaitForSeconds(0.2f);
		for(int i=0; i < popUp.Length;i++)
		{
			if(popUp[i].name == "PopUp HoleDoor")
			{
				popUp[i].Hide(true);
				break;
			}
		}
		// Saves only once all state changes from DropEvent and this coroutine are done, then
		// restores input and cursor.
		_GameSaveLoad.Save();
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
}
