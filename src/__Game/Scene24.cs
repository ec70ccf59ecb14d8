/*
 * Runs the room whose dinner table opens a hidden-object scene and whose exits lead to Scene 13
 * and Scene 25. PreviousScene decides from saved item states whether the table is hidden, or
 * sparkling and clickable. SetCursorOrShowTextMode picks the cursor and label on hover. A click on
 * the table goes through CheckDropItem to LoadLevel, which maps names to scenes. SetDelegate plays
 * a one-time Annie animation that keeps input locked until a two-stage callback chain ends in
 * WaitAnimAnnieFinished.
 */
using UnityEngine;
using System.Collections;

public class Scene24 : SceneBase 
{
	public UIButton hogDinnerTable;
	public UIButtonMelvato annie;
	
	public Scene24 () : base() {}
	
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 24";
		
		// If the saved glove state is Hide, the table button is hidden and gets no delegates, so
		// it cannot be clicked at all.
		if(_GameSaveLoad.GameData().itemState.glove.itemState == ItemState.Hide)
		{
			hogDinnerTable.Hide(true);
		}
		else
		{
			// The table sparkles and gets input only when the knife state is Hide. In every other
			// state it stays visible but inert.
			if(_GameSaveLoad.GameData().itemState.knife.itemState == ItemState.Hide)
			{
				ShowParticleHOGSparkle(true);
				hogDinnerTable.SetInputDelegate(ChangeCursor);
				hogDinnerTable.SetValueChangedDelegate(CheckDropItem);
			}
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
			
			showText.ShowTextBox("mansion_hall");
		}
		if (name == "Right Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
			
			showText.ShowTextBox("mansion_corridor");
		}
		
		if(name == "HOG Dinner Table")
		{
			// This uses the same knife check as PreviousScene, so the zoom cursor and label appear
			// only when the table was made clickable.
			if(_GameSaveLoad.GameData().itemState.knife.itemState == ItemState.Hide)
			{
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
				
				showText.ShowTextBox("hog_dinner_table");
			}
		}
		if(name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		
		if(obj.name == "HOG Dinner Table")
		{
			if(_GameSaveLoad.GameData().itemState.knife.itemState == ItemState.Hide)
			{
				// Entry happens only when nothing is being dragged, so dropping an inventory item
				// on the table does not load the hidden-object scene.
				if(interfaceController.objToDrag == null)
				{
					LoadLevel(obj);
				}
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
		// Pick-ups are ignored while an item is being dragged.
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
		
		// The flag is set and saved before the animation starts, so Annie appears at most once per
		// save, even if the scene is left mid-animation.
		if(_GameSaveLoad.GameData().itemState.pocketWatchClean2.itemState != ItemState.Hide && _GameSaveLoad.GameData().annieAppearScene24 == false)
		{
			_GameSaveLoad.GameData().annieAppearScene24 = true;
			_GameSaveLoad.Save();
			
			// The cursor stays hidden and input stays locked for the whole animation chain.
			// WaitAnimAnnieFinished restores both.
			CustomCursor.HideCursor(true);
			UIManager.instance.LockInput();
			annie.Hide(false);
			annie.SetAnimCompleteDelegate(AnimAnnieFinished);
			annie.playAnimCode(0);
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
	
	public override void LoadLevel(string name)
	{
		if(name == "HOG Dinner Table")
		{
			// CallHOG runs before the scene switch, because Application.LoadLevel replaces the
			// current scene.
			CallHOG();
			
			loadName = "HOG Dinner Table";
			Application.LoadLevel(loadName);
		}
		
		// Names that match none of these three cases load nothing.
		if(name == "Bottom Location")
		{
			loadName = "Scene 13";
			Application.LoadLevel(loadName);
		}
		
		if(name == "Right Location")
		{
			loadName = "Scene 25";
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	private void WaitAnimAnnieFinished(EZAnimation anim)
	{
		// Annie is hidden again after sliding, so she is only ever seen during this one-time
		// sequence.
		annie.Hide(true);
		CustomCursor.HideCursor(false);
		UIManager.instance.UnlockInput();
	}
	
	private void AnimAnnieFinished(SpriteBase sprite)
	{
		// This moves Annie linearly from (415,-30,964) to (470,-30,964) in By mode over 2 seconds
		// with no delay. When it completes, WaitAnimAnnieFinished runs.
		AnimatePosition.Do(annie.gameObject, EZAnimation.ANIM_MODE.By, new Vector3(415, -30, 964), new Vector3(470, -30, 964), EZAnimation.linear, 2, 0, null, WaitAnimAnnieFinished);
	}
}
