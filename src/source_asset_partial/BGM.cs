/*
 * Keeps one background-music AudioSource alive across scene loads and picks its looping clip from
 * the current game mode and the saved last scene. SetBGM stops the source, chooses a clip name,
 * loads it from Resources and starts PlayMusic, which waits 0.1 seconds, applies the saved music
 * volume and asks FadeAudio to go from 0 to it. The fade-out methods record the current volume in
 * bgmVolume so the fade-in methods can restore it. LateUpdate notices a change of game mode, fades
 * to zero, and WaitFadeAudio then calls SetBGM for the new track.
 */
using UnityEngine;
using System.Collections;

public class BGM : MonoBehaviour
{
	public AudioSource audioSource;
	
	/// <summary>
	/// Volume captured before a fade out; FadeInBGM and ForceFadeInBGM() fade back to it.
	/// </summary>
	protected float bgmVolume;
	protected int	bgmTime;
	/// <summary>
	/// Step of the LateUpdate sequence; only 100, 150 and 200 advance, and 300 has no case so it
	/// stays idle.
	/// </summary>
	protected int	sequence;
	protected string bgmName = "MainMenu_Audio";
	/// <summary>
	/// Mode the current music was chosen for; LateUpdate compares it with the global mode to detect
	/// a switch.
	/// </summary>
	protected GameMode gameMode = GameMode.onGame1;
	
	void Start()
	{
		// Syncing before the first SetBGM stops LateUpdate from seeing a change and swapping again
		// at once.
		gameMode = GlobalDefines.Instance.GAME_MODE;
		
		DontDestroyOnLoad(gameObject);
		this.SetBGM();
	}	
	
	public void SetVolume()
	{
		audioSource.volume = _SettingSaveLoad.SettingData().musicVolume;
	}
	
	IEnumerator PlayMusic(AudioSource source)
	{
		yield return new WaitForSeconds(0.1f);
		if(source != null)
		{			
			source.volume = _SettingSaveLoad.SettingData().musicVolume;
			bgmVolume = source.volume;
			source.Play();
			if(GlobalDefines.Instance.GAME_MODE == GameMode.onMainMenu)
			{
				FadeAudio.Do (source, EZAnimation.ANIM_MODE.FromTo, 0, source.volume, EZAnimation.linear, 0, 0, null, null);
			}
			else
			{
				FadeAudio.Do (source, EZAnimation.ANIM_MODE.FromTo, 0, source.volume, EZAnimation.linear, 0, 0, null, null);
			}
		}
	}
	
