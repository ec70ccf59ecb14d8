/*
 * Runs a cliff scene where a bridge is rebuilt by dropping three boards and then a box on the rock
 * bridge hotspot. A hammer used in the riverside popup frees the second board. PreviousScene shows
 * the placed pieces from saved item states, and DropEvent advances those states and saves. On the
 * first visit SetDelegate starts a dizzy intro: LateUpdate moves the double-vision offset while
 * WaitForStaticComment polls two comments. Once the box is placed the up location appears, and
 * clicking it starts the Update sequence that pans and zooms the camera, then loads the next
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene50 : SceneBase {

	protected UIButton RockBrigde;
	
	protected PackedSprite psBoard3, psBoard4, psBoard5, psBox;
	
	/// <summary>
	/// Walks "start", "board3", "board4", "board5", "box"; each step is taken only if every earlier
	/// piece is placed, so "box" means everything is in place.
	/// </summary>
	protected string next;
	
	protected int staticCommentCount = 0;
	
	protected CC_DoubleVision dizzyEffect;
	/// <summary>
	/// LateUpdate step for the dizzy effect: 0 idle, 50 start, 60 pick a target, 70 drift toward
	/// it, 80 ease back to zero.
	/// </summary>
	protected int urutDizzy = 0;
	protected int randArah;
	protected Vector2 randDisplace;
	
	protected UIButton LokasiAtas;
	
	/// <summary>
	/// Update step for leaving by the up location: 50 locks, 60 pans, 70 zooms, 80 waits then
	/// loads, 90 done.
	/// </summary>
	protected int urutShow = 0;
	
	/// <summary>
	/// Real-time stamp shared by the Update and LateUpdate sequences; each sets it on entering its
	/// timed step.
	/// </summary>
	protected float getTimer = 0;
	
	public override void SetGameMode()
	{
		base.SetGameMode();
	}

	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 50";
		
		// Puts the main camera back at z -10 with no rotation, so the scene starts from a fixed
		// view whatever earlier camera moves did.
		userInterface.mainCam.transform.position = new Vector3(0f, 0f, -10f);
		userInterface.mainCam.transform.rotation = Quaternion.identity;
		
		RockBrigde = GameObject.Find("Scene 50/Background Manager/Panel Background/rockBridge").GetComponent<UIButton>();
		
		psBoard3 = GameObject.Find("Scene 50/Background Manager/Panel Background/board1").GetComponent<PackedSprite>();
		psBoard3.Hide(true);
		
		psBoard4 = GameObject.Find("Scene 50/Background Manager/Panel Background/board2").GetComponent<PackedSprite>();
		psBoard4.Hide(true);
		// The child exSprite is faded separately, when one exists, so it stays invisible along
		// with the hidden PackedSprite.
		if(psBoard4.GetComponentInChildren<exSprite>()){
			psBoard4.GetComponentInChildren<exSprite>().color = new Color(1,1,1,0);
		}
		
		psBoard5 = GameObject.Find("Scene 50/Background Manager/Panel Background/board3").GetComponent<PackedSprite>();
		psBoard5.Hide(true);
		
		psBox = GameObject.Find("Scene 50/Background Manager/Panel Background/box").GetComponent<PackedSprite>();
		psBox.Hide(true);
		
		next = "start";
		
		LokasiAtas = GameObject.Find("Scene 50/Up Location").GetComponent<UIButton>();
		
		interfaceController.UpdateJournal(38);
		
		// For example, with board3 and board5 placed but not board4, next stays "board3", board5
		// still shows, and the up location stays hidden.
		if(_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Used1)
		{
			next = "board3";
			psBoard3.Hide(false);
		}
		
		if(_GameSaveLoad.GameData().itemState.board4.itemState == ItemState.Used1)
		{
			if(next == "board3"){
				next = "board4";
			}
			psBoard4.Hide(false);
			if(psBoard4.GetComponentInChildren<exSprite>()){
				psBoard4.GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
			}
		}else if(_GameSaveLoad.GameData().itemState.board4.itemState == ItemState.Idle){
			for(int i = 0; i < popUp.Length; i++){
				if(popUp[i].name == "PopUp RiverSide"){
					popUp[i].Hide(false);
					if(popUp[i].GetComponentInChildren<exSprite>()){
						popUp[i].GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
					}
					break;
				}
			}
		}
		
		
		if(_GameSaveLoad.GameData().itemState.board5.itemState == ItemState.Used1)
		{
			if(next == "board4"){
				next = "board5";
			}
			psBoard5.Hide(false);
		}
		
		if(_GameSaveLoad.GameData().itemState.box.itemState == ItemState.Used1)
		{
			if(next == "board5"){
				next = "box";
			}
			psBox.Hide(false);
		}
		
		// The up location is hidden unless the whole chain reached "box".
		if(next != "box"){
			LokasiAtas.Hide(true);
		}
		
		dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
		
		urutShow = 0;
		
		
	}
	
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Left Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("cliff_left_side");
		}
		if(name == LokasiAtas.name)
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("old_house_outside");
		}
		if(name == "PopUp RiverSide")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		// With an item being dragged, the release is treated as a drop; otherwise it is a plain
		// click that only gives feedback.
		if(interfaceController.objToDrag != null)
		{
			DropEvent((UIButton)obj);
		}
		else if(interfaceController.objToDrag == null)
		{
			if(obj.name == RockBrigde.name)
			{
				// Any board missing gives "not_enough_board"; with all three placed, "need_box"
				// shows only while the box is Obtained, and other box states show nothing.
				if(_GameSaveLoad.GameData().itemState.board3.itemState != ItemState.Used1 || _GameSaveLoad.GameData().itemState.board4.itemState != ItemState.Used1 || _GameSaveLoad.GameData().itemState.board5.itemState != ItemState.Used1)
				{
					showComment.ShowComment("not_enough_board");
				}
				else if(_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Used1 && 
					 _GameSaveLoad.GameData().itemState.board4.itemState == ItemState.Used1 && 
					 _GameSaveLoad.GameData().itemState.board5.itemState == ItemState.Used1 && 
					 _GameSaveLoad.GameData().itemState.box.itemState == ItemState.Obtained)
				{
					showComment.ShowComment("need_box");
				}
			}
			else if(obj.name == "board4")
			{
				showComment.ShowComment("use_hammer");
			}else if(obj.name == LokasiAtas.name)
			{
				// The guard starts the exit sequence once, so repeat clicks cannot restart it
				// midway.
				if(urutShow < 50)
					urutShow = 50;
			}
		}
	}

	public override void DropEvent(UIButton obj)
	{
		string objName = string.Empty;
		UIButton objSpriteName = null;
		objName = obj.name; //hotspot name
		objSpriteName = obj.Data as UIButton; // item name

		if(objName == obj.name)
		{
			// Item names are compared lowercased. A board only counts when its state is Obtained;
			// otherwise the drop changes nothing, but the save below still runs.
			if(objSpriteName.name.ToLower() == "item_board3")
			{
				if(_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Obtained)
				{
					interfaceController.PlaySFX("S50_PlaceBoard");
					HintSystem.RemoveThisHint("Scene 50,hint1,");
					
					_GameSaveLoad.GameData().itemState.board3.itemState = ItemState.Used1;
					interfaceController.UsedItem(objSpriteName,_GameSaveLoad.GameData().itemState.board3.useFor);
					psBoard3.Hide(false);
					RefreshBlink();
				}
			}
			else if(objSpriteName.name.ToLower() == "item_board4")
			{
				if(_GameSaveLoad.GameData().itemState.board4.itemState == ItemState.Obtained)
				{
					interfaceController.PlaySFX("S50_PlaceBoard");
					HintSystem.RemoveThisHint("Scene 50,hint2,");

					_GameSaveLoad.GameData().itemState.board4.itemState = ItemState.Used1;
					interfaceController.UsedItem(objSpriteName,_GameSaveLoad.GameData().itemState.board4.useFor);
					psBoard4.Hide(false);
					if(psBoard4.GetComponentInChildren<exSprite>()){
						psBoard4.GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
					}
					RefreshBlink();
				}
			}
			else if(objSpriteName.name.ToLower() == "item_board5")
			{
				if(_GameSaveLoad.GameData().itemState.board5.itemState == ItemState.Obtained)
				{
					interfaceController.PlaySFX("S50_PlaceBox");
					HintSystem.RemoveThisHint("Scene 50,hint3,");

					_GameSaveLoad.GameData().itemState.board5.itemState = ItemState.Used1;
					interfaceController.UsedItem(objSpriteName,_GameSaveLoad.GameData().itemState.board5.useFor);
					psBoard5.Hide(false);
					RefreshBlink();
				}
			}
			else if(objSpriteName.name.ToLower() == "item_box")
			{
				// The box needs all three boards placed first; its own state is not checked here.
				if(_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Used1 && 
				    _GameSaveLoad.GameData().itemState.board4.itemState == ItemState.Used1 && 
				    _GameSaveLoad.GameData().itemState.board5.itemState == ItemState.Used1)
				{
					interfaceController.PlaySFX("S50_PlaceBoard");
					HintSystem.RemoveThisHint("Scene 50,hint4,");

					_GameSaveLoad.GameData().itemState.box.itemState = ItemState.Used1;
					interfaceController.UsedItem(objSpriteName,_GameSaveLoad.GameData().itemState.box.useFor);
					psBox.Hide(false);
					RefreshBlink();
					
					// Placing the box opens the up location and switches the rock bridge off: its
					// delegates are removed and its collider disabled, so it takes no more drops
					// or clicks.
					LokasiAtas.Hide(false);
					RockBrigde.RemoveInputDelegate(CheckOverDropItem);
					RockBrigde.RemoveValueChangedDelegate(CheckDropItem);
					RockBrigde.GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					// Rejection returns early, so nothing is saved.
					showStaticComment.ShowStaticComment("not_enough_board");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			}
			else if(objSpriteName.name.ToLower() == "item_hammer5")
			{
				interfaceController.PlaySFX("S50_UseHammer");
				
				// Input stays locked and the cursor hidden until WaitAnimHammer finishes, about
				// 2.7 seconds later (0.6 + 0.5 + 0.3 + 1.3).
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				
				HintSystem.RemoveThisHint("Scene 50,board4,PopUp RiverSide");

				_GameSaveLoad.GameData().itemState.hammer5.itemState = ItemState.Used1;
				// Board4 moves from Idle to Obtained with useFor "rockBridge", and its name goes
				// into itemCollected, so the board4 branch above will then accept it.
				_GameSaveLoad.GameData().itemState.board4.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.board4.useFor = "rockBridge";
				interfaceController.UsedItem(objSpriteName,_GameSaveLoad.GameData().itemState.box.useFor);
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_board4");
				
				for(int i = 0; i < popUpButton.Length; i++){
					if(popUpButton[i].name == "anim_hammer"){
						popUpButton[i].Hide (false);
						UIButtonMelvato animHammer = popUpButton[i] as UIButtonMelvato;
						animHammer.playAnimCode("anim1");
						break;
					}
				}
				
				StartCoroutine (WaitAnimHammer());
				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			
			// Every path through this block except the rejected box saves here.
			_GameSaveLoad.Save();
			return;
		}
		
		base.DropEvent(obj);
	}
	
	public override void GetItem(IUIObject obj)
	{
		base.GetItem(obj);
	}
	
	public override void SetDelegate()
	{
		base.SetDelegate();
		
		// Drop handling on the rock bridge is attached only while any of the four pieces is
		// unplaced.
		if(
			_GameSaveLoad.GameData().itemState.board3.itemState != ItemState.Used1 ||
			_GameSaveLoad.GameData().itemState.board4.itemState != ItemState.Used1 || 
			_GameSaveLoad.GameData().itemState.board5.itemState != ItemState.Used1 ||
			_GameSaveLoad.GameData().itemState.box.itemState != ItemState.Used1)
		{			
			RockBrigde.SetInputDelegate(CheckOverDropItem);
			RockBrigde.SetValueChangedDelegate(CheckDropItem);
		}
		
		
		if(_GameSaveLoad.GameData().firstTimeScene50)
		{
			// The flag is cleared and saved before the intro starts, so the intro runs only on the
			// first visit.
			_GameSaveLoad.GameData().firstTimeScene50 = false;
			_GameSaveLoad.Save();
			
			//show cutscene from previous scene
			UIManager.instance.LockInput();
			CustomCursor.HideCursor(true);
			
			dizzyEffect.enabled = true;
			urutDizzy = 50;
			
			// The first poll comes half a second in, then once a second until the comments are
			// done.
			InvokeRepeating("WaitForStaticComment", .5f, 1);
		}
		
		LokasiAtas.SetInputDelegate(ChangeCursor);
		LokasiAtas.SetValueChangedDelegate(CheckDropItem);
	}

	public override void RemoveDelegate()
	{
		base.RemoveDelegate();
		
		RockBrigde.RemoveInputDelegate(CheckOverDropItem);
		RockBrigde.RemoveValueChangedDelegate(CheckDropItem);
		
		LokasiAtas.RemoveInputDelegate(ChangeCursor);
		LokasiAtas.RemoveValueChangedDelegate(CheckDropItem);
	}
	
	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}
	
	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
		
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "board4" )
			{
				// Only an Idle board4 accepts drops in the popup; once freed it is hidden and made
				// fully transparent.
				if(_GameSaveLoad.GameData().itemState.board4.itemState == ItemState.Idle)
				{
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					if(popUpButton[i].GetComponentInChildren<exSprite>()){
						popUpButton[i].GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
					}
				}
				else if(_GameSaveLoad.GameData().itemState.board4.itemState != ItemState.Idle)
				{
					popUpButton[i].Hide(true);
					if(popUpButton[i].GetComponentInChildren<exSprite>()){
						popUpButton[i].GetComponentInChildren<exSprite>().color = new Color(1,1,1,0);
					}
				}
			}else if(popUpButton[i].name == "anim_hammer"){
				popUpButton[i].Hide(true);
			}
			
		}
	}
	
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel ,transision);
		
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "board4" )
			{
				if(_GameSaveLoad.GameData().itemState.board4.itemState == ItemState.Idle)
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
				}
			}
			else if(popUpButton[i].name == "Close")
			{
				popUpButton[i].SetColor(new Color(1, 1, 1, 1));
			}
		}
	}
	
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
		
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "board4")
			{
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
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
	
	public override void LoadLevel(string name)
	{
		if(name == "Left Location")
		{
			loadName = "Scene 51";
			Application.LoadLevel(loadName);
		}
		if(name == "Up Location")
		{
			loadName = "Scene 52";
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	void WaitForStaticComment()
	{
		// Each poll waits until the previous comment reports isDone before moving on.
		if(interfaceController.showStaticComment.isDone){
			if(staticCommentCount == 0){
				staticCommentCount = 1;
				showStaticComment.ShowStaticComment("after_falldown_bridge1",false,true);
				
				// Cancelling and re-invoking restarts the timer, so the next poll comes half a
				// second after this comment.
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment", .5f, 1);
			}else if(staticCommentCount == 1){
				staticCommentCount = 2;
				// The second comment also starts the ease-back of the dizzy offset in LateUpdate.
				urutDizzy = 80;
				showStaticComment.ShowStaticComment("after_falldown_bridge2",false,true);
				
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment", .5f, 1);
			}else if(staticCommentCount == 2){
				CancelInvoke("WaitForStaticComment");
				CustomCursor.HideCursor(false);
				UIManager.instance.UnlockInput();
				// The offset is zeroed and the effect turned off here directly, rather than
				// waiting for LateUpdate's step 80 to finish.
				dizzyEffect.displace = Vector2.zero;
				dizzyEffect.enabled = false;
				urutDizzy = 0;
			}
		}
	}
	
	void Update()
	{
		switch(urutShow)
		{
		case 50:
			getTimer = Time.realtimeSinceStartup;
			CustomCursor.HideCursor(true);
			UIManager.instance.LockInput();
			// Removing the up location's delegates and hiding it keeps the sequence from being
			// triggered twice.
			LokasiAtas.RemoveInputDelegate(ChangeCursor);
			LokasiAtas.RemoveValueChangedDelegate(CheckDropItem);
			LokasiAtas.Hide(true);
			showText.HideTextBox(true);
			urutShow = 60;
			break;
		
		case 60:
			if(Time.realtimeSinceStartup - getTimer >= .5f)
			{
				// After half a second, a linear 3-second position animation of the camera starts
				// with no delay.
				AnimatePosition.Do(
					userInterface.mainCam.gameObject,
					EZAnimation.ANIM_MODE.By,// types are: By, To, FromTo and Curve
					new Vector3(0, 0, userInterface.mainCam.transform.position.z), // value
					new Vector3(60, 185, userInterface.mainCam.transform.position.z), // to value when using FromTo
					EZAnimation.linear, // you can specify a custom Interpolator to be used
					3.0f, // time to take to complete
					0, // wait this many seconds before starting the animation.  This value cannot be less than zero.
					null, // an EZAnimation.CompletionDelegate delegate to call when the animation starts.  
					null // an EZAnimation.CompletionDelegate delegate to call when the animation is complete.
					);
				
				// The stamp is reset here, so the 4-second wait in step 80 counts from the start
				// of the pan and includes the zoom time.
				getTimer = Time.realtimeSinceStartup;
				urutShow = 70;
			}
			break;
			
		case 70:
			// Zooms in at 7 degrees per second down to a floor of 23; for example, starting from
			// 40 takes about 17 / 7 ≈ 2.4 seconds.
			userInterface.mainCam.fieldOfView -= 7f * Time.deltaTime;
			if(userInterface.mainCam.fieldOfView < 23){
				userInterface.mainCam.fieldOfView = 23;
				urutShow = 80;
			}
			break;
			
		case 80:
			// If the zoom took longer than 4 seconds, this loads on the first frame of step 80.
			if(Time.realtimeSinceStartup - getTimer >= 4f)
			{
				CustomCursor.HideCursor(false);
				UIManager.instance.UnlockInput();
				LoadLevel(LokasiAtas, true);
				urutShow = 90;
			}
			break;
		}
	}
	
	IEnumerator WaitAnimHammer()
	{
		// Hammer timeline: after 0.6 s it moves to (0, 200, -1) over 0.4 s; 0.5 s later it moves
		// to (-22, 206, -1) over 0.2 s; 0.3 s later the second sound and "anim2" play.
		yield return new WaitForSeconds(0.6f);
		
		for(int i = 0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "anim_hammer"){
				AnimatePosition.Do (
					popUpButton[i].gameObject,		                                    
				    EZAnimation.ANIM_MODE.To,// types are: By, To, FromTo and Curve
				    new Vector3(0, 200 ,-1), // value
				    EZAnimation.linear, // you can specify a custom Interpolator to be used
				    0.4f,// time to take to complete
				    0, // wait this many seconds before starting the animation.  This value cannot be less than zero.
				    null, // an EZAnimation.CompletionDelegate delegate to call when the animation starts.  
				    null // an EZAnimation.CompletionDelegate delegate to call when the animation is complete.
				);
				break;
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "anim_hammer"){
				AnimatePosition.Do (
					popUpButton[i].gameObject,		                                    
				    EZAnimation.ANIM_MODE.To,// types are: By, To, FromTo and Curve
				    new Vector3(-22, 206, -1), // value
				    EZAnimation.linear, // you can specify a custom Interpolator to be used
				    0.2f,// time to take to complete
				    0, // wait this many seconds before starting the animation.  This value cannot be less than zero.
				    null, // an EZAnimation.CompletionDelegate delegate to call when the animation starts.  
				    null // an EZAnimation.CompletionDelegate delegate to call when the animation is complete.
				);
				break;
			}
		}
		
		yield return new WaitForSeconds(0.3f);
		
		interfaceController.PlaySFX("S50_UseHammer2");
		
		for(int i = 0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "anim_hammer"){
				UIButtonMelvato animHammer = popUpButton[i] as UIButtonMelvato;
				animHammer.playAnimCode("anim2");
				break;
			}
		}
		
		// After 1.3 s more, the popup closes and the board is handed to the inventory.
		yield return new WaitForSeconds(1.3f);
		
		ClosePopUp();
		
		// A temporary item_board4 instance, placed aside at x -300 and renamed "board4", is passed
		// to GetItem and then destroyed; UnloadUnusedAssets then frees assets nothing references.
		UIButton item_board4 = (UIButton)Instantiate(Resources.Load("Inventory Item/item_board4",typeof(UIButton)),new Vector3(-300, 0, 0), Quaternion.identity);
		item_board4.name = "board4";
		interfaceController.GetItem(item_board4,_GameSaveLoad.GameData().itemState.board4.useFor);
		Destroy(item_board4.gameObject);
		
		Resources.UnloadUnusedAssets();
		
		// The riverside popup entry is hidden and made transparent now that board4 has been freed.
		for(int i = 0; i < popUp.Length; i++){
			if(popUp[i].name == "PopUp RiverSide"){
				popUp[i].Hide(true);
				if(popUp[i].GetComponentInChildren<exSprite>()){
					popUp[i].GetComponentInChildren<exSprite>().color = new Color(1,1,1,0);
				}
				break;
			}
		}
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		// Input, cursor and cursor shape are restored last, ending the lock taken in DropEvent.
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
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
			// Integer Random.Range excludes the top, so randArah is 0, 1 or 2: 0 keeps the
			// previous target, 1 changes x only, and 2 changes x and y.
			randArah = Random.Range(0,3);
			if(randArah > 0){
				// Each new target points the opposite way from the current offset on that axis,
				// with a size from 0.1 to 0.8.
				if(dizzyEffect.displace.x <= 0)
				{
					randDisplace.x = Random.Range(0.1f,0.8f);
				}else{
					randDisplace.x = -Random.Range(0.1f,0.8f);
				}
				randArah--;
			}
			if(randArah > 0){
				if(dizzyEffect.displace.y <= 0)
				{
					randDisplace.y = Random.Range(0.1f,0.8f);
				}else{
					randDisplace.y = -Random.Range(0.1f,0.8f);
				}
				randArah--;
			}
			getTimer = Time.realtimeSinceStartup;
			urutDizzy = 70;
			break;
		
		case 70:
			// Each frame, the offset closes 0.8 × deltaTime of the gap to the target, about 1.3%
			// at 60 frames per second, and a new target is picked after one real second.
			dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace , randDisplace , 0.8f * Time.deltaTime);
			if(Time.realtimeSinceStartup - getTimer >= 1){
				urutDizzy = 60;
			}
			break;
		
		case 80:
			dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace , Vector2.zero , 0.8f * Time.deltaTime);
			// The effect is switched off only when the offset reaches exactly zero.
			if(dizzyEffect.displace.x == 0 && dizzyEffect.displace.y == 0)
			{
				dizzyEffect.enabled = false;
				urutDizzy = 0;
			}
			break;
		}
	}
}
