/*
 * Runs one scene's puzzle from saved item states: a board, nails and a hammer repair a ladder in
 * one pop-up, and a branch used on a scarf pop-up leads to a movie and a camera sequence that
 * opens a gate. PreviousScene, SetDelegate and SetPopUpDelegate rebuild visibility and drop
 * targets from the save on each entry. DropEvent advances item states, saves, and starts
 * coroutines that animate, then unlock input. LateUpdate runs two frame-driven state machines
 * through urutZoomCamera and urutDizzy, which the coroutines and WaitForStaticComment set.
 * udPlayMovieScene48 moves from empty to "Movie" to "Finish" across visits, and the later steps
 * depend on that value.
 */
using UnityEngine;
using System.Collections;

public class Scene48 : SceneBase {
	/// <summary>
	/// Holds 2 once board1 is Used1, set in PreviousScene or after the board drop; the nails,
	/// hammer and ladder-click checks treat count &gt;= 2 as "board placed".
	/// </summary>
	protected int count;
	
	protected PackedSprite psGate;
		
	/// <summary>
	/// True only when board1, nails3 and hammer4 are all Used1, as computed in PreviousScene.
	/// </summary>
	protected bool boleUp;
	
	/// <summary>
	/// Step of the camera state machine in LateUpdate: 1000 plays the movie, 50 and 60 zoom in, 70
	/// opens the gate, 75 holds while WaitAnimOpenGate runs, 90 waits, 100 zooms back out, and 0 is
	/// idle.
	/// </summary>
	protected int urutZoomCamera;
	/// <summary>
	/// Real-time stamp that steps 70 and 90 measure their 0.5 s wait from; WaitAnimOpenGate sets it
	/// right before it moves the machine to 90.
	/// </summary>
	protected float getTime;
	
	protected UIButton bgCemeteryWood;
	protected UIButtonMelvato bgSyal;
	
	/// <summary>
	/// Stage of the WaitForStaticComment chain, going 0, then 1, then 2.
	/// </summary>
	protected int staticCommentCount;
	
	/// <summary>
	/// Double-vision component on the main camera; urutDizzy drives its displace value, and
	/// WaitObjective and WaitForStaticComment switch it on and off.
	/// </summary>
	protected CC_DoubleVision dizzyEffect;
	/// <summary>
	/// Step of the wobble state machine: 50 is a one-frame delay, 60 and 70 loop through random
	/// targets, 80 eases back to zero, and 0 is idle.
	/// </summary>
	protected int urutDizzy;
	/// <summary>
	/// Random 0, 1 or 2, giving how many axes get a new wobble target in step 60.
	/// </summary>
	protected int randArah;
	
	/// <summary>
	/// Time at which step 60 picked a target; step 70 goes back to 60 one second later.
	/// </summary>
	protected float getTimer;
	
	/// <summary>
	/// Current wobble target that step 70 eases dizzyEffect.displace toward.
	/// </summary>
	protected Vector2 randDisplace;
	
	public override void SetGameMode (){
		base.SetGameMode();
	}
	
