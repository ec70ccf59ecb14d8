using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

// The players' save records, one per player, kept in one file under the persistent data path.
public class _GameSaveLoad
{
	[Serializable]
	public class SaveFile
	{
		public int lastUserIndex = -1;
		public List<SaveStructure.GameItems> players = new List<SaveStructure.GameItems>();
	}
	
	public static List<SaveStructure.GameItems> _GameData = new List<SaveStructure.GameItems>();
	
	static string FileName()
	{
		return Path.Combine(Application.persistentDataPath, "SaveGame.xml");
	}
	
	// The current player's record, changed in place.
	public static SaveStructure.GameItems GameData()
	{
		return _GameData[GlobalDefines.Instance.LAST_USER_INDEX];
	}
	
	public static void Save()
	{
		SaveFile file = new SaveFile();
		file.lastUserIndex = GlobalDefines.Instance.LAST_USER_INDEX;
		file.players = _GameData;
		using (StreamWriter writer = new StreamWriter(FileName()))
			new XmlSerializer(typeof(SaveFile)).Serialize(writer, file);
	}
	
	// Loads the records and the players' names, or starts with none; a file that can't be read is corrupted.
	// The current player stays; with none yet, the one saved last is taken.
	public static void CreateGameData()
	{
		_GameData = new List<SaveStructure.GameItems>();
		GlobalDefines.Instance.USER_NAME = new UserNameList();
		if (!File.Exists(FileName()))
			return;
		
		SaveFile file;
		try
		{
			using (StreamReader reader = new StreamReader(FileName()))
				file = (SaveFile)new XmlSerializer(typeof(SaveFile)).Deserialize(reader);
		}
		catch (InvalidOperationException e)
		{
			Debug.LogError("[_GameSaveLoad] " + e.Message);
			GlobalDefines.Instance.FILE_CORRUPTED = true;
			return;
		}
		
		_GameData = file.players;
		for (int i = 0; i < _GameData.Count; i++)
			GlobalDefines.Instance.USER_NAME.AddEntry(_GameData[i].userName);
		if (GlobalDefines.Instance.LAST_USER_INDEX == -1 && file.lastUserIndex < _GameData.Count)
		{
			GlobalDefines.Instance.LAST_USER_INDEX = file.lastUserIndex;
			if (file.lastUserIndex > -1)
				GlobalDefines.Instance.GAME_LEVEL = (GameLevel)GameData().gameLevel;
		}
		GlobalDefines.Instance.USER_NAME._selected = GlobalDefines.Instance.LAST_USER_INDEX;
	}
}
