/*
 * Runs the Scene 19 toilet location: a lamp popup where a bulb is fitted or taken out, a bug
 * minigame, and an entry to the toilet hidden-object scene. The save data from _GameSaveLoad is
 * the shared state, and most changes to it are followed by Save. PreviousScene runs on entry: it
 * handles a return from the bug minigame through the GlobalDefines flags, then calls
 * CheckStatusMGBug. That method turns the insects, the minigame hotspot and the hidden-object
 * hotspot on or off from the saved bulb, glove, doorKnob and pocketWatch states. Fitting or
 * removing the bulb locks input and plays a chain of fades. Each fade's callback starts the next,
 * and the last one refreshes the scene.
 */
using UnityEngine;
using System.Collections;

public class Scene19 : SceneBase
{

	/// <summary>
	/// Minigame hotspot; its collider is on only while the lamp is lit and finishMGBug is false.
	/// </summary>
	public UIButton mgBug;
	/// <summary>
	/// Hidden-object hotspot; it is shown only after the minigame is done, while the glove is
	/// unobtained, or while the pocketWatch is obtained and the doorKnob is not.
	/// </summary>
	public UIButton hogToiletMansion;
	/// <summary>
	/// Insect particles; they emit while the minigame is unfinished, tinted grey at 0.5 when the
	/// lamp is lit and near-black at 0.07 when it is dark.
	/// </summary>
	public ParticleEmitter parInsect;
	
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	
	public override void PreviousScene ()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 19";
		
		GameObject.Find("BackgroundOff").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
		// Only Used1 counts as a fitted bulb here; in that state the lamp is lit and the dark
		// overlay stays hidden.
		if (_GameSaveLoad.GameData().itemState.bulb.itemState == ItemState.Used1)
		{
			GameObject.Find("BackgroundOff").GetComponent<UIButton>().Hide(true);
		}
		
		// Both colliders start off, so that CheckStatusMGBug at the end turns on only those the
		// saved state allows.
		hogToiletMansion.GetComponent<BoxCollider>().enabled = false;
		mgBug.GetComponent<BoxCollider>().enabled = false;
		
