/*
 * Runs the loading screen between scenes. Start picks the target (the main menu, Scene 1 with the
 * opening movie when there is no save, or the saved scene) and either prepares the movie or starts
 * an additive async load at once. LateUpdate steps a small state machine that starts the movie,
 * and while movieName is empty it copies load progress into the bar and starts LoadScene once the
 * bar reaches 1. A finished or skipped movie goes through LoadAllScene, which empties movieName.
 * LoadScene then tears down the loader and fades the visuals, and the rose fade's completion runs
 * DestroyObject.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public UIProgressBar bar;
	public PlayMovie playMovie;
	public AudioSource audioMovie;
	public UIButton skip;
	public UIButton background;
	public PackedSprite rose;
	public UIManager uiManager;
	public UIButton[] letterBox;
	public SpriteText[] subtitle;
	public GameObject loadingParent;
	
	/// <summary>
	/// Main camera captured in Start, before the additive load adds another scene; LoadScene
	/// destroys both.
	/// </summary>
	protected Camera oldCam;
	protected GameObject oldCamGO;
	/// <summary>
	/// Set when LoadScene is started, so LateUpdate launches it only once.
	/// </summary>
	protected bool loadScene = false;
	protected string levelToLoad = string.Empty;

	protected AsyncOperation loadingScene;
	protected AsyncOperation loadingMM;

	protected float barValue = 0.0f;
	protected float tempBarVal = 0.0f;
	
	public MobileMovieTexture playMobileMovie;
	/// <summary>
	/// Movie step: 0 idle, 100 and 150 one-frame waits after CopyMovieToDataFolder, 200 starts
	/// playback, 300 playing.
	/// </summary>
	protected int mobileSequence = 0;
	
	void Awake()
	{
		// High priority gives async scene loading more time per frame at the cost of frame rate.
		Application.backgroundLoadingPriority = ThreadPriority.High;
	}
	
	// Use this for initialization
	void Start () 
	{
		GlobalDefines.Instance.IS_LOADING = true;
		
		if (GlobalDefines.Instance.TO_MAIN_MENU)
		{
			levelToLoad = "MainMenu";
		}
		else
		{
			// An empty lastScene means no saved game, so this counts as a first play that starts
			// with the opening movie.
			if (_GameSaveLoad.GameData().lastScene == string.Empty)
			{
				GlobalDefines.Instance.FIRST_TIME_PLAY = true;
				levelToLoad = "Scene 1";
				playMovie.movieName = "opening2";
			}
			else
			{
				levelToLoad = _GameSaveLoad.GameData().lastScene;
				playMovie.movieName = string.Empty;
			}
		}
		
		oldCam = Camera.main;
		oldCamGO = Camera.main.gameObject;
		
		skip.AddValueChangedDelegate(CheckSkip);
		
		bar.Value = 0.0f;
		
		// Parks the movie object at y -1000, out of view, until LateUpdate step 200 moves it to y
		// 2.
		playMobileMovie.gameObject.transform.position = new Vector3(playMobileMovie.gameObject.transform.position.x, -1000.0f, playMobileMovie.gameObject.transform.position.z);
		
		if (playMovie.movieName != string.Empty)
		{
			// play movie
			CustomCursor.HideCursor(false);
			
			skip.Hide(false);
			FadeSprite.Do(
				skip, // Control we are working on
		        EZAnimation.ANIM_MODE.FromTo, // Animate from the starting color to the final color
		        new Color(1.0f, 1.0f, 1.0f, 0.0f), // starting color
				new Color(1.0f, 1.0f, 1.0f, 1.0f), // final color we are aiming for
				EZAnimation.linear,  // animation equation, see static class 'EZAnimation'
		        1.0f, // animation time in seconds
		        0.0f, // delay
				null, // EZAnimation event delegate
				null); // EZAnimation completion delegate
				
			GameObject.Find("Prefab_BGM").GetComponent<BGM>().FadeOutBGM();
			
			DestroyImmediate(uiManager.gameObject);
			
			playMobileMovie.Path = playMovie.movieName + ".ogv";
			playMobileMovie.onFinished += FinishedPlayMovie;
			
			playMovie.gameObject.SetActive(false);
			skip.Hide(true);
		}
		else
		{
			DestroyImmediate(uiManager.gameObject);
			
			Destroy(subtitle[0].gameObject);
			Destroy(subtitle[1].gameObject);
			
			playMovie.gameObject.SetActive(false);
			// No movie, so loading starts now; the main menu load goes to loadingMM, which
			// LateUpdate reads while TO_MAIN_MENU is set.
			if (!GlobalDefines.Instance.TO_MAIN_MENU)
			{
				// Switched to additive asynchronous
				LoadAllScene();
			}
			else
			{
				// Switched to additive asynchronous
				loadingMM = Application.LoadLevelAdditiveAsync("MainMenu");
			}
		}
	}
	
	/// <summary>
	/// Registered on onFinished in Start; stops the movie's separate audio before loading.
	/// </summary>
	void FinishedPlayMovie(MobileMovieTexture sender)
	{
		playMobileMovie.GetComponent<AudioSource>().Stop();
		playMobileMovie.GetComponent<AudioSource>().audio.clip = null;
		// Switched to additive asynchronous and directly load the map
		LoadAllScene();
	}
	
	void PauseBGM(EZAnimation anim)
	{
		GameObject.Find("Prefab_BGM").GetComponent<BGM>().audioSource.Pause();
	}
	
	void LoadAllScene()
	{
		MelvatoOBB.Instance.clearStreamingAssets();
		
		// Music is restarted only when nothing plays and no movie was set; after a movie the music
		// source is stopped instead.
		if (!GameObject.Find("Prefab_BGM").GetComponent<BGM>().audioSource.isPlaying && playMovie.movieName == string.Empty)
		{
			GameObject.Find("Prefab_BGM").GetComponent<BGM>().audioSource.Play();
			GameObject.Find("Prefab_BGM").GetComponent<BGM>().FadeInBGM();
		}
		
		if (playMovie.movieName != string.Empty)
		{
			GameObject.Find("Prefab_BGM").GetComponent<AudioSource>().Stop();
		}
		
		// Emptying movieName switches LateUpdate to progress mode, and loadingScene is assigned in
		// this same call, so LateUpdate never reads it unset.
		playMovie.movieName = string.Empty;
		GlobalDefines.Instance.CREATE_INTERFACE = false;
		
		// Switched to additive asynchronous
		loadingScene = Application.LoadLevelAdditiveAsync(levelToLoad);
	}
	
	/// <summary>
	/// Yields whichever load operation is active, then removes the loader and fades the remaining
	/// visuals.
	/// </summary>
	IEnumerator LoadScene()
	{
		if (GlobalDefines.Instance.TO_MAIN_MENU)
			yield return loadingMM;
		else
			yield return loadingScene;
		
		// Destroy takes effect at the end of the frame, so the fades below are still started in
		// this step.
		Destroy(this.gameObject);
		Destroy(playMovie.gameObject);
		
		if (skip != null)
			Destroy(skip.gameObject);
		
		Destroy(oldCamGO);
		
		Destroy(this);
		
		Destroy(oldCam);
		
		FadeSprite.Do(
			background,
		    EZAnimation.ANIM_MODE.To, 
		    new Color(1.0f, 1.0f, 1.0f, 0.0f),
		    EZAnimation.linear, 
		    1.0f,
		    0.0f,
		    null,
			nullify);
		
		if (background.spriteText)
		{
			FadeText.Do(
				background.spriteText,
			    EZAnimation.ANIM_MODE.To, 
			    new Color(1.0f, 1.0f, 1.0f, 0.0f),
			    EZAnimation.linear, 
			    1.0f,
			    0.0f,
			    null,
				nullify);
		}
		
		// Only the rose fade calls DestroyObject on completion; the other fades just nullify their
		// sprites.
		FadeSprite.Do(
			rose,
		    EZAnimation.ANIM_MODE.To, 
		    new Color(1.0f, 1.0f, 1.0f, 0.0f),
		    EZAnimation.linear, 
		    1.0f,
		    0.0f,
		    null,
			DestroyObject);
			
		FadeSprite.Do(
			bar,
		    EZAnimation.ANIM_MODE.To, // Animate toward final color from it's current color
		    new Color(1.0f, 1.0f, 1.0f, 0.0f), // final color we are aiming for
			EZAnimation.linear,  // animation equation, see static class 'EZAnimation'
		    1.0f, // animation time in seconds
		    0.0f, // delay
			null, // EZAnimation event delegate
			nullify); // EZAnimation completion delegate
		
		yield return null;
	}
	
	/// <summary>
	/// Final cleanup: marks loading finished, destroys the remaining visuals and loadingParent, and
	/// unloads unused assets.
	/// </summary>
	public void DestroyObject(EZAnimation anim) 
	{
		GlobalDefines.Instance.IS_LOADING = false;
		
		if (background != null)
		{
			Destroy(background.gameObject);
		}
			
		if (bar != null)
		{
			Destroy(bar.gameObject);
		}
			
		if (rose != null)
		{
			Destroy(rose.gameObject);
		}
		
		for (int i = 0; i < letterBox.Length; i++)
		{
			Destroy(letterBox[i].gameObject);
		}
		
		// Resets TO_MAIN_MENU so a later loading screen picks the saved or first scene again.
		if (levelToLoad == "MainMenu")
		{
			GlobalDefines.Instance.TO_MAIN_MENU = false;
		}
		
		anim.nullifySprite();
		
		Destroy(loadingParent.gameObject);
		
		Resources.UnloadUnusedAssets();
		
		if (GlobalDefines.Instance.FIRST_TIME_PLAY)
		{
			GlobalDefines.Instance.FIRST_TIME_PLAY = false;
			// Load BGM first time for effects
			GameObject.Find("Prefab_BGM").GetComponent<BGM>().SetBGM();
		}
	}
	
	void nullify(EZAnimation anim) 
	{
		anim.nullifySprite();
	}
	
	/// <summary>
	/// Skip handler: tears down the movie, UI manager and subtitles, then loads as if the movie had
	/// ended.
	/// </summary>
	public void CheckSkip(IUIObject obj)
	{
		// Disable Mouse Cursor
		CustomCursor.HideCursor(true);
		
		playMovie.DestroyMovie();
		
		DestroyImmediate(uiManager.gameObject);
		
		Destroy(skip.gameObject);
		
		this.gameObject.GetComponent<MovieSubtitle>().enabled = false;
		
		Destroy(subtitle[0].gameObject);
		Destroy(subtitle[1].gameObject);
		
		playMovie.gameObject.SetActive(false);
		
		LoadAllScene();
	}
	
	/// <summary>
	/// Copies the movie from streaming assets or the OBB into persistentDataPath, then sets step
	/// 100 so LateUpdate passes 150 and 200 on later frames and starts playback.
	/// </summary>
	IEnumerator CopyMovieToDataFolder()
	{
		WWW loadAsset;
		
		if (MelvatoOBB_GlobalDefines.Instance.USE_INTERNAL_STREAMING_ASSETS)
		{
			if (Application.platform == RuntimePlatform.Android)
				loadAsset = new WWW(Application.streamingAssetsPath + "/" + playMobileMovie.Path);
			else
				loadAsset = new WWW("file://" + Application.streamingAssetsPath + "/" + playMobileMovie.Path);
		}
		else
		{
			loadAsset = new WWW(MelvatoOBB.Instance.GetOBBPath(playMobileMovie.Path, "main"));
		}
		
		yield return loadAsset;
		ES2.SaveRaw(loadAsset.bytes, Application.persistentDataPath + "/" + playMobileMovie.Path);
		loadAsset = null;
		
		mobileSequence = 100;
	}
	
	void LateUpdate()
	{
		// Pauses all audio while game time is stopped, which OnApplicationFocus does when focus is
		// lost.
		if (Time.timeScale <= 0.0f)
			AudioListener.pause = true;
		else
			AudioListener.pause = false;
		
		// A click during playback stops the video and its separate audio source.
		if (Input.GetMouseButtonDown(0) && playMobileMovie.isPlaying)
		{
			playMobileMovie.Stop();
		
			playMobileMovie.GetComponent<AudioSource>().Stop();
			playMobileMovie.GetComponent<AudioSource>().audio.clip = null;
		}
		
		switch(mobileSequence)
		{
		case 0:
			if (playMovie.movieName != string.Empty)
			{
				mobileSequence = 200;
			}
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
			// Audio comes from Resources at Audio/Movie/<movieName>_audio, e.g. opening2_audio, at
			// the saved music volume.
			playMobileMovie.GetComponent<AudioSource>().audio.clip = (AudioClip)Resources.Load("Audio/Movie/" + playMovie.movieName + "_audio"); 
			playMobileMovie.GetComponent<AudioSource>().audio.volume = _SettingSaveLoad.SettingData().musicVolume;
			playMobileMovie.GetComponent<AudioSource>().Play();
			
			this.gameObject.GetComponent<MovieSubtitle>().SetAndShowSubtitle("TimingMovie2");
		
			playMobileMovie.gameObject.transform.position = new Vector3(playMobileMovie.gameObject.transform.position.x, 2.0f, playMobileMovie.gameObject.transform.position.z);
		
			playMobileMovie.Play();
			
			mobileSequence = 300;
			break;
		case 300:
			break;
		}
		
		// Progress mode: no movie was set, or LoadAllScene has already run.
		if (playMovie.movieName == string.Empty)
		{
			if (bar.Value < 1.0f)
			{
				if (!GlobalDefines.Instance.TO_MAIN_MENU)
				{
					barValue = loadingScene.progress;
				}
				else
				{
					barValue = loadingMM.progress;
				}
				
				bar.Value = barValue;
			}
			else
			{
				if (!loadScene)
				{
					StartCoroutine(LoadScene());
					loadScene = true;
				}
			}
		}
	}
	
	void OnApplicationQuit()
	{
	}
	
	void OnApplicationFocus(bool focus)
	{
		// Outside the editor, losing focus freezes game time (and, via LateUpdate, audio);
		// regaining focus resumes it.
		if (!Application.isEditor)
		{
			if (!focus)
			{
				Time.timeScale = 0.0f;
			}
			else
			{
				Time.timeScale = 1.0f;
			}
		}
	}
}
