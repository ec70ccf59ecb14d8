/*
 * Runs a bedroom scene whose drawer popup holds a photograph. SetPopUpDelegate hides the drawer
 * and the photo and wires the OpenDrawer hotspot. PopUpPanelFinish then shows the photo fully
 * transparent with its collider off. Dropping onto OpenDrawer plays a sound, locks input and fades
 * in both sprites, and the end of the photo fade releases input. Picking up the photograph saves
 * it as Obtained with the "NeedPhotograph" tag, hides the popup button, removes its hint and
 * closes the popup. PreviousScene hides that button again whenever the saved state is no longer
 * NotObtained. The exits load Scene 17 or Scene 19.
 */
using UnityEngine;
using System;
using System.Collections;

public class Scene18 : SceneBase {

	public Scene18() { }

	public override void SetGameMode() {

		base.SetGameMode();

	}

	public override void PreviousScene() {

		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 18";

		//사진을 이미 획득했다면 서랍 팝업 버튼을 숨긴다
		if(_GameSaveLoad.GameData().itemState.photograph.itemState != ItemState.NotObtained) {
		
			GameObject clipBlind = GameObject.Find("PopUp DrawerBedroom");
			UIButton clip = clipBlind.GetComponent<UIButton>();
			clip.Hide(true);

		}

	}

	public override IEnumerator LoadAllSound() {

		return base.LoadAllSound();
	}

	public override void SetCursorOrShowTextMode(string name) {

		if (name == "Bottom Location") {

			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;

			showText.ShowTextBox("mansion_2ndFloor");

		}

		if (name == "Up Location") {

			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;

			showText.ShowTextBox("mansion_toilet");

		}

		//팝업 침대서랍
		if (name == "PopUp DrawerBedroom") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}