	/// <summary>
	/// Runs on scene entry and rebuilds background visuals, hotspots and the gate from the save. It
	/// caches scene objects by hierarchy path, so these exact paths must exist.
	/// </summary>
	public override void PreviousScene (){
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 48";

		count = 0;
		
		psGate = GameObject.Find("Scene 48/Background Manager/Panel Background/gate").GetComponent<PackedSprite>();
		
		bgCemeteryWood = GameObject.Find("Scene 48/Background Manager/Panel Background/cemeteryWood").GetComponent<UIButton>();
		bgSyal = GameObject.Find("Scene 48/Background Manager/Panel Background/AnimSyal").GetComponent<UIButtonMelvato>();

		//jika board1 belom dipake,show/hide 
		if(_GameSaveLoad.GameData().itemState.board1.itemState != ItemState.Used1){
			// Hiding the button and clearing its child sprite's alpha keep the board invisible
			// until DropEvent makes both visible and opaque again.
			bgCemeteryWood.Hide(true);
			if(bgCemeteryWood.GetComponentInChildren<exSprite>()) bgCemeteryWood.GetComponentInChildren<exSprite>().color = new Color(1,1,1,0);
		}		
		
		//jika board1,nails dan hammer sudah dipake, show bole
		if(_GameSaveLoad.GameData().itemState.board1.itemState == ItemState.Used1 &&
		   _GameSaveLoad.GameData().itemState.nails3.itemState == ItemState.Used1 &&
		   _GameSaveLoad.GameData().itemState.hammer4.itemState == ItemState.Used1){
			// Once the ladder is fully repaired, the tree pop-up hotspot is hidden so the repair
			// pop-up can't be reopened.
			boleUp = true;
			
			for(int i=0;i < popUp.Length;i++){
				if(popUp[i].name == "PopUp Tree"){
					popUp[i].Hide(true);
				}
			}
		}
		else{
			boleUp = false;
		}
		
		// The scarf hotspot is shown only in the window after hammer4 is used and before the
		// branch is used.
		if(_GameSaveLoad.GameData().itemState.hammer4.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.branch.itemState != ItemState.Used1){
			for(int i = 0;i < popUp.Length;i++){
				if(popUp[i].name == "PopUp Syal"){
					popUp[i].Hide(false);
					break;
				}
			}
		}
		
		// While the branch is unused the background scarf keeps animating; after it is used the
		// scarf is gone for good.
		if(_GameSaveLoad.GameData().itemState.branch.itemState != ItemState.Used1){
			bgSyal.playAnimCode(0);
		}
		else if(_GameSaveLoad.GameData().itemState.branch.itemState == ItemState.Used1){
			bgSyal.Hide(true);
		}
		
		if(_GameSaveLoad.GameData().itemState.board1.itemState == ItemState.Used1 &&
		   _GameSaveLoad.GameData().itemState.nails3.itemState == ItemState.Used1 &&
		   _GameSaveLoad.GameData().itemState.hammer4.itemState == ItemState.Used1 &&
		   _GameSaveLoad.GameData().itemState.branch.itemState == ItemState.Used1){
			// With every item used, an empty or "Movie" state keeps the gate closed because the
			// LateUpdate sequence plays the opening later; any other value, such as "Finish",
			// shows it already open.
			if(_GameSaveLoad.GameData().udPlayMovieScene48 == string.Empty){
				psGate.PlayAnim("close");
			}
			else if(_GameSaveLoad.GameData().udPlayMovieScene48 == "Movie"){
				psGate.PlayAnim("close");
			}
			else{
				psGate.PlayAnim("open");
			}
		}
		else{
			// Until all four items are used, the gate stays closed and the up exit is hidden;
			// LateUpdate step 100 reveals the exit again.
			psGate.PlayAnim("close");
			
			for(int i = 0;i < nextLocation.Length;i++){
				if(nextLocation[i].name == "Up Location"){
					nextLocation[i].Hide(true);
				}
			}
		}
		
		// Restores the board flag after a reload so the nails and hammer checks pass.
		if(_GameSaveLoad.GameData().itemState.board1.itemState == ItemState.Used1){
			count = 2;
		}
		
		dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
		
		// Resets the camera machine; SetDelegate may then set it to 1000 on the same entry.
		urutZoomCamera = 0;
	}
	
	public override System.Collections.IEnumerator LoadAllSound(){
		return base.LoadAllSound();
	}
	
