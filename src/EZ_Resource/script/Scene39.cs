/*
 * Runs one room of the game: it rebuilds the room from saved game data on entry, answers clicks
 * and item drops on the dog, the bedroom door, the letter and the music sheet, and moves the
 * objectives on. PreviousScene reads the save to hide collected items and to switch popups and the
 * Up exit on or off, and SetDelegate then wires the dog to match whether the sedative meat was
 * used. CheckDropItem treats a click with nothing dragged as a plain click and hands drops to
 * DropEvent, which changes item states and saves. Timed coroutines play the dog and door sequences
 * and release the input lock the drop handlers take. All state is shared through the save data and
 * the base-class arrays popUp, popUpButton and nextLocation.
 */
using UnityEngine;
using System.Collections;

public class Scene39 : SceneBase
{
	/// <summary>
	/// Closed-door sprite, shown while the door can still be opened and hidden once the glass
	/// cutter has been used on it.
	/// </summary>
	public UIButton doorClose;
	
	protected UIButton bgHansLetter;
	protected UIButton bgMusicSheet2;	
	
	protected UIButton btDog;
	protected SuperSprite spDog;
	/// <summary>
	/// Stops repeat dog clicks: cleared when a dog comment is shown and set again by WaitKlikDog
	/// 1.3 seconds later.
	/// </summary>
	protected bool boleKlikDog;
	
	//--------------------------------------------------------------------------------
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	
	//--------------------------------------------------------------------------------
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 39";
		
		// btDog and spDog are found here, so this must run before SetDelegate, CheckDropItem,
		// DropEvent or RemoveDelegate touch them; the sprite path is built from the button's name.
		btDog = GameObject.Find("dog").GetComponent<UIButton>();
		spDog = GameObject.Find(btDog.name+"/dogSuper").GetComponent<SuperSprite>();
		
		bgHansLetter = GameObject.Find ("Scene 39/Background Manager/Panel Background/hansLetter").GetComponent<UIButton>();
		bgMusicSheet2 = GameObject.Find ("Scene 39/Background Manager/Panel Background/musicsheet2").GetComponent<UIButton>();
		
