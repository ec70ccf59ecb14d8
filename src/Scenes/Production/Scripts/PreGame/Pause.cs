/*
 * Handles pausing and the options overlay. Pausing sets both Time.timeScale and
 * SpriteAnimationPump.timeScale to 0 and unpausing sets both to 1; IsGamePaused reads only
 * Time.timeScale. Opening options pauses once the options panel has finished coming in, and
 * OPTION_STATE tells the close path whether it came from the main menu or from the game. Update
 * polls every frame: while paused it pauses audio when the options panel is off-centre and resumes
 * play when the pause panel sits at x 0.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	public UIPanel optionsPanel;
	public UIPanel pausePanel;

	public UIButton bgBlend;
	public UIButton bgPause;
	public UIButton toMainMenu;
	
	public UIButton bgOption;
	public UIButton bgTextOption;
	public UISlider sliderMusic;
	public UISlider sliderSFX;
	public UISlider sliderAmbience;
	public UISlider sliderVoiceOver;
	public UIStateToggleBtn toggleFullScreen;
	public UIStateToggleBtn toggleCustomCursor;
	public UIStateToggleBtn toggleKeepAspectRatio;
	public UIBtnChangePanel optionsExit;
	
	public Page currentPage;
	
	protected BGM bgmProp;
	/// <summary>
	/// Seconds of Time.time during which IsBeginning reports true.
	/// </summary>
	protected float startTime = 0.1f;

	// Use this for initialization
	void Start () {
		bgmProp = GameObject.Find("Prefab_BGM").GetComponent<BGM>();
		// Starts the scene unpaused.
		Time.timeScale = 1;
		if(optionsExit != null)
		{
			optionsExit.AddValueChangedDelegate(CheckExitOptions);
		}
	}
	
	/// <summary>
	/// Resets the exit button, shows the cursor, resumes audio and leaves the pause state.
	/// </summary>
	public void CheckExitOptions(IUIObject obj)
	{
		optionsExit.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		currentPage = Page.Main;
		CustomCursor.HideCursor(false);
		AudioListener.pause = false;
		UnPaused();
	}
	
	private static bool IsDashboard() {
		return Application.platform == RuntimePlatform.OSXDashboardPlayer;
	}
	private static bool IsBrowser() {
		return Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer;
	}
	
	public void PauseGame()
	{
		Resources.UnloadUnusedAssets();
		Time.timeScale = 0;
		SpriteAnimationPump.timeScale = 0;
	}
	
	/// <summary>
	/// From the main menu, unpausing waits for the pause panel's dismiss transition; from the game,
	/// CloseOption resumes at once.
	/// </summary>
	private void UnPaused()
	{
		if(GlobalDefines.Instance.OPTION_STATE == OptionState.onMainMenu)
		{
			AudioListener.pause = false;
			// UnPauseGame runs when the pause panel finishes dismissing.
			pausePanel.AddTempTransitionDelegate(UnPauseGame);	
		}
		
		// CloseOption sets OPTION_STATE back to onMainMenu.
		if(GlobalDefines.Instance.OPTION_STATE == OptionState.onGame)
		{
			CloseOption();
		}
		
		pausePanel.Dismiss();
	}
	
	/// <summary>
	/// Opens options during play and marks the state as onGame.
	/// </summary>
	public void ShowOption()
	{
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		currentPage = Page.Options;
		toMainMenu.controlIsEnabled = true;
		bgBlend.Hide(false);
		GlobalDefines.Instance.OPTION_STATE = OptionState.onGame;
		bgBlend.GetComponent<BoxCollider>().enabled = true;
		bgBlend.GetComponent<BoxCollider>().isTrigger = true;
		// Collider spans 1024 by 768 while options are open and is shrunk to zero in CloseOption.
		bgBlend.GetComponent<BoxCollider>().size = new Vector3(1024,768,0);
		// Time stops only after the options panel's transition completes.
		optionsPanel.AddTempTransitionDelegate(PauseGame);
		optionsPanel.BringIn();
	}
	
	/// <summary>
	/// Undoes ShowOption and resumes time without waiting for the panel to leave.
	/// </summary>
	public void CloseOption()
	{
		currentPage = Page.None;
		toMainMenu.controlIsEnabled = false;
		bgBlend.Hide(true);
		GlobalDefines.Instance.OPTION_STATE = OptionState.onMainMenu;
		bgBlend.GetComponent<BoxCollider>().enabled = false;
		bgBlend.GetComponent<BoxCollider>().isTrigger = false;
		bgBlend.GetComponent<BoxCollider>().size = new Vector3(0,0,0);
		
		// A cursor hidden before options opened is hidden again and the flag cleared; otherwise
		// the cursor is shown.
		if(GlobalDefines.Instance.IS_HIDDEN_CURSOR_TEMP)
		{
			GlobalDefines.Instance.IS_HIDDEN_CURSOR_TEMP = false;
			CustomCursor.HideCursor(true);
		}
		else
			CustomCursor.HideCursor(false);
		
		optionsPanel.Dismiss();
		UnPauseGame();
	}
	
	private void PauseGame(UIPanelBase panel,EZTransition transition)
	{
		PauseGame();
	}
	
	private void UnPauseGame(UIPanelBase panel,EZTransition transition)
	{
		UnPauseGame();
	}
	
	public void UnPauseGame()
	{
		SpriteAnimationPump.timeScale = 1;
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Time scales are global, so they are reset before loading the "Decoy" level to keep it from
	/// starting at 0.
	/// </summary>
	public void GoBackToMainMenu()
	{
		GlobalDefines.Instance.CREATE_INTERFACE = false;
		CustomCursor.HideCursor(true);
		UnPauseGame();
		Destroy(transform.parent.parent.gameObject);
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("Decoy");
	}
	
	/// <summary>
	/// True only during the first 0.1 seconds of Time.time.
	/// </summary>
	bool IsBeginning () {
		return Time.time<startTime;
	}
	
	public bool IsGamePaused () {
		return Time.timeScale == 0;
	}
	
	/// <summary>
	/// Both checks need a paused game.
	/// </summary>
	void Update () {
		if (IsGamePaused())
		{
			// Audio stays paused while the options panel is away from x 0.
			if(optionsPanel.transform.localPosition.x != 0)
			{
				AudioListener.pause = true;
			}
		}
		
		if (IsGamePaused())
		{
			// Pause panel at x 0 resumes play, showing the cursor and audio.
			if(pausePanel.transform.localPosition.x == 0)
			{
				CustomCursor.HideCursor(false);
				AudioListener.pause = false;
				UnPaused();
			}
		}
	}
}
