/*
 * Runs the scene the annie button leaves from. On arrival it records this scene and locks input.
 * It then plays a scale-to-zero, fade-out and move on that button, and releases input when the
 * scale animation ends. A comment is scheduled for one second in. The two exits load Scene 5 or
 * Scene 9, and the other overrides hand their work to SceneBase.
 */
using UnityEngine;
using System.Collections;

public class Scene54 : SceneBase
{
	/// <summary>
	/// Sprite button used only for the arrival animation. PreviousScene unhides it, then scales it
	/// to zero width and height, fades its alpha from 1 to 0 and moves it to (-17, 0, 963).
	/// </summary>
	public UIButton annie;

	public Scene54 () {}

	public override void SetGameMode()
	{
		base.SetGameMode();
	}

	public override void PreviousScene ()
	{
		this.interfaceController.PlaySFX("FootStepToForest");
		
		// Records this scene as the previous one and clears the sub-location tag, which the forest
		// scenes set to Left Scene, Right Scene or Lost.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 54";
		GlobalDefines.Instance.TEMP_IN_SCENE = string.Empty;
		// Input stays locked until AnimAnnieFinished, the end callback of the scale animation. The
		// fade and move calls pass no unlocking callback, so changing the scale timing changes how
		// long the player is blocked.
		UIManager.instance.LockInput();
		this.annie.Hide(false);
		AnimateScale.Do(this.annie.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0f, 0f, 1f), EZAnimation.linear, 4f, 0.5f, null, this.AnimAnnieFinished);
		FadeSprite.Do(this.annie, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 2f, 1f, null, this.nullSprite);
		AnimatePosition.Do(this.annie.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(-17f, 0f, 963f), EZAnimation.linear, 4f, 0.5f, null, null);
		
		// Invoke finds the method by its name string, so renaming ShowCommentAnnieToMansion stops
		// the comment without any compile error.
		base.Invoke("ShowCommentAnnieToMansion", 1f);
	}

	public override IEnumerator LoadAllSound () {
		return base.LoadAllSound ();
	}

	public override void SetCursorOrShowTextMode (string name)
	{
		// Only these four names change the cursor. Any other name leaves CURSOR_STATUS and the
		// text box as they were.
		if (name == "Bottom Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox ("hut_outside");
		}
		
		if (name == "Up Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("mansion_gate");
		}
		
		if (name == "PopUp Wastafel") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if (name == "Prevent PopUp Click") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}

	public override void CheckDropItem (IUIObject obj)
	{
		base.CheckDropItem (obj);
	}

	public override void DropEvent (UIButton obj)
	{
		string ownerName = string.Empty;
		UIButton objData = null;
		
		ownerName = obj.name;
		objData = obj.Data as UIButton;
		
		if (ownerName == obj.name) {
			if (objData.name.ToLower () == string.Empty) {
				
			}
		}
		
		base.DropEvent (obj);
	}

	public override void GetItem (IUIObject obj)
	{
		base.GetItem (obj);
	}

	public override void SetDelegate ()
	{
		base.SetDelegate ();
	}

	public override void RemoveDelegate ()
	{
		base.RemoveDelegate ();
	}

	public override void ShowPopUp (IUIObject obj)
	{
		base.ShowPopUp (obj);
	}

	public override void SetPopUpDelegate ()
	{
		base.SetPopUpDelegate ();
	}

	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish (panel, transision);
	}

	public override void RemovePopUpDelegate ()
	{
		base.RemovePopUpDelegate ();
	}

	public override void ClosePopUp ()
	{
		base.ClosePopUp ();
	}

	public override void ClickEvent (IUIObject obj)
	{
		base.ClickEvent (obj);
	}

	public override void LoadLevel (string name)
	{
		// Bottom leads to Scene 5 and Up to Scene 9. Any other name loads nothing and leaves
		// loadName unchanged.
		if (name == "Bottom Location") {
			this.loadName = "Scene 5";
			Application.LoadLevel (this.loadName);
		}
		
		if (name == "Up Location") {
			this.loadName = "Scene 9";
			Application.LoadLevel (this.loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
	
	private void AnimAnnieFinished(EZAnimation anim)
	{
		// Releases the lock taken in PreviousScene; no other method here unlocks input.
		UIManager.instance.UnlockInput();
	}
	
	private void ShowCommentAnnieToMansion()
	{
		this.showStaticComment.ShowStaticComment("annie_to_mansion");
	}
	
}
