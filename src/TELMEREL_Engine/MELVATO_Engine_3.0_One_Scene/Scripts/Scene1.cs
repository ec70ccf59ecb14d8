/*
 * Controls the first scene, built on SceneBase. On a first visit, PreviousScene disables controls
 * and starts EnableInput. EnableInput switches on a double-vision wobble, which LateUpdate steps
 * through urutDizzy, and then starts WaitForStaticComment. WaitForStaticComment shows four intro
 * comments one after another, re-enables controls, saves and calls a tutorial. Taking the paper is
 * handled in CheckDropItem. Dropping the cutter on the seatbelt popup runs DropEvent and
 * SetFrameAnim, which play the cut, update the inventory and set scene1Completed. When the popup
 * closes, RemovePopUpDelegate sees that flag and loads Scene 2 through a screen grab.
 */
using UnityEngine;
using System.Collections;

//Scene 1 Controller
public class Scene1 : SceneBase {
	/// <summary>
	/// Shown only on a first visit.
	/// </summary>
	public GameObject eye;
	
	//check enough first scene completed
	protected bool scene1Completed;
	//animation seatbelt
	protected UIButtonMelvato animSeatbelt;

	protected string animCutterName="AnimCutter";//animation cutter name

	/// <summary>
	/// Index of the next intro comment in WaitForStaticComment, 0 to 4.
	/// </summary>
	protected int staticCommentCount=0;
	
	

	protected AsyncOperation loadingScene;

	protected CC_DoubleVision dizzyEffect;

	/// <summary>
	/// Wobble state read by LateUpdate: 0 idle, 50 starting, 60 picks a new target, 70 eases toward
	/// it for one real second, 80 eases back to zero.
	/// </summary>
	protected int urutDizzy;
	/// <summary>
	/// Random value from 0 to 2 giving how many axes, x first, get a new wobble target.
	/// </summary>
	protected int randArah;
	protected float getTimer;
	protected Vector2 randDisplace;
	public override void SetGameMode(){
		base.SetGameMode();
		
		
	}

	public override void PreviousScene(){
		GlobalDefines.Instance.PREVIOUS_SCENE="Scene 1";

		
		// An empty lastScene marks the first visit. The value set here is saved only after the
		// intro, in WaitForStaticComment.
		if(_GameSaveLoad.GameData().lastScene==string.Empty){
			
			_GameSaveLoad.GameData().lastScene="Scene 1";
			
			pauseHint=true;
			eye.gameObject.SetActive(true);
			mainCam.GetComponent<Animation>().Play();
			
			
			// These controls stay disabled until WaitForStaticComment reaches its last step and
			// re-enables them.
			nextLocation[0].controlIsEnabled=false;
			popUp[0].controlIsEnabled=false;
			GameObject.Find("Close Hand").GetComponent<UIButton>().controlIsEnabled=false;
			
			
			for(int i=0;i<clickUnusedEvent.Length;i++){
				clickUnusedEvent[i].controlIsEnabled=false;
			}
			
			UIManager.instance.LockInput();
			
			StartCoroutine(EnableInput());
		}else{
			
			
			//call tutorial
			if(!_GameSaveLoad.GameData().tutoDone[11]){
				// Each shown CallTutorial("n") is paired with tutoDone[n-1], so "12" is checked
				// against index 11.
				CallTutorial("12");
			}
		}
		
		
		
		// Once the paper has been taken, the closed paper is hidden and the open hand shown;
		// otherwise the hand and paper get hover and click handlers.
		if(_GameSaveLoad.GameData().triggerPaperScene1){
			GameObject.Find("Paper Close").GetComponent<UIButton>().Hide(true);
			GameObject.Find("Open Hand").GetComponent<UIButton>().Hide(false);
		}else{
			GameObject.Find("Close Hand").GetComponent<UIButton>().SetInputDelegate(ChangeCursor);
			GameObject.Find("Close Hand").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
			
			GameObject.Find("Paper Open").GetComponent<UIButton>().SetInputDelegate(ChangeCursor);
			GameObject.Find("Paper Open").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
		}

		dizzyEffect=GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
	}

	//preload all sound on scene
	public override IEnumerator LoadAllSound(){
		yield return null;
	}
	
