/*
 * Shows a journal as pages of four pictures, with the number of reachable pages derived from the
 * unlock flags in the saved game data. The current page comes from save data when the journal
 * opens and is written back when it closes. Each page change locks input and dismisses the info
 * panel; its transition callback loads the localized textures for the new page. A coroutine then
 * waits for the end of the frame, reveals the pictures whose flags are set, and unlocks input.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class Journal : MonoBehaviour {
	public UIPanel journalPanel;
	public UIPanel infoPanel;
	public exSprite[] info;
	public UIButton leftButton;
	public UIButton rightButton;
	public SpriteText pageToShow;
	public UIButton back;
	
	/// <summary>
	/// Current page, 1-based; each page covers four consecutive entries of journalPicAvailable.
	/// </summary>
	protected int page = 1;
	/// <summary>
	/// Highest page the right button may reach, at most 11, computed once in Start.
	/// </summary>
	protected int lastPageNow = 1;
	
	// Use this for initialization
	void Start () {
		UIManager.instance.LockInput();
		
		leftButton.SetValueChangedDelegate(CheckLeftInput);
		rightButton.SetValueChangedDelegate(CheckRightInput);
		back.SetValueChangedDelegate(CheckBack);
		
		page = _GameSaveLoad.GameData().pageJournal;
		// Each set flag at index i maps to page i / 4 + 1, capped at 11 from index 40 on; indexes
		// are visited in ascending order, so the largest set index decides. Example: a highest set
		// flag at 13 falls in 12..15 and gives page 4.
		for(int i = 0 ; i < _GameSaveLoad.GameData().journalPicAvailable.Length ; i++)
		{
			if(_GameSaveLoad.GameData().journalPicAvailable[i])
			{
				if(i >= 40)
				{
					lastPageNow = 11;
				}
				else if(i >= 36)
				{
					lastPageNow = 10;
				}
				else if(i >= 32)
				{
					lastPageNow = 9;	
				}
				else if(i >= 28)
				{
					lastPageNow = 8;	
				}
				else if(i >= 24)
				{
					lastPageNow = 7;	
				}
				else if(i >= 20)
				{
					lastPageNow = 6;	
				}
				else if(i >= 16)
				{
					lastPageNow = 5;	
				}
				else if(i >= 12)
				{
					lastPageNow = 4;	
				}
				else if(i >= 8)
				{
					lastPageNow = 3;
				}
				else if(i >= 4)
				{
					lastPageNow = 2;	
				}
			}
		}
		
		CheckButton();
		
		// Above page 1 the sprites are hidden before their textures change, and WaitForEndFrame
		// shows them again.
		if(page > 1)
		{
			for(int i = 0 ; i < info.Length; i++)
			{
				info[i].renderer.enabled = false;
				// Path is language folder plus slot-page, so slot index 2 on page 5 loads
				// ".../3-5".
				info[i].renderer.material.mainTexture = Resources.Load("allLocalization/Journal/"+GlobalDefines.Instance.GAME_LANGUAGE+"/"+(i+1).ToString()+"-"+page,typeof(Texture2D)) as Texture2D;
			}
		}
		else
		{
			for(int i = 0 ; i < info.Length; i++)
			{
				info[i].renderer.material.mainTexture = Resources.Load("allLocalization/Journal/"+GlobalDefines.Instance.GAME_LANGUAGE+"/"+(i+1).ToString()+"-"+page,typeof(Texture2D)) as Texture2D;
			}
		}
		
		UpdatePage();
		
		journalPanel.BringIn();
		
		StartCoroutine("WaitForEndFrame");
	}
	
	/// <summary>
	/// Waiting for the end of the frame lets the new textures take effect before any sprite is
	/// shown.
	/// </summary>
	private IEnumerator WaitForEndFrame() {
		yield return new WaitForEndOfFrame();
		
		if(page > 1)
		{
			for(int i = 0 ; i < info.Length ; i++)
			{
				// On page 11 slot indexes 3 and 4 stay hidden here.
				if(i == 3 && page == 11)
					info[i].renderer.enabled = false;
				else if(i == 4 && page == 11)
					info[i].renderer.enabled = false;
				else
					info[i].renderer.enabled = true;
			}
		}

		// CheckPicAvailable then sets the first four slots from the unlock flags of the current
		// page.
		for(int i = 0 ; i < info.Length ; i++)
		{
			CheckPicAvailable();
		}
		
		UIManager.instance.UnlockInput();
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		infoPanel.BringIn();
		back.Hide(false);
	}
	
	public void ChangeCursor(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE)
		{
		}
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
		}
	}
	
	/// <summary>
	/// Saves the page, locks input and hides the pictures, then dismisses both panels; closing
	/// finishes in FadeFinished.
	/// </summary>
	private void CheckBack(IUIObject obj)
	{
		_GameSaveLoad.GameData().pageJournal = page;
		_GameSaveLoad.Save();
		UIManager.instance.LockInput();
		for(int i = 0; i < info.Length ; i++)
		{
			info[i].renderer.enabled = false;
		}
		
		// Runs once when the journal panel's dismiss transition completes.
		journalPanel.AddTempTransitionDelegate(new UIPanelBase.TransitionCompleteDelegate(FadeFinished));
		infoPanel.Dismiss();
		journalPanel.Dismiss();
	}
	
	/// <summary>
	/// Unlocks input, tells the scene controller the journal is closed and destroys the journal's
	/// grandparent object.
	/// </summary>
	private void FadeFinished(UIPanelBase panel,EZTransition transition)
	{
		UIManager.instance.UnlockInput();
		GameObject.Find("Controller").GetComponent<SceneBase>().CloseJournal();
		Destroy(transform.parent.parent.gameObject);
	}
	
	/// <summary>
	/// Page 3 reads flags 8 to 11 for slots 0 to 3.
	/// </summary>
	private void CheckPicAvailable()
	{
		for(int i = 0 ; i < 4 ; i++)
		{
			// Index is (page - 1) * 4 + i.
			if(_GameSaveLoad.GameData().journalPicAvailable[((page - 1) * 4) + i] == true)
			{
				info[i].renderer.enabled = true;
			}
			else
			{
				info[i].renderer.enabled = false;
			}
		}
	}
	
	private void UpdatePage()
	{
		pageToShow.Text = page.ToString();
	}
	
	/// <summary>
	/// Hides the left button on page 1 and the right button on the last reachable page; with only
	/// one page both are hidden.
	/// </summary>
	private void CheckButton()
	{
		if(page == 1)
		{
			leftButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			leftButton.Hide(true);
			if(lastPageNow == 1)
			{
				rightButton.Hide(true);
			}
			else
			{
				rightButton.Hide(false);
			}
		}
		else if(page == lastPageNow)
		{
			leftButton.Hide(false);
			rightButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			rightButton.Hide(true);
		}
		else
		{
			leftButton.Hide(false);
			rightButton.Hide(false);
		}
	}
	
	/// <summary>
	/// Page number and buttons update at once, while the pictures change only after the info panel
	/// has been dismissed.
	/// </summary>
	private void CheckLeftInput(IUIObject obj)
	{
		if(page > 1)
		{
			GameObject.Find("InterfaceController").GetComponent<UserInterface>().PlaySFX("Get_Item");
			UIManager.instance.LockInput();
			page--;
			// GotoNextPage runs when this dismiss transition completes; input stays locked until
			// WaitForEndFrame unlocks it.
			infoPanel.AddTempTransitionDelegate(new UIPanelBase.TransitionCompleteDelegate(GotoNextPage));
			infoPanel.Dismiss();
			UpdatePage();
			CheckButton();
		}
	}
	
	private void CheckRightInput(IUIObject obj)
	{
		if(page <= lastPageNow)
		{
			GameObject.Find("InterfaceController").GetComponent<UserInterface>().PlaySFX("Get_Item");
			UIManager.instance.LockInput();
			page++;
			infoPanel.AddTempTransitionDelegate(new UIPanelBase.TransitionCompleteDelegate(GotoNextPage));
			infoPanel.Dismiss();
			UpdatePage();
			CheckButton();
		}
	}
	
	/// <summary>
	/// Shared by both arrow buttons: hides every sprite, loads the textures for the already changed
	/// page, and restarts the reveal coroutine.
	/// </summary>
	private void GotoNextPage(UIPanelBase panel,EZTransition transition)
	{
		for(int i = 0 ; i < info.Length; i++)
		{
			info[i].renderer.enabled = false;
			info[i].renderer.material.mainTexture = Resources.Load("allLocalization/Journal/"+GlobalDefines.Instance.GAME_LANGUAGE+"/"+(i+1).ToString()+"-"+page,typeof(Texture2D)) as Texture2D;
		}
		
		StartCoroutine("WaitForEndFrame");
	}
}
