/*
 * Runs a hex-grid chase game. The rat sits on a numbered hexagon button, each click disables one
 * other cell, and CalculatePath then picks the rat's next free cell. Cell numbers are the button
 * names and 1-based indexes into hexagon, and neighbours depend on whether the number % 20 exceeds
 * 10. After a random first move, the rat heads the way the player has clicked the fewest cells,
 * and later moves jump to any free border neighbour. Each move runs through LateUpdate,
 * RotateRatAnim and MoveFinished, which saves the position and checks for a trapped rat (win) or a
 * border cell (reset).
 */
using UnityEngine;
using System.Collections;
using System;

public class Rat : SceneBase {
	private enum RatDest{ //rat destination enum
		Up,
		Down,
		Left,
		Right		
	};
	
	public UIButton[] hexagon;
	public PackedSprite ratAnim;

	/// <summary>
	/// 1-based cell number of the rat; hexagon[ratIdx - 1] is its button.
	/// </summary>
	private int ratIdx = -1;
	private Vector3 crashMag = new Vector3(1.5f, 1.5f, 0f);
	/// <summary>
	/// Handle to the shake on the rat's cell, kept so it can be ended before each move and on
	/// reset.
	/// </summary>
	private Crash animateRat;
	private RatDest ratDest;
	/// <summary>
	/// Per-direction counts of clicked cells, rebuilt by CalculatePath on each move after the
	/// first.
	/// </summary>
	private int userChooseUpCount;
	private int userChooseDownCount;
	private int userChooseLeftCount;
	private int userChooseRightCount;
	/// <summary>
	/// Scratch value reused for parsed cell numbers, the previous cell and the position output of
	/// FindSmallest.
	/// </summary>
	private int tempCheck = -1;
	private int tempIdx;
	/// <summary>
	/// These strings are item lists handled by the AddItem, GetItemPos and GetItemCount helpers;
	/// positions passed to GetItemPos start at 1.
	/// </summary>
	private string ratMoveablePath = string.Empty;
	private string userPath = string.Empty;
	private string ratCalculateUserPath = string.Empty;
	private string ratChoosenPath = string.Empty;
	private bool firstMove = true;
	/// <summary>
	/// Cell before the current move, read by RotateRatAnim to pick the facing angle.
	/// </summary>
	private int ratIdxBefore = -1;
	private Vector3 rotationPos;
	
	public override void SetGameMode(){
		GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
		interfaceController.beginBringInUI = false;			
		nextLocation[0] = GameObject.Find ("Back").GetComponent<UIButton>();
		nextLocation[1] = GameObject.Find ("Skip").GetComponent<UIButton>();
	}
	
	public override void PreviousScene(){
		interfaceController.beginBringInUI = true;
	}
	
	public override void SetDelegate(){
		CustomCursor.HideCursor (false);
		nextLocation[0].SetValueChangedDelegate (LoadLevel);
		nextLocation[1].SetValueChangedDelegate (CheckSkip);
		GlobalDefines.Instance.FINISH_MG = false;
		Setup();
		GameObject.Find ("ratAnim").GetComponent<PackedSprite>().PlayAnim (0);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		Invoke ("CallHelpForMG", 0.5f);
	}

