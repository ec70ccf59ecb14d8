/*
 * Plays a named MP4 full screen through Handheld.PlayFullScreenMovie and keeps runInBackground off
 * in fullscreen and on when windowed. On Android the path is built under streaming assets and
 * played by a coroutine after a 0.2-second wait. Elsewhere a relative Movie/ path plays at once.
 * Scaling is Fill when LAST_USER_INDEX is above -1; otherwise it is AspectFit or Fill according to
 * the saved keepAspectRatio setting.
 */
using UnityEngine; 
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class PlayMovie : MonoBehaviour
{
	public string movieName = string.Empty;
	private string videoFile = string.Empty;
	public AudioSource movieAS;
	void Start()
	{
	
	}

	public void DestroyMovie() {
		Resources.UnloadUnusedAssets();
	}

	public void Play()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			videoFile = Application.streamingAssetsPath + "/Movie/" + movieName + ".mp4";
			// The coroutine is started by name, so the method must keep this exact name.
			StartCoroutine("DownloadAndPlayVideo");
		}
		else
		{
			if (GlobalDefines.Instance.LAST_USER_INDEX > -1)
				Handheld.PlayFullScreenMovie("Movie/" + movieName + ".mp4", Color.black,FullScreenMovieControlMode.CancelOnInput,FullScreenMovieScalingMode.Fill);
			else {
				if (_SettingSaveLoad.SettingData().keepAspectRatio) Handheld.PlayFullScreenMovie("Movie/" + movieName + ".mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
				else Handheld.PlayFullScreenMovie("Movie/" + movieName + ".mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
			}
		}
	}
	
	IEnumerator DownloadAndPlayVideo()
	{
		// Copies the path before the wait, so the file chosen when Play ran is the one played.
		string playVideoFile = videoFile;
		yield return new WaitForSeconds(0.2f);
		print(playVideoFile);
		if (GlobalDefines.Instance.LAST_USER_INDEX > -1)
			Handheld.PlayFullScreenMovie(playVideoFile, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
		else {
			if (_SettingSaveLoad.SettingData().keepAspectRatio) Handheld.PlayFullScreenMovie(playVideoFile, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			else Handheld.PlayFullScreenMovie(playVideoFile, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
		}
	}
	
	void Update () 
	{
		// Pauses audio when time is stopped. Nothing here unpauses it.
		if (Time.timeScale == 0) AudioListener.pause = true;
		
		if(Screen.fullScreen) {
			if (Application.runInBackground)
        	    Application.runInBackground = false;
		}
		else {
			if(!Application.runInBackground)
				Application.runInBackground = true;
		}
	}
	
	void OnApplicationFocus(bool focus)
	{
	}
}
