/*
 * Scene 51 gameplay: on entry it rebuilds which objects are shown from the saved item states, then
 * turns clicks and item drops on those objects into item-state changes and saves them. The rake
 * result object moves through these states: Normal, then Obtained when the rake is dropped, then
 * Used1 when the wire is dropped, then Used2 when clicked and collected, then Used3 when used
 * again to take board5. PreviousScene fills btRakeResult and btBoard by scene path, and the
 * delegate, cursor and drop methods dereference both, so they rely on it having run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene51 : SceneBase
{
	/// <summary>
	/// Not looked up in this class, so it must already be assigned when PreviousScene shows it and
	/// attaches its delegates.
	/// </summary>
	public UIButton hogChurchBridge;
	/// <summary>
	/// Shows frame 1 once the rake has been dropped and frame 2 once the wire has been added;
	/// hidden for Used2 and Used3.
	/// </summary>
	protected UIButtonMelvato btRakeResult;
	/// <summary>
	/// The board5 object, shown with a looping animation while board5 is still Normal.
	/// </summary>
	protected UIButton btBoard;

	public Scene51() : base()
	{
	}

	public override void SetGameMode()
	{
		base.SetGameMode();
	}

	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 51";

		// Hard-coded hierarchy paths; if an object is renamed or moved, Find returns null and the
		// GetComponent call throws.
		btRakeResult = GameObject.Find("Scene 51/Background Manager/Panel Background/rake_result").GetComponent<UIButtonMelvato>();
		btBoard = GameObject.Find("Scene 51/Background Manager/Panel Background/board5").GetComponent<UIButton>();
		// Normal matches no branch here, so the button keeps its default look.
		if ((_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Used2) || (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Used3))
			btRakeResult.Hide(true);
		else if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Obtained)
			btRakeResult.gotoAndStop(1);
		else if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Used1)
			btRakeResult.gotoAndStop(2);

		// The bridge entry is shown when board3 is untouched, or when board3 is Used1 and the rake
		// is still Normal; CheckDropItem repeats these two conditions, so change both together.
		if (_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Normal)
		{
			ShowParticleHOGSparkle(true);
			hogChurchBridge.Hide(false);
			hogChurchBridge.SetInputDelegate(ChangeCursor);
			hogChurchBridge.SetValueChangedDelegate(CheckDropItem);
		}
		else if ((_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.rake.itemState == ItemState.Normal))
		{
			ShowParticleHOGSparkle(true);
			hogChurchBridge.Hide(false);
			hogChurchBridge.SetInputDelegate(ChangeCursor);
			hogChurchBridge.SetValueChangedDelegate(CheckDropItem);
		}

		if (_GameSaveLoad.GameData().itemState.board5.itemState == ItemState.Normal)
		{
			btBoard.Hide(false);
			// The animation starts one second later, in WaitAnimBoard5.
			StartCoroutine(WaitAnimBoard5());
		}

		// Only the first item named "box" is considered; the loop stops there whether or not it
		// gets shown.
		for (int i=0; i<itemToGet.Length; i++)
		{
			if (itemToGet[i].name == "box")
			{
				if (_GameSaveLoad.GameData().itemState.box.itemState == ItemState.Normal)
				{
					itemToGet[i].Hide(false);
				}

				break;
			}
		}
	}

	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}

	/// <summary>
	/// These are separate ifs rather than else-ifs, so each name test runs on every call.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name)
	{
		if (name == "Right Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
			showText.ShowTextBox("cliff_right_side");
		}
		if (name == "PopUp Carpet")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		if (name == "Prevent PopUp Click")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		if (name == btRakeResult.name)
		{
			// Used1 means the rake result is ready to pick up, so it gets the item cursor; every
			// other state shows the minigame cursor.
			if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Used1)
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
			else
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.minigame;
		}
		if (name == "HOG Church Bridge")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			showText.ShowTextBox("HOG_Church_Bridge");
		}
	}

	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);

		// A null objToDrag means a plain click; otherwise the release is handled as a drop.
		if (interfaceController.objToDrag == null)
		{
			if (obj.name == "HOG Church Bridge")
			{
				if (_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Normal)
				{
					LoadLevel(obj);
				}
				else if ((_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.rake.itemState == ItemState.Normal))
				{
					LoadLevel(obj);
				}

				return;
			}
			else if (obj.name == btRakeResult.name)
			{
				// Normal and Obtained only give a hint about the missing rake or wire; Used2 and
				// Used3 do nothing.
				if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Normal)
				{
					showComment.ShowComment("need_rake");
				}
				else if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Obtained)
				{
					showComment.ShowComment("need_wire");
				}
				else if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Used1)
				{
					// Used1 becomes Used2 and is saved before the item reaches the inventory, so
					// reloading the scene keeps it hidden.
					_GameSaveLoad.GameData().itemState.rakeResult.itemState = ItemState.Used2;
					_GameSaveLoad.GameData().itemState.rakeResult.useFor = "board5";
					_GameSaveLoad.Save();

					HintSystem.RemoveThisHint("Scene 51,rake_result,");
					interfaceController.PlaySFX("GotItem");
					interfaceController.GetItem(btRakeResult, _GameSaveLoad.GameData().itemState.rakeResult.useFor);
					btRakeResult.Hide(true);

					RefreshBlink();
					GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				}

				return;
			}
			else if (obj.name == "board5")
			{
				showComment.ShowComment("BOARD1");
				return;
			}
		}
		else if (interfaceController.objToDrag != null)
		{
			DropEvent(obj as UIButton);
		}
	}

	public override void DropEvent(UIButton obj)
	{
		string dropItem = string.Empty;
		UIButton dragItem = null;

		dropItem = obj.name;
		// Data holds the dragged inventory button; its lower-cased name picks the branch.
		dragItem = obj.Data as UIButton;

		if (dropItem == obj.name)
		{
			// The name of the drop target is not checked; only the dragged item matters. The rake
			// is accepted only while rakeResult is Normal, which marks the rake Used1 and the
			// result Obtained.
			if (dragItem.name.ToLower() == "item_rake")
			{
				if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Normal)
				{
					btRakeResult.gotoAndStop(1);
					_GameSaveLoad.GameData().itemState.rake.itemState = ItemState.Used1;
					interfaceController.UsedItem(dragItem, _GameSaveLoad.GameData().itemState.rake.useFor);
					_GameSaveLoad.GameData().itemState.rakeResult.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.rakeResult.useFor = "board5";
					RefreshBlink();
				}
			}
			else if (dragItem.name.ToLower() == "item_wire")
			{
				// The wire needs the rake first: Obtained goes on to Used1. Normal gives
				// wrong-item feedback and returns before saving. Any later state falls through
				// unchanged.
				if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Obtained)
				{
					interfaceController.PlaySFX("S51_UseWire");
					btRakeResult.gotoAndStop(2);
					_GameSaveLoad.GameData().itemState.wire.itemState = ItemState.Used1;
					interfaceController.UsedItem(dragItem, _GameSaveLoad.GameData().itemState.wire.useFor);
					_GameSaveLoad.GameData().itemState.rakeResult.itemState = ItemState.Used1;
					_GameSaveLoad.GameData().itemState.rakeResult.useFor = "board5";
					RefreshBlink();
				}
				else if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Normal)
				{
					showStaticComment.ShowStaticComment("need_rake_first", false, true);
					interfaceController.PlaySFX("WrongItem");
					return;
				}
			}
			else if (dragItem.name.ToLower() == "item_rake_result")
			{
				// Used2 becomes Used3, which hands board5 to the inventory for rockBridge and
				// stops and hides the board.
				if (_GameSaveLoad.GameData().itemState.rakeResult.itemState == ItemState.Used2)
				{
					HintSystem.RemoveThisHint("Scene 51,board5,");

					_GameSaveLoad.GameData().itemState.rakeResult.itemState = ItemState.Used3;
					interfaceController.UsedItem(dragItem, _GameSaveLoad.GameData().itemState.rakeResult.useFor);
					interfaceController.PlaySFX("GotItem");
					_GameSaveLoad.GameData().itemState.board5.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.board5.useFor = "rockBridge";
					interfaceController.GetItem(btBoard, _GameSaveLoad.GameData().itemState.board5.useFor);
					btBoard.GetComponent<Animation>().Stop();
					btBoard.Hide(true);
					RefreshBlink();
				}
			}

			// Reached after every item branch except the early return, even when no state changed.
			_GameSaveLoad.Save();
		}
		else
		{
			if (dragItem.name.ToLower() == "item_rake" && obj.name == "board5")
			{
				showStaticComment.ShowStaticComment("board1_rake", false, true);
				interfaceController.PlaySFX("WrongItem");
				return;
			}
			else
			{
				base.DropEvent(obj);
			}
		}

	}

	public override void GetItem(IUIObject obj)
	{
		// Picking up is ignored while an item is being dragged.
		if (interfaceController.objToDrag != null)
			return;

		base.GetItem(obj);

		UIButton btn = obj as UIButton;
		itemToGetNow = obj as UIButton;
		// Turning off the collider stops the same object from being collected twice.
		itemToGetNow.GetComponent<BoxCollider>().enabled = false;

		// Only the box changes saved state; any other item is just hidden and saved.
		if (itemToGetNow.name.ToLower() == "box")
		{
			HintSystem.RemoveThisHint("Scene 51,box,");
			string tmp = "rockBridge";
			interfaceController.GetItem(itemToGetNow, tmp);
			_GameSaveLoad.GameData().itemState.box.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.box.useFor = tmp;
			RefreshBlink();
		}

		btn.Hide(true);

		_GameSaveLoad.Save();
	}

	/// <summary>
	/// Each delegate added here has a matching removal in RemoveDelegate; keep the two lists the
	/// same.
	/// </summary>
	public override void SetDelegate()
	{
		base.SetDelegate();

		btRakeResult.SetInputDelegate(ChangeCursor);
		btRakeResult.SetValueChangedDelegate(CheckDropItem);

		// The board reacts to drag hovering rather than using the cursor handler that the rake
		// result uses.
		btBoard.SetInputDelegate(CheckOverDropItem);
		btBoard.SetValueChangedDelegate(CheckDropItem);
	}

	public override void RemoveDelegate()
	{
		base.RemoveDelegate();

		btRakeResult.RemoveInputDelegate(ChangeCursor);
		btRakeResult.RemoveValueChangedDelegate(CheckDropItem);

		btBoard.RemoveInputDelegate(CheckOverDropItem);
		btBoard.RemoveValueChangedDelegate(CheckDropItem);
	}

	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}

	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();
	}

	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
	}

	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
	}

	public override void ClosePopUp()
	{
		base.ClosePopUp();
	}

	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
	}

	/// <summary>
	/// The board animation is stopped before either scene change; for the bridge, CallHOG runs
	/// before the load.
	/// </summary>
	public override void LoadLevel(string name)
	{
		if (name == "Right Location")
		{
			btBoard.GetComponent<Animation>().Stop();
			loadName = "Scene 50";
			Application.LoadLevel(loadName);
		}
		else if (name == "HOG Church Bridge")
		{
			btBoard.GetComponent<Animation>().Stop();
			CallHOG();
			loadName = "HOG Church Bridge";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}

	IEnumerator WaitAnimBoard5()
	{
		// Waits one second, then loops the board animation until it is stopped on pickup or scene
		// change.
		yield return new WaitForSeconds(1.0f);
		btBoard.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		btBoard.GetComponent<Animation>().Play();
	}
}
