/*
 * Runs the corridor room with a locked door. Until the saved pocketWatchClean2 state stops being
 * Hide, the door popup is clickable and the forward exit (nextLocation[1]) is blocked. After that,
 * the first visit plays a one-time cutscene. The path is SetDelegate, then WaitAWhileToZoom after
 * 1 s, which locks input, then WaitASecond, then Update's sequence states: 400 zooms in, 450
 * starts the door fade, 480 waits, FadingDoorOpenFinished and WaitASecond2 lead to 500, which
 * zooms back and unlocks. PreviousScene applies the same collider rules right away, so the room is
 * consistent before that delayed check runs.
 */
using UnityEngine;
using System.Collections;

public class Scene25 : SceneBase 
{
	public Scene25 () : base() {}
	
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 25";
		
		if(_GameSaveLoad.GameData().itemState.pocketWatchClean2.itemState != ItemState.Hide)
		{
			// Once the watch state is no longer Hide, the door popup is switched off. Otherwise
			// the exit is blocked and the popup stays clickable.
			popUp[0].GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			nextLocation[1].GetComponent<BoxCollider>().enabled = false;
			popUp[0].GetComponent<BoxCollider>().enabled = true;
		}
		
		// If the door was opened on an earlier visit, the exit and the open-door sprite are
		// restored at once, without the cutscene.
		if(_GameSaveLoad.GameData().itemState.pocketWatchClean2.itemState != ItemState.Hide && _GameSaveLoad.GameData().doorOpenScene25)
		{
			nextLocation[1].GetComponent<BoxCollider>().enabled = true;
			
			// This relies on an object named "Door Open" being present in the scene.
			GameObject.Find("Door Open").GetComponent<UIButton>().Hide(false);
		}
	}
	
	public override IEnumerator LoadAllSound ()
	{
		return base.LoadAllSound();
	}
	
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			
			showText.ShowTextBox("mansion_dining_room");
		}
		if (name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			
			showText.ShowTextBox("farmhouse_forest");
		}
		
		if (name == "PopUp DoorCorridor")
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
		
		if(obj.name == "CheckDoor")
		{
			// Clicking the door with no item dragged only plays the locked sound and comment. No
			// item opens it here.
			if(interfaceController.objToDrag == null)
			{
				interfaceController.PlaySFX("S25_DoorLocked");
				showComment.ShowComment("mansion_doorcorridor_locked");
			}
		}
	}
	
	public override void DropEvent(UIButton obj)
	{
		string _tmpUse = string.Empty;
		UIButton _tmpButton = null;
		
		_tmpUse = obj.name;
		_tmpButton = obj.Data as UIButton;
		
		if(_tmpUse == obj.name)
		{
			if(_tmpButton.name.ToLower() == string.Empty)
			{
			}
		}
		
		base.DropEvent(obj);
	}
	
	public override void GetItem(IUIObject obj)
	{
		if(interfaceController.objToDrag != null) return;
		
		base.GetItem(obj);
		
		UIButton _tmpButton = obj as UIButton;
		string _tmpUse = string.Empty;
		
		if(obj.name == string.Empty)
		{
			
		}
		
		interfaceController.GetItem(_tmpButton,_tmpUse);
		_tmpButton.Hide(true);
		
		_GameSaveLoad.Save();
	}
	
	public override void SetDelegate()
	{
		base.SetDelegate();
		// The door check is delayed by one second through WaitAWhileToZoom rather than run
		// immediately.
		StartCoroutine(WaitAWhileToZoom());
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
		
		// The open popup is identified by the name of the first popup button's grandparent, so
		// popUpButton must be non-empty.
		if(popUpButton[0].transform.parent.parent.name == "PopUp DoorCorridor Manager")
		{
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "CheckDoor")
				{
					// These two delegates are removed with the same methods in
					// RemovePopUpDelegate. Keep the two lists paired so handlers don't stack
					// across popup openings.
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
		}
	}
	
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp DoorCorridor Manager")
		{
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "CheckDoor")
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					// After the panel transition ends, the CheckDoor collider is re-enabled and
					// enlarged to 400×400 in x and y.
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(400f,400f,0f);
				}
			}
		}
	}
	
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp DoorCorridor Manager")
		{
			for(int i = 0; i < popUpButton.Length; i++)
			{
				if(popUpButton[i].name == "CheckDoor")
				{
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
	}
	
	public override void LoadLevel(string name)
	{
		if(name == "Bottom Location")
		{
			loadName = "Scene 24";
			Application.LoadLevel(loadName);
		}
		
		if(name == "Up Location")
		{
			loadName = "Scene 26";
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	private void FadingDoorOpenFinished(EZAnimation anim)
	{
		// The faded sprite's animation reference is released, then one more second passes before
		// the camera returns.
		anim.nullifySprite();
		StartCoroutine(WaitASecond2());
	}
	
	private IEnumerator WaitAWhileToZoom()
	{
		yield return new WaitForSeconds(1f);
		
		if(_GameSaveLoad.GameData().itemState.pocketWatchClean2.itemState != ItemState.Hide)
		{
			popUp[0].GetComponent<BoxCollider>().enabled = false;
			
			if(_GameSaveLoad.GameData().doorOpenScene25 == false)
			{
				// The flag is saved before the cutscene, so leaving mid-way won't replay it. The
				// else branch then takes the direct restore path.
				_GameSaveLoad.GameData().doorOpenScene25 = true;
				_GameSaveLoad.Save();
				
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				
				// The exit stays blocked during the cutscene. Case 500 re-enables it at the end.
				nextLocation[1].GetComponent<BoxCollider>().enabled = false;
				
				StartCoroutine(WaitASecond());
			}
			else
			{
				nextLocation[1].GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("Door Open").GetComponent<UIButton>().Hide(false);
			}
		}
		else
		{
			nextLocation[1].GetComponent<BoxCollider>().enabled = false;
			popUp[0].GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	private IEnumerator WaitASecond()
	{
		yield return new WaitForSeconds(1f);
		
		// Setting sequence to 400 hands control to Update, which starts the zoom on the next
		// frame.
		sequence = 400;
	}
	
	private IEnumerator WaitASecond2()
	{
		yield return new WaitForSeconds(1f);
		
		sequence = 500;
	}
	
	/// <summary>
	/// A frame-driven state machine on sequence: 0 and 480 idle, and 400, 450 and 500 are the
	/// cutscene steps. Coroutines and animation callbacks move it between the idle states.
	/// </summary>
	private void Update()
	{
		switch(sequence)
		{
		case 0: break;
		case 400:
			//zoom
			userInterface.mainCam.transform.localPosition = Vector3.Lerp(userInterface.mainCam.transform.localPosition,new Vector3(60f,70f,-10f),3f*Time.deltaTime);
			// The field of view drops 40 per second and is clamped at 23, so from 43 it bottoms
			// out in 0.5 s.
			userInterface.mainCam.fieldOfView -= 40f*Time.deltaTime;
			if(userInterface.mainCam.fieldOfView < 23f)
			{
				userInterface.mainCam.fieldOfView = 23f;
			}
			
			// Once x and y both pass 59, the camera snaps exactly to the target and the sequence
			// moves on.
			if(userInterface.mainCam.transform.localPosition.x > 59f)
			{
				if(userInterface.mainCam.transform.localPosition.y > 59f)
				{
					userInterface.mainCam.transform.localPosition = new Vector3(60f, 70f, -10f);
					userInterface.mainCam.fieldOfView = 23f;
					sequence = 450;
				}
			}
			break;
		case 450:
			// Case 450 runs for one frame only: it starts the 2-second alpha fade from 0 to 1 and
			// parks in 480 until FadingDoorOpenFinished fires.
			interfaceController.PlaySFX("S25_OpenGate");
			GameObject.Find("Door Open").GetComponent<UIButton>().Hide(false);
			FadeSprite.Do(GameObject.Find("Door Open").GetComponent<UIButton>(),EZAnimation.ANIM_MODE.By, new Color(1f,1f,1f,0f),new Color(1f,1f,1f,1f),EZAnimation.linear, 2f, 0f, null, FadingDoorOpenFinished);
			sequence = 480;
			break;
		case 480:break;
		case 500:
			//return
			userInterface.mainCam.transform.localPosition = Vector3.Lerp(userInterface.mainCam.transform.localPosition,new Vector3(0f,0f,-10f),6f*Time.deltaTime);
			userInterface.mainCam.fieldOfView += 40f*Time.deltaTime;
			if(userInterface.mainCam.fieldOfView > 43f)
			{
				userInterface.mainCam.fieldOfView = 43f;
			}
			
			// The x<1 and y<1 test works because the camera approaches 0 from the positive zoom
			// position. The snap, the exit collider and the unlock all happen together, then the
			// machine goes idle.
			if(userInterface.mainCam.transform.localPosition.x < 1f)
			{
				if(userInterface.mainCam.transform.localPosition.y < 1f)
				{
					nextLocation[1].GetComponent<BoxCollider>().enabled = true;
					userInterface.mainCam.transform.localPosition = new Vector3(0f, 0f, -10f);
					userInterface.mainCam.fieldOfView = 43f;
					
					UIManager.instance.UnlockInput();
					CustomCursor.HideCursor(false);
					sequence = 0;
				}
			}
			break;
		}
	}
}