	//set cursor and showing text here
	public override void SetCursorOrShowTextMode(string name){
		if(name=="Left Location"){
			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.left;
			showText.ShowTextBox("driver_seat");
			
			// Tutorial 9 is offered only after tutorial 12 is done and while no tutorial step is
			// active (sequenceTutorial 0).
			if(_GameSaveLoad.GameData().tutoDone[11]){
				if(sequenceTutorial==0 && !_GameSaveLoad.GameData().tutoDone[8]){
					CallTutorial("9");
				}
			}
		}else if(name=="PopUp Seatbelt"){
			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.zoom;
			
			if(_GameSaveLoad.GameData().tutoDone[11]){
				if(sequenceTutorial==0 && !_GameSaveLoad.GameData().tutoDone[10]){
					CallTutorial("11");
				}
			}
		}else if(name=="Prevent PopUp Click"){
			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.down;
		}
	}
	
	public override void CheckDropItem(IUIObject obj){

		if(obj.name=="Seatbelt"){
			// A non-null objToDrag means an item is being dragged onto the seatbelt; a plain click
			// only shows a comment.
			if(interfaceController.objToDrag!=null){
				DropEvent((UIButton)obj);
			}else{
				
				showComment.ShowComment("seatbelt_without_cutter");
			}
		}else if(obj.name=="Paper Open"){
			// The handlers are removed so the paper can be taken once. The 0.5 s fade to alpha 0
			// then calls FadePaperFinished to hide it.
			GameObject.Find("Paper Open").GetComponent<UIButton>().RemoveInputDelegate(ChangeCursor);

			GameObject.Find("Paper Open").GetComponent<UIButton>().RemoveValueChangedDelegate(CheckDropItem);
			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.normal;
			
			//update journal item
			interfaceController.UpdateJournal(1);


			
			_GameSaveLoad.GameData().triggerPaperScene1=true;
			FadeSprite.Do( obj as SpriteRoot, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0),EZAnimation.linear, 0.5f, 0.0f, null, FadePaperFinished );
			
			interfaceController.PlaySFX("S1_GetPaper");
		}else if(obj.name=="Close Hand"){

			// If tutorial step 5 is showing, taking the hand presses its OK button.
			if(sequenceTutorial==5){
				CheckTutoButton(GameObject.Find("OK5").GetComponent<UIButton>());
			}

			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.normal;

			GameObject.Find("Close Hand").GetComponent<UIButton>().RemoveInputDelegate(ChangeCursor);

			GameObject.Find("Close Hand").GetComponent<UIButton>().RemoveValueChangedDelegate(CheckDropItem);
			obj.gameObject.GetComponent<BoxCollider>().enabled=false;

			obj.gameObject.GetComponent<UIButton>().RemoveInputDelegate(ChangeCursor);
			obj.gameObject.GetComponent<UIButton>().RemoveValueChangedDelegate(CheckDropItem);
			
			
			GameObject.Find("Paper Close").GetComponent<UIButton>().Hide(true);

			GameObject.Find("Paper Open").GetComponent<UIButton>().Hide(false);

			// Revealing the open paper gives it a 100x100 collider so it can be clicked.
			GameObject.Find("Paper Open").GetComponent<BoxCollider>().size=new Vector3(100,100,0);

			GameObject.Find("Open Hand").GetComponent<UIButton>().Hide(false);
		}
	}
	
	public override void DropEvent(UIButton obj){
		string objName=string.Empty;
		UIButton itemReff=null;
		
		objName=obj.name;
		// Data must hold the dragged inventory UIButton. objName is copied from obj.name just
		// above, so the branch depends only on that item's name being item_cutter in any letter
		// case.
		itemReff=obj.Data as UIButton;
		
		//check transfer inventory item to objective item
		if(objName==obj.name && itemReff.name.ToLower()=="item_cutter"){
			
			
			// Uses the string overload, which stops a coroutine started by that name.
			StopCoroutine("BlinkNextLocation");

			if(sequenceTutorial==4){
				CheckTutoButton(GameObject.Find("OK4").GetComponent<UIButton>());
			}
			animSeatbelt=GameObject.Find("Seatbelt").GetComponent<UIButton>() as UIButtonMelvato;
			
			UIManager.instance.LockInput();
			
			HintSystem.RemoveThisHint("Scene 1,Seatbelt,PopUp Seatbelt");
			
			// Only the cutter animation and the seatbelt are revealed. SetFrameAnim times the
			// seatbelt frames against the cutter animation.
			for(int i=0;i<popUpButton.Length;i++){
				
				if(popUpButton[i].name==animCutterName){
					popUpButton[i].Hide(false);
					
					popUpButton[i].GetComponent<Animation>().playAutomatically=true;
					popUpButton[i].GetComponent<Animation>().Play();
					
					StartCoroutine(SetFrameAnim());
					
				}else if(popUpButton[i].name=="Seatbelt"){
					popUpButton[i].Hide(false);
				}
			}
			// Marks the cutter as used for the seatbelt, updates the inventory entry, records it
			// as collected and saves at once.
			_GameSaveLoad.GameData().itemState.cutter.itemState=ItemState.Used1;
			_GameSaveLoad.GameData().itemState.cutter.useFor="leatherseat";			
			
			//update inventory item cutter status
			interfaceController.UsedItem(itemReff,_GameSaveLoad.GameData().itemState.cutter.useFor);
			
			CustomCursor.HideCursor(true);
			
			_GameSaveLoad.GameData().itemCollected=Module.AddItem(_GameSaveLoad.GameData().itemCollected,"item_cutter");
			
			_GameSaveLoad.Save();
			
			scene1Completed=true;
			
			CancelInvokePopUpBlink();
			
		}else{
			base.DropEvent(obj);
		}
		
	}
	
	public override void SetDelegate(){
		base.SetDelegate();
	}
	
	public override void RemoveDelegate(){
		base.RemoveDelegate();
	}
	
	public override void ShowPopUp(IUIObject obj){
		
		base.ShowPopUp(obj);

		if(sequenceTutorial==11){
			CheckTutoButton(GameObject.Find("OK11").GetComponent<UIButton>());
		}
	}

	public override void SetPopUpDelegate(){
		// Shows every popup button except the cutter animation, which stays hidden until
		// DropEvent. The seatbelt gets the hover and drop handlers.
		for(int i=0;i<popUpButton.Length;i++){
			
			if(popUpButton[i].name!="Seatbelt" ){
				
				if(popUpButton[i].name!=animCutterName){
					popUpButton[i].Hide(false);
				}
				
			}else{
				
				popUpButton[i].Hide(false);
				animSeatbelt=popUpButton[i] as UIButtonMelvato;
				
				
				animSeatbelt.SetInputDelegate(CheckOverDropItem);
				animSeatbelt.SetValueChangedDelegate(CheckDropItem);
			}
		}
		
		
	}
	
	public override void PopUpPanelFinish(UIPanelBase panel,EZTransition transision){
		base.PopUpPanelFinish(panel,transision);
		
		
		// Gives the seatbelt a hit area while the popup is open; RemovePopUpDelegate sets it to
		// zero on close.
		GameObject.Find("Seatbelt").GetComponent<BoxCollider>().size=new Vector3(436,226,0);
		
		// Tutorial 4 is offered only once the cutter has any state other than None.
		if(_GameSaveLoad.GameData().itemState.cutter.itemState!=ItemState.None){

			if(_GameSaveLoad.GameData().tutoDone[11]){
				if(!_GameSaveLoad.GameData().tutoDone[3]){
					CallTutorial("4");
				}
			}
		}
	}

	
	public override void RemovePopUpDelegate(){
		base.RemovePopUpDelegate();

		if(sequenceTutorial==4){
			CheckTutoButton(GameObject.Find("OK4").GetComponent<UIButton>());
		}

		for(int i=0;i<popUpButton.Length;i++){
			if(popUpButton[i].name=="Seatbelt"){
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				
				popUpButton[i].GetComponent<BoxCollider>().size=new Vector3(0,0,0);
			}
		}


		// After the cutter has been used, closing the popup restores the cursor and input, marks
		// this object's grandparent as destroyScene, and loads Scene 2 through a screen grab.
		if(scene1Completed){
			CustomCursor.HideCursor(false);
			GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.normal;
			
			destroyScene=this.gameObject.transform.parent.parent.gameObject;
			
			interfaceController.screenGrabCam.enabled=true;
			showText.HideTextBox(true);
			UIManager.instance.UnlockInput();
			StartCoroutine(GrabAndLoadRenderTexture("Scene 2"));
		}
	}
	
	public override void ClosePopUp(){
		base.ClosePopUp();
	}
	
	public override void ClickEvent(IUIObject obj){
		base.ClickEvent(obj);

		if(obj.name=="Locked Door"){
			showStaticComment.ShowStaticComment("door_handle");
		}else if(obj.name=="Wounded Hand"){
			showStaticComment.ShowStaticComment("wounds");
		}

		
	}
	/// <summary>
	/// Ignores name and always loads Scene 2; if tutorial step 9 is showing, its OK button is
	/// pressed first.
	/// </summary>
	public override void LoadLevel(string name){
		if(sequenceTutorial==9){
			CheckTutoButton(GameObject.Find("OK9").GetComponent<UIButton>());
		}
		loadName="Scene 2";
		Application.LoadLevel(loadName);
	}
	
	
	//prevent to next location when popup panel or another condition
	public override void PreventToNextLocation(IUIObject obj){
		base.PreventToNextLocation(obj);
	}
	
	private void FadePaperFinished( EZAnimation anim )
	{
		UIButton animObj=anim.GetSubject() as UIButton;
		animObj.Hide(true);
		anim.nullifySprite();
	}

	/// <summary>
	/// Repeats every second. Each time the current comment is done, it shows the next one and
	/// restarts the repeat with a 0.5 s delay, so the new comment is checked first half a second
	/// later. Count 3 also sets urutDizzy to 80 to ease the wobble out.
	/// </summary>
	private void WaitForStaticComment(){
		if(interfaceController.showStaticComment.isDone){

			if(staticCommentCount==0){
				staticCommentCount=1;
				showStaticComment.ShowStaticComment("jessica_1_1",false,true);
				

				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment",0.5f,1);
			}else if(staticCommentCount==1){
				staticCommentCount=2;
				showStaticComment.ShowStaticComment("jessica_1_2",false,true);
				
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment",0.5f,1);
			}else if(staticCommentCount==2){
				staticCommentCount=3;
				showStaticComment.ShowStaticComment("jessica_1_3",false,true);
				
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment",0.5f,1);
			}else if(staticCommentCount==3){
				urutDizzy=80;
				staticCommentCount=4;
				showStaticComment.ShowStaticComment("jessica_1_4",false,true);
				
				CancelInvoke("WaitForStaticComment");
				InvokeRepeating("WaitForStaticComment",0.5f,1);
			}else if(staticCommentCount==4){
				
				interfaceController.UpdateJournal(0);
				
				// Zeroing the displacement and setting urutDizzy to 0 ends the wobble here, even
				// if the ease-out in state 80 has not finished.
				dizzyEffect.displace=Vector2.zero;
				dizzyEffect.enabled=false;
				urutDizzy=0;
				
				nextLocation[0].controlIsEnabled=true;
				popUp[0].controlIsEnabled=true;
				GameObject.Find("Close Hand").GetComponent<UIButton>().controlIsEnabled=true;
				
				
				for(int i=0;i<clickUnusedEvent.Length;i++){
					clickUnusedEvent[i].controlIsEnabled=true;
				}
				
				CancelInvoke("WaitForStaticComment");

				interfaceController.SetObjective("Task1");
				interfaceController.SetObjective("Task2");
				
				// PREVIOUS_SCENE was set to "Scene 1" in PreviousScene, so this saves the
				// first-visit marker.
				_GameSaveLoad.GameData().lastScene=GlobalDefines.Instance.PREVIOUS_SCENE;
				_GameSaveLoad.Save();
				
				
				
				CustomCursor.HideCursor(false);
				UIManager.instance.UnlockInput();

				CallTutorial("12");
			}
		}
	}
	
	private IEnumerator EnableInput(){
		// The wobble state starts at once, but the effect is switched on only after 5 s. Before
		// that, LateUpdate moves the displacement on a disabled component.
		urutDizzy=50;
		

		yield return new WaitForSeconds(1);
		
		CustomCursor.HideCursor(true);
		yield return new WaitForSeconds(4);
		GlobalDefines.Instance.CURSOR_STATUS=CursorStatus.normal;



		dizzyEffect.enabled=true;

		InvokeRepeating("WaitForStaticComment",0.5f,1);
	}
	
	/// <summary>
	/// Frames 1 to 4 appear at 1.6, 1.75, 2.95 and 3.25 s. After the open seatbelt fades in over
	/// 0.5 s, the cutter prefab is handed to GetItem and the temporary copy destroyed. Input
	/// unlocks and the popup closes at 4.25 s.
	/// </summary>
	private IEnumerator SetFrameAnim(){
		yield return new WaitForSeconds(1.6f);
		animSeatbelt.gotoAndStop(1);
		yield return new WaitForSeconds(0.15f);
		animSeatbelt.gotoAndStop(2);
		yield return new WaitForSeconds(1.2f);
		animSeatbelt.gotoAndStop(3);
		yield return new WaitForSeconds(0.3f);
		animSeatbelt.gotoAndStop(4);
		GameObject.Find("Seatbelt Open").GetComponent<UIButton>().Hide(false);
		
		
		FadeSprite.Do(GameObject.Find("Seatbelt Open").GetComponent<UIButton>(),EZAnimation.ANIM_MODE.By,new Color(1,1,1,0), new Color(1,1,1,1),EZAnimation.linear,0.5f,0,null,nullSprite);
		
		
		//add item cutter to inventory
		UIButton item_cutter= Instantiate(Resources.Load("Inventory Item/item_cutter", typeof(UIButton)),Vector3.zero,Quaternion.identity) as UIButton;
		// The copy is renamed "cutter" before it is passed to GetItem.
		item_cutter.name="cutter";
		interfaceController.GetItem(item_cutter,"leatherseat");
		
		Destroy(item_cutter.gameObject);

		yield return new WaitForSeconds(1);
		UIManager.instance.UnlockInput();
		GameObject.Find("PopUp Seatbelt").GetComponent<UIButton>().Hide(true);
		
		
		ClosePopUp();
	}


	private void LateUpdate(){
		switch(urutDizzy){
		case 0:

			break;
		case 50:
			urutDizzy=60;
			break;
		case 60:
			// Int Range excludes the upper bound, so 0 keeps both targets, 1 changes only x and 2
			// changes x and y.
			randArah=Random.Range(0,3);
			if(randArah>0){
				
				if(dizzyEffect.displace.x<=0){
					// Each new target is 0.1 to 0.8 with the sign opposite to the current
					// displacement, so the wobble alternates direction. For example, x at -0.3
					// gets a positive target.
					randDisplace.x=Random.Range(0.1f,0.8f);
					
				}else{
					randDisplace.x=-Random.Range(0.1f,0.8f);
				}
				
				randArah-=1;
			}
			
			if(randArah>0){
				
				if(dizzyEffect.displace.y<=0){
					randDisplace.y=Random.Range(0.1f,0.8f);
					
				}else{
					randDisplace.y=-Random.Range(0.1f,0.8f);
				}
				
				randArah-=1;
				
			}
						
			getTimer=Time.realtimeSinceStartup;
			
			urutDizzy=70;
			break;
		case 70:
			// Moves 0.8 times deltaTime of the remaining gap each frame, about 1.3 % at 60 fps.
			// After one real second, state 60 picks a new target.
			dizzyEffect.displace=Vector2.Lerp(dizzyEffect.displace,randDisplace,0.8f* Time.deltaTime);
			
			
			if(Time.realtimeSinceStartup-getTimer>=1){
				urutDizzy=60;
			}
			
			break;
		case 80:
			dizzyEffect.displace=Vector2.Lerp(dizzyEffect.displace,Vector2.zero,0.8f* Time.deltaTime);
			if(dizzyEffect.displace.x==0 && dizzyEffect.displace.y==0){
				dizzyEffect.enabled=false;
				urutDizzy=0;
			}
			break;
		}
	}

}