	/// <summary>
	/// Maps the hovered hotspot name to a cursor; only the two exits also show a text box, and any
	/// other name leaves the cursor unchanged.
	/// </summary>
	public override void SetCursorOrShowTextMode (string name){
		if(name == "Bottom Location"){
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("cemetery_front");
		}
		
		if(name == "Up Location"){
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("cemetery_outside");
		}
		
		if(name == "PopUp Syal" || name == "PopUp Tree") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if(name == "Prevent PopUp Click"){
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
	}
	
	/// <summary>
	/// When an item is being dragged, the drop goes to DropEvent. A plain click on the ladder gives
	/// the first missing step as a comment, checking board, then nails, then hammer. For example,
	/// with count 2, nails3 used and hammer4 not used, the result is "need_hammer". With all three
	/// used, no comment is shown.
	/// </summary>
	public override void CheckDropItem(IUIObject obj){
		base.CheckDropItem(obj);
		
		if(interfaceController.objToDrag != null){
			DropEvent((UIButton)obj);
		}
		else if(interfaceController.objToDrag == null){
			if(obj.name == "ladderSyal"){
				if(count >= 2){
					if(_GameSaveLoad.GameData().itemState.nails3.itemState == ItemState.Used1){
						if(_GameSaveLoad.GameData().itemState.hammer4.itemState == ItemState.Used1){
						}
						else if(_GameSaveLoad.GameData().itemState.hammer4.itemState != ItemState.Used1){
							showComment.ShowComment("need_hammer");
						}
					}
					else if(_GameSaveLoad.GameData().itemState.nails3.itemState != ItemState.Used1){
						showComment.ShowComment("no_nails");
					}
				}
				else if(count < 2){
					showComment.ShowComment("place_board");
				}
			}
			
			else if(obj.name == "Syal"){
				showComment.ShowComment("JESSICA_48_1");
			}
			
			else if(obj.name == bgSyal.name){
				showComment.ShowComment("SCARF_NO_LADDER");
			}
		}
	}
	
	/// <summary>
	/// Identifies the dropped item through the target button's Data, compared by lowercased name.
	/// Every recognised branch returns, so base.DropEvent at the end handles only items this scene
	/// does not match.
	/// </summary>
	public override void DropEvent (UIButton obj){
		string matchobj = string.Empty;
		UIButton itemMatch = null;
		
		matchobj = obj.name;
		itemMatch = ((UIButton)obj).Data as UIButton;
		
		// Cek jika matchobj ketemu sesuai hard coding berikut untuk proses event nya
		if(matchobj == obj.name){
			// klo itemMatch nya wood1 dan itemDrag nya pada nya
			if(itemMatch.name.ToLower() == "item_cemeterywood"){
				// The board needs no precondition. It is marked used and saved, the pop-up wood
				// fades in over 0.5 s with its collider widened to the 500x200 that
				// PopUpPanelFinish reapplies, the background board appears, and count becomes 2.
				interfaceController.PlaySFX("S48_PlaceBoard");
				_GameSaveLoad.GameData().itemState.board1.itemState = ItemState.Used1;
				
				interfaceController.UsedItem(itemMatch, _GameSaveLoad.GameData().itemState.board1.useFor);
									
				_GameSaveLoad.Save();
				
				for(int i=0; i < popUpButton.Length;i++){
					if(popUpButton[i].name == "wood"){
						popUpButton[i].Hide(false);
						popUpButton[i].SetColor(new Color(1,1,1,0));
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(500,200,0);
						if(popUpButton[i].GetComponentInChildren<exSprite>()) popUpButton[i].GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.OnceBounce, new Color(1,1,1,0), new Color(1,1,1,1), EZAnimation.linear, 0.5f, 0, null, nullSprite);
						break;
					}
				}
				bgCemeteryWood.Hide(false);
				if(bgCemeteryWood.GetComponentInChildren<exSprite>()) bgCemeteryWood.GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
				// The pop-up manager's name is found as the grandparent of the drop target's
				// transform.
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				
				count = 2;
				return;
			}
			
			else if(itemMatch.name.ToLower() == "item_nails3"){
				// Nails need the board first. Otherwise a static comment and the wrong-item sound
				// play, and the nails stay unused.
				if(count >= 2){
					_GameSaveLoad.GameData().itemState.nails3.itemState = ItemState.Used1;
					interfaceController.UsedItem(itemMatch, _GameSaveLoad.GameData().itemState.nails3.useFor);
									
					_GameSaveLoad.Save();
					
					for(int i=0; i < popUpButton.Length;i++){
						if(popUpButton[i].name == "nails1"){
							popUpButton[i].Hide(false);
							popUpButton[i].SetColor(new Color(1,1,1,0));
							FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.OnceBounce, new Color(1,1,1,0), new Color(1,1,1,1), EZAnimation.linear, 0.5f, 0, null, nullSprite);
							break;
						}
					}
					
					RefreshPopUpBlink(obj.transform.parent.parent.name);
					return;
				}
				else if(count < 2){
					showStaticComment.ShowStaticComment("place_board");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			}
			
			else if(itemMatch.name.ToLower() == "item_hammer4"){
				// The hammer needs the board and then the nails, and the failure message names the
				// first one missing. On success, input is locked and the cursor hidden until
				// WaitAnimHammer finishes, about 9 s later.
				if(count >= 2){
					if(_GameSaveLoad.GameData().itemState.nails3.itemState == ItemState.Used1){
						HintSystem.RemoveThisHint("Scene 48,ladderSyal,PopUp Tree");
						
						_GameSaveLoad.GameData().itemState.hammer4.itemState = ItemState.Used1;
						interfaceController.UsedItem(itemMatch, _GameSaveLoad.GameData().itemState.hammer4.useFor);
						
						UIManager.instance.LockInput();
						CustomCursor.HideCursor(true);
						
						// AddItem returns the updated collection, which is written back. hammer5
						// is saved as obtained for "board4" before its animation plays.
						_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_hammer5");
						_GameSaveLoad.GameData().itemState.hammer5.itemState = ItemState.Obtained;
						_GameSaveLoad.GameData().itemState.hammer5.useFor = "board4";
						_GameSaveLoad.Save();
						
						// Turns off clicks on the background scarf; SetDelegate keeps the collider
						// off on later entries once the ladder is repaired.
						bgSyal.GetComponent<BoxCollider>().enabled = false;
						
						for(int i=0; i < popUpButton.Length; i++){
							if(popUpButton[i].name == "hammer"){
								popUpButton[i].Hide(false);
								popUpButton[i].GetComponent<Animation>().Play();
								break;
							}
						}
						
						StartCoroutine(WaitAnimHammer());
						
						_GameSaveLoad.Save();
						RefreshPopUpBlink(obj.transform.parent.parent.name);
						return;
					}
					else if(_GameSaveLoad.GameData().itemState.nails3.itemState != ItemState.Used1){
						showStaticComment.ShowStaticComment("no_nails");
						interfaceController.PlaySFX("WrongItem");
						return;
					}
				}
				else if(count < 2){
					showStaticComment.ShowStaticComment("place_board");
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			}
			
			else if(itemMatch.name.ToLower() == "item_branch"){
				// The branch has no precondition here. The movie state is set to "Movie" and saved
				// at once, the background scarf is hidden, and WaitAnimBranch later unlocks input
				// and starts the movie through urutZoomCamera 1000.
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				
				_GameSaveLoad.GameData().itemState.branch.itemState = ItemState.Used1;
				_GameSaveLoad.GameData().udPlayMovieScene48 = "Movie";
				interfaceController.UsedItem(itemMatch, _GameSaveLoad.GameData().itemState.branch.useFor);
				
				HintSystem.RemoveThisHint("Scene 48,Syal,PopUp Syal");
				
				interfaceController.UpdateJournal(35);
				
				for(int i=0; i < popUpButton.Length;i++){
					if(popUpButton[i].name == "branch"){
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<Animation>().Play();
						break;
					}
				}
				
				bgSyal.Hide(true);
				
				StartCoroutine(WaitAnimBranch());
				
				_GameSaveLoad.Save();
				RefreshPopUpBlink(obj.transform.parent.parent.name);
				return;
			}
		}
		
		base.DropEvent(obj);
	}
	
	public override void GetItem(IUIObject obj){
		base.GetItem(obj);
	}
	
	/// <summary>
	/// Until the ladder is repaired, the background scarf is a drop and click target with a 150x100
	/// collider.
	/// </summary>
	public override void SetDelegate(){
		base.SetDelegate();
		
		if(_GameSaveLoad.GameData().itemState.board1.itemState == ItemState.Used1 &&
		   _GameSaveLoad.GameData().itemState.nails3.itemState == ItemState.Used1 &&
		   _GameSaveLoad.GameData().itemState.hammer4.itemState == ItemState.Used1){
			bgSyal.GetComponent<BoxCollider>().enabled = false;
		}
		else {
			bgSyal.GetComponent<BoxCollider>().enabled = true;
			bgSyal.GetComponent<BoxCollider>().size = new Vector3(150,100,1);
			
			bgSyal.SetInputDelegate(CheckOverDropItem);
			bgSyal.SetValueChangedDelegate(CheckDropItem);
		}
		
		// Movie progression by visit: with the branch used and an empty state, the state becomes
		// "Movie" and step 1000 plays the movie. On the next entry with "Movie", the state becomes
		// "Finish".
		if(_GameSaveLoad.GameData().itemState.branch.itemState == ItemState.Used1){
			if(_GameSaveLoad.GameData().udPlayMovieScene48 == string.Empty){
				_GameSaveLoad.GameData().udPlayMovieScene48 = "Movie";
				_GameSaveLoad.Save();
				
				urutZoomCamera = 1000;
			}
			else if(_GameSaveLoad.GameData().udPlayMovieScene48 == "Movie"){
				_GameSaveLoad.GameData().udPlayMovieScene48 = "Finish";
				_GameSaveLoad.Save();
			}
		}
		else if(_GameSaveLoad.GameData().itemState.branch.itemState != ItemState.Used1 && !_GameSaveLoad.GameData().isTriggerTask39){
			// Objective 39 is started only before the branch is used and only once;
			// WaitObjective39 checks the flag again after its delay.
			StartCoroutine(WaitObjective39());
		}
		
		// On the entry that sets "Movie", this check also holds, so WaitObjective always follows
		// the movie or finish step with input locked for one second.
		if(_GameSaveLoad.GameData().udPlayMovieScene48 == "Movie" || _GameSaveLoad.GameData().udPlayMovieScene48 == "Finish"){
			UIManager.instance.LockInput();
			
			StartCoroutine(WaitObjective());
		}
	}

	/// <summary>
	/// Removes the two delegates that SetDelegate adds to the background scarf.
	/// </summary>
	public override void RemoveDelegate(){
		base.RemoveDelegate();
		
		bgSyal.RemoveInputDelegate(CheckOverDropItem);
		bgSyal.RemoveValueChangedDelegate(CheckDropItem);
	}
	
	public override void ShowPopUp (IUIObject obj){
		base.ShowPopUp (obj);
	}

	/// <summary>
	/// Sets each pop-up button's visibility and drop wiring from the save. The scarf takes drops
	/// only between hammer and branch, and the ladder only while the hammer is unused. nails1 shows
	/// only after the nails and before the hammer, and nails2 shows after the hammer. nails3,
	/// nails4, nails5 and hammer are animation frames that only WaitAnimHammer shows.
	/// </summary>
	public override void SetPopUpDelegate(){
		base.SetPopUpDelegate();
		
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "Syal"){
				if(_GameSaveLoad.GameData().itemState.hammer4.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.branch.itemState != ItemState.Used1){
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
				 
				if(_GameSaveLoad.GameData().itemState.branch.itemState != ItemState.Used1){
					// The hard cast requires the "Syal" button to be a UIButtonMelvato; any other
					// type throws InvalidCastException.
					UIButtonMelvato sfAnimSyal = (UIButtonMelvato)popUpButton[i];
					sfAnimSyal.playAnimCode(0);
				}
			}
			
			else if(popUpButton[i].name == "branch"){
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "ladderSyal"){
				if(_GameSaveLoad.GameData().itemState.hammer4.itemState != ItemState.Used1 &&
					_GameSaveLoad.GameData().itemState.branch.itemState != ItemState.Used1){
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(400,150,0);
						
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
			
			else if(popUpButton[i].name == "wood"){
				if(_GameSaveLoad.GameData().itemState.board1.itemState == ItemState.Used1){
					popUpButton[i].Hide(false);
					if(popUpButton[i].GetComponentInChildren<exSprite>()) popUpButton[i].GetComponentInChildren<exSprite>().color = new Color(1,1,1,1);
				}else if(_GameSaveLoad.GameData().itemState.board1.itemState != ItemState.Used1){
					popUpButton[i].Hide(true);
					if(popUpButton[i].GetComponentInChildren<exSprite>()) popUpButton[i].GetComponentInChildren<exSprite>().color = new Color(1,1,1,0);
				}
			}
			
			else if(popUpButton[i].name == "nails1"){
				if(_GameSaveLoad.GameData().itemState.nails3.itemState == ItemState.Used1){
					if(_GameSaveLoad.GameData().itemState.hammer4.itemState == ItemState.Used1){
						popUpButton[i].Hide(true);
					}
					else if(_GameSaveLoad.GameData().itemState.hammer4.itemState != ItemState.Used1){
						popUpButton[i].Hide(false);
					}
				}else if(_GameSaveLoad.GameData().itemState.nails3.itemState != ItemState.Used1){
					popUpButton[i].Hide(true);
				}
			}
			
			else if(popUpButton[i].name == "nails2"){
				if(_GameSaveLoad.GameData().itemState.hammer4.itemState == ItemState.Used1){
					popUpButton[i].Hide(false);
				}else{
					popUpButton[i].Hide(true);
				}
			}
			
			else if(popUpButton[i].name == "nails3"){
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "nails4"){
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "nails5"){
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "hammer"){
				popUpButton[i].Hide(true);
			}
		}
	}
	
	/// <summary>
	/// Which pop-up opened is read from the first button's grandparent name, so popUpButton must
	/// not be empty. Opening the scarf pop-up adds journal entry 34.
	/// </summary>
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision) {
		base.PopUpPanelFinish(panel,transision);
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp Syal Manager"){
			interfaceController.UpdateJournal(34);
		}
		
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "wood"){
				if(_GameSaveLoad.GameData().itemState.board1.itemState == ItemState.Used1){
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(500,200,0);
				}
			}
			
