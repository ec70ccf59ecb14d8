/*
 * Runs a padlock scene. It first needs two items dropped on the lock, the bent paperclip and the
 * hairpin, and then a pin-order puzzle. Item state comes from the saved game: PreviousScene looks
 * up the scene sprites and shows them to match that state. SetDelegate uses the lock button
 * PreviousScene found, so that lookup has to happen first. Once both items are marked Used1,
 * SiapkanObjectUntukMinigame hides the lock and makes a random order for the six iron pins. Each
 * click moves the paperclip to the pin and animates a push, then CheckJawaban compares the pin
 * with the next one in the order; a wrong pin restarts the sequence and six correct pins in a row
 * finish the minigame.
 */
using UnityEngine;
using System.Collections;

public class Gembok : SceneBase {
	
	[HideInInspector] public AudioSource soundClickItem, soundWrong;
	
	/// <summary>
	/// The loops below always index six entries, so this array must hold exactly six buttons.
	/// </summary>
	public UIButtonMelvato[] iron = new UIButtonMelvato[6];
	public UIButton Background;
	
	protected UIButton MGGembok, sfNoHairpin, sfPaperclip, sfHairpin;
	/// <summary>
	/// Number of pins pressed correctly in a row; it indexes randomNum for the next expected pin.
	/// </summary>
	private int count;
	/// <summary>
	/// The secret pin order, a permutation of 0 to 5 built in SiapkanObjectUntukMinigame.
	/// </summary>
	protected int[] randomNum = new int[6];
	/// <summary>
	/// Index of the last pin clicked, kept from clicked until CheckJawaban runs at the end of the
	/// paperclip animation.
	/// </summary>
	private int storeInt;
	/// <summary>
	/// Set once the sixth correct pin starts win, so the win coroutine is not started twice.
	/// </summary>
	private bool tambahan;

	public override void SetGameMode () 
	{
        base.SetGameMode();
		// The scene stays in the minigame mode only when both items are already used; otherwise it
		// uses the normal game mode.
		if (_GameSaveLoad.GameData().itemState.paperclipbended.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.hairpin.itemState == ItemState.Used1)
		{
			GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
		}
		else
		{
			GlobalDefines.Instance.GAME_MODE = GameMode.onGame10;
		}
		interfaceController.beginBringInUI = false;
		
		nextLocation[0] = GameObject.Find("Back").GetComponent<UIButton>();
        nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
	}
	public override void PreviousScene () 
	{
		interfaceController.beginBringInUI = true;
		
		// These objects are found by full hierarchy path, so renaming any of them in the scene
		// makes the lookup fail.
		MGGembok 		= GameObject.Find("MiniGame Gembok/Background Manager/Panel Background/Minigame Gembok").GetComponent<UIButton>();
		sfNoHairpin 	= GameObject.Find("MiniGame Gembok/Background Manager/Panel Background/no_hairpin").GetComponent<UIButton>();
		sfPaperclip 	= GameObject.Find("MiniGame Gembok/Background Manager/Panel Background/paperclip").GetComponent<UIButton>();
		sfHairpin 		= GameObject.Find("MiniGame Gembok/Background Manager/Panel Background/hairpin").GetComponent<UIButton>();
		
		if (_GameSaveLoad.GameData().itemState.paperclipbended.itemState == ItemState.Used1)
		{
			sfPaperclip.Hide(false);
		}
		else if(_GameSaveLoad.GameData().itemState.paperclipbended.itemState != ItemState.Used1)
		{
			sfPaperclip.Hide(true);
		}
		
		if (_GameSaveLoad.GameData().itemState.hairpin.itemState == ItemState.Used1)
		{
			sfHairpin.Hide(false);
			sfNoHairpin.Hide(true);
		}
		else if (_GameSaveLoad.GameData().itemState.hairpin.itemState != ItemState.Used1)
		{
			sfHairpin.Hide(true);
			sfNoHairpin.Hide(false);
		}
		
		// Both items were placed on an earlier visit, so the lock is hidden and the pin puzzle is
		// set up right away.
		if(_GameSaveLoad.GameData().itemState.paperclipbended.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.hairpin.itemState == ItemState.Used1)
		{
			MGGembok.Hide(true);
			sfNoHairpin.Hide(true);
			SiapkanObjectUntukMinigame();
		}
	}
	public override void SetDelegate()
	{
		CustomCursor.HideCursor(false);
		
		nextLocation[0].SetValueChangedDelegate(LoadLevel);
        nextLocation[1].SetValueChangedDelegate(CheckSkip);
		
		// nextLocation[2] both changes the cursor on input and leaves the scene when its value
		// changes.
		nextLocation[2].SetInputDelegate(ChangeCursor);
		nextLocation[2].SetValueChangedDelegate(LoadLevel);
		
		GlobalDefines.Instance.FINISH_MG = false;
		
		// Drop handling on the lock is wired only while at least one item is still missing.
		if(_GameSaveLoad.GameData().itemState.paperclipbended.itemState != ItemState.Used1 
		|| _GameSaveLoad.GameData().itemState.hairpin.itemState != ItemState.Used1 )
		{
			MGGembok.SetInputDelegate(CheckOverDropItem);
			MGGembok.SetValueChangedDelegate(CheckDropItem);
		}
	}
	
