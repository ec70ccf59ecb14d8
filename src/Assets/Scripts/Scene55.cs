/*
 * Controls the forest edge, whose behaviour depends on the saved lantern item state. With the
 * lantern already used, it shows the lit background. Otherwise it routes background input to
 * CheckDropItem and blocks the second exit. In the Animated state it also locks input and hides
 * the cursor; after a one-second coroutine and a comment, LateUpdate sends the player through the
 * first exit. Dropping the lantern on the forest saves Used1, cross-fades to the lit background
 * and enables the Up exit. That exit enters the forest maze with its step counter reset to 0.
 */
using UnityEngine;
using System.Collections;

public class Scene55 : SceneBase
{
	public Scene55 () {}

	public override void SetGameMode()
	{
		base.SetGameMode();
	}

	public override void PreviousScene ()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 55";
		GlobalDefines.Instance.TEMP_IN_SCENE = string.Empty;
		
		// DropEvent writes and saves Used1 after a lantern drop. A later visit therefore shows the
		// lit background at once and skips the exit blocking below.
		if (_GameSaveLoad.GameData ().itemState.lantern.itemState == ItemState.Used1) {
			GameObject.Find ("Background Lantern On").GetComponent<UIButtonMelvato> ().Hide (false);
			this.background.GetComponent<UIButtonMelvato> ().Hide (true);
		} else {
			// Without the lantern, the background takes hover and value-changed input itself, so
			// CheckDropItem below can react to clicks and drops on it.
			this.background.GetComponent<UIButtonMelvato> ().SetInputDelegate (this.CheckOverDropItem);
			this.background.GetComponent<UIButtonMelvato> ().SetValueChangedDelegate (CheckDropItem);
			
			// The second exit is disabled here, and DropEvent later re-enables the exit named Up
			// Location. The way forward only opens if these are the same object.
			this.nextLocation [1].GetComponent<BoxCollider> ().enabled = false;
			
			// In the Animated state both exits are disabled and the click blocker is shown.
			// WaitAWhile and then LateUpdate take the player out through the first exit.
			if (_GameSaveLoad.GameData ().itemState.lantern.itemState == ItemState.Animated) {
				CustomCursor.HideCursor (true);
				this.preventClick.Hide (false);
				this.nextLocation [0].GetComponent<BoxCollider> ().enabled = false;
				
				StartCoroutine (WaitAWhile ());
			}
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
		
		if (name == "Up Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox ("forest");
		}
		
		if (name == "Prevent PopUp Click") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}

	public override void CheckDropItem (IUIObject obj)
	{
		base.CheckDropItem (obj);
		
		// Only the forest background is handled here. With nothing being dragged, the player gets
		// the no-lantern comment; otherwise the drag goes to DropEvent with the background as
		// target.
		if (obj.name == "Background Forest") {
			if (this.interfaceController.objToDrag == null) {
				this.showComment.ShowComment ("forest_without_lantern");
			} else {
				DropEvent((UIButton) obj);
			}
		}
	}

	public override void DropEvent (UIButton obj)
	{
		string ownerName = string.Empty;
		UIButton objData = null;
		
		ownerName = obj.name;
		objData = obj.Data as UIButton;
		
		if (ownerName == obj.name) {
			// The dropped item's name is lower-cased before the compare, so a sprite named
			// Item_Lantern matches too.
			if (objData.name.ToLower () == "item_lantern") {
				HintSystem.RemoveThisHint ("Scene 55,Background Forest,");
				base.interfaceController.MarkObjectiveFinished ("Task5");
				base.interfaceController.MarkAllObjectiveFinished ();
				base.interfaceController.SetObjective ("Task6");
				// The state is saved before the visuals start, so leaving mid-fade still finds
				// Used1 on the next visit.
				_GameSaveLoad.GameData ().itemState.lantern.itemState = ItemState.Used1;
				_GameSaveLoad.Save ();
				interfaceController.UsedItem(objData);
				// Input stays locked for the cross-fade. FadeBackgroundFinish, the end callback of
				// the fade-in, releases it.
				UIManager.instance.LockInput ();
				GameObject.Find ("Background Lantern On").GetComponent<UIButtonMelvato> ().Hide (false);
				FadeSprite.Do (GameObject.Find ("Background Forest").GetComponent<UIButtonMelvato>(), EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, this.nullSprite);
				FadeSprite.Do (GameObject.Find ("Background Lantern On").GetComponent<UIButtonMelvato>(), EZAnimation.ANIM_MODE.FromTo, new Color (1f, 1f, 1f, 0f), new Color (1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f, null, this.FadeBackgroundFinish);
				// The exit is found by name, not by index. If no exit is named Up Location, none
				// is enabled, and the loop stops at the first match.
				for (int i = 0; i < this.nextLocation.Length; i++) {
					if (this.nextLocation [i].name == "Up Location") {
						this.nextLocation [i].GetComponent<BoxCollider> ().enabled = true;
						break;
					}
				}
				// Returning here means base.DropEvent never sees a successful lantern drop.
				return;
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
		
		// In the Animated state, input is locked and the cursor hidden. LateUpdate undoes both
		// once the comment is done.
		if (_GameSaveLoad.GameData ().itemState.lantern.itemState != ItemState.Used1) {
			if (_GameSaveLoad.GameData ().itemState.lantern.itemState == ItemState.Animated) {
				UIManager.instance.LockInput ();
				CustomCursor.HideCursor (true);
			}
		}
			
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
		
		if (name == "Up Location") {
			// Entering the forest resets the counter that Scene 56 and Scene 57 read, so each trip
			// starts at the first fork with count 0.
			GlobalDefines.Instance.INSIDE_FOREST_COUNT = 0;
			this.loadName = "Scene 56";
			Application.LoadLevel (this.loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation (obj);
	}
	
	private void FadeBackgroundFinish (EZAnimation anim)
	{
		// Hides the unlit background only after the cross-fade, then releases the lock taken in
		// DropEvent.
		this.background.GetComponent<UIButtonMelvato> ().Hide (true);
		UIManager.instance.UnlockInput ();
		
		anim.nullifySprite ();
	}

	private IEnumerator WaitAWhile ()
	{
		// After one second the comment is shown. Setting sequence to 10 last hands control to
		// LateUpdate, which waits for the comment to end.
		yield return new WaitForSeconds(1f);
		
		CustomCursor.HideCursor (true);
		
		this.showStaticComment.ShowStaticComment("forest_without_lantern", false, true);
		
		sequence = 10;
	}
	
	void LateUpdate()
	{
		// Sequence 10 is checked every frame until showStaticComment.isDone. Resetting it to 0
		// makes the exit run once. The two-argument LoadLevel is a separate overload, not the
		// string version below.
		switch (sequence) {
		case 10:
			if (this.showStaticComment.isDone) {
				CustomCursor.HideCursor (false);
				UIManager.instance.UnlockInput();
				
				this.LoadLevel(this.nextLocation[0], true);
				
				sequence = 0;
			}
			break;
		}
	}
	
}
