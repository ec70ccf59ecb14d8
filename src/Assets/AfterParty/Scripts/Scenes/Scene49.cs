/*
 * Plays a short camera cutscene on entering the scene, then sends the player onward. PreviousScene
 * locks input and starts WaitAWhile, which after one second hides the cursor and sets urutCamera
 * to 50. Update then plays the "49camera" animation with its sound. Once the animation stops,
 * Update restores the music volume, unlocks input and loads the "Up Location" target. Hotspot
 * names choose the cursor shape and text, and LoadLevel maps them to Scene 48 or Scene 50.
 */
using UnityEngine;
using System.Collections;

public class Scene49 : SceneBase {

	//for lift camera undramatic style
	protected int urutCamera = 0;
	
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 49";
		UIManager.instance.LockInput();
		UIManager.instance.LockInput();
		StartCoroutine(WaitAWhile());
		// StartCoroutine returns at the coroutine's first one-second wait, so this reset happens
		// before WaitAWhile sets the step to 50.
		urutCamera = 0;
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
			showText.ShowTextBox("cemetery_back");
		}
		if(name == "Up Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("bridge_collapse");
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
		string objName = string.Empty;
		UIButton objSpriteName = null;
		objName = obj.name; //hotspot name
		objSpriteName = obj.Data as UIButton; // item name
		
		base.DropEvent(obj);
	}
	
	public override void GetItem(IUIObject obj)
	{
		base.GetItem(obj);
	}
	
	public override void SetDelegate()
	{
		base.SetDelegate();
		
		// Fades the music out two seconds after delegates are set; Update fades it back in at the
		// saved volume when the animation ends.
		Invoke("FadeBGM", 2f);		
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
		base.PopUpPanelFinish(panel ,transision);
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
		if(name == "Bottom Location")
		{
			loadName = "Scene 48";
			Application.LoadLevel(loadName);
		}
		if(name == "Up Location")
		{
			loadName = "Scene 50";
			Application.LoadLevel(loadName);
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}

	void FadeBGM()
	{
		GameObject.Find("Prefab_BGM").GetComponent<BGM>().FadeOutBGM();
	}

	void Update()
	{
		switch(urutCamera)
		{
		case 50:
			interfaceController.PlaySFX("S49_AnimJessica");
			userInterface.mainCam.GetComponent<Animation>().Play("49camera");
			urutCamera = 60;
			break;
		
		case 60:
			if(!userInterface.mainCam.GetComponent<Animation>().IsPlaying("49camera"))
			{
				GameObject.Find("Prefab_BGM").GetComponent<BGM>().ForceFadeInBGM(_SettingSaveLoad.SettingData().musicVolume);
				
				UIManager.instance.UnlockInput();
				
				// Only the first button named "Up Location" is loaded; if none matches, the step
				// still moves to 100 and nothing loads.
				for(int i = 0; i < nextLocation.Length; i++){
					if(nextLocation[i].name == "Up Location")
					{
						LoadLevel(nextLocation[i],true);
						break;
					}
				}
				urutCamera = 100;
			}
			break;
		}
	}
	
	IEnumerator WaitAWhile()
	{
		yield return new WaitForSeconds(1);
		
		CustomCursor.HideCursor(true);
		urutCamera = 50;
	}
}
