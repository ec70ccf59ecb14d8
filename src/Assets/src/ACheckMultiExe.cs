/*
 * Boot-time script: it picks full or demo status from a stored unlock flag, prepares save data,
 * ads and the interface language, and keeps the screen awake. After a short delay it either spawns
 * the "Corrupt" prefab or loads the splash scene. Until the scene changes, OnGUI covers the screen
 * with the black texture.
 */
using UnityEngine;
using System;
using System.Collections;

public class ACheckMultiExe : MonoBehaviour
{
	public Texture blackTexture;
	protected float alphaFadeValue = 1.0f;
	
	void Start()
	{
		if (PlayerPrefs.GetInt("SSIITB_UnlockPremium", 0) == 1)
			GlobalDefines.Instance.GAME_STATUS = GameStatus.Full;
		else
			GlobalDefines.Instance.GAME_STATUS = GameStatus.Demo;
		
		_GameSaveLoad.CreateGameData();
		MelvatoAds.Init();
		MelvatoAds.RequestInterstitialAds();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		TextManager.LoadLanguage(GlobalDefines.Instance.GAME_LANGUAGE);
		// The coroutine is started before the trial check below, so its 0.2 second wait is already
		// scheduled even on the paths that call Application.Quit.
		StartCoroutine(WaitAWhile());
		
		if (GlobalDefines.Instance.GAME_STATUS == GameStatus.Trial)
        {
			if (_SettingSaveLoad.SettingData().passTrial == false)
			{
				if (DateTime.Now.Month != 6 || DateTime.Now.Year != 2013)
				{
					_SettingSaveLoad.SettingData().passTrial = true;
					_SettingSaveLoad.Save();
					Application.Quit();
				}
				else return;
			}
			else
			{
				Application.Quit();
				return;
			}
		}
	}
	
	private IEnumerator WaitAWhile()
	{
		yield return new WaitForSeconds(0.2f);
		if (GlobalDefines.Instance.FILE_CORRUPTED)
		{
			Instantiate(Resources.Load("Corrupt"));
		}
		else
		{
			Application.LoadLevel("ASplashScreen");
		}
	}
	
	void OnApplicationFocus(bool focus)
	{
		if (!Application.isEditor)
        {
			// A timeScale of 0 stops time-scaled updates and WaitForSeconds delays while the app
			// is in the background; regaining focus restores normal speed. Focus changes inside
			// the editor are ignored.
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
	
	void OnGUI()
	{
		// alphaFadeValue is never changed in this class, so the texture is drawn fully opaque on
		// every GUI pass.
		GUI.color = new Color(alphaFadeValue, alphaFadeValue, alphaFadeValue, alphaFadeValue);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture, ScaleMode.StretchToFill);
	}
	
	void LateUpdate()
	{		
	}
}
