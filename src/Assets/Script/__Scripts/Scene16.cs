/*
 * Runs one basement room that stays dark until the saved matches2 state is Used1. Dropping
 * matches2 on the candle pop-up starts a timed coroutine that lights the room, reveals the wood
 * bucket and scraper, and grants matches3. In the sack pop-up, dropping the kitchen knife starts a
 * chain of fade callbacks that opens the sack and grants knife2. Dropping the wood bucket plays an
 * animation and ends in GetItem for the sand bucket. Item states are written to the shared save
 * data, and CheckCandleOn rebuilds the visible objects from those states when the scene is entered
 * and again after the candle is lit. Input is locked during each sequence and unlocked when it
 * ends.
 */
using UnityEngine;
using System.Collections;

public class Scene16 : SceneBase {
	// Function event
	// ============= Overide Function ============== //
	public UIButton animWoodBucket;
	public UIButton hogBasement;
	/// <summary>
	/// The protected fields are filled by name lookup in PreviousScene, so they are null until it
	/// runs.
	/// </summary>
	protected UIButton lightCandle;		// When matches already to animation, ex.2D.EZAnimation
	protected UIButton bgOff;
	public UIButton matches;						// ex.2D.EZAnimation
	/// <summary>
	/// CandleAnimation switches on indices 0 to 4 one step at a time, so this array needs at least
	/// five entries.
	/// </summary>
	public GameObject[] matchesPar;
	/// <summary>
	/// Every entry is switched on once the candle burns, both after the animation and on re-entry
	/// to a lit room.
	/// </summary>
	public GameObject[] candlePar;
	protected UIButton sack;
	protected UIButton sackOpen;
	protected UIButton woodBucketWithSand;
	
	// ============= Overide Function ============== // 

	public override void SetGameMode () {
		base.SetGameMode ();
	}

	public override void PreviousScene () {
		// The lookups must finish before CheckCandleOn starts, because that coroutine reads sack
		// and sackOpen.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 16";

		lightCandle = GameObject.Find("Light").GetComponent<UIButton> ();
		bgOff  = GameObject.Find("BackgroundOff").GetComponent<UIButton> ();
		sack = GameObject.Find("AnimSack").GetComponent<UIButton> ();
		sackOpen = GameObject.Find("AnimSackOpen").GetComponent<UIButton> ();
		woodBucketWithSand = GameObject.Find("woodbucketwithsand").GetComponent<UIButton> ();

		// Routes clicks on the dark backdrop to CheckDropItem, which answers with the "without
		// light" comment.
		bgOff.SetValueChangedDelegate(CheckDropItem);

		// Started as a coroutine so the layout is applied after a frame ends, not during this
		// call.
		StartCoroutine(CheckCandleOn());
	}

	public override IEnumerator LoadAllSound () {
		return base.LoadAllSound ();
	}

	/// <summary>
	/// The name checks are separate ifs, not else-ifs, but each name matches at most one of them;
	/// when no condition holds, the cursor is left unchanged.
	/// </summary>
	public override void SetCursorOrShowTextMode ( string name )	// When zoom/down cursor set
	{
		// Hover over object
		if ( name == "Bottom Location" )
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("mansion_storage");
		}

