/*
 * Runs one game scene built around a casket pop-up, whose contents are driven by the saved state
 * of the casketkey item and three saved pickup flags for the piece, the notes letter and the owner
 * letter. Dropping the key on the box sets the key to Used1, plays the key animation, and fades in
 * the open casket, the letter and the piece after a delay. Clicking the letter sets Used2 and
 * swaps it for the notes, the owner letter and the hairpin. SetPopUpDelegate and PreviousScene
 * rebuild this state from the save each time, and fade completion callbacks unlock input and wire
 * up the buttons that appeared. Once all three flags are set, the pop-up is closed and its
 * collider is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene23 : SceneBase
{
	/// <summary>
	/// Background sprite of the open casket in the main scene. It is looked up only in
	/// PreviousScene, so that method must run before DropEvent shows it.
	/// </summary>
	protected UIButton bgCasketOpen;
	
	#region Set Game Mode
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	#endregion
	
	#region Previous scene
	/// <summary>
	/// Restores the scene-level view from the save. The casket pop-up's collider is disabled once
	/// the hairpin is no longer Hide and all three pickup flags are true, so an emptied casket can
	/// no longer be opened. The loop stops at the first pop-up with that name whether or not it was
	/// disabled.
	/// </summary>
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 23";
		bgCasketOpen = GameObject.Find("Scene 23/Background Manager/Panel Background/bg_casket_open").GetComponent<UIButton>();
		
		for(int i = 0; i < popUp.Length; i++)
		{
			if(popUp[i].name == "PopUp Casket")
			{
				if(_GameSaveLoad.GameData().itemState.hairpin.itemState != ItemState.Hide && 
					_GameSaveLoad.GameData().udAmbilLetterOwnerScene23 &&
					_GameSaveLoad.GameData().udAmbilLetterNotesScene23 &&
					_GameSaveLoad.GameData().udAmbilPieceScene23)
				{
					popUp[i].GetComponent<BoxCollider>().enabled = false;
				}
				break;
			}
		}
		
		// Used1 (key turned) and Used2 (letter opened) both mean the box is already open, so the
		// open background is shown on re-entry.
		if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Used1 ||
			_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Used2)
		{
			bgCasketOpen.Hide(false);
		}
	}
	#endregion
	
	#region Load All Sound
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	#endregion
	
	#region Cursor/Show Text
	/// <summary>
	/// Each name is tested in its own if, and a name matches at most one of them. Only "Bottom
	/// Location" also shows a text box.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("mansion_secret_way");
		}
		
		if(name == "letter" || name == "hairpin" || name == "letter_notes" || name == "letter_owner" || name == "piecepaper")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
		
		if(name == "PopUp Casket")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}

		if(name == "Prevent PopUp Click")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
	}
	#endregion
	
	#region Get/Use Item
	/// <summary>
	/// Without a dragged item, this is a click on a pop-up button. Each pickup branch saves its
	/// flag, hides the button and checks the other two flags, and the third pickup closes the
	/// pop-up. Example: the piece is taken first, and because owner is false the pop-up stays open.
	/// The notes are taken next. Taking the owner letter then finds notes and piece both true, so
	/// the pop-up closes and its collider is disabled.
	/// </summary>
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		if(interfaceController.objToDrag == null)
		{
			if(obj.name == "jewerlybox")
			{
				showComment.ShowComment("need_key");
			}
			else if(obj.name == "piecepaper")
			{
				_GameSaveLoad.GameData().udAmbilPieceScene23 = true; _GameSaveLoad.Save();
				// Passes the name of the button's grandparent object.
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "piecepaper")
					{
						popUpButton[i].Hide(true);
						break;
					}
				}
				
				interfaceController.UpdateJournal(30);
				
				if(_GameSaveLoad.GameData().udAmbilLetterOwnerScene23 && _GameSaveLoad.GameData().udAmbilLetterNotesScene23)
				{
					ClosePopUp();
					for(int i = 0; i < popUp.Length; i++)
					{
						if(popUp[i].name == "PopUp Casket")
						{
							popUp[i].GetComponent<BoxCollider>().enabled = false;
							break;
						}
					}
				}
			}
			else if(obj.name == "letter")
			{
				// Input stays locked and the cursor hidden until FinishHideLetter runs at the end
				// of the letter's 0.5 s fade-out. Used2 is saved before the animation, so a reload
				// shows the opened letter's contents.
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				_GameSaveLoad.GameData().itemState.casketkey.itemState = ItemState.Used2;
				HintSystem.RemoveThisHint("Scene 23,letter,PopUp Casket"); _GameSaveLoad.Save();
				
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "letter")
					{
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
						// The letter is unwired at once so it cannot be clicked again during its
						// fade-out.
						popUpButton[i].RemoveInputDelegate(ChangeCursor);
						popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0f), EZAnimation.linear, 0.5f, 0, null, FinishHideLetter);
					}
					else if(popUpButton[i].name == "letter_notes")
					{
						// The three revealed buttons fade in here but get their delegates only in
						// FinishHideLetter, after the fade ends.
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), EZAnimation.linear, 0.5f, 0, null, nullSprite);
						// The SpriteText children are shown explicitly along with the button.
						SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
						foreach (SpriteText sprt in sprText)
						{
							sprt.Hide(false);
						}	
					}
					else if(popUpButton[i].name == "letter_owner")
					{
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), EZAnimation.linear, 0.5f, 0, null, nullSprite);
						SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
						foreach (SpriteText sprt in sprText)
						{
							sprt.Hide(false);
						}	
					}
					else if(popUpButton[i].name == "hairpin")
					{
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), EZAnimation.linear, 0.5f, 0, null, nullSprite);
					}
				}
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(obj.name == "letter_notes")
			{
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "letter_notes")
					{
						// Its SpriteText children are hidden along with it; the loop stops at the
						// first match.
						popUpButton[i].Hide(true);
						SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
						foreach (SpriteText sprt in sprText)
						{
							sprt.Hide(true);
						}
						break;
					}
				}
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				_GameSaveLoad.GameData().udAmbilLetterNotesScene23 = true; _GameSaveLoad.Save();
				
				interfaceController.UpdateJournal(31);
				
				if(_GameSaveLoad.GameData().udAmbilLetterOwnerScene23 && _GameSaveLoad.GameData().udAmbilPieceScene23)
				{
					ClosePopUp();
					for(int i = 0; i < popUp.Length; i++)
					{
						if(popUp[i].name == "PopUp Casket")
						{
							popUp[i].GetComponent<BoxCollider>().enabled = false;
							break;
						}
					}
				}
			}
			else if(obj.name == "letter_owner" || obj.name == "hairpin")
			{
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "letter_owner")
					{
						popUpButton[i].Hide(true);
						SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
						foreach (SpriteText sprt in sprText)
						{
							sprt.Hide(true);
						}	
					}
					else if(popUpButton[i].name == "hairpin")
					{
						popUpButton[i].Hide(true);
						interfaceController.GetItem(popUpButton[i], "Minigame Gembok"); // masukkin item
						_GameSaveLoad.GameData().itemState.hairpin.itemState = ItemState.Obtained;
						_GameSaveLoad.GameData().itemState.hairpin.useFor = "Minigame Gembok";
					}
				}
				
				HintSystem.RemoveThisHint("Scene 23,hairpin,PopUp Casket"); RefreshPopUpBlink(obj.transform.parent.parent.name);
				// Only the owner flag is stored; the hairpin's taken state lives in its item
				// state.
				_GameSaveLoad.GameData().udAmbilLetterOwnerScene23 = true; _GameSaveLoad.Save();
				
				if(_GameSaveLoad.GameData().udAmbilLetterNotesScene23 && _GameSaveLoad.GameData().udAmbilPieceScene23)
				{
					ClosePopUp();
					for(int i = 0; i < popUp.Length; i++)
					{
						if(popUp[i].name == "PopUp Casket")
						{
							popUp[i].GetComponent<BoxCollider>().enabled = false;
							break;
						}
					}
				}
			}
		}
		else if(interfaceController.objToDrag != null)
		{
			// While an item is being dragged, the event is treated as a drop on this button.
			DropEvent(obj as UIButton);
		}
	}
	#endregion
	
	#region Drop Event
	/// <summary>
	/// obj.Data holds the inventory button being dropped. Only item_casketkey, compared
	/// case-insensitively, has an effect, but the save runs for any drop. Input stays locked until
	/// FinishOpenCasketBox runs.
	/// </summary>
	public override void DropEvent(UIButton obj)
	{
		string prefixName = string.Empty;
		UIButton objOnInterface = null;
		
		prefixName = obj.name;
		objOnInterface = obj.Data as UIButton;
		
		if(prefixName == obj.name)
		{
			if(objOnInterface.name.ToLower() == "item_casketkey")
			{
				interfaceController.PlaySFX("S23_UseKey");
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				// Used1 is set before UsedItem, which receives the key's stored use target.
				_GameSaveLoad.GameData().itemState.casketkey.itemState = ItemState.Used1;
				interfaceController.UsedItem(objOnInterface, _GameSaveLoad.GameData().itemState.casketkey.useFor);
				HintSystem.RemoveThisHint("Scene 23,jewerlybox,PopUp Casket");
				
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "key")
					{
						popUpButton[i].Hide(false);
						// The key button is cast to UIButtonMelvato to play its "anim" animation.
						UIButtonMelvato btnMelvato = popUpButton[i] as UIButtonMelvato;
						btnMelvato.playAnimCode("anim");
						
						break;
					}
				}
				
				bgCasketOpen.Hide(false);
				// The coroutine fades in the box contents after the key animation has started.
				StartCoroutine(WaitAnimCasketKey());
				interfaceController.MarkObjectiveFinished("Task36");
				interfaceController.MarkAllObjectiveFinished();
				interfaceController.SetObjective("Task37");
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				interfaceController.UpdateJournal(29);
			}
			
			_GameSaveLoad.Save();
		}
		else
		{
			base.DropEvent(obj);
		}
	}
	
	/// <summary>
	/// Completion callback of the casketopen fade started in WaitAnimCasketKey. It unlocks input,
	/// restores the cursor, and only now wires the letter and piece, so neither can be clicked
	/// mid-fade.
	/// </summary>
	protected void FinishOpenCasketBox(EZAnimation anim)
	{
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "letter")
			{
				popUpButton[i].AddInputDelegate(ChangeCursor);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "piecepaper")
			{
				popUpButton[i].AddInputDelegate(ChangeCursor);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
		}
		
		anim.nullifySprite();
	}
	
	/// <summary>
	/// Completion callback of the letter fade-out started in CheckDropItem. It hides the faded
	/// letter, wires the three revealed buttons and then releases input.
	/// </summary>
	protected void FinishHideLetter(EZAnimation anim)
	{
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "letter")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "letter_notes" || popUpButton[i].name == "letter_owner" || popUpButton[i].name == "hairpin")
			{
				popUpButton[i].AddInputDelegate(ChangeCursor);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
		}
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		anim.nullifySprite();
	}
	#endregion
	
	#region Get Item
	/// <summary>
	/// Ignored while dragging. The button goes to the interface controller with an empty use
	/// target, is hidden, and the save is written.
	/// </summary>
	public override void GetItem(IUIObject obj)
	{
		if(interfaceController.objToDrag != null)
		{
			return;
		}
		
		base.GetItem(obj);
		
		UIButton btn = obj as UIButton;
		string uses = string.Empty;
		
		if(obj.name == string.Empty)
		{
		}
		
		interfaceController.GetItem(btn, uses);
		btn.Hide(true);
		_GameSaveLoad.Save();
	}
	#endregion
	
	#region Set/Remove Delegate
	public override void SetDelegate()
	{
		base.SetDelegate();
	}
	
	public override void RemoveDelegate()
	{
		base.RemoveDelegate();
	}
	#endregion
	
	#region Open/Set PopUp
	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}
	
	/// <summary>
	/// Rebuilds every casket button from the saved key state each time the pop-up is set up. Hide
	/// or Obtained: only the box is live, and it accepts drops. Used1: the open box, letter and
	/// untaken piece are live, and the box's collider is off. Used2: the letter is gone, and the
	/// piece and each untaken content button are live.
	/// </summary>
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
		
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "casketopen")
			{
				// Visible only once the box has been opened, in Used1 or Used2.
				if(_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.Used1 && 
					_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.Used2)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "letter")
			{
				// The letter exists only between turning the key and opening the letter.
				if(_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
				else if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Used1)
				{
					popUpButton[i].AddInputDelegate(ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
			else if(popUpButton[i].name == "piecepaper")
			{
				// In effect, the piece is wired in Used1 or Used2 until taken, and hidden
				// otherwise.
				if(_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.Used1)
				{
					if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Used2)
					{
						if(!_GameSaveLoad.GameData().udAmbilPieceScene23)
						{
							popUpButton[i].AddInputDelegate(ChangeCursor);
							popUpButton[i].AddValueChangedDelegate(CheckDropItem);
						}
						else
						{
							popUpButton[i].Hide(true);
						}
					}
					else
					{
						popUpButton[i].Hide(true);
					}
				}
				else if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Used1)
				{
					if(!_GameSaveLoad.GameData().udAmbilPieceScene23)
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
			else if(popUpButton[i].name == "hairpin")
			{
				if(_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.Used2)
				{
					popUpButton[i].Hide(true);
				}
				else if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Used2)
				{
					if(_GameSaveLoad.GameData().udAmbilLetterOwnerScene23)
					{
						popUpButton[i].Hide(true);
					}
					else if(!_GameSaveLoad.GameData().udAmbilLetterOwnerScene23)
					{
						// The hairpin and the owner letter share a 500×640 collider, and either
						// click takes both.
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(500, 640, 0);
						
						popUpButton[i].AddInputDelegate(ChangeCursor);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}
				}
			}
			else if(popUpButton[i].name == "letter_notes")
			{
				if(_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.Used2)
				{
					popUpButton[i].Hide(true);
					SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
					foreach (SpriteText sprt in sprText)
					{
						sprt.Hide(true);
					}
				}
				else if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Used2)
				{
					if(_GameSaveLoad.GameData().udAmbilLetterNotesScene23)
					{
						popUpButton[i].Hide(true);
						SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
						foreach (SpriteText sprt in sprText)
						{
							sprt.Hide(true);
						}
					}
					else if(!_GameSaveLoad.GameData().udAmbilLetterNotesScene23)
					{
						// The notes letter gets a 600×400 collider, and its text children are
						// shown with it.
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(600, 400, 0);
						
						popUpButton[i].AddInputDelegate(ChangeCursor);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
						
						SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
						foreach (SpriteText sprt in sprText)
						{
							sprt.Hide(false);
						}
					}
				}
			}
			else if(popUpButton[i].name == "key")
			{
				// The key button stays hidden until the key has been used.
				if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Hide || _GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Obtained)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "letter_owner")
			{
				if(_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.Used2)
				{
					popUpButton[i].Hide(true);
					SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
					foreach (SpriteText sprt in sprText)
					{
						sprt.Hide(true);
					}
				}
				else if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Used2)
				{
					if(_GameSaveLoad.GameData().udAmbilLetterOwnerScene23)
					{
						popUpButton[i].Hide(true);
						SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
						foreach (SpriteText sprt in sprText)
						{
							sprt.Hide(true);
						}
					}
					else if(!_GameSaveLoad.GameData().udAmbilLetterOwnerScene23)
					{
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(500, 640, 0);
						
						popUpButton[i].AddInputDelegate(ChangeCursor);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
						
						SpriteText[] sprText = popUpButton[i].GetComponentsInChildren<SpriteText>();
						foreach (SpriteText sprt in sprText)
						{
							sprt.Hide(false);
						}
					}
				}
			}
			else if(popUpButton[i].name == "jewerlybox")
			{
				// Before the key is used, the box takes drops through CheckDropItem, which routes
				// them to DropEvent. Afterwards its collider is off. The 80×100 size is set in
				// both cases.
				if(_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Hide || _GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.Obtained)
				{
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(80, 100, 0);
				}
				else
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(80, 100, 0);
				}
			}
		}
	}
	
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
	}
	
	/// <summary>
	/// Detaches the delegates the scene may have added, matching the sets wired above: ChangeCursor
	/// for the contents, and CheckOverDropItem for the box.
	/// </summary>
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
		
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "letter" || popUpButton[i].name == "letter_notes" || popUpButton[i].name == "letter_owner" || popUpButton[i].name == "hairpin")
			{
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "jewerlybox")
			{
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "piecepaper")
			{
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
	}
	
	public override void ClosePopUp()
	{
		base.ClosePopUp();
	}
	#endregion
	
	#region Click/Zoom Event
	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
	}
	#endregion

	#region Load Level
	/// <summary>
	/// Only "Bottom Location" leads anywhere, to "Scene 22"; other names do nothing.
	/// </summary>
	public override void LoadLevel(string name)
	{
		if(name == "Bottom Location")
		{
			loadName = "Scene 22";
			Application.LoadLevel(loadName);
		}
	}
	#endregion

	#region Prevent To Next Location
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	#endregion
	
	#region Wait Anim
	/// <summary>
	/// After 1.1 s, fades in the open box, letter and piece over 0.5 s each. The open box's fade
	/// ends in FinishOpenCasketBox, which unlocks input. The box's collider and delegates are
	/// removed here so the key cannot be dropped twice.
	/// </summary>
	private IEnumerator WaitAnimCasketKey()
	{
		// Wait
		yield return new WaitForSeconds(1.1f);
		for(int j = 0; j < popUpButton.Length; j++)
		{
			if(popUpButton[j].name == "casketopen")
			{
				popUpButton[j].Hide(false);
				FadeSprite.Do(popUpButton[j], EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), EZAnimation.linear, 0.5f, 0, null, FinishOpenCasketBox);
			}
			else if(popUpButton[j].name == "letter")
			{
				popUpButton[j].Hide(false);
				FadeSprite.Do(popUpButton[j], EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), EZAnimation.linear, 0.5f, 0, null, nullSprite);
			}
			else if(popUpButton[j].name == "piecepaper")
			{
				popUpButton[j].Hide(false);
				FadeSprite.Do(popUpButton[j], EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), EZAnimation.linear, 0.5f, 0, null, nullSprite);
			}
			else if(popUpButton[j].name == "jewerlybox")
			{
				popUpButton[j].GetComponent<BoxCollider>().enabled = false;
				popUpButton[j].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[j].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
	}
	#endregion
}
