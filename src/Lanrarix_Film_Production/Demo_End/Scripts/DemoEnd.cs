/*
 * Runs the demo-end screen. Start removes the background music object, hooks the background button
 * and sets sequence to 200, so the next click loads InAppPromo, either through CheckClickBG or the
 * mouse check in LateUpdate. When sequence is 0, a background click instead starts the teaser
 * path, which LateUpdate drives as sequence 100. In that path, CopyMovieToDataFolder copies the
 * movie into persistent data, MelvatoOBB loads its audio, and then audio and movie start together.
 * FinishedPlayMovie deletes the copied file and loads InAppPromo. Losing window focus outside the
 * editor pauses game time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Demo End Controller
public class DemoEnd : MonoBehaviour {

	
	public UIButtonMelvato background;

	public PlayMovie playMovie;

	/// <summary>
	/// Top-level state: 0 waits for a click to start the teaser, 100 plays it, 200 waits for a
	/// click to leave, and 500 marks a requested level load, which no LateUpdate case handles.
	/// </summary>
	protected int sequence=0;
	
	protected WWW www;

	public MobileMovieTexture playMobileMovie;

	/// <summary>
	/// Sub-steps of sequence 100: 0 starts the copy, 50 waits for it, 100 requests the audio, 150
	/// waits for it, 200 starts playback, and 300 watches for a click.
	/// </summary>
	protected int mobileSequence;

	protected bool keepAspectRatio = true;

	//Controller
	private void Start(){

		GlobalDefines.Instance.PREVIOUS_SCENE="Scene 13";
		// Needs an object named Prefab_BGM in the scene; if Find returns null, the .gameObject
		// access throws and the rest of Start does not run.
		Object.Destroy(GameObject.Find("Prefab_BGM").gameObject);
		
		background.SetValueChangedDelegate(CheckClickBG);
		UIManager.instance.blockInput=false;
		GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.normal;
		
		Resources.UnloadUnusedAssets();

		// Starting at 200 skips the teaser branch, so the first click leaves the scene.
		sequence=200;
	}

	IEnumerator LoadSurveyData(){
		// After the yield, the file text is stored in SURVEY_PATH and input is unblocked.
		www = new WWW("file://"+Application.dataPath + "/StreamingAssets/Survey.txt");

		yield return www;

		GlobalDefines.Instance.SURVEY_PATH=www.text;

		UIManager.instance.blockInput=false;
	}
	private void CheckClickBG(IUIObject obj){



		if(sequence==0){
			UIManager.instance.blockInput=true;

			// The mobile movie plane is parked at y -1000 so it stays off-screen until
			// mobileSequence 200 moves it back to 0.
			playMovie.transform.localPosition=Vector3.zero;
			playMovie.movieName="teaser";
			
			playMobileMovie.gameObject.transform.position=new Vector3(playMobileMovie.gameObject.transform.position.x,-1000,playMobileMovie.gameObject.transform.position.z);
			playMobileMovie.Path=playMovie.movieName+".ogv";
			playMobileMovie.onFinished+=FinishedPlayMovie;
			// playMovie is deactivated, but its movieName stays set and LateUpdate's case 100
			// still reads it.
			playMovie.gameObject.SetActive(false);
			
			sequence=100;
		}else if(sequence==200){
			
			Application.LoadLevel("InAppPromo");
		}

	}

	private void FinishedPlayMovie(MobileMovieTexture sender){

		if(MelvatoOBB_GlobalDefines.Instance.USE_INTERNAL_STREAMING_ASSETS){
			ES2.Delete("file://" + Application.persistentDataPath + "/" + playMobileMovie.Path);
		}else{
			ES2.Delete(Application.persistentDataPath + "/" + playMobileMovie.Path);
		}

		playMobileMovie.GetComponent<AudioSource>().Stop();
		playMobileMovie.GetComponent<AudioSource>().audio.clip=null;

		Application.LoadLevel("InAppPromo");

	}

	/// <summary>
	/// After two seconds, shows background frame 1 and arms sequence 200 for a leaving click.
	/// </summary>
	IEnumerator WaitAWhile(){
		yield return new WaitForSeconds(2);
		background.gotoAndStop(1);
		sequence=200;
	}

	/// <summary>
	/// For a new user (LAST_USER_INDEX -1), creates game data and, when keepAspectRatio is set,
	/// scans Screen.resolutions from the last entry down. In 16:10 mode it takes the first entry
	/// whose width is divisible by 16 and height by 10; for example, 1920x1200 and 1920x1080 both
	/// pass. Any other mode sets 1024x768 on the first pass, and 1024x768 is also the fallback when
	/// nothing matches or the array is empty.
	/// </summary>
	private void SetAspectRatio(){
		
		if(GlobalDefines.Instance.LAST_USER_INDEX==-1){
			_GameSaveLoad.CreateGameData();
			
			if(keepAspectRatio){
				Resolution[] resolutions=Screen.resolutions;
				
				for(int i=resolutions.Length-1;i>-1;i--){
					if(GlobalDefines.Instance.ASPECT_RATIO==AspectRatio._16_10){
						if(resolutions[i].width % 16==0 && resolutions[i].height % 10==0){
							Screen.SetResolution(resolutions[i].width,resolutions[i].height,true);
							return;
						}
					}else{
						Screen.SetResolution(1024,768,true);
						return;
					}
					
				}
				Screen.SetResolution(1024,768,true);
			}
		}else{
			// An existing user is handled only in fullscreen, using the same search; the settings
			// record keepAspectRatio as true only when a 16:10 resolution was found.
			if(Screen.fullScreen){
				if(_SettingSaveLoad.SettingData().keepAspectRatio){
					
					Resolution[] resolutions=Screen.resolutions;
					
					for(int i=resolutions.Length-1;i>-1;i--){
						if(GlobalDefines.Instance.ASPECT_RATIO==AspectRatio._16_10){
							if(resolutions[i].width % 16==0 && resolutions[i].height % 10==0){
								Screen.SetResolution(resolutions[i].width,resolutions[i].height,true);
								_SettingSaveLoad.SettingData().keepAspectRatio=true;
								_SettingSaveLoad.SettingData().fullscreen=true;
								return;
							}
						}else{
							Screen.SetResolution(1024,768,true);
							_SettingSaveLoad.SettingData().keepAspectRatio=false;
							_SettingSaveLoad.SettingData().fullscreen=true;
							return;
						}
						
					}
					
					Screen.SetResolution(1024,768,true);
					_SettingSaveLoad.SettingData().keepAspectRatio=false;
					_SettingSaveLoad.SettingData().fullscreen=true;
				}else{
					Screen.SetResolution(1024,768,true);
					_SettingSaveLoad.SettingData().keepAspectRatio=false;
					_SettingSaveLoad.SettingData().fullscreen=true;

				}
			}
		}
	}

	private void LateUpdate(){
		
		switch (sequence){
		case 0:

			break;
		case 100:
			
			if(playMovie.movieName!=string.Empty){
				
				switch (mobileSequence) {
				case 0:
					//copy movie file to data directory
					StartCoroutine(CopyMovieToDataFolder());
					
					// Holds at 50 until the copy coroutine sets mobileSequence to 100.
					mobileSequence=50;
					break;
				case 50:

					break;
				case 100:
					
					// Clears previously loaded streaming assets, then requests the bundle named
					// after the movie with an "_audio" suffix from "main".
					MelvatoOBB.Instance.clearStreamingAssets();
					
					MelvatoOBB.Instance.loadStreamingAsset(playMovie.movieName+"_audio","main");
					
					mobileSequence=150;
					break;
				case 150:
					
					// Polled every frame until the load reports done.
					if(MelvatoOBB.Instance.isLoadStreamingAssetDone()){
						mobileSequence=200;
					}
					break;
				case 200:
					
					// The clip comes from the bundle's mainAsset and the volume from the saved
					// musicVolume; the audio starts first, then the plane returns to y 0 and the
					// movie starts in the same frame.
					playMobileMovie.GetComponent<AudioSource>().audio.clip=(AudioClip)MelvatoOBB.Instance.getReffStreamingAsset(playMovie.movieName+"_audio").mainAsset;
					playMobileMovie.GetComponent<AudioSource>().audio.volume=_SettingSaveLoad.SettingData().musicVolume;
					
					playMobileMovie.GetComponent<AudioSource>().Play();
					
					playMobileMovie.gameObject.transform.position=new Vector3(playMobileMovie.gameObject.transform.position.x,0,playMobileMovie.gameObject.transform.position.z);
					playMobileMovie.Play();
					
					
					mobileSequence=300;
					break;
				case 300:
					
					// A click during playback stops the movie and its audio and clears the clip;
					// mobileSequence stays 300.
					if(Input.GetMouseButtonDown(0)){
						if(playMobileMovie.isPlaying){
							playMobileMovie.Stop();
							playMobileMovie.GetComponent<AudioSource>().Stop();
							playMobileMovie.GetComponent<AudioSource>().audio.clip=null;
						}

						
					}
					break;
				}
				
				
			}
				
			break;
		case 150:

			break;
		case 200:
			
			// Sequence 500 makes later frames match no case, so further clicks during the load are
			// ignored.
			if(Input.GetMouseButtonDown(0)){
				
				Application.LoadLevel("InAppPromo");
				sequence=500;
			}
			break;
		}
	}

	
	IEnumerator CopyMovieToDataFolder(){
		
		WWW load_asset;
		if(MelvatoOBB_GlobalDefines.Instance.USE_INTERNAL_STREAMING_ASSETS){
			if(Application.platform==RuntimePlatform.Android){
				load_asset= new WWW(Application.streamingAssetsPath +"/" + playMobileMovie.Path);
			}else{
				load_asset= new WWW("file://" + Application.streamingAssetsPath +"/" + playMobileMovie.Path);
			}
		}else{
			load_asset=new WWW(MelvatoOBB.Instance.GetOBBPath(playMobileMovie.Path,"main"));
		}
		
		yield return load_asset;
		// The raw bytes are written to persistent data, then mobileSequence 100 lets LateUpdate
		// load the audio.
		ES2.SaveRaw(load_asset.bytes, Application.persistentDataPath + "/" + playMobileMovie.Path);
		load_asset=null;
		
		mobileSequence=100;
	}

	private void OnApplicationQuit () {
	}

	private void OnApplicationFocus(bool focus){
		// Outside the editor, timeScale is 0 while unfocused and back to 1 on refocus.
		if(!Application.isEditor){
			if(!focus){
				Time.timeScale=0;
			}else{
				Time.timeScale=1;
			}
		}
	}
	
}
