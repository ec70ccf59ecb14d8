/*
 * Handles the second fork of the forest maze, using the same counter and path string as Scene 56.
 * At count 1 it plays Annie's walk-off on the side named by position 2 of the path. Any other
 * count takes the lost branch: the interface is dismissed and a lost comment is shown. A matching
 * pick at count 1 sets the count to 2 and loads Scene 54. A wrong pick, or any pick while lost,
 * lowers the count and loads Scene 56, so a lost player moves back and forth between the two maze
 * scenes.
 */
using UnityEngine;
using System.Collections;

public class Scene57 : SceneBase
{
	/// <summary>
	/// Walk-off sprites for the second fork. Only the one that matches position 2 of the path is
	/// shown, moved and faded.
	/// </summary>
	public UIButton annieAnimLeft;
	public UIButton annieAnimRight;
	
	public Scene57 () {}

	public override void SetGameMode()
	{
		base.SetGameMode();
	}

	public override void PreviousScene ()
	{
		this.interfaceController.PlaySFX("FootStepToForest");
		
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 55";
		
		// Scene 56 sets count 1 after a correct first pick. Other values that reach here come from
		// wrong turns and take the lost branch.
		if (GlobalDefines.Instance.INSIDE_FOREST_COUNT == 1) {
			// A position-2 value other than "0" or "1" plays nothing, leaves input unlocked and
			// leaves TEMP_IN_SCENE unchanged.
			if (Module.GetItemPos(GlobalDefines.Instance.ANNIE_PATH_IN_FOREST, 2) == "0") {
				GlobalDefines.Instance.TEMP_IN_SCENE = "Left Scene";
				this.annieAnimLeft.Hide(false);
				UIManager.instance.LockInput();
				AnimatePosition.Do(this.annieAnimLeft.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(-300f, 0f, 963f), new Vector3(-430f, 70f, 963f), EZAnimation.linear, 3f, 0.5f, null, this.AnimAnnieFinished);
				FadeSprite.Do(this.annieAnimLeft, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 2f, 1f, null, this.nullSprite);
			} else if (Module.GetItemPos(GlobalDefines.Instance.ANNIE_PATH_IN_FOREST, 2) == "1") {
				GlobalDefines.Instance.TEMP_IN_SCENE = "Right Scene";
				this.annieAnimRight.Hide(false);
				UIManager.instance.LockInput();
				AnimatePosition.Do(this.annieAnimRight.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(320f, 30f, 963f), new Vector3(390f, 70f, 963f), EZAnimation.linear, 3f, 0.5f, null, this.AnimAnnieFinished);
				FadeSprite.Do(this.annieAnimRight, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 2f, 1f, null, this.nullSprite);
			}
		} else {
			// Same dismiss as in Scene 56: only outside hidden-object and mini-game modes, with
			// the interface shown and not mid-transition.
			if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
				if (this.interfaceController.interfaceManager.transform.localPosition.y > -389f && !this.interfaceController.interfaceManager.IsTransitioning) {
					this.interfaceController.StopCountingDismissInterface ();
					this.interfaceController.interfaceManager.Dismiss ();
					this.interfaceController.uiGame.GetComponent<BoxCollider>().center = new Vector3(0f, -23f, 1f);
					this.interfaceController.uiGame.GetComponent<BoxCollider>().size = new Vector3(700f, 128f, 1f);
				}
			}
			
			// The lost comment is invoked by name one second after arrival. The tag is set right
			// away, before that comment appears.
			base.Invoke ("ShowCommentLost", 1f);
			GlobalDefines.Instance.TEMP_IN_SCENE = "Lost";
		}
	}

	public override IEnumerator LoadAllSound () {
		return base.LoadAllSound ();
	}

	public override void SetCursorOrShowTextMode (string name)
	{
		if (name == "Bottom Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox ("hut_outside");
		}
		
		if (name == "Left Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.left;
			showText.ShowTextBox("forest");
		}
		
		if (name == "Right Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
			showText.ShowTextBox("forest");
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
		if (name == "Bottom Location") {
			this.loadName = "Scene 5";
			Application.LoadLevel (this.loadName);
		}
		
		if (name == "Left Location" || name == "Right Location") {
			// Trace with path position 2 "1" at count 1: Right gives 2 and loads Scene 54, while
			// Left gives -1 and loads Scene 56. From -1 any pick gives -2 and loads Scene 56. In
			// the count-1 branch, a non-matching pick always lands on -1.
			if (GlobalDefines.Instance.INSIDE_FOREST_COUNT == 1) {
				if (Module.GetItemPos(GlobalDefines.Instance.ANNIE_PATH_IN_FOREST, 2) == "0" && name == "Left Location") {
					HintSystem.RemoveThisHint("Scene 56,Up Location,");
					GlobalDefines.Instance.INSIDE_FOREST_COUNT = 2;
				} else if (Module.GetItemPos(GlobalDefines.Instance.ANNIE_PATH_IN_FOREST, 2) == "1" && name == "Right Location") {
					HintSystem.RemoveThisHint("Scene 54,Up Location,");
					GlobalDefines.Instance.INSIDE_FOREST_COUNT = 2;
				} else if (GlobalDefines.Instance.INSIDE_FOREST_COUNT == 1) {
					GlobalDefines.Instance.INSIDE_FOREST_COUNT = -1;
				} else {
					GlobalDefines.Instance.INSIDE_FOREST_COUNT -= 1;
				}
				
			} else if (GlobalDefines.Instance.INSIDE_FOREST_COUNT == 1) {
				GlobalDefines.Instance.INSIDE_FOREST_COUNT = -1;
			} else {
				GlobalDefines.Instance.INSIDE_FOREST_COUNT -= 1;
			}
			
			// Count 2 means both forks matched the path; every lower count goes back to Scene 56.
			if (GlobalDefines.Instance.INSIDE_FOREST_COUNT == 2) {
				this.loadName = "Scene 54";
			} else if (GlobalDefines.Instance.INSIDE_FOREST_COUNT < 2) {
				this.loadName = "Scene 56";
			}
			
			// Footsteps play here before loading, and again on arrival in the next scene's
			// PreviousScene.
			this.interfaceController.PlaySFX("FootStepToForest");
			Application.LoadLevel (this.loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
	
	private void AnimAnnieFinished(EZAnimation anim)
	{
		UIManager.instance.UnlockInput();
	}
	
	private void ShowCommentLost()
	{
		// Same threshold as Scene 56: -1 gives forest_lost1, and -2 or below gives forest_lost2.
		if (GlobalDefines.Instance.INSIDE_FOREST_COUNT < -1) {
			this.showStaticComment.ShowStaticComment("forest_lost2", false, true);
		}else {
			this.showStaticComment.ShowStaticComment("forest_lost1", false, true);
		}
	}
}
