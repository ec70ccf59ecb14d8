/*
 * Holds the run-time state that scripts read and change, plus the enums its fields use. Instance
 * makes one GlobalDefines on its first read, and later reads return that same object. A field one
 * script changes is therefore seen by every other script. UserNameList keeps names in the order
 * they were added; _GameSaveLoad refills it from the save records.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// COMMENT: the comment-only mode Scene 13 asks for; nothing sets it
public enum GameStatus { Demo, Full, Trial, COMMENT }
public enum GameMode { onGame1, onGame2, onGame3, onGame4, onGame5, onGame6, onGame7, onGame8, onGame9, onGame10, onGame11, onGame12, onHOG, onMainMenu, onMiniGame, onSandbox }
/// <summary>
/// Its int value indexes CustomCursor.cursorTexture, so the textures go in this order, normal at 0
/// up to minigame at 7. CustomCursor draws nothing for an index past the end of that array.
/// </summary>
public enum CursorStatus { normal, up, down, left, right, zoom, item, minigame }
public enum EnterNameState { onEditName, onIdle }
/// <summary>
/// Cast to and from int by MainMenu and the save data, so Level1 is 0 and normal is 1; reordering
/// the values changes what saved levels mean.
/// </summary>
public enum GameLevel { Level1, normal }
public enum OptionState { onGame, onMainMenu }
// the 16:10 branch is read as W16H10 (FlashBack) and _16_10 (DemoEnd)
public enum AspectRatio { normal, W16H10, _16_10 = W16H10 }
public enum Page { Main, None, Options }
public enum StateCamera { None, JessicaView }

[Serializable]
public class UserNameEntry
{
	public string name = string.Empty;
}

// The players' names, in the order of their save records.
[Serializable]
public class UserNameList
{
	protected List<UserNameEntry> entries = new List<UserNameEntry>();
	/// <summary>
	/// -1 when no player is chosen; CreateGameData sets it to LAST_USER_INDEX.
	/// </summary>
	public int _selected = -1;
	
	public void AddEntry(string name)
	{
		UserNameEntry entry = new UserNameEntry();
		entry.name = name;
		entries.Add(entry);
	}
	
	public int Count()
	{
		return entries.Count;
	}
	
	/// <summary>
	/// Returns the list itself, so changes made through it change this object.
	/// </summary>
	public List<UserNameEntry> list()
	{
		return entries;
	}
	
	/// <summary>
	/// An index outside 0..Count-1 throws ArgumentOutOfRangeException.
	/// </summary>
	public void RemoveAt(int index)
	{
		entries.RemoveAt(index);
	}
}

// The run-time state every script shares.
public class GlobalDefines
{
	private static GlobalDefines instance;
	public static GlobalDefines Instance
	{
		get
		{
			// Made on first use, so every field holds the default below until some script sets it.
			if (instance == null)
				instance = new GlobalDefines();
			return instance;
		}
	}
	
	public GameStatus GAME_STATUS = GameStatus.Demo;
	public GameMode GAME_MODE = GameMode.onMainMenu;
	public GameLevel GAME_LEVEL = GameLevel.Level1;
	public CursorStatus CURSOR_STATUS = CursorStatus.normal;
	public EnterNameState ENTER_NAME_STATE = EnterNameState.onIdle;
	public OptionState OPTION_STATE = OptionState.onMainMenu;
	public AspectRatio ASPECT_RATIO = AspectRatio.normal;
	public KeyCode CHEAT_INSERT = KeyCode.F1;
	
	public UserNameList USER_NAME = new UserNameList();
	/// <summary>
	/// -1 means no current player. _GameSaveLoad.GameData indexes the records with it, so it must
	/// be a valid index before that call.
	/// </summary>
	public int LAST_USER_INDEX = -1;
	
	/// <summary>
	/// The code MainMenu passes to TextManager.LoadLanguage before reloading the menu.
	/// </summary>
	public string GAME_LANGUAGE = "EN";
	public string PREVIOUS_SCENE = string.Empty;
	public string TEMP_IN_SCENE = string.Empty;
	public string MOVIE_NAME_TO_PLAY = string.Empty;
	public string LOAD_NEW_LEVEL_PASSING_DECOY = string.Empty;
	public string NAME_OF_MG = string.Empty;
	public string HOG_ITEM_IN_SCENE = string.Empty;
	public string AMBIENCE_NOW = string.Empty;
	public string ANNIE_PATH_IN_FOREST = string.Empty;
	public string ON_MINI_GAME_SOUP = string.Empty;
	public string SURVEY_PATH = string.Empty;
	
	public int INSIDE_FOREST_COUNT;
	public int SCENE_CHANGE_COUNT;
	public int DEFAULT_RES_WIDTH = 1024;
	public int DEFAULT_RES_HEIGHT = 768;
	
	public bool CREATE_INTERFACE;
	/// <summary>
	/// Set true by _GameSaveLoad.CreateGameData when the save file fails to deserialise; the
	/// records are then left empty.
	/// </summary>
	public bool FILE_CORRUPTED;
	public bool FIRST_TIME_PLAY;
	public bool IS_LOADING;
	public bool TO_MAIN_MENU;
	public bool ENTER_MG;
	public bool FINISH_MG;
	public bool MERGE_ITEM_RETURN;
	public bool ON_MINIGAME_WINDOW;
	public bool SPECIAL_DRAGGING;
	public bool HOG_ALL_ITEM_MODE;
	public bool HINT_MODE_CHARGE_QUICKLY;
	public bool IS_HIDDEN_CURSOR_TEMP;
	public bool USE_BGBLACK_TO_FADE;
	public bool DEFAULT_ASPECT_RATIO;
	public bool CHEAT_ACTIVATED;
	public bool CHEAT_MODE;
}
