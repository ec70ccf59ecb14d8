/*
 * Sets every listed audio source to the saved voice volume at start, and again whenever SetVolume
 * is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoiceOver : MonoBehaviour {
    public List<AudioSource> audioSource;

    void Start () {
        SetVolume();
    }

    public void SetVolume(){
        for(int i=0;i<audioSource.Count;i++){
            audioSource[i].volume = (float)_SettingSaveLoad.SettingData().voiceVolume;
        }
    }
}