	public override void SetCursorOrShowTextMode(string name){
		if (name == "Bottom Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	private void CheckSkip(IUIObject obj) {
		MinigameFinished ();
	}
	
	private void Setup(){ //initialize random rat's position and add mousedown delegate into hexagon
		ratAnim.transform.localEulerAngles = Vector3.zero;
		userPath = string.Empty;
		
		// Delegates are added on every Setup, so ResetGame removes them first to keep one handler
		// per cell.
		for (int i = 0; i < hexagon.Length; i++){
			hexagon[i].AddValueChangedDelegate(CheckButton);
			hexagon[i].AddInputDelegate(CheckInput);
		}
		
		_GameSaveLoad.GameData().miniGameState.rat = string.Empty;
		
		if (_GameSaveLoad.GameData().miniGameState.rat == string.Empty){
			// The int Range excludes 37, so the rat starts on cell 35 or 36.
			ratIdx = UnityEngine.Random.Range(35, 37);
			// Item 1 of the saved list is the rat's cell; CheckButton appends each clicked cell
			// after it and MoveFinished overwrites item 1.
			_GameSaveLoad.GameData().miniGameState.rat = _GameSaveLoad.GameData().miniGameState.rat.AddItem(ratIdx.ToString());
			_GameSaveLoad.Save();
		}else{
			ratIdx = Convert.ToInt32(_GameSaveLoad.GameData().miniGameState.rat.GetItemPos(1));
			
			for (int i = 0; i < _GameSaveLoad.GameData().miniGameState.rat.GetItemCount(); i++){
				for (int j = 0; j < hexagon.Length; j++){
					if (hexagon[j].name == _GameSaveLoad.GameData().miniGameState.rat.GetItemPos(i + 2)){
						hexagon[j].controlIsEnabled = false;
					}
				}
			}
		}
		animateRat = Crash.Do(hexagon[ratIdx - 1].gameObject, crashMag, 0f, 0f, null, null);
		ratAnim.transform.localPosition = hexagon[ratIdx - 1].transform.localPosition;
	}
	/// <summary>
	/// Input on the rat's own cell is rewritten to NO_CHANGE, and CheckButton also returns early
	/// for that cell.
	/// </summary>
	public void CheckInput(ref POINTER_INFO ptr){
		tempCheck = Convert.ToInt32(ptr.targetObj.name);
		if (tempCheck == ratIdx && ptr.evt != POINTER_INFO.INPUT_EVENT.NO_CHANGE){
			ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
		}
	}
	public void CheckButton(IUIObject obj){ //check if any button on hexagon was clicked
		tempCheck = int.Parse(obj.name);
		
		if (tempCheck == ratIdx){ //if rat clicked
			return;
		}
		
		// A disabled button is what AddRatPath treats as a blocked cell.
		for (int i = 0; i < hexagon.Length; i++) //disable clicked object
		{
			if (hexagon[i].name == obj.name)
			{
				hexagon[i].controlIsEnabled = false;
			}				
		}
		
		Instantiate(Resources.Load("Particles/Particle_Dust_Rat"), obj.transform.localPosition, Quaternion.identity);
		
		interfaceController.PlaySFX("MG_Rat_Click");

		// userPath feeds the direction counts in CalculatePath, while the saved list keeps the
		// same clicks in the save data.
		userPath = userPath.AddItem(obj.name);
		_GameSaveLoad.GameData().miniGameState.rat = _GameSaveLoad.GameData().miniGameState.rat.AddItem(obj.name);
		_GameSaveLoad.Save();
		
		CalculatePath();
	}
	
	/// <summary>
	/// Neighbours of cell n: when n % 20 &gt; 10 the cells above are n-11 and n-10 and below n+9
	/// and n+10, otherwise n-10 and n-9 above and n+10 and n+11 below; n-1 and n+1 are the sides.
	/// Example: 35 % 20 is 15, so 35 touches 24, 25, 44, 45, 34 and 36.
	/// </summary>
	private void CalculatePath(){
		ratMoveablePath = string.Empty;
		ratIdxBefore = ratIdx;
		bool pass = true;
		
		// The first move takes any free neighbour, then sets ratDest from where it landed: below
		// 30 is Up, above 40 is Down, otherwise left or right of the old cell.
		if (firstMove){ //for first move random it valid from escape route
			if (ratIdx % 20 > 10){
				AddRatPath(ratIdx - 11, ref ratMoveablePath);
				AddRatPath(ratIdx - 10, ref ratMoveablePath);
				
				AddRatPath(ratIdx + 9, ref ratMoveablePath);
				AddRatPath(ratIdx + 10, ref ratMoveablePath);
			}else{
				AddRatPath(ratIdx - 10, ref ratMoveablePath);
				AddRatPath(ratIdx - 9, ref ratMoveablePath);
				
				AddRatPath(ratIdx + 10, ref ratMoveablePath);
				AddRatPath(ratIdx + 11, ref ratMoveablePath);
			}
			
			AddRatPath(ratIdx - 1, ref ratMoveablePath);
			AddRatPath(ratIdx + 1, ref ratMoveablePath);
			
			tempCheck = ratIdx;
			// Item 1 of the RandomItemInString result becomes the rat's next cell.
			ratMoveablePath = Module.RandomItemInString(ratMoveablePath);
			ratIdx = int.Parse(ratMoveablePath.GetItemPos(1));
			
			if (ratIdx < 30){
				ratDest = RatDest.Up;
			}else if (ratIdx > 40){
				ratDest = RatDest.Down;
			}else if (ratIdx < tempCheck){
				ratDest = RatDest.Left;
			}else if (ratIdx > tempCheck){
				ratDest = RatDest.Right;
			}
			
			firstMove = false;
		}else{
			userChooseUpCount = 0;
			userChooseDownCount = 0;
			userChooseLeftCount = 0;
			userChooseRightCount = 0;
			ratCalculateUserPath = string.Empty;
			ratChoosenPath = string.Empty;
			tempIdx = ratIdx % 10;
			
			// A clicked cell counts as Up if it is more than 8 below ratIdx and as Down if more
			// than 8 above, and separately as Left or Right by comparing last digits. Example with
			// the rat on 35: click 24 counts Up and Left, click 46 counts Down and Right.
			for (int i = 0; i < userPath.GetItemCount(); i++){ //search userPath for multple values
				tempCheck = Convert.ToInt32(userPath.GetItemPos(i + 1));
				
				if (tempCheck < (ratIdx - 8)){
					userChooseUpCount++;
				}else if (tempCheck > (ratIdx + 8)){
					userChooseDownCount++;
				}
				
				tempCheck = tempCheck % 10;
				
				if (tempCheck < tempIdx){
					userChooseLeftCount++;
				}else if (tempCheck > tempIdx){
					userChooseRightCount++;
				}
			}//searching
			
			ratCalculateUserPath = ratCalculateUserPath.AddItem(userChooseUpCount.ToString());
			ratChoosenPath = ratChoosenPath.AddItem("Up");
			
			ratCalculateUserPath = ratCalculateUserPath.AddItem(userChooseDownCount.ToString());
			ratChoosenPath = ratChoosenPath.AddItem("Down");
			
			ratCalculateUserPath = ratCalculateUserPath.AddItem(userChooseLeftCount.ToString());
			ratChoosenPath = ratChoosenPath.AddItem("Left");
			
			ratCalculateUserPath = ratCalculateUserPath.AddItem(userChooseRightCount.ToString());
			ratChoosenPath = ratChoosenPath.AddItem("Right");
			
			// FindSmallest writes the position of the smallest count into tempCheck; both lists
			// were built in Up, Down, Left, Right order, so that position picks the matching
			// direction name.
			tempIdx = Module.FindSmallest(ratCalculateUserPath, ref tempCheck);
			ratChoosenPath = ratChoosenPath.GetItemPos(tempCheck);
			
			if(ratChoosenPath == "Up"){ //rat destination to go
				ratDest = RatDest.Up;
			}else if(ratChoosenPath == "Down"){
				ratDest = RatDest.Down;
			}else if(ratChoosenPath == "Left"){
				ratDest = RatDest.Left;
			}else if(ratChoosenPath == "Right"){
				ratDest = RatDest.Right;
			}
			
			if (ratIdx % 20 > 10){ //selecting move path
				AddRatPath(ratIdx - 11, ref ratMoveablePath);
				AddRatPath(ratIdx - 10, ref ratMoveablePath);
				
				AddRatPath(ratIdx + 9, ref ratMoveablePath);
				AddRatPath(ratIdx + 10, ref ratMoveablePath);
			}else{
				AddRatPath(ratIdx - 10, ref ratMoveablePath);
				AddRatPath(ratIdx - 9, ref ratMoveablePath);
				
				AddRatPath(ratIdx + 10, ref ratMoveablePath);
				AddRatPath(ratIdx + 11, ref ratMoveablePath);
			}
		
			//selecting move path again but avoid risk if rat path want to take
			AddRatPath(ratIdx - 1, ref ratMoveablePath);
			AddRatPath(ratIdx + 1, ref ratMoveablePath);
			
			// With no free neighbour the rat is trapped, and CallCheckWin sees the empty list and
			// finishes the minigame.
			if (ratMoveablePath == string.Empty){ //if rat path didnt provide any path
				animateRat.End();
				CallCheckWin();
				return;
			}
			
			for (int i = 0; i < ratMoveablePath.GetItemCount(); i++){
				tempCheck = Convert.ToInt32(ratMoveablePath.GetItemPos(i + 1));
				
				// A free neighbour on the border (below 10, above 60, or ending in 0 or 1) is
				// taken at once, ahead of the direction choice.
				if (tempCheck < 10 || tempCheck % 10 == 0 || tempCheck % 10 == 1 || tempCheck > 60){ //escape route between tile
					ratIdx = tempCheck;
					pass = false;
					animateRat.End();
					animateRat.Stop();
					UIManager.instance.LockInput();
					sequence = 10;
					return;
				}
			}
			
			if (pass){
				ratMoveablePath = string.Empty;
				string direction = "Up,Down,Right,Left";
				string newRatDirection = string.Empty;
				
				// Each pass tries the cells of ratDest. When they are all blocked, that direction
				// is cut from the list and another is drawn at random from the rest. Blocks run in
				// Up, Down, Left, Right order, so a switch to a later direction is tried in the
				// same pass. Once a blocked direction is no longer in the list, CallCheckWin runs
				// and the move stops.
				do{
					if (ratDest == RatDest.Up){
						if (ratIdx % 20 > 10){
							AddRatPath(ratIdx - 11, ref ratMoveablePath);
							AddRatPath(ratIdx - 10, ref ratMoveablePath);
						}else{
							AddRatPath(ratIdx - 10, ref ratMoveablePath);
							AddRatPath(ratIdx - 9, ref ratMoveablePath);
						}
						
						if (ratMoveablePath == string.Empty){
							if ("Up".CheckItem(direction) != -1){
								direction = direction.CutText("Up");
								direction = Module.RandomItemInString(direction);
								newRatDirection = direction.GetItemPos(1);
								
								if (newRatDirection == "Down"){
									ratDest = RatDest.Down;
								}else if (newRatDirection == "Left"){
									ratDest = RatDest.Left;
								}else if (newRatDirection == "Right"){
									ratDest = RatDest.Right;
								}
							}else{ //rat cant go anywhere
								CallCheckWin();
								return;
							}
						}
					}
					
					if (ratDest == RatDest.Down){
						if (ratIdx % 20 > 10){
							AddRatPath(ratIdx + 9, ref ratMoveablePath);
							AddRatPath(ratIdx + 10, ref ratMoveablePath);
						}else{
							AddRatPath(ratIdx + 10, ref ratMoveablePath);
							AddRatPath(ratIdx + 11, ref ratMoveablePath);
						}
						
						if (ratMoveablePath == string.Empty){
							if ("Down".CheckItem(direction) != -1){
								direction = direction.CutText("Down");
								direction = Module.RandomItemInString(direction);
								newRatDirection = direction.GetItemPos(1);
								
								if (newRatDirection == "Up"){
									ratDest = RatDest.Up;
								}else if (newRatDirection == "Left"){
									ratDest = RatDest.Left;
								}else if (newRatDirection == "Right"){
									ratDest = RatDest.Right;
								}
							}else{ //rat cant go anywhere
								CallCheckWin();
								return;
							}
						}
					}
					
					// Left and Right add the side cell n-1 or n+1 plus one cell above and one
					// below on that side.
					if (ratDest == RatDest.Left){
						if (ratIdx % 20 > 10){
							AddRatPath(ratIdx - 11, ref ratMoveablePath);	
							AddRatPath(ratIdx + 9, ref ratMoveablePath);
						}else{
							AddRatPath(ratIdx - 10, ref ratMoveablePath);
							AddRatPath(ratIdx + 10, ref ratMoveablePath);
						}
						
						AddRatPath(ratIdx - 1, ref ratMoveablePath);
						
						if (ratMoveablePath == string.Empty){
							if ("Left".CheckItem(direction) != -1){
								direction = direction.CutText("Left");
								direction = Module.RandomItemInString(direction);
								newRatDirection = direction.GetItemPos(1);
								
								if (newRatDirection == "Up"){
									ratDest = RatDest.Up;
								}else if (newRatDirection == "Down"){
									ratDest = RatDest.Down;
								}else if (newRatDirection == "Right"){
									ratDest = RatDest.Right;
								}
							}else{ //rat cant go anywhere
								CallCheckWin();
								return;
							}
						}
					}
					
					if (ratDest == RatDest.Right){
						if (ratIdx % 20 > 10){
							AddRatPath(ratIdx - 10, ref ratMoveablePath);
							AddRatPath(ratIdx + 10, ref ratMoveablePath);
						}else{
							AddRatPath(ratIdx - 9, ref ratMoveablePath);
							AddRatPath(ratIdx + 11, ref ratMoveablePath);
						}
						
						AddRatPath(ratIdx + 1, ref ratMoveablePath);
						
						if (ratMoveablePath == string.Empty){
							if ("Right".CheckItem(direction) != -1){
								direction = direction.CutText("Right");
								direction = Module.RandomItemInString(direction);
								newRatDirection = direction.GetItemPos(1);
								
								if (newRatDirection == "Up"){
									ratDest = RatDest.Up;
								}else if (newRatDirection == "Down"){
									ratDest = RatDest.Down;
								}else if (newRatDirection == "Left"){
									ratDest = RatDest.Left;
								}
							}else{ //rat cant go anywhere
								CallCheckWin();
								return;
							}
						}
					}
				}while (ratMoveablePath == string.Empty);
				
				if (ratMoveablePath == string.Empty){
					if (ratIdx % 20 > 10){
						AddRatPath(ratIdx - 11, ref ratMoveablePath);
						AddRatPath(ratIdx - 10, ref ratMoveablePath);
						
						AddRatPath(ratIdx + 9, ref ratMoveablePath);
						AddRatPath(ratIdx + 10, ref ratMoveablePath);
					}else{
						AddRatPath(ratIdx - 10, ref ratMoveablePath);
						AddRatPath(ratIdx - 9, ref ratMoveablePath);
						
						AddRatPath(ratIdx + 10, ref ratMoveablePath);
						AddRatPath(ratIdx + 11, ref ratMoveablePath);
					}
				
					AddRatPath(ratIdx - 1, ref ratMoveablePath);
					AddRatPath(ratIdx + 1, ref ratMoveablePath);
				}
			}
			
			// A random free cell among the candidates becomes the target.
			ratMoveablePath = Module.RandomItemInString(ratMoveablePath);
			ratIdx = Convert.ToInt32(ratMoveablePath.GetItemPos(1));
		}
		
		// The shake stops and input stays locked until MoveFinished; sequence 10 makes the next
		// LateUpdate start the animation.
		animateRat.End();
		animateRat.Stop();
		UIManager.instance.LockInput();
		sequence = 10;
	} //end calculate path
	
	/// <summary>
	/// A win is checked first; otherwise a rat on a border cell loses, which clears the save and
	/// restarts after one second.
	/// </summary>
	private void CallCheckWin(){ //in order to make small executing process
		if (!CheckWin()){
			if (CheckLose(ratIdx)){
				UIManager.instance.LockInput(); //lock input if trying to reset
				_GameSaveLoad.GameData().miniGameState.rat = string.Empty;
				_GameSaveLoad.Save();
				StartCoroutine(ResetGame());
			}
		}
	}
	
	/// <summary>
	/// idx is 1-based and must lie in 1..hexagon.Length, or the array access throws.
	/// </summary>
	private void AddRatPath(int idx, ref string path){
		if (hexagon[idx - 1].controlState != UIButton.CONTROL_STATE.DISABLED){
			path = path.AddItem(idx.ToString());
		}
	}
	
	/// <summary>
	/// Reads the list CalculatePath built last. After a move it holds the chosen cell, so only the
	/// trapped case finishes here.
	/// </summary>
	private bool CheckWin(){ //if rat path provide no new path
		if (ratMoveablePath == string.Empty){
			MinigameFinished ();
			return true;
		}

		return false;
	}

	private bool CanEscape(){
		return false;
	}
	
	/// <summary>
	/// Example: 41 ends in 1 and 70 is above 60, so both count as escaped.
	/// </summary>
	private bool CheckLose(int idx){ //escape route
		if (idx < 11 || idx > 60 || idx % 10 == 0 || idx % 10 == 1){
			return true;
		}
		
		return false;
	}
	
	public override void LoadLevel(string name){
		GlobalDefines.Instance.GAME_MODE = GameMode.onGame1;
		interfaceController.StopAllCoroutines(); 
		interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);                 
		interfaceController.interfaceManager.Dismiss();
		
		loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
		Application.LoadLevel(loadName);        
	}
	
