/*
 * Runs the corridor room that holds three collectible rocks, with exits to Scene 25 and Scene 27.
 * SetGameMode shows each rock whose saved state is Hide. GetItem turns a clicked rock into an
 * inventory item: it marks the rock Obtained with use "NeedRock", drops its hint, refreshes
 * blinking, hands it to interfaceController, hides the button and saves.
 */
using UnityEngine;
using System.Collections;

public class Scene26 : SceneBase 
{
	public Scene26 () : base() {}
	
	public override void SetGameMode()
	{
		base.SetGameMode();
		
		// Each rock is checked on its own, so any mix of picked and unpicked rocks is restored. A
		// rock whose saved state is Obtained keeps its default visibility.
		if(_GameSaveLoad.GameData().itemState.rock1.itemState == ItemState.Hide)
		{
			GameObject.Find("rock1").GetComponent<UIButton>().Hide(false);
		}
		
		if(_GameSaveLoad.GameData().itemState.rock2.itemState == ItemState.Hide)
		{
			GameObject.Find("rock2").GetComponent<UIButton>().Hide(false);
		}
		
		if(_GameSaveLoad.GameData().itemState.rock3.itemState == ItemState.Hide)
		{
			GameObject.Find("rock3").GetComponent<UIButton>().Hide(false);
		}
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 26";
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
			
			showText.ShowTextBox("mansion_corridor");
		}
		if (name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			
			showText.ShowTextBox("farmhouse_outside");
		}
		
		if (name == "PopUp Carpet")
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
		// Clicks are ignored while an item is being dragged, so no pick-up or save happens
		// mid-drag.
		if(interfaceController.objToDrag != null) return;
		
		base.GetItem(obj);
		
		UIButton _tmpButton = obj as UIButton;
		string _tmpUse = string.Empty;
		
		if(obj.name == "rock1")
		{
			// The hint key must match the hint entry exactly, including the trailing comma.
			HintSystem.RemoveThisHint("Scene 26,rock1,");
			// All three rocks share the use tag "NeedRock", so any of them satisfies the same
			// need.
			_tmpUse = "NeedRock";
			_GameSaveLoad.GameData().itemState.rock1.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.rock1.useFor = _tmpUse;
			RefreshBlink();
		}
		else if(obj.name == "rock2")
		{
			HintSystem.RemoveThisHint("Scene 26,rock2,");
			_tmpUse = "NeedRock";
			_GameSaveLoad.GameData().itemState.rock2.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.rock2.useFor = _tmpUse;
			RefreshBlink();
		}
		else if(obj.name == "rock3")
		{
			HintSystem.RemoveThisHint("Scene 26,rock3,");
			_tmpUse = "NeedRock";
			_GameSaveLoad.GameData().itemState.rock3.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.rock3.useFor = _tmpUse;
			RefreshBlink();
		}
		
		// For names other than the three rocks, _tmpUse stays empty and no saved state changes,
		// but the button is still handed over and hidden.
		interfaceController.GetItem(_tmpButton,_tmpUse);
		_tmpButton.Hide(true);
		
		// This saves after the state changes, so a pick-up survives a scene switch.
		_GameSaveLoad.Save();
	}
	
	public override void SetDelegate()
	{
		base.SetDelegate();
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
	}
	
	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
	}
	
	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
	}
	
	public override void ClosePopUp()
	{
		base.ClosePopUp();
	}
	
	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
	}
	
	/// <summary>
	/// Names that match neither exit load nothing.
	/// </summary>
	public override void LoadLevel(string name)
	{
		if(name == "Bottom Location")
		{
			loadName = "Scene 25";
			Application.LoadLevel(loadName);
		}
		
		if(name == "Up Location")
		{
			loadName = "Scene 27";
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
}