		if (name == "OpenDrawer") {

			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
		}
		if (name == "Prevent PopUp Click") {

			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;

		}

	}

	public override void CheckDropItem(IUIObject obj) {

		base.CheckDropItem(obj);

		// OpenDrawer is the hotspot given this delegate in SetPopUpDelegate; base.CheckDropItem
		// still runs first for every object.
		if (obj.name == "OpenDrawer") {//팝업 침실 서랍 영역

			if (interfaceController.objToDrag == null){//drag 중이면 바로 리턴(아이템을 핸드폰에서 꺼내려 할때)

				interfaceController.PlaySFX("S18_OpenDrawer");

				// Input stays locked for the one-second fades. Only the photo fade has
				// ReleaseInput as its end callback; the drawer fade ends with nullSprite.
				UIManager.instance.LockInput();
				//서랍이 열리면서 안에 있던 사진이 나온다
				//애니메이션이 끝나면 다시 입력을 받는다

				GameObject obj1 = GameObject.Find("Drawer");
				UIButton box1 = obj1.GetComponent<UIButton>();
				box1.Hide(false);
				// Fades alpha from 0 to 1 linearly over 1 second with no delay, starting from the
				// transparent colour.
				FadeSprite.Do(box1, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), Color.white, EZAnimation.linear, 1f, 0.0f, null, nullSprite);


				GameObject obj2 = GameObject.Find("photograph");
				BoxCollider box2 = obj2.GetComponent<BoxCollider>();
				// The collider was switched off in PopUpPanelFinish. Turning it on here makes the
				// photo clickable only after the drawer has been opened.
				box2.enabled = true;
				UIButton photo = obj2.GetComponent<UIButton>();
				FadeSprite.Do(photo, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), Color.white, EZAnimation.linear, 1f, 0.0f, null, ReleaseInput);


				// The popup's name comes from the hotspot's grandparent transform.
				RefreshPopUpBlink(obj.transform.parent.parent.name);

			}

		}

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

		if (interfaceController.objToDrag != null)//drag 중이면 바로 리턴(아이템을 핸드폰에서 꺼내려 할때)
			return;

		base.GetItem(obj);

		UIButton item = obj as UIButton;

		string useForName = string.Empty;

		if(obj.name == "photograph") {//사진

			//서랍 팝업 버튼을 숨긴다
			GameObject clipBlind = GameObject.Find("PopUp DrawerBedroom");
			UIButton clip = clipBlind.GetComponent<UIButton>();
			clip.Hide(true);
			// The hint key joins the scene, item and popup names with commas.
			HintSystem.RemoveThisHint("Scene 18,photograph,PopUp DrawerBedroom");
			

			// The tag goes into the save data and to interfaceController.GetItem; other items in
			// this scene keep an empty tag.
			useForName = "NeedPhotograph";
			_GameSaveLoad.GameData().itemState.photograph.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.photograph.useFor = useForName;

			RefreshPopUpBlink(obj.transform.parent.parent.name);
			// The popup closes only after the blink refresh, so ClosePopUp still finds the drawer
			// buttons in popUpButton.
			ClosePopUp();
		}

		interfaceController.GetItem(item, useForName);

		item.Hide(true);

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

		// The drawer popup is recognised by the grandparent of the first button, so popUpButton
		// must hold at least one entry.
		if(popUpButton[0].transform.parent.parent.name == "PopUp DrawerBedroom Manager") { //popupManager에 자식이  POPupDrawerBedroom 인 경우 

			for (int i = 0; i < popUpButton.Length; i++) {

				if(popUpButton[i].name ==  "Drawer") {
					popUpButton[i].Hide(true);
				}else if(popUpButton[i].name == "photograph") {
					popUpButton[i].Hide(true);

				}else if(popUpButton[i].name == "OpenDrawer") {
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					// Sets the drop target's hit area to 300 by 200 units with zero depth.
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(300f, 200f, 0f); 
					// These delegates are removed again in RemovePopUpDelegate, which keeps
					// registration balanced each time the popup is opened.
					popUpButton[i].AddInputDelegate(ChangeCursor);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
		}
	}

	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision) {

		base.PopUpPanelFinish(panel, transision);
		
		if(popUpButton[0].transform.parent.parent.name == "PopUp DrawerBedroom Manager") { //popupManager에 자식이 갖고 있는 것이 POPupDrawerBedroom 인 경우 

			for (int i = 0; i < popUpButton.Length; i++) {
				if(popUpButton[i].name == "photograph") {
					// The photo becomes visible but transparent and unclickable, so the fade in
					// CheckDropItem starts from alpha 0.
					popUpButton[i].Hide(false);
					popUpButton[i].SetColor(new Color(1f, 1f, 1f,0));
					popUpButton[i].GetComponent<BoxCollider>().enabled= false;
					// Only the first button named photograph is changed.
					break;
				}
			}
		}
	}

	//인터페이스 컨트롤러에서 실행됨
	public override void RemovePopUpDelegate() {

		base.RemovePopUpDelegate();
		if(popUpButton[0].transform.parent.parent.name == "PopUp DrawerBedroom Manager") { //popupManager에 자식이 갖고 있는 것이 POPupDrawerBedroom 인 경우 
			for (int i = 0; i < popUpButton.Length; i++) {
				if(popUpButton[i].name == "OpenDrawer") {
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					popUpButton[i].RemoveInputDelegate(ChangeCursor);
					popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				}
			}
		}
	}

	//인터페이스 컨트롤러에서 실행됨
	public override void ClosePopUp() {

		base.ClosePopUp();
		if(popUpButton[0].transform.parent.parent.name == "PopUp DrawerBedroom Manager") { //popupManager에 자식이  POPupDrawerBedroom 인 경우
			for (int i = 0; i < popUpButton.Length; i++) {
				// The drawer is unhidden only by CheckDropItem, so the closing sound plays only if
				// it was opened during this popup.
				if (popUpButton[i].name == "Drawer") {//서랍이 열려 있는 상태라면 닫히는 소리를 재생한다
					if (!popUpButton[i].IsHidden()) {
						interfaceController.PlaySFX("S18_CloseDrawer");
						
					}
					break;
				}
			}
		}
	} 

	public override void ClickEvent(IUIObject obj) {

		base.ClickEvent(obj);

	}

	public override void LoadLevel(string name) {
		

		if (name == "Bottom Location") {//이동방향 Drag 아래, 왼쪽
			// Each branch returns right after loading, so only one level load is started.
			loadName = "Scene 17";			
			Application.LoadLevel(loadName);

			return;

		}

		if( name == "Up Location" ){

			loadName = "Scene 19";
			Application.LoadLevel(loadName);
			return;
		}
	}

	public override void PreventToNextLocation(IUIObject obj) {

		base.PreventToNextLocation(obj);

	}

}
