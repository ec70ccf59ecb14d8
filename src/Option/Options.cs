/*
 * Backs the options screen. Start waits one frame, looks up Prefab_BGM, fills the keep-aspect
 * toggle and four volume sliders from the saved settings, and disables the full-screen,
 * custom-cursor and main-menu controls. Slider callbacks write each value into
 * _SettingSaveLoad.SettingData() and push it to the matching audio component, and the SFX and
 * voice sliders play a sample sound on release. The aspect toggle and full-screen handler switch
 * Module's full-screen mode and save the choice only for a saved player (LAST_USER_INDEX not -1).
 * CloseOptions reapplies all volumes and saves once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Options : MonoBehaviour {

	#region Options Properties

	public AutoSpriteControlBase[] allOptionObject;
	//Full SCreen
	public UIStateToggleBtn fullScreen;
	//Custom Cursor
	public UIStateToggleBtn customCursor;
	//Keep Aspect Ratio
	public UIStateToggleBtn keepAspectRatio;
	//sfx Slider
	public UISlider sliderSFX;
	//music Slider
	public UISlider sliderMusic;
	//Environment Slider
	public UISlider sliderEnvironment;
	//Voice Slider
	public UISlider sliderVoice;

	public UIActionBtn toMainMenu;
	
	public Ambience ambienceProp;
	public VoiceOver voiceOverProp;
	public ConfirmAspectRatio confirmAspectRatio;

	#endregion

	#region Protected Properties
	
	protected BGM bgmProp;
	protected Sound sfxProp;
	protected int fullScreenIdx;
	/// <summary>
	/// Set when full screen is turned off, so the SetAspectRatio call that follows skips the
	/// confirm dialog; that call then clears it.
	/// </summary>
	protected bool clickFullScreen = false;
	protected bool aspectRatio = true;
	
	#endregion

	protected IEnumerator Start() 
	{
		// A new player gets the toggle Off regardless of the stored keepAspectRatio.
		if( GlobalDefines.Instance.LAST_USER_INDEX == -1)
		{
			aspectRatio = false;
		}

		yield return 0;
		// Prefab_BGM must exist by now; otherwise Find returns null, the call throws, and Start
		// ends before the sliders are filled.
		bgmProp = GameObject.Find("Prefab_BGM").GetComponent<BGM>();

		fullScreen.controlIsEnabled = false;
		customCursor.controlIsEnabled = false;
		keepAspectRatio.controlIsEnabled = true;
		
		if( GlobalDefines.Instance.LAST_USER_INDEX == -1)
		{
			if( aspectRatio == true)
			{
				keepAspectRatio.SetToggleState("On");
			}
			else
			{
				keepAspectRatio.SetToggleState("Off");
			}

			keepAspectRatio.controlIsEnabled = true;

			sliderSFX.Value = _SettingSaveLoad.SettingData().sfxVolume;
			sliderSFX.defaultValue = sliderSFX.Value;
			sliderMusic.Value = _SettingSaveLoad.SettingData().musicVolume;
			sliderMusic.defaultValue = sliderMusic.Value;
			sliderEnvironment.Value = _SettingSaveLoad.SettingData().environmentVolume;
			sliderEnvironment.defaultValue = sliderEnvironment.Value;
			sliderVoice.Value = _SettingSaveLoad.SettingData().voiceVolume;
			sliderVoice.defaultValue = sliderVoice.Value;
		}
		else
		{
			if( _SettingSaveLoad.SettingData().keepAspectRatio == true)
			{
				keepAspectRatio.SetToggleState("On");
			}
			else
			{
				keepAspectRatio.SetToggleState("Off");
			}

			keepAspectRatio.controlIsEnabled = true;

			sliderSFX.Value = _SettingSaveLoad.SettingData().sfxVolume;
			sliderSFX.defaultValue = sliderSFX.Value;
			sliderMusic.Value = _SettingSaveLoad.SettingData().musicVolume;
			sliderMusic.defaultValue = sliderMusic.Value;
			sliderEnvironment.Value = _SettingSaveLoad.SettingData().environmentVolume;
			sliderEnvironment.defaultValue = sliderEnvironment.Value;
			sliderVoice.Value = _SettingSaveLoad.SettingData().voiceVolume;
			sliderVoice.defaultValue = sliderVoice.Value;
		}
		
		toMainMenu.controlIsEnabled = false;
		
		// These delegates receive every pointer event on the slider; the handlers act only on
		// release.
		sliderSFX.SetInputDelegate(TestCallSFX);
		sliderVoice.SetInputDelegate(TestCallVoiceOver);
	}
	
	private void TestCallSFX( ref POINTER_INFO ptr )
	{
		// RELEASE_OFF is included so the sample also plays when the pointer is let go outside the
		// slider.
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF )
		{
			// In game, the sample takes the sfx volume first. In the menu, it does so only for a
			// new player, and otherwise plays at the source's current volume.
			if( GlobalDefines.Instance.OPTION_STATE == OptionState.onGame )
			{
				GameObject.Find("buttonSFX").GetComponent<AudioSource>().volume = _SettingSaveLoad.SettingData().sfxVolume;
			}
			else
			{
				if( GlobalDefines.Instance.LAST_USER_INDEX == -1 )
					GameObject.Find("buttonSFX").GetComponent<AudioSource>().volume = _SettingSaveLoad.SettingData().sfxVolume;
			}
			GameObject.Find("buttonSFX").GetComponent<AudioSource>().Play();
		}
	}

	private void TestCallVoiceOver( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF )
		{
			if( GlobalDefines.Instance.LAST_USER_INDEX == -1 )
				GameObject.Find("button_voice").GetComponent<AudioSource>().volume = _SettingSaveLoad.SettingData().voiceVolume;
			else
				GameObject.Find("button_voice").GetComponent<AudioSource>().volume = _SettingSaveLoad.SettingData().voiceVolume;
			
			GameObject.Find("button_voice").GetComponent<AudioSource>().Play();
		}
	}
	
	//ini di pakai oleh OnValueChanged di UISlider sfx
	public void SetVolumeSound()
	{
		_SettingSaveLoad.SettingData().sfxVolume = sliderSFX.Value;
		
		// Prefab_Sound is looked up again on every change and must exist in the scene.
		sfxProp = GameObject.Find("Prefab_Sound").GetComponent<Sound>();
		sfxProp.SetVolume();
		
	}
	
	public void SetVolumeMusic()
	{
		_SettingSaveLoad.SettingData().musicVolume = sliderMusic.Value;
		// An exception from bgmProp, such as before Start has assigned it, is caught, and the new
		// volume stays stored in the settings.
		try
		{
			bgmProp.SetVolume();
		}
		catch( System.Exception ex )
		{
			ex.ToString();
		}
	}

	//ini di pakai oleh OnValueChanged di UISlider environment
	public void SetVolumeAmbience()
	{
		_SettingSaveLoad.SettingData().environmentVolume = sliderEnvironment.Value;
		// ambienceProp must be assigned; voiceOverProp below may be missing and is then skipped.
		ambienceProp.SetVolume();
	}
	
	//ini di pakai oleh OnValueChanged di UISlider Voice
	public void SetVolumeVoiceOver()
	{
		_SettingSaveLoad.SettingData().voiceVolume = sliderVoice.Value;
		if(voiceOverProp != null)
		{
			voiceOverProp.SetVolume();
		}
	}
	
	//ini di pakai oleh OnChange di UIStateToggle buttonn keep Aspect Ratio
	public void SetAspectRatio()
	{
		SetAspectRatioAndroid();
	}
	
	public void SetAspectRatioAndroid()
	{
		// For a new player, only Module and DEFAULT_ASPECT_RATIO change and nothing is saved. With
		// the toggle On and a normal ratio, full screen goes off and the confirm dialog appears
		// unless clickFullScreen is set; every other case turns full screen on.
		if( GlobalDefines.Instance.LAST_USER_INDEX == -1 )
		{
			if( keepAspectRatio.StateName == "On" )
			{
					if( GlobalDefines.Instance.ASPECT_RATIO == AspectRatio.normal )
					{
						GlobalDefines.Instance.DEFAULT_ASPECT_RATIO = true;
						Module.setFullScreen(false);
						if( !clickFullScreen)
						{
							confirmAspectRatio.ShowConfirm();
						}
						// Clearing here limits the dialog suppression to the one call made from
						// SetFullScreen.
						clickFullScreen = false;
						return;
				}
						Module.setFullScreen(true);
			}
			else
			{
				Module.setFullScreen(true);
			}
		}
		else
		{
			if( keepAspectRatio.StateName == "On" )
			{
				if( GlobalDefines.Instance.ASPECT_RATIO == AspectRatio.normal )
				{
					Module.setFullScreen(false);
					_SettingSaveLoad.SettingData().keepAspectRatio = true;
					_SettingSaveLoad.Save();

					if( !clickFullScreen )
					{
						confirmAspectRatio.ShowConfirm();
					}
					clickFullScreen = false;
					return;
				}
				Module.setFullScreen(true);

				// With the toggle On but a non-normal ratio, the saved flag is stored as false.
				_SettingSaveLoad.SettingData().keepAspectRatio = false;
				_SettingSaveLoad.Save();
			}
			else
			{
				Module.setFullScreen(true);
				_SettingSaveLoad.SettingData().keepAspectRatio = false;
				_SettingSaveLoad.Save();
				
			}
		}
	}
		
	
	public void SetFullScreen()
	{
		if( fullScreen.StateName == "On" )
		{
			clickFullScreen = false;
			Screen.fullScreen = true;
			_SettingSaveLoad.SettingData().fullscreen = true;
			fullScreenIdx = fullScreen.ToggleState();
			
			keepAspectRatio.controlIsEnabled = true;
		}
		else
		{

			clickFullScreen = true;
			Screen.fullScreen = false;
			_SettingSaveLoad.SettingData().fullscreen = false;
			fullScreenIdx = fullScreen.ToggleState();
				
			// In a window the aspect toggle is disabled, and SetAspectRatio below then runs with
			// clickFullScreen set.
			keepAspectRatio.controlIsEnabled = false;
		}
		SetAspectRatio();
		_SettingSaveLoad.Save();
	}
	
	public void SetCustomCursor()
	{
		
	}
	
	public void CloseOptions()
	{
		if( GlobalDefines.Instance.OPTION_STATE == OptionState.onGame )
		{
			// In game, the Pause component on "Pause Controller" closes the options before the
			// volumes are applied.
			GameObject.Find("Pause Controller").GetComponent<Pause>().CloseOption();
		}

		// Each setter copies its slider into the settings, and the single Save then persists all
		// four.
		SetVolumeMusic();
		SetVolumeAmbience();
		SetVolumeSound();
		SetVolumeVoiceOver();

		_SettingSaveLoad.Save();
	}
	
	private void LateUpdate()
	{
		
	}
}
