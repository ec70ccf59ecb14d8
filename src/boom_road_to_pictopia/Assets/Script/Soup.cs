/*
 * Runs a staged cooking mini-game on a pot, where each inventory item dropped on one drop target
 * moves a string stage forward: start, klikCarrot, carrot, klikTomato, tomato, klikSeasoning,
 * klikBowl and finally seasoning. An integer step, urutSoup, drives timed work in LateUpdate. Step
 * 10 releases the carrot or tomato pieces to physics, steps 20 and 30 wait for countPisah to reach
 * the piece total, steps 40 to 42 fade the pieces out, and later steps finish the stage. Fade
 * callbacks and coroutines set the next step and unlock input. SetDelegate rebuilds the current
 * stage from the saved potwithwater item state, so progress is saved at each stage change.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Soup : SceneBase
{
    /// <summary>
    /// Only indexes 0 and 1 are used, and always together with parNyala, so the array needs at
    /// least two emitters.
    /// </summary>
    public ParticleEmitter[] parMendidih;
    public ParticleEmitter parNyala;
    /// <summary>
    /// Shown and its Animation played when seasoning is accepted; WaitAnimSeasoning later fades it
    /// out.
    /// </summary>
    public UIButton animSeasoning;
    
    /// <summary>
    /// Found in SetDelegate; its name is the prefix for every child lookup (water, stove, drop
    /// target, carrots, tomatoes, force_it).
    /// </summary>
    protected GameObject ParentItem;
	protected string pathScene = "MiniGames/Soup/";
	/// <summary>
	/// Reset to 0 when each ingredient round starts and compared with maxGoCarrot or maxGoTomato in
	/// steps 20 and 30; this class never increments it, so the count comes from other code.
	/// </summary>
	[HideInInspector] public int countPisah = 0;
	
	/// <summary>
	/// The stove and water sprite start parked at 1000,1000,1000, out of view, until the pot is
	/// placed or a saved stage is restored.
	/// </summary>
	protected UIButtonMelvato goStove;
	protected PackedSprite goWaterStove;
	
	/// <summary>
	/// Step of the LateUpdate state machine. Only 10, 20, 30, 40, 42, 50, 70, 100 and 150 have
	/// cases; 0, 41, 60 and 110 are resting values where LateUpdate does nothing until a callback
	/// or handler sets another step.
	/// </summary>
	protected int urutSoup = 0;
	/// <summary>
	/// Timestamp from Time.realtimeSinceStartup used for the 0.5 s and 5 s waits; being real time,
	/// it keeps running while timeScale changes.
	/// </summary>
	protected float getTime = 0.0f;
	
	/// <summary>
	/// Number of 0.5 s ticks counted in step 30 since countPisah last reached the piece total; tick
	/// 7 ends the round.
	/// </summary>
	[HideInInspector] public int countTen = 0;
	
	/// <summary>
	/// Active while the drop target's handlers are removed (SetBaseFalse) and inactive while they
	/// are attached (SetBaseTrue).
	/// </summary>
	protected GameObject GoAlas;
	
	/// <summary>
	/// Moved to each tap point and pushed along +z by KlikStove; z 944 keeps it behind the pieces
	/// at z 964.
	/// </summary>
	protected Rigidbody bodyForce;
	/// <summary>
	/// The drop target. Its GameObject name is also the current requirement key
	/// ("NeedPotWithWater", "NeedSlicedCarrot", ...) that CheckDropItem and DropEvent read, so
	/// renaming it is how the stage is shown to the rest of the code.
	/// </summary>
	protected UIButton baseButton;
	
	private static Dictionary<string,int> api;
	
	/// <summary>
	/// The initializer value is overwritten with "start" in SetDelegate before any stage logic
	/// runs.
	/// </summary>
	[HideInInspector] public string statusGame = "carrot";
	
	/// <summary>
	/// Static so the array field initializers below can use them; they also fix how many children
	/// named tomato_N and carrot_N SetDelegate looks up (0–5 and 0–7).
	/// </summary>
	protected static int maxGoTomato = 6;
	protected static int maxGoCarrot = 8;
	
	protected UIButtonMelvato[] bt_Tomato = new UIButtonMelvato[maxGoTomato];
	/// <summary>
	/// Twelve candidate slots; only x and y are set in SetDelegate, and z is set to 964 when a slot
	/// is used. A round draws distinct slot indexes, so a round holds at most 12 pieces.
	/// </summary>
	protected Vector3[] posItemSoup = new Vector3[12];
	protected int bykPosItem = 12;
	protected UIButtonMelvato[] bt_Carrot = new UIButtonMelvato[maxGoCarrot];

    /// <summary>
    /// Back and Skip become nextLocation 0 and 1; beginBringInUI is turned off here and back on in
    /// PreviousScene.
    /// </summary>
    public override void SetGameMode()
    {
        base.SetGameMode();
        interfaceController.beginBringInUI = false;
        nextLocation[0] = GameObject.Find("Back").GetComponent<UIButton>();
        nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
    }

    /// <summary>
    /// Records this mini-game as the previous scene and re-enables bringing in the UI.
    /// </summary>
    public override void PreviousScene()
    {
        GlobalDefines.Instance.PREVIOUS_SCENE = "MiniGame Soup";
        interfaceController.beginBringInUI = true;
    }

	/// <summary>
	/// Wires the buttons, locates and parks every scene object, then restores the stage from the
	/// saved pot state. The lookups must come before SetBaseTrue, which uses baseButton and GoAlas.
	/// </summary>
	public override void SetDelegate()
	{
		CustomCursor.HideCursor(false);
        nextLocation[0].SetValueChangedDelegate(LoadLevel);
        nextLocation[1].SetValueChangedDelegate(CheckSkip);
        nextLocation[2].SetInputDelegate(ChangeCursor);
        nextLocation[2].SetValueChangedDelegate(LoadLevel);
		
		// GameObject.Find returns null for a path that does not exist, so the scene hierarchy must
		// match these names exactly or the following member accesses throw.
		ParentItem = GameObject.Find("MiniGame Soup/Background Manager/Panel Background/Item");
		
		goWaterStove = GameObject.Find(ParentItem.name + "/water").GetComponent<PackedSprite>();
		goWaterStove.transform.position = new Vector3(1000.0f,1000.0f,1000.0f);
		
		goStove = GameObject.Find(ParentItem.name + "/stove").GetComponent<UIButtonMelvato>();
		goStove.SetInputDelegate(KlikStove);
		goStove.transform.position = new Vector3(1000.0f,1000.0f,1000.0f);
		
		GoAlas = GameObject.Find("MiniGame Soup/alas");
		
		baseButton = GameObject.Find(ParentItem.name + "/NeedPotWithWater").GetComponent<UIButton>();
		baseButton.GetComponent<BoxCollider>().enabled = true;
		// The collider is enlarged to 600 by 400 so a drop anywhere over the pot area reaches the
		// target.
		baseButton.GetComponent<BoxCollider>().size = new Vector3(600.0f,400.0f,0.0f);
		
		SetBaseTrue();
		
		// Slot table in local x,y: for example slot 0 is (-280,-54) and slot 5 is (95,-9); the
		// shuffle in initCarrot and initTomat picks among indexes 0–11.
		posItemSoup[0].x = -280.0f; posItemSoup[0].y = -54.0f;
		posItemSoup[1].x = -155.0f; posItemSoup[1].y = -88.0f;
		posItemSoup[2].x = -24.0f; posItemSoup[2].y = -64.0f;
		posItemSoup[3].x = -158.0f; posItemSoup[3].y = 4.0f;
		posItemSoup[4].x = -18.0f; posItemSoup[4].y = 33.0f;
		posItemSoup[5].x = 95.0f; posItemSoup[5].y = -9.0f;
		posItemSoup[6].x = 91.0f; posItemSoup[6].y = 93.0f;
		posItemSoup[7].x = -29.0f; posItemSoup[7].y = 133.0f;
		posItemSoup[8].x = -210.0f; posItemSoup[8].y = 90.0f;
		posItemSoup[9].x = -327.0f; posItemSoup[9].y = 33.0f;
		posItemSoup[10].x = -28.0f; posItemSoup[10].y = 132.0f;
		posItemSoup[11].x = -138.0f; posItemSoup[11].y = 182.0f;
		
		// Each carrot_N is parked out of view and set to animation code "1" until a carrot round
		// places it.
		for(var i=0; i<maxGoCarrot; i++)
		{
			bt_Carrot[i] = GameObject.Find(ParentItem.name + "/carrot_" + i).GetComponent<UIButtonMelvato>();
			bt_Carrot[i].transform.position = new Vector3(1000.0f,1000.0f,1000.0f);
			bt_Carrot[i].playAnimCode("1");
		}
		
		for(var i=0; i<maxGoTomato; i++)
		{
			bt_Tomato[i] = GameObject.Find(ParentItem.name + "/tomato_" + i).GetComponent<UIButtonMelvato>();
			bt_Tomato[i].transform.position = new Vector3(1000.0f,1000.0f,1000.0f);
			bt_Tomato[i].playAnimCode("1");
		}
		
		// Parked at z 944, the same depth KlikStove uses when it moves the body to a tap.
		bodyForce = GameObject.Find(ParentItem.name + "/force_it").GetComponent<Rigidbody>();
		bodyForce.transform.position = new Vector3(1000.0f,1000.0f,944.0f);
		
		// Default when no saved stage matches below: waiting for the pot, with the state machine
		// at rest.
		statusGame = "start";
		urutSoup = 0;
		
		// Resume table from the saved pot state: Used1 waits for the sliced carrot; Used2 and
		// Used3 jump to step 42 to finish the carrot or tomato stage; Used4 goes to step 70 for
		// the bowl; Used5 goes to step 100, which leaves the scene.
		if(_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used1)
		{
			parNyala.emit = true;
			parMendidih[0].emit = true;
			parMendidih[1].emit = true;
			
			statusGame = "klikCarrot";
			goStove.transform.position = new Vector3(0.0f,0.0f,964.0f);
			baseButton.name = "NeedSlicedCarrot";
			SetBaseTrue();
            nextLocation[2].Hide(false);
            GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
            interfaceController.SwitchGameMode();
		}
		else if(_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used2)
		{
			statusGame = "carrot";
			goStove.transform.position = new Vector3(0.0f,0.0f,964.0f);
			baseButton.name = "NeedSlicedTomato";
			
			parNyala.emit = true;
			parMendidih[0].emit = true;
			parMendidih[1].emit = true;
			
			goWaterStove.PlayAnim(statusGame);
			goWaterStove.transform.position = new Vector3(-108.0f,75.0f,964.0f);
			
			SetBaseTrue();
            nextLocation[2].Hide(false);
            GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
            interfaceController.SwitchGameMode();
			
			getTime = Time.realtimeSinceStartup;
			urutSoup = 42;
		}
		else if(_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used3)
		{
			statusGame = "tomato";
			goStove.transform.position = new Vector3(0.0f,0.0f,964.0f);
			baseButton.name = "NeedSeasoning";
			
			parNyala.emit = true;
			parMendidih[0].emit = true;
			parMendidih[1].emit = true;
			
			goWaterStove.PlayAnim(statusGame);
			goWaterStove.transform.position = new Vector3(-108.0f,75.0f,964.0f);
			
			SetBaseTrue();
            nextLocation[2].Hide(false);
            GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
            interfaceController.SwitchGameMode();
			
			
			getTime = Time.realtimeSinceStartup;
			urutSoup = 42;
		}
		else if(_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used4)
		{
			statusGame = "klikBowl";
			goStove.transform.position = new Vector3(0.0f,0.0f,964.0f);
			baseButton.name = "NeedBowl";
			
			parNyala.emit = true;
			parMendidih[0].emit = true;
			parMendidih[1].emit = true;
			
			goWaterStove.PlayAnim("tomato");
			goWaterStove.transform.position = new Vector3(-108.0f,75.0f,964.0f);
			
			SetBaseTrue();
			
			GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
            interfaceController.SwitchGameMode();
            nextLocation[2].Hide(false);
			urutSoup = 70;
		}
		else if(_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used5)
		{
			statusGame = "seasoning";
			parNyala.emit = true;
			parMendidih[0].emit = true;
			parMendidih[1].emit = true;
			
			urutSoup = 100;
		}
		
		// The gas loop plays only once the pot has been placed, meaning any state other than
		// Obtained or NotObtained; LoadLevel stops it under the same test.
		if(_GameSaveLoad.GameData().itemState.potwithwater.itemState != ItemState.Obtained)
		{
			if(_GameSaveLoad.GameData().itemState.potwithwater.itemState != ItemState.NotObtained)
			{
				interfaceController.PlaySFXLoop("MG_Soup_Gas");
			}
		}
	}
	
	/// <summary>
	/// Tap handler for the stove, every piece and the drop target during a round: it teleports
	/// bodyForce to the hit point at z 944 and adds an acceleration of 1 along +z. Other input
	/// events are ignored.
	/// </summary>
	protected void KlikStove(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			bodyForce.transform.position = new Vector3(ptr.hitInfo.point.x,ptr.hitInfo.point.y,944.0f);
			bodyForce.AddForce(0f,0f,1f,ForceMode.Acceleration);
		}
	}
	
	/// <summary>
	/// Starts the carrot round: it shuffles the slots, places and fades in the 8 carrots with
	/// physics frozen, locks input and removes the drop handlers. FinishShowCarrot, fired when the
	/// first fade ends, unlocks input and sets step 10.
	/// </summary>
	protected void initCarrot()
	{
		
		// The sequence 0–11 is shuffled, and GetItemPos takes entry i+1. If the shuffled string
		// began with 5, carrot_0 would land on slot 5 at (95,-9,964). A failed TryParse leaves pos
		// at 0.
		string urut = Module.CreateSequensialNumber(0,11);
		urut = Module.RandomItemInString(urut);
		int pos = 0;
        UIManager.instance.LockInput();
        CustomCursor.HideCursor(true);
		GlobalDefines.Instance.ON_MINI_GAME_SOUP = "carrots";
		
		for(var i=0; i<maxGoCarrot;i++)
		{
			int.TryParse(Module.GetItemPos(urut,(i+1)),out pos);
			// Vector3 is a struct, so z is written into the array element, and the whole value is
			// copied to the transform further down.
			posItemSoup[pos].z = 964.0f;
			
			// Only the first piece gets the completion callback, so the unlock and the step change
			// run once per round.
			if(i <= 0)
			{
                FadeSprite.Do(bt_Carrot[i], EZAnimation.ANIM_MODE.By, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, FinishShowCarrot);
			}
			else
			{
                FadeSprite.Do(bt_Carrot[i], EZAnimation.ANIM_MODE.By, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, null);
			}
			
			bt_Carrot[i].transform.position = posItemSoup[pos];
			bt_Carrot[i].SetInputDelegate(KlikStove);
			// Slept, gravity off and kinematic, so the pieces hang at their slots until step 10
			// releases them.
			bt_Carrot[i].GetComponent<Rigidbody>().Sleep();
			bt_Carrot[i].GetComponent<Rigidbody>().useGravity = false;
			bt_Carrot[i].GetComponent<Rigidbody>().isKinematic = true;
		}
		
		baseButton.SetInputDelegate(KlikStove);
		
		// Tomatoes are frozen so that only carrots move during this round.
		for(var i=0; i<maxGoTomato; i++)
		{
			bt_Tomato[i].GetComponent<Soup_collid>().RigidBodyFreeze();
		}
		
		countPisah = 0;
		// Removing the drop handlers stops the target from taking drops while pieces are being
		// tapped.
		SetBaseFalse();
        GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
        interfaceController.SwitchGameMode();
        // Invoke finds the method by its string name, so the string must match a method on this
        // component.
        Invoke("CallHelpForMG", 0.2f);
        // Holds the machine at rest until FinishShowCarrot sets step 10.
        urutSoup = 0;
	}

	/// <summary>
	/// Same flow as initCarrot for the 6 tomatoes, but it sets stage "tomato" itself and freezes
	/// each piece through Soup_collid rather than Rigidbody.Sleep. It reuses FinishShowCarrot as
	/// the fade callback.
	/// </summary>
	protected void initTomat()
	{
		statusGame = "tomato";
		
		string urut = Module.CreateSequensialNumber(0,11);
		urut = Module.RandomItemInString(urut);
		int pos = 0;
        UIManager.instance.LockInput();
        CustomCursor.HideCursor(true);
		GlobalDefines.Instance.ON_MINI_GAME_SOUP = "tomatoes";
		
		for(var i=0; i<maxGoTomato;i++)
		{
			int.TryParse(Module.GetItemPos(urut,(i+1)),out pos);
			posItemSoup[pos].z = 964.0f;
			bt_Tomato[i].transform.position = posItemSoup[pos];
			
			if(i <= 0)
			{
                FadeSprite.Do(bt_Tomato[i], EZAnimation.ANIM_MODE.By, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, FinishShowCarrot);
			}
			else
			{
                FadeSprite.Do(bt_Tomato[i], EZAnimation.ANIM_MODE.By, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, null);
			}
			
			bt_Tomato[i].SetInputDelegate(KlikStove);
			bt_Tomato[i].GetComponent<Soup_collid>().RigidBodyFreeze();
			bt_Tomato[i].GetComponent<Rigidbody>().useGravity = false;
			bt_Tomato[i].GetComponent<Rigidbody>().isKinematic = true;
		}
		
		baseButton.SetInputDelegate(KlikStove);
		
		for(var i=0; i<maxGoCarrot; i++)
		{
			bt_Carrot[i].GetComponent<Soup_collid>().RigidBodyFreeze();
		}
		
		countPisah = 0;
		SetBaseFalse();
        GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
        interfaceController.SwitchGameMode();
        Invoke("CallHelpForMG", 0.2f);
        urutSoup = 0;
	}
	
	/// <summary>
	/// While an item is being dragged the drop goes to DropEvent; otherwise a plain click on the
	/// target shows the hint for its current name. For example, after the pot is placed the name is
	/// NeedSlicedCarrot, so the hint is "cook_carrot_first".
	/// </summary>
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		if(interfaceController.objToDrag != null)
		{
			DropEvent((UIButton)obj);
		}
		else if(interfaceController.objToDrag == null)
		{
			if(obj.name == baseButton.name)
			{
				switch (baseButton.name)
				{
					case "NeedPotWithWater":
						showComment.ShowComment("need_pot_with_water");
						break;
					
					case "NeedSlicedCarrot":
						showComment.ShowComment("cook_carrot_first");
						break;
					
					case "NeedSlicedTomato":
						showComment.ShowComment("cook_tomato");
						break;
						
					case "NeedSeasoning":
						showComment.ShowComment("add_some_seasoning");
						break;
					
					case "NeedBowl":
						showComment.ShowComment("need_bowl");
						break;
				}
				
				return;
			}
		}
	}
	
	/// <summary>
	/// obj is the drop target and obj.Data carries the dragged button. The as-cast yields null if
	/// Data is not a UIButton.
	/// </summary>
	public override void DropEvent(UIButton obj)
	{
		string dropName = string.Empty;
		UIButton droppedItem = null;
		
		dropName = obj.name;
		droppedItem = obj.Data as UIButton;
		
		if(dropName == obj.name)
		{
			// Each case accepts the item only in its own stage. In any earlier stage it shows the
			// hint for the earliest step still missing, so a bowl dropped while at klikTomato
			// gives "cook_tomato". Items dropped in a later stage are silently ignored.
			switch(droppedItem.name.ToLower())
			{
				case "item_potwithwater":
					if(statusGame == "start")
					{
						interfaceController.PlaySFX("MG_Soup_PutPot");
						
						HintSystem.RemoveThisHint("MiniGame Soup,NeedPotWithWater,");
						
						statusGame = "klikCarrot";
						goStove.transform.position = new Vector3(0.0f,0.0f,964.0f);
						
						FadeSprite.Do(goStove, EZAnimation.ANIM_MODE.By, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, null);
						baseButton.name = "NeedSlicedCarrot";
						// Saving Used1 here makes a reload resume at klikCarrot.
						_GameSaveLoad.GameData().itemState.potwithwater.itemState = ItemState.Used1;
						
						interfaceController.UsedItem(droppedItem,_GameSaveLoad.GameData().itemState.potwithwater.useFor);
                        UIManager.instance.LockInput();
                        CustomCursor.HideCursor(true);
						
                        // After 1 s WaitAnimPot starts the sounds and emitters and unlocks the
                        // input locked just above.
                        StartCoroutine(WaitAnimPot());
						
						RefreshBlink();
					}
					break;
				
				case "item_sliced_carrot":
					if(statusGame == "klikCarrot")
					{
						statusGame = "carrot";
						interfaceController.UsedItem(droppedItem,_GameSaveLoad.GameData().itemState.slicedcarrot.useFor);
						// The sliced carrot is added back to itemCollected while the round runs;
						// step 30 and CheckSkip remove it with CutText when the round ends.
						_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected,"item_sliced_carrot");
						// Skip is looked up again and its handler reattached before the round
						// starts.
						nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
						nextLocation[1].SetValueChangedDelegate(CheckSkip);
						
						initCarrot();
                        // Hidden during the round; step 42 shows it again.
                        nextLocation[2].Hide(true); 
					}
					else if(statusGame == "start")
					{
						showStaticComment.ShowStaticComment("placed_pot_with_water_first");
						interfaceController.PlaySFX("WrongItem");
					}
					break;
				
				case "item_sliced_tomato":
					if (statusGame == "klikTomato")
					{
						statusGame = "tomato";
						interfaceController.UsedItem(droppedItem,_GameSaveLoad.GameData().itemState.slicedtomato.useFor);
						_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected,"item_sliced_tomato");
						nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
						nextLocation[1].SetValueChangedDelegate(CheckSkip);
						initTomat();
						urutSoup = 0;
                        nextLocation[2].Hide(true);
					}
					else if(statusGame == "klikCarrot")
					{
						showStaticComment.ShowStaticComment("cook_carrot_first");
						interfaceController.PlaySFX("WrongItem");
					}
					else if(statusGame == "start")
					{
						showStaticComment.ShowStaticComment("placed_pot_with_water_first");
						interfaceController.PlaySFX("WrongItem");
					}
					break;
				
				case "item_seasoning":
					if (statusGame == "klikSeasoning")
					{
						HintSystem.RemoveThisHint("MiniGame Soup,NeedSeasoning,");
						
						statusGame = "klikBowl";
						// The pot moves to Used4 now, before the animation ends, so a reload lands
						// on the bowl stage.
						_GameSaveLoad.GameData().itemState.potwithwater.itemState = ItemState.Used4;
						_GameSaveLoad.GameData().itemState.seasoning.itemState = ItemState.Used1;
						
						interfaceController.UsedItem(droppedItem,_GameSaveLoad.GameData().itemState.seasoning.useFor);
						
						// WaitAnimSeasoning fades this out after 2 s over 1 s, and
						// AnimSeasoningFinished then sets step 70 and unlocks input.
						animSeasoning.Hide(false);
						animSeasoning.GetComponent<Animation>().Play();
                        UIManager.instance.LockInput();
                        CustomCursor.HideCursor(true);
						
						StartCoroutine(WaitAnimSeasoning());
						
						RefreshBlink();
					}
					else if(statusGame == "klikTomato")
					{
						showStaticComment.ShowStaticComment("cook_tomato");
						interfaceController.PlaySFX("WrongItem");
					}
					else if(statusGame == "klikCarrot")
					{
						showStaticComment.ShowStaticComment("cook_carrot_first");
						interfaceController.PlaySFX("WrongItem");
					}
					else if(statusGame == "start")
					{
						showStaticComment.ShowStaticComment("placed_pot_with_water_first");
						interfaceController.PlaySFX("WrongItem");
					}
					break;
				
				case "item_bowl":
					if (statusGame == "klikBowl")
					{
                        // Input stays locked until WaitForSFXSoup finishes, about 2.5 s later.
                        UIManager.instance.LockInput();
						_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_tomatosoup");
						_GameSaveLoad.GameData().itemState.tomatoSoup.itemState = ItemState.Obtained;
						_GameSaveLoad.GameData().itemState.tomatoSoup.useFor = "NeedTomatoSoup";
						
						_GameSaveLoad.Save();
						
						interfaceController.PlaySFX("MG_Soup_GetSoup");
						
						interfaceController.UsedItem(droppedItem,_GameSaveLoad.GameData().itemState.bowl.useFor);
						
						CustomCursor.HideCursor(true);
						StartCoroutine(WaitForSFXSoup());
					}
					else if(statusGame == "klikSeasoning")
					{
						showStaticComment.ShowStaticComment("add_some_seasoning");
						interfaceController.PlaySFX("WrongItem");
					}
					else if(statusGame == "klikTomato")
					{
						showStaticComment.ShowStaticComment("cook_tomato");
						interfaceController.PlaySFX("WrongItem");
					}
					else if(statusGame == "klikCarrot")
					{
						showStaticComment.ShowStaticComment("cook_carrot_first");
						interfaceController.PlaySFX("WrongItem");
					}
					else if(statusGame == "start")
					{
						showStaticComment.ShowStaticComment("placed_pot_with_water_first");
						interfaceController.PlaySFX("WrongItem");
					}
					break;
				
				default:
					break;
			}
			
			// Saves after every drop handled here, including rejected ones.
			_GameSaveLoad.Save();
		}
		else
		{
			// These checks compare exact-case names, unlike the lowercased switch above.
			if(obj.name == "NeedPotWithWater" && droppedItem.name == "item_emptypot")
			{
				showStaticComment.ShowStaticComment("pot_no_water");
				interfaceController.PlaySFX("WrongItem");
			}
			else if(obj.name == "NeedSlicedCarrot" && droppedItem.name == "item_sliced_tomato")
			{
				showStaticComment.ShowStaticComment("pot_without_carrot_first");
				interfaceController.PlaySFX("WrongItem");
			}
			else if((obj.name == "NeedSlicedCarrot" || obj.name == "NeedSlicedTomato") && droppedItem.name == "item_carrots")
			{
				showStaticComment.ShowStaticComment("carrot_should_be_cut");
				interfaceController.PlaySFX("WrongItem");
			}
			else if((obj.name == "NeedSlicedCarrot" || obj.name == "NeedSlicedTomato") && droppedItem.name == "item_tomatoes")
			{
				showStaticComment.ShowStaticComment("tomato_should_be_cut");
				interfaceController.PlaySFX("WrongItem");
			}
			else
			{
				base.DropEvent(obj);
			}
		}
	}
	
	/// <summary>
	/// Step machine. 10 releases the pieces; 20 waits for the count; 30 confirms it over seven 0.5
	/// s ticks and saves; 40 waits 5 s and swaps the pieces for the water animation; 42 sets the
	/// next stage. 50 refreshes hints after 5 s. 70 prepares the bowl. 100 and 150 leave the scene.
	/// Each handled step moves urutSoup on so that it runs once.
	/// </summary>
	private void LateUpdate()
	{
		switch(urutSoup)
		{
			// Gravity is turned on and the pieces made non-kinematic and woken, so they fall from
			// their slots; UpdateCountPisah is called on each as it is released.
			case 10:
				if(statusGame == "carrot")
				{
					for(var i=0; i < maxGoCarrot; i++)
					{
						bt_Carrot[i].GetComponent<Rigidbody>().useGravity = true;
						bt_Carrot[i].GetComponent<Rigidbody>().isKinematic = false;
						bt_Carrot[i].GetComponent<Soup_collid>().RigidBodyWake();
						bt_Carrot[i].GetComponent<Soup_collid>().UpdateCountPisah();
					}
					
					urutSoup = 20;
				}
				else if(statusGame == "tomato")
				{
					for(var i=0; i < maxGoTomato; i++)
					{
						bt_Tomato[i].GetComponent<Rigidbody>().useGravity = true;
						bt_Tomato[i].GetComponent<Rigidbody>().isKinematic = false;
						bt_Tomato[i].GetComponent<Soup_collid>().RigidBodyWake();
						bt_Tomato[i].GetComponent<Soup_collid>().UpdateCountPisah();
					}
					
					urutSoup = 20;
				}
				break;
			
			case 20:
				// Waits until countPisah reaches the piece total (8 carrots or 6 tomatoes), then
				// starts the tick timer from zero.
				if(statusGame == "carrot" && countPisah >= maxGoCarrot)
				{
					getTime = Time.realtimeSinceStartup;
					countTen = 0;
					urutSoup = 30;
				}
				else if(statusGame == "tomato" && countPisah >= maxGoTomato)
				{
					getTime = Time.realtimeSinceStartup;
					countTen = 0;
					urutSoup = 30;
				}
				break;
			
			case 30:
				// Ticks every 0.5 s of real time, and only while timeScale is at least 1. On ticks
				// 1–6 a count below the total sends the machine back to step 20, which restarts
				// from zero when the count recovers. Tick 7, about 3.5 s after entry, ends the
				// round without checking again.
				if(Time.realtimeSinceStartup - getTime >= 0.5f && Time.timeScale >= 1.0f)
				{
					countTen++;
					var mkCek = 7;
					getTime = Time.realtimeSinceStartup;
					
					if (countTen < mkCek)
					{
						if (statusGame == "carrot" && countPisah < maxGoCarrot)
						{
							urutSoup = 20;
						}
						else if (statusGame == "tomato" && countPisah < maxGoTomato)
						{
							urutSoup = 20;
						}
					}
					else if (countTen >= mkCek)
					{
						if (statusGame == "carrot")
						{
							
							// Saves the finished carrot stage: pot Used2, carrot Used1, and the
							// sliced carrot removed from itemCollected.
							_GameSaveLoad.GameData().itemState.potwithwater.itemState = ItemState.Used2;
							_GameSaveLoad.GameData().itemState.slicedcarrot.itemState = ItemState.Used1;
							
							HintSystem.RemoveThisHint("MiniGame Soup,NeedSlicedCarrot,");
							
							_GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected,"item_sliced_carrot");
							_GameSaveLoad.Save();
							
							RefreshBlink();
							
							getTime = Time.realtimeSinceStartup;
							
							for(var i=0; i < maxGoCarrot; i++)
							{
								// Pieces stop taking taps and are frozen before Tenggelam is
								// called; input stays locked until PindahKeUrut42.
								bt_Carrot[i].SetInputDelegate(null);
								bt_Carrot[i].playAnimCode("1");
								bt_Carrot[i].GetComponent<Soup_collid>().RigidBodyFreeze();
								bt_Carrot[i].GetComponent<Soup_collid>().Tenggelam();
							}

							baseButton.RemoveInputDelegate(KlikStove);
							
							UIManager.instance.LockInput();
							
							urutSoup = 40;
						}
						else if (statusGame == "tomato")
						{
							HintSystem.RemoveThisHint("MiniGame Soup,NeedSlicedTomato,");
							
							_GameSaveLoad.GameData().itemState.potwithwater.itemState = ItemState.Used3;
							_GameSaveLoad.GameData().itemState.slicedtomato.itemState = ItemState.Used1;
							_GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected,"item_sliced_tomato");
							_GameSaveLoad.Save();
							RefreshBlink();
							
							getTime = Time.realtimeSinceStartup;
							
							for(var i=0; i < maxGoTomato; i++)
							{
								bt_Tomato[i].SetInputDelegate(null);
								bt_Tomato[i].playAnimCode("1");
								bt_Tomato[i].GetComponent<Soup_collid>().RigidBodyFreeze();
								bt_Tomato[i].GetComponent<Soup_collid>().Tenggelam();
							}

							baseButton.RemoveInputDelegate(KlikStove);

							UIManager.instance.LockInput();
							
							urutSoup = 40;
						}
					}
				}
				break;
			
			case 40:
				// Five seconds after the round ends, the carrots fade out over 0.5 s while the
				// water sprite is moved into view and fades in over 0.7 s. Its callback
				// PindahKeUrut42 moves the machine from the resting step 41 to 42.
				if(Time.realtimeSinceStartup - getTime >= 5.0f && statusGame == "carrot")
				{
					goWaterStove.PlayAnim(statusGame);
					goWaterStove.transform.position = new Vector3(-108.0f,75.0f,964.0f);
					
					for(var i=0; i < maxGoCarrot; i++)
					{
						FadeSprite.Do(bt_Carrot[i], EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, null);
					}
					
					FadeSprite.Do(goWaterStove, EZAnimation.ANIM_MODE.By, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.7f, 0.0f, null, PindahKeUrut42);
					baseButton.name = "NeedSlicedTomato";
					
					urutSoup = 41;
				}
				else if(Time.realtimeSinceStartup - getTime >= 5.0f && statusGame == "tomato")
				{
					goWaterStove.PlayAnim(statusGame);
					
					for(var i=0; i < maxGoTomato; i++)
					{
						FadeSprite.Do(bt_Tomato[i], EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, null);
					}
					
					FadeSprite.Do(goWaterStove, EZAnimation.ANIM_MODE.By, new Color(1.0f, 1.0f, 1.0f, 0.5f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.7f, 0.0f, null, PindahKeUrut42);
					baseButton.name = "NeedSeasoning";
					
					urutSoup = 41;
				}
				break;
			
			// Ends a stage: it unlocks input, parks the pieces, reattaches the target's drop
			// handlers under its new name, switches game mode and shows nextLocation[2].
			case 42:
				if(statusGame == "carrot")
				{
					UIManager.instance.UnlockInput();
					
					for(var i=0; i < maxGoCarrot; i++)
					{
						bt_Carrot[i].transform.position = new Vector3(1000.0f, 1000.0f, 1000.0f);
						bt_Carrot[i].SetInputDelegate(null);
					}
					
					baseButton.RemoveInputDelegate(KlikStove);
					baseButton.name = "NeedSlicedTomato";
					SetBaseTrue();
                    GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
                    interfaceController.SwitchGameMode();
					
					RefreshBlink();
					
					nextLocation[2].Hide(false);
					statusGame = "klikTomato";
					// Rests at 0 until the sliced tomato is dropped.
					urutSoup = 0;
				}
				else if(statusGame == "tomato")
				{
					UIManager.instance.UnlockInput();
					
					for(var i=0; i < maxGoTomato; i++)
					{
						bt_Tomato[i].transform.position = new Vector3(1000.0f, 1000.0f, 1000.0f);
					}
					
					getTime = Time.realtimeSinceStartup;
					
					baseButton.name = "NeedSeasoning";
					
					statusGame = "klikSeasoning";
					
					nextLocation[2].Hide(false);
					
					SetBaseTrue();
                    GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
                    interfaceController.SwitchGameMode();
					
					RefreshBlink();
					
					// Step 50 counts 5 s from the getTime set just above.
					urutSoup = 50;
				}
				break;
			
			case 50:
				// After 5 s it refreshes the hint blink once and rests at 60.
				if(Time.realtimeSinceStartup - getTime >= 5.0f )
				{
					RefreshBlink();
					urutSoup = 60;
				}
				break;
			
			// Reached from AnimSeasoningFinished or a Used4 resume; the target now asks for the
			// bowl.
			case 70:
				baseButton.name = "NeedBowl";
				urutSoup = 60;
				break;
			
			case 100:
                // Leaves through the Back location; step 110 has no case, so this call is not
                // repeated.
                LoadLevel(nextLocation[0], true);
				urutSoup = 110;
				break;
			
			case 150:
                // Set by WaitForSFXSoup. The step changes to 110 at once, so only one
                // WaitForASecond coroutine starts.
                UIManager.instance.LockInput();
				StartCoroutine(WaitForASecond());
				urutSoup = 110;
				break;
		}
	}
	
	private IEnumerator WaitForASecond()
	{
		yield return new WaitForSeconds(1);

        // Unlocks the input locked in step 150 before leaving through the Back location.
        UIManager.instance.UnlockInput();

		LoadLevel(nextLocation[0], true);
	}
	
	/// <summary>
	/// Stops the gas loop under the same test SetDelegate uses to start it. If the player leaves
	/// during a round whose ingredient is not yet Used1, the sliced item is handed back and marked
	/// Obtained. Both branches load "Scene 32"; leaving by Bottom Location skips the UI dismissal
	/// when the mode is onGame3.
	/// </summary>
	public override void LoadLevel(string name)
	{
		
		if (_GameSaveLoad.GameData().itemState.potwithwater.itemState != ItemState.Obtained)
		{
			if (_GameSaveLoad.GameData().itemState.potwithwater.itemState != ItemState.NotObtained)
			{
				interfaceController.StopSFX("MG_Soup_Gas");
			}
		}
		
		if (statusGame == "carrot")
		{
			if (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState != (ItemState.Used1))
			{
				// A temporary instance from Resources is passed to GetItem and destroyed once the
				// state is saved.
				UIButton carrot = Instantiate(Resources.Load("Inventory Item/item_sliced_carrot", typeof(UIButton)), new Vector3(-300.0f,0.0f,0.0f), Quaternion.identity) as UIButton;
				carrot.name = "sliced_carrot";
				interfaceController.GetItem(carrot,"NeedSlicedCarrot", true);
				
				_GameSaveLoad.GameData().itemState.slicedcarrot.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.slicedcarrot.useFor = "NeedSlicedCarrot";
				_GameSaveLoad.Save();
				
				Destroy(carrot.gameObject);
			}
		}
		else if (statusGame == "tomato")
		{
			if (_GameSaveLoad.GameData().itemState.slicedtomato.itemState != (ItemState.Used1))
			{
				UIButton tomato = Instantiate(Resources.Load("Inventory Item/item_sliced_tomato", typeof(UIButton)), new Vector3(-300.0f,0.0f,0.0f), Quaternion.identity) as UIButton;
				tomato.name = "sliced_tomato";
				interfaceController.GetItem(tomato,"NeedSlicedTomato", true);
				
				_GameSaveLoad.GameData().itemState.slicedtomato.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.slicedtomato.useFor = "NeedSlicedTomato";
				_GameSaveLoad.Save();
				
				Destroy(tomato.gameObject);
			}
		}
		
		if (name == "Bottom Location")
		{
			if (GlobalDefines.Instance.GAME_MODE != GameMode.onGame3)
			{
                GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
                interfaceController.StopAllCoroutines();
				interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
				interfaceController.interfaceManager.Dismiss();
			}
			loadName = "Scene 32";
			Application.LoadLevel(loadName);
		}
		else
		{
            GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
            interfaceController.StopAllCoroutines();
			interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
			interfaceController.interfaceManager.Dismiss();
			
			loadName = "Scene 32";
			Application.LoadLevel(loadName);
		}
	}
	
	/// <summary>
	/// Only "Bottom Location" is handled; it sets the down cursor and shows its text box.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name)
	{
		if (name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("farmhouse_dining_room");
		}
	}
	
	/// <summary>
	/// Ends the current round at once with the same saves and piece handling as tick 7 of step 30,
	/// then jumps to step 40 and resets the skip bar and its particles. It does not look at
	/// countPisah, and in any stage other than carrot or tomato it does nothing.
	/// </summary>
	private void CheckSkip(IUIObject obj)
	{
		if (statusGame == "carrot")
		{
            // Input is locked here and unlocked by PindahKeUrut42 after the water fade in step 40.
            UIManager.instance.LockInput();
			statusGame = "carrot";
			_GameSaveLoad.GameData().itemState.potwithwater.itemState = ItemState.Used2;
			_GameSaveLoad.GameData().itemState.slicedcarrot.itemState = ItemState.Used1;
			HintSystem.RemoveThisHint("MiniGame Soup,NeedSlicedCarrot,");
			
			_GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected,"item_sliced_carrot");
			_GameSaveLoad.Save();
			
			RefreshBlink();
			
			getTime = Time.realtimeSinceStartup;
			
			for(var i=0; i < maxGoCarrot; i++)
			{
				bt_Carrot[i].SetInputDelegate(null);
				bt_Carrot[i].playAnimCode("1");
				bt_Carrot[i].GetComponent<Soup_collid>().RigidBodyFreeze();
				bt_Carrot[i].GetComponent<Soup_collid>().Tenggelam();
			}
			
			baseButton.RemoveInputDelegate(KlikStove);
			
			urutSoup = 40;
			
			interfaceController.PlaySFX("Hint_Full");
			
			interfaceController.skipBar.Value = 0.0f;
			
			for(var i=0; i < interfaceController.parSkip.Length; i++)
			{
				interfaceController.parSkip[i].emit = false;
			}
		}
		else if (statusGame == "tomato")
		{
            UIManager.instance.LockInput();
			statusGame = "tomato";
			
			HintSystem.RemoveThisHint("MiniGame Soup,NeedSlicedTomato,");
			
			_GameSaveLoad.GameData().itemState.potwithwater.itemState = ItemState.Used3;
			_GameSaveLoad.GameData().itemState.slicedtomato.itemState = ItemState.Used1;
			
			_GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected,"item_sliced_tomato");
			_GameSaveLoad.Save();
			RefreshBlink();
			
			getTime = Time.realtimeSinceStartup;
			
			for(var i=0; i < maxGoTomato; i++)
			{
				bt_Tomato[i].SetInputDelegate(null);
				bt_Tomato[i].playAnimCode("1");
				bt_Tomato[i].GetComponent<Soup_collid>().RigidBodyFreeze();
				bt_Tomato[i].GetComponent<Soup_collid>().Tenggelam();
			}
			
			baseButton.RemoveInputDelegate(KlikStove);

			urutSoup = 40;
			
			interfaceController.PlaySFX("Hint_Full");
			
			interfaceController.skipBar.Value = 0.0f;
			
			for(var i=0; i < interfaceController.parSkip.Length; i++)
			{
				interfaceController.parSkip[i].emit = false;
			}
		}
	}
	
	/// <summary>
	/// Attaches the drop handlers and hides GoAlas; SetBaseFalse undoes both.
	/// </summary>
	protected void SetBaseTrue()
	{
        baseButton.SetInputDelegate(CheckOverDropItem);
        baseButton.SetValueChangedDelegate(CheckDropItem);
		GoAlas.SetActive(false);
	}
	
	protected void SetBaseFalse()
	{
		baseButton.RemoveInputDelegate(CheckOverDropItem);
		baseButton.RemoveValueChangedDelegate(CheckDropItem);
		GoAlas.SetActive(true);
	}
	
	/// <summary>
	/// The fade callback for both carrots and tomatoes: it gives control back to the player and
	/// sets step 10 to release the pieces.
	/// </summary>
	protected void FinishShowCarrot(EZAnimation anim)
	{
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		urutSoup = 10;
	}
	
	/// <summary>
	/// Callback of the water fade in step 40; it unlocks input and moves the machine from the
	/// resting step 41 to 42.
	/// </summary>
	protected void PindahKeUrut42(EZAnimation anim)
	{
		UIManager.instance.UnlockInput();
		urutSoup = 42;
	}
	
	/// <summary>
	/// Ends the seasoning animation: it sets step 70 so the target asks for the bowl, and returns
	/// the cursor and input.
	/// </summary>
	private void AnimSeasoningFinished(EZAnimation anim)
	{
		urutSoup = 70;
		anim.nullifySprite();
        CustomCursor.HideCursor(false);
        UIManager.instance.UnlockInput();
	}
	
	private IEnumerator WaitAnimSeasoning()
	{
		yield return new WaitForSeconds(2);
		
		FadeSprite.Do(animSeasoning, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 0.0f, null, AnimSeasoningFinished);
		
		// Only delays the coroutine's end; the fade callback does the follow-up work.
		yield return new WaitForSeconds(1);
	}
	
	/// <summary>
	/// Runs after the bowl is accepted. Right away it records "Scene 32" as the previous and last
	/// scene, saves and plays the finish effects. After 2.5 s it saves the final state (pot Used5,
	/// bowl Used1), hands over the soup, sets step 150 to leave, and releases the input locked by
	/// DropEvent.
	/// </summary>
	private IEnumerator WaitForSFXSoup()
	{
        HintSystem.RemoveThisHint("MiniGame Soup,NeedBowl,");
		
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 32";
        _GameSaveLoad.GameData().lastScene = GlobalDefines.Instance.PREVIOUS_SCENE;
		_GameSaveLoad.Save();
		
		interfaceController.PlaySFX("Hint_Full");
		
		for (int ii = 0; ii < particleMGFinished.Length; ii ++)
		{
			particleMGFinished[ii].emit = true;
		}
		yield return new WaitForSeconds(2.5f);
		
		// "seasoning" is the stage SetDelegate also uses for Used5, which sends a reload straight
		// to step 100.
		statusGame = "seasoning";
		
		_GameSaveLoad.GameData().itemState.potwithwater.itemState = ItemState.Used5;
		_GameSaveLoad.GameData().itemState.bowl.itemState = ItemState.Used1;
		
		UIButton item = (Instantiate(Resources.Load("Inventory Item/item_tomatosoup", typeof(UIButton)), new Vector3(-300.0f, 0.0f, 0.0f), Quaternion.identity) as UIButton);
        item.name = "tomatosoup";
		_GameSaveLoad.GameData().itemState.tomatoSoup.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.tomatoSoup.useFor = "NeedTomatoSoup";
        interfaceController.GetItem(item, _GameSaveLoad.GameData().itemState.tomatoSoup.useFor);
		
		_GameSaveLoad.Save();
		Destroy(item.gameObject);
		
		urutSoup = 150;

        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
		
		RefreshBlink();
	}
	
	/// <summary>
	/// Runs 1 s after the pot is accepted: it plays the open and gas sounds, starts all three
	/// emitters and unlocks input.
	/// </summary>
	private IEnumerator WaitAnimPot()
	{
		yield return new WaitForSeconds(1);

        interfaceController.PlaySFX("MG_Soup_Open");
		interfaceController.PlaySFXLoop("MG_Soup_Gas");
		
		parNyala.emit = true;
		parMendidih[0].emit = true;
		parMendidih[1].emit = true;
		
        CustomCursor.HideCursor(false);
        UIManager.instance.UnlockInput();
	}

    /// <summary>
    /// The base handler runs first; the Recipe button then also shows the "STOVE_RECIPE" comment.
    /// </summary>
    public override void ClickEvent(IUIObject obj)
    {
        base.ClickEvent(obj);
        if (obj.name == "Recipe")
        {
            showStaticComment.ShowStaticComment("STOVE_RECIPE");
        }
    }
}
