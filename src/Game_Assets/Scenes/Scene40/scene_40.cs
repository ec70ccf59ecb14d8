/*
 * Rebuilds a Unity puzzle scene from saved progress, then moves that progress forward as the
 * player clicks, collects and drops items. PreviousScene reads item states and flags from
 * _GameSaveLoad.GameData() to show or hide background buttons, popup hotspots and five movable
 * items. Clicks and drops arrive through CheckDropItem, which hands drops to DropEvent; these and
 * GetItem change item states, save, and start coroutines that animate, then unlock input.
 * SetPopUpDelegate, PopUpPanelFinish and RemovePopUpDelegate set up the buttons of whichever popup
 * is open from the same states. Two frame-stepped state machines run beside this: `sequence`
 * (Update, OnGUI, coroutines) plays the first-visit camera move, white fade and flashback movie,
 * and `urutDizzy` (LateUpdate, WaitForStaticComment) wobbles the double-vision camera effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene40 : SceneBase {	
	/// <summary>
	/// Found by path in PreviousScene. It gets click and cursor handlers only while superGlue is
	/// None, and LoadLevel opens the "HOG Dressing Table" level only in that state.
	/// </summary>
	protected UIButton hogDressingTable;
	/// <summary>
	/// Counts the items that geserObject has moved into place. When it reaches maxObjGeser (5), the
	/// set is done and udGeserBantalScene40 is saved. PreviousScene resets it to 0 when the items
	/// still have to be moved.
	/// </summary>
	private int currentCountGeser = 0;
	/// <summary>
	/// The five background buttons below mirror item states. PreviousScene sets them on load, and
	/// the drop and pickup handlers toggle them so the background matches without a reload.
	/// </summary>
	protected UIButton bgFloorOpen;
	protected UIButton bgPianoKey;
	protected UIButton bgCasketKey;
	protected UIButton bgRipped;
	protected UIButton bgMusicsheet;

	/// <summary>
	/// The step of WaitForStaticComment: 0 before the first comment, 1 after it, and 2 after the
	/// second comment, when the effect is torn down.
	/// </summary>
	protected int staticCommentCount = 0;
	/// <summary>
	/// A double-vision effect on the UI main camera. It is enabled only during the post-flashback
	/// comments, and its displace vector is driven each frame by LateUpdate.
	/// </summary>
	protected CC_DoubleVision dizzyEffect;
	/// <summary>
	/// The LateUpdate state. 0 is idle. 50 starts the effect and 60 picks a new random target. 70
	/// eases toward that target for one real second. 80 eases back to zero and then disables the
	/// effect.
	/// </summary>
	protected int urutDizzy = 0;
	/// <summary>
	/// Random.Range(0, 3) over ints excludes 3, so the value is 0, 1 or 2. It sets how many
	/// displacement axes (x first, then y) get a new target.
	/// </summary>
	protected int randArah;
	protected float getTimer;
	/// <summary>
	/// The target the displacement eases toward. Axes that LateUpdate does not re-pick keep their
	/// previous target.
	/// </summary>
	protected Vector2 randDisplace;
	
	/// <summary>
	/// Static because the two array initializers below size themselves from it.
	/// </summary>
	protected static int maxObjGeser = 5;
	/// <summary>
	/// Index i holds popup child "item(i+1)". udGeser[i] is true once that item is in its final
	/// place, or when it is not meant to move.
	/// </summary>
	protected UIButton[] btGeser = new UIButton[maxObjGeser];
	protected bool[] udGeser = new bool[maxObjGeser];

	public override void SetGameMode()
	{
		base.SetGameMode();
	}

	public override void PreviousScene()
	{
		// Recorded before anything else, so other scenes can tell where the player came from.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 40";

		// These lookups need the exact hierarchy paths. GameObject.Find returns null for a missing
		// object, so a renamed child fails at GetComponent.
		this.bgFloorOpen = GameObject.Find("Scene 40/Background Manager/Panel Background/floorOpen").GetComponent<UIButton>();
		this.bgPianoKey = GameObject.Find("Scene 40/Background Manager/Panel Background/pianoKey").GetComponent<UIButton>();
		this.bgCasketKey = GameObject.Find("Scene 40/Background Manager/Panel Background/casketKey").GetComponent<UIButton>();
		this.bgRipped = GameObject.Find("Scene 40/Background Manager/Panel Background/ripped").GetComponent<UIButton>();
		this.bgMusicsheet = GameObject.Find("Scene 40/Background Manager/Panel Background/musicsheet").GetComponent<UIButton>();

		// The opened floor and its two keys show only once the chisel is Used1, which DropEvent
		// sets when the chisel is dropped on the floor cover. Each key then hides once its state
		// has left None, meaning it was picked up.
		if (_GameSaveLoad.GameData().itemState.chisel.itemState != ItemState.Used1)
		{
			this.bgFloorOpen.Hide(true);
			this.bgPianoKey.Hide(true);
			this.bgCasketKey.Hide(true);
		}
		else if (_GameSaveLoad.GameData().itemState.chisel.itemState == ItemState.Used1)
		{
			this.bgFloorOpen.Hide(false);

			if (_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.None)
			{
				this.bgCasketKey.Hide(true);
			}
			else if (_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.None)
			{
				this.bgCasketKey.Hide(false);
			}

			if (_GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.None)
			{
				this.bgPianoKey.Hide(true);
			}
			else if (_GameSaveLoad.GameData().itemState.pianokey1.itemState == ItemState.None)
			{
				this.bgPianoKey.Hide(false);
			}
		}

		// The ripped canvas appears once the palette knife has been used (Used1 or Used2). The
		// music sheet stays visible until musicsheet1 leaves None.
		if (_GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Used1 || _GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Used2)
		{
			this.bgRipped.Hide(false);

			if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState != ItemState.None)
			{
				this.bgMusicsheet.Hide(true);
			}
			else if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.None)
			{
				this.bgMusicsheet.Hide(false);
			}
		}
		else
		{
			this.bgRipped.Hide(true);
			this.bgMusicsheet.Hide(true);
		}

		// Sets up the five movable items in the BedAnnie popup, found by the names item1 to item5.
		for (int i = 0; i < maxObjGeser; i++)
		{
			btGeser[i] = GameObject.Find("Scene 40/PopUp BedAnnie Manager/Panel PopUp/item" + (i + 1).ToString()).GetComponent<UIButton>();

			udGeser[i] = true;	//biar ga kegeser pas mau drop item

			// After the glue has been applied, the items were already moved. They snap straight to
			// the same final positions that geserObject animates them to.
			if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Used1)
			{
				switch(i)
				{
					case 0:
						btGeser[i].transform.localPosition = new Vector3(311f, 105f, -3f);
						break;
					case 1:
						btGeser[i].transform.localPosition = new Vector3(-180f, -278f, -4f);
						break;
					case 2:
						btGeser[i].transform.localPosition = new Vector3(72f, -250f, -5f);
						break;
					case 3:
						btGeser[i].transform.localPosition = new Vector3(-282f, -117f, -6f);
						break;
					case 4:
						btGeser[i].transform.localPosition = new Vector3(289f, -120f, -7f);
						break;
				}
			}
			else if (_GameSaveLoad.GameData().itemState.chisel.itemState == ItemState.None || _GameSaveLoad.GameData().udAmbilJohnLetterScene40 == false)
			{
				// The items can be moved only while the chisel is None or the John letter has not
				// been taken. If the saved move flag is still false, each item starts unplaced and
				// clickable through geserObject; otherwise it snaps to its final position. In
				// every other case, udGeser stays true, and PreviousScene also hides the BedAnnie
				// hotspot when the chisel has left None and the letter is taken.
				if (_GameSaveLoad.GameData().udGeserBantalScene40 == false)
				{
					currentCountGeser = 0;

					udGeser[i] = false;
					this.btGeser[i].SetValueChangedDelegate(this.geserObject);
				}
				else
				{
					switch(i)
					{
						case 0:
							btGeser[i].transform.localPosition = new Vector3(311f, 105f, -3f);
							break;
						case 1:
							btGeser[i].transform.localPosition = new Vector3(-180f, -278f, -4f);
							break;
						case 2:
							btGeser[i].transform.localPosition = new Vector3(72f, -250f, -5f);
							break;
						case 3:
							btGeser[i].transform.localPosition = new Vector3(-282f, -117f, -6f);
							break;
						case 4:
							btGeser[i].transform.localPosition = new Vector3(289f, -120f, -7f);
							break;
					}
				}
			}
		}

		// Hides each hotspot whose popup has nothing left to do. FloorBedroom hides when both keys
		// and the paper piece are taken. BedAnnie hides when the chisel has left None and the
		// letter is taken. Canvas hides when musicsheet1 is Obtained.
		for (int i = 0; i < popUp.Length; i++)
		{
			if (popUp[i].name == "PopUp FloorBedroom")
			{
				if (_GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.None && _GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.None && _GameSaveLoad.GameData().udAmbilPieceScene40 == true)
				{
					popUp[i].Hide(true);
				}
			}
			else if (popUp[i].name == "PopUp BedAnnie")
			{
				if (_GameSaveLoad.GameData().itemState.chisel.itemState != ItemState.None && _GameSaveLoad.GameData().udAmbilJohnLetterScene40 == true)
				{
					popUp[i].Hide(true);
				}
			}
			else if (popUp[i].name == "PopUp Canvas")
			{
				if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Obtained)
				{
					popUp[i].Hide(true);
				}
			}
		}

		this.hogDressingTable = GameObject.Find("Scene 40/Background Manager/Panel Background/HOG Dressing Table").GetComponent<UIButton>();
		this.dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
	}

	public override System.Collections.IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}

	/// <summary>
	/// Started from Update at sequence 400. It waits 6.5 seconds while the camera animation plays,
	/// then resets the fade to fully transparent and sets sequence 150 so OnGUI begins fading to
	/// white.
	/// </summary>
	IEnumerator WaitFlashBackAnnieToPlay()
	{
		yield return new WaitForSeconds(6.5f);
		
		this.alphaFadeValue = 0.0f;
		this.sequence = 150;
	}

	/// <summary>
	/// Draws a full-screen white texture on every GUI pass. The colour uses alphaFadeValue for all
	/// four channels, so at 0 the overlay is invisible and at 1 the screen is solid white.
	/// </summary>
	void OnGUI()
	{
		GUI.color = new Color(this.alphaFadeValue, this.alphaFadeValue, this.alphaFadeValue, this.alphaFadeValue);
		GUI.DrawTexture(new Rect(0.0f, 0.0f, (float)Screen.width, (float)Screen.height), this.whiteTexture, ScaleMode.StretchToFill);
		
		switch (this.sequence)
		{
			case 0:
				break;
			case 150:
				// Each call adds deltaTime/fadeTime, clamped to 1. With fadeTime 2 and a deltaTime
				// of 0.02, each call adds 0.01.
				this.alphaFadeValue = Mathf.Clamp01(this.alphaFadeValue + Time.deltaTime / this.fadeTime);
				
				if (this.alphaFadeValue >= 1.0f)
				{
					this.alphaFadeValue = 1.0f;
					this.sequence = 200;
				}
				break;
			case 200:
				UIManager.instance.UnlockInput();
				CustomCursor.HideCursor(false);

				// The flag is set and saved before the movie plays, so SetDelegate takes the
				// non-flashback path on later visits.
				_GameSaveLoad.GameData().triggerAnnie1FlashBackScene40 = true;
				_GameSaveLoad.Save();
				interfaceController.PlayMovie("annie1_flashback");
				break;
		}
	}

	/// <summary>
	/// Maps the hovered object's name to a cursor state, and shows a text box for some names. The
	/// checks are separate ifs, so each name is tested against every rule.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			this.showText.ShowTextBox("annie_2ndFloor");
		}
		
		if (name == "PopUp FloorBedroom" || name == "PopUp Canvas" || name == "PopUp BedAnnie" || name == "PopUp JohnLetter")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if (name == "AnimCanvas" || name == "johnLetter" || name == "piecepaper")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
		
		if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
		if (name == this.hogDressingTable.name)
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			this.showText.ShowTextBox("HOG_Dressing_Table");
		}
	}

	/// <summary>
	/// The base handler runs first. With nothing being dragged, the object was clicked and is
	/// handled by name below. With a dragged item, the click is a drop and goes to DropEvent.
	/// </summary>
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		if (interfaceController.objToDrag == null)
		{
			if (obj.name == "Cover1")
			{
				showComment.ShowComment("need_chisel");
			}
			else if(obj.name == this.hogDressingTable.name)
			{
				LoadLevel(obj);
			}
			else if(obj.name == "chiselblade")
			{
				// Clicking the chisel blade first requires all five items to be moved. The hint it
				// shows then depends on whether the glue has been applied yet.
				if (udGeser[0] && udGeser[1] && udGeser[2] && udGeser[3] && udGeser[4])
				{
					if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Obtained || _GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.None)
					{
						showComment.ShowComment("need_glue");
					}
					else if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Used1)
					{
						showComment.ShowComment("need_chisel_holder");
					}
				}
				else
				{
					showComment.ShowComment("move_item_above_first");
				}
			}
			else if (obj.name == "AnimCanvas")
			{
				// Before the knife is used, clicking the canvas only gives a hint. At Used1, the
				// click takes the music sheet: the state moves to Used2, the canvas shows frame 3,
				// and its handlers are removed so it stops reacting.
				if (_GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Obtained || _GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.None)
				{
					showComment.ShowComment("need_palette_knife");
				}
				else if (_GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Used1)
				{
					HintSystem.RemoveThisHint("Scene 40,BackgroundCanvas,PopUp Canvas");

					RefreshPopUpBlink(obj.transform.parent.parent.name);

					_GameSaveLoad.GameData().itemState.palleteKnife.itemState = ItemState.Used2;
					for(int i = 0; i < popUpButton.Length; i++)
					{
						if (popUpButton[i].name == "AnimCanvas")
						{
							popUpButton[i].transform.localPosition = new Vector3(popUpButton[i].transform.localPosition.x, popUpButton[i].transform.localPosition.y, -3f);
							popUpButton[i].SetColor(new Color(1, 1, 1, 1));
							
							UIButtonMelvato objCheck = popUpButton[i] as UIButtonMelvato;
							objCheck.gotoAndStop(3);

							popUpButton[i].RemoveInputDelegate(ChangeCursor);
							popUpButton[i].RemoveValueChangedDelegate(this.CheckDropItem);

							// A prefab copy is created only to pass to GetItem and is destroyed at
							// once. Its name is set by hand because Instantiate appends "(Clone)"
							// to the copy's name.
							UIButton itemObj = Instantiate(Resources.Load("Inventory Item/item_musicsheet1", typeof(UIButton)), new Vector3(-300f, 0f, 0f), Quaternion.identity) as UIButton;
							itemObj.name = "musicsheet1";
							
							interfaceController.GetItem(itemObj, "EmptySheet");
							Destroy(itemObj.gameObject);

							// Frees the prefab loaded through Resources now that its only instance
							// is destroyed.
							Resources.UnloadUnusedAssets();

							_GameSaveLoad.GameData().itemState.musicsheet1.itemState = ItemState.Obtained;
							_GameSaveLoad.GameData().itemState.musicsheet1.useFor = "EmptySheet";
							_GameSaveLoad.Save();

							this.bgMusicsheet.Hide(true);

							GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;

							//Journal
							if (_GameSaveLoad.GameData().itemState.musicsheet2.itemState != ItemState.None)
							{
								// Journal entry 26 is added only when musicsheet2 has also left
								// None. Whichever sheet is found second triggers the entry.
								interfaceController.UpdateJournal(26);
							}

							this.ClosePopUp();
							// Disables the canvas hotspot's collider so the empty popup cannot
							// reopen this session. PreviousScene hides the hotspot on later loads.
							for (int j = 0; j < popUp.Length; j++)
							{
								if (popUp[j].name == "PopUp Canvas")
								{
									popUp[j].GetComponent<BoxCollider>().enabled = false;
								}
							}

							break;
						}
					}
				}
			}
			else if (obj.name == "PopUp JohnLetter")
			{
				// The John letter popup opens from inside the BedAnnie popup, and only after all
				// five items are moved. The current popup closes, input is locked, and
				// WaitOpenPopJohnLetter opens the new popup after a short delay.
				if (udGeser[0] && udGeser[1] && udGeser[2] && udGeser[3] && udGeser[4])
				{
					UIManager.instance.LockInput();
					this.ClosePopUp();
					StartCoroutine("WaitOpenPopJohnLetter");
				}
				else
				{
					showComment.ShowComment("move_item_above_first");
				}

				return;
			}
			else if (obj.name == "johnLetter")
			{
				// Taking the letter sets the saved flag. If the chisel has already left None, the
				// BedAnnie popup has nothing left, so its hotspot's collider is disabled (found by
				// object name).
				_GameSaveLoad.GameData().udAmbilJohnLetterScene40 = true;

				for (int i = 0; i < popUpButton.Length; i++)
				{
					if (popUpButton[i].name == "johnLetter")
					{
						popUpButton[i].Hide(true);
					}
				}

				this.ClosePopUp();
				if (_GameSaveLoad.GameData().itemState.chisel.itemState != ItemState.None)
				{
					GameObject.Find("PopUp BedAnnie").GetComponent<BoxCollider>().enabled = false;
				}
				
				//Journal
				interfaceController.UpdateJournal(22);

				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				_GameSaveLoad.Save();
			}
			else if (obj.name == "piecepaper")
			{
				// Taking the paper piece hides it, adds journal entry 27 and saves the flag. If
				// both keys are already taken, the floor popup is empty and gets closed and
				// hidden. GetItem makes the same check for each key, so whichever of the three is
				// collected last closes the popup.
				for (int i = 0; i < popUpButton.Length; i++)
				{
					if (popUpButton[i].name == obj.name)
					{
						popUpButton[i].Hide(true);
						interfaceController.UpdateJournal(27);
						_GameSaveLoad.GameData().udAmbilPieceScene40 = true;
						_GameSaveLoad.Save();

						RefreshPopUpBlink(obj.transform.parent.parent.name);

						if (_GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.None && _GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.None)
						{
							this.ClosePopUp();

							for (int j = 0; j < popUp.Length; j++)
							{
								if (popUp[j].name == "PopUp FloorBedroom")
								{
									popUp[j].Hide(true);
								}
							}
						}

						break;
					}
				}
			}
		}
		else if (interfaceController.objToDrag != null)
		{
			// On the drop path, obj is the drop target, and its Data carries the dragged inventory
			// button.
			this.DropEvent((UIButton)obj);
		}
	}

	/// <summary>
	/// Branches on the lowercased name of the dragged item. Each accepted drop updates item states,
	/// locks input, hides the cursor, and starts a coroutine that unlocks both when its animation
	/// ends. One save at the end covers every branch that does not return early.
	/// </summary>
	public override void DropEvent(UIButton obj)
	{
		string name = string.Empty;
		UIButton objDrag = null;

		name = obj.name;
		objDrag = obj.Data as UIButton;

		print("name = " + name + ", obj = " + obj.name + ", drag = " + objDrag.name.ToLower());

		if (name == obj.name)
		{
			// The finished chisel on the floor cover sets the chisel to Used1. It reveals the
			// opened floor and keys in the background, finishes Task33 and sets Task34. It then
			// plays the chisel animation, and WaitAnimChisel removes the cover 2.5 seconds later.
			if (objDrag.name.ToLower() == "item_chisel_blade_result")
			{
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);

				_GameSaveLoad.GameData().itemState.chisel.itemState = ItemState.Used1;
				
				interfaceController.UsedItem(objDrag, _GameSaveLoad.GameData().itemState.chisel.useFor);
				HintSystem.RemoveThisHint("Scene 40,Cover1,PopUp FloorBedroom");
						
						//actionbar
				this.bgFloorOpen.Hide(false);
				this.bgPianoKey.Hide(false);
				this.bgCasketKey.Hide(false);
						
						//objective
				interfaceController.MarkObjectiveFinished("Task33");
						
				for (int i = 0; i < popUpButton.Length; i++)
				{
					if (popUpButton[i].name == "anim_chisel_blade")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<Animation>().Play();
						break;
					}
				}
						
				StartCoroutine("WaitAnimChisel");
				interfaceController.SetObjective("Task34");
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if (objDrag.name.ToLower() == "item_glue")
			{
				// The glue is accepted only after all five items are moved, and only while it is
				// still Obtained or None. Once it is Used1, a second drop changes nothing.
				if (udGeser[0] && udGeser[1] && udGeser[2] && udGeser[3] && udGeser[4])
				{
					if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Obtained || _GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.None)
					{
						UIManager.instance.LockInput();
						CustomCursor.HideCursor(true);

						_GameSaveLoad.GameData().itemState.superGlue.itemState = ItemState.Used1;
						
						interfaceController.UsedItem(objDrag, _GameSaveLoad.GameData().itemState.superGlue.useFor);
						
						for (int i = 0; i < popUpButton.Length; i++)
						{
							if (popUpButton[i].name == "glue")
							{
								popUpButton[i].Hide(false);
								popUpButton[i].GetComponent<Animation>().Play();
								break;
							}
						}
						
						StartCoroutine("WaitApplyGlue");
						RefreshPopUpBlink(obj.transform.parent.parent.name);
					}
				}
				else
				{
					// A wrong drop returns before the final save, since nothing changed.
					showStaticComment.ShowStaticComment("move_item_above_first");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			}
			else if (objDrag.name.ToLower() == "item_chiselhandle")
			{
				// The handle can be attached only after the glue (glue Used1). This finishes the
				// glue (Used2) and uses the handle. The chisel becomes Obtained for Cover1 and is
				// added to itemCollected, then WaitChiselHolder crossfades the sprites and gives
				// the item to the inventory.
				if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Obtained || _GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.None)
				{
					showStaticComment.ShowStaticComment("apply_glue_first");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
				else if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Used1)
				{
					HintSystem.RemoveThisHint("Scene 40,chiselblade,PopUp BedAnnie");

					UIManager.instance.LockInput();
					CustomCursor.HideCursor(true);

					_GameSaveLoad.GameData().itemState.superGlue.itemState = ItemState.Used2;
					_GameSaveLoad.GameData().itemState.chiselHandle.itemState = ItemState.Used1;

					interfaceController.UsedItem(objDrag, _GameSaveLoad.GameData().itemState.chiselHandle.useFor);
					
					_GameSaveLoad.GameData().itemState.chisel.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.chisel.useFor = "Cover1";
					_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_chisel_blade_result");
					
					StartCoroutine("WaitChiselHolder");
					RefreshPopUpBlink(obj.transform.parent.parent.name);
				}
			}
			else if (objDrag.name.ToLower() == "item_palette")
			{
				// Using the palette knife on the canvas sets it to Used1 and finishes Task32.
				// Task33 is set only once, guarded by isTriggerTask33, which PopUpPanelFinish also
				// sets. WaitAnimPallete then steps the canvas through its cut frames.
				HintSystem.RemoveThisHint("Scene 40,BackgroundCanvas,PopUp Canvas");
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);

				_GameSaveLoad.GameData().itemState.palleteKnife.itemState = ItemState.Used1;

				interfaceController.UsedItem(objDrag, _GameSaveLoad.GameData().itemState.palleteKnife.useFor);
				interfaceController.MarkObjectiveFinished("Task32");

				if (_GameSaveLoad.GameData().isTriggerTask33 == false)
				{
					_GameSaveLoad.GameData().isTriggerTask33 = true;
					_GameSaveLoad.Save();
					interfaceController.SetObjective("Task33");
				}

				for (int i = 0; i < popUpButton.Length; i++)
				{
					if (popUpButton[i].name == "palletteknife")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<Animation>().Play();
						break;
					}
				}

				this.bgRipped.Hide(false);
				this.bgMusicsheet.Hide(false);

				StartCoroutine("WaitAnimPallete");
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			
			_GameSaveLoad.Save();
		}
		else
		{
			base.DropEvent(obj);
		}
	}

	/// <summary>
	/// Ignored while an item is being dragged. The collider is disabled first so the same button
	/// cannot be picked up twice.
	/// </summary>
	public override void GetItem(IUIObject obj)
	{
		if (interfaceController.objToDrag != null)
			return;

		base.GetItem(obj);

		UIButton pickedItem = obj as UIButton;
		this.itemToGetNow = obj as UIButton;
		itemToGetNow.GetComponent<BoxCollider>().enabled = false;

		if (itemToGetNow.name.ToLower() == "casketkey")
		{
			HintSystem.RemoveThisHint("Scene 40,casketkey,PopUp FloorBedroom");

			// The second argument is the target this key is later used on, and the same string is
			// saved as its useFor.
			interfaceController.GetItem(itemToGetNow, "jewerlybox");
			_GameSaveLoad.GameData().itemState.casketkey.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.casketkey.useFor = "jewerlybox";

			RefreshPopUpBlink(obj.transform.parent.parent.name);

			bgCasketKey.Hide(true);

			// Closes the floor popup when this key is the last of the three floor pickups; the
			// other key and the paper piece must already be taken.
			if (_GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.None && _GameSaveLoad.GameData().udAmbilPieceScene40 == true)
			{
				this.ClosePopUp();

				for (int i = 0; i < popUp.Length; i++)
				{
					if (popUp[i].name == "PopUp FloorBedroom")
					{
						popUp[i].Hide(true);
					}
				}
			}
		}
		else if (itemToGetNow.name.ToLower() == "pianokey1")
		{
			HintSystem.RemoveThisHint("Scene 40,pianokey1,PopUp FloorBedroom");

			interfaceController.GetItem(itemToGetNow, "emptyTuts1");
			_GameSaveLoad.GameData().itemState.pianokey1.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.pianokey1.useFor = "emptyTuts1";

			RefreshPopUpBlink(obj.transform.parent.parent.name);	

			bgPianoKey.Hide(true);

			if (_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.None && _GameSaveLoad.GameData().udAmbilPieceScene40 == true)
			{
				this.ClosePopUp();

				for (int i = 0; i < popUp.Length; i++)
				{
					if (popUp[i].name == "PopUp FloorBedroom")
					{
						popUp[i].Hide(true);
					}
				}
			}
		}

		// Hides the clicked button whatever its name, after the named cases above.
		pickedItem.Hide(true);

		_GameSaveLoad.Save();
	}

	public override void SetDelegate()
	{
		base.SetDelegate();

		// On the first visit, the flashback has not played. Input is locked and the cursor hidden,
		// then WaitForZoom starts the camera sequence after 2 seconds, ending in the movie that
		// sets the flag.
		if (_GameSaveLoad.GameData().triggerAnnie1FlashBackScene40 == false)
		{
			isMainCamAnimating = true;
			
			UIManager.instance.LockInput();
			UIManager.instance.LockInput();
			CustomCursor.HideCursor(true);
			
			StartCoroutine("WaitForZoom");
		}
		else
		{
			//Journal
			interfaceController.UpdateJournal(25);

			// The dressing-table hidden-object entry stays active (sparkle, click and cursor
			// handlers) only while superGlue is None. After that, its collider is disabled.
			if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.None)
			{
				ShowParticleHOGSparkle(true);
				this.hogDressingTable.SetInputDelegate(ChangeCursor);
				this.hogDressingTable.SetValueChangedDelegate(CheckDropItem);
			}
			else if (_GameSaveLoad.GameData().itemState.superGlue.itemState != ItemState.None)
			{
				ShowParticleHOGSparkle(false);
				hogDressingTable.GetComponent<BoxCollider>().enabled = false;
			}
		
			if (_GameSaveLoad.GameData().isTriggerTask32 == false)
			{
				UIManager.instance.LockInput();
				StartCoroutine("WaitObjective");
			}

			// The flag is saved before the comments start, so the dizzy sequence runs only once.
			// Setting urutDizzy to 50 starts the LateUpdate wobble, and WaitForStaticComment is
			// polled every second from half a second on.
			if (_GameSaveLoad.GameData().triggerJessicaCommentAfterFlashBackScene40 == false)
			{
				_GameSaveLoad.GameData().triggerJessicaCommentAfterFlashBackScene40 = true;
				_GameSaveLoad.Save();

				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				
				dizzyEffect.enabled = true;
				urutDizzy = 50;
				this.InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
			}
		}
	}

	public override void RemoveDelegate()
	{
		base.RemoveDelegate();

		this.hogDressingTable.RemoveInputDelegate(ChangeCursor);
		this.hogDressingTable.RemoveValueChangedDelegate(CheckDropItem);
	}

	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}

	/// <summary>
	/// Serves every popup in the scene, since popUpButton holds the buttons of whichever popup is
	/// open. Each child is configured by name from saved state. Names not listed fall to the last
	/// else and are simply shown.
	/// </summary>
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();

		for (int i = 0; i < popUpButton.Length; i++)
		{
			// Cover2 and pianokey (not pianokey1) are visible only after the chisel opened the
			// floor.
			if (popUpButton[i].name == "Cover2" || popUpButton[i].name == "pianokey")
			{
				if (_GameSaveLoad.GameData().itemState.chisel.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
					continue;
				}
				else if (_GameSaveLoad.GameData().itemState.chisel.itemState == ItemState.Used1)
				{
					popUpButton[i].Hide(false);
					continue;
				}
			}
			else if (popUpButton[i].name == "casketkey")
			{
				if (_GameSaveLoad.GameData().itemState.casketkey.itemState != ItemState.None)
				{
					popUpButton[i].Hide(true);
				}
				else if (_GameSaveLoad.GameData().itemState.casketkey.itemState == ItemState.None)
				{
					popUpButton[i].Hide(false);
				}
			}
			else if (popUpButton[i].name == "pianokey1")
			{
				if (_GameSaveLoad.GameData().itemState.pianokey1.itemState != ItemState.None)
				{
					popUpButton[i].Hide(true);
				}
				else if (_GameSaveLoad.GameData().itemState.pianokey1.itemState == ItemState.None)
				{
					popUpButton[i].Hide(false);
				}
			}
			else if (popUpButton[i].name == "piecepaper")
			{
				if (_GameSaveLoad.GameData().udAmbilPieceScene40 == true)
				{
					popUpButton[i].Hide(true);
					continue;
				}
				else if (_GameSaveLoad.GameData().udAmbilPieceScene40 == false)
				{
					popUpButton[i].Hide(false);
					// Replaces the paper piece's collider with a fixed 100 by 100 box centred at
					// (20, -50).
					popUpButton[i].GetComponent<BoxCollider>().center = new Vector3(20f, -50f, 0f);
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(100f, 100f, 0f);

					popUpButton[i].AddInputDelegate(ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
			else if (popUpButton[i].name == "Cover1")
			{
				// The floor cover stays clickable, giving the chisel hint, until the chisel has
				// been used on it.
				if (_GameSaveLoad.GameData().itemState.chisel.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(false);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					continue;
				}
				else if (_GameSaveLoad.GameData().itemState.chisel.itemState == ItemState.Used1)
				{
					popUpButton[i].Hide(true);
					continue;
				}
			}
			else if (popUpButton[i].name == "glue")
			{
				// These animation overlays start hidden. The matching DropEvent branch shows and
				// plays them.
				popUpButton[i].Hide(true);
			}
			else if (popUpButton[i].name == "anim_chisel_blade")
			{
				popUpButton[i].Hide(true);
			}
			else if (popUpButton[i].name == "palletteknife")
			{
				popUpButton[i].Hide(true);
			}
			else if (popUpButton[i].name == "AnimCanvas")
			{
				// Opening the canvas popup adds journal entry 21. The canvas z is set to 1 before
				// the knife is used. From Used1 it is -3, showing frame 2 after the cut and frame
				// 3 after the sheet is taken.
				interfaceController.UpdateJournal(21);

				if (_GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.None || _GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Obtained)
				{
					popUpButton[i].transform.localPosition = new Vector3(popUpButton[i].transform.localPosition.x, popUpButton[i].transform.localPosition.y, 1f);
				}
				else if (_GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Used1)
				{
					popUpButton[i].transform.localPosition = new Vector3(popUpButton[i].transform.localPosition.x, popUpButton[i].transform.localPosition.y, -3f);

					UIButtonMelvato objCheck = popUpButton[i] as UIButtonMelvato;

					popUpButton[i].Hide(false);
					objCheck.gotoAndStop(2);
				}
				else if (_GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Used2)
				{
					popUpButton[i].transform.localPosition = new Vector3(popUpButton[i].transform.localPosition.x, popUpButton[i].transform.localPosition.y, -3f);
					
					UIButtonMelvato objCheck = popUpButton[i] as UIButtonMelvato;

					popUpButton[i].Hide(false);
					objCheck.gotoAndStop(3);
				}
			}
			else if (popUpButton[i].name == "chiselblade")
			{
				// The blade shows frame 0 before the glue and frame 1 after it, taking drops
				// through CheckOverDropItem. Once the handle is attached (glue Used2), it is
				// hidden.
				UIButtonMelvato objCheck = popUpButton[i] as UIButtonMelvato;

				if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Obtained || _GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.None)
				{
					objCheck.gotoAndStop(0);
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
				else if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Used1)
				{
					objCheck.gotoAndStop(1);
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
				else if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Used2)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if (popUpButton[i].name == "chisel_blade_result")
			{
				popUpButton[i].Hide(true);
			}
			else if (popUpButton[i].name == "PopUp JohnLetter")
			{
				// The letter hotspot and the letter itself stay visible and clickable only until
				// the letter is taken.
				if (_GameSaveLoad.GameData().udAmbilJohnLetterScene40 == true)
				{
					popUpButton[i].Hide(true);
				}
				else if (_GameSaveLoad.GameData().udAmbilJohnLetterScene40 == false)
				{
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
			else if (popUpButton[i].name == "johnLetter")
			{
				if (_GameSaveLoad.GameData().udAmbilJohnLetterScene40 == true)
				{
					popUpButton[i].Hide(true);
				}
				else if (_GameSaveLoad.GameData().udAmbilJohnLetterScene40 == false)
				{
					popUpButton[i].Hide(false);
					popUpButton[i].AddInputDelegate(ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
			else
			{
				popUpButton[i].Hide(false);
			}
		}
	}

	/// <summary>
	/// Runs after the popup finishes its transition in.
	/// </summary>
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);

		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "AnimCanvas")
			{
				// Before the knife is used, the canvas is shown at z -1 with alpha 0: invisible,
				// but able to take drops through CheckOverDropItem. At Used1 it switches to
				// ChangeCursor, so a plain click takes the sheet. Used2 is left as
				// SetPopUpDelegate set it.
				if (_GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.None || _GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Obtained)
				{
					popUpButton[i].transform.localPosition = new Vector3(popUpButton[i].transform.localPosition.x, popUpButton[i].transform.localPosition.y, -1f);

					popUpButton[i].Hide(false);
					popUpButton[i].SetColor(new Color(1, 1, 1, 0));

					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
				else if (_GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.Used1)
				{
					popUpButton[i].transform.localPosition = new Vector3(popUpButton[i].transform.localPosition.x, popUpButton[i].transform.localPosition.y, -3f);
					popUpButton[i].Hide(false);
					popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
					popUpButton[i].AddInputDelegate(ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}

			// The chisel animation child exists only in the floor popup, so opening that popup the
			// first time sets objective Task33.
			if (popUpButton[i].name == "anim_chisel_blade")
			{
				if (_GameSaveLoad.GameData().isTriggerTask33 == false)
				{
					_GameSaveLoad.GameData().isTriggerTask33 = true;
					_GameSaveLoad.Save();
					interfaceController.SetObjective("Task33");
				}
			}

			if (popUpButton[i].name == "chisel_blade_result")
			{
				// Starts the result sprite transparent so WaitChiselHolder can fade it in.
				popUpButton[i].SetColor(new Color(1, 1, 1, 0));
			}
		}
	}

	/// <summary>
	/// Detaches the handlers that SetPopUpDelegate or PopUpPanelFinish added to interactive
	/// children, and hides every other child.
	/// </summary>
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();

		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "Cover1")
			{
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if (popUpButton[i].name == "AnimCanvas")
			{
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
			}
			else if (popUpButton[i].name == "chiselblade")
			{
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if (popUpButton[i].name == "johnLetter")
			{
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
			}
			else if (popUpButton[i].name == "piecepaper")
			{
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				popUpButton[i].RemoveInputDelegate(ChangeCursor);
			}
			else
			{
				popUpButton[i].Hide(true);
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
	/// "Bottom Location" goes to Scene 39. The dressing table loads its hidden-object level only
	/// while superGlue is None, calling CallHOG first. Any other name does nothing.
	/// </summary>
	public override void LoadLevel(string name)
	{
		if (name == "Bottom Location")
		{
			loadName = "Scene 39";
			Application.LoadLevel(loadName);
		}
		else if(name == this.hogDressingTable.name && _GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.None)
		{
			CallHOG();

			loadName = "HOG Dressing Table";
			Application.LoadLevel(loadName);
		}
	}

	/// <summary>
	/// Polled by InvokeRepeating, it acts only once the previous static comment has finished.
	/// Cancelling and re-invoking after each comment restarts the 0.5-second and 1-second timing.
	/// Step 1 also sets urutDizzy to 80, so the wobble eases back to zero during the second
	/// comment. Step 2 stops polling, restores input and the cursor, and zeroes and disables the
	/// effect.
	/// </summary>
	void WaitForStaticComment()
	{
		if (interfaceController.showStaticComment.isDone)
		{
			if (staticCommentCount == 0)
			{
				staticCommentCount = 1;
				
				showStaticComment.ShowStaticComment("jessica_40_1", false, true);
				this.CancelInvoke("WaitForStaticComment");
				this.InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
			}
			else if (staticCommentCount == 1)
			{
				staticCommentCount = 2;
				urutDizzy = 80;

				showStaticComment.ShowStaticComment("jessica_40_2", false, true);
				this.CancelInvoke("WaitForStaticComment");
				this.InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
			}
			else if (staticCommentCount == 2)
			{
				this.CancelInvoke("WaitForStaticComment");
				CustomCursor.HideCursor(false);
				UIManager.instance.UnlockInput();
				
				dizzyEffect.displace = new Vector2(0f, 0f);
				dizzyEffect.enabled = false;
				
				urutDizzy = 0;
			}
		}
	}

	/// <summary>
	/// The finish callback of the Cover1 fade in WaitAnimChisel. It hides the cover once it is
	/// fully transparent.
	/// </summary>
	void FinishRemoveFloor(EZAnimation anim)
	{
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "Cover1")
			{
				popUpButton[i].Hide(true);
				break;
			}
		}
		
		anim.nullifySprite();
	}

	/// <summary>
	/// Moves a clicked item to its final place, but only in a set order. Items 2, 3 and 4 (indices)
	/// move freely. Item 1 needs 2 and 3 moved first, and item 0 needs 1, 2 and 4. For example,
	/// clicking index 0 first only shows a hint; the order 2, 3, 1, 4, 0 counts up to 5 and saves
	/// the flag.
	/// </summary>
	protected void geserObject(IUIObject obj)
	{
		for (int i = 0; i < maxObjGeser; i++)
		{
			if (btGeser[i].name == obj.name)
			{
				if (i == 2 || i == 3 || i == 4)
				{
					switch(i)
					{
						case 2:
							AnimatePosition.Do(btGeser[i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(72f, -250f, -5f), EZAnimation.linear, 0.5f);
							break;
						case 3:
							AnimatePosition.Do(btGeser[i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(-282f, -117f, -6f), EZAnimation.linear, 0.5f);
							break;
						case 4:
							AnimatePosition.Do(btGeser[i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(289f, -120f, -7f), EZAnimation.linear, 0.5f);
							break;
					}
					
					// Removing the handler stops a moved item being clicked again and counted
					// twice.
					btGeser[i].RemoveValueChangedDelegate(geserObject);
					
					udGeser[i] = true;
					currentCountGeser += 1;
				}
				else if (i == 0)
				{
					if (udGeser[1] && udGeser[2] && udGeser[4])
					{
						AnimatePosition.Do(btGeser[i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(311f, 105f, -3f), EZAnimation.linear, 0.5f);
						btGeser[i].RemoveValueChangedDelegate(geserObject);
						
						udGeser[i] = true;
						currentCountGeser += 1;
					}
					else
					{
						showComment.ShowComment("move_item_above_first");
					}
				}
				else if (i == 1)
				{
					if (udGeser[2] && udGeser[3])
					{
						AnimatePosition.Do(btGeser[i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(-180f, -278f, -4f), EZAnimation.linear, 0.5f);
						btGeser[i].RemoveValueChangedDelegate(geserObject);
						
						udGeser[i] = true;
						currentCountGeser += 1;
					}
					else
					{
						showComment.ShowComment("move_item_above_first");
					}
				}
				
				// All five moved: the blade's hint and the popup blink are refreshed, and the flag
				// is saved so PreviousScene snaps the items into place next time.
				if (currentCountGeser >= maxObjGeser)
				{
					HintSystem.RemoveThisHint("Scene 40,chiselblade,PopUp BedAnnie");
					RefreshPopUpBlink(obj.transform.parent.parent.name);
					_GameSaveLoad.GameData().udGeserBantalScene40 = true;
					_GameSaveLoad.Save();
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Waits 2 seconds for the chisel animation, then fades out Cover1 (hidden by
	/// FinishRemoveFloor), fades in Cover2, and reveals musicsheet and pianokey. After another 0.5
	/// seconds it stops and hides the animation and unlocks the input locked in DropEvent.
	/// </summary>
	IEnumerator WaitAnimChisel()
	{
		yield return new WaitForSeconds(2.0f);

		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "Cover1")
			{
				FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0f, null, FinishRemoveFloor);
			}
			else if (popUpButton[i].name == "Cover2")
			{
				popUpButton[i].Hide(false);
				popUpButton[i].RemoveValueChangedDelegate(this.CheckDropItem);
				FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
			}
			else if (popUpButton[i].name == "musicsheet" || popUpButton[i].name == "pianokey")
			{
				popUpButton[i].Hide(false);
			}
		}

		yield return new WaitForSeconds(0.5f);

		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "anim_chisel_blade")
			{
				popUpButton[i].GetComponent<Animation>().Stop();
				popUpButton[i].Hide(true);
				break;
			}
		}
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);

		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	/// <summary>
	/// One second after the glue animation starts, the blade switches to frame 1 (glued). One
	/// second later, the glue animation stops and is hidden, and input is unlocked.
	/// </summary>
	IEnumerator WaitApplyGlue()
	{
		
		yield return new WaitForSeconds(1.0f);
		
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "chiselblade")
			{
				UIButtonMelvato obj = popUpButton[i] as UIButtonMelvato;
				obj.gotoAndStop(1);
				break;
			}
		}
		
		yield return new WaitForSeconds(1.0f);
		
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "glue")
			{
				popUpButton[i].GetComponent<Animation>().Stop();
				popUpButton[i].Hide(true);
				break;
			}
		}
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	/// <summary>
	/// Crossfades within one second: the result fades in over 1 second, while the blade fades out
	/// over 0.5 seconds after a 0.5-second delay. Both are then hidden. If the letter is already
	/// taken, the BedAnnie popup is empty, so it closes and its hotspot hides.
	/// </summary>
	IEnumerator WaitChiselHolder()
	{
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "chisel_blade_result")
			{
				popUpButton[i].Hide(false);
				FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 1, 0f, null, nullSprite);
			}
			else if (popUpButton[i].name == "chiselblade")
			{
				FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0.5f, null, nullSprite);
			}
		}
		
		yield return new WaitForSeconds(1.0f);

		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "chisel_blade_result")
			{
				popUpButton[i].Hide(true);
			}
			else if (popUpButton[i].name == "chiselblade")
			{
				popUpButton[i].Hide(true);
			}
		}

		if (_GameSaveLoad.GameData().udAmbilJohnLetterScene40 == true)
		{
			this.ClosePopUp();

			for (int i = 0; i < popUp.Length; i++)
			{
				if (popUp[i].name == "PopUp BedAnnie")
				{
					popUp[i].Hide(true);
				}
			}
		}

		_GameSaveLoad.GameData().itemState.chisel.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.chisel.useFor = "Cover1";

		// A temporary prefab copy, renamed without "(Clone)", is passed to GetItem to add the
		// finished chisel to the inventory, then destroyed.
		UIButton item = Instantiate(Resources.Load("Inventory Item/item_chisel_blade_result", typeof(UIButton)), new Vector3(0f, 0f, 0f), Quaternion.identity) as UIButton;
		item.name = "chisel_blade_result";
		
		interfaceController.GetItem(item, "Cover1");
		Destroy(item.gameObject);
		_GameSaveLoad.Save();

		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);

		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	/// <summary>
	/// Four half-second steps: show the canvas opaque at z -3 on frame 0, then frame 1, then frame
	/// 2. At frame 2 the drop handler is swapped for ChangeCursor so a click takes the sheet. Last,
	/// the knife animation is hidden and input is unlocked.
	/// </summary>
	IEnumerator WaitAnimPallete()
	{
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "AnimCanvas")
			{
				popUpButton[i].transform.localPosition = new Vector3(popUpButton[i].transform.localPosition.x, popUpButton[i].transform.localPosition.y, -3f);

				popUpButton[i].SetColor(new Color(1, 1, 1, 1));

				UIButtonMelvato objCheck = popUpButton[i] as UIButtonMelvato;
				objCheck.gotoAndStop(0);
			}
		}

		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "AnimCanvas")
			{
				UIButtonMelvato objCheck = popUpButton[i] as UIButtonMelvato;
				objCheck.gotoAndStop(1);
			}
		}

		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "AnimCanvas")
			{
				UIButtonMelvato objCheck = popUpButton[i] as UIButtonMelvato;
				objCheck.gotoAndStop(2);

				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].AddInputDelegate(ChangeCursor);
			}
		}

		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "palletteknife")
			{
				popUpButton[i].GetComponent<Animation>().Stop();
				popUpButton[i].Hide(true);
				break;
			}
		}
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);

		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}

	/// <summary>
	/// Releases the lock taken in SetDelegate after one second. It rechecks the flag before
	/// finishing Task31 and the rest and setting Task32, so this happens only once.
	/// </summary>
	IEnumerator WaitObjective()
	{
		yield return new WaitForSeconds(1.0f);

		UIManager.instance.UnlockInput();

		if (_GameSaveLoad.GameData().isTriggerTask32 == false)
		{
			_GameSaveLoad.GameData().isTriggerTask32 = true;
			_GameSaveLoad.Save();
			
			interfaceController.MarkObjectiveFinished("Task31");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task32");
		}
	}

	/// <summary>
	/// Hands the first-visit sequence to Update after a two-second pause.
	/// </summary>
	IEnumerator WaitForZoom()
	{
		yield return new WaitForSeconds(2f);

		sequence = 400;
	}

	/// <summary>
	/// Case 400 runs once: it fades the music, plays the camera animation and starts the flashback
	/// timer, then parks at 500, a value neither Update nor OnGUI handles. WaitFlashBackAnnieToPlay
	/// later moves it to 150, which only OnGUI handles.
	/// </summary>
	void Update()
	{
		switch (this.sequence)
		{
			case 0:
				break;
			case 400:
				GameObject.Find("Prefab_BGM").GetComponent<BGM>().FadeOutBGM();
				userInterface.mainCam.GetComponent<Animation>().Play("40camera");
				StartCoroutine("WaitFlashBackAnnieToPlay");
				sequence = 500;
				break;
		}

	}

	void LateUpdate()
	{
		switch (this.urutDizzy)
		{
			case 0:
				break;
			case 50:
				urutDizzy = 60;
				break;
			case 60:
				// With 2 both axes get a new target, with 1 only x, and with 0 neither. Each new
				// target takes the sign opposite to the current displacement. For example,
				// displace.x of -0.3 gives an x target between 0.1 and 0.8.
				randArah = UnityEngine.Random.Range(0, 3);
				
				if(randArah > 0)
				{
					if (dizzyEffect.displace.x <= 0f)
					{
						randDisplace.x = UnityEngine.Random.Range(0.1f, 0.8f);
					}
					else
					{
						randDisplace.x = -UnityEngine.Random.Range(0.1f, 0.8f);
					}

					randArah--;
				}

				if(randArah > 0)
				{
					if (dizzyEffect.displace.y <= 0f)
					{
						randDisplace.y = UnityEngine.Random.Range(0.1f, 0.8f);
					}
					else
					{
						randDisplace.y = -UnityEngine.Random.Range(0.1f, 0.8f);
					}

					randArah--;
				}

				getTimer = Time.realtimeSinceStartup;
				urutDizzy = 70;
				break;
			case 70:
				// Each frame closes 0.8 times deltaTime of the remaining gap (about 1.3% at 60
				// fps). After one real second, state 60 picks a new target.
				dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, randDisplace, 0.8f * Time.deltaTime);
				if (Time.realtimeSinceStartup - getTimer >= 1.0f)
				{
					urutDizzy = 60;
				}
				break;
			case 80:
				dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, new Vector2(0f, 0f), 0.8f * Time.deltaTime);
				if (dizzyEffect.displace.x == 0f && dizzyEffect.displace.y == 0f)
				{
					dizzyEffect.enabled = false;
					urutDizzy = 0;
				}
				break;
		}
	}

	/// <summary>
	/// Opens the John letter popup by hand after 0.3 seconds. It unlocks input, shows the
	/// click-blocker wired to ClosePopUp, shows the close buttons transparent and turns on blur. It
	/// then replaces popUpManager, popUpPanel and popUpButton with this popup's objects, so
	/// SetPopUpDelegate and PopUpPanelFinish configure the letter popup rather than BedAnnie.
	/// </summary>
	System.Collections.IEnumerator WaitOpenPopJohnLetter()
	{
		yield return new WaitForSeconds(0.3f);

		UIManager.instance.UnlockInput();
		onPopUp = true;
		
		if (preventClick != null)
		{
			preventClick.Hide(false);
		}
		preventClick.SetValueChangedDelegate(ClosePopUp);
		interfaceController.PlaySFX("PopUp_Click");
		
		for (int i = 0; i < closePopUp.Length; i++)
		{
			closePopUp[i].Hide(false);
			closePopUp[i].SetColor(new Color(1, 1, 1, 0));
		}
		
		mainCam.GetComponent<BlurEffect>().iterations = 1;
		mainCam.GetComponent<BlurEffect>().enabled = true;
		
		whichPopUp = "PopUp JohnLetter";
		popUpManager = GameObject.Find("PopUp JohnLetter Manager").GetComponent<UIPanelManager>();
		popUpPanel = popUpManager.GetComponentInChildren<UIPanel>();
		popUpButton = popUpPanel.GetComponentsInChildren<UIButton>();
		
		SetPopUpDelegate();
		popUpPanel.AddTempTransitionDelegate(this.PopUpPanelFinish);
		popUpPanel.BringIn();

		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
}
