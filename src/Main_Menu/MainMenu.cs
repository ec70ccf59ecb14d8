using UnityEngine;
using System;

// The main menu's controller: the language panel, a restart in another language and the choice of the game level.
public class MainMenu : MonoBehaviour
{
	public UIPanel changeLanguagePanel;
	public UIPanel gameLevelPanel;
	// casual (GameLevel.Level1), then normal
	public UIButton[] gameLevelButton;
	
	public void RestartMainMenu()
	{
		TextManager.LoadLanguage(GlobalDefines.Instance.GAME_LANGUAGE);
		Application.LoadLevel("MainMenu");
	}
	
	public void ShowGameLevel()
	{
		for (int i = 0; i < gameLevelButton.Length; i++)
			gameLevelButton[i].SetValueChangedDelegate(ChooseGameLevel);
		gameLevelPanel.BringIn();
	}
	
	void ChooseGameLevel(IUIObject obj)
	{
		int level = Array.IndexOf(gameLevelButton, obj);
		GlobalDefines.Instance.GAME_LEVEL = (GameLevel)level;
		_GameSaveLoad.GameData().gameLevel = level;
		_GameSaveLoad.Save();
		gameLevelPanel.Dismiss();
		Application.LoadLevel("LoadingScreen");
	}
}
