/*
 * Loads the options from Settings.xml on the first call to SettingData and then keeps that object.
 * Later changes go to that same object, and Save writes it back.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

[Serializable]
public class SettingStructure
{
	public float musicVolume = 1f;
	public float sfxVolume = 1f;
	public float environmentVolume = 1f;
	public float voiceVolume = 1f;
	public bool keepAspectRatio = true;
	public bool fullscreen = true;
	public bool passTrial;
}

// The options, kept in one file under the persistent data path.
public class _SettingSaveLoad
{
	static SettingStructure settings;
	
	static string FileName()
	{
		return Path.Combine(Application.persistentDataPath, "Settings.xml");
	}
	
	public static SettingStructure SettingData()
	{
		// A missing file, or one that fails to deserialise, leaves the defaults below. The file is
		// not read again on later calls.
		if (settings == null)
		{
			settings = new SettingStructure();
			if (File.Exists(FileName()))
			{
				try
				{
					using (StreamReader reader = new StreamReader(FileName()))
						settings = (SettingStructure)new XmlSerializer(typeof(SettingStructure)).Deserialize(reader);
				}
				catch (InvalidOperationException e)
				{
					Debug.LogError("[_SettingSaveLoad] " + e.Message);
				}
			}
		}
		return settings;
	}
	
	public static void Save()
	{
		// Goes through SettingData, so a save before any read first loads the file.
		using (StreamWriter writer = new StreamWriter(FileName()))
			new XmlSerializer(typeof(SettingStructure)).Serialize(writer, SettingData());
	}
}