		//MG Bug
		if (GlobalDefines.Instance.ENTER_MG)
		{
			// Clearing the flag makes this return from the minigame be handled once.
			GlobalDefines.Instance.ENTER_MG = false;
			if (GlobalDefines.Instance.NAME_OF_MG == "MG Bug")
			{
				if (GlobalDefines.Instance.FINISH_MG)
				{
					// Success: the spray becomes Used1 and is cut from itemCollected, and the
					// minigame hint and Task12 are closed. finishMGBug then keeps the insects off
					// on later visits.
					GlobalDefines.Instance.FINISH_MG = false;
					parInsect.emit = false;
					
					_GameSaveLoad.GameData().itemState.bugspray.itemState = ItemState.Used1;
					_GameSaveLoad.Save();
					
					_GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, "item_bugspray");
					_GameSaveLoad.Save();
					
					//obj hint
					HintSystem.RemoveThisHint("Scene 19,MiniGame Bug,");
					
					//objective
					interfaceController.MarkObjectiveFinished("Task12");
					_GameSaveLoad.GameData().finishMGBug = true;
					_GameSaveLoad.Save();
				}
				else
				{
					// Not finished: the spray is given back by loading a temporary instance,
					// passing it to the inventory with "MiniGame Bug" as its target, and
					// destroying that instance.
					UIButton itemTemp = (UIButton) Instantiate(Resources.Load("Inventory Item/item_bugspray", typeof(UIButton)), new Vector3(0f, 0f, 0f), Quaternion.identity);
					itemTemp.name = "bugspray";
					interfaceController.GetItem(itemTemp, "MiniGame Bug");
					
					_GameSaveLoad.GameData().itemState.bugspray.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.bugspray.useFor = "MiniGame Bug";
					_GameSaveLoad.Save();
					
					Destroy(itemTemp.gameObject);
				}
			}
		}
		
		CheckStatusMGBug();
	}
	
	public override IEnumerator LoadAllSound ()
	{
		return base.LoadAllSound ();
	}
	
	public override void SetCursorOrShowTextMode (string name)
	{
		// The hidden-object zoom cursor and text appear under the same glove/doorKnob test that
		// CheckDropItem uses before loading that level.
		if (name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("mansion_bedroom");
		}
		else if (name == "HOG Toilet Mansion")
		{
			if ((_GameSaveLoad.GameData().itemState.glove.itemState == ItemState.NotObtainYet)||(_GameSaveLoad.GameData().itemState.doorKnob.itemState == ItemState.NotObtainYet))
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
				showText.ShowTextBox("hog_toilet_mansion");
			}
		}
		else if (name == "PopUp ToiletLamp")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		else if (name == "Light")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
		else if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	// CheckDropItem For Location base
	public override void CheckDropItem(IUIObject obj)
	{
		// In each branch, a null objToDrag means a plain click; otherwise an item is being dropped
		// and goes to DropEvent.
		base.CheckDropItem(obj);
		
		if (obj.name == "HOG Toilet Mansion")
		{
			if ((_GameSaveLoad.GameData().itemState.glove.itemState == ItemState.NotObtainYet)||(_GameSaveLoad.GameData().itemState.doorKnob.itemState == ItemState.NotObtainYet))
			{
				if (interfaceController.objToDrag == null)
				{
					LoadLevel(obj);
				}
			}
		}
		else if (obj.name == "MiniGame Bug")
		{
			if (interfaceController.objToDrag == null)
			{
				showComment.ShowComment("minigame_bug_without_bugspray");
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
		else if (obj.name == "BackgroundOff")
		{
			if (interfaceController.objToDrag == null)
			{
				showComment.ShowComment("mansion_toilet_without_bulb");
			}
		}
		else if (obj.name == "Light")
		{
			if (interfaceController.objToDrag == null)
			{
				//click
				if (_GameSaveLoad.GameData().itemState.bulb.itemState != ItemState.Used1)
				{
					showComment.ShowComment("toiletLamp_without_bulb");
				}
				else
				{
					// The first time the bulb is taken out after the doorKnob is Used1, the flag
					// is set and the lamp hint is removed, so this happens once.
					if (_GameSaveLoad.GameData().itemState.doorKnob.itemState == ItemState.Used1 && !_GameSaveLoad.GameData().alreadyGotBulbForLampScene62)
					{
						_GameSaveLoad.GameData().alreadyGotBulbForLampScene62 = true;
						_GameSaveLoad.Save();
						
						HintSystem.RemoveThisHint("Scene 19,Light,PopUp ToiletLamp");
					}
					
					// Taking the bulb out: input is locked, and the state becomes Obtained with
					// item_bulb added before the fades run. The chain is LampOn out, then
					// FadingLampFinished, FadingOutLightFinished and FadingOutBulbFinished, which
					// hands the bulb over.
					GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
					UIManager.instance.LockInput();
					CustomCursor.HideCursor(true);
					
					_GameSaveLoad.GameData().itemState.bulb.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.bulb.useFor = obj.name;
					_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_bulb");
					_GameSaveLoad.Save();
					
					//sound
					interfaceController.PlaySFX("S19_SwitchOff");
					
					FadeSprite.Do(GameObject.Find("LampOn").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, Color.white, new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0, null, FadingLampFinished);
					
					// The dark overlay fades in at the same time as LampOn fades out.
					GameObject.Find("BackgroundOff").GetComponent<UIButton>().Hide(false);
					FadeSprite.Do(GameObject.Find("BackgroundOff").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), Color.white, EZAnimation.linear, 0.5f, 0, null, nullSprite);
					
					// The popup's name is taken from two parents above the clicked button.
					RefreshPopUpBlink(obj.transform.parent.parent.name);
				}
			}
			else
			{
				DropEvent(obj as UIButton);
			}
		}
	}
	
	//Drop Event
	public override void DropEvent (UIButton obj)
	{
		string objName = string.Empty;
		UIButton itemData = null;
		
		objName = obj.name;
		// The dragged inventory item arrives in the target's Data.
		itemData = obj.Data as UIButton;
		
		if (objName == obj.name)
		{
			//Drop Item on Bulb
			if (itemData.name.ToLower() == "item_bulb")
			{
				// Fitting the bulb: input stays locked until FinishedTideBulb unlocks it. The
				// chain is Light out, then bulb in over 1s, Light in, then LampOn in while the
				// overlay fades out.
				UIManager.instance.LockInput();
				
				// mark objective task 12
				if (_GameSaveLoad.GameData().isTask12Finished == false)
				{
					_GameSaveLoad.GameData().isTask12Finished = true;
					_GameSaveLoad.Save();
					
					interfaceController.SetObjective("Task12");
					HintSystem.RemoveThisHint("Scene 19,Light,PopUp ToiletLamp");
				}
				
				//use item
				GameObject.Find("Light").GetComponent<UIButton>().RemoveInputDelegate(CheckOverDropItem);
				GameObject.Find("Light").GetComponent<UIButton>().AddInputDelegate(ChangeCursor);
				
				FadeSprite.Do(GameObject.Find("Light").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, Color.white, new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0, null, FadingOutLampCoverFinished);
				
				// Used1 is saved before the fades end, so CheckStatusMGBug in FinishedTideBulb
				// sees a lit lamp.
				_GameSaveLoad.GameData().itemState.bulb.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				
				interfaceController.UsedItem(itemData);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				return;
			}
			else if (itemData.name.ToLower() == "item_bugspray")
			{
				// ENTER_MG and NAME_OF_MG are what PreviousScene checks when the minigame scene
				// returns here.
				GlobalDefines.Instance.ENTER_MG = true;
				interfaceController.UsedItem(itemData);
				
				// item_bugspray stays in itemCollected while the minigame runs; the success branch
				// in PreviousScene cuts it out.
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_bugspray");
				_GameSaveLoad.Save();
				
				interfaceController.objToDrag = null;
				
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				GlobalDefines.Instance.NAME_OF_MG = "MG Bug";
				LoadLevel(mgBug, true);
				RefreshBlink();
				return;
			}
		}
		
		// Items other than the bulb and the spray fall through to the base handling.
		base.DropEvent (obj);
	}
	
	// GetItem For Location base
	public override void GetItem(IUIObject obj)
	{
		// Clicks made while an item is being dragged are ignored.
		if (interfaceController.objToDrag != null)
		{
			return;
		}
		
		base.GetItem(obj);
		UIButton button = obj as UIButton;
		string useFor = string.Empty;
		
		if (obj.name == "bulb")
		{
			// Once the bulb is back in the inventory, the Light takes drops again. This mirrors
			// the swap in DropEvent, so the delegate keeps matching the bulb state that
			// RemovePopUpDelegate tests.
			GameObject.Find("Light").GetComponent<UIButton>().RemoveInputDelegate(ChangeCursor);
			GameObject.Find("Light").GetComponent<UIButton>().AddInputDelegate(CheckOverDropItem);
			useFor = "Light";
			_GameSaveLoad.GameData().itemState.bulb.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.bulb.useFor = useFor;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
		}
		
		// For items other than the bulb, useFor stays empty.
		interfaceController.GetItem(button, useFor);
		
		button.Hide(true);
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
	
	public override void ShowPopUp (IUIObject obj)
	{
		base.ShowPopUp (obj);
	}
	
	public override void SetPopUpDelegate ()
	{
		base.SetPopUpDelegate ();
		
		// When the popup opens, the bulb and LampOn sprites are hidden unless the bulb is Used1.
		// The Light gets the drop-checking input delegate while empty, or ChangeCursor once
		// fitted, and CheckDropItem in both cases.
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "bulb")
			{
				if (_GameSaveLoad.GameData().itemState.bulb.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if (popUpButton[i].name == "Light")
			{
				if (_GameSaveLoad.GameData().itemState.bulb.itemState != ItemState.Used1)
				{
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
				}
				else
				{
					popUpButton[i].AddInputDelegate(ChangeCursor);
				}
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
			else if (popUpButton[i].name == "LampOn")
			{
				if (_GameSaveLoad.GameData().itemState.bulb.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
			}
		}
	}

	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish (panel, transision);
	}
	
	public override void RemovePopUpDelegate ()
	{
		base.RemovePopUpDelegate ();
		
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "Light")
			{
				// The same Used1 test as in SetPopUpDelegate picks which input delegate to remove.
				if (_GameSaveLoad.GameData().itemState.bulb.itemState != ItemState.Used1)
				{
					popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				}
				else
				{
					popUpButton[i].RemoveInputDelegate(ChangeCursor);
				}
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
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
	
	/// <summary>
	/// Names map to scenes: the hidden-object level through CallHOG, the minigame through CallMG,
	/// and "Bottom Location" to "Scene 18"; any other name does nothing.
	/// </summary>
	public override void LoadLevel (string name)
	{
		//HOG Toilet Mansion
		if (name == "HOG Toilet Mansion")
		{
			CallHOG();
			loadName = "HOG Toilet Mansion";
			Application.LoadLevel(loadName);
		}
		//MiniGame Bug
		else if (name == "MiniGame Bug")
		{
			//call state
			CallMG();
			loadName = name;
			Application.LoadLevel(loadName);
		}
		//Bottom Location
		else if (name == "Bottom Location")
		{
			loadName = "Scene 18";
			Application.LoadLevel(loadName);
		}
		
	}
	
	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
	//*	End Location Function	--------------------------------------------------
	
	//* - Logic  -  In this location - Start
	
	//Check item Used 
	void CheckStatusMGBug()
	{
		// Used1 or Used2 counts as a lit lamp.
		if (_GameSaveLoad.GameData().itemState.bulb.itemState == ItemState.Used1 || _GameSaveLoad.GameData().itemState.bulb.itemState == ItemState.Used2)
		{
			//Mini game not completed
			if (_GameSaveLoad.GameData().finishMGBug == false)
			{
				parInsect.emit = true;
				parInsect.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				
				// While lit and unfinished, the minigame hotspot takes both hovers and drops, so
				// dropping the spray reaches DropEvent.
				mgBug.GetComponent<BoxCollider>().enabled = true;
				
				mgBug.SetInputDelegate(CheckOverDropItem);
				mgBug.SetValueChangedDelegate(CheckDropItem);
			}
			else
			{
				parInsect.emit = false;
				
				//Display HOG
				if(_GameSaveLoad.GameData().itemState.glove.itemState == ItemState.NotObtainYet)
				{
					// The two blocks below are the same and both may run; each shows the
					// hidden-object hotspot with a 308 by 222 collider and sparkles.
					hogToiletMansion.Hide(false);
					hogToiletMansion.GetComponent<BoxCollider>().enabled = true;
					hogToiletMansion.GetComponent<BoxCollider>().size = new Vector3(308.0f, 222.0f, 0.0f);
					
					hogToiletMansion.SetInputDelegate(ChangeCursor);
					hogToiletMansion.SetValueChangedDelegate(CheckDropItem);
					
					ShowParticleHOGSparkle(true);
				}
				
				if (_GameSaveLoad.GameData().itemState.pocketWatch.itemState != ItemState.NotObtainYet && _GameSaveLoad.GameData().itemState.doorKnob.itemState == ItemState.NotObtainYet)
				{
					hogToiletMansion.Hide(false);
					hogToiletMansion.GetComponent<BoxCollider>().enabled = true;
					hogToiletMansion.GetComponent<BoxCollider>().size = new Vector3(308.0f, 222.0f, 0.0f);
					
					hogToiletMansion.SetInputDelegate(ChangeCursor);
					hogToiletMansion.SetValueChangedDelegate(CheckDropItem);
					
					ShowParticleHOGSparkle(true);
				}
			}
		}
		else
		{	
			//Mini game not completed
			if (_GameSaveLoad.GameData().finishMGBug == false)
			{
				parInsect.emit = true;
				parInsect.renderer.material.color = new Color(0.07f, 0.07f, 0.07f, 1.0f);
			}
			else
			{
				parInsect.emit = false;
			}
			
			// A dark lamp turns off both hotspots and the sparkles, whatever the minigame state.
			mgBug.GetComponent<BoxCollider>().enabled = false;
			hogToiletMansion.Hide(true);
			hogToiletMansion.GetComponent<BoxCollider>().enabled = false;
			
			ShowParticleHOGSparkle(false);
		}
	}
	
	void FadingOutLampCoverFinished(EZAnimation anim)
	{
		anim.nullifySprite();
		
		//sound
		interfaceController.PlaySFX("S19_UseBulb");
		
		// Second step of fitting: the bulb fades in over 1 second, then FadingLampBulbFinished
		// fades the Light cover back in.
		GameObject.Find("bulb").GetComponent<UIButton>().Hide(false);
		FadeSprite.Do(GameObject.Find("bulb").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 1f, 0, null, FadingLampBulbFinished);
	}
	
	void FadingLampBulbFinished(EZAnimation anim)
	{
		anim.nullifySprite();
		//sound
		interfaceController.PlaySFX("S19_SwitchOn");
		
		FadeSprite.Do(GameObject.Find("Light").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, FadingInLampCoverFinished);
	}
	
	void FadingInLampCoverFinished(EZAnimation anim)
	{
		anim.nullifySprite();
		
		// LampOn fades in while the dark overlay fades out; FinishedTideBulb ends the chain.
		GameObject.Find("LampOn").GetComponent<UIButton>().Hide(false);
		
		FadeSprite.Do(GameObject.Find("LampOn").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, FinishedTideBulb);
		FadeSprite.Do(GameObject.Find("BackgroundOff").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0, null, nullSprite);
	}
	
	void FinishedTideBulb(EZAnimation anim)
	{
		anim.nullifySprite();
		
		GameObject.Find("BackgroundOff").GetComponent<UIButton>().Hide(true);
		// With the bulb now Used1, this turns on the minigame or hidden-object hotspot.
		CheckStatusMGBug();
		
		UIManager.instance.UnlockInput();
	}
	
	void FadingLampFinished(EZAnimation anim)
	{
		anim.nullifySprite();
		
		// Second step of removal: the Light cover fades out, then FadingOutLightFinished fades the
		// bulb out over 1.5s.
		FadeSprite.Do(GameObject.Find("Light").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0, null, FadingOutLightFinished);
	}
	
	void FadingOutLightFinished(EZAnimation anim)
	{
		anim.nullifySprite();
		
		interfaceController.PlaySFX("S14_GetBulb");
		GameObject.Find("bulb").GetComponent<UIButton>().Hide(false);
		FadeSprite.Do(GameObject.Find("bulb").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 1.5f, 0, null, FadingOutBulbFinished);
	}
	
	void FadingOutBulbFinished(EZAnimation anim)
	{
		anim.nullifySprite();
		
		// objToDrag is null on this click path, so GetItem stores the bulb, rewires the Light for
		// drops and hides the bulb.
		GetItem(GameObject.Find("bulb").GetComponent<UIButton>());
		CustomCursor.HideCursor(false);
		
		FadeSprite.Do(GameObject.Find("Light").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, ReleaseInput);
		// The bulb is now Obtained, so the dark branch turns off the hotspots.
		CheckStatusMGBug();
	}
}
