/*
 * Acts as the UI root that persists across scene loads. It is reachable through a lazily resolved
 * Instance and runs a capture-fade state machine in LateUpdate. Setting seqCapture to 200 fades
 * the captured screen sprite out. The same state then restores cursor, input, colliders, the
 * interface panel and scene blinking. Setting 100 locks input and parks at 150.
 */
using UnityEngine;
using System.Collections;

public class UIController : MonoBehaviour
{	
	public exSprite captureTexture;
	public Camera mainCam;
	public Camera uiCam;
	public UIButton bgBlack;
	public UIButton bgBlackMG;
	
	[HideInInspector]
	public UIButton bgHelpMG;
	[HideInInspector]
	public int seqCapture;
	
	public UserInterface interfaceController;
	
	protected float fadeTime = 1.0f;
	
	protected static UIController instance = null;
	public static UIController Instance { 
		get {
			// Falls back to the object named "User Interface", the name AMasterScript gives the
			// prefab, so Instance works before Start has run.
			if (instance == null)
			{
				instance = GameObject.Find("User Interface").GetComponent<UIController>();
			}
			return instance;
		}
	}
	
	IEnumerator Start()
	{
		instance = this;
		
		DontDestroyOnLoad(gameObject);
		
		// Starts idle; the black background is hidden after one second.
		seqCapture = 0;
		yield return new WaitForSeconds(1.0f);
		bgBlack.Hide(true);
	}

	void SetBGBlendDefault(EZAnimation anim)
	{
		bgBlack.Hide(true);
	}

	void LateUpdate()
	{
		switch (seqCapture)
		{
		case 0:
			break;
		// No case handles 150, so input stays locked until another state is set.
		case 100:
			UIManager.instance.LockInput();
			seqCapture = 150;
			break;
		case 200:
			// Alpha drops by deltaTime / fadeTime each frame: with fadeTime 1 at 60 fps that is
			// about 0.017, roughly one second from opaque.
			captureTexture.color = new Color(1.0f, 1.0f, 1.0f, captureTexture.color.a - Time.deltaTime / fadeTime);
			if (captureTexture.color.a <= 0.0f)
			{
				// Disabling the collider stops the transparent sprite blocking clicks, and alpha
				// is snapped to exactly 0.
				captureTexture.GetComponent<BoxCollider>().enabled = false;
				captureTexture.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				GlobalDefines.Instance.IS_LOADING = false;
				RenderTexture.active = null;
				
				// A one-shot 0.5 second black fade: the flag is reset so it applies to this
				// transition only, and SetBGBlendDefault hides the sprite afterwards.
				if (GlobalDefines.Instance.USE_BGBLACK_TO_FADE)
				{
					bgBlack.Hide(false);
					FadeSprite.Do(bgBlack, EZAnimation.ANIM_MODE.FromTo, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 
						EZAnimation.linear, 0.5f, 0.0f, null, SetBGBlendDefault);
					GlobalDefines.Instance.USE_BGBLACK_TO_FADE = false;
				}
				
				interfaceController.screenGrabCam.enabled = false;
				Resources.UnloadUnusedAssets();
				
				// Outside HOG and mini-game modes, a raised interface panel (local y above -389)
				// that is not mid-transition is dismissed.
				if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame)
				{
					if (interfaceController.interfaceManager.transform.localPosition.y > -389 && !interfaceController.interfaceManager.IsTransitioning)
					{
						interfaceController.StopCountingDismissInterface();
						interfaceController.interfaceManager.Dismiss();
					}
				}
				
				// A pending HOG item re-enables the journal and menu colliders. It also turns off
				// sparkles in the previous scene's controller, shows the confirmation and clears
				// the pending name.
				if (GlobalDefines.Instance.HOG_ITEM_IN_SCENE != string.Empty)
				{
					interfaceController.journal.GetComponent<BoxCollider>().enabled = true;
					interfaceController.menu.GetComponent<BoxCollider>().enabled = true;
					GameObject.Find(GlobalDefines.Instance.PREVIOUS_SCENE + "/Background Manager/Controller").gameObject.GetComponent<SceneBase>().ShowParticleHOGSparkle(false);
					interfaceController.ShowConfirmation(GlobalDefines.Instance.HOG_ITEM_IN_SCENE);
					GlobalDefines.Instance.HOG_ITEM_IN_SCENE = string.Empty;
				}
				else interfaceController.menu.GetComponent<BoxCollider>().enabled = true;
				interfaceController.CheckLeftOrRightCursor();
				
				// Requires an object named "Controller" with a SceneBase in the loaded scene.
				GameObject.Find("Controller").GetComponent<SceneBase>().RefreshBlink();

				// Input is unlocked only after everything above is restored; state 0 then stops
				// the sequence.
				UIManager.instance.UnlockInput();
                if(interfaceController.bgSwitchScene)
                {
                    interfaceController.bgSwitchScene.Hide(true);
                    interfaceController.bgSwitchScene.GetComponent<BoxCollider>().enabled = false;
                }
				seqCapture = 0;
			}
			break;
		}
	}
}
