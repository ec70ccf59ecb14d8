/*
 * Runs a cable-rotation puzzle of 60 tile buttons. SetDelegate builds three parallel arrays: tile
 * type code, current rotation state and target state. It then randomises the starting rotations
 * through setStateAwal and hooks onKabelDown to every tile. Each accepted click turns a tile 90
 * degrees, advances its state, and has cekJawaban compare all 60 states with the targets. A full
 * match moves LateUpdate to sequence 300, which fades the background in, switches the lamp frame
 * and finishes as a win.
 */
using UnityEngine;

public class Kabel : SceneBase {
	[HideInInspector]
	public AudioSource soundClickItem;
	[HideInInspector]
	public AudioSource soundWrong;

	public UIButtonMelvato 	thisBG;
	public UIButton[]		btnKabel;
	public UIButtonMelvato		lampu;
	private int[]			typeKabel;
	/// <summary>
	/// Rotation state per tile: 1 or 2 for two-state types, 1 to 4 for four-state types, and always
	/// 1 for type 13.
	/// </summary>
	private int[]			stateKabel;
	private int[]			stateJawab;
	private float 			timBlend;
	protected bool			userMenang = false;
	
	public override void SetGameMode(){
		GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
		interfaceController.beginBringInUI = false;
		
		nextLocation[0] = GameObject.Find ("Back").GetComponent<UIButton>();
		nextLocation[1] = GameObject.Find ("Skip").GetComponent<UIButton>();
	}
	
	public override void PreviousScene(){
		interfaceController.beginBringInUI = true;
		userInterface.uiCam.cullingMask = 1 << LayerMask.NameToLayer("Interface");
		
		userMenang = false;
	}

	public override void SetDelegate(){
		CustomCursor.HideCursor(false);
		Resources.UnloadUnusedAssets();
		
		nextLocation[0].SetValueChangedDelegate (LoadLevel);
		nextLocation[1].SetValueChangedDelegate (CheckSkip);
		
		GlobalDefines.Instance.FINISH_MG = false;
		thisBG.gotoAndStop(1);
		thisBG.Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		// Index i in these three arrays is tile i in btnKabel, so all of them must keep the same
		// order and hold 60 entries.
		typeKabel = new int[] {19, 19, 14, 12, 11, 13, 11, 12, 12, 23, 17, 19, 22, 21, 18, 21, 19, 12, 12, 16, 17, 17, 14, 11, 12, 12, 18, 17, 16, 17, 17, 17, 14, 11, 12, 11, 26, 25, 18, 19, 24, 14, 15, 12, 11, 11, 12, 17, 17, 18, 17, 16, 16, 16, 16, 16, 16, 16, 17, 18};
		stateKabel = new int[60];
		stateJawab = new int[] {3, 1, 2, 2, 1, 1, 1, 1, 2, 1, 2, 3, 1, 1, 2, 1, 1, 3, 4, 1, 4, 2, 2, 2, 2, 4, 1, 3, 2, 1, 3, 1, 2, 2, 3, 1, 1, 1, 2, 1, 1, 1, 1, 3, 1, 1, 4, 4, 2, 1, 4, 2, 2, 2, 2, 2, 2, 2, 1, 1};
		setStateAwal ();
		timBlend = 0.0f;
		for(int i=0;i<60;i++){
			btnKabel[i].AddValueChangedDelegate (onKabelDown);
		}
		Invoke ("CallHelpForMG", 0.2f);
	}

	private void CheckSkip(IUIObject obj) {
		// Disabling the Skip collider keeps a second click from calling MinigameFinished again.
		nextLocation[1].GetComponent<BoxCollider>().enabled = false;
		userMenang = true;
		
		MinigameFinished ();
	}
	
	void LateUpdate(){
		switch(sequence){
		case 0:
			sequence = 100;
			break;
		case 100:
			//waiting
			break;
		case 300:
			timBlend += Time.deltaTime;
			// Example: 0.9 s after the match j is 0.6, so the lamp shows frame 2 and the
			// background alpha is 0.6; clamping to 1 lets the exact equality test below end the
			// fade.
			float j = timBlend / 1.5f;
			if(j > 1.0f){
				j = 1.0f;
			}
			if(j > 0.5f){
				lampu.gotoAndStop(2);
			}
			thisBG.Color = new Color(1.0f, 1.0f, 1.0f, j);
			if(j == 1.0f){
				sequence = 305;
				lampu.gotoAndStop(1);
				
				userMenang = true;
				MinigameFinished ();
			}
			break;
		}
	}
	