		// The Up exit starts disabled and is turned back on further down only if the door has been
		// cut open.
		for(int i=0;i<nextLocation.Length;i++)
		{
			if(nextLocation[i].name == "Up Location")
			{
				nextLocation[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
		
		// Any state other than Available means the sheet has already been taken, so its background
		// copy is hidden.
		if(_GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Available)
		{
			bgMusicSheet2.Hide(true);
		}
		
		if(_GameSaveLoad.GameData().udAmbilHansLetterScene39)
		{
			bgHansLetter.Hide(true);
		}
		
		interfaceController.UpdateJournal(24);
		
		for(int i=0;i<popUp.Length;i++)
		{
			if(popUp[i].name == "PopUp Door")
			{
				// The door popup is shown with an enlarged collider only while the dog is sedated
				// and the door is still uncut; once cut, both the popup and the closed door are
				// hidden. If the dog is awake and the door uncut, neither branch runs and the
				// scene keeps its own setup.
				if(_GameSaveLoad.GameData().itemState.glassCutterWithDiamond.itemState != ItemState.Used1 && _GameSaveLoad.GameData().itemState.sedativemeat.itemState == ItemState.Used2)
				{
					popUp[i].Hide(false);
					popUp[i].GetComponent<BoxCollider>().enabled = true;
					popUp[i].GetComponent<BoxCollider>().size = new Vector3(124f,315,0);
					
					doorClose.Hide(false);
				}
				else if(_GameSaveLoad.GameData().itemState.glassCutterWithDiamond.itemState == ItemState.Used1)
				{
					popUp[i].Hide(true);
					
					doorClose.Hide(true);
				}
			}
			
			else if(popUp[i].name == "PopUp MusicStand")
			{
				// The music stand popup stops taking clicks only when both the sheet and the
				// letter are gone, since it then holds nothing.
				if(_GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Available && _GameSaveLoad.GameData().udAmbilHansLetterScene39)
				{
					popUp[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		
		// Stops at the first Up Location it finds and enables it only when the glass cutter is in
		// state Used1.
		for(int j=0;j<nextLocation.Length;j++)
		{
			if(nextLocation[j].name == "Up Location")
			{
				if(_GameSaveLoad.GameData().itemState.glassCutterWithDiamond.itemState == ItemState.Used1)
				{
					nextLocation[j].GetComponent<BoxCollider>().enabled = true;
				}
				break;
			}
		}
		
		// Opens the dog-click gate for the new scene visit.
		boleKlikDog = true;
	}
	
	//--------------------------------------------------------------------------------
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	
	//--------------------------------------------------------------------------------
	public override void SetCursorOrShowTextMode(string name)
	{
		// Names not listed here leave the cursor status unchanged; each known name matches at most
		// one branch.
		if(name == "Right Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
			
			showText.ShowTextBox("annie_living_room");
		}
		if(name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			
			showText.ShowTextBox("annie_bedroom");
		}
		if(name == "Left Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			
			showText.ShowTextBox("annie_office");
		}
		
		if(name == "PopUp Door" || name == "PopUp MusicStand" || name == "PopUp HansLetter")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
		if(name == "hansLetter" || name == "doorknot")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
	}

	//--------------------------------------------------------------------------------
	public override void CheckDropItem(IUIObject obj)
	{
		// The base handler runs first, then the object's name picks the case; a null objToDrag
		// means a plain click, otherwise the dragged item goes to DropEvent.
		base.CheckDropItem(obj);
		
		if(obj.name == btDog.name)
		{
			if(interfaceController.objToDrag == null)
			{
				// Example: a click at 0 s shows a comment and closes the gate, a second click at 1
				// s is ignored, and clicks count again from 1.3 s on.
				if(boleKlikDog)
				{
					// Used2 means the dog is already asleep; otherwise it barks (animation 0) and
					// the player is told the sedative meat is needed.
					if(_GameSaveLoad.GameData().itemState.sedativemeat.itemState == ItemState.Used2)
					{
						showComment.ShowComment("click_on_dog");
						StartCoroutine(WaitKlikDog());
						boleKlikDog = false;
					}
					else if(_GameSaveLoad.GameData().itemState.sedativemeat.itemState != ItemState.Used2)
					{
						showComment.ShowComment("need_sedative_meat");
						spDog.PlayAnim(0);
						interfaceController.PlaySFX("S39_dog_bark");
						StartCoroutine(WaitKlikDog());
						boleKlikDog = false;
					}
				}
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if(obj.name == "annie_bedroom_door")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("need_glasscutter_with_diamonds");
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		
		else if(obj.name == "doorknot")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("bedroom_door");
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		
		else if(obj.name == "PopUp HansLetter")
		{
			if(interfaceController.objToDrag == null)
			{
				// Closes the current popup and opens the letter popup after a short delay in
				// WaitOpenPopHansLetter.
				ClosePopUp();
				StartCoroutine(WaitOpenPopHansLetter());
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		
		else if(obj.name == "hansLetter")
		{
			if(interfaceController.objToDrag == null)
			{
				// Taking the letter is stored in the save, and both its background copy and its
				// popup copy are hidden.
				_GameSaveLoad.GameData().udAmbilHansLetterScene39 = true;
				
				bgHansLetter.Hide(true);
				
				for(int i=0;i<popUpButton.Length;i++)
				{
					if(popUpButton[i].name == "hansLetter")
					{
						popUpButton[i].Hide(true);
					}
				}
				ClosePopUp();
				
				// Same rule as on entry: with the sheet also gone, the music stand popup is
				// switched off.
				if(_GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Available)
				{
					GameObject.Find("PopUp MusicStand").GetComponent<BoxCollider>().enabled = false;
				}
				
				interfaceController.UpdateJournal(23);
				
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				
				// Saves after the flag, the journal and the popup state have been updated.
				_GameSaveLoad.Save();
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
	}
	
	//--------------------------------------------------------------------------------
	public override void DropEvent(UIButton obj)
	{
		string nameDroped = string.Empty;
		UIButton thisItem = null;
		
		nameDroped = obj.name;
		// The dragged inventory item is read from obj.Data, and its lower-cased name picks the
		// branch below.
		thisItem = obj.Data as UIButton;
		
		if(nameDroped == obj.name)
		{
			// Input is locked and the cursor hidden until WaitAnimDog ends. The dog's handlers are
			// removed so it cannot be clicked mid-animation, and only the click handler is
			// restored afterwards.
			if(thisItem.name.ToLower() == "item_sedativemeat")
			{
				UIManager.instance.LockInput();
				
				CustomCursor.HideCursor(true);
				
				HintSystem.RemoveThisHint("Scene 39"+","+"dog"+",");
				
				_GameSaveLoad.GameData().itemState.sedativemeat.itemState = ItemState.Used2;
				
				interfaceController.UsedItem(thisItem,_GameSaveLoad.GameData().itemState.sedativemeat.useFor);
				
				spDog.PlayAnim(1);
				
				btDog.RemoveInputDelegate(CheckOverDropItem);
				
				btDog.RemoveValueChangedDelegate(CheckDropItem);
				
				// The Task31 flag is saved so this objective step happens once across sessions.
				if(!_GameSaveLoad.GameData().isTriggerTask31)
				{
					_GameSaveLoad.GameData().isTriggerTask31 = true;
					
					_GameSaveLoad.Save();
					
					interfaceController.MarkObjectiveFinished("Task30");
					
					interfaceController.MarkAllObjectiveFinished();
					
					interfaceController.SetObjective("Task31");
				}
				
				StartCoroutine(WaitAnimDog());
				
				RefreshBlink();
				
				return;
			}
			
			// Sets the door to Used1 and shows the glass-cutter button playing its animation;
			// WaitAnimGlassCutter finishes the sequence and unlocks input.
			if(thisItem.name.ToLower() == "item_glass_cutter_diamond_result")
			{
				UIManager.instance.LockInput();
				
				CustomCursor.HideCursor(true);
				
				HintSystem.RemoveThisHint("Scene 39"+","+"annie_bedroom_door"+","+"PopUp Door");
				
				_GameSaveLoad.GameData().itemState.glassCutterWithDiamond.itemState = ItemState.Used1;
				
				interfaceController.UsedItem(thisItem,_GameSaveLoad.GameData().itemState.glassCutterWithDiamond.useFor);
				
				for(int i=0;i<popUpButton.Length;i++)
				{
					if(popUpButton[i].name == "glasscutter")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<Animation>().Play("39glasscutter");
						break;
					}
				}
				
				StartCoroutine(WaitAnimGlassCutter());
				
				// Two parents up is the popup that holds the dropped-on button, and its name is
				// passed on to refresh the blink hints.
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			
			
			// This branch has no return of its own, so the Used1 state is saved here.
			_GameSaveLoad.Save();
			
			return;
		}
		
		else if(obj.name == btDog.name)
		{
			if(thisItem.name.ToLower() == "item_meat")
			{
				showStaticComment.ShowStaticComment("meat_without_sedative");
				return;
			}
		}
		
		base.DropEvent(obj);
	}
	
	//--------------------------------------------------------------------------------
	public override void GetItem(IUIObject obj)
	{
		// Pickups are ignored while an item is being dragged.
		if(interfaceController.objToDrag != null)
		{
			return;
		}
		
		base.GetItem(obj);
		
		UIButton btObject = obj as UIButton;
		
		itemToGetNow = obj as UIButton;
		
		// The collider is switched off first so the same object cannot be picked up twice.
		itemToGetNow.GetComponent<BoxCollider>().enabled = false;

		if(itemToGetNow.name.ToLower() == "musicsheet2")
		{
			HintSystem.RemoveThisHint("Scene 39,"+"musicsheet2"+",PopUp MusicStand");
			
			// The sheet enters the inventory tagged "EmptySheet", and the same tag is stored as
			// its useFor.
			interfaceController.GetItem(itemToGetNow,"EmptySheet");
			_GameSaveLoad.GameData().itemState.musicsheet2.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.musicsheet2.useFor = "EmptySheet";
			
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
			bgMusicSheet2.Hide(true);
			
			// With the letter already taken, the music stand is now empty, so the popup closes and
			// stops taking clicks.
			if(_GameSaveLoad.GameData().udAmbilHansLetterScene39)
			{
				ClosePopUp();
				
				for(int i=0;i<popUp.Length;i++)
				{
					if(popUp[i].name == "PopUp MusicStand")
					{
						popUp[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
			}
			
			// The journal is updated only when the other music sheet is also no longer Available.
			if(_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.Available)
			{
				interfaceController.UpdateJournal(26);
			}
		}
		
		// btObject is the same button as itemToGetNow; it is hidden whatever its name.
		btObject.Hide(true);
		
		_GameSaveLoad.Save();
	}
	
	//--------------------------------------------------------------------------------
	public override void SetDelegate()
	{
		base.SetDelegate();
		
		// An awake dog gets a tall collider raised above its origin, hover and click handlers, and
		// animation 4. A sedated dog lies in animation 3 with a small low collider and a click
		// handler only, the same state WaitAnimDog leaves behind.
		if(_GameSaveLoad.GameData().itemState.sedativemeat.itemState != ItemState.Used2)
		{
			btDog.GetComponent<BoxCollider>().center = new Vector3(0,200,0);
			btDog.GetComponent<BoxCollider>().size = new Vector3(300,800,0);
			btDog.SetInputDelegate(CheckOverDropItem);
			btDog.SetValueChangedDelegate(CheckDropItem);
			spDog.PlayAnim(4);
		}
		else if(_GameSaveLoad.GameData().itemState.sedativemeat.itemState == ItemState.Used2)
		{
			spDog.PlayAnim(3);
			btDog.GetComponent<BoxCollider>().center = new Vector3(50,-95,0);
			btDog.GetComponent<BoxCollider>().size = new Vector3(225,145,0);
			btDog.SetValueChangedDelegate(CheckDropItem);
		}
		
		// The first-visit flag is cleared and saved, so this hint removal runs on the first visit
		// only.
		if(_GameSaveLoad.GameData().firstTimeScene39)
		{
			HintSystem.RemoveThisHint("Scene 39"+","+"dog"+",");
			RefreshBlink();
			_GameSaveLoad.GameData().firstTimeScene39 = false;
			_GameSaveLoad.Save();
		}
		
		// Input stays locked until WaitObjective unlocks it one second later and sets up Task30.
		if(!_GameSaveLoad.GameData().isTriggerTask30)
		{
			UIManager.instance.LockInput();
			
			StartCoroutine(WaitObjective());
		}
	}
	
	//--------------------------------------------------------------------------------
	public override void RemoveDelegate()
	{
		base.RemoveDelegate();
		
		// Undoes the dog handlers set in SetDelegate.
		btDog.RemoveInputDelegate(CheckOverDropItem);
		btDog.RemoveValueChangedDelegate(CheckDropItem);
		
		
	}
	
	//--------------------------------------------------------------------------------
	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}
	
	//--------------------------------------------------------------------------------
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
		
		// popUpButton holds the buttons of whichever popup is open, so names from several popups
		// are handled in one loop.
		for(int i=0;i<popUpButton.Length;i++)
		{
			if(popUpButton[i].name == "annie_bedroom_door")
			{
				if(_GameSaveLoad.GameData().itemState.glassCutterWithDiamond.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
				else if(_GameSaveLoad.GameData().itemState.glassCutterWithDiamond.itemState == ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
			}
			
			else if(popUpButton[i].name == "glasscutter")
			{
				// The glass cutter stays hidden until DropEvent shows it for its animation.
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "doorknot")
			{
				// The door knob is always clickable and only gives a comment.
				popUpButton[i].AddInputDelegate(ChangeCursor);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
			
			else if(popUpButton[i].name == "musicsheet2")
			{
				if(_GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.Available)
				{
					popUpButton[i].Hide(true);
				}
			}
			
			else if(popUpButton[i].name == "PopUp HansLetter")
			{
				if(_GameSaveLoad.GameData().udAmbilHansLetterScene39)
				{
					popUpButton[i].Hide(true);
				}
				else if(!_GameSaveLoad.GameData().udAmbilHansLetterScene39)
				{
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
			
			else if(popUpButton[i].name == "hansLetter")
			{
				if(_GameSaveLoad.GameData().udAmbilHansLetterScene39)
				{
					popUpButton[i].Hide(true);
				}
				else if(!_GameSaveLoad.GameData().udAmbilHansLetterScene39)
				{
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
		}
	}
	
	//--------------------------------------------------------------------------------
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
	}
	
	//--------------------------------------------------------------------------------
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
		
		// Removes the handlers added for the bedroom door and the letter.
		for(int i=0;i<popUpButton.Length;i++)
		{
			if(popUpButton[i].name == "annie_bedroom_door")
			{
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			
			else if(popUpButton[i].name == "hansLetter")
			{
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
	}
	
	//--------------------------------------------------------------------------------
	public override void ClosePopUp()
	{
		base.ClosePopUp();
	}
	
	//--------------------------------------------------------------------------------
	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
	}
	
	//--------------------------------------------------------------------------------
	public override void LoadLevel(string name)
	{
		// Only the Right and Up exits load a scene here; any other name does nothing.
		if(name == "Right Location")
		{
			loadName = "Scene 37";
			Application.LoadLevel(loadName);
		}
		if(name == "Up Location")
		{
			loadName = "Scene 40";
			Application.LoadLevel(loadName);
		}
	}
	
	//--------------------------------------------------------------------------------
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	//--------------------------------------------------------------------------------
	IEnumerator WaitAnimDog()
	{
		// Timeline: eating sound at 1 s, fall animation and sound at 2 s, lying animation at 4 s,
		// then the door popup opens up, the dog is rewired and input is released.
		yield return new WaitForSeconds(1f);
		
		interfaceController.PlaySFX("S39_dogeat");
		
		yield return new WaitForSeconds(1f);
		
		spDog.PlayAnim(2);
		interfaceController.PlaySFX("S39_DogFall");
		
		yield return new WaitForSeconds(2f);
		
		spDog.PlayAnim(3);
		
		for(int i=0;i<popUp.Length;i++)
		{
			if(popUp[i].name == "PopUp Door")
			{
				popUp[i].Hide(false);
				popUp[i].GetComponent<BoxCollider>().enabled = true;
				// Same collider size PreviousScene gives the door popup when the dog is already
				// asleep.
				popUp[i].GetComponent<BoxCollider>().size = new Vector3(124f,315,0);
				break;
			}
		}
		
		btDog.GetComponent<BoxCollider>().center = new Vector3(50,-95,0);
		btDog.GetComponent<BoxCollider>().size = new Vector3(225,145,0);
		btDog.SetValueChangedDelegate(CheckDropItem);
		
		RefreshBlink();
		
		UIManager.instance.UnlockInput();
		
		CustomCursor.HideCursor(false);
		
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	//--------------------------------------------------------------------------------
	IEnumerator WaitAnimGlassCutter()
	{
		// Timeline: the door starts fading at 2 s, the door and cutter are hidden at 4 s, the
		// popup closes and the Up exit opens at 5 s, and input unlocks at 6 s.
		yield return new WaitForSeconds(2f);
		
		for(int i=0;i<popUpButton.Length;i++)
		{
			if(popUpButton[i].name == "annie_bedroom_door")
			{
				// Fades the door button from opaque to transparent during the next 2-second wait,
				// before it is hidden.
				FadeSprite.Do(popUpButton[i],EZAnimation.ANIM_MODE.To,new Color(1,1,1,1),new Color(1,1,1,0),EZAnimation.linear,2,0,null,nullSprite);
			}
		}
		
		yield return new WaitForSeconds(2f);
		
		for(int i=0;i<popUpButton.Length;i++)
		{
			if(popUpButton[i].name == "annie_bedroom_door")
			{
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "glasscutter")
			{
				popUpButton[i].Hide(true);
			}
		}
		
		yield return new WaitForSeconds(1f);
		
		doorClose.Hide(true);
		
		ClosePopUp();
		
		for(int i=0;i<popUp.Length;i++)
		{
			if(popUp[i].name == "PopUp Door")
			{
				// The door is open, so its popup stops taking clicks, and the player leaves
				// through the Up exit.
				popUp[i].GetComponent<BoxCollider>().enabled = false;
				break;
			}
		}
		
		for(int i=0;i<nextLocation.Length;i++)
		{
			if(nextLocation[i].name == "Up Location")
			{
				nextLocation[i].GetComponent<BoxCollider>().enabled = true;
				break;
			}
		}
		
		yield return new WaitForSeconds(1f);
		
		UIManager.instance.UnlockInput();
		
		CustomCursor.HideCursor(false);
		
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	//--------------------------------------------------------------------------------
	IEnumerator WaitObjective()
	{
		yield return new WaitForSeconds(1f);

		UIManager.instance.UnlockInput();
		
		// The flag is checked again after the wait, so the objective moves on only once and is
		// saved before the objective calls.
		if(!_GameSaveLoad.GameData().isTriggerTask30)
		{
			_GameSaveLoad.GameData().isTriggerTask30 = true;
			
			_GameSaveLoad.Save();
			
			interfaceController.MarkObjectiveFinished("Task29");
			
			interfaceController.MarkAllObjectiveFinished();
			
			interfaceController.SetObjective("Task30");
		}
	}
	
	//--------------------------------------------------------------------------------
	IEnumerator WaitOpenPopHansLetter()
	{
		// Opens the letter popup by hand once the ClosePopUp call made just before this coroutine
		// starts has run: it blocks clicks behind the popup, shows the close buttons fully
		// transparent, blurs the camera and brings in the panel.
		yield return new WaitForSeconds(.3f);
		
		onPopUp = true;
		
		if(preventClick != null)
		{
			preventClick.Hide(false);
		}
		preventClick.SetValueChangedDelegate(ClosePopUp);
		
		interfaceController.PlaySFX("PopUp_Click");
		
		for(int i=0;i<closePopUp.Length;i++)
		{
			closePopUp[i].Hide(false);
			closePopUp[i].SetColor(new Color(1,1,1,0));
		}
		mainCam.GetComponent<BlurEffect>().iterations = 1;
		mainCam.GetComponent<BlurEffect>().enabled = true;
		whichPopUp = "PopUp HansLetter";
		// The popup manager is found by the popup's name plus " Manager", so that object must
		// exist in the scene.
		popUpManager = GameObject.Find(whichPopUp+" Manager").GetComponent<UIPanelManager>();
		popUpPanel = popUpManager.GetComponentInChildren<UIPanel>();
		// Replacing popUpButton means SetPopUpDelegate and later handlers act on the letter
		// popup's buttons.
		popUpButton = popUpPanel.GetComponentsInChildren<UIButton>();
		SetPopUpDelegate();
		popUpPanel.AddTempTransitionDelegate(PopUpPanelFinish);
		popUpPanel.BringIn();
		
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	/// <summary>
	/// Opens the dog-click gate again 1.3 seconds after a dog comment.
	/// </summary>
	IEnumerator WaitKlikDog()
	{
		yield return new WaitForSeconds(1.3f);
		
		boleKlikDog = true;
	}
}
