/*
 * Runs one location of the game: it wires the location's exits and a HOG entry button, and drives
 * a vase close-up popup in which the player scrapes a wall, places a code piece, traces it with a
 * pencil and picks up items. Progress lives in the saved item states from
 * _GameSaveLoad.GameData(), which the handlers read to choose a branch and write back with Save.
 * PreviousScene must run first, since it looks up the three button fields that later handlers use
 * by name. Drops reach DropEvent through CheckDropItem, and the scrape and pencil steps lock input
 * and hand off to coroutines that unlock it when their timed animation ends. The vase popup is
 * hidden once both the code step and the second piano key are done; this is checked on load, on
 * picking up the key and at the end of the pencil step.
 */
using System;
using System.Collections;
using UnityEngine;

public class Scene37 : SceneBase
{
	/// <summary>
	/// Entry button for the HOG Annie Living Room level; it is shown with a sparkle only while the
	/// soup dialog flag is set and palleteKnife is NotYet.
	/// </summary>
	protected UIButton hogAnnieLivingRoom;	
	/// <summary>
	/// Code overlay in the vase popup; its frame shows what sits on the wall: 0 after the code
	/// blank is placed, 3 after codebox2, then 2 or 1 once the pencil step ends for those two
	/// cases.
	/// </summary>
	protected UIButtonMelvato btCodeBox;
	/// <summary>
	/// Scraped-wall overlay, set to frame 0 and then frame 1 during the scrape and left at frame 1
	/// while wallscraper is Used1 or Used2. Each place that shows it also turns its collider off,
	/// so it does not take clicks.
	/// </summary>
	protected UIButtonMelvato btAnimWall;

	public Scene37()
	{
		
	}

	public override void SetGameMode ()
	{
		base.SetGameMode();
	}

	public override void PreviousScene ()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 37";
		
		// The lookups use full hierarchy paths, so a renamed or moved object makes Find return
		// null and GetComponent throw. Every later handler depends on these fields.
		hogAnnieLivingRoom = GameObject.Find("Scene 37/Background Manager/Panel Background/HOG Annie Living Room").GetComponent<UIButton>();
		btCodeBox = GameObject.Find("Scene 37/PopUp Vase Manager/Panel PopUp/note").GetComponent<UIButtonMelvato>();
		btAnimWall = GameObject.Find("Scene 37/PopUp Vase Manager/Panel PopUp/animWall").GetComponent<UIButtonMelvato>();
		
		// The 200x200 collider makes the HOG entry clickable only after the
		// triggerDialogHansForSoupScene33 flag is set and while the palette knife has not been
		// taken.
		if( _GameSaveLoad.GameData().triggerDialogHansForSoupScene33 == true )
		{
			if( _GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.NotYet )
			{
				ShowParticleHOGSparkle(true);

				hogAnnieLivingRoom.Hide(false);
				hogAnnieLivingRoom.GetComponent<BoxCollider>().enabled = true;
				hogAnnieLivingRoom.GetComponent<BoxCollider>().size = new Vector3(200.0f, 200.0f, 0.0f);
			}
		}
		
		// The vase popup is hidden on arrival when a code result (codePaper or codeBox1) is held
		// and pianokey2 is taken. Example: codeBox1 Obtained and pianokey2 Obtained hides it;
		// codeBox1 NotYet leaves it shown.
		if( _GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.NotYet ||
			_GameSaveLoad.GameData().itemState.codeBox1.itemState != ItemState.NotYet )
		{
			if( _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.NotYet )
			{
				for( int i = 0; i < popUp.Length; i++ )
				{
					if( popUp[i].name == "PopUp Vase" )
					{
						popUp[i].Hide(true);
						break;
					}
				}
			}
		}
		
