using UnityEngine;

// The location's ambient loop on "Prefab_Ambience": two sources, so that a new loop cross-fades with the old one.
public class Ambience : MonoBehaviour
{
	public AudioSource[] audioSource;
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void SetVolume()
	{
		for (int i = 0; i < audioSource.Length; i++)
			audioSource[i].volume = _SettingSaveLoad.SettingData().environmentVolume;
	}
	
	// No ambience here: the loop fades out.
	public void FadeAudioOff()
	{
		FadeAudio.Do(audioSource[0], EZAnimation.ANIM_MODE.To, 0f, EZAnimation.linear, 1f, 0f, null, StopAudio);
	}
	
	// Another ambience: the old loop fades out while the new one fades in, and the new one becomes the first source.
	public void FadeAudioOff(AudioSource newAmbience)
	{
		AudioSource old = audioSource[0];
		audioSource[0] = audioSource[1];
		audioSource[1] = old;
		FadeAudio.Do(old, EZAnimation.ANIM_MODE.To, 0f, EZAnimation.linear, 1f, 0f, null, StopAudio);
		
		audioSource[0].clip = newAmbience.clip;
		audioSource[0].loop = true;
		audioSource[0].volume = 0f;
		audioSource[0].Play();
		FadeAudio.Do(audioSource[0], EZAnimation.ANIM_MODE.To, _SettingSaveLoad.SettingData().environmentVolume, EZAnimation.linear, 1f, 0f, null, null);
	}
	
	void StopAudio(EZAnimation anim)
	{
		AudioSource source = (AudioSource)anim.GetSubject();
		source.Stop();
		source.clip = null;
	}
}