	private void onKabelDown(IUIObject obj){
		
		// Only sequence 100 accepts clicks, so clicks are ignored before the first LateUpdate and
		// during the win fade.
		if(sequence != 100)
			return;
		interfaceController.PlaySFX("MG_Kabel_Rotate");
		
		// The last two characters of the button name are its 1-based tile number, so a name ending
		// in 07 maps to index 6.
		int idx = System.Convert.ToInt32(obj.name.Substring(obj.name.Length-2,2)) - 1;
		
		if(typeKabel[idx] == 13){
			stateKabel[idx] = 1;
		}else if(typeKabel[idx] == 11 || typeKabel[idx] == 14 || typeKabel[idx] == 16 || typeKabel[idx] == 18 || typeKabel[idx] == 21 || typeKabel[idx] == 22 || typeKabel[idx] == 23 || typeKabel[idx] == 24 || typeKabel[idx] == 25){
			// Two-state tiles turn 90 degrees per click yet alternate between states 1 and 2, so
			// opposite orientations share a state.
			stateKabel[idx]++;
			if(stateKabel[idx] > 2){
				stateKabel[idx] = 1;
			}
			btnKabel[idx].transform.Rotate(0,0,90);
		}else if(typeKabel[idx] == 12 || typeKabel[idx] == 15 || typeKabel[idx] == 17 || typeKabel[idx] == 19 || typeKabel[idx] == 26){
			stateKabel[idx]++;
			if(stateKabel[idx] > 4){
				stateKabel[idx] = 1;
			}
			btnKabel[idx].transform.Rotate(0,0,90);
		}
		cekJawaban();
		
	}
	
	private void cekJawaban(){
		bool menang = true;
		for(int i=0;i<60;i++){
			if(stateKabel[i] != stateJawab[i]){
				menang = false;
				break;
			}
		}
		if(menang){
			// Leaving sequence 100 stops further clicks, and resetting timBlend restarts the fade
			// from zero.
			sequence = 300;
			timBlend = 0.0f;
		}
	}
	private void setStateAwal(){
		for(int i=0;i<60;i++){
			if(typeKabel[i] == 13){
				stateKabel[i] = 1;
			}else if(typeKabel[i] == 11 || typeKabel[i] == 14 || typeKabel[i] == 16 || typeKabel[i] == 18 || typeKabel[i] == 21 || typeKabel[i] == 22 || typeKabel[i] == 23 || typeKabel[i] == 24 || typeKabel[i] == 25){
				// Random.Range with ints excludes the maximum, giving 1 or 2 here and 1 to 4
				// below; state js matches a rotation of (js-1)*90 degrees.
				int js = Random.Range(1, 3);
				float sudut = (js-1) * 90;
				btnKabel[i].transform.Rotate(0,0,sudut);
				stateKabel[i] = js;
			}else if(typeKabel[i] == 12 || typeKabel[i] == 15 || typeKabel[i] == 17 || typeKabel[i] == 19 || typeKabel[i] == 26){
				int js = Random.Range(1, 5);
				float sudut = (js-1) * 90;
				btnKabel[i].transform.Rotate(0,0,sudut);
				stateKabel[i] = js;
			}
		}
	}

	public override void LoadLevel(string name){
		// The bulb2 item is granted and saved only when leaving without a win.
		if(!userMenang)
		{
			UIButton item = Instantiate(Resources.Load("Inventory Item/item_bulb2", typeof(UIButton)), new Vector3(-300,0,0), Quaternion.identity) as UIButton;
			item.name = "bulb2";
			
			interfaceController.GetItem(item, "MiniGame Kabel"); //Gameobject will be destroy immidiately
			
			Destroy(item.gameObject);
			Resources.UnloadUnusedAssets();
			
			_GameSaveLoad.GameData().itemState.bulb2.itemState = ItemState.Obtained; 
			_GameSaveLoad.GameData().itemState.bulb2.useFor = "MiniGame Kabel";
			
			_GameSaveLoad.Save();
		}
		
		GlobalDefines.Instance.GAME_MODE = GameMode.onGame1; 
		interfaceController.StopAllCoroutines(); 
		interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);                 
		interfaceController.interfaceManager.Dismiss();
		
		loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
		Application.LoadLevel(loadName);        
	}
}
