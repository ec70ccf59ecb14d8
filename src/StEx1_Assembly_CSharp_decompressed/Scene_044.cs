/*
 * Runs a scene with two drop puzzles: the files item opens an iron gate, and the wirecutter cuts a
 * tree. PreviousScene reads the saved item states and either shows the finished patches or wires
 * the gate and tree buttons to the drag-and-drop handlers. A drop goes from CheckDropItem to
 * DropEvent, which updates and saves item state, locks input and starts WaitAnimFiles or
 * WaitAnimWireCutter. That coroutine plays the animation, grants items, closes the popup and
 * unlocks input. PreviousScene hides the Up exit to Scene 46 while the files are unused, and
 * WaitAnimFiles shows it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene44 : SceneBase {

	//ironfence
	public UIButton[] btIronGate;
	/// <summary>
	/// Looked up in PreviousScene, so it is null until that runs. RemoveDelegate and
	/// WaitAnimWireCutter both use it.
	/// </summary>
	protected UIButtonMelvato btTree;

	//panel animation
	protected PackedSprite animFiles;

	/// <summary>
	/// Shown once the wirecutter has been used, both on reload and at the end of
	/// WaitAnimWireCutter.
	/// </summary>
	protected UIButton sfBgTambalWood;
	/// <summary>
	/// Shown once the files have been used, both on reload and in WaitAnimFiles.
	/// </summary>
	protected UIButton sfBgTambalPagar;

	public override void SetGameMode () 
	{
		base.SetGameMode ();
	}
	
	public override void PreviousScene () 
	{
		// Records this scene as the one the player is leaving.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 44";

		//pu pagar
		animFiles = UnityEngine.GameObject.Find("Scene 44/PopUp Gate Manager/Panel PopUp/files_animation/files").GetComponent<PackedSprite>();
		sfBgTambalPagar = UnityEngine.GameObject.Find("Scene 44/Background Manager/Panel Background/pagar_cut").GetComponent<UIButton>();

		//pu wood
		sfBgTambalWood = UnityEngine.GameObject.Find("Scene 44/Background Manager/Panel Background/tambalWood").GetComponent<UIButton>();
		btTree = UnityEngine.GameObject.Find("Scene 44/PopUp Wood Manager/Panel PopUp/tree").GetComponent<UIButtonMelvato>();
	
		//cek popup gate
		for (int i = 0; i < popUp.Length; i++) 
		{
			// The gate popup stays open only while the files are unused. In that state the gate
			// buttons accept drops and the Up exit is hidden, so the player can't pass the gate
			// until it is opened.
			if (popUp[i].name == "PopUp Gate") 
			{
				// used files
				if (_GameSaveLoad.GameData().itemState.files.itemState == ItemState.Used1) 
				{
					popUp[i].Hide(true);
					sfBgTambalPagar.Hide(false);
				} // belom dipake
				else if (_GameSaveLoad.GameData().itemState.files.itemState != ItemState.Used1)
				{
					popUp[i].Hide(false);
					animFiles.Hide(true);
					sfBgTambalPagar.Hide(true);
					//set EZAutoControl
					for (int j = 0; j < btIronGate.Length; j++)
					{
						// Added once per scene load. DropEvent and RemovePopUpDelegate remove
						// these same delegates, so a second drop on the gate does nothing.
						btIronGate[j].AddInputDelegate(CheckOverDropItem);
						btIronGate[j].AddValueChangedDelegate(CheckDropItem);
					}

					// hide location
					for (int j = 0; j < nextLocation.Length; j++)
					{
						if (nextLocation[j].name == "Up Location")
						{
							// Only the first exit named Up Location is hidden.
							nextLocation[j].Hide(true);
							break;
						}
					}
				}
			}

			//cek popup wood
			if (popUp[i].name == "PopUp Wood") 
			{
				//used wirecutter
				if (_GameSaveLoad.GameData().itemState.wirecutter.itemState == ItemState.Used1) 
				{
					// With the wirecutter used, the wood popup is hidden and the patch is shown.
					// Otherwise only the tree gets drop handlers, and the popup's visibility is
					// left as it is.
					popUp[i].Hide(true);
					sfBgTambalWood.Hide(false);
				}// belom dipake
				else if (_GameSaveLoad.GameData().itemState.wirecutter.itemState != ItemState.Used1)
				{
					btTree.AddInputDelegate(CheckOverDropItem);
					btTree.AddValueChangedDelegate(CheckDropItem);
				}
			}
		}
	}

	public override IEnumerator LoadAllSound ()
	{
		return base.LoadAllSound();
	}
	
	#region ChangeMode
	public override void SetCursorOrShowTextMode (string name) 
	{
		// Each hovered name sets its own cursor. Exits also show a text key for their destination.
		// A name that matches no case leaves the cursor unchanged.
		if (name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox ("church_cloister");
		}

		if (name == "Left Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox ("church_inside");
		}

		if (name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox ("cemetery_front");
		}

		if (name == "PopUp Gate")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}

		if (name == "PopUp Wood")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}

		if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	#endregion
	
	#region Drag & Drop

	public override void CheckDropItem (IUIObject obj) 
	{
		base.CheckDropItem (obj);

		// While an item is being dragged, the release counts as a drop. With nothing dragged,
		// clicking the gate or the tree shows a comment naming the item it needs.
		if (interfaceController.objToDrag != null)
		{
			DropEvent(obj as UIButton);
		} 
		else if (interfaceController.objToDrag == null)
		{
			//iron fence
			if (obj.name == "ironGate")
			{
				//show comment
				showComment.ShowComment ("need_files");
				return;
			}

			//tree
			if (obj.name == "tree")
			{
				//show comment
				showComment.ShowComment ("need_wirecutter");
				return;
			}
		}
	}
	
	public override void DropEvent (UIButton obj) 
	{
		string popUpName = string.Empty;
		UIButton btnDrag = null;
		
		//get string popup name
		popUpName = obj.name;
		
		//get button drag
		btnDrag = obj.Data as UIButton;
		
		// popUpName was just set from obj.name, so this block always runs and returns before
		// base.DropEvent.
		if (popUpName == obj.name)
		{
			#region item files
			if (btnDrag.name.ToLower() == "item_files")
			{
				// The files take effect only while they are Obtained. A repeated drop after they
				// are Used1 changes nothing, but the save and blink refresh below still run.
				if (_GameSaveLoad.GameData().itemState.files.itemState == ItemState.Obtained)
				{
					interfaceController.PlaySFX("S44_UseFiles");
					HintSystem.RemoveThisHint("Scene 44,ironGate,PopUp Gate,");

					//update status item
					_GameSaveLoad.GameData().itemState.files.itemState = ItemState.Used1;
					// Input stays locked from here until WaitAnimFiles ends, about 4.3 s later
					// (3.5 s + 0.8 s).
					_GameSaveLoad.GameData().itemState.files.useFor = "ironGate";

					UIManager.instance.LockInput();
					
					//hide cursor
					CustomCursor.HideCursor(true);

					//show anim files
					animFiles.Hide(false);
					animFiles.GetComponent<Animation>().playAutomatically = true;
					animFiles.GetComponent<Animation>().Play();

					//remove check for drag & drop
					for (int i = 0; i < btIronGate.Length; i++)
					{
						// Detaching the handlers now stops the gate from taking another drop
						// during the animation.
						btIronGate[i].RemoveInputDelegate(CheckOverDropItem);
						btIronGate[i].RemoveValueChangedDelegate(CheckDropItem);
					}

					//hide item on inventory
					StartCoroutine(WaitAnimFiles());
					interfaceController.UsedItem(btnDrag, _GameSaveLoad.GameData().itemState.files.useFor);
				}
			}
			#endregion
			//item wire cutter
			else if (btnDrag.name.ToLower() == "item_wirecutter")
			{
				interfaceController.PlaySFX("S44_UseWireCutter");
				HintSystem.RemoveThisHint("Scene 44,tree,PopUp Wood");

				//update status item
				_GameSaveLoad.GameData().itemState.wirecutter.itemState = ItemState.Used1;

				//hide item on inventory
				interfaceController.UsedItem(btnDrag, _GameSaveLoad.GameData().itemState.wirecutter.useFor);

				UIManager.instance.LockInput();
				
				//hide cursor
				CustomCursor.HideCursor(true);
				
				//update item state
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected,"item_wire");
				_GameSaveLoad.GameData().itemState.wire.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.wire.useFor = "rake_result";
				
				//update item state
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected,"item_cemeterywood");
				_GameSaveLoad.GameData().itemState.board1.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.board1.useFor = "ladderSyal";
				
				// The wirecutter sprite starts fully transparent and fades in over 0.5 s.
				// WaitAnimWireCutter starts animating it 0.6 s later.
				for (int i = 0; i < popUpButton.Length; i++)
				{
					if (popUpButton[i].name == "wirecutter")
					{
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo, 
						              new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 
						              EZAnimation.linear, 0.5f, 0, null, nullSprite);
						break;
					}
				}

				//start animation wirecutter
				StartCoroutine(WaitAnimWireCutter());
			}

			//save
			_GameSaveLoad.Save();

			// Passes the drop target's grandparent name to the blink refresh.
			RefreshPopUpBlink(obj.transform.parent.parent.name);

			return;
		}

		base.DropEvent (obj);
	}
	#endregion
		
	#region Button Click / GetItem
	public override void GetItem (IUIObject obj) 
	{
		base.GetItem (obj);
	}
	#endregion
	
	#region Button Delegate
	//set all delegate
	public override void SetDelegate ()
	{
		base.SetDelegate ();
	}
	
	//remove all delegate
	public override void RemoveDelegate ()
	{
		base.RemoveDelegate ();

		//tree
		btTree.RemoveInputDelegate(CheckOverDropItem);
		btTree.RemoveValueChangedDelegate(CheckDropItem);

		for (int i = 0; i < btIronGate.Length; i++)
		{
			btIronGate[i].RemoveInputDelegate(CheckOverDropItem);
			btIronGate[i].RemoveValueChangedDelegate(CheckDropItem);
		}
	}
	#endregion
	
	#region PopUp
	public override void ShowPopUp (IUIObject obj) 
	{
		base.ShowPopUp (obj);

		for (int i = 0; i < popUpButton.Length; i++)
		{
			#region tree
			// The local btTree hides the field of the same name. Each language picks an even frame
			// for the uncut tree (EN shows frame 4). WaitAnimWireCutter later shows the next odd
			// frame (EN: 5). A language not listed leaves the frame unchanged.
			if (popUpButton[i].name == "tree")
			{
				UIButtonMelvato btTree = popUpButton[i] as UIButtonMelvato;
				
				switch (GlobalDefines.Instance.GAME_LANGUAGE)
				{
				case "BR":
					btTree.gotoAndStop(0);
					break;
					
				case "DE":
					btTree.gotoAndStop(2);
					break;
					
				case "EN":
					btTree.gotoAndStop(4);
					break;
					
				case "ES":
					btTree.gotoAndStop(6);
					break;
					
				case "FR":
					btTree.gotoAndStop(8);
					break;
					
				case "IT":
					btTree.gotoAndStop(10);
					break;
					
				case "JA":
					btTree.gotoAndStop(12);
					break;
					
				case "NL":
					btTree.gotoAndStop(14);
					break;
				}
			}
			#endregion
		}
	}
	
	//set delegate when popup is open
	public override void SetPopUpDelegate ()
	{
		base.SetPopUpDelegate ();

		for (int i = 0; i < popUpButton.Length; i++)
		{
			// The gate popup button accepts drops while the popup is open. tiang_jatuh and
			// wirecutter start hidden, and the coroutines fade them in.
			if (popUpButton[i].name == "PopUp Gate")
			{
				//set EZAutoControl
				popUpButton[i].AddInputDelegate(CheckOverDropItem);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
			else if (popUpButton[i].name == "tiang_jatuh")
			{
				popUpButton[i].Hide(true);
			}
			else if (popUpButton[i].name == "wirecutter")
			{
				popUpButton[i].Hide(true);
			}
		}
	}
	
	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision) 
	{
		base.PopUpPanelFinish (panel, transision);

		// The journal is updated only when the first popup button sits under PopUp Gate Manager,
		// which is how this code tells that the gate popup has opened.
		if (popUpButton[0].transform.parent.parent.name == "PopUp Gate Manager")
		{
			interfaceController.UpdateJournal(33);
		}
	}
	
	//remove delegate when popup is close
	public override void RemovePopUpDelegate () 
	{
		base.RemovePopUpDelegate ();

		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "PopUp Gate")
			{
				//set EZAutoControl
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				
				// Closing the gate popup also detaches the gate buttons' handlers added in
				// PreviousScene.
				for (int j = 0; j < btIronGate.Length; j++)
				{
					btIronGate[j].RemoveInputDelegate(CheckOverDropItem);
					btIronGate[j].RemoveValueChangedDelegate(CheckDropItem);
				}
			}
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
	#endregion
	
	public override void LoadLevel (string name)
	{
		if (name == "Bottom Location")
		{
			loadName = "Scene 42";
			// Each exit name maps to one scene. Up Location can be reached only after
			// WaitAnimFiles has shown it.
			Application.LoadLevel(loadName);
		}
		
		if (name == "Left Location") 
		{
			loadName = "Scene 45";
			Application.LoadLevel(loadName);
		}

		if (name == "Up Location")
		{
			loadName = "Scene 46";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}

	#region YIELD RETURN
	IEnumerator WaitAnimFiles()
	{
		// Gives the file animation 3.5 s to play before the gate is removed.
		yield return new WaitForSeconds(3.5f);
		animFiles.GetComponent<Animation>().Stop();
		animFiles.Hide(true);

		//hide ironGate
		btIronGate[0].gameObject.SetActive(false);
		btIronGate[1].gameObject.SetActive(false);
		// The gate objects are switched off here, then the fallen tiang_jatuh sprite fades in from
		// transparent over 0.5 s.
		btIronGate[2].gameObject.SetActive(false);

		//show popup
		sfBgTambalPagar.Hide(false);
		for (int i = 0; i < btIronGate.Length; i++) 
		{
			FadeSprite.Do(btIronGate[i], EZAnimation.ANIM_MODE.To, 
			              new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0, null, nullSprite);
		}
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "tiang_jatuh")
			{
				popUpButton[i].Hide(false);
				FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.FromTo, 
				              new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 
				              EZAnimation.linear, 0.5f, 0, null, nullSprite);
				break;;
			}
		}
		
		// After a further 0.8 s the Up exit is shown, the popup closes, and input and cursor are
		// restored to match the lock set in DropEvent.
		yield return new WaitForSeconds(0.8f);

		//show next location
		for (int i = 0; i < nextLocation.Length; i++)
		{
			if (nextLocation[i].name == "Up Location")
			{
				nextLocation[i].Hide(false);
				break;
			}
		}

		ClosePopUp();

		UIManager.instance.UnlockInput();
		
		//show cursor
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;	
	}
	
	IEnumerator WaitAnimWireCutter ()
	{
		// Timeline after the drop: 0.6 s, cutter animates; +0.5 s, sound and cut-tree frame; +0.5
		// s, cutter moves to the inventory corner and animates; +0.5 s, tree and cutter hide; +0.3
		// s, items are granted. That is 2.4 s in total.
		yield return new WaitForSeconds(0.6f);
		
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "wirecutter")
			{
				UIButtonMelvato btMelvato = popUpButton[i] as UIButtonMelvato;
				btMelvato.playAnimCode(0);
				break;
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		interfaceController.PlaySFX("S44_UseWireCutter");
		
		//ganti animasi tree cutted
		switch (GlobalDefines.Instance.GAME_LANGUAGE)
		{
		case "BR":
			btTree.gotoAndStop(1);
			break;
			
		case "DE":
			btTree.gotoAndStop(3);
			break;
			
		case "EN":
			btTree.gotoAndStop(5);
			break;
			
		case "ES":
			btTree.gotoAndStop(7);
			break;
			
		case "FR":
			btTree.gotoAndStop(9);
			break;
			
		case "IT":
			btTree.gotoAndStop(11);
			break;
			
		case "JA":
			btTree.gotoAndStop(13);
			break;
			
		case "NL":
			btTree.gotoAndStop(15);
			break;
		}
		
		//animasi button tree
		btTree.transform.localPosition = new Vector3(34.5f, -64, -3);
		
		//animasi wire cutter ke inventory
		for (int i = 0; i < popUpButton.Length; i++) 
		{
			if (popUpButton[i].name == "wirecutter")
			{
				UIButtonMelvato btMelvato = popUpButton[i] as UIButtonMelvato;
				btMelvato.gotoAndStop(0);
				AnimatePosition.Do(popUpButton[i].gameObject, EZAnimation.ANIM_MODE.To, 
			              		   new Vector3(170, -115, -5), EZAnimation.linear, 0.5f, 0, null, null);
			              
				break;
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		
		for (int i = 0; i < popUpButton.Length; i++) 
		{
			if (popUpButton[i].name == "wirecutter")
			{
				UIButtonMelvato btMelvato = popUpButton[i] as UIButtonMelvato;
				btMelvato.playAnimCode(0);
				break;
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		
		btTree.Hide(true);
		
		//immediatly close popUpButton
		for (int i = 0; i < popUpButton.Length; i++) 
		{
			if (popUpButton[i].name == "wirecutter")
			{
				popUpButton[i].Hide(true);
				break;
			}
		}
		
		yield return new WaitForSeconds(0.3f);
		
		//item to get
		UIButton wire = Instantiate(Resources.Load("Inventory Item/item_wire", typeof(UIButton)), 
		                             new Vector3(-300, 0, 0), Quaternion.identity) as UIButton;
		wire.name = "wire";
		string useFor = "rake_result";
		
		//get wire item
		interfaceController.GetItem(wire, useFor);

		//update item state
		_GameSaveLoad.GameData().itemState.wire.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.wire.useFor = useFor;
		
		//destroy item
		Destroy(wire.gameObject);
		Resources.UnloadUnusedAssets();

		//item to get
		UIButton cemWood = Instantiate(Resources.Load("Inventory Item/item_cemeterywood", typeof(UIButton)), 
		                             new Vector3(-300, 0, 0), Quaternion.identity) as UIButton;
		cemWood.name = "cemeterywood";
		useFor = "ladderSyal";
		
		//get cemetery wood item
		interfaceController.GetItem(cemWood, useFor);

		//update item state
		_GameSaveLoad.GameData().itemState.board1.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.board1.useFor = useFor;
		
		//destroy item
		Destroy(cemWood.gameObject);
		Resources.UnloadUnusedAssets();
	
		//show bg tambal wood
		sfBgTambalWood.Hide(false);
		
		//close popup
		ClosePopUp();
		// Besides ClosePopUp, the PopUp Wood object itself is hidden, so the finished puzzle can't
		// be reopened.
		for (int i = 0; i < popUp.Length; i++) 
		{
			if (popUp[i].name == "PopUp Wood")
			{
				popUp[i].Hide(true);
				break;
			}
		} 
		
		UIManager.instance.UnlockInput();
		
		//show cursor
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;	
	}
	#endregion
}
