/*
 * Runs one hut scene of a point-and-click puzzle game. The scene holds a sink, a fireplace, a
 * table and a chair, each with its own pop-up. No progress is kept in local fields: every visible
 * object is rebuilt from the saved item states in _GameSaveLoad.GameData(). PreviousScene restores
 * the room on entry. SetPopUpDelegate and PopUpPanelFinish set up a pop-up's buttons when it
 * opens, and RemovePopUpDelegate undoes that wiring when it closes. Clicks reach CheckDropItem,
 * which shows a hint when nothing is dragged or passes the drop to DropEvent; that method advances
 * the item's state, saves, and often starts a coroutine that locks input for an animation and
 * unlocks it when done.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Overrides SceneBase hooks. Item progress is kept as ItemState values, moving from Obtainable to
/// Obtained to Used1 and in some cases Used2. Each useFor string names the object the item is meant
/// to be dropped on.
/// </summary>
public class Scene7 : SceneBase
{
	/// <summary>
	/// Entry to the hidden-object level. It is shown with a sparkle in two cases: when matches are
	/// still Obtainable, or when emptyBucket is Used2 and cheese is Obtainable. A click passes
	/// through CheckDropItem to LoadLevel.
	/// </summary>
	public UIButton hogHutCupboard;
	
	/// <summary>
	/// Fire animation inside the fireplace pop-up. It plays whenever matches are Used1, and
	/// ClosePopUp hides and stops it.
	/// </summary>
	public PackedSprite firePopUp;
	/// <summary>
	/// Tap sprite. Animation 0 opens the tap and animation 1 closes it. Each completion delegate
	/// starts the next step of the water sequence.
	/// </summary>
	public PackedSprite animTap;
	
	/// <summary>
	/// Takes the place of "Cauldron Item" once waterBucket is Used1. From then on it routes hover
	/// and click to CheckOverDropItem and CheckDropItem.
	/// </summary>
	public UIButton cauldronHotWater;
	
	/// <summary>
	/// Compared by reference in CheckDragDrop. Frame 0 is its rest frame, frame 1 is set when a
	/// drag begins, and frame 2 is set after passing over the Bucket. Only frame 2 is accepted on
	/// Check Wound.
	/// </summary>
	public UIButtonMelvato handkerchiefObj;
	/// <summary>
	/// Takes over the drag from the Iodine button when that drag begins, so this object is what
	/// actually reaches the wound.
	/// </summary>
	public UIButton iodinePipeObj;
	public UIButton iodineObj;
	/// <summary>
	/// Made visible when item_nails is dropped on the chair.
	/// </summary>
	public UIButtonMelvato nails;
	
	/// <summary>
	/// Fire emitters in the main room. They are turned on at entry when matches are Used1, and
	/// again when the fire is lit.
	/// </summary>
	public ParticleEmitter[] fireParticle;
	
	/// <summary>
	/// True once the hot-water bucket, the handkerchief and the iodine are all on the table. While
	/// it is set, a click on Bucket wets the handkerchief instead of showing a comment. It is set
	/// by CheckItemReady and SetPopUpDelegate, and cleared in ClosePopUp.
	/// </summary>
	protected bool dragModeActiveTableHut = false;
	/// <summary>
	/// Position the handkerchief and the iodine pipe are moved back to after they have been applied
	/// to the wound.
	/// </summary>
	protected Vector3 originalDragPos;
	protected Vector3 mousePos;

	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	/// <summary>
	/// Rebuilds the room from save data on every entry. Later blocks can override earlier ones: for
	/// example, Chair_Broken is shown and then hidden again once wood or hammer is Used1.
	/// </summary>
	public override void PreviousScene()
	{
		// Records this scene's name in the global PREVIOUS_SCENE slot before any state is read.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 7";
		
		// An entry with the cauldron still Obtainable moves both cauldron and mitten to Used1 at
		// once. The change is only in memory here; it is written out by whichever Save call comes
		// next.
		if(_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Obtainable)
		{
			_GameSaveLoad.GameData().itemState.cauldron.itemState = ItemState.Used1;
			_GameSaveLoad.GameData().itemState.mitten.itemState = ItemState.Used1;
		}
		
		// switchHut at Used1 unlocks the normal room. Any other value falls through to WaitAWhile,
		// which plays the opening comment and then leaves the scene.
		if(_GameSaveLoad.GameData().itemState.switchHut.itemState == ItemState.Used1)
		{
			// The background must be a UIButtonMelvato here; the 'as' cast would give null for any
			// other type.
			UIButtonMelvato h = background as UIButtonMelvato;
			h.gotoAndStop(1);
			
			if(_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Obtainable)
			{
				itemToGet[0].Hide(false);
			} 
			else if(_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Used1)
			{
				GameObject.Find("CauldronAdded").GetComponent<UIButton>().Hide(false);
			}
			
			if(_GameSaveLoad.GameData().itemState.mitten.itemState == ItemState.Obtainable)
			{
				itemToGet[1].Hide(false);
			}
			
			// Unused matches keep the cupboard available. Used matches mean the fire is already
			// lit, so the emitters and the FireOn overlay are restored.
			if(_GameSaveLoad.GameData().itemState.matches.itemState == ItemState.Obtainable)
			{
				hogHutCupboard.Hide(false);
				ShowParticleHOGSparkle(true);
			}
			else if(_GameSaveLoad.GameData().itemState.matches.itemState == ItemState.Used1)
			{
				for(int i =0; i < fireParticle.Length; i++)
				{
					fireParticle[i].emit = true;
				}
				GameObject.Find("FireOn").GetComponent<UIButton>().Hide(false);
			}
			
			// Second route to the cupboard: after the hot water has been drawn, the cupboard
			// returns while the cheese is still there.
			if((_GameSaveLoad.GameData().itemState.emptyBucket.itemState == ItemState.Used2) && (_GameSaveLoad.GameData().itemState.cheese.itemState == ItemState.Obtainable))
			{
				hogHutCupboard.Hide(false);
				ShowParticleHOGSparkle(true);
			}
			
			// The count starts at -1, so a value above 0 needs at least two fuel items. Example:
			// one firewood placed gives 0, and FirewoodAdded stays hidden.
			if(CalculateFirewoodCount()>0)
			{
				GameObject.Find("FirewoodAdded").GetComponent<UIButton>().Hide(false);
			}
		}
		else
		{
			StartCoroutine(WaitAWhile());
		}
		
        // Uses Set rather than Add, so entering again replaces the cupboard's handlers instead of
        // stacking duplicates.
        hogHutCupboard.SetInputDelegate(ChangeCursor);
		hogHutCupboard.SetValueChangedDelegate(CheckDropItem);
		
		if(_GameSaveLoad.GameData().itemState.switchHut.itemState == ItemState.Used1)
		{
			GameObject.Find("Chair_Broken").GetComponent<UIButton>().Hide(false);
		}
        
		// The sink pop-up is hidden for good once the hammer, the wood and the water bucket have
		// all left Obtainable.
		if((_GameSaveLoad.GameData().itemState.hammer.itemState != ItemState.Obtainable) &&
		   (_GameSaveLoad.GameData().itemState.wood.itemState != ItemState.Obtainable) &&
		   (_GameSaveLoad.GameData().itemState.waterBucket.itemState != ItemState.Obtainable))
		{
			for(int i =0; i < popUp.Length; i++)
			{
				if(popUp[i].name == "PopUp Wastafel")
				{
					popUp[i].Hide(true);
					break;
				}
			}
		}
		
		// emptyBucket reaches Used2 only after the hot water is drawn, which ends the fireplace
		// pop-up's role.
		if(_GameSaveLoad.GameData().itemState.emptyBucket.itemState == ItemState.Used2)
		{
			for(int i =0; i < popUp.Length; i++)
			{
				if(popUp[i].name == "PopUp Fireplace")
				{
					popUp[i].Hide(true);
					break;
				}
			}
		}
		
		// The wood has been fitted, so the broken chair art gives way to the partly repaired one.
		if(_GameSaveLoad.GameData().itemState.wood.itemState == ItemState.Used1)
		{
			GameObject.Find("Chair_Broken").GetComponent<UIButton>().Hide(true);
			GameObject.Find("Chair_Wood").GetComponent<UIButton>().Hide(false);
		}
		
		// Hammer Used1 means the chair is finished. Its pop-up and both intermediate chair sprites
		// are hidden, and the finished chair is shown only while it has not been picked up.
		if(_GameSaveLoad.GameData().itemState.hammer.itemState == ItemState.Used1)
		{
			for(int i =0; i < popUp.Length; i++)
			{
				if(popUp[i].name == "PopUp Chair")
				{
					popUp[i].Hide(true);
					break;
				}
			}
			GameObject.Find("Chair_Broken").GetComponent<UIButton>().Hide(true);
			GameObject.Find("Chair_Wood").GetComponent<UIButton>().Hide(true);
			if(_GameSaveLoad.GameData().itemState.chair.itemState == ItemState.Obtainable)
			{
				GameObject.Find("chair").GetComponent<UIButton>().Hide(false);
			}
		}
		
		// Once the wound has been tended, the table pop-up is no longer offered.
		if(_GameSaveLoad.GameData().finishTendWound)
		{
			for(int i =0; i < popUp.Length; i++)
			{
				if(popUp[i].name == "PopUp Table")
				{
					popUp[i].Hide(true);
					break;
				}
			}
		}

		// Both the empty bucket (Used2) and the cauldron (Used2) stand for the hot-water bucket
		// having been placed on the table.
		if((_GameSaveLoad.GameData().itemState.emptyBucket.itemState == ItemState.Used2) 
		&& (_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Used2))
		{
			GameObject.Find("bucket_water_item").GetComponent<UIButton>().Hide(false);
		}

		// The handkerchief stays visible on the table only until it has been applied to the wound.
		if((_GameSaveLoad.GameData().itemState.handkerchief.itemState == ItemState.Used1) && !_GameSaveLoad.GameData().finishUsingHandkerchiefHut)
		{
			GameObject.Find("handkerchief_item").GetComponent<UIButton>().Hide(false);
		}
		if(_GameSaveLoad.GameData().itemState.iodine.itemState == ItemState.Used1)
		{
			GameObject.Find("iodine_item").GetComponent<UIButton>().Hide(false);
		}
		
		// Sets triggerRain on the first visit and saves. That Save also writes out any in-memory
		// changes made above.
		if(!_GameSaveLoad.GameData().triggerRain)
		{
			_GameSaveLoad.GameData().triggerRain = true;
			_GameSaveLoad.Save();
		}
	}
	
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
    
	/// <summary>
	/// Maps the name of the hovered object to a cursor and sometimes a text box. The checks are
	/// separate ifs, but each name matches at most one. A name that is not listed leaves
	/// CURSOR_STATUS as it was.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
        {
        	GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("hut_outside");
        }
		
		if(name == "Left Location")
        {
        	GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("hut_toilet");
        }

		// Tap Button, Handkerchief and Iodine share this block. Only Handkerchief depends on
		// state.
		if(name == "Tap Button" || name == "Handkerchief" || name == "Iodine")
		{
			if(name == "Handkerchief")
			{
				// Once all three table items are placed, the handkerchief can be dragged, so it
				// shows the item cursor. Before that, it shows the minigame cursor.
				if((_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Used2) && (_GameSaveLoad.GameData().itemState.handkerchief.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.iodine.itemState == ItemState.Used1))
				{
					GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
				}
				else
				{
					GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.minigame;
				}
			}
			else
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
			}
		}
		
		if(name == "cauldron" || name == "mitten" || name == "brokenbucket")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
		
		if(name == "PopUp Wastafel" || name == "PopUp Fireplace" || name == "PopUp Table" || name == "PopUp Chair")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
        
        if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
		// The cupboard gives the zoom cursor and text only in the two states where PreviousScene
		// makes it visible; otherwise the cursor is left untouched.
		if(name == "HOG Hut Cupboard")
		{
			if(_GameSaveLoad.GameData().itemState.matches.itemState == ItemState.Obtainable)
			{
				showText.ShowTextBox("hog_hut_cupboard");
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			}
			else if((_GameSaveLoad.GameData().itemState.mitten.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.cheese.itemState == ItemState.Obtainable))
			{
				showText.ShowTextBox("hog_hut_cupboard");
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			}
		}
	}
	
	/// <summary>
	/// Dispatches on the clicked or drop-target name. A null interfaceController.objToDrag means a
	/// plain click, which usually gets an explanatory comment. A non-null value means an inventory
	/// item was released here and goes to DropEvent.
	/// </summary>
	public override void CheckDropItem(IUIObject obj)
	{
		
		// Entering the hidden-object level is allowed only on a plain click, not on an item drop.
		if(obj.name == "HOG Hut Cupboard")
		{
			if(interfaceController.objToDrag == null)
			{
				LoadLevel(obj, true);
			}
		}
		else if(obj.name == "Tap Button")
		{
			if(interfaceController.objToDrag == null)
			{
				// The clicked object's grandparent is the pop-up manager, whose name
				// RefreshPopUpBlink expects.
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
			
				// Removing ChangeCursor keeps the cursor from changing while the tap animates.
				// WaitAnimWaterStopped sets it again.
				obj.gameObject.GetComponent<UIButton>().RemoveInputDelegate(ChangeCursor);
				CustomCursor.HideCursor(true);
				// Input stays locked through the whole tap chain and is unlocked only in
				// WaitAnimWaterStopped.
				UIManager.instance.LockInput();
				
				// emptyBucket is Used1 exactly when the repaired bucket sits under the tap, so the
				// sound matches whether water lands in it.
				if(_GameSaveLoad.GameData().itemState.emptyBucket.itemState != ItemState.Used1)
				{
					interfaceController.PlaySFX("S7_TapWithoutBucket");
				}
				else
				{
					interfaceController.PlaySFX("S7_TapWithBucket");
				}
				
				// Starts the chain: open animation, then AnimTapOpenFinished, WaitAnimWater, the
				// close animation, AnimTapCloseFinished, and finally WaitAnimWaterStopped.
				animTap.SetAnimCompleteDelegate(AnimTapOpenFinished);
				animTap.PlayAnim(0);
			}
		}
		else if (obj.name == "wastafel")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("wastafel_without_bucket");
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if (obj.name == "Fireplace")
		{
			if(interfaceController.objToDrag == null)
			{
				// -1 means no fuel at all, and 0 to 2 means too little. A value of 3 or more with
				// the cauldron not yet Used1 asks for the cauldron. Example: three firewood pieces
				// and no gasoline give 2, so more fuel is requested. Any other case shows nothing.
				int i = CalculateFirewoodCount();
				if(i < 0)
				{
					showComment.ShowComment("fireplace_without_firewood");
				}
				else if(i < 3)
				{
					showComment.ShowComment("fireplace_need_more_firewood");
				}
				else if(_GameSaveLoad.GameData().itemState.cauldron.itemState != ItemState.Used1)
				{
					showComment.ShowComment("fireplace_without_cauldron");
				}
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if (obj.name == "firewood")
		{
			if(interfaceController.objToDrag == null)
			{
				// Each comment names the next missing step: gasoline first, then matches once the
				// cauldron holds water, then water, then the cauldron itself.
				if(_GameSaveLoad.GameData().itemState.gasoline.itemState != ItemState.Used1)
				{
					showComment.ShowComment("firewood_without_gasoline");
				}
				else if(_GameSaveLoad.GameData().itemState.waterBucket.itemState == ItemState.Used1)
				{
					showComment.ShowComment("firewood_without_matches");
				}
				else if(_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Used1)
				{
					showComment.ShowComment("cauldron_without_water");
				}
				else
				{
					showComment.ShowComment("fireplace_without_cauldron");
				}
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if (obj.name == "Cauldron Item")
		{
			if(interfaceController.objToDrag == null)
			{
				// waterBucket Used1 means the cauldron already holds water, so only the fire is
				// missing.
				if(_GameSaveLoad.GameData().itemState.waterBucket.itemState == ItemState.Used1)
				{
					showComment.ShowComment("cauldron_without_fire");
				}
				else
				{
					showComment.ShowComment("cauldron_without_water");
				}
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if (obj.name == "bucket_hot_water")
		{
			if(interfaceController.objToDrag == null)
			{
				// The hot-water step needs the fire lit (matches Used1). After that, the comment
				// asks for the mitten.
				if(_GameSaveLoad.GameData().itemState.matches.itemState != ItemState.Used1)
				{
					showComment.ShowComment("cauldron_without_fire");
				}
				else
				{
					showComment.ShowComment("cauldron_without_mitten");
				}
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if (obj.name == "Table Hut")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("table_hut_without_item");
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if (obj.name == "Check Wound")
		{
			if(interfaceController.objToDrag == null)
			{
				// A hidden Wound1 means the handkerchief has not yet been applied. The response
				// then depends on the inherited sequence value: 20 accepts a handkerchief already
				// at frame 2, and 30 applies the iodine.
				if(GameObject.Find("Wound1").GetComponent<UIButtonMelvato>().IsHidden())
				{
					if(sequence == 0)
					{
						showComment.ShowComment("wound_without_handkerchief");
					}
					else if(sequence == 20)
					{
						if(GameObject.Find("Handkerchief").GetComponent<UIButtonMelvato>().GetCurrentFrame() == 2)
						{
							HandkerchiefUsed();
						}
						else
						{
							showComment.ShowComment("handkerchief_without_water");
						}
					}
					else if(sequence == 30)
					{
						showComment.ShowComment("wound_without_handkerchief");
					}
				}
				else
				{
					if(sequence == 0)
					{
						showComment.ShowComment("wound_without_iodine");
					}
					else if(sequence == 30)
					{
						IodineUsed();
					}
				}
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if (obj.name == "Bucket")
		{
			// Bucket frame 0 is the empty bucket before hot water, which accepts a drop. After
			// that, iodine and handkerchief dropped here get a 'use it on the wound' comment, and
			// other items a generic one.
			if(interfaceController.objToDrag != null)
			{
				if(GameObject.Find("Bucket").GetComponent<UIButtonMelvato>().GetCurrentFrame() == 0)
				{
					DropEvent(obj as UIButton);
				}
				else if(!dragModeActiveTableHut)
				{
					if(interfaceController.objToDrag.name.ToLower() == "item_iodine")
					{
						showStaticComment.ShowStaticComment("iodine_to_wound");
						interfaceController.PlaySFX("WrongItem");
					}
					else if(interfaceController.objToDrag.name.ToLower() == "item_handkerchief")
					{
						showStaticComment.ShowStaticComment("handkie_to_wound");
						interfaceController.PlaySFX("WrongItem");
					}
					else 
					{
						showComment.ShowComment("bucket_without_all_item_ready");
					}
				}
			}
			else if(!dragModeActiveTableHut)
			{
				if(GameObject.Find("Bucket").GetComponent<UIButtonMelvato>().GetCurrentFrame() == 0)
				{
					showComment.ShowComment("bucket_without_water");
				}
				else
				{
					showComment.ShowComment("bucket_without_all_item_ready");
				}
			}
			else
			{
				if(sequence == 0)
				{
					showComment.ShowComment("bucket_without_handkerchief");
				}
				else if(sequence == 20)
				{
					if(GameObject.Find("Handkerchief").GetComponent<UIButtonMelvato>().GetCurrentFrame() == 1)
					{
						interfaceController.PlaySFX("S7_DyeHandkerchief");
						GameObject.Find("Handkerchief").GetComponent<UIButtonMelvato>().gotoAndStop(2);
					}
				}
			}
		}
		else if (obj.name == "Handkerchief")
		{
			// Plain clicks on the table items only show a comment before drag mode starts. In drag
			// mode, their drag handling lives in CheckDragDrop.
			if(interfaceController.objToDrag == null && !dragModeActiveTableHut)
			{
				showComment.ShowComment("bucket_without_all_item_ready");
			}
		}
		else if (obj.name == "Iodine")
		{
			if(interfaceController.objToDrag == null && !dragModeActiveTableHut)
			{
				showComment.ShowComment("bucket_without_all_item_ready");
			}
		}
		else if (obj.name == "CheckDropWood")
		{
			if(interfaceController.objToDrag != null)
			{
				DropEvent(obj as UIButton);
			}
			else
			{
				showComment.ShowComment("chair_without_wood");
			}
		}
		else if (obj.name == "CheckDropNails")
		{
			if(interfaceController.objToDrag != null)
			{
				DropEvent(obj as UIButton);
			}
			else
			{
				showComment.ShowComment("chair_without_nails");
			}
		}
		else if (obj.name == "CheckDropHammer")
		{
			if(interfaceController.objToDrag != null)
			{
				DropEvent(obj as UIButton);
			}
			else
			{
				showComment.ShowComment("chair_without_hammer");
			}
		}
	}
	
	/// <summary>
	/// obj is the drop target, and obj.Data must hold the dragged inventory UIButton. The dragged
	/// item is matched by its lower-cased name. Fuel branches set istrue so that the firewood
	/// sprite is updated after the chain. Names that are not listed fall through to base.DropEvent.
	/// </summary>
	public override void DropEvent(UIButton obj)
	{
		bool istrue = false;
		string s = string.Empty;
		UIButton itemObj = null;
		
		s = obj.name;
		itemObj = obj.Data as UIButton;
		
		if(s == obj.name)
		{
			// The four firewood branches differ only in which saved flag becomes Used1. Each one
			// counts toward CalculateFirewoodCount.
			if((itemObj.name.ToLower() == "item_firewood1"))
			{
				HintSystem.RemoveThisHint("Scene 7,Fireplace,PopUp Fireplace");
				
				istrue = true;
				interfaceController.PlaySFX("S7_PutFirewood");
				_GameSaveLoad.GameData().itemState.firewood1.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_firewood2"))
			{
				HintSystem.RemoveThisHint("Scene 7,Fireplace,PopUp Fireplace");
				
				istrue = true;
				interfaceController.PlaySFX("S7_PutFirewood");
				_GameSaveLoad.GameData().itemState.firewood2.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_firewood3"))
			{
				HintSystem.RemoveThisHint("Scene 7,Fireplace,PopUp Fireplace");
				
				istrue = true;
				interfaceController.PlaySFX("S7_PutFirewood");
				_GameSaveLoad.GameData().itemState.firewood3.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_firewood4"))
			{
				HintSystem.RemoveThisHint("Scene 7,Fireplace,PopUp Fireplace");
				
				istrue = true;
				interfaceController.PlaySFX("S7_PutFirewood");
				_GameSaveLoad.GameData().itemState.firewood4.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_matches"))
			{
				if(_GameSaveLoad.GameData().itemState.waterBucket.itemState != ItemState.Used1)
				{
					if(_GameSaveLoad.GameData().itemState.gasoline.itemState != ItemState.Used1)
					{
						showStaticComment.ShowStaticComment("firewood_without_gasoline");
						interfaceController.PlaySFX("WrongItem");
						return;
					}
					else if(_GameSaveLoad.GameData().itemState.cauldron.itemState != ItemState.Used1)
					{
						showStaticComment.ShowStaticComment("fireplace_without_cauldron");
					}
					else
					{
						showStaticComment.ShowStaticComment("cauldron_without_water");
					}
					interfaceController.PlaySFX("WrongItem");
					return;
				}
				else
				{
					if(_GameSaveLoad.GameData().itemState.gasoline.itemState != ItemState.Used1)
					{
						showStaticComment.ShowStaticComment("firewood_without_gasoline");
						interfaceController.PlaySFX("WrongItem");
						return;
					}
					HintSystem.RemoveThisHint("Scene 7,firewood,PopUp Fireplace");
					
					// There is no break, because both the "Matches Item" and "Matches Piece Item"
					// animations must play.
					for(int i = 0; i < popUpButton.Length; i++)
					{
						if(popUpButton[i].name == "Matches Item" || popUpButton[i].name == "Matches Piece Item")
						{
							popUpButton[i].Hide(false);
							popUpButton[i].GetComponent<Animation>().Play();
						}
					}
					// matches2 is added to the collected list and marked Obtained with its target
					// straight away. WaitAnimMatches hands it to the inventory after the
					// animation.
					_GameSaveLoad.GameData().itemState.matches.itemState = ItemState.Used1;
					_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_matches2");
					
					_GameSaveLoad.GameData().itemState.matches2.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.matches2.useFor = "NeedMatches";
					
					_GameSaveLoad.Save();

					interfaceController.UsedItem(itemObj);
					
					// Cursor and input stay off for about 3.7 s (1.4 + 1.3 + 1) until
					// WaitAnimMatches unlocks them.
					CustomCursor.HideCursor(true);
					UIManager.instance.LockInput();
					
					StartCoroutine(WaitAnimMatches(obj));
					RefreshPopUpBlink(obj.transform.parent.parent.name);
				}
			}
			else if((itemObj.name.ToLower() == "item_gasoline"))
			{
				HintSystem.RemoveThisHint("Scene 7,firewood,PopUp Fireplace");
				
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "Gasoline Item")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<Animation>().Play();
						break;
					}
				}
				
				istrue = true;
				interfaceController.PlaySFX("S7_UseGasoline");
				_GameSaveLoad.GameData().itemState.gasoline.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_bucket_blacktape_result"))
			{
				HintSystem.RemoveThisHint("Scene 7,wastafel,PopUp Wastafel");
				
				GameObject.Find("bucketback").GetComponent<UIButton>().Hide(false);
				GameObject.Find("buckettambal").GetComponent<UIButton>().Hide(false);
				
				GameObject.Find("wastafel").GetComponent<BoxCollider>().enabled = false;
				
				_GameSaveLoad.GameData().itemState.emptyBucket.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				
				interfaceController.UsedItem(itemObj);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_bucket_water"))
			{
				HintSystem.RemoveThisHint("Scene 7,Cauldron Item,PopUp Fireplace");
				
				_GameSaveLoad.GameData().itemState.waterBucket.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().itemState.emptyBucket.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().itemState.emptyBucket.useFor = "bucket_hot_water";
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_bucket_empty");

				_GameSaveLoad.Save();
				
				UIManager.instance.LockInput();
				UIButton obtainedBarrel = GameObject.Find("BucketWater Item").GetComponent<UIButton>();
				obtainedBarrel.Hide(false);
				
				obtainedBarrel.GetComponent<Animation>().Play();
				StartCoroutine(WaitAnimBucket());
				
				interfaceController.UsedItem(itemObj);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				
				CustomCursor.HideCursor(true);
			}
			else if((itemObj.name.ToLower() == "item_handkerchief"))
			{
				HintSystem.RemoveThisHint("Scene 7,Table Hut,PopUp Table");
				
				_GameSaveLoad.GameData().itemState.handkerchief.itemState = ItemState.Used1;
				_GameSaveLoad.Save();

				interfaceController.UsedItem(itemObj);
				
				GameObject.Find("Handkerchief").GetComponent<UIButtonMelvato>().Hide(false);
				GameObject.Find("Handkerchief").GetComponent<UIButtonMelvato>().AddInputDelegate(ChangeCursor);
				GameObject.Find("Handkerchief").GetComponent<UIButtonMelvato>().AddValueChangedDelegate(CheckDropItem);
				
				GameObject.Find("handkerchief_item").GetComponent<UIButton>().Hide(false);
				
				CheckItemReady();
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_iodine"))
			{
				HintSystem.RemoveThisHint("Scene 7,Table Hut,PopUp Table");
				
				_GameSaveLoad.GameData().itemState.iodine.itemState = ItemState.Used1;
				_GameSaveLoad.Save();

				interfaceController.UsedItem(itemObj);
				
				GameObject.Find("Iodine").GetComponent<UIButtonMelvato>().Hide(false);
				GameObject.Find("Iodine").GetComponent<UIButtonMelvato>().AddInputDelegate(ChangeCursor);
				GameObject.Find("Iodine").GetComponent<UIButtonMelvato>().AddValueChangedDelegate(CheckDropItem);
				
				GameObject.Find("iodine_item").GetComponent<UIButton>().Hide(false);
				
				CheckItemReady();

				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_bucket_empty"))
			{
				if(_GameSaveLoad.GameData().itemState.matches.itemState != ItemState.Used1)
				{
					showStaticComment.ShowStaticComment("cauldron_without_fire");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
				HintSystem.RemoveThisHint("Scene 7,bucket_hot_water,PopUp Fireplace");
				
				_GameSaveLoad.GameData().itemState.emptyBucket.itemState = ItemState.Used2;
				_GameSaveLoad.Save();
				
				interfaceController.UsedItem(itemObj);
				interfaceController.objToDrag = null;
				
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_bucket_hot_water");
				// From here on, the cauldron's state tracks the hot-water bucket: Used1 with
				// target "Table Hut" now, and Used2 once it has been placed on the table.
				_GameSaveLoad.GameData().itemState.cauldron.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().itemState.cauldron.useFor = "Table Hut";
				_GameSaveLoad.Save();
				
				StartCoroutine(WaitAnimGetHotWater(obj));
			}
			else if((itemObj.name.ToLower() == "item_bucket_hot_water"))
			{
				HintSystem.RemoveThisHint("Scene 7,Bucket,PopUp Table");
				
				_GameSaveLoad.GameData().itemState.cauldron.itemState = ItemState.Used2;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				
				GameObject.Find("Bucket").GetComponent<UIButtonMelvato>().Hide(false);
				GameObject.Find("bucket_empty_item").GetComponent<UIButton>().Hide(true);
				GameObject.Find("bucket_water_item").GetComponent<UIButton>().Hide(false);
				// Bucket frame 1 is the filled state. The Bucket branch of CheckDropItem accepts
				// drops only at frame 0.
				GameObject.Find("Bucket").GetComponent<UIButtonMelvato>().gotoAndStop(1);

				
				CheckItemReady();
				
				GameObject.Find("Bucket").GetComponentInChildren<ParticleEmitter>().emit = true;
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_wood"))
			{
				HintSystem.RemoveThisHint("Scene 7,CheckDropWood,PopUp Chair");
				
				interfaceController.PlaySFX("S7_UseWood");
				
				_GameSaveLoad.GameData().itemState.wood.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				
				GameObject.Find("broken_chair").GetComponent<UIButton>().Hide(true);
				GameObject.Find("repair_chair").GetComponent<UIButton>().Hide(false);
				
				GameObject.Find("CheckDropWood").GetComponent<BoxCollider>().enabled = false;
				
				GameObject.Find("CheckDropNails").GetComponent<UIButton>().Hide(false);
				GameObject.Find("CheckDropNails").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("CheckDropNails").GetComponent<BoxCollider>().size = new Vector3(71f, 305f, 0f); 
				
				GameObject.Find("Chair_Broken").GetComponent<UIButton>().Hide(true);
				GameObject.Find("Chair_Wood").GetComponent<UIButton>().Hide(false);
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_nails"))
			{
				HintSystem.RemoveThisHint("Scene 7,CheckDropNails,PopUp Chair");
				
				_GameSaveLoad.GameData().itemState.nails.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				
				nails.Hide(false);
				
				GameObject.Find("CheckDropNails").GetComponent<BoxCollider>().enabled = false;
				
				GameObject.Find("CheckDropHammer").GetComponent<UIButton>().Hide(false);
				GameObject.Find("CheckDropHammer").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("CheckDropHammer").GetComponent<BoxCollider>().size = new Vector3(71f, 305f, 0f); 

				// A second UsedItem call, this time given nails2's stored useFor.
				interfaceController.UsedItem(itemObj, _GameSaveLoad.GameData().itemState.nails2.useFor);

				// Temporary-instance pattern: load the inventory prefab, name it, pass it to
				// interfaceController.GetItem with its target, save the state, then destroy the
				// scene copy.
				UIButton item_nails2 = Instantiate(Resources.Load("Inventory Item/item_nails2", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton;
				item_nails2.name = "nails2";
				interfaceController.GetItem(item_nails2, "BrokenFishNet");

				_GameSaveLoad.GameData().itemState.nails2.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.nails2.useFor = "BrokenFishNet";
				_GameSaveLoad.Save();
				
				UnityEngine.Object.Destroy(item_nails2.gameObject);
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if((itemObj.name.ToLower() == "item_hammer"))
			{
				HintSystem.RemoveThisHint("Scene 7,CheckDropHammer,PopUp Chair");
				
				_GameSaveLoad.GameData().itemState.hammer.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().itemState.hammer2.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.hammer2.useFor = "NailsFishNet";
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_hammer2");
				_GameSaveLoad.Save();
				interfaceController.UsedItem(itemObj);
				
				CustomCursor.HideCursor(true);
				UIManager.instance.LockInput();
				
				GameObject.Find("hammerAnim").GetComponent<UIButton>().Hide(false);
				GameObject.Find("hammerAnim").GetComponent<Animation>().Play();
				
				StartCoroutine(WaitAnimHammer());
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else
			{
				base.DropEvent(obj);
			}
		}
		
		// Updates the firewood sprite from the count after the drop. Below 1 it is shown with its
		// collider off. At 1 or 2 it advances one frame, collider off. At 3 it goes to frame 3 and
		// becomes clickable. At 4 it locks input and WaitAnimGasoline sets frame 4. Example: a
		// second piece gives count 1, so the frame advances by one.
		if(istrue)
		{
			int count = CalculateFirewoodCount();
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "firewood")
				{
					if(count < 1)
					{
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						UIButtonMelvato wood = popUpButton[i] as UIButtonMelvato;
						if(count == 3)
						{
							popUpButton[i].GetComponent<BoxCollider>().enabled = true;
							wood.gotoAndStop(3);
						}
						else if(count == 4)
						{
							// With all fuel in and the cauldron placed, the fireplace has no
							// comment left to give, so its collider is turned off.
							if(_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Used1)
							{
								GameObject.Find("Fireplace").GetComponent<BoxCollider>().enabled = false;
							}
							CustomCursor.HideCursor(true);
							UIManager.instance.LockInput();
							StartCoroutine(WaitAnimGasoline(wood));
						}
						else
						{
							wood.gotoAndStop(wood.GetCurrentFrame() + 1);
							popUpButton[i].GetComponent<BoxCollider>().enabled = false;
						}
					}
					break;
				}
			}
			
			GameObject.Find("FirewoodAdded").GetComponent<UIButton>().Hide(false);
		}
	}
	
	/// <summary>
	/// Ignored while an item is being dragged. For each known name it sets the saved state and the
	/// useFor target; s stays empty for names that are not listed. Every call ends by handing the
	/// button to the inventory, hiding it and saving.
	/// </summary>
	public override void GetItem(IUIObject obj)
	{
		if(interfaceController.objToDrag != null)
		{
			return;
		}
		
		base.GetItem(obj);
		
		UIButton btn = obj as UIButton;
		string s = string.Empty;
		if(obj.name == "cauldron")
		{
			s = "Fireplace";
			_GameSaveLoad.GameData().itemState.cauldron.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.cauldron.useFor = s;
			RefreshBlink();
		}
		else if(obj.name == "mitten")
		{
			s = "cauldron_hot_water";
			_GameSaveLoad.GameData().itemState.mitten.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.mitten.useFor = s;
			RefreshBlink();
		}
		else if(obj.name == "brokenbucket")
		{
			HintSystem.RemoveThisHint("Scene 7,brokenbucket,PopUp Wastafel");
			
			s = "item_blacktape";
			_GameSaveLoad.GameData().itemState.brokenBucket.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.brokenBucket.useFor = s;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
		}
		else if(obj.name == "hammer")
		{
			HintSystem.RemoveThisHint("Scene 7,hammer,PopUp Wastafel");
			
			s = "CheckDropHammer";
			_GameSaveLoad.GameData().itemState.hammer.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.hammer.useFor = s;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
			// The hammer, wood and bucket_water branches each test the other two. Whichever item
			// is taken last hides and closes the sink pop-up.
			if((_GameSaveLoad.GameData().itemState.wood.itemState != ItemState.Obtainable) &&
			   (_GameSaveLoad.GameData().itemState.waterBucket.itemState != ItemState.Obtainable))
			{
				for(int i =0; i < popUp.Length; i++)
				{
					if(popUp[i].name == "PopUp Wastafel")
					{
						popUp[i].Hide(true);
						break;
					}
				}
				
				ClosePopUp();
			}
		}
		else if(obj.name == "wood")
		{
			HintSystem.RemoveThisHint("Scene 7,wood,PopUp Wastafel");
			s = "CheckDropWood";
			_GameSaveLoad.GameData().itemState.wood.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.wood.useFor = s;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
			if((_GameSaveLoad.GameData().itemState.hammer.itemState != ItemState.Obtainable) &&
			   (_GameSaveLoad.GameData().itemState.waterBucket.itemState != ItemState.Obtainable))
			{
				for(int i =0; i < popUp.Length; i++)
				{
					if(popUp[i].name == "PopUp Wastafel")
					{
						popUp[i].Hide(true);
						break;
					}
				}
				
				ClosePopUp();
			}
		}
		else if(obj.name == "bucket_water")
		{
			HintSystem.RemoveThisHint("Scene 7,bucket_water,PopUp Wastafel");
			
			s = "Cauldron Item";
			_GameSaveLoad.GameData().itemState.waterBucket.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.waterBucket.useFor = s;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
			if((_GameSaveLoad.GameData().itemState.hammer.itemState != ItemState.Obtainable) &&
			   (_GameSaveLoad.GameData().itemState.wood.itemState != ItemState.Obtainable))
			{
				for(int i =0; i < popUp.Length; i++)
				{
					if(popUp[i].name == "PopUp Wastafel")
					{
						popUp[i].Hide(true);
						break;
					}
				}
				
				ClosePopUp();
			}
		}
		else if(obj.name == "bucket_hot_water")
		{
			s = "Table Hut";
			_GameSaveLoad.GameData().itemState.cauldron.itemState = ItemState.Used1;
			_GameSaveLoad.GameData().itemState.cauldron.useFor = s;
			
			CancelInvokePopUpBlink();
		}
		else if(obj.name == "chair")
		{
			HintSystem.RemoveThisHint("Scene 7,chair,");
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
			
			s = "GetLantern";
			_GameSaveLoad.GameData().itemState.chair.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.chair.useFor = s;
			RefreshBlink();
		}
		
		interfaceController.GetItem(btn, s);
		btn.Hide(true);
		_GameSaveLoad.Save();
	}
	
	/// <summary>
	/// Before the room is switched on, input and the cursor start locked. LateUpdate unlocks them
	/// once the opening comment finishes.
	/// </summary>
	public override void SetDelegate()
	{
		base.SetDelegate();
		
		if(_GameSaveLoad.GameData().itemState.switchHut.itemState != ItemState.Used1)
		{
			CustomCursor.HideCursor(true);
			UIManager.instance.LockInput();
		}
	}
	
	public override void RemoveDelegate()
	{
		base.RemoveDelegate();
	}
	
	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}
	
	/// <summary>
	/// The open pop-up is identified by the grandparent name of popUpButton[0], so the array must
	/// be non-empty. The first opening of the fireplace completes Task2 and sets Task3 and Task4,
	/// guarded by the saved flag.
	/// </summary>
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp Fireplace Manager")
		{
			if(!_GameSaveLoad.GameData().isTask2Finished)
			{
				_GameSaveLoad.GameData().isTask2Finished = true;
				_GameSaveLoad.Save();
				interfaceController.MarkObjectiveFinished("Task2");
				interfaceController.MarkAllObjectiveFinished();
				interfaceController.SetObjective("Task3");
				interfaceController.SetObjective("Task4");
			}
			
			if(_GameSaveLoad.GameData().itemState.matches.itemState == ItemState.Used1)
			{
				firePopUp.Hide(false);
				firePopUp.PlayAnim(0);
			}
			else
			{
				firePopUp.Hide(true);
				GameObject.Find("firewoodFront").GetComponent<UIButton>().Hide(true);
			}
		}

		// Sets the visibility of each known pop-up child from save data. Buttons with names that
		// are not listed are left as they are.
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "hammer")
			{
				if(_GameSaveLoad.GameData().itemState.hammer.itemState != ItemState.Obtainable)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "wood")
			{
				if(_GameSaveLoad.GameData().itemState.wood.itemState != ItemState.Obtainable)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "bucket_water")
			{
				// The water bucket is visible only after the tap has filled it and before it has
				// been taken.
				if(!_GameSaveLoad.GameData().fillBucketScene7 || _GameSaveLoad.GameData().itemState.waterBucket.itemState != ItemState.Obtainable)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "bucketback" || popUpButton[i].name == "buckettambal")
			{
				// The bucket under the tap shows only between being placed (Used1) and being
				// filled.
				if(_GameSaveLoad.GameData().itemState.emptyBucket.itemState == ItemState.Used1)
				{
					if(_GameSaveLoad.GameData().fillBucketScene7)
					{
						popUpButton[i].Hide(true);
					}
					else
					{
						popUpButton[i].Hide(false);
					}
				}
				else
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "brokenbucket")
			{
				if(_GameSaveLoad.GameData().itemState.brokenBucket.itemState != ItemState.Obtainable)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "Cauldron Anim")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "bucket_hot_water")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "Bucket")
			{
				popUpButton[i].Hide(true);
				if(_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Used2)
				{
					popUpButton[i].Hide(false);
					popUpButton[i].GetComponent<UIButtonMelvato>().gotoAndStop(1);
					popUpButton[i].GetComponentInChildren<ParticleEmitter>().enabled = true;
					popUpButton[i].GetComponentInChildren<ParticleEmitter>().emit = true;
				}
				
				if(!_GameSaveLoad.GameData().finishUsingHandkerchiefHut)
				{
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
			else if(popUpButton[i].name == "Handkerchief")
			{
				if(_GameSaveLoad.GameData().itemState.handkerchief.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
				else
				{
					popUpButton[i].isDraggable = true;
					popUpButton[i].SetDragDropDelegate(CheckDragDrop);
					if(_GameSaveLoad.GameData().finishUsingHandkerchiefHut)
					{
						popUpButton[i].Hide(true);
					}
				}
			}
			else if(popUpButton[i].name == "Iodine")
			{
				if(_GameSaveLoad.GameData().itemState.iodine.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
				else
				{
					popUpButton[i].isDraggable = true;
					popUpButton[i].SetDragDropDelegate(CheckDragDrop);
				}
			}
			else if(popUpButton[i].name == "Iodine_Pipe")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "Wound1")
			{
				if(!_GameSaveLoad.GameData().finishUsingHandkerchiefHut)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "Wound2")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "Check Wound")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "Table Hut")
			{
				popUpButton[i].GetComponent<BoxCollider>().enabled = true;
				
				popUpButton[i].AddInputDelegate(CheckOverDropItem);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				
				if((_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Used2) && (_GameSaveLoad.GameData().itemState.handkerchief.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.iodine.itemState == ItemState.Used1))
				{
					popUpButton[i].GetComponent<UIButton>().Hide(true);
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					dragModeActiveTableHut = true;
				}
			}
			else if(popUpButton[i].name == "CheckDropWood" || popUpButton[i].name == "CheckDropNails" || popUpButton[i].name == "CheckDropHammer")
			{
				popUpButton[i].AddInputDelegate(CheckOverDropItem);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				
				popUpButton[i].Hide(true);
				
				if(_GameSaveLoad.GameData().itemState.wood.itemState != ItemState.Used1)
				{
					if(popUpButton[i].name == "CheckDropWood")
					{
						popUpButton[i].Hide(false);
						
						popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(71f, 305f, 0f); 
					}
				}
				else if(_GameSaveLoad.GameData().itemState.nails.itemState != ItemState.Used1)
				{
					if(popUpButton[i].name == "CheckDropNails")
					{
						popUpButton[i].Hide(false);
						
						popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(71f, 305f, 0f); 
					}
				}
				else if(_GameSaveLoad.GameData().itemState.hammer.itemState != ItemState.Used1)
				{
					if(popUpButton[i].name == "CheckDropHammer")
					{
						popUpButton[i].Hide(false);
						
						popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(71f, 305f, 0f); 
					}
				}
			}
			else if(popUpButton[i].name == "broken_chair")
			{
				if(_GameSaveLoad.GameData().itemState.wood.itemState == ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "repair_chair")
			{
				if(_GameSaveLoad.GameData().itemState.wood.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "nails")
			{
				if(_GameSaveLoad.GameData().itemState.nails.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "hammerAnim")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "Background Fireplace")
			{
				
				if(_GameSaveLoad.GameData().itemState.matches.itemState == ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "Background Fireplace On")
			{
				
				if(_GameSaveLoad.GameData().itemState.matches.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "Fireplace" || popUpButton[i].name == "Cauldron Item" || popUpButton[i].name == "firewood" || popUpButton[i].name == "Matches Piece Item" || popUpButton[i].name == "Matches Item" || popUpButton[i].name == "Gasoline Item" || popUpButton[i].name == "BucketWater Item")
			{
				if(popUpButton[i].name == "Cauldron Item")
				{
					if(_GameSaveLoad.GameData().itemState.cauldron.itemState != ItemState.Used1)
					{
						popUpButton[i].Hide(true);
					}
					else
					{
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}
				}
				else if(popUpButton[i].name == "Fireplace")
				{
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
				else if(popUpButton[i].name == "firewood")
				{
					if(_GameSaveLoad.GameData().itemState.matches.itemState != ItemState.Used1)
					{
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}

					// The sprite frame equals the fuel count, and the collider is on only at 3 or
					// more. Example: count 2 gives frame 2 and no collider. At -1 the firewood is
					// hidden.
					int count = CalculateFirewoodCount();
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					if(count < 3)
					{
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					}
					
					if(count < 0)
					{
						popUpButton[i].Hide(true);
					}
					else
					{
						UIButtonMelvato wood = popUpButton[i] as UIButtonMelvato;
						wood.gotoAndStop(count);
					}
				}
				else
				{
					popUpButton[i].Hide(true);
				}
			}
		}
	}

	/// <summary>
	/// Runs once the pop-up transition ends, enabling the colliders and delegates that
	/// SetPopUpDelegate left off.
	/// </summary>
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp Fireplace Manager")
		{
			// The fireplace stays clickable for comments until at least 3 fuel and a placed
			// cauldron are present. Its collider is resized to 360 by 400.
			if(CalculateFirewoodCount() < 3 || _GameSaveLoad.GameData().itemState.cauldron.itemState != ItemState.Used1)
			{
				GameObject.Find("Fireplace").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("Fireplace").GetComponent<BoxCollider>().size = new Vector3(360f, 400f, 0f); 
			}
			
			if(_GameSaveLoad.GameData().itemState.waterBucket.itemState == ItemState.Used1)
			{
				cauldronHotWater.Hide(false);
				
				cauldronHotWater.SetInputDelegate(CheckOverDropItem);
				cauldronHotWater.SetValueChangedDelegate(CheckDropItem);
				GameObject.Find("Cauldron Item").GetComponent<UIButton>().Hide(true);
			}
			
			// Both fire loops play while this pop-up is open. RemovePopUpDelegate and LoadLevel
			// stop them.
			if(_GameSaveLoad.GameData().itemState.matches.itemState == ItemState.Used1)
			{
				interfaceController.PlaySFXLoop("S7_SmolderingFire");
				interfaceController.PlaySFXLoop("S7_BoilingWater");
			}
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp Wastafel Manager")
		{
			// The tap can be used until the bucket has been filled once.
			if(!_GameSaveLoad.GameData().fillBucketScene7)
			{
				GameObject.Find("Tap Button").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("Tap Button").GetComponent<UIButton>().SetInputDelegate(ChangeCursor);
				GameObject.Find("Tap Button").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
			}
			
			if(_GameSaveLoad.GameData().itemState.emptyBucket.itemState != ItemState.Used1)
			{
				GameObject.Find("wastafel").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("wastafel").GetComponent<UIButton>().SetInputDelegate(CheckOverDropItem);
				GameObject.Find("wastafel").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
			}
			animTap.GetComponent<PackedSprite>().Hide(false);
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp Table Manager")
		{
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "Table Hut")
				{
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(600f, 135f, 0f);
				}
				else if(popUpButton[i].name == "Check Wound")
				{
					popUpButton[i].Hide(false);
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(75f, 190f, 0f);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp Chair Manager")
		{
			if(_GameSaveLoad.GameData().itemState.wood.itemState == ItemState.Obtainable)
			{
				GameObject.Find("CheckDropWood").GetComponent<BoxCollider>().enabled = true;
			}
			else if(_GameSaveLoad.GameData().itemState.nails.itemState == ItemState.Obtainable)
			{
				GameObject.Find("CheckDropNails").GetComponent<BoxCollider>().enabled = true;
			}
			else if(_GameSaveLoad.GameData().itemState.hammer.itemState == ItemState.Obtainable)
			{
				GameObject.Find("CheckDropHammer").GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Mirrors SetPopUpDelegate and PopUpPanelFinish for whichever pop-up is closing, removing the
	/// same delegates and disabling the same colliders.
	/// </summary>
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();

		if(popUpButton[0].transform.parent.parent.name == "PopUp Fireplace Manager")
		{
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "brokenbucket")
				{
					popUpButton[i].RemoveInputDelegate(ChangeCursor);
					popUpButton[i].RemoveValueChangedDelegate(GetItem);
				}
				else if(popUpButton[i].name == "firewood")
				{
					// The firewood delegates were added only while the fire was unlit, and
					// WaitAnimMatches removes them, so they are removed here only under the same
					// condition.
					if(_GameSaveLoad.GameData().itemState.matches.itemState != ItemState.Used1)
					{
						popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
						popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
					}
				}
				else if(popUpButton[i].name == "Fireplace" || popUpButton[i].name == "Cauldron Item")
				{
					interfaceController.StopSFX("S7_SmolderingFire");
					interfaceController.StopSFX("S7_BoilingWater");
					
					popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
					popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				}
			}
			cauldronHotWater.RemoveInputDelegate(CheckOverDropItem);
			cauldronHotWater.RemoveValueChangedDelegate(CheckDropItem);
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp Wastafel Manager")
		{
			GameObject.Find("Tap Button").GetComponent<BoxCollider>().enabled = false;
			GameObject.Find("wastafel").GetComponent<BoxCollider>().enabled = false;
			GameObject.Find("Tap Button").GetComponent<UIButton>().RemoveInputDelegate(ChangeCursor);
			GameObject.Find("Tap Button").GetComponent<UIButton>().RemoveValueChangedDelegate(CheckDropItem);
			GameObject.Find("wastafel").GetComponent<UIButton>().RemoveValueChangedDelegate(CheckDropItem);
			animTap.GetComponent<PackedSprite>().Hide(true);
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp Table Manager")
		{
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "Table Hut")
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
					popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				}
				else if(popUpButton[i].name == "Bucket")
				{
					// Particles and handlers on the bucket exist only after the hot water was
					// drawn. Its handlers were already removed in HandkerchiefUsed.
					if(_GameSaveLoad.GameData().itemState.emptyBucket.itemState == ItemState.Used2)
					{
						popUpButton[i].GetComponentInChildren<ParticleEmitter>().enabled = false;
						popUpButton[i].GetComponentInChildren<ParticleEmitter>().emit = false;
						
						if(!_GameSaveLoad.GameData().finishUsingHandkerchiefHut)
						{
							popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
							popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
						}
					}
				}
				else if(popUpButton[i].name == "Handkerchief")
				{
					if(_GameSaveLoad.GameData().itemState.handkerchief.itemState == ItemState.Used1)
					{
						popUpButton[i].isDraggable = false;
						popUpButton[i].RemoveDragDropDelegate(CheckDragDrop);
						
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
				else if(popUpButton[i].name == "Check Wound")
				{
					popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
					popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				}
				else if(popUpButton[i].name == "Iodine")
				{
					if(_GameSaveLoad.GameData().itemState.iodine.itemState == ItemState.Used1)
					{
						popUpButton[i].RemoveInputDelegate(ChangeCursor);
						popUpButton[i].isDraggable = false;
						popUpButton[i].RemoveDragDropDelegate(CheckDragDrop);
					}
				}
			}
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp Chair Manager")
		{
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "CheckDropWood" || popUpButton[i].name == "CheckDropNails" || popUpButton[i].name == "CheckDropHammer")
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
					popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				}
			}
		}
	}
	
	/// <summary>
	/// Drag mode is cleared before the base close, and the fire animation is stopped if it is still
	/// showing.
	/// </summary>
	public override void ClosePopUp() 
	{
		if(dragModeActiveTableHut)
		{
			dragModeActiveTableHut = false;
		}
	
		base.ClosePopUp();
		if(!firePopUp.IsHidden())
		{
			firePopUp.Hide(true);
			firePopUp.StopAnim();
		}
	}
	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
	}
    
    
    
    /// <summary>
    /// Stops the scene's text and fire loops, then loads the scene mapped to the exit name. CallHOG
    /// runs before the cupboard level loads. Any other name loads nothing.
    /// </summary>
    public override void LoadLevel(string name)
    {
		hogHutCupboard.RemoveInputDelegate(ChangeCursor);
		
		showText.HideTextBox(true);
		interfaceController.StopSFX("S7_SmolderingFire");
		interfaceController.StopSFX("S7_BoilingWater");
    	if(name == "Bottom Location")
        {
        	loadName = "Scene 5";
			Application.LoadLevel("Scene 5");
		}
		else if(name == "Left Location")
        {
        	loadName = "Scene 8";
			Application.LoadLevel("Scene 8");
		}
		else if(name == "HOG Hut Cupboard")
		{
			CallHOG();
			loadName = "HOG Hut Cupboard";
			Application.LoadLevel("HOG Hut Cupboard");
		}
    }
    
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
    #region Helper
	
	/// <summary>
	/// Called after each table placement, so whichever of the three items arrives last triggers it.
	/// It hides the table target and switches the handkerchief and iodine into drag mode.
	/// </summary>
	private void CheckItemReady()
	{
		if((_GameSaveLoad.GameData().itemState.cauldron.itemState == ItemState.Used2) && (_GameSaveLoad.GameData().itemState.handkerchief.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.iodine.itemState == ItemState.Used1))
		{
			showStaticComment.ShowStaticComment("jessica_7_4");
			GameObject.Find("Table Hut").GetComponent<UIButton>().Hide(true);
			GameObject.Find("Table Hut").GetComponent<BoxCollider>().enabled = false;
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "Handkerchief")
				{
					popUpButton[i].isDraggable = true;
					popUpButton[i].SetDragDropDelegate(CheckDragDrop);
				}
				else if(popUpButton[i].name == "Iodine")
				{
					popUpButton[i].isDraggable = true;
					popUpButton[i].SetDragDropDelegate(CheckDragDrop);
				}
			}
			
			dragModeActiveTableHut = true;
		}
	}
	
	/// <summary>
	/// Starts the water stream (particle 0) and then WaitAnimWater.
	/// </summary>
	private void AnimTapOpenFinished(SpriteBase sprite)
	{
		popUpParticle[0].emit = true;
		StartCoroutine(WaitAnimWater());
	}
	
	/// <summary>
	/// Stops the stream. Particle 1 is stopped only when no bucket is under the tap.
	/// </summary>
	private void AnimTapCloseFinished(SpriteBase sprite)
	{
		popUpParticle[0].emit = false;
		if(_GameSaveLoad.GameData().itemState.emptyBucket.itemState != ItemState.Used1)
		{
			popUpParticle[1].emit = false;
		}
		
		StartCoroutine(WaitAnimWaterStopped());
	}
	
	/// <summary>
	/// Counts which of the four firewood pieces and the gasoline are Used1, starting from -1. None
	/// gives -1 and all five give 4. Example: firewood1, firewood2 and gasoline give 2.
	/// </summary>
	private int CalculateFirewoodCount()
	{
		int index = -1;
		if(_GameSaveLoad.GameData().itemState.firewood1.itemState == ItemState.Used1)
		{
			index++;
		}
		if(_GameSaveLoad.GameData().itemState.firewood2.itemState == ItemState.Used1)
		{
			index++;
		}
		if(_GameSaveLoad.GameData().itemState.firewood3.itemState == ItemState.Used1)
		{
			index++;
		}
		if(_GameSaveLoad.GameData().itemState.firewood4.itemState == ItemState.Used1)
		{
			index++;
		}
		if(_GameSaveLoad.GameData().itemState.gasoline.itemState == ItemState.Used1)
		{
			index++;
		}
		return index;
	}
    #endregion
	
	#region Delegate
	/// <summary>
	/// Drag handler for the table puzzle, reacting by drag event and by which object is being
	/// dragged.
	/// </summary>
	public void CheckDragDrop(EZDragDropParams parms)
	{
		UIButtonMelvato item = parms.dragObj as UIButtonMelvato;
		switch(parms.evt)
		{
			case EZDragDropEvent.Begin:
				if(item == handkerchiefObj)
				{
					if(item.GetCurrentFrame() == 0)
					{
						item.gotoAndStop(1);
					}
				}
				else if(item.name == "Iodine")
				{
					item.gotoAndStop(1);
					
					item.GetComponent<BoxCollider>().enabled = false;
					iodinePipeObj.Hide(false);
					iodinePipeObj.SetDragDropDelegate(CheckDragDrop);
					iodinePipeObj.isDraggable = true;
					iodinePipeObj.GetComponent<BoxCollider>().enabled = false;
					
					interfaceController.PlaySFX("Get_Item");
					
					UIManager.instance.Retarget(item, iodinePipeObj);
					UIManager.instance.Detarget(item);
					iodinePipeObj.transform.localPosition = new Vector3(iodinePipeObj.transform.localPosition.x, iodinePipeObj.transform.localPosition.y, -4f);
				}
				break;
			case EZDragDropEvent.Update:
				if(item == iodinePipeObj)
				{
					iodinePipeObj.transform.localPosition = new Vector3(iodinePipeObj.transform.localPosition.x, iodinePipeObj.transform.localPosition.y, -4f);
				}
				break;
			case EZDragDropEvent.Dropped:
				break;
			case EZDragDropEvent.Cancelled:
				break;
			// On the Bucket, frame 1 becomes frame 2. On Check Wound, only frame 2 is applied. The
			// pipe counts only after Wound1 is visible, that is, once the handkerchief is done.
			case EZDragDropEvent.DragExit:
				if((item.name == "Handkerchief") && (item.DropTarget.name == "Bucket"))
				{
					if(item.GetCurrentFrame() == 1)
					{
						item.gotoAndStop(2);
					}
				}
				else if((item.name == "Handkerchief") && (item.DropTarget.name == "Check Wound"))
				{
					if(item.GetCurrentFrame() == 1)
					{
						showStaticComment.ShowStaticComment("handkerchief_without_water");
					}
					else if(item.GetCurrentFrame() == 2)
					{
						item.DropHandled = true;
						HandkerchiefUsed();
					}
				}
				else if((item.name == "Iodine_Pipe") && (item.DropTarget.name == "Check Wound") && !GameObject.Find("Wound1").GetComponent<UIButton>().IsHidden())
				{
					item.DropHandled = true;
					IodineUsed();
				}
				break;
			case EZDragDropEvent.CancelDone:
				
				if(item == iodinePipeObj)
				{
					iodinePipeObj.transform.localPosition = new Vector3(iodinePipeObj.transform.localPosition.x, iodinePipeObj.transform.localPosition.y, -4f);
				}
				break;
			// The handkerchief at frame 1 goes back to frame 0. For the pipe, it is hidden and the
			// Iodine bottle is restored to frame 0 with its collider on and dragging cleared.
			case EZDragDropEvent.DragEnter:
				if(item == handkerchiefObj)
				{
					if(item.GetCurrentFrame() == 1)
					{
						item.gotoAndStop(0);
					}
				}
				else if(item == iodinePipeObj)
				{
					iodinePipeObj.Hide(true);
					GameObject.Find("Iodine").GetComponent<BoxCollider>().enabled = true;
					GameObject.Find("Iodine").GetComponent<UIButtonMelvato>().gotoAndStop(0);
					GameObject.Find("Iodine").GetComponent<UIButtonMelvato>().IsDragging = false;
				}
				break;
		}
	}
	
	/// <summary>
	/// After 0.5 s it calls GetItem on the bucket_hot_water target, which takes the hot-water
	/// bucket. It then hides the fireplace pop-up, finishes Task3 once the iodine has left
	/// Obtainable, and makes the cupboard available.
	/// </summary>
	private IEnumerator WaitAnimGetHotWater(IUIObject obj)
	{
		yield return new WaitForSeconds(0.5f);
		GetItem(obj);
		for(int i = 0; i < popUp.Length; i++)
		{
			if(popUp[i].name == "PopUp Fireplace")
			{
				popUp[i].Hide(true);
				break;
			}
		}
		
		
		if((_GameSaveLoad.GameData().itemState.iodine.itemState != ItemState.Obtainable) 
				&& !_GameSaveLoad.GameData().isTask3Finished)
		{
			_GameSaveLoad.GameData().isTask3Finished = true;
			_GameSaveLoad.Save();
			interfaceController.MarkObjectiveFinished("Task3");
		}
		
		hogHutCupboard.Hide(false);
		ShowParticleHOGSparkle(true);
		ClosePopUp();
	}
	
	/// <summary>
	/// Sets sequence to 10 after the comment starts, which hands control to LateUpdate.
	/// </summary>
	private IEnumerator WaitAWhile()
	{
		yield return new WaitForSeconds(1f);
		UIManager.instance.LockInput();
		showStaticComment.ShowStaticComment("jessica_7_1", false, true);
		sequence = 10;
	}
	
	/// <summary>
	/// After the 4 s animation, the empty bucket goes into the inventory aimed at bucket_hot_water,
	/// and input is returned.
	/// </summary>
	private IEnumerator WaitAnimBucket()
	{
		yield return new WaitForSeconds(4f);
		UIButton item_bucket_empty = Instantiate(Resources.Load("Inventory Item/item_bucket_empty", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton;
		item_bucket_empty.name = "bucket_empty";
		interfaceController.GetItem(item_bucket_empty, "bucket_hot_water");
		
		_GameSaveLoad.GameData().itemState.emptyBucket.itemState = ItemState.Used1;
		_GameSaveLoad.GameData().itemState.emptyBucket.useFor = "bucket_hot_water";
		_GameSaveLoad.Save();
		
		UnityEngine.Object.Destroy(item_bucket_empty.gameObject);
		
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		UIManager.instance.UnlockInput();
	}
	
	/// <summary>
	/// Once the bucket has been filled, the tap is disabled and the bucket under it is hidden.
	/// Cursor and input come back here in every case.
	/// </summary>
	private IEnumerator WaitAnimWaterStopped()
	{
		yield return new WaitForSeconds(1f);
		if(_GameSaveLoad.GameData().fillBucketScene7)
		{
			GameObject.Find("bucketback").GetComponent<UIButton>().Hide(true);
			GameObject.Find("buckettambal").GetComponent<UIButton>().Hide(true);
			
			GameObject.Find("Tap Button").GetComponent<BoxCollider>().enabled = false;
		}
		GameObject.Find("Tap Button").GetComponent<UIButton>().SetInputDelegate(ChangeCursor);
		
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		UIManager.instance.UnlockInput();
	}
	
	/// <summary>
	/// Water falls into the bucket only when one is placed. Then fillBucketScene7 is saved and
	/// bucket_water fades in from alpha 0 to 1 over 1 s. Otherwise particle 1 shows the water
	/// draining away.
	/// </summary>
	private IEnumerator WaitAnimWater()
	{
		yield return new WaitForSeconds(1f);
		if(_GameSaveLoad.GameData().itemState.emptyBucket.itemState != ItemState.Used1)
		{
			popUpParticle[1].emit = true;
		}
		else
		{
			HintSystem.RemoveThisHint("Scene 7,Tap Button,PopUp Wastafel");
			
			_GameSaveLoad.GameData().fillBucketScene7 = true;
			_GameSaveLoad.Save();
			GameObject.Find("bucket_water").GetComponent<UIButton>().Hide(false);
			FadeSprite.Do(GameObject.Find("bucket_water").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.From, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f, null, nullSprite);
			RefreshPopUpBlink(GameObject.Find("Tap Button").transform.parent.parent.name);
		}
		
		yield return new WaitForSeconds(1f);
		animTap.SetAnimCompleteDelegate(AnimTapCloseFinished);
		animTap.PlayAnim(1);
	}
	
	/// <summary>
	/// After 3 s the firewood moves to frame 4 and input returns.
	/// </summary>
	private IEnumerator WaitAnimGasoline(UIButtonMelvato obj)
	{
		yield return new WaitForSeconds(3f);
		
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		UIManager.instance.UnlockInput();
		
		obj.gotoAndStop(4);
	}
	
	/// <summary>
	/// Timeline: match sound at 1.4 s, ignition at 2.7 s with 0.5 s fades on the lit background,
	/// fire and front logs, then at 3.7 s the unlit background is hidden and input returns.
	/// </summary>
	private IEnumerator WaitAnimMatches(UIButton obj)
	{
		yield return new WaitForSeconds(1.4f);
		interfaceController.PlaySFX("UseMatches");
		
		yield return new WaitForSeconds(1.3f);
		interfaceController.PlaySFX("S7_IgniteFire");
		
		GameObject.Find("Background Fireplace On").GetComponent<UIButtonMelvato>().Hide(false);
		FadeSprite.Do(GameObject.Find("Background Fireplace On").GetComponent<UIButtonMelvato>(), EZAnimation.ANIM_MODE.From, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		
		firePopUp.Hide(false);
		FadeSprite.Do(firePopUp, EZAnimation.ANIM_MODE.From, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		
		
		GameObject.Find("firewoodFront").GetComponent<UIButton>().Hide(false);
		FadeSprite.Do(GameObject.Find("firewoodFront").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.From, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		firePopUp.PlayAnim(0);
		
		yield return new WaitForSeconds(1f);
		
		GameObject.Find("Background Fireplace").GetComponent<UIButtonMelvato>().Hide(true);
		
		interfaceController.PlaySFXLoop("S7_SmolderingFire");
		interfaceController.PlaySFXLoop("S7_BoilingWater");
		
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		UIManager.instance.UnlockInput();
		
		cauldronHotWater.Hide(false);
		cauldronHotWater.SetInputDelegate(CheckOverDropItem);
		cauldronHotWater.SetValueChangedDelegate(CheckDropItem);
		GameObject.Find("Cauldron Item").GetComponent<UIButton>().Hide(true);
		
		for(int i = 0; i < fireParticle.Length; i++)
		{
			fireParticle[i].emit = true;
		}
		
		GameObject.Find("FireOn").GetComponent<UIButton>().Hide(false);
		// The fire is lit, so the firewood no longer takes clicks.
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "firewood")
			{
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
		
		UIButton item_matches = Instantiate(Resources.Load("Inventory Item/item_matches2", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton;
		item_matches.name = "matches2";
		interfaceController.GetItem(item_matches, "NeedMatches");
		
		_GameSaveLoad.GameData().itemState.matches2.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.matches2.useFor = "NeedMatches";
		_GameSaveLoad.Save();
		
		UnityEngine.Object.Destroy(item_matches.gameObject);
	}
	
	/// <summary>
	/// Updates objectives immediately. After 2 s it saves finishTendWound, hides the table pop-up,
	/// opens the bottom exit with a 560 by 80 collider, and unlocks input.
	/// </summary>
	private IEnumerator WaitAnimIodinePipe()
	{
		interfaceController.MarkObjectiveFinished("Task4");
		interfaceController.MarkAllObjectiveFinished();
		interfaceController.SetObjective("Task5");
		
		yield return new WaitForSeconds(2f);
		showStaticComment.ShowStaticComment("jessica_7_3");
		_GameSaveLoad.GameData().finishTendWound = true;
		_GameSaveLoad.Save();
		
		GameObject.Find("handkerchief_item").GetComponent<UIButton>().Hide(true);
		
		for(int i = 0; i < popUp.Length; i++)
		{
			if(popUp[i].name == "PopUp Table")
			{
				popUp[i].Hide(true);
				break;
			}
		}
		
		for(int i = 0; i < nextLocation.Length; i++)
		{
			if(nextLocation[i].name == "Bottom Location")
			{
				nextLocation[i].Hide(false);
				nextLocation[i].GetComponent<BoxCollider>().enabled = true;
				nextLocation[i].GetComponent<BoxCollider>().size = new Vector3(560f, 80f, 0f); 
				break;
			}
		}
		
		UIManager.instance.UnlockInput();
		
		ClosePopUp();
	}
	
	private IEnumerator WaitAnimCauldron()
	{
		yield return new WaitForSeconds(4f);
		GameObject.Find("Bucket").GetComponent<UIButtonMelvato>().gotoAndStop(1);
		yield return new WaitForSeconds(2f);
		CheckItemReady();
		UIManager.instance.UnlockInput();
		GameObject.Find("Cauldron Anim").GetComponent<UIButton>().Hide(true);
		GameObject.Find("Bucket").GetComponentInChildren<ParticleEmitter>().emit = true;
	}
	
	/// <summary>
	/// Steps the nails through frames 1 and 2. It then shows the finished chair, hides the chair
	/// pop-up, hands hammer2 to the inventory and unlocks input.
	/// </summary>
	private IEnumerator WaitAnimHammer()
	{
		yield return new WaitForSeconds(2.6f);
		GameObject.Find("nails").GetComponent<UIButtonMelvato>().gotoAndStop(1);
		yield return new WaitForSeconds(2.7f);
		GameObject.Find("nails").GetComponent<UIButtonMelvato>().gotoAndStop(2);
		yield return new WaitForSeconds(1f);
		GameObject.Find("chair").GetComponent<UIButton>().Hide(false);
		GameObject.Find("Chair_Broken").GetComponent<UIButton>().Hide(true);
		GameObject.Find("Chair_Wood").GetComponent<UIButton>().Hide(true);
		GameObject.Find("hammerAnim").GetComponent<UIButton>().Hide(true);
		for(int i = 0; i < popUp.Length; i++)
		{
			if(popUp[i].name == "PopUp Chair")
			{
				popUp[i].Hide(true);
				break;
			}
		}
		RefreshBlink();
		ClosePopUp();
		
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		UIButton item_hammer2 = Instantiate(Resources.Load("Inventory Item/item_hammer2", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton;
		item_hammer2.name = "hammer2";
		interfaceController.GetItem(item_hammer2, "NailsFishNet");
		
		_GameSaveLoad.GameData().itemState.hammer2.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.hammer2.useFor = "NailsFishNet";
		_GameSaveLoad.Save();
		
		UnityEngine.Object.Destroy(item_hammer2.gameObject);
		
		UIManager.instance.UnlockInput();
	}
	
	/// <summary>
	/// Applying the handkerchief locks input and fades Wound1 in over 1 s, with ReleaseInput as the
	/// completion callback. It returns the handkerchief to frame 0 and hides it, saves
	/// finishUsingHandkerchiefHut, and removes the bucket's handlers.
	/// </summary>
	private void HandkerchiefUsed()
	{
		HintSystem.RemoveThisHint("Scene 7,Check Wound,PopUp Table");
		
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.LockInput();
		GameObject.Find("Wound1").GetComponent<UIButtonMelvato>().Hide(false);
		FadeSprite.Do(GameObject.Find("Wound1").GetComponent<UIButtonMelvato>(), EZAnimation.ANIM_MODE.From, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f, null, ReleaseInput);
		
		handkerchiefObj.GetComponent<UIButtonMelvato>().Hide(true);
		handkerchiefObj.GetComponent<BoxCollider>().enabled = false;
		handkerchiefObj.transform.localPosition = originalDragPos;
		handkerchiefObj.gotoAndStop(0);
		
		GameObject.Find("handkerchief_item").GetComponent<UIButton>().Hide(true);
		_GameSaveLoad.GameData().finishUsingHandkerchiefHut = true;
		_GameSaveLoad.Save();
		
		GameObject.Find("Bucket").GetComponent<UIButtonMelvato>().RemoveInputDelegate(CheckOverDropItem);
		GameObject.Find("Bucket").GetComponent<UIButtonMelvato>().RemoveValueChangedDelegate(CheckDropItem);
		
		RefreshPopUpBlink("PopUp Table Manager");
		
		
		sequence = 0;
		
		GlobalDefines.Instance.SPECIAL_DRAGGING = false;
	}
	
	/// <summary>
	/// Applying the iodine fades in Wound2, hides the pipe, and leaves input locked until
	/// WaitAnimIodinePipe releases it.
	/// </summary>
	private void IodineUsed()
	{
		HintSystem.RemoveThisHint("Scene 7,Check Wound,PopUp Table");
		
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.LockInput();
		GameObject.Find("Wound2").GetComponent<UIButtonMelvato>().Hide(false);
		FadeSprite.Do(GameObject.Find("Wound2").GetComponent<UIButtonMelvato>(), EZAnimation.ANIM_MODE.From, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f, null, nullSprite);
		
		GlobalDefines.Instance.SPECIAL_DRAGGING = false;
		iodinePipeObj.transform.localPosition = originalDragPos;
		iodinePipeObj.Hide(true);
		
		RefreshPopUpBlink("PopUp Table Manager");

		StartCoroutine(WaitAnimIodinePipe());
		
		
		sequence = 0;
	}
	
	/// <summary>
	/// Polls every frame. Only sequence 10 acts: once the static comment reports isDone, it unlocks
	/// input and loads nextLocation[0]. It then resets sequence to 0 so this happens only once.
	/// </summary>
	private void LateUpdate()
	{
		switch(sequence)
		{
			case 0:
				break;
			case 10:
				if(showStaticComment.isDone)
				{
					CustomCursor.HideCursor(false);
					UIManager.instance.UnlockInput();
					LoadLevel(nextLocation[0] as IUIObject, true);
					sequence = 0;
				}
				break;
			case 20:
				break;
			case 30:
				break;
		}
	}

	#endregion
}