	public override void RemoveDelegate()
	{
		base.RemoveDelegate();
		MGGembok.RemoveInputDelegate(CheckOverDropItem);
		MGGembok.RemoveValueChangedDelegate(CheckDropItem);
	}
	
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);

		if(interfaceController.objToDrag != null)
		{
			DropEvent((UIButton)obj);
		}
		else if(interfaceController.objToDrag == null && obj.name == "Minigame Gembok")
		{
			// Clicking the lock with nothing dragged gives one message when both items are missing
			// and another when exactly one is in place.
			if(_GameSaveLoad.GameData().itemState.paperclipbended.itemState != ItemState.Used1 && _GameSaveLoad.GameData().itemState.hairpin.itemState != ItemState.Used1 )
			{
				showComment.ShowComment("need_paperclip_and_hairpin");
			}
			else if(_GameSaveLoad.GameData().itemState.paperclipbended.itemState == ItemState.Used1 || _GameSaveLoad.GameData().itemState.hairpin.itemState == ItemState.Used1 )
			{
				showComment.ShowComment("need_one_more_item");
			}
			
			return;
		}
	}
		
	public override void DropEvent(UIButton obj)
	{
		string buttonName = string.Empty;
		UIButton droppedItem = null;
		buttonName = obj.name;
		// The button's Data holds the dragged item, and its name decides which item was dropped.
		droppedItem = obj.Data as UIButton;
		
		if(buttonName == obj.name)
		{
			if(droppedItem.name.ToLower() == "item_paperclipbended")
			{
				_GameSaveLoad.GameData().itemState.paperclipbended.itemState = ItemState.Used1;
				interfaceController.UsedItem(droppedItem, _GameSaveLoad.GameData().itemState.paperclipbended.useFor);
				sfPaperclip.Hide(false);
				sfPaperclip.SetColor(new Color(1f,1f,1f,0));
				// The placed paperclip sprite fades in from transparent to opaque over 0.5
				// seconds.
				FadeSprite.Do(sfPaperclip, EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1,1,1,1), EZAnimation.linear, 0.5f, 0, null, null);
				
				// The second item placed starts the puzzle: the lock's hint and drop handlers are
				// removed and the lock is hidden.
				if(_GameSaveLoad.GameData().itemState.hairpin.itemState == ItemState.Used1)
				{
					HintSystem.RemoveThisHint("MiniGame Gembok,Minigame Gembok,");
					SiapkanObjectUntukMinigame();
					MGGembok.RemoveInputDelegate(CheckOverDropItem);
					MGGembok.RemoveValueChangedDelegate(CheckDropItem);
					MGGembok.Hide(true);
					RefreshBlink();
				}
			}
			else if(droppedItem.name.ToLower() == "item_hairpin")
			{
				interfaceController.PlaySFX("MG_Gembok_PlaceHairpin");
				_GameSaveLoad.GameData().itemState.hairpin.itemState = ItemState.Used1;
				interfaceController.UsedItem(droppedItem, _GameSaveLoad.GameData().itemState.hairpin.useFor);
				sfHairpin.Hide(false);
				sfHairpin.SetColor(new Color(1f,1f,1f,0));
				FadeSprite.Do(sfHairpin, EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1,1,1,1), EZAnimation.linear, 0.5f, 0, null, null);
				// The no-hairpin sprite fades out, and when the fade ends HideNoHairpin hides it
				// and turns off the hairpin collider.
				FadeSprite.Do(sfNoHairpin, EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,1f), new Color(1,1,1,0), EZAnimation.linear, 0.5f, 0, null, HideNoHairpin);
				
				if(_GameSaveLoad.GameData().itemState.paperclipbended.itemState == ItemState.Used1)
				{
					HintSystem.RemoveThisHint("MiniGame Gembok,Minigame Gembok,");
					SiapkanObjectUntukMinigame();
					MGGembok.RemoveInputDelegate(CheckOverDropItem);
					MGGembok.RemoveValueChangedDelegate(CheckDropItem);
					MGGembok.Hide(true);
					RefreshBlink();
				}
			}
			// Saving here also runs when the dropped item is neither paperclip nor hairpin.
			_GameSaveLoad.Save();
			return;
		}
		base.DropEvent(obj);
	}
		
	private void SiapkanObjectUntukMinigame()
	{
		GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
		sfHairpin.GetComponent<BoxCollider>().enabled = false;
		sfPaperclip.GetComponent<BoxCollider>().enabled = false;
		interfaceController.SwitchGameMode();
		nextLocation[2].Hide(true);
		
		// Filling with -1 keeps unfilled slots from matching, since Random.Range(0, 6) returns
		// only 0 to 5.
		for(int i = 0; i < 6; i++)
		{
			randomNum[i] = -1;
		}
		for(int p = 0; p < 6; p++)
		{
			// Redraws until the value is not in any slot, e.g. with 2 and 4 already taken, a draw
			// of 4 is rejected and drawn again.
			int angkaRandom = Random.Range(0,6);
			while(angkaRandom == randomNum[5] || angkaRandom == randomNum[4] || angkaRandom == randomNum[3] || angkaRandom == randomNum[2] || angkaRandom == randomNum[1] || angkaRandom == randomNum[0])
			{
				angkaRandom = Random.Range(0,6);
			}
			randomNum[p] = angkaRandom;
		}
		for(int i = 0; i < 6; i++)
		{
			iron[i].SetValueChangedDelegate(clicked);
			// Renaming to "iron_0" through "iron_5" lets clicked find a pin's index by name.
			iron[i].name = "iron_" + i.ToString();
		}
		count = 0;
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		Invoke("CallHelpForMG",0.2f);
	}
	private void HideNoHairpin(EZAnimation anim)
	{
		sfNoHairpin.Hide(true);
		sfHairpin.GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// Finds the pin's index, moves the paperclip to that pin's fixed position, and locks input
	/// while the push animation runs, so storeInt cannot change before CheckJawaban reads it.
	/// </summary>
	private void clicked(IUIObject obj)
	{
		for (int i = 0; i < 6; i++)
		{
			if (obj.name == iron[i].name)
			{
				storeInt = i;
				iron[i].playAnimCode("clicked");
				interfaceController.PlaySFX("MG_Gembok_Click");
				switch(i)
				{
					case 0:
						sfPaperclip.transform.position = new Vector3(68f, -100f, 964);
						break;
					case 1:
						sfPaperclip.transform.position = new Vector3(68f, -140f, 964);
						break;
					case 2:
						sfPaperclip.transform.position = new Vector3(75f, -168f, 964);
						break;
					case 3:
						sfPaperclip.transform.position = new Vector3(80f, -215f, 964);
						break;
					case 4:
						sfPaperclip.transform.position = new Vector3(85f, -250f, 964);
						break;
					case 5:
						sfPaperclip.transform.position = new Vector3(85f, -292f, 964);
						break;
				}
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				AnimateRotationEuler.Do(sfPaperclip.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(0, 0, 0), new Vector3(0, 0, 20f), EZAnimation.linear, 0.2f, 0, null, SelesaiDorong);
			}
		}
	}
	/// <summary>
	/// Holds input for 1.5 seconds around the unlock sound, then removes the pins and background
	/// and marks the minigame as entered before finishing.
	/// </summary>
	IEnumerator win()
	{
		UIManager.instance.LockInput();
		yield return new WaitForSeconds(0.5f);
		interfaceController.PlaySFX("MG_Gembok_Unlock");
		yield return new WaitForSeconds(1f);
		UIManager.instance.UnlockInput();
		for(int i = 0; i < 6; i++)
		{
			Destroy(iron[i].gameObject);
			Destroy(Background.gameObject);
		}
		GlobalDefines.Instance.ENTER_MG = true;
        GlobalDefines.Instance.NAME_OF_MG = "MG Gembok";
		MinigameFinished();
	}
	/// <summary>
	/// Resets the sequence after a wrong pin: after 0.5 seconds input returns, count goes back to 0
	/// and every pin shows its normal animation.
	/// </summary>
	IEnumerator waitAsec()
	{
		yield return new WaitForSeconds(0.5f);
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		this.count = 0;
		for (int i = 0; i < 6; i++)
		{
			iron[i].playAnimCode("normal");
		}
	}
	void CheckSkip(IUIObject obj)
	{
		GlobalDefines.Instance.ENTER_MG = true;
        GlobalDefines.Instance.NAME_OF_MG = "MG Gembok";
		MinigameFinished();
	}
	/// <summary>
	/// Second half of the push: rotates the paperclip from 20 degrees back to 0, then calls
	/// CheckJawaban.
	/// </summary>
	protected void SelesaiDorong(EZAnimation anim)
	{
		AnimateRotationEuler.Do(sfPaperclip.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(0, 0, 20f), new Vector3(0, 0, 0), EZAnimation.linear, 0.2f, 0, null, CheckJawaban);
	}
	
	/// <summary>
	/// With randomNum {3,0,5,1,4,2}, pin 3 then pin 0 make count 2, and a third click on pin 4
	/// fails and restarts from the start. Because the order never repeats, clicking a pin that was
	/// already correct also counts as wrong.
	/// </summary>
	protected void CheckJawaban(EZAnimation anim)
	{
		if (storeInt != randomNum[count])
		{
			StartCoroutine(waitAsec());
		}
		else
		{
			iron[storeInt].playAnimCode("correct");
			count ++;
			// count reaches 6 only after every slot of randomNum has been matched in order.
			if (count >= 6 && !tambahan)
			{
				tambahan = true;
				sfHairpin.Hide(true);
				StartCoroutine(win());
			}
			// Input is unlocked here even after a win; the win coroutine locks it again first
			// thing.
			UIManager.instance.UnlockInput();
			CustomCursor.HideCursor(false);
		}
	}
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("old_house_outside");
		}
	}
	/// <summary>
	/// The name argument is not used; the scene switches back to game mode 10 and loads
	/// GlobalDefines.Instance.PREVIOUS_SCENE.
	/// </summary>
	public override void LoadLevel (string name)
	{
		GlobalDefines.Instance.GAME_MODE = GameMode.onGame10;
		interfaceController.StopAllCoroutines();
		interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
        interfaceController.interfaceManager.Dismiss();
		loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
		Application.LoadLevel(loadName);
	}
}
