/*
 * Runs a mansion corridor scene where the player places a door knob on a slot inside a pop-up to
 * open the office door. PreviousScene rebuilds the door and its exit from the saved doorKnob state
 * whenever the scene is entered. SetPopUpDelegate wires the NeedDoorKnob slot while the door knob
 * pop-up is open, and RemovePopUpDelegate unhooks it again. A drop on the slot goes from
 * CheckDropItem to DropEvent, which saves Used1 and starts a chain of fades:
 * FadingInDoorknobFinished, then FadingInBGOpenFinished, which finally unlocks input, enables
 * nextLocation[1] and closes the pop-up.
 */
using UnityEngine;
using System.Collections;

public class Scene20 : SceneBase {

	public Scene20() : base() {}

	public override void SetGameMode () {
		base.SetGameMode();
	}

	public override void PreviousScene () {
		// Records this scene as the previous one before any door state is restored.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 20";

		//klo DoorKnobOffice udh di drop
		if(_GameSaveLoad.GameData().itemState.doorKnob.itemState == ItemState.Used1) {
			// The knob is already placed, so the scene jumps straight to the end state that
			// FadingInBGOpenFinished produces: open door, no pop-up, and the exit enabled with the
			// same 141x300 collider.
			GameObject.Find("DoorOpen").GetComponent<UIButton>().Hide(false);
			GameObject.Find("PopUp DoorKnobOffice").GetComponent<UIButton>().Hide(true);

			nextLocation[1].Hide(false);
			nextLocation[1].GetComponent<BoxCollider>().enabled = true;
			nextLocation[1].GetComponent<BoxCollider>().size = new Vector3(141f, 300f, 0);
		} else {
			// Until the knob is placed, the exit at nextLocation[1] stays hidden.
			nextLocation[1].Hide(true);
		}
	}

	public override IEnumerator LoadAllSound () {
		return base.LoadAllSound();
	}

