/*
 * Runs a basement room whose layout follows saved item states: dark until a candle is dropped,
 * then a chained figure with a feet close-up, then a soup target or a corpse once the axe is used.
 * PreviousScene looks up the scene objects and the camera's CC_DoubleVision before anything else
 * here touches them. Drops arrive through CheckDropItem, which forwards them to DropEvent;
 * DropEvent saves the new item state and starts fade callbacks that unlock input when they finish.
 * After a saved dialog flag is set, SetDelegate starts a polled chain of static comments, while
 * LateUpdate uses urutDizzy as a state value to wobble the double-vision offset.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class Scene33 : SceneBase
{
	public UIButton hans;
	public UIButton candle;
	
	protected UIButton needCandleLight;
	protected UIButton needAxe;
	protected UIButton popUpFeet;
	protected UIButton chain_break;
	protected UIButton animAxe;
	protected UIButton needSoup;
	protected UIButton hansCorpse;
	
	/// <summary>
	/// Step in the post-dialog comment chain, from 0 to 4. It is never reset, so the chain runs
	/// once per scene instance.
	/// </summary>
	protected int staticCommentCount;
	/// <summary>
	/// Camera effect whose displace offset LateUpdate animates. SetDelegate, WaitForStaticComment
	/// and LateUpdate all use it, so PreviousScene must assign it before they run.
	/// </summary>
	protected CC_DoubleVision dizzyEffect;
	/// <summary>
	/// State value read by LateUpdate: 0 is idle, 50 starts, 60 picks a target, 70 moves toward it
	/// and 80 eases back to zero.
	/// </summary>
	protected int urutDizzy;
	protected int randArah;
	/// <summary>
	/// Real time at which the current wobble target was picked. State 70 picks a new target once a
	/// second has passed since then.
	/// </summary>
	protected float getTimer;
	protected Vector2 randDisplace;
	
    public override void SetGameMode()
    {
		base.SetGameMode();
    }
	
	/// <summary>
	/// Builds one of three layouts from the saved candle, axe and soup states. It also replays
	/// dialogs whose saved trigger flags are still false.
	/// </summary>
	public override void PreviousScene()
	{
		if(GlobalDefines.Instance.PREVIOUS_SCENE == "Scene 31")
		{
			interfaceController.PlaySFX("S31_FootStep");
		}
		// Set only after the Scene 31 check above, so the next scene reads Scene 33 as where the
		// player came from.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 33";
		
		needCandleLight = GameObject.Find("NeedCandleLight").GetComponent<UIButton>();
		needAxe = GameObject.Find("NeedAxe").GetComponent<UIButton>();
		popUpFeet = GameObject.Find("PopUp Feet").GetComponent<UIButton>();
		chain_break = GameObject.Find("cut").GetComponent<UIButton>();
		animAxe = GameObject.Find("AnimAxe").GetComponent<UIButton>();
		needSoup = GameObject.Find("NeedTomatoSoup").GetComponent<UIButton>();
		hansCorpse = GameObject.Find("HansCorpse").GetComponent<UIButton>();		
				
		// Candle already used, so the room is lit. The dark background is hidden and its collider
		// turned off so it no longer takes clicks.
		if(_GameSaveLoad.GameData().itemState.candleWithHolder.itemState == ItemState.Used1)
		{
			background.Hide(true);
			background.GetComponent<BoxCollider>().enabled = false;
			candle.Hide(false);
			// Lowers the candle by dividing its local y by ten, so y 50 becomes 5. DropEvent
			// applies the same move, and only one of the two paths runs on a given load.
			candle.transform.localPosition = new Vector3(candle.transform.localPosition.x,candle.transform.localPosition.y / 10,candle.transform.localPosition.z);
			hans.Hide(false);
			hans.SetInputDelegate(CheckOverDropItem);
			hans.SetValueChangedDelegate(CheckDropItem);
			
			popUpFeet.Hide(false);
			popUpFeet.GetComponent<BoxCollider>().enabled = true;
			popUpFeet.GetComponent<BoxCollider>().size = new Vector3(200,100,0);
			
			// Axe already used: the chained figure and the feet close-up are gone. What replaces
			// them depends on whether the soup dialog has been triggered.
			if(_GameSaveLoad.GameData().itemState.axe.itemState == ItemState.Used1)
			{
				hans.Hide(true);
				popUpFeet.Hide(true);
				popUpFeet.GetComponent<BoxCollider>().enabled = false;
				
				if(_GameSaveLoad.GameData().triggerDialogHansForSoupScene33 == false)
				{
					needSoup.Hide(false);
					needSoup.SetInputDelegate(CheckOverDropItem);
					needSoup.SetValueChangedDelegate(CheckDropItem);

				}
				
				else
				{
					hansCorpse.Hide(false);
				}
				
			}
			
			if(_GameSaveLoad.GameData().triggerDialogHans1Scene33== false)
			{
				interfaceController.PlayDialog("Dialog4");
			}
			
			if(_GameSaveLoad.GameData().itemState.tomatoSoup.itemState == ItemState.Used1 && _GameSaveLoad.GameData().triggerDialogHansForSoupScene33 == false)
			{
				interfaceController.PlayDialog("Dialog5");
			}
		}
		else
		{
			// Unlit room: clicks on the background give only a description, and the barrel target
			// (150 by 100 collider) accepts the candle.
			background.SetValueChangedDelegate(CheckDropItem);
			
			needCandleLight.Hide(false);
			needCandleLight.GetComponent<BoxCollider>().enabled = true;
			needCandleLight.GetComponent<BoxCollider>().size = new Vector3(150,100,0);
			needCandleLight.SetInputDelegate(CheckOverDropItem);
			needCandleLight.SetValueChangedDelegate(CheckDropItem);	
			
			hans.Hide(true);
			popUpFeet.Hide(true);
			popUpFeet.GetComponent<BoxCollider>().enabled = false;
		}
		
		dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
	}
	
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	
    /// <summary>
    /// Sets the cursor for each hotspot name. Only the exit upward also shows a destination label;
    /// names that match no branch leave the cursor as it is.
    /// </summary>
    public override void SetCursorOrShowTextMode(string name)
    {		
		if(name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showComment.HideComment(true);
			showText.ShowTextBox("farmhouse_living_room");
		}
		
		if(name == "PopUp Feet")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
    }
	
	/// <summary>
	/// With nothing being dragged (objToDrag null), a target shows its description comment. With an
	/// item being dragged, it is passed to DropEvent. The background only ever comments.
	/// </summary>
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		if(obj.name == "Background")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("farmhouse_basement_without_light");
			}
		}
		
		else if(obj.name == "NeedCandleLight")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("barrell_without_light");
			}	
			else
			{
				DropEvent((UIButton)obj);
			}
		}
		
		else if(obj.name == "Hans")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("hans_without_axe");
			}	
			else
			{
				DropEvent((UIButton)obj);
			}
		}
		
		else if(obj.name == "NeedAxe")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("hans_without_axe");
			}	
			else
			{
				DropEvent((UIButton)obj);
			}
		}
		
		else if(obj.name == "NeedTomatoSoup")
		{
			if(interfaceController.objToDrag == null)
			{
				showComment.ShowComment("hans_without_soup");
			}	
			else
			{
				DropEvent((UIButton)obj);
			}
		}
	}
	
	/// <summary>
	/// data is the dragged item taken from the target's Data. The branch is chosen by the item's
	/// lowercased name, and unknown items fall back to the base handling.
	/// </summary>
	public override void DropEvent(UIButton obj)
	{
		string name = string.Empty;
		UIButton data = null;
		
		name = obj.name;
		data = obj.Data as UIButton;
		
		if(name == obj.name)
		{
			//Candlelight
			if(data.name.ToLower() == "item_candlelight")
			{
				interfaceController.PlaySFX("S33_UseCandle");
				// The hint key joins the scene name, the target name and, for the axe, the
				// close-up that holds the target.
				HintSystem.RemoveThisHint("Scene 33," + "NeedCandleLight" + ",");
				needCandleLight.Hide(true);
				needCandleLight.RemoveInputDelegate(CheckOverDropItem);
				needCandleLight.RemoveValueChangedDelegate(CheckDropItem);	
				// Input stays locked until FadingOutBackgroundFinished runs when the one-second
				// background fade ends.
				UIManager.instance.LockInput();
				_GameSaveLoad.GameData().itemState.candleWithHolder.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(data);
				CustomCursor.HideCursor(true);
				
				candle.Hide(false);
				candle.transform.localPosition = new Vector3(candle.transform.localPosition.x,candle.transform.localPosition.y / 10,candle.transform.localPosition.z);
				popUpFeet.Hide(false);
				popUpFeet.GetComponent<BoxCollider>().enabled = true;
				popUpFeet.GetComponent<BoxCollider>().size = new Vector3(200,100,0);
				hans.Hide(false);
				hans.SetInputDelegate(CheckOverDropItem);
				hans.SetValueChangedDelegate(CheckDropItem);	
				
				// The figure fades in and the dark background fades out over the same one second.
				// Only the background fade has a finish callback.
				FadeSprite.Do(hans,EZAnimation.ANIM_MODE.To,new Color(1,1,1,0),new Color(1,1,1,1),EZAnimation.linear, 1f,0,null,null);
				FadeSprite.Do(background,EZAnimation.ANIM_MODE.To,new Color(1,1,1,1),new Color(1,1,1,0),EZAnimation.linear, 1f,0,null,FadingOutBackgroundFinished);
				
				RefreshBlink();
					
			}
			
			//Axe
			else if(data.name.ToLower() == "item_axe")
			{
				// Closes the task that asked for the axe and opens the next one before the cut
				// animation starts.
				interfaceController.MarkObjectiveFinished("Task25");
				interfaceController.MarkAllObjectiveFinished();
				interfaceController.SetObjective("Task26");
				
				HintSystem.RemoveThisHint("Scene 33," + "NeedAxe" + ",PopUp Feet");
				needAxe.Hide(true);
				needAxe.RemoveInputDelegate(CheckOverDropItem);
				needAxe.RemoveValueChangedDelegate(CheckDropItem);	
				UIManager.instance.LockInput();
				_GameSaveLoad.GameData().itemState.axe.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(data);
				CustomCursor.HideCursor(true);
				
				animAxe.Hide(false);
				animAxe.GetComponent<Animation>().Play();			
				// A half-second fade-in of the axe animation. Its finish callback hands the rest
				// of the sequence to WaitAnimAxe, which unlocks input.
				FadeSprite.Do(animAxe,EZAnimation.ANIM_MODE.To,new Color(1,1,1,0),new Color(1,1,1,1),EZAnimation.linear, 0.5f,0,null,FadingInAnimAxeFinished);
				RefreshPopUpBlink(obj.transform.parent.parent.name);	
			}
			
			//Sup
			else if(data.name.ToLower() == "item_tomatosoup")
			{
				HintSystem.RemoveThisHint("Scene 33," + "NeedTomatoSoup" + ",");
				// The soup target stays visible and input is not locked. Only its delegates are
				// removed, so further drops on it are ignored.
				needSoup.RemoveInputDelegate(CheckOverDropItem);
				needSoup.RemoveValueChangedDelegate(CheckDropItem);	
				
				_GameSaveLoad.GameData().itemState.tomatoSoup.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				
				interfaceController.UsedItem(data);
				interfaceController.PlayDialog("Dialog5");
			}
			
			else
			{
				base.DropEvent(obj);
			}
		}
		
		//Axe Dull
		else if(obj.name == "NeedAxe" && data.name.ToLower() == "item_dullaxe")
		{
			showStaticComment.ShowStaticComment("axe_blunt");
			interfaceController.PlaySFX("WrongItem");
		}
		
		else
		{
			base.DropEvent(obj);		
		}
	}
	
	public override void GetItem(IUIObject obj)
	{
		base.GetItem(obj);
	}

    /// <summary>
    /// Runs up to four independent saved-flag checks. Each branch that starts a coroutine locks
    /// input, and that coroutine unlocks it after one second. Several branches can fire on the same
    /// load.
    /// </summary>
    public override void SetDelegate()
    {
		base.SetDelegate();
		
		if(_GameSaveLoad.GameData().triggerDialogHansForSoupScene33 == true)
		{
			interfaceController.UpdateJournal(18);
		}
		
		// Starts the post-dialog sequence once. The flag is saved first, so reloading the scene
		// does not start the sequence again.
		if(_GameSaveLoad.GameData().triggerDialogHansForSoupScene33 == true && _GameSaveLoad.GameData().triggerJessicaCommentAfterFlashBackScene33 == false)
		{
			_GameSaveLoad.GameData().triggerJessicaCommentAfterFlashBackScene33 = true;
			_GameSaveLoad.Save();
			
			UIManager.instance.LockInput();
			CustomCursor.HideCursor(true);
			
			dizzyEffect.enabled = true;
			// Value 50 tells LateUpdate to start the wobble on its next frame.
			urutDizzy = 50;
			
			// Polls every second after a half-second delay until WaitForStaticComment cancels
			// itself at its last step.
			InvokeRepeating("WaitForStaticComment", 0.5f, 1.0f);
		}
		
		if(_GameSaveLoad.GameData().isTask24Triggered == false)
		{
			UIManager.instance.LockInput();
			StartCoroutine(WaitForOneSecond());
		}
		
		if(_GameSaveLoad.GameData().triggerDialogHans1Scene33 == true && _GameSaveLoad.GameData().isTask25Triggered == false)
		{
			UIManager.instance.LockInput();
			StartCoroutine(WaitAnotherOneSecond());
		}
		
		if(_GameSaveLoad.GameData().itemState.tomatoSoup.itemState == ItemState.Used1 && _GameSaveLoad.GameData().isTask28Triggered == false)
		{
			UIManager.instance.LockInput();
			StartCoroutine(WaitFor1SecondToShowToAnnieHouse());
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
    /// Runs when a close-up opens, keyed on the manager two levels above the first button, so
    /// popUpButton must not be empty. For the feet close-up, it hides the axe animation and broken
    /// chain and opens the axe target (300 by 200).
    /// </summary>
    public override void SetPopUpDelegate()
    {
		base.SetPopUpDelegate();
		
		if (popUpButton[0].transform.parent.parent.name == "PopUp Feet Manager")
		{
			interfaceController.PlaySFX("S33_Chain");
			for (int i=0; i < popUpButton.Length; i++)
			{
				if (popUpButton[i].name == "AnimAxe")
				{
					popUpButton[i].Hide(true);
				}
				
				else if (popUpButton[i].name == "cut")
				{
					popUpButton[i].Hide(true);
				}
				
				else if (popUpButton[i].name == "NeedAxe")
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(300,200,0);
					// Delegates are added here rather than set, so RemovePopUpDelegate has to take
					// them off when the close-up closes. Otherwise each reopening would stack
					// another copy.
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);	
				}
			}		
		}
    }

    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
    {
		base.PopUpPanelFinish(panel, transision);
    }

    public override void RemovePopUpDelegate()
    {
		base.RemovePopUpDelegate();
		
		if (popUpButton[0].transform.parent.parent.name == "PopUp Feet Manager")
		{
			for (int i=0; i < popUpButton.Length; i++)
			{
				if (popUpButton[i].name == "NeedAxe")
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
					popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);	
				}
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
		
		if(obj.name == "HansCorpse")
		{
			showStaticComment.ShowStaticComment("hans_corpse");
		}
    }
	
    /// <summary>
    /// Only the upward exit loads a level, Scene 31. Any other name does nothing.
    /// </summary>
    public override void LoadLevel(string name)
    {	
		if(name == "Up Location")
		{
			loadName = "Scene 31";
			Application.LoadLevel(loadName);
		}
    }
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	/// <summary>
	/// Called repeatedly by InvokeRepeating. Each time the current static comment reports isDone,
	/// it shows the next line and restarts the repeat, so the next poll waits another half second.
	/// Step 3 switches the wobble to state 80 to ease it back toward zero. Step 4 stops polling and
	/// gives control back.
	/// </summary>
	void WaitForStaticComment()
	{
		if(interfaceController.showStaticComment.isDone)
		{
			if(staticCommentCount == 0)
			{
				staticCommentCount = 1;
				showStaticComment.ShowStaticComment("Dialog7hans1",true);
				interfaceController.PlayVoiceOver("Dialog/Dialog7/DIALOG7HANS1");
				CancelInvoke("WaitForStaticComment");	
				InvokeRepeating("WaitForStaticComment", 0.5f,1.0f);
			}

			else if(staticCommentCount == 1)
			{
				staticCommentCount = 2;
				showStaticComment.ShowStaticComment("after_flashback_hans1",false,true);
				CancelInvoke("WaitForStaticComment");	
				InvokeRepeating("WaitForStaticComment", 0.5f,1.0f);
			}

			else if(staticCommentCount == 2)
			{
				staticCommentCount = 3;
				showStaticComment.ShowStaticComment("after_flashback_hans2",false,true);
				CancelInvoke("WaitForStaticComment");	
				InvokeRepeating("WaitForStaticComment", 0.5f,1.0f);			
			}

			else if(staticCommentCount == 3)
			{
				staticCommentCount = 4;
				urutDizzy = 80;
				showStaticComment.ShowStaticComment("after_flashback_hans3",false,true);
				CancelInvoke("WaitForStaticComment");	
				InvokeRepeating("WaitForStaticComment", 0.5f,1.0f);			
			}
			
			else if(staticCommentCount == 4)
			{
				CancelInvoke("WaitForStaticComment");
				CustomCursor.HideCursor(false);
				UIManager.instance.UnlockInput();
				
				// Clears the offset directly, in case state 80 had not yet brought it to zero.
				dizzyEffect.displace = Vector2.zero;
				dizzyEffect.enabled = false;
				urutDizzy = 0;
			}
		}
	}
	
	/// <summary>
	/// Finish callback of the candle fade: the background is hidden for good and input is unlocked
	/// before Dialog4 plays.
	/// </summary>
	void FadingOutBackgroundFinished(EZAnimation anim)
	{
		background.Hide(true);
		background.GetComponent<BoxCollider>().enabled = false;
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		interfaceController.PlayDialog("Dialog4");
	}
	
	void FadingInAnimAxeFinished(EZAnimation anim)
	{
		StartCoroutine(WaitAnimAxe());
	}
	
	void HideAnimAxe(EZAnimation anim)
	{
		animAxe.Hide(true);	
	}
	
	/// <summary>
	/// Each of these one-second coroutines unlocks the input that SetDelegate locked. It then
	/// checks the flag again before saving and advancing the objectives, so the objective step
	/// cannot run twice.
	/// </summary>
	IEnumerator WaitForOneSecond()
	{
		yield return new WaitForSeconds(1.0f);
		UIManager.instance.UnlockInput();
		if(_GameSaveLoad.GameData().isTask24Triggered == false)
		{
			_GameSaveLoad.GameData().isTask24Triggered = true;
			_GameSaveLoad.Save();
			interfaceController.MarkObjectiveFinished("Task23");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task24");		
		}
	}
	
	IEnumerator WaitAnotherOneSecond()
	{
		yield return new WaitForSeconds(1.0f);
		UIManager.instance.UnlockInput();
		if(_GameSaveLoad.GameData().triggerDialogHans1Scene33 == true && _GameSaveLoad.GameData().isTask25Triggered == false)
		{
			_GameSaveLoad.GameData().isTask25Triggered = true;
			_GameSaveLoad.Save();
			interfaceController.MarkObjectiveFinished("Task21");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task25");		
		}
	}
	
	IEnumerator WaitFor1SecondToShowToAnnieHouse()
	{
		yield return new WaitForSeconds(1.0f);
		UIManager.instance.UnlockInput();
		// Checks that soup is in any known state, which is broader than the Used1 check in
		// SetDelegate that started this coroutine.
		if(_GameSaveLoad.GameData().itemState.tomatoSoup.itemState != ItemState.Unkown && _GameSaveLoad.GameData().isTask28Triggered == false)
		{
			_GameSaveLoad.GameData().isTask28Triggered = true;
			_GameSaveLoad.Save();
			interfaceController.MarkObjectiveFinished("Task27");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task28");		
		}
	}
	
	/// <summary>
	/// Timeline after the axe fade-in: wait 1.5 s, fade the axe out over 0.5 s while the broken
	/// chain fades in over 1 s, then wait 2 s. After that it closes the close-up, unlocks input and
	/// swaps the figure for the soup target.
	/// </summary>
	IEnumerator WaitAnimAxe()
	{
		yield return new WaitForSeconds(1.5f);
		
		FadeSprite.Do(animAxe,EZAnimation.ANIM_MODE.To,new Color(1,1,1,1),new Color(1,1,1,0),EZAnimation.linear, 0.5f,0,null,HideAnimAxe);
		chain_break.Hide(false);
		FadeSprite.Do(chain_break,EZAnimation.ANIM_MODE.To,new Color(1,1,1,0),new Color(1,1,1,1),EZAnimation.linear,1f,0,null,null);
		
		yield return new WaitForSeconds(2f);
		
		FadeSprite.Do(animAxe,EZAnimation.ANIM_MODE.To,new Color(1,1,1,1),new Color(1,1,1,0),EZAnimation.linear, 0.5f,0,null,null);
		
		ClosePopUp();
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		popUpFeet.Hide(true);
		needSoup.Hide(false);
		needSoup.SetInputDelegate(CheckOverDropItem);
		needSoup.SetValueChangedDelegate(CheckDropItem);	
		hans.Hide(true);
	}
	
	/// <summary>
	/// Drives the double-vision wobble each frame using urutDizzy.
	/// </summary>
	void LateUpdate()
	{
		switch(urutDizzy)
		{
			case 0:
			
			break;
			
			case 50:
			urutDizzy = 60;
			break;
			
			case 60:
			// Random.Range with ints excludes 3, so this gives 0, 1 or 2 axes to change. With 0
			// the target stays, with 1 only x changes, and with 2 both x and y change.
			randArah = UnityEngine.Random.Range(0,3);
			
			if(randArah > 0)
			{
				// Each new target lies on the other side of zero from the current offset, 0.1 to
				// 0.8 away. For example, a current x of 0.3 gives a target between -0.8 and -0.1.
				if(dizzyEffect.displace.x <= 0)
				{
					randDisplace.x = UnityEngine.Random.Range(0.1f,0.8f);
				}
				else
				{
					randDisplace.x = -UnityEngine.Random.Range(0.1f,0.8f);
				}
				randArah = randArah -1;
			}
			
			if(randArah > 0)
			{
				if(dizzyEffect.displace.y <= 0)
				{
					randDisplace.y = UnityEngine.Random.Range(0.1f,0.8f);
				}
				else
				{
					randDisplace.y = -UnityEngine.Random.Range(0.1f,0.8f);
				}
				randArah = randArah -1;
			}
			
			getTimer = Time.realtimeSinceStartup;
			urutDizzy = 70;
			break;
			
			case 70:
			// Moves a fraction of 0.8 times deltaTime of the remaining distance each frame. At 60
			// fps that is about 1.3 percent, so the offset drifts and rarely reaches the target
			// within the second.
			dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, randDisplace, 0.8f * Time.deltaTime);
						
			// Uses unscaled real time, so a target lasts one real second even if the time scale
			// changes.
			if(Time.realtimeSinceStartup - getTimer >= 1)
			{
				urutDizzy = 60;
			}
			break;
			
			case 80:
			dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, Vector2.zero, 0.8f * Time.deltaTime);
			if(dizzyEffect.displace.x == 0 && dizzyEffect.displace.y == 0)
			{
				dizzyEffect.enabled = false;
				urutDizzy = 0;
			}
			break;
		}
	}
}
