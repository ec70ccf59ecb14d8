/*
 * Applies the saved sound-effect volume to every listed AudioSource at start and whenever
 * SetVolume is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound : MonoBehaviour
{
	public List<AudioSource> audioSource;
	
	void Start()
	{
		SetVolume();
	}
	
	public void SetVolume()
	{
		for(int i = 0; i < audioSource.Count; i++)
			audioSource[i].volume = _SettingSaveLoad.SettingData().sfxVolume;
	}
}