			else if(popUpButton[i].name == "Close"){
				popUpButton[i].SetColor(new Color(1,1,1,1));
			}
		}
	}

	/// <summary>
	/// Also disables the ladder collider, which SetPopUpDelegate turns back on only while the
	/// hammer is unused.
	/// </summary>
	public override void RemovePopUpDelegate(){
		base.RemovePopUpDelegate();
		
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "Syal"){
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			
			else if(popUpButton[i].name == "ladderSyal"){
				popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
	}
	
	public override void ClosePopUp(){
		base.ClosePopUp();
	}
	
	public override void ClickEvent(IUIObject obj){
		base.ClickEvent(obj);
	}
	
	/// <summary>
	/// "Bottom Location" loads Scene 46 and "Up Location" loads Scene 49; any other name loads
	/// nothing.
	/// </summary>
	public override void LoadLevel(string name){
		if(name == "Bottom Location"){
			loadName = "Scene 46";
			
			Application.LoadLevel(loadName);
		}
		
		if(name == "Up Location"){
			loadName = "Scene 49";
			
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj){
		base.PreventToNextLocation(obj);
	}
	
	
	
	/// <summary>
	/// Polled by InvokeRepeating every second, and it acts only when the static comment box reports
	/// isDone, so each line waits for the last one. Stage 0 shows the first line. Stage 1 shows the
	/// second line and starts easing the wobble out. Stage 2 turns the effect off, stops polling
	/// and starts the zoom at step 50.
	/// </summary>
	void WaitForStaticComment() {
		
		if(interfaceController.showStaticComment.isDone) {
			
			if(staticCommentCount == 0) {
				staticCommentCount = 1;
				showStaticComment.ShowStaticComment("jessica_48_2", false, true);
				// Cancelling and re-invoking resets the 0.5 s delay before the next poll.
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment", 0.5f, 1.0f);
			}
			
			else if(staticCommentCount == 1) {
				staticCommentCount = 2;
				urutDizzy = 80;
				showStaticComment.ShowStaticComment("jessica_48_3", false, true);
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment", 0.5f, 1.0f);
			}
			
			else if(staticCommentCount == 2) {
				dizzyEffect.displace = Vector2.zero;
				dizzyEffect.enabled = false;
				CancelInvoke("WaitForStaticComment");
				urutZoomCamera = 50;
				urutDizzy = 0;
			}
			
		}
	}
	
	/// <summary>
	/// Both machines advance one step per frame; a value with no case, such as 75, simply waits for
	/// a coroutine to change it.
	/// </summary>
	void LateUpdate(){
		switch(urutZoomCamera){
		// A one-frame pause before zooming starts.
		case 50:
			urutZoomCamera = 60;
		break;
		
		case 60:
			//zoom cameranya
			userInterface.mainCam.transform.localPosition = Vector3.Lerp(userInterface.mainCam.transform.localPosition, new Vector3(-180f,110f,-10f), 3f*Time.deltaTime);
			userInterface.mainCam.fieldOfView -= 30f*Time.deltaTime;
			if(userInterface.mainCam.fieldOfView < 23f) userInterface.mainCam.fieldOfView = 23f;
			
			// The camera snaps into place once it is within 10 units on both x and y, since easing
			// alone only approaches the target.
			if(userInterface.mainCam.transform.localPosition.x < -170f){
				if(userInterface.mainCam.transform.localPosition.y > 100f){
					userInterface.mainCam.transform.localPosition = new Vector3(-180f,110f,-10f);
					userInterface.mainCam.fieldOfView = 23f;
					urutZoomCamera = 70;
				}
			}
		break;
		
		case 70:
			// Opens the gate 0.5 s of real time after getTime, then parks at 75 while
			// WaitAnimOpenGate runs.
			if(Time.realtimeSinceStartup - getTime >= 0.5f){
				//bukain gate
				psGate.PlayAnim("open");
				interfaceController.PlaySFX("S48_OpenGate");
				StartCoroutine(WaitAnimOpenGate());
				
				urutZoomCamera = 75;
			}
		break;
		
		case 90:
			if(Time.realtimeSinceStartup - getTime >= 0.5f){
				urutZoomCamera = 100;
			}
		break;
		
		case 100:
			//zoom cameranya
			userInterface.mainCam.transform.localPosition = Vector3.Lerp(userInterface.mainCam.transform.localPosition, new Vector3(0,0,-10), 6f*Time.deltaTime);
			userInterface.mainCam.fieldOfView += 30f*Time.deltaTime;
			if(userInterface.mainCam.fieldOfView > 43f) userInterface.mainCam.fieldOfView = 43f;
			
			if(userInterface.mainCam.transform.localPosition.x < 1f){
				if(userInterface.mainCam.transform.localPosition.y < 1f){
					userInterface.mainCam.transform.localPosition = new Vector3(0,0,-10);
					userInterface.mainCam.fieldOfView = 43f;
					
					UIManager.instance.UnlockInput();
						
					CustomCursor.HideCursor(false);
					
					for(int i = 0;i < nextLocation.Length;i++){
						if(nextLocation[i].name == "Up Location"){
							nextLocation[i].Hide(false);
						}
					}
					
					urutZoomCamera = 0;
				}
			}
		break;
		
		case 1000:
			// Plays the movie exactly once per trigger, then returns to idle.
			interfaceController.PlayMovie("annie2_flashback");
			
			urutZoomCamera = 0;
		break;
		}
		
		switch(urutDizzy){
		case 0:
			
		break;
		
		case 50:
			urutDizzy = 60;
		break;
		
		case 60:
			//set random arah
			randArah = UnityEngine.Random.Range(0,3);
			if(randArah > 0){
				if(dizzyEffect.displace.x <= 0f){
					randDisplace.x = UnityEngine.Random.Range(0.1f,0.8f);
				}else{
					randDisplace.x = -UnityEngine.Random.Range(0.1f,0.8f);
				}
					
				randArah--;
			}
				
			if(randArah > 0){
				if(dizzyEffect.displace.y <= 0f){
					randDisplace.y = UnityEngine.Random.Range(0.1f,0.8f);
				}else{
					randDisplace.y = -UnityEngine.Random.Range(0.1f,0.8f);
				}
				
				randArah--;
			}
			
			getTimer = Time.realtimeSinceStartup;
			urutDizzy = 70;
		break;
		
		case 70:
			//easing displace ke yg ditentukan dari urutArah
			dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, randDisplace, 0.8f*Time.deltaTime);
			
			if(Time.realtimeSinceStartup - getTimer >= 1f) urutDizzy = 60;
		break;
		
		case 80:
			//easing displace js
			dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, Vector2.zero, 0.8f*Time.deltaTime);
			
			//kl udah x dan y nya 0 dimatiin
			if(dizzyEffect.displace.x == 0 && dizzyEffect.displace.y == 0){
				dizzyEffect.enabled = false;
				urutDizzy = 0;
			}
		break;
		}
	}
	
	/// <summary>
	/// After the 2 s gate animation, it stamps real time so step 90 waits a further 0.5 s before
	/// the zoom-out.
	/// </summary>
	IEnumerator WaitAnimOpenGate(){
		yield return new WaitForSeconds(2f);
		getTime = Time.realtimeSinceStartup;
			
		urutZoomCamera = 90;
	}
	
	/// <summary>
	/// Steps the nail frames nails1, nails3, nails4, nails5, then nails2, waiting 2.1, 1.3, 2, 1.7
	/// and 0.9 s, then hides the hammer. It then grants hammer5, closes the pop-up after 1 s, swaps
	/// the tree hotspot for the scarf hotspot, and restores input and cursor.
	/// </summary>
	IEnumerator WaitAnimHammer(){
		yield return new WaitForSeconds(2.1f);
							
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "nails1"){
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "nails3"){
				popUpButton[i].Hide(false);
			}
		}
							
		yield return new WaitForSeconds(1.3f);
							
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "nails3"){
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "nails4"){
				popUpButton[i].Hide(false);
			}
		}
							
		yield return new WaitForSeconds(2f);
							
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "nails4"){
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "nails5"){
				popUpButton[i].Hide(false);
			}
		}
							
		yield return new WaitForSeconds(1.7f);
							
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "nails5"){
				popUpButton[i].Hide(true);
			}
			
			else if(popUpButton[i].name == "nails2"){
				popUpButton[i].Hide(false);
			}
		}
							
		yield return new WaitForSeconds(0.9f);
							
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "hammer"){
				popUpButton[i].Hide(true);
			}
		}
				
		// A temporary inventory button is loaded from Resources and passed to GetItem with the use
		// "board4", then destroyed; UnloadUnusedAssets frees the loaded prefab if nothing else
		// holds it.
		UIButton item = (UIButton) Instantiate(Resources.Load("Inventory Item/item_hammer5", typeof(UIButton)), new Vector3(-300,0,0),Quaternion.identity) as UIButton;
				
		item.name = "hammer5";
				
		interfaceController.GetItem(item,"board4");
					
		_GameSaveLoad.GameData().itemState.hammer5.itemState = ItemState.Obtained;
		_GameSaveLoad.GameData().itemState.hammer5.useFor = "board4";
					
		Destroy(item.gameObject);
		Resources.UnloadUnusedAssets();
					
		yield return new WaitForSeconds(1f);
						
		ClosePopUp();
						
		for(int i=0; i < popUp.Length;i++){
			if(popUp[i].name == "PopUp Syal"){
				popUp[i].Hide(false);
			}
			else if(popUp[i].name == "PopUp Tree"){
				popUp[i].Hide(true);
			}
		}
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	/// <summary>
	/// Stops the scarf animation after 1.5 s and fades it out over 0.5 s. After 0.7 s it hides the
	/// branch frame, closes the pop-up and hides the scarf hotspot. One second later it restores
	/// input and triggers the movie through step 1000.
	/// </summary>
	IEnumerator WaitAnimBranch(){
		yield return new WaitForSeconds(1.5f);
							
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "Syal"){
				UIButtonMelvato sfAnimSyal = (UIButtonMelvato)popUpButton[i];
				sfAnimSyal.StopAnim();
				FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.OnceBounce, new Color(1,1,1,1), new Color(1,1,1,0), EZAnimation.linear, 0.5f, 0, null, nullSprite);
				break;
			}
		}
				
		yield return new WaitForSeconds(0.7f);
							
		for(int i=0; i < popUpButton.Length; i++){
			if(popUpButton[i].name == "branch"){
				popUpButton[i].GetComponent<Animation>().Stop();
				popUpButton[i].Hide(true);
				break;
			}
		}
				
		ClosePopUp();
						
		for(int i=0; i < popUp.Length;i++){
			if(popUp[i].name == "PopUp Syal"){
				popUp[i].Hide(true);
				break;
			}
		}
							
		yield return new WaitForSeconds(1f);
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		_GameSaveLoad.GameData().udPlayMovieScene48 = "Movie";
		_GameSaveLoad.Save();
		
		urutZoomCamera = 1000;
	}
	
	/// <summary>
	/// Unlocks the input that SetDelegate locked, then starts objective 40 once per save.
	/// </summary>
	IEnumerator WaitObjective(){
		yield return new WaitForSeconds(1f);
		
		UIManager.instance.UnlockInput();
		
		if(!_GameSaveLoad.GameData().isTriggerTask40){
			interfaceController.MarkObjectiveFinished("Task39");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task40");
			
			_GameSaveLoad.GameData().isTriggerTask40 = true;
			_GameSaveLoad.Save();
		}
		
		// Runs only on the "Finish" visit and only the first time: it hides the up exit, locks
		// input, then starts the wobble and the comment chain, which ends in the gate sequence.
		if(_GameSaveLoad.GameData().udPlayMovieScene48 == "Finish" && !_GameSaveLoad.GameData().triggerJessicaCommentAfterFlashBackScene48){
			for(int i = 0;i < nextLocation.Length;i++){
				if(nextLocation[i].name == "Up Location"){
					nextLocation[i].Hide(true);
				}
			}
			
			UIManager.instance.LockInput();
			CustomCursor.HideCursor(true);
			
			yield return new WaitForSeconds(0.5f);
			
			// The flag is saved before the dialogue starts, so the sequence is not repeated even
			// if the scene is left partway through.
			_GameSaveLoad.GameData().triggerJessicaCommentAfterFlashBackScene48 = true;
			_GameSaveLoad.Save();
			
			dizzyEffect.enabled = true;
			urutDizzy = 50;
			InvokeRepeating("WaitForStaticComment", 0.5f, 1.0f);
		}
	}
	
	/// <summary>
	/// Checks the flag again after the delay, so a second call started in the meantime does not
	/// repeat the objective change.
	/// </summary>
	IEnumerator WaitObjective39(){
		yield return new WaitForSeconds(1f);
		
		if(!_GameSaveLoad.GameData().isTriggerTask39){
			_GameSaveLoad.GameData().isTriggerTask39 = true;
			_GameSaveLoad.Save();
			
			interfaceController.MarkObjectiveFinished("Task38");
			interfaceController.MarkAllObjectiveFinished();
			interfaceController.SetObjective("Task39");
		}
	}
}