	public override void SetCursorOrShowTextMode (string name) {
		// Sets the cursor icon and hover label for the hovered object's name; names that match no
		// branch leave the cursor unchanged.
		if (name == "Bottom Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("mansion_hall");
		} else if (name == "Up Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
			showText.ShowTextBox("mansion_office");
		} else if (name == "PopUp DoorKnobOffice") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		} else if (name == "Prevent PopUp Click") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}

	public override void CheckDropItem (IUIObject obj) {
		base.CheckDropItem(obj);
		
		// Only the NeedDoorKnob slot is handled here. A click with nothing being dragged shows a
		// hint comment, and a release while an item is dragged goes to DropEvent.
		if (obj.name == "NeedDoorKnob") {
			if(interfaceController.objToDrag == null) {
				showComment.ShowComment("mansioncorridor_without_doorknob");
			} else {
				DropEvent(obj as UIButton);
			}
		}
	}

	public override void DropEvent (UIButton obj) {
		string objName = string.Empty;
		UIButton item = null;
		objName = obj.name; //  taruh di variabel baru dengan tipe yang sama.
		item = obj.Data as UIButton;

		// Only the door knob item is accepted; any other dragged item falls through to
		// base.DropEvent.
		if (objName == obj.name && item.name.ToLower() == "item_doorknob") { // ...di drop
			interfaceController.MarkObjectiveFinished("Task16");

			// Input stays locked and the cursor hidden until FadingInBGOpenFinished, at the end of
			// the fade chain, reverses both.
			UIManager.instance.LockInput();
			HintSystem.RemoveThisHint("Scene 20,NeedDoorKnob,PopUp DoorKnobOffice");
			GameObject.Find("DoorKnobOffice").GetComponent<UIButton>().Hide(false);

			// Fades the knob from alpha 0 to 1 over 1 second with no delay;
			// FadingInDoorknobFinished runs when it ends.
			FadeSprite.Do(GameObject.Find("DoorKnobOffice").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f, null, FadingInDoorknobFinished);

			// Used1 is the state PreviousScene checks on re-entry, and it is saved right away
			// rather than after the animations.
			_GameSaveLoad.GameData().itemState.doorKnob.itemState = ItemState.Used1;
			_GameSaveLoad.Save();

			interfaceController.UsedItem(item);
			CustomCursor.HideCursor(true);

			// The slot's grandparent is the pop-up, and its name picks which pop-up blink to
			// refresh.
			RefreshPopUpBlink(obj.transform.parent.parent.name);
		} else {
			base.DropEvent(obj);
		}
	}

	public override void GetItem (IUIObject obj) {
		// Pick-up clicks are ignored while an item is being dragged.
		if(interfaceController.objToDrag != null) {return ;}

		base.GetItem (obj);

		UIButton item = obj as UIButton; 
		string itemName = string.Empty;
		
		interfaceController.GetItem(item,itemName);
		item.Hide(true);
		_GameSaveLoad.Save();
	}

	public override void SetDelegate () {
		base.SetDelegate ();
	}

	public override void RemoveDelegate () {
		base.RemoveDelegate ();
	}

	public override void ShowPopUp (IUIObject obj) {
		base.ShowPopUp (obj);
	}

	public override void SetPopUpDelegate () {
		base.SetPopUpDelegate ();

		// popUpButton[0]'s grandparent name identifies the open pop-up; all of this runs only for
		// the door knob pop-up.
		if(popUpButton[0].transform.parent.parent.name == "PopUp DoorKnobOffice Manager") {			
			// Task16 is set once, and only after the pocket watch has left NotYetPickedUp; the
			// saved flag stops it from being set again.
			if(_GameSaveLoad.GameData().isTask16Triggered == false 
			   && _GameSaveLoad.GameData().itemState.pocketWatch.itemState != ItemState.NotYetPickedUp) {
				_GameSaveLoad.GameData().isTask16Triggered = true;
				_GameSaveLoad.Save();

				interfaceController.SetObjective("Task16");
			}

			// BackgroundOpen and the knob start hidden so the drop animation can reveal them. The
			// slot gets a 188x233 collider plus hover and drop handlers.
			for(int i=0;i<popUpButton.Length;i++) {
				if(popUpButton[i].name == "BackgroundOpen") {
					popUpButton[i].Hide(true);
				} else if(popUpButton[i].name == "DoorKnobOffice") {
					popUpButton[i].Hide(true);
				} else if(popUpButton[i].name == "NeedDoorKnob") {
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(188f, 233f, 0);
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
		
		}
	}
	
	public override void PopUpPanelFinish (UIPanelBase panel,EZTransition transision) {
		base.PopUpPanelFinish(panel, transision);
	}

	public override void RemovePopUpDelegate () {
		base.RemovePopUpDelegate ();

		// Removes the same two handlers that SetPopUpDelegate adds to the slot.
		for(int i=0;i<popUpButton.Length;i++) {
			if (popUpButton[i].name == "NeedDoorKnob") {
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
		}
	}

	public override void ClosePopUp () {
		base.ClosePopUp();
	}

	public override void ClickEvent (IUIObject obj) {
		base.ClickEvent(obj);

		// Matches any object whose name contains Vase.
		if(obj.name.Contains("Vase")) {
			showStaticComment.ShowStaticComment("corridor_vase");
		}
	}

	public override void LoadLevel (string name) {
		// Bottom leads to Scene 13 and Up to Scene 21; any other name loads nothing.
		if (name == "Bottom Location") {
			loadName = "Scene 13";
			Application.LoadLevel(loadName);
		} if (name == "Up Location") {
			loadName = "Scene 21";
			Application.LoadLevel(loadName);				
		}
	}

	public override void PreventToNextLocation (IUIObject obj) {
		base.PreventToNextLocation(obj);
	}

	void FadingInDoorknobFinished(EZAnimation anim) {
		// Releases the finished animation's sprite. It then fades the knob out from 1 to 0 while
		// BackgroundOpen fades in from 0 to 1, both over 1 second.
		anim.nullifySprite();
		FadeSprite.Do(GameObject.Find("DoorKnobOffice").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, nullSprite);

		GameObject.Find("BackgroundOpen").GetComponent<UIButton>().Hide(false);
		FadeSprite.Do(GameObject.Find("BackgroundOpen").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f, null, FadingInBGOpenFinished);
	}

	void FadingInBGOpenFinished(EZAnimation anim) {
		anim.nullifySprite();

		// Last step of the chain: shows the open door, drops the pop-up, restores the cursor and
		// input, enables the exit, then closes the pop-up.
		GameObject.Find("DoorOpen").GetComponent<UIButton>().Hide(false);
		GameObject.Find("PopUp DoorKnobOffice").GetComponent<UIButton>().Hide(true);

		CustomCursor.HideCursor(false);
		UIManager.instance.UnlockInput();

		nextLocation[1].Hide(false);
		nextLocation[1].GetComponent<BoxCollider>().enabled = true;
		nextLocation[1].GetComponent<BoxCollider>().size = new Vector3(141f, 300f, 0);

		ClosePopUp();
	}
}
