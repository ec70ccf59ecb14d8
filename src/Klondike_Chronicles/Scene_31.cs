/*
 * Drives one farmhouse room scene: it rebuilds the room's look from saved item states and trigger
 * flags on entry, then reacts to clicks and item drops that move two puzzle chains forward. In the
 * fireplace chain, the tin can is used on the firewood and then the matches, which lights the
 * room, shows the carpet and opens the left exit. In the basement chain, the player removes the
 * carpet and the wood retaining piece, then uses the rope, the basket and three rocks; the third
 * rock reveals the down exit. Each step writes its flag or item state to _GameSaveLoad and saves
 * at once, and PreviousScene and SetPopUpDelegate read the same flags, so re-entering the scene or
 * reopening a popup shows the matching stage. Animated steps lock input and hide the cursor, and
 * their completion callbacks or coroutines unlock it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene31 : SceneBase
{
	/// <summary>
	/// Shown only while matches3 is Used1 and triggerCarpetScene31 is false; clicking it removes it
	/// and reveals the basement popup.
	/// </summary>
	public UIButton carpet;
	public UIButton hogFHLivingRoom;
	/// <summary>
	/// Shown and animated by SetDelegate once matches3 is Used1, and faded in by WaitAnimMatches
	/// when the fire is first lit.
	/// </summary>
	public UIButtonMelvato fire;
	public UIButton fireTambal;

	/// <summary>
	/// These fields are assigned only in PreviousScene, by GameObject.Find on scene object names,
	/// so any code that uses them depends on that method having run.
	/// </summary>
	protected UIButton backgroundOn;
	protected UIButton popUpBasement;
	protected UIButton animTinCan;
	/// <summary>
	/// Holds the object named "NeedMatches", the firewood target in the fireplace popup that takes
	/// the matches.
	/// </summary>
	protected UIButton firewood;
	protected UIButton needTinCan;
	protected UIButton matchesItem;
	protected UIButton matchesPiecesItem;
	/// <summary>
	/// Holds the object named "NeedRope", the basement target that takes the rope and plays the
	/// opening animation when clicked empty-handed.
	/// </summary>
	protected UIButton openBasement;
	protected UIButton needBasket;
	/// <summary>
	/// Frame-based sprite whose frame, set by CheckWeightOfRope, shows how many rocks are in the
	/// basket, from 0 to 3.
	/// </summary>
	protected UIButtonMelvato needRock;
	protected UIButton ropePopUp;
	protected UIButton retain;
	protected int idxPopUpWood = -1;

	public override void SetGameMode()
    {
		base.SetGameMode();
    }

    public override void PreviousScene()
    {
        // This check has to come before PREVIOUS_SCENE is overwritten on the next line, or the
        // footstep sound for arriving from "Scene 33" could never play.
        if (GlobalDefines.Instance.PREVIOUS_SCENE == "Scene 33")
        {
            interfaceController.PlaySFX("S31_FootStep");
        }

		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 31";
		backgroundOn = GameObject.Find("BackgroundOn").GetComponent<UIButton>();
		popUpBasement = GameObject.Find("PopUp Basement").GetComponent<UIButton>();
		animTinCan = GameObject.Find("Anim_Tincan").GetComponent<UIButton>();
		firewood = GameObject.Find("NeedMatches").GetComponent<UIButton>();
		needTinCan = GameObject.Find("NeedTinCan").GetComponent<UIButton>();
		matchesItem = GameObject.Find("Matches Item").GetComponent<UIButton>();
		matchesPiecesItem = GameObject.Find("Matches Piece Item").GetComponent<UIButton>();
		openBasement = GameObject.Find("NeedRope").GetComponent<UIButton>();
		needBasket = GameObject.Find("NeedBasket").GetComponent<UIButton>();
		needRock = GameObject.Find("NeedRock").GetComponent<UIButtonMelvato>();
		ropePopUp = GameObject.Find("Rope").GetComponent<UIButton>();
		retain = GameObject.Find("Retain").GetComponent<UIButton>();

        // A lit room (matches3 Used1) swaps in the bright background, restores the carpet and the
        // retaining wood unless each was already removed, and re-enables the basement popup and
        // the left exit. In the dark room, only the background takes clicks, so CheckDropItem can
        // say the room has no light.
        if (_GameSaveLoad.GameData().itemState.matches3.itemState == ItemState.Used1)
        {
            backgroundOn.Hide(false);
            background.Hide(true);
            if (!_GameSaveLoad.GameData().triggerCarpetScene31)
            {
                carpet.Hide(false);
                carpet.SetInputDelegate(ChangeCursor);
                carpet.SetValueChangedDelegate(CheckDropItem);
            }

            if (!_GameSaveLoad.GameData().triggerOpenWoodRetainingScene31)
            {
                retain.Hide(false);
            }

            popUpBasement.Hide(false);
            popUpBasement.GetComponent<BoxCollider>().enabled = true;
            // Same 330 by 91 collider that HideCarpet sets when the carpet is first removed, so
            // both ways of reaching this state give the same click area.
            popUpBasement.GetComponent<BoxCollider>().size = new Vector3(330f, 91f, 0f);

            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i].name == "Left Location")
                {
                    nextLocation[i].GetComponent<BoxCollider>().enabled = true;
                    break;
                }
            }

            GameObject.Find("PopUp Fireplace Farmhouse").GetComponent<UIButton>().Hide(true);
        }
        else
        {
            background.SetValueChangedDelegate(CheckDropItem);
        }

        // The down exit always starts hidden on entry. CheckWeightOfRope shows it again only when
        // it counts three rocks, and the rope branch below starts that coroutine when the basket
        // is already in place.
        for (int i = 0; i < nextLocation.Length; i++)
        { 
            if (nextLocation[i].name == "Down Location")
            {
                nextLocation[i].Hide(true);
                break;
            }       
        }

        // After the rope is used, the basement popup stays hidden and the scene shows either the
        // basket target or the rock target, depending on whether the basket has been used.
        if (_GameSaveLoad.GameData().itemState.rope.itemState == ItemState.Used1)
        {
            popUpBasement.Hide(true);
            if (_GameSaveLoad.GameData().itemState.basket.itemState != ItemState.Used1)
            {
                needBasket.Hide(false);
                needBasket.SetInputDelegate(CheckOverDropItem);
                needBasket.SetValueChangedDelegate(CheckDropItem);
            }
            else
            {
                needRock.Hide(false);
                needRock.SetInputDelegate(CheckOverDropItem);
                needRock.SetValueChangedDelegate(CheckDropItem);
                // Reapplies the rock count, for example showing frame 2 for two saved rocks, and
                // reopens the down exit if all three are in.
                StartCoroutine(CheckWeightOfRope());
            }
        }

        // The hidden object spot opens only after the dialog flag, and in two stages: while the
        // garden shear is not yet obtained, or after the axe is used but while the gloves are not
        // yet obtained. SetCursorOrShowTextMode and CheckDropItem test the same two conditions.
        if (_GameSaveLoad.GameData().triggerDialogHans1Scene33)
        {
            if (_GameSaveLoad.GameData().itemState.gardenShear.itemState == ItemState.NotObtained)
            {
                hogFHLivingRoom.Hide(false);
                hogFHLivingRoom.GetComponent<BoxCollider>().enabled = true;
                hogFHLivingRoom.GetComponent<BoxCollider>().size = new Vector3(200f, 300f, 0f);
                hogFHLivingRoom.SetInputDelegate(ChangeCursor);
                hogFHLivingRoom.SetValueChangedDelegate(CheckDropItem);
                ShowParticleHOGSparkle(true);
            }
            else if (_GameSaveLoad.GameData().itemState.axe.itemState == ItemState.Used1 &&
                _GameSaveLoad.GameData().itemState.gloves.itemState == ItemState.NotObtained)
            {
                hogFHLivingRoom.Hide(false);
                hogFHLivingRoom.GetComponent<BoxCollider>().enabled = true;
                hogFHLivingRoom.GetComponent<BoxCollider>().size = new Vector3(200f, 300f, 0f);
                hogFHLivingRoom.SetInputDelegate(ChangeCursor);
                hogFHLivingRoom.SetValueChangedDelegate(CheckDropItem);
                ShowParticleHOGSparkle(true);
            }
        }
    }

	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound ();
	}

	/// <summary>
	/// Maps the hovered object's name to a cursor shape and, for some names, a hover text. Each
	/// test is a separate if on a distinct name, so at most one matches; any other name leaves the
	/// cursor as it was.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name)
	{
		if (name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("farmhouse_door");
		}
		if (name == "Left Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("farmhouse_dining_room");
		}
		if (name == "Down Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("farmhouse_basement");
		}
        if (name == "PopUp Basement" || name == "PopUp Fireplace Farmhouse")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
		// The zoom cursor and hover text appear only under the same two conditions that make this
		// spot visible in PreviousScene.
		if (name == "HOG FarmHouse Living Room")
		{
			if (_GameSaveLoad.GameData().itemState.gardenShear.itemState == ItemState.NotObtained)
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
				showText.ShowTextBox("hog_fhlivingroom");
			}
			else if (_GameSaveLoad.GameData().itemState.axe.itemState == ItemState.Used1 &&
			         _GameSaveLoad.GameData().itemState.gloves.itemState == ItemState.NotObtained)
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
				showText.ShowTextBox("hog_fhlivingroom");
			}
		}
		if (name == "Carpet Close")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
		if (name == "Wood")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}

		if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}

	/// <summary>
	/// The base handler runs first, then the object name picks the branch. For drop targets, an
	/// empty hand (objToDrag null) gives a comment line, and holding an item passes the target on
	/// to DropEvent, which decides by the item.
	/// </summary>
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		if (obj.name == "Carpet Close")
		{
			if (interfaceController.objToDrag == null)
			{
				// The dark-room refusal depends on matches3 still being NotObtained; any other
				// state lets the carpet go.
				if (_GameSaveLoad.GameData().itemState.matches3.itemState == ItemState.NotObtained)
				{
					showComment.ShowComment("farmhouse_without_light");
				}
				else
				{
                    interfaceController.PlaySFX("S31_Carpet");
					interfaceController.UpdateJournal(16);
					// The flag is saved before the fade, and the collider is disabled so a second
					// click during the one-second fade cannot run this again. HideCarpet finishes
					// the step when the fade ends.
					_GameSaveLoad.GameData().triggerCarpetScene31 = true;
					_GameSaveLoad.Save();
					carpet.GetComponent<BoxCollider>().enabled = false;
					FadeSprite.Do(carpet, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, HideCarpet);
					retain.Hide(false);
					FadeSprite.Do(retain, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f, null, nullSprite);
				}
			}
		}
		else if (obj.name == "NeedTinCan")
		{
			if (interfaceController.objToDrag == null)
			{
				showComment.ShowComment("firewood_without_tincan");
			}
			else
			{
				DropEvent((UIButton)obj);
			}
		}
		else if (obj.name == "NeedMatches")
		{
			if (interfaceController.objToDrag == null)
			{
				showComment.ShowComment("firewood_farmhouse_without_matches");
			}
			else
			{
				DropEvent((UIButton)obj);
			}
		}
		else if (obj.name == "Background")
		{
			if (interfaceController.objToDrag == null)
			{
				showComment.ShowComment("farmhouse_without_light");
			}
		}
		else if (obj.name == "Wood")
		{
			if (interfaceController.objToDrag == null)
			{
                HintSystem.RemoveThisHint("Scene 31,Wood,PopUp Basement");
                interfaceController.PlaySFX("S31_RemoveWood");
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
                _GameSaveLoad.GameData().triggerOpenWoodRetainingScene31 = true;
                _GameSaveLoad.Save();
                retain.Hide(true);
				openBasement.Hide(false);
				openBasement.GetComponent<BoxCollider>().enabled = true;
				openBasement.GetComponent<BoxCollider>().size = new Vector3(350f, 350f, 0f);
				openBasement.AddInputDelegate(CheckOverDropItem);
                openBasement.AddValueChangedDelegate(CheckDropItem);
				// Resets the cursor because the object being hovered is about to disappear.
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				GameObject.Find("Wood").GetComponent<UIButton>().RemoveInputDelegate(ChangeCursor);
				GameObject.Find("Wood").GetComponent<UIButton>().RemoveValueChangedDelegate(CheckDropItem);
				FadeSprite.Do(obj as UIButton, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, HideWood);
                // Passes the name of the button's grandparent, which is the popup manager object
                // whose "... Manager" name SetPopUpDelegate checks.
                RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
		}
		else if (obj.name == "NeedRope")
		{
			// Clicking empty-handed plays the basement opening briefly. The collider stays off
			// until ReleaseBasementOpen hides the opening again one second later and says a rope
			// is needed.
			if (interfaceController.objToDrag == null)
			{
                interfaceController.PlaySFX("S31_OpenBasement");
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				obj.gameObject.GetComponent<BoxCollider>().enabled = false;
				GameObject.Find("BasementOpen").GetComponent<UIButton>().Hide(false);
				StartCoroutine(ReleaseBasementOpen(GameObject.Find("BasementOpen").GetComponent<UIButton>()));
			}
			else
			{
				DropEvent((UIButton)obj);
			}
		}
		else if (obj.name == "NeedBasket")
		{
			if (interfaceController.objToDrag == null)
			{
				showComment.ShowComment("rope_without_basket");
			}
			else
			{
				DropEvent((UIButton)obj);
			}
		}
		else if (obj.name == "NeedRock")
		{
			if (interfaceController.objToDrag == null)
			{
				// Frame 0 means the basket has no rocks yet. Frames 1 and 2 mean some rocks but
				// not enough; at three, CheckWeightOfRope disables this collider, so the click
				// never reaches here.
				if (needRock.GetCurrentFrame() == 0)
				{
					showComment.ShowComment("basket_without_rock");
				}
				else
				{
					showComment.ShowComment("basket_needmore_rock");
				}
			}
			else
			{
				DropEvent((UIButton)obj);
			}
		}
		else if (obj.name == "HOG FarmHouse Living Room")
		{
			// Entering the hidden object scene takes an empty hand and the same two item-state
			// conditions used in PreviousScene.
			if (_GameSaveLoad.GameData().itemState.gardenShear.itemState == ItemState.NotObtained)
			{
				if (interfaceController.objToDrag == null)
				{
					LoadLevel(obj);
				}
			}
			else if (_GameSaveLoad.GameData().itemState.axe.itemState == ItemState.Used1 &&
			         _GameSaveLoad.GameData().itemState.gloves.itemState == ItemState.NotObtained)
			{
				if (interfaceController.objToDrag == null)
				{
					LoadLevel(obj);
				}
			}
		}
	}

	/// <summary>
	/// The dragged item is carried in the target's Data. Branches compare its lowercased name, and
	/// any item not listed falls through to base.DropEvent.
	/// </summary>
	public override void DropEvent(UIButton obj)
	{
		string objName = string.Empty;
		UIButton dataObj = null;

		objName = obj.name; 
		dataObj = obj.Data as UIButton;

		if (objName == obj.name)
		{
			// Matches branch: it plays the matches animations in the popup, adds matches4 with
			// NeedMatches as its use target, marks matches3 Used1 and saves, then locks input
			// until WaitAnimMatches finishes the lighting sequence.
			if (dataObj.name.ToLower() == "item_matches3")
			{
                HintSystem.RemoveThisHint("Scene 31,NeedMatches,PopUp Fireplace Farmhouse");
				for (int i = 0; i < popUpButton.Length; i++)
				{
					if (popUpButton[i].name == "Matches Item" || popUpButton[i].name == "Matches Piece Item")
                    {
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<Animation>().Play();
					}
				}
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_matches4");
				_GameSaveLoad.GameData().itemState.matches4.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.matches4.useFor = "NeedMatches";
				_GameSaveLoad.GameData().itemState.matches3.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(dataObj);
				CustomCursor.HideCursor(true);
				UIManager.instance.LockInput();
				StartCoroutine(WaitAnimMatches(obj));
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if (dataObj.name.ToLower() == "item_tincan")
			{
                HintSystem.RemoveThisHint("Scene 31,NeedTinCan,PopUp Fireplace Farmhouse");
                UIManager.instance.LockInput();
				needTinCan.RemoveInputDelegate(CheckOverDropItem);
				needTinCan.RemoveValueChangedDelegate(CheckDropItem);
				needTinCan.GetComponent<BoxCollider>().enabled = false;
				_GameSaveLoad.GameData().itemState.tincan.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(dataObj);
				CustomCursor.HideCursor(true);
				animTinCan.Hide(false);
				FadeSprite.Do(animTinCan, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, FadingAnimTinCanFinished);
			}
			else if (dataObj.name.ToLower() == "item_rope")
			{
                interfaceController.PlaySFX("S31_UseRope");
                HintSystem.RemoveThisHint("Scene 31,NeedRope,PopUp Basement");
				UIManager.instance.LockInput();
				_GameSaveLoad.GameData().itemState.rope.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(dataObj);
				CustomCursor.HideCursor(true);
				ropePopUp.Hide(false);
				FadeSprite.Do(ropePopUp, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, FadingInRopeAnimFinished);
				needBasket.Hide(false);
				FadeSprite.Do(needBasket, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
				needBasket.SetInputDelegate(CheckOverDropItem);
				needBasket.SetValueChangedDelegate(CheckDropItem);
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if (dataObj.name.ToLower() == "item_basket")
			{
                // The basket hint key ends in an empty popup part, unlike the popup-based keys
                // above, because this target sits in the scene itself.
                HintSystem.RemoveThisHint("Scene 31,NeedBasket,");
                UIManager.instance.LockInput();
				_GameSaveLoad.GameData().itemState.basket.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(dataObj);
				CustomCursor.HideCursor(true);
				// Rock target fades in, and FadingInNeedRockFinished then fades the basket target
				// out and unlocks input.
				needRock.Hide(false);
				FadeSprite.Do(needRock, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, FadingInNeedRockFinished);
				needRock.SetInputDelegate(CheckOverDropItem);
				needRock.SetValueChangedDelegate(CheckDropItem);
                RefreshBlink();
			}
			else if (dataObj.name.ToLower() == "item_rock1")
			{
                interfaceController.PlaySFX("S31_UseRock");
                interfaceController.PlaySFX("S31_Wood1");

                HintSystem.RemoveThisHint("Scene 31,NeedRock,");
                _GameSaveLoad.GameData().itemState.rock1.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(dataObj);
				StartCoroutine(CheckWeightOfRope());
                RefreshBlink();
			}
			else if (dataObj.name.ToLower() == "item_rock2")
			{
                interfaceController.PlaySFX("S31_UseRock");
                interfaceController.PlaySFX("S31_Wood2");

                HintSystem.RemoveThisHint("Scene 31,NeedRock,");
                _GameSaveLoad.GameData().itemState.rock2.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(dataObj);
				StartCoroutine(CheckWeightOfRope());
                RefreshBlink();
			}
			else if (dataObj.name.ToLower() == "item_rock3")
			{
                interfaceController.PlaySFX("S31_UseRock");
                interfaceController.PlaySFX("S31_Wood3");

                HintSystem.RemoveThisHint("Scene 31,NeedRock,");
                _GameSaveLoad.GameData().itemState.rock3.itemState = ItemState.Used1;
				_GameSaveLoad.Save();
				interfaceController.UsedItem(dataObj);
				StartCoroutine(CheckWeightOfRope());
                RefreshBlink();
			}
			else
			{
				base.DropEvent(obj);
			}
		}
		else
		{
			base.DropEvent(obj);
		}
	}

	/// <summary>
	/// Pickups are ignored while an item is being dragged. Only "tincan" gets a use target and a
	/// state change here; any other item is still handed to the interface with an empty useFor,
	/// hidden and saved.
	/// </summary>
	public override void GetItem(IUIObject obj)
	{

		if (interfaceController.objToDrag != null)
		{
			return;
		}
		
		base.GetItem(obj);
		UIButton go = obj as UIButton;
		string useFor = string.Empty;

		if (obj.name == "tincan")
		{
			HintSystem.RemoveThisHint("Scene 31,tincan,PopUp Fireplace Farmhouse");
			useFor = "NeedTinCan";
			_GameSaveLoad.GameData().itemState.tincan.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.tincan.useFor = useFor;
            RefreshPopUpBlink(obj.transform.parent.parent.name);
		}

        interfaceController.GetItem(go, useFor);
        go.Hide(true);
        _GameSaveLoad.Save();
	}

	public override void SetDelegate()
	{
		base.SetDelegate();
        // Restores the burning fire for a room that was already lit, whatever the entry path.
        if (_GameSaveLoad.GameData().itemState.matches3.itemState == ItemState.Used1)
        {
            fire.Hide(false);
            fire.PlayAnim();
            fireTambal.Hide(false);
        }
        // On the first visit only, input is locked for a second, and WaitForOneSecond then sets
        // the flag and updates the objectives.
        if (!_GameSaveLoad.GameData().isTask23Triggered)
        {
            UIManager.instance.LockInput();
            StartCoroutine(WaitForOneSecond());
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

	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
        // The open popup is identified by the grandparent name of its first button, so popUpButton
        // must hold at least one element. In the fireplace popup, the animation and lighting
        // pieces always start hidden, the tin can shows only while NotObtained, NeedTinCan takes
        // drops until the can is used, and NeedMatches takes drops only afterwards.
        if (popUpButton[0].transform.parent.parent.name == "PopUp Fireplace Farmhouse Manager")
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "Anim_Tincan")
                {
                    popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "BackgroundLight")
                {
                    popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "NeedMatches")
                {
                    if (_GameSaveLoad.GameData().itemState.tincan.itemState != ItemState.Used1)
                    {
                        popUpButton[i].Hide(true);
                    }
                    else
                    {
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
				}
                else if (popUpButton[i].name == "tincan")
                {
                    if (_GameSaveLoad.GameData().itemState.tincan.itemState != ItemState.NotObtained)
                    {
                        popUpButton[i].Hide(true);
                    }

                }
                else if (popUpButton[i].name == "NeedTinCan")
                {
                    if (_GameSaveLoad.GameData().itemState.tincan.itemState == ItemState.Used1)
                    {
                        popUpButton[i].Hide(true);
                    }
                    else
                    {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                        popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(300f, 200f, 0f);
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                }
                else if (popUpButton[i].name == "Matches Item")
                {
                    popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "Matches Piece Item")
                {
                    popUpButton[i].Hide(true);
                }
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp Basement Manager")
        {
            // In the basement popup, Wood is clickable until it has been removed. From then on,
            // NeedRope gets its 350 by 350 collider and drop handlers, and the opening and rope
            // pieces always start hidden.
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "Wood")
                {
                    if (!_GameSaveLoad.GameData().triggerOpenWoodRetainingScene31)
                    {
                        popUpButton[i].AddInputDelegate(ChangeCursor);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                    else
                    {
                        popUpButton[i].Hide(true);
                    }
                }
                else if (popUpButton[i].name == "NeedRope")
                {
                    if (_GameSaveLoad.GameData().triggerOpenWoodRetainingScene31)
                    {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                        popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(350f, 350f, 0f);
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                }
                else if (popUpButton[i].name == "BasementOpen")
                {
                    popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "Rope")
                {
                    popUpButton[i].Hide(true);
                }
            }
        }
	}

	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
	}

	/// <summary>
	/// Handlers here were added, not set, so each removal tests the same condition as its addition
	/// in SetPopUpDelegate, which keeps handlers from stacking when the popup reopens. Steps taken
	/// while the popup is open (HideAnimTinCan, the Wood click, the tin can drop) add or remove the
	/// matching handlers, so the pairing still holds at close.
	/// </summary>
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
        if (popUpButton[0].transform.parent.parent.name == "PopUp Fireplace Farmhouse Manager")
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "NeedMatches")
                {
                    if (_GameSaveLoad.GameData().itemState.tincan.itemState == ItemState.Used1)
                    {
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
                else if (popUpButton[i].name == "NeedTinCan")
                {
                    if (_GameSaveLoad.GameData().itemState.tincan.itemState != ItemState.Used1)
                    {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp Basement Manager")
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "NeedRope")
                {
                    if (_GameSaveLoad.GameData().triggerOpenWoodRetainingScene31)
                    {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
                else if (popUpButton[i].name == "Wood")
                {
                    if (!_GameSaveLoad.GameData().triggerOpenWoodRetainingScene31)
                    {
                        popUpButton[i].RemoveInputDelegate(ChangeCursor);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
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

		// After the base click handling, the wooden pillar only shows a fixed comment.
		if (obj.name == "WoodenPillar")
        {
			showStaticComment.ShowStaticComment("wooden_pillar");
		}
	}

	/// <summary>
	/// Maps exit names to scene names; the hidden object scene also calls CallHOG before loading.
	/// Any other name loads nothing.
	/// </summary>
	public override void LoadLevel(string name)
	{
        if (name == "Bottom Location")
		{
			loadName = "Scene 30";
			Application.LoadLevel(loadName);
		}
		if (name == "HOG FarmHouse Living Room")
		{
            CallHOG();
			loadName = "HOG FarmHouse Living Room";
			Application.LoadLevel(loadName);
		}
		if (name == "Left Location")
		{
			loadName = "Scene 32";
			Application.LoadLevel(loadName);
		}
		if (name == "Down Location")
		{
			loadName = "Scene 33";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}

	/// <summary>
	/// Runs after the tin can fades in.
	/// </summary>
	void FadingAnimTinCanFinished(EZAnimation anim)
	{		
        anim.nullifySprite();
        firewood.Hide(false);
		// Made fully transparent first so the firewood stays invisible until its fade-in starts.
		firewood.SetColor(new Color(1f, 1f, 1f, 0f));
		FadeSprite.Do(firewood, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 2f, null, nullSprite);
        interfaceController.PlaySFX("S7_UseGasoline");
		animTinCan.GetComponent<Animation>().Play();
		// The pouring animation plays for three seconds before WaitForAnimTinCanFinished fades it
		// out, and HideAnimTinCan then enables the matches drop.
		StartCoroutine(WaitForAnimTinCanFinished());
	}

	void HideCarpet(EZAnimation anim)
	{
        anim.nullifySprite();
		carpet.Hide(true);
		// Reveals the basement popup with the same collider size that PreviousScene restores on a
		// later entry.
		for (int i = 0; i < popUp.Length; i++)
		{
			if (popUp[i].name == "PopUp Basement")
			{
				popUp[i].Hide(false);
				popUp[i].GetComponent<BoxCollider>().enabled = true;
				popUp[i].GetComponent<BoxCollider>().size = new Vector3(330f, 91f, 0f);
				break;
			}
		}
	}

	void HideWood(EZAnimation anim)
	{
        anim.nullifySprite();
		GameObject.Find("Wood").GetComponent<UIButton>().Hide(true);
		// Releases the lock and cursor hiding started when the Wood was clicked in CheckDropItem.
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
	}

	void HideAnimTinCan(EZAnimation anim)
	{
        anim.nullifySprite();
		// NeedMatches becomes a drop target only now, after the tin can step; RemovePopUpDelegate
		// removes these handlers at close because the tin can is then Used1.
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "NeedMatches")
			{
				popUpButton[i].AddInputDelegate(CheckOverDropItem);
				popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			}
		}
		animTinCan.Hide(true);
		CustomCursor.HideCursor(false);
		UIManager.instance.UnlockInput();
	}

	void FadingInRopeAnimFinished(EZAnimation anim)
	{
        anim.nullifySprite();
		// After the rope fades in, WaitASecond holds the scene for a second, then closes the popup
		// and unlocks input.
		StartCoroutine(WaitASecond());
    }

    void FadingInNeedRockFinished(EZAnimation anim)
    {
        // Runs once the rock target is visible and fades the basket target out;
        // FadingOutNeedBasketFinished hides it and unlocks input.
        FadeSprite.Do(needBasket, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, FadingOutNeedBasketFinished);
    }

    void FadingOutNeedBasketFinished(EZAnimation anim)
    {
        anim.nullifySprite();
        needBasket.Hide(true);
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

	/// <summary>
	/// Counts the used rocks, giving 0 to 3 whatever order they were placed in.
	/// </summary>
	int CheckRockInBasket()
	{
		int ctr = 0;

		if (_GameSaveLoad.GameData().itemState.rock1.itemState == ItemState.Used1)
		{
			ctr++;
		}
		if (_GameSaveLoad.GameData().itemState.rock2.itemState == ItemState.Used1)
		{
			ctr++;
		}
		if (_GameSaveLoad.GameData().itemState.rock3.itemState == ItemState.Used1)
		{
			ctr++;
		}

		return ctr;
	}

	IEnumerator CheckWeightOfRope()
	{
		// The count is read only after the current frame ends. A count of 0 matches no case and
		// leaves the frame unchanged.
		yield return new WaitForEndOfFrame();
		switch (CheckRockInBasket())
		{
			case 1:
				needRock.gotoAndStop(1);
				break;
			case 2:
				needRock.gotoAndStop(2);
				break;
			// Three rocks finish the puzzle: the down exit appears and the rock target stops
			// taking clicks, which is why CheckDropItem never sees frame 3.
			case 3:
				needRock.gotoAndStop(3);
				for(int i = 0; i < nextLocation.Length; i++)
				{
					if (nextLocation[i].name == "Down Location")
					{
						nextLocation[i].Hide(false);
						break;
					}
				}
				needRock.GetComponent<BoxCollider>().enabled = false;
				break;
		}
	}

	IEnumerator WaitForOneSecond()
	{
		yield return new WaitForSeconds(1f);
		UIManager.instance.UnlockInput();
		// The flag is tested again, so the objective changes run at most once. The flag is saved
		// before Task22 is marked finished and Task23 is set.
		if (!_GameSaveLoad.GameData().isTask23Triggered)
		{
			_GameSaveLoad.GameData().isTask23Triggered = true;
			_GameSaveLoad.Save();
			interfaceController.MarkObjectiveFinished("Task22");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task23");
		}
    }

    IEnumerator WaitASecond()
	{
        yield return new WaitForSeconds(1f);
		ClosePopUp();
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		// The basement popup button is hidden because the rope step is complete, matching what
		// PreviousScene does when rope is Used1.
		popUpBasement.Hide(true);
        RefreshBlink();
	}

	IEnumerator WaitForAnimTinCanFinished()
	{
		yield return new WaitForSeconds(3f);
		// Starts three seconds after the pour animation begins; HideAnimTinCan runs when the
		// fade-out ends.
		FadeSprite.Do(animTinCan, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, HideAnimTinCan);
	}

	IEnumerator ReleaseBasementOpen(UIButton obj)
	{
		yield return new WaitForSeconds(1f);
		showStaticComment.ShowStaticComment("openbasement_without_rope");
		obj.Hide(true);
		// Restores the collider that CheckDropItem disabled on the same NeedRope object, so the
		// player can try again with the rope.
		openBasement.GetComponent<BoxCollider>().enabled = true;
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
	}

	/// <summary>
	/// Timeline after the matches drop: the match sound plays at 1.4 seconds and the fire ignites
	/// at 2.7 seconds, which fades in the lit background, carpet and fire. Input unlocks at 3.7
	/// seconds, and the popup then closes.
	/// </summary>
	IEnumerator WaitAnimMatches(UIButton obj)
	{
        float delay = 0;

        yield return new WaitForSeconds(1.4f);
		interfaceController.PlaySFX("UseMatches");
		delay = 1.3f;
		yield return new WaitForSeconds(delay);
        
		interfaceController.PlaySFX("S7_IgniteFire");
        interfaceController.PlaySFXLoop("S7_SmolderingFire");
		GameObject.Find("BackgroundLight").GetComponent<UIButton>().Hide(false);
		FadeSprite.Do(GameObject.Find("BackgroundLight").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		backgroundOn.Hide(false);
		FadeSprite.Do(backgroundOn, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		carpet.Hide(false);
		FadeSprite.Do(carpet, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		carpet.SetInputDelegate(ChangeCursor);
		carpet.SetValueChangedDelegate(CheckDropItem);
		GameObject.Find("FirePopUp").GetComponent<PackedSprite>().Hide(false);
		FadeSprite.Do(GameObject.Find("FirePopUp").GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		GameObject.Find("FirePopUp").GetComponent<PackedSprite>().PlayAnim(0);
		fire.Hide(false);
		FadeSprite.Do(fire, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
		fire.PlayAnim();
		fireTambal.Hide(false);

		yield return new WaitForSeconds(1f);
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.UnlockInput();
		// The matches step is done, so NeedMatches stops taking drops and the left exit collider
		// is turned on.
		for (int i = 0; i < popUpButton.Length; i++)
		{
			if (popUpButton[i].name == "NeedMatches")
			{
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
		for (int i = 0; i < nextLocation.Length; i++)
		{
			if (nextLocation[i].name == "Left Location")
			{
				nextLocation[i].GetComponent<BoxCollider>().enabled = true;
				break;
			}
		}
		// A temporary copy of the item prefab is created and renamed so it can be handed to the
		// interface, then destroyed once the interface has it.
		UIButton item_matches = (Instantiate(Resources.Load("Inventory Item/item_matches4", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton);
		item_matches.name = "matches4";
		interfaceController.GetItem(item_matches, "NeedMatches");
		_GameSaveLoad.GameData().itemState.matches4.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.matches4.useFor = "NeedMatches";
		Destroy(item_matches.gameObject);
		GameObject.Find("PopUp Fireplace Farmhouse").GetComponent<UIButton>().Hide(true);
		// The dark background is disabled and hidden because the lit one now replaces it, and the
		// smouldering sound loop stops before the popup closes.
		background.GetComponent<BoxCollider>().enabled = false;
		background.GetComponent<UIButton>().Hide(true);
		interfaceController.StopSFX("S7_SmolderingFire");
		ClosePopUp();
	}
}