	/// <summary>
	/// The one-second wait lets the escape move be seen, and all cells are re-enabled before Setup
	/// places the rat again.
	/// </summary>
	IEnumerator ResetGame(){ //if rat can go anywhere
		yield return new WaitForSeconds(1.0f);
		
		for (int i = 0; i < hexagon.Length; i++){
			hexagon[i].RemoveValueChangedDelegate(CheckButton);
			hexagon[i].RemoveInputDelegate(CheckInput);
			hexagon[i].controlIsEnabled = true;
		}
		
		animateRat.End();
		UIManager.instance.UnlockInput();
		Setup();
	} //end resetgame
	
	/// <summary>
	/// Picks the facing angle from the step between ratIdxBefore and ratIdx, using the same row
	/// rule as CalculatePath. Example: from 35 (35 % 20 is 15) to 24 the step is -11, giving 0
	/// degrees; to 36 it is +1, giving -120. A start cell whose % 20 equals 10 matches neither
	/// branch, so the last angle is kept.
	/// </summary>
	private void RotateRatAnim(){ //to rotate rat when move
		if (ratIdxBefore % 20 > 10){
			if (ratIdx < ratIdxBefore){
				if (System.Math.Abs(ratIdxBefore - ratIdx) == 11){
					rotationPos = Vector3.zero;
				}else if (System.Math.Abs(ratIdxBefore - ratIdx) == 10){
					rotationPos = new Vector3(0, 0, -60);
				}else if (System.Math.Abs(ratIdxBefore - ratIdx) == 1){
					rotationPos = new Vector3(0, 0, -300);
				}
			}else if (ratIdx > ratIdxBefore){
				if (System.Math.Abs(ratIdxBefore - ratIdx) == 9){
					rotationPos = new Vector3(0, 0, -240);
				}else if (System.Math.Abs(ratIdxBefore - ratIdx) == 10){
					rotationPos = new Vector3(0, 0, -180);
				}else if (System.Math.Abs(ratIdxBefore - ratIdx) == 1){
					rotationPos = new Vector3(0, 0, -120);
				}
			}
		}else if (ratIdxBefore % 20 < 10){
			if (ratIdx < ratIdxBefore){
				if (System.Math.Abs(ratIdxBefore - ratIdx) == 10){
					rotationPos = Vector3.zero;
				}else if (System.Math.Abs(ratIdxBefore - ratIdx) == 9){
					rotationPos = new Vector3(0, 0, -60);
				}else if (System.Math.Abs(ratIdxBefore - ratIdx) == 1){
					rotationPos = new Vector3(0, 0, -300);
				}
			}else if (ratIdx > ratIdxBefore){
				if (System.Math.Abs(ratIdxBefore - ratIdx) == 10){
					rotationPos = new Vector3(0, 0, -240);
				}else if (System.Math.Abs(ratIdxBefore - ratIdx) == 11){
					rotationPos = new Vector3(0, 0, -180);
				}else if (System.Math.Abs(ratIdxBefore - ratIdx) == 1){
					rotationPos = new Vector3(0, 0, -120);
				}
			}
		}
		
		ratAnim.transform.localEulerAngles = rotationPos;
		// Moves the rat over 1 second, and MoveFinished runs when the tween ends.
		AnimatePosition.Do(ratAnim.gameObject, EZAnimation.ANIM_MODE.To, hexagon[ratIdx - 1].transform.localPosition, EZAnimation.quinticInOut, 1.0f, 0, null, MoveFinished);
	}
	
	private void MoveFinished(EZAnimation anim){
		UIManager.instance.UnlockInput();
		
		if (ratIdx > 0){
			animateRat = Crash.Do(hexagon[ratIdx - 1].gameObject, crashMag, 0f, 0f, null, null);
		}
		
		// Overwrites item 1 of the saved list with the new cell so the position is kept in the
		// save.
		_GameSaveLoad.GameData().miniGameState.rat = _GameSaveLoad.GameData().miniGameState.rat.SwapItemByPos(1, ratIdx.ToString());
		_GameSaveLoad.Save();
		
		CallCheckWin();
		// Sequence 0 idles until the next click starts another move.
		sequence = 0;
	}
	
	void LateUpdate(){
		switch(sequence){
		case 0:
			//nothing, waiting
			break;
		// Moving straight to 15 makes RotateRatAnim start the tween only once per move.
		case 10: //move
			RotateRatAnim();
			sequence = 15;
			break;
		case 15: //wait until movefinished
			break;
		}
	}
}
