/*
 * Plays a queued cutscene. Start points the mobile player at "<name>.ogv", parks it off-screen and
 * hides the desktop player and skip button. Two LateUpdate calls later, it loads the matching
 * audio and subtitles and starts playback. OnGUI fades a black overlay out, and when the movie
 * finishes it fades the overlay back in. Once the screen is opaque, it chooses the next scene and
 * always leaves through Decoy. Ending movies are chained by the save data's MovieScene61 value.
 */
using UnityEngine;
using System.Collections;

public class FlashBack : MonoBehaviour
{
	public PlayMovie playMovie;
	public Texture blackTexture;
	public AudioSource movieVolume;
	public UIButton skip;
	
    #region DESKTOP
    /// <summary>
    /// OnGUI states: 0 fades the overlay out, 100 waits during playback, 150 fades back in, 200
    /// picks the next scene once, 300 idles.
    /// </summary>
    protected int sequence;
    #endregion
	
	#region MOBILE
	public MobileMovieTexture playMobileMovie;
	/// <summary>
	/// LateUpdate states: 0 moves to 200, which starts playback and then idles at 300. The value
	/// 100, set when CopyMovieToDataFolder finishes, reaches 200 by way of 150.
	/// </summary>
	protected int mobileSequence;
	#endregion
	
	protected bool keepAspectRatio = true;
	/// <summary>
	/// Each OnGUI pass moves alpha by deltaTime / fadeTime; at 60 fps that is about 0.0083 per
	/// pass. OnGUI can run several times per frame, so a fade can finish in under the nominal 2
	/// seconds.
	/// </summary>
	protected float fadeTime = 2.0f;
	protected float alphaFadeValue = 1.0f;
	
	void Awake()
	{
	}
	
	void Start()
	{
		CustomCursor.HideCursor(false);
		
		skip.SetValueChangedDelegate(CheckSkip);
		// Movie audio uses the music volume setting.
		movieVolume.volume = _SettingSaveLoad.SettingData().musicVolume;
        StartCoroutine(WaitToFadeBGM());
		playMovie.movieName = GlobalDefines.Instance.MOVIE_NAME_TO_PLAY;
		
		#region MOBILE
		// y = -1000 keeps the movie surface out of view until LateUpdate state 200 moves it to y =
		// 2 as playback begins.
		playMobileMovie.gameObject.transform.position = new Vector3(playMobileMovie.gameObject.transform.position.x, -1000, playMobileMovie.gameObject.transform.position.z);
		playMobileMovie.Path = playMovie.movieName + ".ogv";
		// On finish, the handler stops the audio, clears the queued name and sets OnGUI to 150,
		// which starts the fade back to black.
		playMobileMovie.onFinished += FinishedPlayMovie;
		#endregion
		
		playMovie.gameObject.SetActive(false);
		skip.Hide(true);
		
		if (GlobalDefines.Instance.TEMP_IN_SCENE == "PlayMovie")
		{
			CustomCursor.HideCursor(false);
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		}
	}
	
	private void FinishedPlayMovie(MobileMovieTexture sender)
	{
		playMobileMovie.GetComponent<AudioSource>().Stop();
		playMobileMovie.GetComponent<AudioSource>().audio.clip = null;
		// Decoy reads an empty name as "no movie" and routes onward instead of back here, unless
		// state 200 queues another ending.
		GlobalDefines.Instance.MOVIE_NAME_TO_PLAY = string.Empty;
        sequence = 150;
	}
    
    IEnumerator WaitToFadeBGM()
    {
        yield return new WaitForSeconds(2.0f);
        // Fades the BGM only if it is still audible; an object named "Prefab_BGM" with a BGM
        // component must exist.
        if (GameObject.Find("Prefab_BGM").GetComponent<BGM>().audioSource.volume > 0.01f)
            GameObject.Find("Prefab_BGM").GetComponent<BGM>().FadeOutBGM();
    }
	
