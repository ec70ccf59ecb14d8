/*
 * Runs a minigame in which the player aims a target with the mouse and throws pebbles at a crow
 * sprite that plays animations and hops sideways. At most two pebbles are in flight at once.
 * SetGameMode grabs the Back and Skip buttons and locks input. SetDelegate then wires the buttons,
 * finds the pebbles, crow and target, and picks the crow's first animation. Each release of the
 * throw button launches the first pebble whose ThrowingCrow_collid is not marked thrown, aimed
 * from the target position. LateUpdate eases the target toward the mouse and drives the crow
 * through the urutCrow state machine, and a pebble hitting the crow sets urutCrow to 100, which
 * saves the win once and finishes the minigame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThrowingCrow : SceneBase 
{
	/// <summary>
	/// Number of pebble bodies. It sizes bodyPebble and bounds every loop over it, so objects named
	/// pebbel0 up to pebbel(maxBody-1) must exist.
	/// </summary>
	protected static int maxBody = 2;
	protected UIButton btThrow;
	protected Vector3 shootPoint;
	protected PackedSprite melvatoCrow;
	/// <summary>
	/// Index of the crow animation to play next: 1 to 3 lead into state 40, 4 plays before a hop
	/// and 5 after it.
	/// </summary>
	protected int animasiCrow;
	/// <summary>
	/// Crow state, normally animasiCrow * 10 (10 to 50); ThrowingCrow_collid raises it to 100 on a
	/// crow hit, and LateUpdate then moves it to 110 so the win runs once.
	/// </summary>
	public int urutCrow;
	protected Rigidbody[] bodyPebble = new Rigidbody[maxBody];
	/// <summary>
	/// Z given to a launched pebble: 962 for pebble 0, 960 for pebble 1, or 964 when the target is
	/// over the crow.
	/// </summary>
	protected float rndmZpos;
	protected UIButton target;
	protected Vector3 startLerp;
	protected Vector3 endLerp;
	/// <summary>
	/// Current click-driven tween of the target, stopped before a new one starts.
	/// </summary>
	protected AnimatePosition animPosTarget;
	
	public override void SetGameMode ()
	{
		GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
		nextLocation[0] = GameObject.Find("Back").GetComponent<UIButton>();
		nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
		UIManager.instance.LockInput();
	}
	
	public override void PreviousScene ()
	{
		
	}
	
	public override void SetDelegate ()
	{
		background.SetInputDelegate(CheckCursorIsHidden);
		StartCoroutine(SetThisCursor());
		nextLocation[0].SetValueChangedDelegate (LoadLevel);
		nextLocation[1].SetValueChangedDelegate (CheckSkip);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		UIManager.instance.UnlockInput();
		Invoke("CallHelpForMG", .2f);
		
		btThrow = GameObject.Find("MiniGame ThrowingCrow/Background Manager/Panel Background/Item/throw").GetComponent<UIButton>();		
		btThrow.SetInputDelegate(throwCrow);
		
		for(int i = 0; i < maxBody; i++ )
		{
			bodyPebble[i] = GameObject.Find("MiniGame ThrowingCrow/Background Manager/Panel Background/Item/pebbel" + i).GetComponent<Rigidbody>();
			// Pebbles stay asleep until a throw wakes them.
			bodyPebble[i].Sleep();
		}
		melvatoCrow = GameObject.Find("crow").GetComponent<PackedSprite>();
		
		// Random.Range with ints excludes the maximum, so the first animation is 1, 2 or 3 and
		// urutCrow starts at 10, 20 or 30.
		animasiCrow = Random.Range(1, 4);
		urutCrow =  animasiCrow * 10;
		
		target = GameObject.Find("target").GetComponent<UIButton>();
		// Centres the target in x and y while keeping its depth.
		target.transform.localPosition = new Vector3(0, 0, target.transform.localPosition.z);
	}
		
	public override void SetCursorOrShowTextMode(string name)
	{
		if (name == "Bottom Location") 
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	public override void LoadLevel(string name)
	{
		// Leaving through Back or the bottom exit before the minigame was ever won clears
		// FINISH_MG; once it is won, the flag is left as it is.
		if ((name == "Back" || name == "Bottom Location") && !_GameSaveLoad.GameData().finishMGThrowingCrow) GlobalDefines.Instance.FINISH_MG = false;
		
		GlobalDefines.Instance.GAME_MODE = GameMode.onGame1;
		// Interface coroutines stop and a mode-switch transition is queued before the interface is
		// dismissed, then the scene stored as PREVIOUS_SCENE is loaded.
		interfaceController.StopAllCoroutines();
		interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
		interfaceController.interfaceManager.Dismiss ();
		loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
		Application.LoadLevel(loadName);
	}
	
	void CheckSkip (IUIObject obj)
	{
		// Skip counts as a win: the finish flag is saved and the win sound plays before
		// MinigameFinished.
		_GameSaveLoad.GameData().finishMGThrowingCrow = true;
		_GameSaveLoad.Save();
		interfaceController.PlaySFX("MG_ThrowingCrow_Win");
		MinigameFinished();
	}
	
	/// <summary>
	/// Same win sequence as CheckSkip, after a six second wait.
	/// </summary>
	IEnumerator WaitAWhile ()
	{
		yield return new WaitForSeconds(6);
		_GameSaveLoad.GameData().finishMGThrowingCrow = true;
		_GameSaveLoad.Save();
		interfaceController.PlaySFX("MG_ThrowingCrow_Win");
		MinigameFinished();
	}
	
	void throwCrow (ref POINTER_INFO ptr)
	{	
		// Only a pointer release throws, and the break launches at most one pebble per release;
		// when every pebble is already thrown the release does nothing.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			for(int i = 0; i < maxBody; i++ )
			{
				if(bodyPebble[i].GetComponent<ThrowingCrow_collid>().SetThrownValue == false)
				{					
					// isKinematic is cleared before SetThrownValue wakes the body and enables its
					// collider, and backPoint records the target position that the pebble later
					// compares with its height.
					bodyPebble[i].isKinematic = false;
					bodyPebble[i].GetComponent<ThrowingCrow_collid>().SetThrownValue = true;
					
					shootPoint = target.transform.localPosition;
					bodyPebble[i].GetComponent<ThrowingCrow_collid>().backPoint = target.transform.localPosition;
					shootPoint.x = target.transform.localPosition.x / 1;
					
					// Targets in these side bands get x halved. For example, target (-200, 50)
					// yields shootPoint (-100, 350, 0) after y gains 300, while target x 100 stays
					// 100.
					if(shootPoint.x >= -245 && shootPoint.x <= -145)
					{
						shootPoint.x = target.transform.localPosition.x / 2;
					}
					else if(shootPoint.x >= 130 && shootPoint.x < 230)
					{
						shootPoint.x = target.transform.localPosition.x / 2;
					}
					
					shootPoint.y = target.transform.localPosition.y + 300;
					shootPoint.z = 0;
					
					rndmZpos = 962 - (i * 2);
					
					// Compares world positions: a target within 30 units of the crow horizontally
					// and from 35 below to 25 above it puts the pebble at z 964.
					if(target.transform.position.x >= melvatoCrow.transform.position.x - 30) 
					{
						if(target.transform.position.x <= melvatoCrow.transform.position.x + 30)
						{
							if(target.transform.position.y >= melvatoCrow.transform.position.y - 35 )
							{
								if(target.transform.position.y <= melvatoCrow.transform.position.y + 25)
								{
									rndmZpos = 964;
								}
							}
						}
					}
					
	
					bodyPebble[i].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
					// Every throw starts from (0, -420) at scale 0.4, with both its constant force
					// and its starting velocity equal to shootPoint.
					bodyPebble[i].transform.position = new Vector3(0, -420, rndmZpos);
					bodyPebble[i].GetComponent<ConstantForce>().force = shootPoint;
					bodyPebble[i].velocity  = shootPoint;
					
					// A throw during states 10 to 30 stops the crow's animation and jumps to state
					// 40, which starts a hop; states 40 and above are left alone.
					if(urutCrow < 40)
					{
						melvatoCrow.StopAnim();
						animasiCrow = 4;
						urutCrow =  animasiCrow * 10;
					}
					
					break;
				}
			}
		}
	}
	
	void LateUpdate ()
	{
		// The target follows the mouse only while sequenceMGHelp is 0. Screen coordinates are
		// shifted so the screen centre is the origin, and the factor deltaTime * 1.5 moves the
		// target a small fraction of the remaining distance each frame.
		if(sequenceMGHelp == 0)
		{
			startLerp = target.transform.localPosition;
			endLerp = new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2, target.transform.localPosition.z);
		
			target.transform.localPosition =   Vector3.Lerp(startLerp, endLerp, Time.deltaTime * 1.5f);
			
			if(Input.GetMouseButtonDown(0))
			{
				// A click replaces any running tween with a one-second expOut tween to the click
				// point at z -4.
				if(animPosTarget != null)
				{
					animPosTarget.Stop();
					animPosTarget = null;
				}
				
				animPosTarget = AnimatePosition.Do(target.gameObject, EZAnimation.ANIM_MODE.To, 
				new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2, -4),
				EZAnimation.expOut, 1, 0, null, nullSprite);
			}
			
			if (GlobalDefines.Instance.OPTION_STATE != OptionState.onGame)
			{
			    // With the pointer in the bottom 200 pixels, the target is hidden and
			    // HideCursor(false) is called if HideCursor() reports true; above that, the
			    // reverse is done when it reports false.
			    if(Input.mousePosition.y < 200)
			        {
			            if(CustomCursor.HideCursor())
			            {
			                target.Hide(true);
			                CustomCursor.HideCursor(false);
			            }
			        } else {
			            if(!CustomCursor.HideCursor())
			            {
			                target.Hide(false);
			                CustomCursor.HideCursor(true);
			            }
			        }
			 }
		}
		
		// States 10, 20 and 30 each wait for the crow to go idle, play animation 1, 2 or 3, and
		// move to state 40.
		switch (urutCrow)
		{
			case 10:
				if(melvatoCrow.IsAnimating() == false)
				{
					melvatoCrow.PlayAnim(animasiCrow);
					animasiCrow = 4;
					urutCrow =  animasiCrow * 10;
				}
			
				break;
				
			case 20:
				
				if(melvatoCrow.IsAnimating() == false)
				{
					melvatoCrow.PlayAnim(animasiCrow);
					animasiCrow = 4;
					urutCrow = animasiCrow * 10;
				}
				
				break;
				
			case 30:
			
				if(melvatoCrow.IsAnimating() == false)
				{
					melvatoCrow.PlayAnim(animasiCrow);
					animasiCrow = 4;
					urutCrow = animasiCrow * 10;
				}
				
				break;
				
			// State 40 plays animation 4, then tweens the crow 60 units sideways over 0.2 s after
			// a 0.1 s delay. Between x -190 and 180 the direction is random, left of -190 it moves
			// right, and right of 180 it moves left; crowSelesaiTerbang runs when the tween ends.
			case 40:
			
				if(melvatoCrow.IsAnimating() == false)
				{
					melvatoCrow.PlayAnim(animasiCrow);
					
					if(melvatoCrow.transform.position.x >= -190 && melvatoCrow.transform.position.x <= 180)
					{
						animasiCrow = Random.Range(0, 2);  
					
						if(animasiCrow <= 0)
						{
							AnimatePosition.Do(melvatoCrow.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(melvatoCrow.transform.position.x - 60,
							melvatoCrow.transform.position.y , melvatoCrow.transform.position.z), EZAnimation.linear, .2f, .1f,null, crowSelesaiTerbang);
						}
						else
						{	
					 		AnimatePosition.Do(melvatoCrow.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(melvatoCrow.transform.position.x + 60,
							melvatoCrow.transform.position.y , melvatoCrow.transform.position.z), EZAnimation.linear, .2f, .1f,null, crowSelesaiTerbang);
						}
					}
					else if (melvatoCrow.transform.position.x < -190)
					{
						AnimatePosition.Do(melvatoCrow.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(melvatoCrow.transform.position.x + 60,
							melvatoCrow.transform.position.y , melvatoCrow.transform.position.z), EZAnimation.linear, .2f, .1f,null, crowSelesaiTerbang);
					}
					else if (melvatoCrow.transform.position.x > 180)
					{
						AnimatePosition.Do(melvatoCrow.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(melvatoCrow.transform.position.x - 60,
						melvatoCrow.transform.position.y , melvatoCrow.transform.position.z), EZAnimation.linear, .2f, .1f,null, crowSelesaiTerbang);
					}
					urutCrow =  50;
				}
				
				break;
				
				case 50:
					// State 50 waits until crowSelesaiTerbang has set animasiCrow to 5.
					if(animasiCrow >= 5 && melvatoCrow.IsAnimating() == false)
					{
						melvatoCrow.PlayAnim(animasiCrow);
						// Random.Range(0, 5) gives 0 one time in five, which picks animation 1 to
						// 3 (state 10 to 30); otherwise the crow returns straight to state 40.
						animasiCrow = Random.Range(0, 5);
						
						if(animasiCrow <= 0)
						{
							animasiCrow = Random.Range(1, 4);
						}
						else if(animasiCrow > 0)
						{
							 animasiCrow = 4;
						}
						
						urutCrow =  animasiCrow * 10 ;
					}
					
					break;
			
			// Reached only when a pebble hits the crow. Moving to 110, which no case handles,
			// makes the save and MinigameFinished run once.
			case 100 :
				CustomCursor.HideCursor(false);
				_GameSaveLoad.GameData().finishMGThrowingCrow = true;
				_GameSaveLoad.Save();
				MinigameFinished();
				urutCrow = 110;
				break;
		}
		
		
	}
	
	/// <summary>
	/// Tween callback that unblocks state 50 by selecting animation 5.
	/// </summary>
	void crowSelesaiTerbang (EZAnimation anim)
	{
		animasiCrow = 5;
	}
	
	IEnumerator SetThisCursor ()
	{
		yield return new WaitForSeconds (1);
	}
}