		// A code blank carried in the inventory is tagged again for use on the wall each time the
		// scene loads, then saved.
		if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Obtained )
		{
			_GameSaveLoad.GameData().itemState.codeBlank.useFor = "wall";
			_GameSaveLoad.Save();
		}
	}
	
	public override IEnumerator LoadAllSound ()
	{
		return base.LoadAllSound();
	}

	/// <summary>
	/// Hover handler: each matched name sets the cursor shape and, for exits and the HOG entry, a
	/// caption key. The checks are separate ifs, so a name that matches none leaves the cursor
	/// unchanged.
	/// </summary>
	public override void SetCursorOrShowTextMode (string name)
	{
		if (name == "Bottom Location") 
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("annie_door");
		}
		if (name == "Up Location") 
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("annie_2ndFloor");
		}
		if (name == "Left Location") 
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox( "annie_office" );
		}
		if (name == "PopUp Vase") 
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		// Compares against the field's name, so it relies on PreviousScene having assigned
		// hogAnnieLivingRoom.
		if( name == hogAnnieLivingRoom.name )
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			showText.ShowTextBox( "HOG_Annie_Living_Room" );
		}
	}

	/// <summary>
	/// Single entry point for both dropping a dragged item and plain clicks. With an item in hand
	/// it forwards to DropEvent; otherwise it gives hint comments for the wall and the code
	/// overlay, or opens the HOG level.
	/// </summary>
	public override void CheckDropItem (IUIObject obj)
	{
		base.CheckDropItem (obj);

		if (interfaceController.objToDrag != null) 
		{
			DropEvent( (UIButton)obj );
		}
		else if (interfaceController.objToDrag == null) 
		{
			// Clicking the wall while holding an unused scraper gives need_wallscraper. After
			// scraping, if no code piece has been traced yet, it prompts place_paper. Any other
			// wallscraper state says nothing.
			if( obj.name == "wall" )
			{
				if( _GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Obtained )
				{
					showComment.ShowComment( "need_wallscraper" );
				}			
				else if( _GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Used1 )
				{
					if( _GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.NotYet &&
						_GameSaveLoad.GameData().itemState.codeBox1.itemState == ItemState.NotYet )
					{
						showComment.ShowComment( "place_paper" );
					}

				}
			}
			else if( obj.name == btCodeBox.name )
			{
				// Clicking the placed code before it is traced prompts for a pencil; after tracing
				// it says nothing.
				if( _GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.NotYet &&
					_GameSaveLoad.GameData().itemState.codeBox1.itemState == ItemState.NotYet )
				{
					showComment.ShowComment( "need_pencil" );
				}
			}			
			else if( obj.name == hogAnnieLivingRoom.name )
			{
				LoadLevel( obj );
			}
		}
	}

	/// <summary>
	/// Applies the dragged item (obj.Data) to the popup button it was dropped on (obj). Each
	/// accepted item updates the saved item states and the visible overlays. The drops follow this
	/// order: wallscraper, then codeblank or codebox2, then pencil. Item names are compared in
	/// lower case, so the case of prefab names does not matter.
	/// </summary>
	public override void DropEvent (UIButton obj)
	{
		string objName = String.Empty;
		UIButton objData = null;
		
		objName = obj.name;
		// Data is expected to hold the dragged inventory UIButton; every branch below reads its
		// name.
		objData = obj.Data as UIButton;
		
		if( objData.name.ToLower() == "item_codeblank" && _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Obtained )
		{
			objName = obj.name;
		}		
		
		if( objName == obj.name ) 
		{
			// Scraping: the scraper becomes Used1, and input is locked and the cursor hidden while
			// anim_wallscraper plays. WaitAnimWallScraper restores both after about 2.5 seconds
			// (1.15 + 0.25 + 1.1).
			if (objData.name.ToLower () == "item_wallscraper") 
			{
				interfaceController.UpdateJournal( 19 );

				_GameSaveLoad.GameData().itemState.wallscraper.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().itemState.wallscraper.useFor = "wall";
				
				interfaceController.UsedItem ((UIButton)objData, _GameSaveLoad.GameData().itemState.wallscraper.useFor);
				UIManager.instance.LockInput ();
				CustomCursor.HideCursor (true);
				
				for( int i = 0; i < popUpButton.Length; i++ )
				{
					if( popUpButton[i].name == "anim_wallscraper" )
					{
						popUpButton[i].Hide(false);
						
						popUpButton[i].GetComponent<Animation>().Play();
						break;
					}
				}
				
				StartCoroutine( WaitAnimWallScraper() );
				
				RefreshPopUpBlink( obj.transform.parent.parent.name ); //-- reset blinking
			}
			else if (objData.name.ToLower () == "item_codeblank") 
			{
				// A code piece is accepted only once the wall is scraped (Used1). Used3 marks the
				// blank as placed and btCodeBox frame 0 shows it. The overlay then gets its own
				// hover and click delegates so a pencil can be dropped on it.
				if( _GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Used1 ) 
				{
					HintSystem.RemoveThisHint("Scene 37,wall,PopUp Vase");

					_GameSaveLoad.GameData().itemState.codeBlank.itemState = ItemState.Used3;
					
					interfaceController.UsedItem ((UIButton)objData, _GameSaveLoad.GameData().itemState.codeBlank.useFor);

					btCodeBox.Hide(false);
					btCodeBox.gotoAndStop(0);
					// change the cursor mode after the item is used
					btCodeBox.AddInputDelegate ( CheckOverDropItem );
					btCodeBox.AddValueChangedDelegate ( CheckDropItem );
					
					RefreshPopUpBlink( obj.transform.parent.parent.name ); //-- reset blinking
				}
				// incorrect item -> acts as normal items
				else if( _GameSaveLoad.GameData().itemState.wallscraper.itemState != ItemState.Used1 )
				{
					// The early return skips the save at the end of the method, since nothing
					// changed.
					showStaticComment.ShowStaticComment( "need_wallscraper", false, true );
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			}
			else if (objData.name.ToLower () == "item_codebox2") 
			{
				// Works like the blank but for codebox2: codeBlank becomes Used4, which later
				// steers the pencil step to the paper result, and the overlay shows frame 3.
				if( _GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Used1 ) 
				{
					HintSystem.RemoveThisHint("Scene 37,wall,PopUp Vase");

					_GameSaveLoad.GameData().itemState.codeBlank.itemState = ItemState.Used4;
					_GameSaveLoad.GameData().itemState.codeBox2.itemState = ItemState.Used1;
					
					interfaceController.UsedItem ((UIButton)objData, _GameSaveLoad.GameData().itemState.codeBox2.useFor);

					btCodeBox.Hide(false);
					btCodeBox.gotoAndStop(3);
					// change the cursor mode after the item is used
					btCodeBox.AddInputDelegate ( CheckOverDropItem );
					btCodeBox.AddValueChangedDelegate ( CheckDropItem );

					RefreshPopUpBlink( obj.transform.parent.parent.name ); //-- reset blinking
				}
				// incorrect item -> acts as normal items
				else if( _GameSaveLoad.GameData().itemState.wallscraper.itemState != ItemState.Used1 )
				{
					showStaticComment.ShowStaticComment( "need_wallscraper", false, true );
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			}
			else if ( objData.name.ToLower () == "item_pencil" )
			{
				// The pencil step branches on what was placed. Used3 (blank) yields codeBox1 and
				// puts the pencil back in itemCollected; Used4 (codebox2) yields codePaper only.
				// In any other codeBlank state the drop does nothing except reach the save at the
				// end.
				if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used3 ) 
				{
					UIManager.instance.LockInput ();
					CustomCursor.HideCursor (true);
					
					HintSystem.RemoveThisHint("Scene 37,note,PopUp Vase");
					
					interfaceController.UsedItem ((UIButton)objData, _GameSaveLoad.GameData().itemState.pencil.useFor);
					
					// Inside this branch codeBlank is Used3, so only the codeBox1 arm runs. The
					// Used4 branch below repeats the same pair of checks, and there the other arm
					// runs.
					if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used4 )
					{
						_GameSaveLoad.GameData().itemState.codePaper.itemState = ItemState.Obtained;
						_GameSaveLoad.GameData().itemState.codePaper.useFor = "paper";
					}
					else if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used3 )
					{
						_GameSaveLoad.GameData().itemState.codeBox1.itemState = ItemState.Obtained;
						_GameSaveLoad.GameData().itemState.codeBox1.useFor = "code";
					}
					
					_GameSaveLoad.GameData().itemState.wallscraper.itemState = ItemState.Used2;
					
					if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used4 )
					{
						_GameSaveLoad.GameData().itemCollected = Module.AddItem( _GameSaveLoad.GameData().itemCollected, "item_codepaper" );
					}
					else if ( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used3 )
					{
						_GameSaveLoad.GameData().itemCollected = Module.AddItem( _GameSaveLoad.GameData().itemCollected, "item_codebox1" );
						_GameSaveLoad.GameData().itemCollected = Module.AddItem( _GameSaveLoad.GameData().itemCollected, "item_pencil" );
					}
					
					// The result is saved before the pencil animation runs. WaitAnimPencil writes
					// the same states again, hands out the items after about 5.5 seconds, then
					// unlocks input.
					_GameSaveLoad.Save();

					for( int i = 0; i < popUpButton.Length; i++ )
					{
						if( popUpButton[i].name == "pencil" )
						{
							popUpButton[i].Hide(false);
							// The pencil starts at alpha 0 and fades to full over 0.4 seconds,
							// before WaitAnimPencil plays its animation at 0.5 seconds.
							popUpButton[i].SetColor( new Color( 1.0f, 1.0f, 1.0f, 0.0f ) );
							FadeSprite.Do( popUpButton[i],
							              EZAnimation.ANIM_MODE.By,
							              new Color( 1.0f, 1.0f, 1.0f, 0.0f ),
							              new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 
							              EZAnimation.linear,
							              .4f,
							              0f,
							              null,
							              nullSprite );
							break;
						}
					}
					StartCoroutine (WaitAnimPencil ());
					RefreshPopUpBlink( obj.transform.parent.parent.name ); //-- reset blinking
				}
				else if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used4 ) 
				{
					// Same steps as the Used3 branch, but the fade comes before the state writes;
					// the result here is codePaper only, with no pencil returned.
					UIManager.instance.LockInput ();
					CustomCursor.HideCursor (true);
					
					HintSystem.RemoveThisHint("Scene 37,note,PopUp Vase");
					
					interfaceController.UsedItem ((UIButton)objData, _GameSaveLoad.GameData().itemState.pencil.useFor);

					for( int i = 0; i < popUpButton.Length; i++ )
					{
						if( popUpButton[i].name == "pencil" )
						{
							popUpButton[i].Hide(false);
							popUpButton[i].SetColor( new Color( 1.0f, 1.0f, 1.0f, 0.0f ) );
							FadeSprite.Do( popUpButton[i],
							              EZAnimation.ANIM_MODE.By,
							              new Color( 1.0f, 1.0f, 1.0f, 0.0f ),
							              new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 
							              EZAnimation.linear,
							              .4f,
							              0f,
							              null,
							              nullSprite );
							break;
						}
					}

					if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used4 )
					{
						_GameSaveLoad.GameData().itemState.codePaper.itemState = ItemState.Obtained;
						_GameSaveLoad.GameData().itemState.codePaper.useFor = "paper";
					}
					else if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used3 )
					{
						_GameSaveLoad.GameData().itemState.codeBox1.itemState = ItemState.Obtained;
						_GameSaveLoad.GameData().itemState.codeBox1.useFor = "code";
					}
					
					_GameSaveLoad.GameData().itemState.wallscraper.itemState = ItemState.Used2;
					
					if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used4 )
					{
						_GameSaveLoad.GameData().itemCollected = Module.AddItem( _GameSaveLoad.GameData().itemCollected, "item_codepaper" );
					}
					else if ( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used3 )
					{
						_GameSaveLoad.GameData().itemCollected = Module.AddItem( _GameSaveLoad.GameData().itemCollected, "item_codebox1" );
						_GameSaveLoad.GameData().itemCollected = Module.AddItem( _GameSaveLoad.GameData().itemCollected, "item_pencil" );
					}
					
					_GameSaveLoad.Save();
					
					StartCoroutine (WaitAnimPencil ());

					RefreshPopUpBlink( obj.transform.parent.parent.name );
				}
			}
			
			// Saves after any accepted drop; the wrong-item branches return before reaching this.
			_GameSaveLoad.Save ();
		}
		else
		{
			base.DropEvent( obj );
		}
	}	
	
	/// <summary>
	/// Picks up a popup item by click. Clicks are ignored while an item is being dragged, and the
	/// item's collider is disabled so it cannot be picked up twice. Any item is hidden and the game
	/// saved, but only codeblank and pianokey2 change item states.
	/// </summary>
	public override void GetItem (IUIObject obj)
	{
		if (interfaceController.objToDrag != null)
			return;
		
		base.GetItem (obj);
		
		UIButton objTemp = obj as UIButton;
		itemToGetNow = obj as UIButton;
		itemToGetNow.GetComponent<BoxCollider>().enabled = false;
		
		if( itemToGetNow.name.ToLower() == "codeblank" )
		{
			HintSystem.RemoveThisHint("Scene 37,codeBlank,PopUp Vase");

			interfaceController.GetItem (itemToGetNow, "wall");
			_GameSaveLoad.GameData().itemState.codeBlank.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.codeBlank.useFor = "wall";

			RefreshPopUpBlink( obj.transform.parent.parent.name ); //-- reset blinking
		}
		else if( itemToGetNow.name.ToLower() == "pianokey2" )
		{
			HintSystem.RemoveThisHint("Scene 37,pianokey2,PopUp Vase");

			interfaceController.GetItem (itemToGetNow, "emptyTuts2");
			_GameSaveLoad.GameData().itemState.pianokey2.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.pianokey2.useFor = "emptyTuts2";
			
			RefreshPopUpBlink( obj.transform.parent.parent.name ); //-- reset blinking
			
			// Whichever of the code step and the key pickup finishes last closes the vase. Here
			// the key has just been taken, so the vase closes if a code result is already held;
			// WaitAnimPencil checks the reverse case.
			if( _GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.NotYet ||
				_GameSaveLoad.GameData().itemState.codeBox1.itemState != ItemState.NotYet )
			{
				ClosePopUp();
				
				for( int i = 0; i < popUp.Length; i++ )
				{
					if( popUp[i].name == "PopUp Vase" )
					{
						popUp[i].Hide(true);
						break;
					}
				}
			}
		}
		
		objTemp.Hide (true);
		_GameSaveLoad.Save ();
	}	
	
	/// <summary>
	/// The HOG entry gets its delegates only while the palette knife is NotYet, which matches when
	/// PreviousScene shows it.
	/// </summary>
	public override void SetDelegate ()
	{
		base.SetDelegate ();
		
		if( _GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.NotYet )
		{
			hogAnnieLivingRoom.SetInputDelegate( ChangeCursor );
			hogAnnieLivingRoom.SetValueChangedDelegate( CheckDropItem );
		}

	}
	
	public override void RemoveDelegate ()
	{
		base.RemoveDelegate ();

		hogAnnieLivingRoom.RemoveInputDelegate( ChangeCursor );
		hogAnnieLivingRoom.RemoveValueChangedDelegate( CheckDropItem );

		btCodeBox.RemoveInputDelegate( CheckOverDropItem );
		btCodeBox.RemoveValueChangedDelegate( CheckDropItem );
	}

	public override void ShowPopUp (IUIObject obj)
	{
		base.ShowPopUp (obj);
	}	

	/// <summary>
	/// Rebuilds the vase popup from the saved states each time its delegates are set, so reopening
	/// or reloading shows the right step. Children are matched by name; children with other names
	/// keep whatever the base class set.
	/// </summary>
	public override void SetPopUpDelegate ()
	{
		base.SetPopUpDelegate ();
		
		for( int i = 0; i < popUpButton.Length; i++ )
		{			
			// The wall depends on the wallscraper state. Obtained makes the plain wall a 150x300
			// drop target. Used1 keeps it a target and shows the scraped overlay. Used2 shows the
			// overlay and disables the wall. NotYet leaves the wall unchanged.
			if( popUpButton[i].name == "wall" )
			{
				if( _GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Obtained )
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(150.0f, 300.0f, 0.0f );
					
					popUpButton[i].AddInputDelegate( CheckOverDropItem );
					popUpButton[i].AddValueChangedDelegate( CheckDropItem );
					
					btAnimWall.Hide(true);
				}
				else if( _GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Used1 )
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(150.0f, 300.0f, 0.0f );
					
					popUpButton[i].AddInputDelegate( CheckOverDropItem );
					popUpButton[i].AddValueChangedDelegate( CheckDropItem );

					btAnimWall.Hide(false);
					btAnimWall.GetComponent<BoxCollider>().enabled = false;
					btAnimWall.gotoAndStop(1);					
				}
				else if( _GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Used2 )
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					btAnimWall.Hide(false);
					btAnimWall.GetComponent<BoxCollider>().enabled = false;
					btAnimWall.gotoAndStop(1);
				}
			}
			else if( popUpButton[i].name == "anim_wallscraper" )
			{
				popUpButton[i].Hide(true);
			}
			else if( popUpButton[i].name == btCodeBox.name )
			{
				// The code overlay shows only while its piece is placed but not yet traced. Used3
				// with codeBox1 NotYet shows frame 0, and Used4 with codePaper NotYet shows frame
				// 3; every other combination hides it.
				if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used3 )
				{
					if( _GameSaveLoad.GameData().itemState.codeBox1.itemState == ItemState.NotYet ) //-- codebox has not been obtained yet
					{
						popUpButton[i].Hide(false);
						// change the cursor mode after the item is used
						popUpButton[i].AddInputDelegate ( CheckOverDropItem );
						popUpButton[i].AddValueChangedDelegate ( CheckDropItem );
						btCodeBox.gotoAndStop( 0 );
					}
					else if( _GameSaveLoad.GameData().itemState.codeBox1.itemState != ItemState.NotYet ) //-- codebox has already obtained
					{
						popUpButton[i].Hide(true);
					}
				}
				else if( _GameSaveLoad.GameData().itemState.codeBlank.itemState  == ItemState.Used4 )
				{
					if( _GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.NotYet )
					{
						popUpButton[i].Hide(false);
						// change the cursor mode after the item is used
						popUpButton[i].AddInputDelegate ( CheckOverDropItem );
						popUpButton[i].AddValueChangedDelegate ( CheckDropItem );
						btCodeBox.gotoAndStop( 3 );
					}
					else if( _GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.NotYet )
					{
						popUpButton[i].Hide(true);
					}
				}
				else
				{
					popUpButton[i].Hide(true);
				}
			}			
			else if( popUpButton[i].name == "pencil" )
			{
				// The pencil prop appears only during the pencil step, so it starts hidden.
				popUpButton[i].Hide(true);
			}
			else if( popUpButton[i].name == "codeBlank" )
			{
				// Pickups stay hidden once their item state has left NotYet.
				if( _GameSaveLoad.GameData().itemState.codeBlank.itemState != ItemState.NotYet )
				{
					popUpButton[i].Hide(true);
				}
			}
			else if( popUpButton[i].name == "pianokey2" )
			{
				if( _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.NotYet )
				{
					popUpButton[i].Hide(true);
				}
				else if( _GameSaveLoad.GameData().itemState.pianokey2.itemState == ItemState.NotYet )
				{
					popUpButton[i].Hide(false);
				}
			}
		}
	}
	
	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish (panel,transision);
	}
	
	/// <summary>
	/// Removes the drop delegates from every popup button, including buttons that never had them.
	/// </summary>
	public override void RemovePopUpDelegate ()
	{
		base.RemovePopUpDelegate ();
		
		for( int i = 0; i < popUpButton.Length; i++ )
		{
			popUpButton[i].RemoveInputDelegate( CheckOverDropItem ); 
			popUpButton[i].RemoveValueChangedDelegate( CheckDropItem );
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

	/// <summary>
	/// Exit names map to fixed scenes, and loadName records the target as it is passed in. The HOG
	/// level loads only while the palette knife is NotYet, after CallHOG.
	/// </summary>
	public override void LoadLevel (string name)
	{
		if (name == "Bottom Location") 
		{
			Application.LoadLevel (loadName = "Scene 36");
		}
		if (name == "Up Location") 
		{
			Application.LoadLevel (loadName = "Scene 39");
		}
		if (name == "Left Location") 
		{
			Application.LoadLevel (loadName = "Scene 38");
		}
		if( name == hogAnnieLivingRoom.name )
		{
			if( _GameSaveLoad.GameData().itemState.palleteKnife.itemState == ItemState.NotYet )
			{
				CallHOG();
				Application.LoadLevel( loadName = "HOG Annie Living Room" );
			}			
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
	
	/// <summary>
	/// Timed steps of the scrape. After 1.15s the scraped overlay appears at frame 0, and 0.25s
	/// later it switches to frame 1. After another 1.1s the scraper animation is stopped and
	/// hidden, and input, the cursor and the cursor mode are restored, undoing the lock from
	/// DropEvent.
	/// </summary>
	IEnumerator WaitAnimWallScraper()
	{
		yield return new WaitForSeconds( 1.15f );
		
		btAnimWall.Hide(false);
		btAnimWall.GetComponent<BoxCollider>().enabled = false;
		btAnimWall.gotoAndStop( 0 );
		
		yield return new WaitForSeconds( .25f );
		
		btAnimWall.gotoAndStop( 1 );
		
		yield return new WaitForSeconds( 1.1f );
		for( int i = 0; i < popUpButton.Length; i++ )
		{			
			if( popUpButton[i].name == "anim_wallscraper" )
			{
				popUpButton[i].GetComponent<Animation>().Stop();
				popUpButton[i].Hide(true);
				break;
			}
		}
		
		UIManager.instance.UnlockInput ();
		CustomCursor.HideCursor (false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	


	/// <summary>
	/// Completes the pencil step. At 0.5s the pencil animation plays. At 4.5s the overlay shows its
	/// traced frame (1 for Used4, 2 for Used3), the states are written and saved again, and the
	/// pencil is hidden. At 5.5s the result items are added to the inventory.
	/// </summary>
	IEnumerator WaitAnimPencil()
	{
		yield return new WaitForSeconds (.5f);
		

		for( int i = 0; i < popUpButton.Length; i++ )
		{			
			if( popUpButton[i].name == "pencil" )
			{
				popUpButton[i].GetComponent<Animation>().Play();
				break;
			}
		}
		
		yield return new WaitForSeconds (4f);
		
		if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used4 )
		{
			btCodeBox.Hide(false);
			btCodeBox.gotoAndStop(1);
			
			_GameSaveLoad.GameData().itemState.codePaper.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.codePaper.useFor = "paper";
		}
		else if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used3 )
		{
			btCodeBox.Hide(false);
			btCodeBox.gotoAndStop(2);
			
			_GameSaveLoad.GameData().itemState.codeBox1.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.codeBox1.useFor = "code";
		}
		
		_GameSaveLoad.GameData().itemState.wallscraper.itemState = ItemState.Used2;
		
		_GameSaveLoad.Save ();
		
		for( int i = 0; i < popUpButton.Length; i++ )
		{			
			if( popUpButton[i].name == "pencil" )
			{
				popUpButton[i].GetComponent<Animation>().Stop();
				popUpButton[i].Hide(true);
				break;
			}
		}
		
		yield return new WaitForSeconds (1f);
		
		UIButton item;
		
		if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used4 )
		{
			// Each inventory entry is built from a prefab instance placed off to the side at x
			// -300 and named before interfaceController.GetItem receives it. The instance is
			// destroyed right after that call.
			item = Instantiate( Resources.Load("Inventory Item/item_codepaper", typeof(UIButton) ), 
			                   new Vector3( -300.0f, 0.0f, 0.0f ), 
			                   Quaternion.identity ) as UIButton;
			item.name = "codePaper";
			// add paper at inventory
			interfaceController.GetItem (item, "paper");
			Destroy (item.gameObject);
			Resources.UnloadUnusedAssets();
		}
		else if( _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used3 )
		{
			item = Instantiate( Resources.Load("Inventory Item/item_codebox1", typeof(UIButton) ), 
			                   new Vector3( -300.0f, 0.0f, 0.0f ), 
			                   Quaternion.identity ) as UIButton;
			item.name = "codeBox1";
			// add codebox at inventory
			interfaceController.GetItem (item, "code");
			Destroy (item.gameObject);
			Resources.UnloadUnusedAssets();
			
			item = null;
			
			item = Instantiate( Resources.Load("Inventory Item/item_pencil", typeof(UIButton) ), 
			                   new Vector3( -300.0f, 0.0f, 0.0f ), 
			                   Quaternion.identity ) as UIButton;
			item.name = "pencil";
			// add pencil at inventory
			interfaceController.GetItem (item, "note");
			Destroy (item.gameObject);
			Resources.UnloadUnusedAssets();
		}
		
		// With the code traced, the overlay and the wall stop taking input, so neither step can
		// run again.
		btCodeBox.Hide(true);
		btCodeBox.RemoveInputDelegate( CheckOverDropItem );
		btCodeBox.RemoveValueChangedDelegate( CheckDropItem );
		
		for( int i = 0; i < popUpButton.Length; i++ )
		{			
			if( popUpButton[i].name == "wall" )
			{
				popUpButton[i].RemoveInputDelegate( CheckOverDropItem );
				popUpButton[i].RemoveValueChangedDelegate( CheckDropItem );
				popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				break;
			}
		}
		
		_GameSaveLoad.Save ();
		
		// Closes the vase if the second piano key is already taken; GetItem makes the matching
		// check when the key is picked up.
		if( _GameSaveLoad.GameData().itemState.pianokey2.itemState != ItemState.NotYet )
		{
			ClosePopUp();
			
			for( int i = 0; i < popUp.Length; i++ )
			{
				if( popUp[i].name == "PopUp Vase" )
				{
					popUp[i].Hide(true);
					break;
				}
			}
		}
		
		// Releases the input lock taken in DropEvent's pencil branch.
		UIManager.instance.UnlockInput ();
		CustomCursor.HideCursor (false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
}
