/*
 * Runs a scene whose Bottom exit returns to Scene 44 and whose church hall opens a hidden-object
 * scene. PreviousScene enables the hall's button and sparkle in either of two cases: the batteries
 * are still not obtained, or bulb2 is used while the wirecutter is still not obtained. LoadLevel,
 * however, opens the hidden-object scene only while the wirecutter is not obtained, even if the
 * batteries case enabled the button.
 */
using UnityEngine;
using System.Collections;

public class Scene45 : SceneBase {
	
	public UIButton hogChurchHall;

	public override void SetGameMode () 
	{
		base.SetGameMode ();
	}
	
	public override void PreviousScene () 
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 45";

		if (_GameSaveLoad.GameData().itemState.batteries.itemState == ItemState.NotObtained)
		{
			// Both blocks run the same setup. Set-delegate calls replace any delegate already
			// assigned, so when both conditions hold, the hall still has just one handler of each
			// kind.
			ShowParticleHOGSparkle(true);
			
			hogChurchHall.Hide (false);
			hogChurchHall.GetComponent<BoxCollider>().enabled = true;
			hogChurchHall.SetInputDelegate(ChangeCursor);
			hogChurchHall.SetValueChangedDelegate(CheckDropItem);
		}
		
		if (_GameSaveLoad.GameData().itemState.bulb2.itemState == ItemState.Used1
		    && _GameSaveLoad.GameData().itemState.wirecutter.itemState == ItemState.NotObtained)
		{
			ShowParticleHOGSparkle(true);
			
			hogChurchHall.Hide (false);
			hogChurchHall.GetComponent<BoxCollider>().enabled = true;
			hogChurchHall.SetInputDelegate(ChangeCursor);
			hogChurchHall.SetValueChangedDelegate(CheckDropItem);
		}
	}
	
	public override IEnumerator LoadAllSound ()
	{
		return base.LoadAllSound();
	}
	
	#region ChangeMode
	public override void SetCursorOrShowTextMode (string name) 
	{
		if (name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox ("church_bastipmal_font");
		}
		
		if (name == "PopUp Carpet")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}

		//HOG Church Hall
		if (name == "HOG Church Hall")
		{
			// Hovering the hall shows the zoom cursor and its text key.
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			showText.ShowTextBox("HOG_Church_Hall");
		}
	}
	#endregion
	
	#region Drag & Drop
	
	public override void CheckDropItem (IUIObject obj) 
	{
		base.CheckDropItem (obj);

		// The hall acts as a plain click. It is handled only when nothing is being dragged, and
		// the click is passed on to LoadLevel.
		if (interfaceController.objToDrag == null)
		{
			//hog church hall
			if (obj.name == "HOG Church Hall")
			{
				LoadLevel(obj);
				return;
			}
		}
	}
	
	public override void DropEvent (UIButton obj) 
	{
		string popUpName = string.Empty;
		UIButton btnDrag = null;
		
		//get string popup name
		popUpName = obj.name;
		
		//get button drag
		btnDrag = obj.Data as UIButton;
		
		if (popUpName == obj.name)
		{
			if (btnDrag.name.ToLower() == string.Empty)
			{
			}
		}

		base.DropEvent (obj);
	}
	#endregion
	
	#region Button Click / GetItem
	public override void GetItem (IUIObject obj) 
	{
		base.GetItem (obj);
	}
	#endregion
	
	#region Button Delegate
	//set all delegate
	public override void SetDelegate ()
	{
		base.SetDelegate ();
	}
	
	//remove all delegate
	public override void RemoveDelegate ()
	{
		base.RemoveDelegate ();

		// Detaches the handlers set in PreviousScene. This runs even when neither condition
		// attached them.
		hogChurchHall.RemoveInputDelegate(ChangeCursor);
		hogChurchHall.RemoveValueChangedDelegate(CheckDropItem);
	}
	#endregion
	
	#region PopUp
	public override void ShowPopUp (IUIObject obj) 
	{
		base.ShowPopUp (obj);
	}
	
	//set delegate when popup is open
	public override void SetPopUpDelegate ()
	{
		base.SetPopUpDelegate ();
	}
	
	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision) 
	{
		base.PopUpPanelFinish (panel, transision);
	}
	
	//remove delegate when popup is close
	public override void RemovePopUpDelegate () 
	{
		base.RemovePopUpDelegate ();
	}
	
	public override void ClosePopUp () 
	{
		base.ClosePopUp ();
	}
	
	public override void ClickEvent (IUIObject obj) 
	{
		base.ClickEvent (obj);
	}
	#endregion
	
	public override void LoadLevel (string name)
	{
		if (name == "Bottom Location")
		{
			loadName = "Scene 44";
			Application.LoadLevel(loadName);
		}
		//HOG church
		else if (name == "HOG Church Hall" && _GameSaveLoad.GameData().itemState.wirecutter.itemState == ItemState.NotObtained)
		{
			CallHOG();
			loadName = "HOG Church Hall";
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
}
