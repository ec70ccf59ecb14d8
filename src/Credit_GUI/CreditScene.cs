/*
 * Runs the credits scene. Start replaces the carried-over background music with this scene's
 * looping track, gives every localised SpriteText a font and material for the game language,
 * translates its text, and brings in the credits panel. Each time the panel's transition ends,
 * Repeat either returns to MainMenu (when TEMP_IN_SCENE is "TheEnd") or sets sequence to 100, so
 * LateUpdate brings the panel in again. OnGUI draws a full-screen black overlay that fades out
 * over fadeTime. A left click after that fade starts a fade back to black, which then loads
 * MainMenu.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	public UIPanel panel;
	public AudioSource bgm;
	public TextAsset[] font;
	public Material[] materials;
	public SpriteText[] textLocalisation;

	protected int sequence = 0;
	protected int guiSequence = 0;
	
	public Texture blackTexture;
	protected float fadeTime = 2.0f;
	protected float alphaFadeValue = 1.0f;

	// Use this for initialization
	void Start () {
		CustomCursor.HideCursor(false);
		// Destroying the persistent music object before starting bgm keeps two tracks from playing
		// together.
		Destroy( GameObject.Find("Prefab_BGM") );
		
		bgm.volume = _SettingSaveLoad.SettingData().musicVolume;
		bgm.loop = true;
		bgm.Play();
		
		foreach( SpriteText sprite in textLocalisation)
		{
			// Index 1 of font and materials is used only for Japanese and index 0 for every other
			// language, so both arrays need matching entries at those indices.
			if( GlobalDefines.Instance.GAME_LANGUAGE == "JA")
			{
				sprite.SetFont(font[1],materials[1]);

			}
			else
			{
				sprite.SetFont(font[0],materials[0]);
			}
			// The text set on the sprite is passed to TextManager.GetText as the lookup, and the
			// sprite shows the result.
			sprite.Text = TextManager.GetText(sprite.Text, false);
		}

		panel.AddTempTransitionDelegate(Repeat);
		panel.BringIn();
	}

	private void Repeat(UIPanelBase panel, EZTransition transition)
	{
		if( GlobalDefines.Instance.TEMP_IN_SCENE == "TheEnd" )
		{
			GlobalDefines.Instance.TEMP_IN_SCENE = string.Empty;
			Application.LoadLevel("MainMenu");
		}
		else
		{
			// Setting sequence instead of calling BringIn here defers the restart to LateUpdate,
			// which adds the delegate again before bringing the panel in.
			sequence = 100;
		}
		
	}
	
	private void OnApplicationQuit()
	{
	}

	private void OnApplicationFocus( bool focus )
	{
		if(!Application.isEditor)
		{
			if(!focus)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}
	}

	private void OnGUI()
	{
		// All four channels follow the fade value, so at 1 the black texture is opaque and at 0 it
		// is invisible.
		GUI.color = new Color(alphaFadeValue, alphaFadeValue, alphaFadeValue, alphaFadeValue);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture, ScaleMode.StretchToFill);
		switch( guiSequence )
		{
		case 0:
			// Each call removes deltaTime/fadeTime; with fadeTime 2 and a deltaTime of 0.02 that
			// is 0.01 per call.
			alphaFadeValue = Mathf.Clamp01( alphaFadeValue - (Time.deltaTime / fadeTime ));
			if(alphaFadeValue <= 0.0f)
			{
				alphaFadeValue = 0.0f;
				guiSequence = 100;
			}
			break;
		case 100:
			break;
		case 150:
			alphaFadeValue = Mathf.Clamp01(alphaFadeValue + (Time.deltaTime / fadeTime));
			if(alphaFadeValue >= 1.0f)
			{
				alphaFadeValue = 1.0f;
				// guiSequence 200 has no case, so the overlay stays black and the level is not
				// loaded a second time.
				Application.LoadLevel("MainMenu");
				guiSequence = 200;
			}
			break;
		}
	}
	
	private void LateUpdate()
	{
		// Audio follows the clock, which OnApplicationFocus stops when the built player loses
		// focus.
		if(Time.timeScale == 0)
		{
			AudioListener.pause = true;
		}
		else
		{
			AudioListener.pause = false;
		}

		// Full screen turns background running off; a window turns it on.
		if(Screen.fullScreen == true)
		{
			if(Application.runInBackground == true)
			{
				Application.runInBackground = false;
			}
		}
		else
		{
			if(Application.runInBackground == false)
			{
				Application.runInBackground = true;
			}
		}

		// Clicks are ignored until the opening fade has reached guiSequence 100.
		if(Input.GetMouseButtonDown(0) && guiSequence == 100)
		{
			guiSequence = 150;
		}

		switch( sequence )
		{
		case 0:
			break;
		case 100:
			panel.AddTempTransitionDelegate(Repeat);
			panel.BringIn();
			sequence = 0;
			break;
		}
	}
}
