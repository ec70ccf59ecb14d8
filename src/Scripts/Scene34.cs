/*
 * Runs an outdoor hub with three exits, a text label and cursor for each, and a carpet close-up.
 * One exit is blocked with a comment while the hairpin is still undiscovered; the other handlers
 * pass straight to SceneBase.
 */
using UnityEngine;
using System.Collections;


public class Scene34 : SceneBase
{
	
    public override void SetGameMode()
    {
		base.SetGameMode();
    }
	
	public override void PreviousScene()
	{
		// Records this scene so the next scene knows where the player came from.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 34";
	}
	
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	
    public override void SetCursorOrShowTextMode(string name)
    {		
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("farmhouse_door");
		}
		
		if(name == "Up1 Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("annie_house");
		}
		
		if(name == "Up2 Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("church_outside");
		}
		
		if(name == "PopUp Carpet")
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
		string name = string.Empty;
		UIButton data = null;
		
		name = obj.name;
		data = obj.Data as UIButton;
		
		if(name == obj.name && data.name.ToLower() == "")
		{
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
		
		// While the hairpin's saved state is still Unkown, the second exit's level-loading
		// delegate is swapped for PreventToNextLocation, so clicking it shows a comment instead of
		// loading. The check runs only when delegates are set, so the exit unlocks on the next
		// load of the scene after the hairpin state changes.
		if(_GameSaveLoad.GameData().itemState.hairpin.itemState == ItemState.Unkown)
		{
			nextLocation[1].RemoveValueChangedDelegate(LoadLevel);
			nextLocation[1].SetValueChangedDelegate(PreventToNextLocation);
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
	
    /// <summary>
    /// Maps each exit hotspot to its level: down to Scene 30, the first upward exit to Scene 35 and
    /// the second to Scene 41.
    /// </summary>
    public override void LoadLevel(string name)
    {
		if(name == "Bottom Location")
		{
			loadName = "Scene 30";
			Application.LoadLevel(loadName);
		}
		
		if(name == "Up1 Location")
		{
			loadName = "Scene 35";
			Application.LoadLevel(loadName);
		}
		
		if(name == "Up2 Location")
		{
			loadName = "Scene 41";
			Application.LoadLevel(loadName);
		}
    }
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
		// Shown after the base handling, whenever the blocked exit is clicked.
		showStaticComment.ShowStaticComment("prevent_to_church");
	}
}
