/*
 * Plays a scripted cutscene on entry and then sends the player back. PreviousScene hides the
 * collapse pieces and shadows, and TungguBentar waits 1 s, takes the camera's Animation and sets
 * urutShow to 50. Update then steps through camera clips, a shadow fade, three voiced comments and
 * the collapse. The coroutines move urutShow on at points Update has no case for.
 * WaitAWhileToChangeScene saves oldHouseRobohScene52, which Scene52 reads to show its collapsed
 * state, and loads nextLocation[0]. BlomLoad makes a Bottom Location load happen once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene53 : SceneBase
{
	/// <summary>
	/// Number of collapse pieces, found as collapse0 to collapse11 under the collapse object.
	/// </summary>
	protected static int maxCollapse = 12;
	
	protected UIButton[] bgCollapse = new UIButton[maxCollapse];
	
	protected UIButton bgShadows;
	protected int urutShow;
	protected float getTimer;
	
	/// <summary>
	/// Null until TungguBentar assigns it 1 s after entry.
	/// </summary>
	protected Animation MainCameraAnimation;
	protected Animation sfCollapseTimpa;
	protected FadeSprite fadingAnnie;
	
	public GameObject effectHitam;

	protected ParticleEmitter PartikelDebuTanah;
	
	protected UserInterface thisUserInterface;
	/// <summary>
	/// True on entry and cleared by the first Bottom Location load, so a second request does
	/// nothing.
	/// </summary>
	protected bool BlomLoad;
	
	public override void SetGameMode()
	{
		base.SetGameMode();
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 53";
		
		bgShadows = GameObject.Find("Scene 53/Background Manager/Panel Background/shadow2").GetComponent<UIButton>();
		sfCollapseTimpa = GameObject.Find("Scene 53/Background Manager/Panel Background/collapse timpa").GetComponent<Animation>();
		
		PartikelDebuTanah = GameObject.Find("Scene 53/Background Manager/Panel Background/Particle_debu_tanah").GetComponent<ParticleEmitter>();
		PartikelDebuTanah.emit = false;
		
		thisUserInterface = GameObject.Find("InterfaceController").GetComponent<UserInterface>();
		
		for(int i=0; i < maxCollapse; i++)
		{
			bgCollapse[i] = GameObject.Find("Scene 53/Background Manager/Panel Background/collapse/collapse"+i.ToString()).GetComponent<UIButton>();
			bgCollapse[i].Hide(true);
		}
		
		bgShadows.Hide(true);
		
		// shadow1 is a child of the shadow object and is found by path; step 60 shows it again.
		var exshadow = GameObject.Find(bgShadows.name + "/shadow1").GetComponent<UIButton>();
		exshadow.Hide(true);
		
		urutShow = 0;
		BlomLoad = true;
		
		StartCoroutine(TungguBentar());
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
			showText.ShowTextBox("old_house_outside");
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
		var name = string.Empty;
		var newObj = null as UIButton;
		
		name = obj.name;
		newObj = obj.Data as UIButton;
		
		base.DropEvent(obj);
	}
	
	public override void GetItem(IUIObject obj)
	{
		base.GetItem(obj);
	}
	
	public override void SetDelegate()
	{
		base.SetDelegate();
		
		// The cursor stays hidden for the whole cutscene until WaitAWhileToChangeScene shows it.
		CustomCursor.HideCursor(true);
		
		var bgm = GameObject.Find("Prefab_BGM");
		var threadBGM = bgm.GetComponent<BGM>();
		threadBGM.FadeOutBGM();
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
		if(name == "Bottom Location")
		{
			if(BlomLoad)
			{
				BlomLoad = false;
				// Stops the camera clip and fades the music back in before leaving.
				MainCameraAnimation.Stop();
				
				var bgm = GameObject.Find("Prefab_BGM");
				var threadBGM = bgm.GetComponent<BGM>();
				threadBGM.ForceFadeInBGM();
				
				loadName = "Scene 52";
				Application.LoadLevel (loadName);
			}
		}
	}
	
	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	/// <summary>
	/// Completion callback of the first shadow fade; it starts a ping-pong fade and keeps it in
	/// fadingAnnie so step 170 can stop it.
	/// </summary>
	private void ContinueFadingInOut(EZAnimation anim)
	{
		anim.nullifySprite();
		
		fadingAnnie = FadeSprite.Do(
			bgShadows,
			EZAnimation.ANIM_MODE.By,
			new Color(1,1,1,1),
			new Color(1,1,1, 0.8f),
			EZAnimation.linear,
			-0.5f,
			0f,
			null,
			nullSprite
		);
		fadingAnnie.pingPong = true;
	}
	
	private void Update()
	{
		// Steps 0, 135 and 175 have no case, so Update idles there until a coroutine sets the next
		// step.
		switch(urutShow)
		{
			case 50:
				UIManager.instance.LockInput();
				MainCameraAnimation.Play("53camera1");
				getTimer = Time.realtimeSinceStartup;
				urutShow = 55;
			break;
		
			case 55:
				if(Time.realtimeSinceStartup - getTimer >= 4.5f) // Caution! timing harus di 4.5f
				{
					bgShadows.Hide(false);
					
					// Fades the shadow's alpha from 0 to 1 over 0.5 s and then hands over to
					// ContinueFadingInOut.
					FadeSprite.Do(
						bgShadows,
						EZAnimation.ANIM_MODE.By,
						new Color(1,1,1,0),
						new Color(1,1,1,1),
						EZAnimation.linear,
						0.5f,
						0f,
						null,
						ContinueFadingInOut
					);
					
					getTimer = Time.realtimeSinceStartup;
					urutShow = 60;
				}
			break;
		
			case 60:
				// Waits for both conditions: the 53camera1 clip has ended and at least 0.5 s has
				// passed since the shadow fade began.
				if(!MainCameraAnimation.IsPlaying("53camera1"))
				{
					if(Time.realtimeSinceStartup - getTimer >= 0.5f)
					{
						interfaceController.UpdateJournal(40);
						
						var exshadow1 = GameObject.Find(bgShadows.name + "/shadow1").GetComponent<UIButton>();
						exshadow1.Hide(false);
						
						MainCameraAnimation.Stop();
						
						urutShow = 100;
					}
				}
			break;
			
			case 100:
				// Each comment is shown together with its voice line; the step after it stops that
				// voice once the comment reports done.
				showStaticComment.ShowStaticComment("ANNIE_53_1", true, true);
				thisUserInterface.PlayVoiceOver("DIALOG6ANNIE1");
				
				urutShow = 110;
			break;
			
			case 110:
				if(showStaticComment.isDone)
				{
					thisUserInterface.StopSFX("DIALOG6ANNIE1");
					urutShow = 115;
				}
			break;
			
			case 115:
				// Step 110 has just seen isDone, so the next comment usually starts on the
				// following frame.
				if(showStaticComment.isDone)
				{
					showStaticComment.ShowStaticComment("ANNIE_53_2", true, true);
					thisUserInterface.PlayVoiceOver("DIALOG6ANNIE2");
				
					urutShow = 120;
				}
			break;
			
			case 120:
				if(showStaticComment.isDone)
				{
					thisUserInterface.StopSFX("DIALOG6ANNIE2");
					urutShow = 125;
				}
			break;
			
			case 125:
				if(showStaticComment.isDone)
				{
					showStaticComment.ShowStaticComment("ANNIE_53_3", true, true);
					thisUserInterface.PlayVoiceOver("DIALOG6ANNIE3");
					
					urutShow = 130;
				}
			break;
			
			case 130:
				if(showStaticComment.isDone)
				{
					// WaitAWhile sets step 140 itself after 1 s; step 135 has no case so Update
					// just waits.
					StartCoroutine(WaitAWhile());
					urutShow = 135;
				}
			break;
			
			case 140:
				// Counts from the getTimer set in WaitAWhile, so the collapse starts about 2 s
				// after the last comment ends.
				if(Time.realtimeSinceStartup - getTimer >= 1f)
				{
					interfaceController.PlaySFX("S53_BoardCollapse");
					showStaticComment.ShowStaticComment("Needtogetout_oldhouse", false, true);
					
					// Every collapse piece is shown and its default clip played in the same frame.
					for(int i=0; i < maxCollapse; i++)
					{
						bgCollapse[i].Hide(false);
						bgCollapse[i].GetComponent<Animation>().Play();
					}
					
					PartikelDebuTanah.emit = true;
					
					getTimer = Time.realtimeSinceStartup;
					urutShow = 150;
				}
			break;
			
			case 150:
				if(Time.realtimeSinceStartup - getTimer >= 2f)
				{
					sfCollapseTimpa.Play();
					effectHitam.SetActive(true);
					urutShow = 160;
				}
			break;
			
			case 160:
				// Waits for the "53collapse timpa" clip started in step 150 to end before the
				// final camera clip plays.
				if(!sfCollapseTimpa.IsPlaying("53collapse timpa"))
				{	
					MainCameraAnimation.Play("53camera3");
					getTimer = Time.realtimeSinceStartup;
					urutShow = 170;
				}
			break;
			
			case 170:
				if(Time.realtimeSinceStartup - getTimer >= 2f)
				{
					// Assumes the ping-pong fade from ContinueFadingInOut has already started,
					// which happens once the first 0.5 s fade in step 55 ends.
					fadingAnnie.Stop();
					StartCoroutine(WaitAWhileToChangeScene());
					urutShow = 175;
				}
			break;
		}
	}
	
	private IEnumerator WaitAWhile()
	{
		yield return new WaitForSeconds(1);
		showStaticComment.HideStaticComment(true);
		thisUserInterface.StopSFX("DIALOG6ANNIE3");
		
		MainCameraAnimation.Play("53camera2");
		bgShadows.GetComponent<Animation>().Play("53annieghost");
		
		getTimer = Time.realtimeSinceStartup;
		urutShow = 140;
	}
	
	private IEnumerator WaitAWhileToChangeScene()
	{
		yield return new WaitForSeconds(1);
		
		// The flag is saved before loading, so a later Scene52 entry takes its collapsed branch.
		_GameSaveLoad.GameData().oldHouseRobohScene52 = true;
		_GameSaveLoad.Save();
		
		UIManager.instance.UnlockInput();
		// Resets the step so Update stops acting while the next scene loads.
		urutShow = 0;
		
		CustomCursor.HideCursor(false);
		
		LoadLevel(nextLocation[0], true);
	}
	
	private IEnumerator TungguBentar()
	{
		yield return new WaitForSeconds(1);
		
		interfaceController.PlaySFX("S3_GhostAppear");
		
		// MainCameraAnimation is assigned only here, after the 1 s wait, and setting step 50 then
		// starts the Update sequence.
		MainCameraAnimation = userInterface.mainCam.GetComponent<Animation>();
		
		urutShow = 50;
	}
}