		if ( name == "HOG Basement" )
		{
			// The hidden-object hotspot shows a zoom cursor only while at least one of its two
			// rewards, bugspray or iron brush, is still missing.
			if ( _GameSaveLoad.GameData().itemState.bugspray.itemState == ItemState.Not_Obtained ||
			    _GameSaveLoad.GameData().itemState.ironbrush.itemState == ItemState.Not_Obtained )
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
				showText.ShowTextBox("hog_basement");
			}
		}

		// Zoom is shown while the matches are unused, or while either the sand bucket or the
		// scraper is still missing. Once all of these are done, the cursor is left unchanged.
		if(name == "PopUp CandleBasement" || name == "PopUp SackBasement")
		{
			if( _GameSaveLoad.GameData().itemState.matches2.itemState != ItemState.Used1)
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			}
			
			if( _GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState == ItemState.Not_Obtained 
			   || _GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Not_Obtained )
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			}
		}

		if(name == "PopUp Carpet")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}

		// Close object function
		if ( name == "Prevent PopUp Click" ) GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
	}

	/// <summary>
	/// The base handling runs first, then the target name picks the case. With nothing dragged, a
	/// click shows a comment or loads a level. With an item held, DropEvent decides whether that
	/// item fits.
	/// </summary>
	public override void CheckDropItem ( IUIObject obj )
	{
		base.CheckDropItem ( obj );

		if(obj.name == "HOG Basement")
		{
			if ( _GameSaveLoad.GameData().itemState.bugspray.itemState == ItemState.Not_Obtained ||
			    _GameSaveLoad.GameData().itemState.ironbrush.itemState == ItemState.Not_Obtained )
			{
				if(interfaceController.objToDrag == null)
				{
					// Only a plain click with no item held leaves for the hidden-object scene, and
					// only while either reward is still missing.
					LoadLevel (obj);
				}
			}
		}
		else if(obj.name == "BackgroundOff")
		{
			if(interfaceController.objToDrag == null)
			{
				// An item dropped on the dark backdrop gets no scene-specific handling here.
				showComment.ShowComment("mansionbasement_without_light");
			}
		}
		else if(obj.name == "NeedMatches")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("candlebasement_without_light");
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if(obj.name == "Sack") 
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("sack_without_knife");
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}	
		else if(obj.name == "SackOpen") 
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("sacksand_without_woodbucket");
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
	}

	/// <summary>
	/// The target button's Data holds the dragged inventory button. Its lowercased name selects the
	/// matches, knife or wood-bucket branch.
	/// </summary>
	public override void DropEvent ( UIButton obj )
	{
		string equipName = string.Empty;
		UIButton equipObj = null;
		
		equipName = (obj as UIButton).name;
		equipObj = (obj as UIButton).Data as UIButton;

		if ( equipName == (obj as UIButton).name )
		{
			// Lowercasing lets the item names match whatever their case.
			if ( (equipObj as UIButton).name.ToLower() == "item_matches2" )
			{
				interfaceController.PlaySFX("UseMatches");
				HintSystem.RemoveThisHint("Scene 16,NeedMatches,PopUp CandleBasement");
				
				// Reveals both matches sprites in the open pop-up, fading them from transparent to
				// opaque over 0.5 seconds.
				for ( int i = 0; i < popUpButton.Length; i++ )
				{
					if ( popUpButton[i].name == "Matches Item" )
					{
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i],EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,0.5f,0f,null,nullSprite);
					}
					else if ( popUpButton[i].name == "Matches Piece Item" )
					{
						popUpButton[i].Hide(false);
						FadeSprite.Do(popUpButton[i],EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,0.5f,0f,null,nullSprite);
					}
				}
				
				StartCoroutine(CandleAnimation());
				// The fade takes 1 second after a 5 second delay, so the dark backdrop is fully
				// gone at about 6 seconds, when CandleAnimation fades in the light.
				FadeSprite.Do(GameObject.Find("BackgroundOff").GetComponent<UIButton>(),EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,1f),new Color(1f,1f,1f,0f),EZAnimation.linear,1f,5f,null,nullSprite);
				// Makes the sack visible in the room at the start of the lighting sequence.
				sack.Hide(false);
				
				// When get matches
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_matches3");
				_GameSaveLoad.GameData().itemState.matches3.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.matches3.useFor = "NeedMatches";
				// CheckCandleOn tests this Used1 state to decide whether the room is lit on later
				// visits.
				_GameSaveLoad.GameData().itemState.matches2.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				
				interfaceController.UsedItem(equipObj as UIButton);
				// Input stays locked until CandleAnimation ends, about 8 seconds later.
				UIManager.instance.LockInput();
				
				CustomCursor.HideCursor(true);
				// The grandparent of the drop target is the pop-up manager, whose name selects
				// which blinks to refresh.
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				// Each handled item returns early, so base.DropEvent runs only for items and
				// targets not handled here.
				return;
			}
			else if( (equipObj as UIButton).name.ToLower() == "item_kitchenknife" )
			{
				// Unlocked by HideSackNow at the end of the fade chain: a 1 second delay plus a
				// 1.5 second fade-in, then a 1 second sack fade, about 3.5 seconds in all.
				UIManager.instance.LockInput();
				HintSystem.RemoveThisHint("Scene 16,Sack,PopUp SackBasement");
				GameObject.Find("SackOpen").GetComponent<UIButton>().Hide(false);
				// Set fully transparent first so the fade-in below starts from nothing. Its end
				// callback, FadingInSackOpenFinished, continues the sequence.
				GameObject.Find("SackOpen").GetComponent<UIButton>().SetColor(new Color(1f,1f,1f,0f));
				GameObject.Find("AnimKnife").GetComponent<UIButton>().Hide(false);
				GameObject.Find("AnimKnife").GetComponent<Animation>().Play();
				sackOpen.Hide(false);
				FadeSprite.Do(GameObject.Find("SackOpen").GetComponent<UIButton>(),EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,1.5f,1f,null,FadingInSackOpenFinished);
				FadeSprite.Do( sackOpen, EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear, 1f,0f, null, nullSprite);

				// When get knife
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_kitchenknife2");
				// knife2 is marked Obtained here, and HideSackNow sets it again when it hands the
				// item to the interface controller.
				_GameSaveLoad.GameData().itemState.knife2.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.knife2.useFor = "NeedCuttingBoard";
				// knife Used1 is the state that SetPopUpDelegate, RemovePopUpDelegate and
				// CheckCandleOn use to choose between the closed and the open sack.
				_GameSaveLoad.GameData().itemState.knife.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				
				interfaceController.UsedItem(equipObj as UIButton);

				CustomCursor.HideCursor(true);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				return;
			}
			else if( (equipObj as UIButton).name.ToLower() == "item_woodbucket" )
			{
				// Unlocked by WaitAnimWoodBucketFinished about 4 seconds later, after the bucket
				// animation and the sand-bucket fade.
				UIManager.instance.LockInput();
				HintSystem.RemoveThisHint("Scene 16,SackOpen,PopUp SackBasement");
				animWoodBucket.Hide(false);
				animWoodBucket.GetComponent<Animation>().Play();
				StartCoroutine(WaitAnimWoodBucketFinished());

				// When get woodbucket
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_woodbucketwithsand");
				// The empty bucket is marked used and the sand bucket obtained here. The
				// coroutine's later GetItem writes the sand bucket state again.
				_GameSaveLoad.GameData().itemState.woodBucket.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.woodBucketWithSand.useFor = "NeedSand";
				_GameSaveLoad.Save();
				
				interfaceController.UsedItem(equipObj as UIButton);

				CustomCursor.HideCursor(true);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				return;
			}
		}

		// Any other item or target falls through to the shared drop handling.
		base.DropEvent ( obj );
	}

	/// <summary>
	/// Picks up a clicked item by name, sets its saved state and useFor target, then gives it to
	/// the interface controller and saves.
	/// </summary>
	public override void GetItem ( IUIObject obj )
	{
		// Clicks made while an item is being dragged are ignored.
		if ( interfaceController.objToDrag != null ) return;

		base.GetItem ( obj );
		UIButton item = obj as UIButton;
		// Stays empty for names not listed below, yet the item is still given and hidden with that
		// empty value.
		string itemUseFor = string.Empty;

		if ( obj.name == "woodbucket" )
		{
			// The hint key ends with an empty pop-up part because the bucket lies in the room, not
			// in a pop-up.
			HintSystem.RemoveThisHint("Scene 16,woodbucket,");
			
			itemUseFor = "SackOpen";
			// When get item
			_GameSaveLoad.GameData().itemState.woodBucket.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.woodBucket.useFor = itemUseFor;

			// The room-level blinks are refreshed, not the pop-up blinks as in the other branches.
			RefreshBlink();
		}
		else if(obj.name == "wallscraper")
		{
			HintSystem.RemoveThisHint("Scene 16,wallscraper,PopUp SackBasement");
			
			itemUseFor = "wall";
			// When get item
			_GameSaveLoad.GameData().itemState.wallscraper.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.wallscraper.useFor = itemUseFor;
			
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
			// The visible scraper sprite has a different name from the clicked object, so it is
			// found and hidden by name separately.
			GameObject.Find("item_wallscraper").GetComponent<UIButton>().Hide(true);
			
			// The sack pop-up closes only when both the scraper and the sand bucket are collected.
			// The sand-bucket branch makes the same check, so either pickup order closes it.
			if(_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState != ItemState.Not_Obtained)
			{
				GameObject.Find("PopUp SackBasement").GetComponent<UIButton>().Hide(true);
				ClosePopUp();
			}
		}
		else if(obj.name == "woodbucketwithsand")
		{
			itemUseFor = "NeedSand";
			// When get item
			_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.woodBucketWithSand.useFor = itemUseFor;
			
			RefreshPopUpBlink(obj.transform.parent.parent.name);

			if(_GameSaveLoad.GameData().itemState.wallscraper.itemState != ItemState.Not_Obtained)
			{
				GameObject.Find("PopUp SackBasement").GetComponent<UIButton>().Hide(true);
				ClosePopUp();
			}
		}

		// The item is handed over first and hidden afterwards, then the save data is written.
		interfaceController.GetItem ( item, itemUseFor );
		item.Hide ( true );
		_GameSaveLoad.Save();
	}

	public override void SetDelegate ()
	{
		base.SetDelegate ();
	}

	public override void RemoveDelegate ()
	{
		base.RemoveDelegate ();
	}
	
	public override void ShowPopUp ( IUIObject obj )
	{
		base.ShowPopUp ( obj );
	}

	/// <summary>
	/// The grandparent name of the first pop-up button tells which pop-up opened, so popUpButton
	/// must not be empty here.
	/// </summary>
	public override void SetPopUpDelegate ()
	{
		base.SetPopUpDelegate();
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp CandleBasement Manager")
		{
			for ( int i = 0; i < popUpButton.Length; i++ )
			{
				if(popUpButton[i].name == "Light")
				{
					// The light and both matches sprites start hidden. DropEvent and
					// CandleAnimation reveal them during the lighting sequence.
					popUpButton[i].Hide(true);
				}
				else if(popUpButton[i].name == "Matches Item")
				{
					popUpButton[i].Hide(true);
				}
				else if(popUpButton[i].name == "Matches Piece Item")
				{
					popUpButton[i].Hide(true);
				}
				else if(popUpButton[i].name == "NeedMatches")
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					// Enables the candle drop target with a 284 by 500 hit box while the pop-up is
					// open. RemovePopUpDelegate disables it again.
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(284f,500f,0f);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}

		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp SackBasement Manager")
		{
			for ( int i = 0; i < popUpButton.Length; i++ )
			{
				// The animation sprites and the sand bucket stay hidden until their drop sequences
				// show them.
				if(popUpButton[i].name == "AnimWoodBucket")
				{
					popUpButton[i].Hide(true);
				}
				else if(popUpButton[i].name == "AnimKnife")
				{
					popUpButton[i].Hide(true);
				}
				else if(popUpButton[i].name == "woodbucketwithsand")
				{
					popUpButton[i].Hide(true);
				}
				else if(popUpButton[i].name == "Sack")
				{
					// Once the knife is used, the closed sack is hidden and only the open sack
					// accepts drops, and the reverse before that.
					if(_GameSaveLoad.GameData().itemState.knife.itemState == ItemState.Used1)
					{
						popUpButton[i].Hide(true);
					}
					else
					{
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}
				}
				else if(popUpButton[i].name == "SackOpen")
				{
					if(_GameSaveLoad.GameData().itemState.knife.itemState != ItemState.Used1)
					{
						popUpButton[i].Hide(true);
					}
					else
					{
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}
				}
				else if(popUpButton[i].name == "wallscraper")
				{
					// An already collected scraper stays hidden when the pop-up reopens.
					if(_GameSaveLoad.GameData().itemState.wallscraper.itemState != ItemState.Not_Obtained)
					{
						popUpButton[i].Hide(true);
					}
				}
			}
		}
	}
	
	public override void PopUpPanelFinish ( UIPanelBase panel, EZTransition transision )
	{
		base.PopUpPanelFinish ( panel, transision );
	}

	/// <summary>
	/// Uses the same knife test as SetPopUpDelegate, so it removes the delegates that were added.
	/// HideSackNow adds them to SackOpen after the knife is used, which matches the SackOpen branch
	/// here.
	/// </summary>
	public override void RemovePopUpDelegate ()
	{
		base.RemovePopUpDelegate();
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp CandleBasement Manager")
		{
			for ( int i = 0; i < popUpButton.Length; i++ )
			{
				if(popUpButton[i].name == "NeedMatches")
				{
					// Disabling the collider keeps the candle target from catching clicks after
					// the pop-up closes.
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
					popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				}
			}
		}
		else if(popUpButton[0].transform.parent.parent.name == "PopUp SackBasement Manager")
		{
			for ( int i = 0; i < popUpButton.Length; i++ )
			{
				if(popUpButton[i].name == "Sack")
				{
					if(_GameSaveLoad.GameData().itemState.knife.itemState != ItemState.Used1)
					{
						popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
						popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
					}
				}
				else if(popUpButton[i].name == "SackOpen")
				{
					if(_GameSaveLoad.GameData().itemState.knife.itemState == ItemState.Used1)
					{
						popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
						popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
					}
				}
			}
		}
	}

	public override void ClosePopUp ()
	{
		base.ClosePopUp ();
	}

	public override void ClickEvent ( IUIObject obj )
	{
		base.ClickEvent ( obj );
	}

	public override void LoadLevel ( string name )
	{
		// HOG Basement calls CallHOG before loading. Bottom Location loads "Scene 15". Any other
		// name does nothing.
		if ( name == "HOG Basement" )
		{
			CallHOG();
			loadName = "HOG Basement";
			Application.LoadLevel ( loadName );
		}
		
		if ( name == "Bottom Location" )
		{
			loadName = "Scene 15";
			Application.LoadLevel ( loadName );
		}

	}

	public override void PreventToNextLocation ( IUIObject obj )
	{
		base.PreventToNextLocation ( obj );
	}
	// ============= Overide Function ============== //
	
	
	// ============= Normal Function =============== //
	private void CheckCandleOnNow()
	{
		for ( int i = 0; i < popUpButton.Length; i++ )
		{
			if ( popUpButton[i].name == "Matches Item" )
			{
				popUpButton[i].Hide(true);
			}
			else if ( popUpButton[i].name == "Matches Piece Item" )
			{
				popUpButton[i].Hide(true);
			}
		}

		CustomCursor.HideCursor(false);

		// The prefab is instantiated only so the interface controller has a button to take, and it
		// is destroyed right after.
		UIButton obj = Instantiate(Resources.Load("Inventory Item/item_matches3",typeof(UIButton)),Vector3.zero,Quaternion.identity) as UIButton;
		obj.name="matches3";
		
		interfaceController.GetItem(obj,"NeedMatches");
		// These states are set without saving here. DropEvent already saved the same values for
		// matches3.
		_GameSaveLoad.GameData().itemState.matches3.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.matches3.useFor = "NeedMatches";
		Destroy(obj.gameObject);
		
		RefreshBlink();
		// Running the layout again shows the room's lit objects without reloading the scene.
		StartCoroutine(CheckCandleOn());
	}
	
	/// <summary>
	/// Called when the open sack has faded in. It hides the knife animation and fades the Sack
	/// button, ending in HideSackNow.
	/// </summary>
	private void FadingInSackOpenFinished(EZAnimation anim)
	{
		anim.nullifySprite();
		GameObject.Find("AnimKnife").GetComponent<UIButton>().Hide(true);
		FadeSprite.Do(GameObject.Find("Sack").GetComponent<UIButton>(),EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,1f,0f,null,HideSackNow);
		sack.Hide(true);
	}
	
	/// <summary>
	/// Last step of the knife chain: it grants knife2, saves, shows the cursor again and unlocks
	/// input.
	/// </summary>
	private void HideSackNow ( EZAnimation anim )
	{
		GameObject.Find("Sack").GetComponent<UIButton>().Hide(true);
		
		// Get knife item
		UIButton obj = Instantiate(Resources.Load("Inventory Item/item_kitchenknife2",typeof(UIButton)),Vector3.zero,Quaternion.identity) as UIButton;
		obj.name="kitchenknife2";
		
		interfaceController.GetItem(obj,"NeedCuttingBoard");
		_GameSaveLoad.GameData().itemState.knife2.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.knife2.useFor = "NeedCuttingBoard";
		_GameSaveLoad.Save();
		Destroy(obj.gameObject);
		
		anim.nullifySprite();
		CustomCursor.HideCursor(false);
		UIManager.instance.UnlockInput();
		
		// SetPopUpDelegate hooked the closed sack when this pop-up opened, so the open sack is
		// hooked here to accept the wood bucket without reopening the pop-up.
		GameObject.Find("SackOpen").GetComponent<UIButton>().AddInputDelegate(CheckOverDropItem);
		GameObject.Find("SackOpen").GetComponent<UIButton>().AddValueChangedDelegate(CheckDropItem);
	}
	
	private IEnumerator CandleAnimation()
	{
		matches.Hide(false);
		matches.GetComponent<Animation>().Play();
		// Each matchesPar entry is switched on at its step, and all of them are switched off when
		// the candle particles take over.
		matchesPar[0].gameObject.SetActive(true);
		
		// +1s
		yield return new WaitForSeconds(1f);
		matchesPar[1].gameObject.SetActive(true);
		
		// +3s
		yield return new WaitForSeconds(2f);
		matchesPar[2].gameObject.SetActive(true);
		
		// +4s
		yield return new WaitForSeconds(1f);
		GameObject.Find("woodbucket").GetComponent<UIButton>().Hide(false);
		GameObject.Find("item_wallscraper").GetComponent<UIButton>().Hide(false);
		FadeSprite.Do(GameObject.Find("woodbucket").GetComponent<UIButton>(),EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,2f,0f,null,nullSprite);
		FadeSprite.Do(GameObject.Find("item_wallscraper").GetComponent<UIButton>(),EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,2f,0f,null,nullSprite);
		matchesPar[3].gameObject.SetActive(true);

		// +6s
		yield return new WaitForSeconds(2f);
		lightCandle.Hide(false);
		FadeSprite.Do(lightCandle,EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,1f,0f,null,nullSprite);
		matchesPar[4].gameObject.SetActive(true);

		// +8s
		yield return new WaitForSeconds(2f);
		
		for (int i = 0; i < matchesPar.Length; i++)
		{
			matchesPar[i].SetActive( false );
		}

		for ( int i = 0; i < candlePar.Length; i++ )
		{
			candlePar[i].SetActive ( true );
		}

		matches.Hide(true);
		// The pop-up closes before input is unlocked and before CheckCandleOnNow rebuilds the
		// room.
		ClosePopUp();
		UIManager.instance.UnlockInput();
		CheckCandleOnNow();
	}
	
	private IEnumerator CheckCandleOn()
	{
		// Waiting for the end of the frame lets the scene objects settle before the saved state is
		// applied.
		yield return new WaitForEndOfFrame();
		if ( _GameSaveLoad.GameData().itemState.matches2.itemState == ItemState.Used1 )
		{
			background.GetComponent<BoxCollider>().enabled = true;
			// A lit room gets a 1024 by 768 background hit box. A dark room gets a zero size box.
			background.GetComponent<BoxCollider>().size = new Vector3(1024f,768f,0f);
			
			GameObject.Find("BackgroundOff").GetComponent<UIButton>().Hide(true);
			GameObject.Find("PopUp CandleBasement").GetComponent<UIButton>().Hide(true);

			// The sack pop-up hotspot, with a 100 by 200 hit box, is shown unless both the sand
			// bucket and the scraper are collected, which hides it.
			if ( _GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState == ItemState.Not_Obtained )
			{
				GameObject.Find("PopUp SackBasement").GetComponent<UIButton>().Hide(false);
				GameObject.Find("PopUp SackBasement").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("PopUp SackBasement").GetComponent<BoxCollider>().size = new Vector3(100f,200f,0f);
			}
			else if( _GameSaveLoad.GameData().itemState.wallscraper.itemState != ItemState.Not_Obtained )
			{
				GameObject.Find("PopUp SackBasement").GetComponent<UIButton>().Hide(true);
			}
			else
			{
				GameObject.Find("PopUp SackBasement").GetComponent<UIButton>().Hide(false);
				GameObject.Find("PopUp SackBasement").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("PopUp SackBasement").GetComponent<BoxCollider>().size = new Vector3(100f,200f,0f);
			}

			if(_GameSaveLoad.GameData().itemState.woodBucket.itemState == ItemState.Not_Obtained)
			{
				GameObject.Find("woodbucket").GetComponent<UIButton>().Hide(false);
			}
			
			if(_GameSaveLoad.GameData().itemState.wallscraper.itemState == ItemState.Not_Obtained)
			{
				GameObject.Find("item_wallscraper").GetComponent<UIButton>().Hide(false);
			}

			// The knife state decides whether the closed or the open sack is shown in the room.
			if( _GameSaveLoad.GameData().itemState.knife.itemState != ItemState.Used1 )
			{
				sack.Hide(false);
			}
			else
			{
				sackOpen.Hide(false);
			}

			for ( int i = 0; i < candlePar.Length; i++ )
			{
				candlePar[i].SetActive ( true );
			}

			// The hidden-object hotspot appears while the bug spray is missing, or after the door
			// knob is used while the iron brush is missing.
			if(_GameSaveLoad.GameData().itemState.bugspray.itemState == ItemState.Not_Obtained)
			{
				hogBasement.Hide(false);
				
				hogBasement.GetComponent<BoxCollider>().enabled = true;
				// SetInputDelegate replaces the hotspot's input handler instead of adding one.
				hogBasement.SetInputDelegate(ChangeCursor);
				hogBasement.SetValueChangedDelegate(CheckDropItem);
				
				ShowParticleHOGSparkle(true);
			}
			else if(_GameSaveLoad.GameData().itemState.doorKnob.itemState == ItemState.Used1   &&
			        _GameSaveLoad.GameData().itemState.ironbrush.itemState == ItemState.Not_Obtained )
			{
				hogBasement.Hide(false);
				
				hogBasement.GetComponent<BoxCollider>().enabled = true;
				hogBasement.SetInputDelegate(ChangeCursor);
				hogBasement.SetValueChangedDelegate(CheckDropItem);
				
				ShowParticleHOGSparkle(true);
			}
		}
		else
		{
			// With a zero size box, the background catches no clicks, so the dark backdrop
			// receives them.
			background.GetComponent<BoxCollider>().size = Vector3.zero;
		}
	}

	/// <summary>
	/// The sand bucket appears 2 seconds after the bucket animation starts, fades in over 0.5
	/// seconds, and is collected 2 seconds later, about 4 seconds in all.
	/// </summary>
	private IEnumerator WaitAnimWoodBucketFinished()
	{
		yield return new WaitForSeconds(2f);
		
		woodBucketWithSand.Hide(false);
		FadeSprite.Do(woodBucketWithSand,EZAnimation.ANIM_MODE.FromTo,new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear,0.5f,0f,null,nullSprite);
		
		yield return new WaitForSeconds(2f);
		animWoodBucket.Hide(true);
		woodBucketWithSand.Hide(true);
		CustomCursor.HideCursor(false);
		UIManager.instance.UnlockInput();
		// The object's name is "woodbucketwithsand", so GetItem takes its matching branch. GetItem
		// returns early if an item is being dragged at that moment.
		GetItem ( woodBucketWithSand as IUIObject );
	}
	// ============= Normal Function =============== //
}
