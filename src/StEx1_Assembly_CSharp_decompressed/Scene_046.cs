/*
 * Runs a scene that links Scene 44, Scene 47 and Scene 48 and holds one collectable, the branch.
 * PreviousScene resets the UI camera, shows the branch while it is not obtained, and hides the
 * post_off background once bulb2 has been used. GetItem hands the branch to the inventory and
 * saves. SetDelegate clears a Scene 41 hint on the first visit.
 */
using UnityEngine;
using System.Collections;
public class Scene46 : SceneBase {

	private UIButton bgPostOff;

	public override void SetGameMode () 
	{
		base.SetGameMode ();
	}

	public override void PreviousScene ()
	{
		//reset layer
		userInterface.uiCam.cullingMask = 1 << LayerMask.NameToLayer("Interface");

		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 46";

		//show item
		for (int i = 0; i < itemToGet.Length; i++)
		{
			if (itemToGet[i].name == "branch" && _GameSaveLoad.GameData().itemState.branch.itemState == ItemState.NotObtained)
			{
				itemToGet[i].Hide(false);
			}
		}

		//bg post off
		bgPostOff = GameObject.Find("post_off").GetComponent<UIButton>();
		// post_off is looked up by name alone, so the first object with that name is used. It is
		// hidden only after bulb2 has been used.
		if (_GameSaveLoad.GameData().itemState.bulb2.itemState == ItemState.Used1)
		{
			bgPostOff.Hide(true);
		}
	}
	
	public override IEnumerator LoadAllSound ()
	{
		return base.LoadAllSound();
	}
	
	#region ChangeMode
	public override void SetCursorOrShowTextMode (string name) 
	{
		if (name == "Right Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
			showText.ShowTextBox ("church_bastipmal_font");
		}
		
		if (name == "Left Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox ("cemetery_post");
		}

		if (name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox ("cemetery_back");
		}
		
		if (name == "PopUp Carpet")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	#endregion
	
	#region Drag & Drop

	public override void CheckDropItem (IUIObject obj) 
	{
		base.CheckDropItem (obj);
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
		//cek current obj

		if (interfaceController.objToDrag != null)
		{
			return;
		}

		base.GetItem (obj);

		UIButton objButton = obj as UIButton;
		itemToGetNow = obj as UIButton;

		// Turning off the collider at once blocks a second click on the same item before it hides.
		itemToGetNow.GetComponent<BoxCollider>().enabled = false;
		#region Branch
		if (obj.name.ToLower() == "branch")
		{
			// The branch is recorded as Obtained with useFor Syal, and the blink highlights are
			// refreshed.
			HintSystem.RemoveThisHint("Scene 46,branch,");
			interfaceController.GetItem(itemToGetNow, "Syal");
			
			//mengubah status item yg sudah di dapat
			_GameSaveLoad.GameData().itemState.branch.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.branch.useFor = "Syal";
			RefreshBlink();
		}
		#endregion
		
		// Hiding and saving happen for any clicked item, not only the branch.
		objButton.Hide(true);
		
		//save
		_GameSaveLoad.Save();
	}
	#endregion

	#region Button Delegate
	//set all delegate
	public override void SetDelegate ()
	{
		base.SetDelegate ();

		//hint
		if (!_GameSaveLoad.GameData().triggerGateScene41)
		{
			HintSystem.RemoveThisHint("Scene 41,Click_Gate,");
			_GameSaveLoad.GameData().triggerGateScene41 = true;
			_GameSaveLoad.Save();
		}
	}
	
	//remove all delegate
	public override void RemoveDelegate ()
	{
		base.RemoveDelegate ();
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
		// Each exit name maps to one scene, and a name that matches none loads nothing.
		if (name == "Right Location")
		{
			loadName = "Scene 44";
			Application.LoadLevel(loadName);
		}
		
		if (name == "Left Location")
		{
			loadName = "Scene 47";
			Application.LoadLevel(loadName);
		}

		if (name == "Up Location")
		{
			loadName = "Scene 48";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
}
