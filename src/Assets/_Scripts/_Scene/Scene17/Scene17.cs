/*
 * Drives one scene through the SceneBase hooks. Hovering over a hotspot sets the shared cursor
 * status, and the two exits also show a location text box. Dragging onto the same exit names loads
 * Scene 13 or Scene 18. Clicks first go to the base handler, and then three named objects show
 * their static comment. A picked-up item is passed to the interface controller with an empty
 * use-for tag, hidden and saved, unless a drag is already under way.
 */
using UnityEngine;
using System;
using System.Collections;

public class Scene17 : SceneBase {

	public Scene17() { }

	public override void SetGameMode() {

		base.SetGameMode();

	}

	public override void PreviousScene() {

		// Stores this scene's name in the shared GlobalDefines as the previous scene.
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 17";

	} 

	public override IEnumerator LoadAllSound() {

		return base.LoadAllSound();
	}

	public override void SetCursorOrShowTextMode(string name) {

		// These exit names are the same strings LoadLevel checks, so the hint text and the
		// destination stay paired.
		if (name == "Bottom Location") {

		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;

		showText.ShowTextBox("mansion_hall");

		}

		if (name == "Right Location") {

			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;

			showText.ShowTextBox("mansion_bedroom");

		}

		//팝업 카펫
		if (name == "PopUp Carpet") {
			// The popup carpet hotspot only switches the cursor to zoom and shows no text.
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		if (name == "Prevent PopUp Click") {

			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;

		}

	}

	public override void CheckDropItem(IUIObject obj) {

		base.CheckDropItem(obj);

	}

	public override void DropEvent(UIButton obj) {

		string useForName = string.Empty;
		UIButton hideObj = null;

		useForName = obj.name;
		hideObj = obj.Data as UIButton;

		if (useForName == obj.name && hideObj.name.ToLower() == string.Empty ) {

		}

		base.DropEvent(obj);

	}

	public override void GetItem(IUIObject obj) {

		// This check comes before base.GetItem, so nothing from the base pickup runs while an
		// object is being dragged.
		if (interfaceController.objToDrag != null)//drag 중이면 바로 리턴(아이템을 핸드폰에서 꺼내려 할때)
			return;

		base.GetItem(obj);

		UIButton item = obj as UIButton;

		// No item in this scene carries a use-for tag, so the interface controller always gets an
		// empty string here.
		string useForName = string.Empty;

		interfaceController.GetItem(item, useForName);

		item.Hide(true);
		
		// The save runs after the item is hidden, so the pickup is stored once it has been handed
		// over.
		_GameSaveLoad.Save();


	}

	public override void SetDelegate() {

		base.SetDelegate();


	}

	public override void RemoveDelegate() {

		base.RemoveDelegate();

	}

	//interface 컨트롤러에서 실행됨
	public override void ShowPopUp(IUIObject obj) {

		base.ShowPopUp(obj);

	}

	public override void SetPopUpDelegate() {

		base.SetPopUpDelegate();

	}

	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision) {

		base.PopUpPanelFinish(panel, transision);

	}

	//인터페이스 컨트롤러에서 실행됨
	public override void RemovePopUpDelegate() {

		base.RemovePopUpDelegate();

	}

	//인터페이스 컨트롤러에서 실행됨
	public override void ClosePopUp() {

		base.ClosePopUp();

	} 

	public override void ClickEvent(IUIObject obj) {

		base.ClickEvent(obj);

		// Each of these object names doubles as the key of its static comment.
		if (obj.name == "2nd_floor_window") {
			
			showStaticComment.ShowStaticComment( "2nd_floor_window" );

		} else if (obj.name == "girl_photograph") {

			showStaticComment.ShowStaticComment( "girl_photograph" );

		} else if (obj.name == "man_photograph") {

			showStaticComment.ShowStaticComment( "man_photograph" );

		}
		
	}

	public override void LoadLevel(string name) {

		if (name == "Bottom Location") {//이동방향 Drag 아래, 왼쪽
			
			loadName = "Scene 13";
			// The scene name is also kept in loadName before the level is loaded.
			Application.LoadLevel(loadName);			

		}

		if( name == "Right Location" ){

			loadName = "Scene 18";
			Application.LoadLevel(loadName);
		}
	}

	public override void PreventToNextLocation(IUIObject obj) {

		base.PreventToNextLocation(obj);

	}

}