	public void SetBGM()
	{
		audioSource.Stop();
		
		switch(GlobalDefines.Instance.GAME_MODE)
		{
		case GameMode.onMainMenu:
			bgmName = "MainMenu_Audio";
			break;
		// Every gameplay mode falls through to the scene-based choice below; a mode not listed
		// keeps the previous bgmName.
		case GameMode.onHOG:
			
		case GameMode.onMiniGame:
			
		case GameMode.onGame1:
			
		case GameMode.onGame2:
			
		case GameMode.onGame3:
			
		case GameMode.onGame4:
			
		case GameMode.onGame5:
			
		case GameMode.onGame6:
			
		case GameMode.onGame7:
			
		case GameMode.onGame8:
			
		case GameMode.onGame9:
			
		case GameMode.onGame10:
			
		case GameMode.onGame11:
			
		case GameMode.onGame12:
			// The scene number is lastScene from character 6 on, parsed as an int: over 57 gives
			// Chapter2_2 for 62 and Chapter6_2 otherwise; 54–57 Chapter1; 46–53 Chapter5_3; 41–45
			// Chapter5; 34–40 Chapter4; 29 or 31–33 Chapter3_2; 26–28 and 30 Chapter3; 21
			// Chapter2_2; 9–25 Chapter2; 8 or less Chapter1.
			if(_GameSaveLoad.GameData().lastScene != string.Empty)
			{

				// Checked first because this name has no numeric tail for int.Parse.
				if(_GameSaveLoad.GameData().lastScene == "MiniGame Soup")
				{				
					bgmName = "Chapter3_2";
				}
				else if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))>57)
				{	
					if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))==62)
					{
						bgmName = "Chapter2_2";
					}
					else
					{
						bgmName = "Chapter6_2";
					}
					
				}
				else if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))>40)
				{	
					if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))>53 
					   && int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))<58)
					{
						bgmName = "Chapter1";
					}
					else if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))>45 
					        && int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))<54)
					{
						bgmName = "Chapter5_3";
					}
					else
					{
						bgmName = "Chapter5";
					}
				}
				else if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))>33)
				{	
					bgmName = "Chapter4";
				}
				else if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))>25)
				{				
					if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6)) == 29 
					   || int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))>30)
					{
						bgmName = "Chapter3_2";
					}
					else
					{
						bgmName = "Chapter3";
					}
				}
				else if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))>8)
				{	
					if(int.Parse(_GameSaveLoad.GameData().lastScene.Substring(6, _GameSaveLoad.GameData().lastScene.Length - 6))==21)
					{
						bgmName = "Chapter2_2";
					}
					else
					{
						bgmName = "Chapter2";
					}
				}
				else
				{
					bgmName = "Chapter1";	
				}
				
			}
			else
			{
				bgmName = "Chapter1";
			}
		
			break;
		}
		
		audioSource.audio.clip = null;		
		// Loads e.g. Audio/BGM/Chapter4 from a Resources folder; a missing clip yields null.
		audioSource.audio.clip = Resources.Load("Audio/BGM/"+bgmName, typeof(AudioClip)) as AudioClip;
		audioSource.loop =  true;
		
		
		StartCoroutine(PlayMusic(audioSource));
	}	
	
	public string GetBGMName()
	{
		return (bgmName);
	}
	
	/// <summary>
	/// Serves as the completion callback of the fades to zero in SwapBGM and LateUpdate, so the new
	/// clip starts only after the old one is silent.
	/// </summary>
	public void WaitFadeAudio(EZAnimation anim)
	{
		SetBGM();
	}
	public void FadeOutBGM(float value)
	{		
		bgmVolume = audioSource.volume;
		// Passes 0.5f where the Force variants pass 0, giving this fade a length.
		FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, value, EZAnimation.linear, 0.5f, 0, null, null);	
	}
	
	public void ForceFadeOutBGM(float value)
	{		
		bgmVolume = audioSource.volume;
		FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, value, EZAnimation.linear, 0, 0, null, null);	
	}
	
	public void FadeInBGM()
	{
		if(GlobalDefines.Instance.GAME_MODE == GameMode.onMainMenu)
		{
			FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, bgmVolume, EZAnimation.linear, 0.5f, 0, null, null);	
		}
		else
		{
			// Gameplay passes 2 in the argument after the 0.5f, where the main menu passes 0.
			FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, bgmVolume, EZAnimation.linear, 0.5f, 2, null, null);	
		}
	}
	
	public void ForceFadeInBGM()
	{
		FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, bgmVolume, EZAnimation.linear, 0, 0, null, null);	
	}
	
	public void ForceFadeInBGM(float value)
	{		
		bgmVolume = value;
		FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, bgmVolume, EZAnimation.linear, 0, 0, null, null);			
	}
	
	public void FadeOutBGM()
	{		
		bgmVolume = audioSource.volume;
		FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, 0, EZAnimation.linear, 0.5f, 0, null, null);	
	}
	
	public void SwapBGM()
	{	
		gameMode = GlobalDefines.Instance.GAME_MODE;
		bgmVolume = audioSource.volume;
		FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, 0, EZAnimation.linear, 0.5f, 0, null, WaitFadeAudio );	
	}
	
	void LateUpdate()
	{
		switch(sequence)
		{
		case 0:			
			break;
		case 100:
			sequence  = 150;
			break;
		case 150:
			// Holds at 150 each frame until streaming assets report loaded.
			if(MelvatoOBB.Instance.isLoadStreamingAssetDone())
			{
				sequence = 200;	
			}			
			break;
		case 200:
			audioSource.loop =  true;
			StartCoroutine(PlayMusic(audioSource));
			sequence = 300;
			break;
		}
		
		// for swaping bgm or stop bgm
		
		if(GlobalDefines.Instance.GAME_MODE != gameMode && 
			!GlobalDefines.Instance.IS_LOADING && 
			!GlobalDefines.Instance.FIRST_TIME_PLAY &&
			Time.timeScale == 1.0f &&
			AudioListener.pause == false)
		{
			// Reached when the mode changed with no loading, first play, time scaling or audio
			// pause; HOG and minigame modes keep the current music and leave gameMode unchanged,
			// so going onGame1 to onHOG and back causes no swap.
			if(GlobalDefines.Instance.GAME_MODE == GameMode.onHOG || GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
			{
				return;
			}
			gameMode = GlobalDefines.Instance.GAME_MODE;
			bgmVolume = audioSource.volume;
			// The zero-duration fade then calls WaitFadeAudio, which reselects and restarts the
			// music.
			FadeAudio.Do(audioSource, EZAnimation.ANIM_MODE.To, 0, EZAnimation.linear, 0, 0, null, WaitFadeAudio );
		}
	}
}