	void OnGUI()
	{
		#region DESKTOP
		// The overlay is drawn at the current alpha before the state logic below updates it.
		GUI.color = new Color(alphaFadeValue, alphaFadeValue, alphaFadeValue, alphaFadeValue);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture, ScaleMode.StretchToFill);
		switch (sequence)
		{
		case 0:
			// Clamp01 keeps alpha in 0..1.
			alphaFadeValue = Mathf.Clamp01(alphaFadeValue - Time.deltaTime / fadeTime);
			if (alphaFadeValue <= 0.0f)
			{
				sequence = 100;
			}
			break;
		case 100:
            
			break;
		case 150:
            
			alphaFadeValue = Mathf.Clamp01(alphaFadeValue + Time.deltaTime / fadeTime);
			if (alphaFadeValue >= 1.0f)
			{
				alphaFadeValue = 1.0f;
				sequence = 200;
			}
			break;
		case 200:
			// Runs once on a fully black screen, then state 300 prevents repeats.
			MelvatoOBB.Instance.clearStreamingAssets();
            GameObject.Find("Prefab_BGM").GetComponent<BGM>().FadeInBGM();
			if (_GameSaveLoad._GameData.Count > 0)
			{
				if (GlobalDefines.Instance.GAME_MODE == GameMode.onSandbox)
				{
					Application.LoadLevel("Decoy");
				}
				else if (_GameSaveLoad.GameData().MovieScene61 == "the_fact")
				{
					GlobalDefines.Instance.MOVIE_NAME_TO_PLAY = "ending";
					_GameSaveLoad.GameData().MovieScene61 = "ending";
					_GameSaveLoad.GameData().isAlreadyPlayMovieEnding1 = true;
					_GameSaveLoad.Save();
					Application.LoadLevel("Decoy");
				}
				else if (_GameSaveLoad.GameData().MovieScene61 == "ending")
				{
                    GlobalDefines.Instance.MOVIE_NAME_TO_PLAY = "ending2";
					_GameSaveLoad.GameData().MovieScene61 = "ending2";
					_GameSaveLoad.GameData().isAlreadyPlayMovieEnding2 = true;
					_GameSaveLoad.Save();
					Application.LoadLevel("Decoy");
				}
                else if (_GameSaveLoad.GameData().MovieScene61 == "ending2")
                {
					GlobalDefines.Instance.TEMP_IN_SCENE = "TheEnd";
					GlobalDefines.Instance.LOAD_NEW_LEVEL_PASSING_DECOY = "Credits";
                    Application.LoadLevel("Decoy");
                }
				else
				{
					if (GlobalDefines.Instance.GAME_MODE == GameMode.onSandbox)
						Application.LoadLevel("Decoy");
					else
					{
						// Outside sandbox mode, Decoy forwards to the saved lastScene.
						GlobalDefines.Instance.LOAD_NEW_LEVEL_PASSING_DECOY = _GameSaveLoad.GameData().lastScene;
						Application.LoadLevel("Decoy");
					}
				}
			}
			else
			{
				if (GlobalDefines.Instance.GAME_MODE == GameMode.onSandbox)
					Application.LoadLevel("Decoy");
				else
				{
					GlobalDefines.Instance.LOAD_NEW_LEVEL_PASSING_DECOY = _GameSaveLoad.GameData().lastScene;
					Application.LoadLevel("Decoy");
				}
			}
			sequence = 300;
			break;
		}
		#endregion
	}
	
	/// <summary>
	/// Chooses a fullscreen mode by scanning Screen.resolutions from the last entry for width % 16
	/// == 0, height % 10 == 0, and a size above 1024x768. For example, 1680x1050 qualifies, while
	/// 1366x768 fails both the width and the size test. Under any other aspect setting, the first
	/// iteration applies 1024x768. 1024x768 is also the fallback when nothing matches.
	/// </summary>
	private void SetAspectRatio()
	{
		if (GlobalDefines.Instance.LAST_USER_INDEX == -1)
		{			
			_GameSaveLoad.CreateGameData();
			if (keepAspectRatio)
			{
				Resolution[] resolutions = Screen.resolutions;
				for(int index = resolutions.Length - 1; index > -1; index--)
				{
					if (GlobalDefines.Instance.ASPECT_RATIO == AspectRatio.W16H10)
					{
						if (resolutions[index].width % 16 == 0 && resolutions[index].height % 10 == 0 && resolutions[index].width > 1024 && resolutions[index].height > 768)
						{
							Screen.SetResolution(resolutions[index].width, resolutions[index].height, true);
							return;
						}
					}
					else
					{
						Screen.SetResolution(1024, 768, true);
						return;
					}
				}
				Screen.SetResolution(1024, 768, true);
			}
		}
		else
		{
			// The branch with a profile only acts in fullscreen. It records the result in the
			// settings: keepAspectRatio stays true only when a qualifying mode was applied.
			if (Screen.fullScreen)
			{
				if (_SettingSaveLoad.SettingData().keepAspectRatio)
				{
					Resolution[] resolutions = Screen.resolutions;
					for(int index = resolutions.Length - 1; index > -1; index--)
					{
						if (GlobalDefines.Instance.ASPECT_RATIO == AspectRatio.W16H10)
						{
							if (resolutions[index].width % 16 == 0 && resolutions[index].height % 10 == 0 && resolutions[index].width > 1024 && resolutions[index].height > 768)
							{
								
								Screen.SetResolution(resolutions[index].width, resolutions[index].height, true);
								_SettingSaveLoad.SettingData().keepAspectRatio = true;
								_SettingSaveLoad.SettingData().fullscreen = true;
								return;
							}
						}
						else
						{
							Screen.SetResolution(1024, 768, true);
							_SettingSaveLoad.SettingData().keepAspectRatio = false;
							_SettingSaveLoad.SettingData().fullscreen = true;
							return;
						}
					}
					Screen.SetResolution(1024, 768, true);
					_SettingSaveLoad.SettingData().keepAspectRatio = false;
					_SettingSaveLoad.SettingData().fullscreen = true;
				}
				else
				{
					Screen.SetResolution(1024, 768, true);
					_SettingSaveLoad.SettingData().keepAspectRatio = false;
					_SettingSaveLoad.SettingData().fullscreen = true;
				}
			}
		}
	}
    
	private void SetSubtitle()
    {
		// Maps each known movie name to a subtitle timing set; other names show no subtitles.
		if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "opening1")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie1");
		else if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "opening2")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie2");
		else if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "oldbutler_flashback")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie3");
		else if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "hans_flashback")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie4");
		else if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "annie1_flashback")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie5");
		else if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "annie2_flashback")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie6");
		else if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "the_fact")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie7");
		else if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "ending")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie8");
		else if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "ending2")
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie9");
		// Cleared as playback starts; the clip path above reads playMovie.movieName, so it is
		// unaffected.
		GlobalDefines.Instance.MOVIE_NAME_TO_PLAY = string.Empty;
	}

    void LateUpdate()
    {
		#region MOBILE
		// A tap stops the video and its audio only during OnGUI state 100, after the opening fade
		// has finished.
		if (Input.GetMouseButtonDown(0) && playMobileMovie.isPlaying && sequence == 100)
		{
			playMobileMovie.Stop();
			playMobileMovie.GetComponent<AudioSource>().Stop();
			playMobileMovie.GetComponent<AudioSource>().audio.clip = null;
		}
		switch (mobileSequence)
		{
		case 0:
			mobileSequence = 200;
			break;
		case 50:
			break;
		case 100:
			mobileSequence = 150;
			break;
		case 150:
			mobileSequence = 200;
			break;
		case 200:
			// Loads the clip from Resources at Audio/Movie/<name>_audio; for "ending" that path is
			// Audio/Movie/ending_audio.
			playMobileMovie.GetComponent<AudioSource>().audio.clip = (AudioClip) Resources.Load("Audio/Movie/" + playMovie.movieName + "_audio");
			playMobileMovie.GetComponent<AudioSource>().audio.volume = _SettingSaveLoad.SettingData().musicVolume;
			playMobileMovie.GetComponent<AudioSource>().Play();
			SetSubtitle();
			// Moving the surface to y = 2 brings it into view just before Play.
			playMobileMovie.gameObject.transform.position = new Vector3(playMobileMovie.gameObject.transform.position.x, 2, playMobileMovie.gameObject.transform.position.z);
			playMobileMovie.Play();
			mobileSequence = 300;
			break;
		case 300:
			break;
		}
		#endregion
	}
	
	private IEnumerator CopyMovieToDataFolder()
	{
		WWW loadAsset;
		
		if (MelvatoOBB_GlobalDefines.Instance.USE_INTERNAL_STREAMING_ASSETS)
		{
			if (Application.platform == RuntimePlatform.Android)
				loadAsset = new WWW(Application.streamingAssetsPath + "/" + playMobileMovie.Path);
			else loadAsset = new WWW("file://" + Application.streamingAssetsPath + "/" + playMobileMovie.Path);
		}
		else
			loadAsset = new WWW(MelvatoOBB.Instance.GetOBBPath(playMobileMovie.Path, "main"));
		
		yield return loadAsset;
		// Writes the downloaded bytes under persistentDataPath with the same relative path, then
		// hands over to LateUpdate state 100.
		ES2.SaveRaw(loadAsset.bytes, Application.persistentDataPath + "/" + playMobileMovie.Path);
		loadAsset = null;
		mobileSequence = 100;
	}
	
	private void CheckSkip(IUIObject obj)
	{
	}
	
	void OnApplicationQuit()
    {
	}
	
	void OnApplicationFocus(bool focus)
	{
		if (!Application.isEditor)
        {
			// Same focus handling as the boot script: time stops while unfocused, except in the
			// editor.
			if (!focus)
	        {
				Time.timeScale = 0;
	        }
	        else
	        {
				Time.timeScale = 1;
	        }
        }
	}
}
