/*
 * Plays the startup movies on a MobileMovieTexture: a developer clip and then an opening clip,
 * each paired with an audio clip loaded from Resources, before MainMenu loads. Start parks the
 * movie object out of view and points it at the first file. LateUpdate's mobileSequence state
 * machine then starts the audio, moves the object into view and plays. The onFinished handlers
 * switch the path and advance that state to start the opening clip with subtitles. A separate
 * sequence drives OnGUI's black overlay: it fades out from black, and a click while a movie plays
 * with the overlay clear fades back to black and stops the movie.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class DeveloperLogo : MonoBehaviour {

	public PlayMovie playMovie;
	public Texture blackTexture;
	public AudioSource movieVolume;

	protected int sequence = 0;

	public MobileMovieTexture playMobileMovie;
	protected int mobileSequence = 0;

	protected bool keepAspectRatio = true;
	protected float fadeTime = 2.0f;
	protected float alphaFadeValue = 1.0f;
	// Use this for initialization
	void Awake () {
	
	}
	
	void Start()
	{
		Screen.showCursor = false;
		movieVolume.volume = _SettingSaveLoad.SettingData().musicVolume;

		playMovie.gameObject.SetActive(false);

		// Moving the object to y -1000 keeps it out of view until states 200 and 600 move it to y
		// 2.
		playMobileMovie.gameObject.transform.position = new Vector3(playMobileMovie.gameObject.transform.position.x,
		                                                               -1000,playMobileMovie.gameObject.transform.position.z);
		// Playback starts in LateUpdate: state 0 moves to 200 on the first frame, and state 200
		// plays on the next.
		playMobileMovie.Path = "developer.ogv";
		playMobileMovie.onFinished+=FinishedPlayDeveloper;

	}

	private void FinishedPlayDeveloper(MobileMovieTexture sender)
	{
		playMobileMovie.GetComponent<AudioSource>().Stop();
		// The developer audio is stopped and cleared before state 600 loads the opening clip's
		// audio.
		playMobileMovie.GetComponent<AudioSource>().audio.clip = null;
		
		playMobileMovie.Path = "opening1.ogv";
		playMobileMovie.onFinished+=FinishedPlayOpening;
		// State 350 leads to 400 and then 600 on the following frames, one step per LateUpdate.
		mobileSequence = 350;
	}
	
	private void FinishedPlayOpening(MobileMovieTexture sender)
	{
		playMobileMovie.GetComponent<AudioSource>().Stop();
		playMobileMovie.GetComponent<AudioSource>().audio.clip = null;

		Application.LoadLevel("MainMenu");
		// sequence 300 has no OnGUI case, so the overlay stays as it is while the level loads.
		sequence = 300;
	}
	
	private void OnGUI()
	{
		GUI.color = new Color(alphaFadeValue, alphaFadeValue, alphaFadeValue, alphaFadeValue);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture, ScaleMode.StretchToFill);
		
		switch( sequence )
		{
		case 0:
			alphaFadeValue = Mathf.Clamp01( alphaFadeValue - (Time.deltaTime / fadeTime ));
			// The exact comparison works because Clamp01 returns exactly 0 once the subtraction
			// goes negative.
			if(alphaFadeValue == 0.0f)
			{
				alphaFadeValue = 0.0f;
				sequence = 100;
			}
			break;
		case 100:
			break;
		case 150:
			alphaFadeValue = Mathf.Clamp01(alphaFadeValue + (Time.deltaTime / fadeTime));
			if(alphaFadeValue >= 1.0f)
			{
				alphaFadeValue = 1.0f;
				sequence = 200;
			}
			break;
		case 200:
			playMovie.DestroyMovie();
			Application.LoadLevel("MainMenu");
			sequence = 300;
			break;
		case 250:
			alphaFadeValue = Mathf.Clamp01(alphaFadeValue + (Time.deltaTime / fadeTime));
			if(alphaFadeValue >= 1.0f)
			{
				alphaFadeValue = 1.0f;
				// Once the screen is fully black, the movie and its audio stop; sequence 300 then
				// leaves the overlay opaque.
				playMobileMovie.Stop();
			
				playMobileMovie.GetComponent<AudioSource>().Stop();
				playMobileMovie.GetComponent<AudioSource>().audio.clip = null;

				sequence = 300;
			}
			break;
		}
	}

	private void SetAspectRatio()
	{
		// For a new player (index -1), game data is created, and when keepAspectRatio is set,
		// Screen.resolutions is scanned from its end. The first mode with width divisible by 16,
		// height divisible by 10 and at least 1024x768 is used. For example, 1280x800 passes,
		// while 1366x768 fails because 1366 % 16 is 6. If ASPECT_RATIO is not normal, the first
		// pass sets 1024x768, and an empty or unmatched list also falls back to 1024x768.
		if( GlobalDefines.Instance.LAST_USER_INDEX == -1 )
		{
			_GameSaveLoad.CreateGameData();

			if( keepAspectRatio == true )
			{
				UnityEngine.Resolution[] res = Screen.resolutions;
				for( int i = res.Length - 1 ; i > -1 ; i-- )
				{
					if( GlobalDefines.Instance.ASPECT_RATIO == AspectRatio.normal )
					{
						if( res[i].width % 16 == 0 && res[i].height % 10 == 0 &&
						   res[i].width >= 1024 && res[i].height >= 768 )
						{
							Screen.SetResolution( res[i].width,res[i].height, true );
							return;
						}
					}
					else
					{
						Screen.SetResolution( 1024,768, true );
						return;
					}
				}
				Screen.SetResolution( 1024,768, true );
			}
		}
		else
		{
			// For a saved player, nothing changes in a window. In full screen, the stored
			// keepAspectRatio becomes true only when a matching mode is found, and fullscreen is
			// stored true.
			if( Screen.fullScreen )
			{
				if( _SettingSaveLoad.SettingData().keepAspectRatio == true )
				{
					UnityEngine.Resolution[] res = Screen.resolutions;
					for( int i = res.Length - 1 ; i > -1 ; i-- )
					{
						if( GlobalDefines.Instance.ASPECT_RATIO == AspectRatio.normal)
						{
							if( res[i].width % 16 == 0 && res[i].height % 10 == 0 &&
							   res[i].width >= 1024 && res[i].height >= 768 )
							{
								Screen.SetResolution( res[i].width,res[i].height, true );
								_SettingSaveLoad.SettingData().keepAspectRatio = true;
								_SettingSaveLoad.SettingData().fullscreen = true;
								return;
							}
						}
						else
						{
							Screen.SetResolution( 1024,768, true );
							_SettingSaveLoad.SettingData().keepAspectRatio = false;
							_SettingSaveLoad.SettingData().fullscreen = true;
							return;
						}
					}
					Screen.SetResolution( 1024,768, true );
					_SettingSaveLoad.SettingData().keepAspectRatio = false;
					_SettingSaveLoad.SettingData().fullscreen = true;
				}
				else
				{
					Screen.SetResolution( 1024,768, true );
					_SettingSaveLoad.SettingData().keepAspectRatio = false;
					_SettingSaveLoad.SettingData().fullscreen = true;
				}
			}
		}
	}
		
	
	private void LateUpdate()
	{
		if( Input.GetMouseButtonDown(0) )
		{
				// A click counts only while a movie plays and the overlay has finished fading out.
				if( playMobileMovie.isPlaying && sequence == 100 )
				{
					sequence = 250;
				}
		}

		switch( mobileSequence )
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
			// State 150 waits for the streaming assets to load; only state 100 leads here.
			if(MelvatoOBB.Instance.isLoadStreamingAssetDone())
			{
				mobileSequence = 200;
			}
			break;
		case 200:
			// If the clip is missing or is not an AudioClip, the result is null and the movie
			// plays silently.
			playMobileMovie.GetComponent<AudioSource>().audio.clip = Resources.Load("Audio/Movie/developer_audio") as AudioClip;
			playMobileMovie.GetComponent<AudioSource>().audio.volume = _SettingSaveLoad.SettingData().musicVolume;
			playMobileMovie.GetComponent<AudioSource>().Play();
			
			playMobileMovie.gameObject.transform.position = new Vector3(playMobileMovie.gameObject.transform.position.x,
			                                                               2,playMobileMovie.gameObject.transform.position.z);
			playMobileMovie.Play();
			// State 300 idles until FinishedPlayDeveloper moves the machine to 350.
			mobileSequence = 300;
			break;
		case 300:
			break;
		case 350:
				mobileSequence = 400;
			break;
		case 400:
			playMobileMovie.GetComponent<AudioSource>().Stop();
			playMobileMovie.GetComponent<AudioSource>().audio.clip = null;
			playMobileMovie.gameObject.transform.position = new Vector3(playMobileMovie.gameObject.transform.position.x,
			                                                            -1000,playMobileMovie.gameObject.transform.position.z);
			mobileSequence = 600;
			break;
		case 500:
			if(MelvatoOBB.Instance.isLoadStreamingAssetDone())
			{
				mobileSequence = 600;
			}
			break;
		case 600:
			playMobileMovie.GetComponent<AudioSource>().audio.clip = Resources.Load("Audio/Movie/opening1_audio") as AudioClip;
			playMobileMovie.GetComponent<AudioSource>().audio.volume = _SettingSaveLoad.SettingData().musicVolume;

			playMobileMovie.GetComponent<AudioSource>().Play();
			// Needs a MovieSubtitle on this GameObject; subtitle timing starts together with the
			// opening audio.
			gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie1");
			
			playMobileMovie.gameObject.transform.position = new Vector3(playMobileMovie.gameObject.transform.position.x,
			                                                            2,playMobileMovie.gameObject.transform.position.z);
			playMobileMovie.Play();
			// Restarting the overlay at 0 with the fade value already 0 sends it straight back to
			// 100, so a click can stop the opening too.
			sequence = 0;
			// State 700 has no case and idles until FinishedPlayOpening loads MainMenu.
			mobileSequence = 700;
			break;
		}
	}

	private IEnumerator CopyMovieToDataFolder()
	{
		WWW _loadAsset;
		
		if(MelvatoOBB_GlobalDefines.Instance.USE_INTERNAL_STREAMING_ASSETS)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				_loadAsset = new WWW(Application.streamingAssetsPath + "/" + playMobileMovie.Path);
			}
			else
			{
				_loadAsset = new WWW("file://" + Application.streamingAssetsPath + "/" + playMobileMovie.Path);
			}
		}
		else
		{
			_loadAsset = new WWW(MelvatoOBB.Instance.GetOBBPath(playMobileMovie.Path, "main"));
		}
		yield return _loadAsset;
		ES2.SaveRaw(_loadAsset.bytes, Application.persistentDataPath + "/" + playMobileMovie.Path);
		_loadAsset = null;
		if(mobileSequence == 50)
		{
			mobileSequence = 100;
		}
		else
		{
			mobileSequence = 400;
		}
	}

	private void OnApplicationQuit()
	{
	}

	private void OnApplicationFocus( bool focus )
	{
		// In a built player, losing focus stops both the clock and audio, and regaining focus
		// resumes them; the editor is left alone.
		if(!Application.isEditor)
		{
			if(!focus)
			{
				Time.timeScale = 0;
				AudioListener.pause = true;
			}
			else
			{
				Time.timeScale = 1;
				AudioListener.pause = false;
			}
		}
	}
}
