/*
 * Runs one room with two pop-up puzzles. On entry it restores what is shown from saved item
 * states. A table pop-up chains items through drops and pickups (meat, pills, stamp, powder,
 * sedative meat, then code blank or codebox1, pencil and paper). A six-step rotary dial in the
 * Brankas pop-up opens to release the diamond and pianokey3. Every step reads and writes the
 * shared `_GameSaveLoad.GameData()` item states, and the same rules are applied again whenever a
 * pop-up opens. The longer steps lock input, run a coroutine, and unlock input at its end.
 */
using UnityEngine;
using System.Collections;

public class Scene38 : SceneBase
{
	/// <summary>
	/// Number of dial entries. It is static so the field initializers of `btSign` and `SignTrue`
	/// can size their arrays from it. It also bounds `crrSign` and every dial loop.
	/// </summary>
	protected static int maxSign = 6;
	/// <summary>
	/// Unlike the protected references, it is not looked up in `PreviousScene`. It must be set
	/// before that method runs, because `PreviousScene` uses it.
	/// </summary>
	public UIButton hogAnnieOffice;
	protected UIButton tableAnnie;
	
	/// <summary>
	/// Index of the next dial entry to check, from 0 to 5. A wrong entry sets it to 100 so the
	/// following increment ends the attempt at once.
	/// </summary>
	protected int crrSign;
	/// <summary>
	/// Indicator sprites sign0 to sign5. Frame 0 is blank, frame 1 marks a correct entry and frame
	/// 2 marks a wrong one.
	/// </summary>
	protected UIButtonMelvato[] btSign = new UIButtonMelvato[maxSign];
	/// <summary>
	/// Per-entry result of the current attempt. `WaitSafetyBox` opens the dial only if all six are
	/// true.
	/// </summary>
	protected bool[] SignTrue = new bool[maxSign];
	protected bool brankasOpen;
	public UIButton btRotate;
	
	/// <summary>
	/// Pointer position moved into screen-centred coordinates by subtracting half the screen size.
	/// </summary>
	protected Vector3 lastPos;
	/// <summary>
	/// Rotation delta in degrees applied to the dial in one drag step. `RotateReleased` reuses it
	/// for the snap correction.
	/// </summary>
	protected float sudutPutar;
	/// <summary>
	/// Pointer angle from the previous press or drag step, already offset by -90. Each drag rotates
	/// by the difference from it.
	/// </summary>
	protected float saveSudut;
	/// <summary>
	/// Angle at which the rotate sound last played. A new sound needs a change of at least 36
	/// degrees from it.
	/// </summary>
	protected float saveSudutSFX;
	protected float countSudut;
	
	/// <summary>
	/// Set on the first release so that `RotateReleased` starts once per press. It is cleared again
	/// on the next press.
	/// </summary>
	protected bool UdRelease;
	protected int snapPoint;
	
	/// <summary>
	/// Note sprite on the table. Frame 0 is shown after code blank is placed and frame 2 after
	/// codebox1; the pencil animation then moves it to frame 1 or 3.
	/// </summary>
	protected UIButtonMelvato btNote;
	
	/// <summary>
	/// Room-background copies of the pop-up items. They are shown or hidden to mirror the saved
	/// state, so the room matches the pop-ups.
	/// </summary>
	protected UIButton bgPencil;
	protected UIButton bgStamp;
	protected UIButton bgSteak;
	protected UIButton bgDiamond;
	protected UIButton bgPianoKey3;
	protected UIButton bgBrankasOpen;
	protected UIButton bgCodePaper;
	
	protected Animation bgAnimKursi;

	public override void SetGameMode()
	{
		base.SetGameMode();
	}

	/// <summary>
	/// Sets up the room on entry. It looks up scene objects by hierarchy path, then shows or hides
	/// background items and pop-ups from saved item states. A missing path makes `GameObject.Find`
	/// return null, and the chained `GetComponent` call then throws.
	/// </summary>
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 38";
		// `tableAnnie`, `btNote` and `btRotate` are looked up here. Later methods such as
		// `SetPopUpDelegate`, `CheckDropItem` and `RotateIt` depend on them being set first.
		tableAnnie = GameObject.Find("Scene 38/PopUp AnnieTable Manager/Panel PopUp/tableAnnie").GetComponent<UIButton>();
		
		btNote = GameObject.Find("Scene 38/PopUp AnnieTable Manager/Panel PopUp/note").GetComponent<UIButtonMelvato>();
		
		btRotate = GameObject.Find("Scene 38/PopUp Brankas Manager/Panel PopUp/rotate").GetComponent<UIButton>();
		
		bgPencil = GameObject.Find("Scene 38/Background Manager/Panel Background/bgPencil").GetComponent<UIButton>();
		bgStamp = GameObject.Find("Scene 38/Background Manager/Panel Background/bgStamp").GetComponent<UIButton>();
		bgSteak = GameObject.Find("Scene 38/Background Manager/Panel Background/bgSteak").GetComponent<UIButton>();
		bgDiamond = GameObject.Find("Scene 38/Background Manager/Panel Background/bgDiamond").GetComponent<UIButton>();
		bgPianoKey3 = GameObject.Find("Scene 38/Background Manager/Panel Background/bgPianokey").GetComponent<UIButton>();
		bgBrankasOpen = GameObject.Find("Scene 38/Background Manager/Panel Background/BrankasOpen").GetComponent<UIButton>();
		bgCodePaper = GameObject.Find("Scene 38/Background Manager/Panel Background/bgCodePaper").GetComponent<UIButton>();
		
		bgAnimKursi = GameObject.Find("Scene 38/Background Manager/Panel Background/AnimKursi").GetComponent<Animation>();
		
		// The loose pencil and stamp in the room are hidden once their item has left
		// `NotObtainYet`.
		if(_GameSaveLoad.GameData().itemState.pencil.itemState != ItemState.NotObtainYet)
			bgPencil.Hide(true);
		
		if(_GameSaveLoad.GameData().itemState.stamp.itemState != ItemState.NotObtainYet)
			bgStamp.Hide(true);
		
		// Steak shows only while the meat is Used1 (placed) or Used2 (drugged). Once the sedative
		// meat is taken, meat becomes Used3 and the steak is hidden.
		if(_GameSaveLoad.GameData().itemState.meat.itemState != ItemState.Used1 && 
			_GameSaveLoad.GameData().itemState.meat.itemState != ItemState.Used2)
			bgSteak.Hide(true);
		
		if(_GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.Used1)
			bgCodePaper.Hide(true);
		
		// The hidden-object hotspot is offered only while sedative pills are still unobtained and
		// both story flags allow it. Its collider is enabled and widened to 200 by 250.
		if(_GameSaveLoad.GameData().triggerDialogHansForSoupScene33 == true && _GameSaveLoad.GameData().firstTimeScene39 == false
			&& _GameSaveLoad.GameData().itemState.sedativepills.itemState == ItemState.NotObtainYet)
		{
			ShowParticleHOGSparkle(true);
			hogAnnieOffice.Hide(false);
			hogAnnieOffice.GetComponent<BoxCollider>().enabled = true;
			hogAnnieOffice.GetComponent<BoxCollider>().size = new Vector3(200, 250, 0);
		}
		
		// Indicators are found by the names "sign0" to "sign5".
		for(int i = 0; i < maxSign; i++)
			btSign[i] = GameObject.Find("Scene 38/PopUp Brankas Manager/Panel PopUp/sign"+i).GetComponent<UIButtonMelvato>();
		
		// `diamond.useFor` doubles as the dial state. Empty means the dial is unsolved,
		// "brankasOpen" means it is open but the diamond is still inside, and "item_glass_cutter"
		// means `GetItem` has taken the diamond.
		if(_GameSaveLoad.GameData().itemState.diamond.useFor == string.Empty)
		{
			for(int i = 0; i < maxSign; i++)
			{
				btSign[i].gotoAndStop(0);
				SignTrue[i] = false;
			}
			bgBrankasOpen.Hide(true);
			bgDiamond.Hide(true);
			bgPianoKey3.Hide(true);
		}
		else
		{			
			if(_GameSaveLoad.GameData().itemState.diamond.useFor == "brankasOpen")
			{
				bgBrankasOpen.Hide(false);
				if(_GameSaveLoad.GameData().itemState.diamond.itemState != ItemState.NotObtainYet)
					bgDiamond.Hide(true);
				
				if(_GameSaveLoad.GameData().itemState.diamond.itemState != ItemState.NotObtainYet)
					bgDiamond.Hide(false);
				
				
				// Piano key 3 stays visible in the open box until it is obtained.
				if(_GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.NotObtainYet)
					bgPianoKey3.Hide(true);
				else if(_GameSaveLoad.GameData().itemState.pianokey3.itemState == ItemState.NotObtainYet)
					bgPianoKey3.Hide(false);
			}
			else if(_GameSaveLoad.GameData().itemState.diamond.useFor == "item_glass_cutter")
			{				
				// The diamond has been taken, so only the open box and a possibly remaining key
				// show.
				bgBrankasOpen.Hide(false);
				bgDiamond.Hide(true);
				if(_GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.NotObtainYet)
					bgPianoKey3.Hide(true);
			}
		}
		
		// Each pop-up is hidden for good once its contents are used up. Brankas goes once both the
		// diamond and pianokey3 are obtained. AnnieTable goes once a code result (codePaper or
		// codeBox2) exists and the sedative meat has been taken (Used1 or Used2).
		for(int j=0; j<popUp.Length; j++)
		{
			if(popUp[j].name == "PopUp Brankas")
			{
				if(_GameSaveLoad.GameData().itemState.diamond.itemState != ItemState.NotObtainYet 
					&& _GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.NotObtainYet)
			   	{
					popUp[j].Hide(true);
				}
			}
			else if(popUp[j].name == "PopUp AnnieTable")
			{
				if(_GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.NotObtainYet ||
					_GameSaveLoad.GameData().itemState.codeBox2.itemState != ItemState.NotObtainYet)
				{
					if(_GameSaveLoad.GameData().itemState.sedativemeat.itemState == ItemState.Used1 || 
						_GameSaveLoad.GameData().itemState.sedativemeat.itemState == ItemState.Used2)
					{
						popUp[j].Hide(true);
					} 
				}
			}
		}
		
		// An obtained code blank is given the target name "code", so `DropEvent` accepts it on the
		// code button. The change is saved immediately.
		if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Obtained)
		{
			_GameSaveLoad.GameData().itemState.codeBlank.useFor = "code";
			_GameSaveLoad.Save();
		}
		
		// The chair animation plays only on the first visit. Later visits place the chair straight
		// at its end position in world coordinates.
		if(_GameSaveLoad.GameData().udGeserKursiScene38 == false)
		{
			StartCoroutine(WaitKursiBergoyang());
		}
		else
		{
			bgAnimKursi.transform.position = new Vector3(-25, -165, 962);
		}
		
		// Clears the dial release guard and the sound baseline, so the first drag measures its
		// angle against 0.
		UdRelease = false;
		saveSudutSFX = 0;
	}

	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}

	/// <summary>
	/// Chooses the cursor and text box by the hovered object's name. The checks are separate ifs,
	/// so each name is tested against all of them.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
			showText.ShowTextBox("annie_living_room");
		}
		if(name == "PopUp AnnieTable")
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		if(name == "PopUp Brankas")
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		
		if(name == hogAnnieOffice.name)
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
			showText.ShowTextBox("HOG_Annie_Office");
		}
		
		if(name == "Prevent PopUp Click")
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		
		if(name == "sedativemeat" || name == "rotate")
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
	}

	/// <summary>
	/// Handles a click or drop on a pop-up button. When `interfaceController.objToDrag` is null the
	/// player clicked with nothing held, and a hint comment is shown. Otherwise the drop goes to
	/// `DropEvent`, which checks the held item.
	/// </summary>
	public override void CheckDropItem(IUIObject obj)
	{
		base.CheckDropItem(obj);
		if(obj.name == hogAnnieOffice.name)
		{
			if(interfaceController.objToDrag == null)
				LoadLevel(obj);
		}
		else if(obj.name == tableAnnie.name)
		{
			if(interfaceController.objToDrag == null)
			{
				// Table hints follow the chain in order: meat not yet placed, then pills
				// (suggested only once the meat is Used1), then the code step while either code
				// result is missing.
				if(_GameSaveLoad.GameData().itemState.meat.itemState == ItemState.Obtained || _GameSaveLoad.GameData().itemState.meat.itemState == ItemState.NotObtainYet)
				{
					showComment.ShowComment("place_something");
				}
				else if(_GameSaveLoad.GameData().itemState.sedativepills.itemState == ItemState.Obtained || _GameSaveLoad.GameData().itemState.sedativepills.itemState == ItemState.NotObtainYet)
				{
					if(_GameSaveLoad.GameData().itemState.meat.itemState == ItemState.Used1)
						showComment.ShowComment("place_sedative_pills");
					else
						showComment.ShowComment("place_something");
				}
				else if(_GameSaveLoad.GameData().itemState.sedativemeat.itemState != ItemState.NotObtainYet)
				{
					if(_GameSaveLoad.GameData().itemState.codeBox2.itemState == ItemState.NotObtainYet || _GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.NotObtainYet)
					{
						showComment.ShowComment("place_something");
					}
				}
			}
			else
				DropEvent(obj as UIButton);
		}
		else if(obj.name == "sedativepills")
		{
			if(interfaceController.objToDrag == null)
				showComment.ShowComment("need_stamp");
			else
				DropEvent(obj as UIButton);
		}
		else if(obj.name == "steak")
		{
			if(interfaceController.objToDrag == null)
				showComment.ShowComment("need_sedative");
			else
				DropEvent(obj as UIButton);
		}
		else if(obj.name == btNote.name)
		{
			// The note and code buttons give hints only before either code result exists. After
			// that a bare click does nothing.
			if(interfaceController.objToDrag == null)
			{
				if(_GameSaveLoad.GameData().itemState.codeBox2.itemState == ItemState.NotObtainYet && _GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.NotObtainYet)
				{
					showComment.ShowComment("need_pencil");
				}
			}
			else
				DropEvent(obj as UIButton);
		}
		else if(obj.name == "code")
		{
			if(interfaceController.objToDrag == null)
			{
				if(_GameSaveLoad.GameData().itemState.codeBox2.itemState == ItemState.NotObtainYet && _GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.NotObtainYet)
				{
					showComment.ShowComment("place_paper");
				}
			}
			else
				DropEvent(obj as UIButton);
		}
		else if(obj.name == "paper")
		{
			if(interfaceController.objToDrag == null)
				showComment.ShowComment("codebox_without_paper");
			else
				DropEvent(obj as UIButton);
		}
	}

	/// <summary>
	/// Applies a dropped item. `obj` is the target button, and `obj.Data` is the held inventory
	/// item, matched by its lower-cased name. Each branch advances the item states, consumes the
	/// item through `interfaceController.UsedItem`, and reveals the next pop-up button. Every
	/// branch then ends in the shared `Save` and `RefreshPopUpBlink`.
	/// `obj.transform.parent.parent.name` names the pop-up manager that owns the target.
	/// </summary>
	public override void DropEvent(UIButton obj)
	{
		string name = string.Empty;
		UIButton item = null;
		
		name = obj.name;
		item = obj.Data as UIButton;
		
		//bila nama item == item_codeblank && itemcodeblankcond = keambil && yang di check itu big_code
		if(item.name.ToLower() == "item_codeblank" && _GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Obtained && obj.name == "code")
			name = obj.name;
		
		if(name == obj.name)
		{
			// Meat on the table sets meat to Used1 and reveals a clickable steak. It also shrinks
			// the table collider to 100 by 100 at (40,-22), the same layout `SetPopUpDelegate`
			// restores for meat Used1.
			if(item.name.ToLower() == "item_meat")
			{
				//Hint
				HintSystem.RemoveThisHint("Scene 38,tableAnnie,PopUp AnnieTable");
				
				_GameSaveLoad.GameData().itemState.meat.itemState = ItemState.Used1;
				interfaceController.UsedItem(item, _GameSaveLoad.GameData().itemState.meat.useFor);
				
				bgSteak.Hide(false);
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "steak")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<BoxCollider>().center = new Vector3(47, 59, 0);
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(135, 103, 0);
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}
					else if(popUpButton[i].name == tableAnnie.name)
					{
						tableAnnie.GetComponent<BoxCollider>().enabled = true;
						tableAnnie.transform.localPosition = new Vector3(40, -22, -1);
						tableAnnie.GetComponent<BoxCollider>().size = new Vector3(100, 100, 1);
					}
				}				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(item.name.ToLower() == "item_sedative_pills")
			{
				//Hint
				HintSystem.RemoveThisHint("Scene 38,tableAnnie,PopUp AnnieTable");
				
				// Pills become Used1 and their button is revealed on the table, where the stamp
				// can be dropped on it.
				_GameSaveLoad.GameData().itemState.sedativepills.itemState = ItemState.Used1;
				interfaceController.UsedItem(item, _GameSaveLoad.GameData().itemState.sedativepills.useFor);
				
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "sedativepills")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
						popUpButton[i].GetComponent<BoxCollider>().center = new Vector3(10, 10, 0);
						popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(100, 100, 0);
						break;
					}
				}
			}
			else if(item.name.ToLower() == "item_stamp")
			{
				// Input stays locked and the cursor hidden until `WaitAnimStamp` finishes the
				// stamp animation.
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				
				//Hint
				HintSystem.RemoveThisHint("Scene 38,sedativepills,PopUp AnnieTable");
				
				// Pills move to Used2 and the stamp to Used1. The powder is then added to the
				// collected list before the animation hands it over.
				_GameSaveLoad.GameData().itemState.sedativepills.itemState = ItemState.Used2;
				_GameSaveLoad.GameData().itemState.stamp.itemState = ItemState.Used1;
				interfaceController.UsedItem(item, _GameSaveLoad.GameData().itemState.stamp.useFor);
				
				//Kasih Item pengganti inventory
				_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_sedativepowder");
				
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "stamp")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].GetComponent<Animation>().Play();
						break;
					}
				}
				StartCoroutine(WaitAnimStamp());
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(item.name.ToLower() == "item_sedativepowder")
			{
				//Hint
				HintSystem.RemoveThisHint("Scene 38,steak,PopUp AnnieTable");
				
				// Powder on the steak moves meat to Used2 and makes sedativemeat Obtained. The
				// steak button is then swapped for the sedativemeat button, which `GetItem` picks
				// up.
				_GameSaveLoad.GameData().itemState.meat.itemState = ItemState.Used2;
				_GameSaveLoad.GameData().itemState.sedativepowder.itemState = ItemState.Used1;
				
				_GameSaveLoad.GameData().itemState.sedativemeat.itemState = ItemState.Obtained;
				
				interfaceController.UsedItem(item);
				
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "sedativemeat")
					{
						popUpButton[i].Hide(false);
					}
					else if(popUpButton[i].name == "steak")
					{
						popUpButton[i].Hide(true);
					}
				}				
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(item.name.ToLower() == "item_codeblank")
			{
				// codeBlank Used1 marks this path. A later pencil then yields codeBox2 and returns
				// the pencil. The note shows frame 0.
				_GameSaveLoad.GameData().itemState.codeBlank.itemState = ItemState.Used1;
				interfaceController.UsedItem(item, _GameSaveLoad.GameData().itemState.codeBlank.useFor);
				
				//Hint
				HintSystem.RemoveThisHint("Scene 38,code,PopUp AnnieTable");
				
			    //Show note
			    for(int i = 0; i < popUpButton.Length; i++)
			    {
			        if(popUpButton[i].name == btNote.name)
			        {
			            btNote.Hide(false);
			            btNote.gotoAndStop(0);
			            popUpButton[i].AddInputDelegate(CheckOverDropItem);
			            popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			            break;
			        }
			    }
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(item.name.ToLower() == "item_codebox1")
			{
				// codebox1 sets codeBlank to Used2 rather than Used1. That value later makes the
				// pencil produce codePaper instead of codeBox2. The note shows frame 2.
				_GameSaveLoad.GameData().itemState.codeBlank.itemState = ItemState.Used2;
				
				_GameSaveLoad.GameData().itemState.codeBox1.itemState = ItemState.Used1;
				interfaceController.UsedItem(item, _GameSaveLoad.GameData().itemState.codeBox1.useFor);
				
				//Hint
				HintSystem.RemoveThisHint("Scene 38,code,PopUp AnnieTable");
				
			    //Show note
			    for(int i = 0; i < popUpButton.Length; i++)
			    {
			        if(popUpButton[i].name == btNote.name)
			        {
			            btNote.Hide(false);
			            btNote.gotoAndStop(2);
			            popUpButton[i].AddInputDelegate(CheckOverDropItem);
			            popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			            break;
			        }
			    }
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(item.name.ToLower() == "item_pencil")
			{
				// Input stays locked until `WaitAnimPencil` ends about 5.5 seconds later (0.5 + 4
				// + 1).
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				
				//Hint
				HintSystem.RemoveThisHint("Scene 38,note,PopUp AnnieTable");
				
				interfaceController.UsedItem(item, _GameSaveLoad.GameData().itemState.pencil.useFor);
				
				// The result depends on which code item was placed. codeBlank Used2 gives
				// codePaper aimed at "paper", and Used1 gives codeBox2 aimed at "wall".
				if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used2)
				{
					_GameSaveLoad.GameData().itemState.codePaper.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.codePaper.useFor = "paper";
				}	
				else if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used1)
				{
					_GameSaveLoad.GameData().itemState.codeBox2.itemState = ItemState.Obtained;
					_GameSaveLoad.GameData().itemState.codeBox2.useFor = "wall";
				}
				
				// On the codeBox2 path the pencil is added back to the collected list, so it
				// remains in the inventory after use.
				if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used2)
				{
					_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_codepaper");
				}
				else if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used1)
				{
					_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_codebox2");
					_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_pencil");
				}
				_GameSaveLoad.Save();
				
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "animPencil")
					{
						popUpButton[i].Hide(false);
						popUpButton[i].SetColor(new Color(1, 1, 1, 0));
						// Fades the pencil animation sprite from alpha 0 to 1 over 0.4 seconds,
						// before `WaitAnimPencil` plays it at 0.5 seconds.
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.By, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.4f, 0, null, nullSprite);
						break;
					}
				}
				StartCoroutine(WaitAnimPencil());
				RefreshPopUpBlink(obj.transform.parent.parent.name);
			}
			else if(item.name.ToLower() == "item_codepaper")
			{
				UIManager.instance.LockInput();
				CustomCursor.HideCursor(true);
				
				//Hint
				HintSystem.RemoveThisHint("Scene 38,paper,PopUp Brankas");
				
				// Code paper dropped on "paper" becomes Used1. From then on `SetPopUpDelegate`
				// shows "showpaper" and leaves the paper target without drop delegates.
				_GameSaveLoad.GameData().itemState.codePaper.itemState = ItemState.Used1;
				interfaceController.UsedItem(item, _GameSaveLoad.GameData().itemState.codePaper.useFor);
			  
				bgCodePaper.Hide(false);
				for(int i = 0; i < popUpButton.Length; i++)
				{
					if(popUpButton[i].name == "paper")
					{
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					}
					else if(popUpButton[i].name == "showpaper")
					{
						popUpButton[i].Hide(false);
						// The fade of 0.5 seconds ends in `MuncullinCodePaper`, which releases the
						// input lock taken above.
						FadeSprite.Do(popUpButton[i], EZAnimation.ANIM_MODE.By, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, MuncullinCodePaper);
					}
				}
			}
			
			// Shared tail of every matched branch. The state changes above are persisted here.
			_GameSaveLoad.Save();
			RefreshPopUpBlink(obj.transform.parent.parent.name);
		}
		else
			base.DropEvent(obj);
	}

	/// <summary>
	/// Picks up a clicked pop-up item, but not while another item is being dragged. The collider is
	/// disabled first so the same item cannot be collected twice. Each branch records the item as
	/// Obtained together with the target it is used on. The item is then hidden and the state
	/// saved.
	/// </summary>
	public override void GetItem(IUIObject obj)
	{
		if(interfaceController.objToDrag != null)
			return;
		
		base.GetItem(obj);
		UIButton item = obj as UIButton;
		
		itemToGetNow = obj as UIButton;
		itemToGetNow.GetComponent<BoxCollider>().enabled = false;
		
		string itemUseFor = string.Empty;

		if(itemToGetNow.name.ToLower() == "stamp")
		{
			//Hint
			HintSystem.RemoveThisHint("Scene 38,stamp,PopUp AnnieTable");
			
			itemUseFor = "sedativepills";
			interfaceController.GetItem(itemToGetNow, itemUseFor);
		
			bgStamp.Hide(true);
			
			_GameSaveLoad.GameData().itemState.stamp.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.stamp.useFor = itemUseFor;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
		}
		else if(itemToGetNow.name.ToLower() == "pencil")
		{
			//Hint
			HintSystem.RemoveThisHint("Scene 38,pencil,PopUp AnnieTable");
			
			itemUseFor = "note";
			interfaceController.GetItem(itemToGetNow, itemUseFor);
			
			bgPencil.Hide(true);
			
			_GameSaveLoad.GameData().itemState.pencil.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.pencil.useFor = itemUseFor;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
		}
		else if(itemToGetNow.name.ToLower() == "diamond")
		{
			//Hint
			HintSystem.RemoveThisHint("Scene 38,diamond,PopUp Brankas");
			
			// The diamond's `useFor` becomes "item_glass_cutter". `PreviousScene` and
			// `SetPopUpDelegate` read this value as "diamond taken from the open box".
			itemUseFor = "item_glass_cutter";
			interfaceController.GetItem(itemToGetNow, itemUseFor);
			
			_GameSaveLoad.GameData().itemState.diamond.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.diamond.useFor = itemUseFor;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
			bgDiamond.Hide(true);
			// Whichever of diamond or pianokey3 is taken second closes the Brankas pop-up and
			// hides it, since nothing is left inside.
			if(_GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.NotObtainYet)
			{
				ClosePopUp();
				for(int i=0; i<popUp.Length; i++)
				{
					if(popUp[i].name == "PopUp Brankas")
					{
						popUp[i].Hide(true);
						break;
					}
				}
			}
		}
		else if(itemToGetNow.name.ToLower() == "pianokey3")
		{
			//Hint
			HintSystem.RemoveThisHint("Scene 38,pianokey3,PopUp Brankas");
			
			itemUseFor = "emptyTuts3";
			interfaceController.GetItem(itemToGetNow, itemUseFor);
			
			_GameSaveLoad.GameData().itemState.pianokey3.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.pianokey3.useFor = itemUseFor;
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
			bgPianoKey3.Hide(true);
			if(_GameSaveLoad.GameData().itemState.diamond.itemState != ItemState.NotObtainYet)
			{
				ClosePopUp();
				for(int i=0; i<popUp.Length; i++)
				{
					if(popUp[i].name == "PopUp Brankas")
					{
						popUp[i].Hide(true);
						break;
					}
				}
			}
		}
		else if(itemToGetNow.name.ToLower() == "sedativemeat")
		{

			//Hint
			HintSystem.RemoveThisHint("Scene 38,sedativemeat,PopUp AnnieTable");
			
			itemUseFor = "dog";
			interfaceController.GetItem(obj as UIButton, itemUseFor);
		
			// Taking the sedative meat sets meat to Used3, which hides the room steak on the next
			// visit. Removing the table delegates ends all further drops on the table.
			_GameSaveLoad.GameData().itemState.meat.itemState = ItemState.Used3;
			_GameSaveLoad.GameData().itemState.sedativemeat.itemState = ItemState.Used1;
			_GameSaveLoad.GameData().itemState.sedativemeat.useFor = itemUseFor;
			
			obj.gameObject.GetComponent<UIButton>().Hide(true);
			RefreshPopUpBlink(obj.transform.parent.parent.name);
			
			bgSteak.Hide(true);	
			tableAnnie.GetComponent<BoxCollider>().enabled = false;
			
			tableAnnie.RemoveInputDelegate(CheckOverDropItem);
			tableAnnie.RemoveValueChangedDelegate(CheckDropItem);
			
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
			// The table pop-up is retired only if the code step is already done as well; otherwise
			// it stays open for the note.
			if(_GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.NotObtainYet ||
				_GameSaveLoad.GameData().itemState.codeBox2.itemState != ItemState.NotObtainYet)
			{
				ClosePopUp();
				for(int j=0; j<popUp.Length; j++)
				{
					if(popUp[j].name == "PopUp AnnieTable")
					{
						popUp[j].Hide(true);
						break;
					}
				}
			}
		}
		
		// `item` is the same object as `itemToGetNow`, so any clicked pop-up item is hidden here,
		// even if its name matched no branch above.
		item.Hide(true);
		_GameSaveLoad.Save();
	}

	public override void SetDelegate()
	{
		base.SetDelegate();
		// The hotspot is wired only while sedative pills are unobtained. `RemoveDelegate` still
		// removes both handlers unconditionally.
		if(_GameSaveLoad.GameData().itemState.sedativepills.itemState == ItemState.NotObtainYet)
		{
			hogAnnieOffice.SetInputDelegate(ChangeCursor);
			hogAnnieOffice.SetValueChangedDelegate(CheckDropItem);
		}
	}

	public override void RemoveDelegate()
	{
		base.RemoveDelegate();
		hogAnnieOffice.RemoveInputDelegate(ChangeCursor);
		hogAnnieOffice.RemoveValueChangedDelegate(CheckDropItem);
	}

	public override void ShowPopUp(IUIObject obj)
	{
		base.ShowPopUp(obj);
	}

	public override void SetPopUpDelegate()
	{
		base.SetPopUpDelegate();

		// The table accepts drops until the sedative meat is taken. With meat placed (Used1) the
		// collider is a 100 by 100 box at (40,-22); otherwise it is a 300 by 100 strip at
		// (-34,-61).
		if(_GameSaveLoad.GameData().itemState.sedativemeat.itemState != ItemState.Obtained &&
			_GameSaveLoad.GameData().itemState.sedativemeat.itemState != ItemState.Used1)
		{		
			if(_GameSaveLoad.GameData().itemState.meat.itemState == ItemState.Used1)
			{
				tableAnnie.GetComponent<BoxCollider>().enabled = true;
				tableAnnie.transform.localPosition = new Vector3(40, -22, -1);
				tableAnnie.GetComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			}
			else
			{
				tableAnnie.GetComponent<BoxCollider>().enabled = true;
				tableAnnie.transform.localPosition = new Vector3(-34, -61, -1);
				tableAnnie.GetComponent<BoxCollider>().size = new Vector3(300, 100, 1);
			}
			
			tableAnnie.AddInputDelegate(CheckOverDropItem);
			tableAnnie.AddValueChangedDelegate(CheckDropItem);			
		}
		
		// Each pop-up button is matched by name and set up from saved state every time a pop-up
		// opens. This makes the pop-ups agree with state changed elsewhere.
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "sedativemeat")
			{
				// Sedative meat shows only when the powder is Used1 and the meat is still
				// Obtained, not yet picked up.
				if(_GameSaveLoad.GameData().itemState.sedativepowder.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
				else if(_GameSaveLoad.GameData().itemState.sedativepowder.itemState == ItemState.Used1 &&
					_GameSaveLoad.GameData().itemState.sedativemeat.itemState != ItemState.Obtained)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "animPencil")
			{
				// Animation and powder sprites always start hidden. Only the stamp and pencil
				// sequences reveal them.
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "sedativepowder")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "sedativepills")
			{
				// Pills are clickable only while they lie on the table (Used1). After the stamp
				// they are Used2 and stay hidden.
				if(_GameSaveLoad.GameData().itemState.sedativepills.itemState != ItemState.Used1)
			   	{
					popUpButton[i].Hide(true);
				}
				else
				{
					popUpButton[i].GetComponent<BoxCollider>().center = new Vector3(10, 10, 0);
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(100, 100, 0);
				
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);
				}
			}
			else if(popUpButton[i].name == "steak")
			{
				popUpButton[i].GetComponent<BoxCollider>().center = new Vector3(47, 59, 0);
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(135, 103, 0);
				
				// Steak is clickable only while meat is Used1. The powder moves it to Used2, after
				// which it stays hidden.
				if(_GameSaveLoad.GameData().itemState.meat.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
				else
				{
					popUpButton[i].GetComponent<BoxCollider>().center = new Vector3(47, 59, 0);
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(135, 103, 0);
					
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);	
				}
			}
			else if(popUpButton[i].name == "stamp")
			{
				if(_GameSaveLoad.GameData().itemState.stamp.itemState != ItemState.NotObtainYet)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "pencil")
			{
				if(_GameSaveLoad.GameData().itemState.pencil.itemState != ItemState.NotObtainYet)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "code")
			{
				// The collider depth is set to -3 and the note's to -5, keeping their depths apart
				// because the two targets sit together on the table.
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(popUpButton[i].GetComponent<BoxCollider>().size.x, popUpButton[i].GetComponent<BoxCollider>().size.y, -3);
				// Before codeBox2 exists, the code target accepts drops unless code blank has
				// already been placed there (Used1).
				if(_GameSaveLoad.GameData().itemState.codeBox2.itemState == ItemState.NotObtainYet)
				{
					if(_GameSaveLoad.GameData().itemState.codeBlank.itemState != ItemState.Used1)
					{
						popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}
					else
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				}
				else if(_GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.NotObtainYet &&
					_GameSaveLoad.GameData().itemState.codeBox2.itemState == ItemState.NotObtainYet)
				{
					if(_GameSaveLoad.GameData().itemState.codeBlank.itemState != ItemState.Used2)
					{
						popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
					}	
					else
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				}
				else 
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
			}
			else if(popUpButton[i].name == btNote.name)
			{
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(popUpButton[i].GetComponent<BoxCollider>().size.x, popUpButton[i].GetComponent<BoxCollider>().size.y, -5);
				// Before codeBox2 exists, the note shows a frame that matches what was placed.
				// Frame 0 follows code blank (Used1) and frame 2 follows codebox1, and the note is
				// hidden once codePaper exists.
				if(_GameSaveLoad.GameData().itemState.codeBox2.itemState == ItemState.NotObtainYet)
				{
					if(_GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.NotObtainYet)
					{
						btNote.Hide(true);
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					}
			        else if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used1)
			        {
			            btNote.Hide(false);
			            popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			            btNote.gotoAndStop(0);
			        }
			        else if(_GameSaveLoad.GameData().itemState.codeBox1.itemState == ItemState.Used1)
			        {
			            btNote.Hide(false);
			            popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			            btNote.gotoAndStop(2);
			        }
			        else
			        {
						btNote.Hide(true);
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
				else if(_GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.NotObtainYet)
				{
					if(_GameSaveLoad.GameData().itemState.codeBox2.itemState != ItemState.NotObtainYet)
					{
						btNote.Hide(true);
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					}
			        else if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used2)
			        {
			            btNote.Hide(false);
			            popUpButton[i].GetComponent<BoxCollider>().enabled = true;
						popUpButton[i].AddInputDelegate(CheckOverDropItem);
						popUpButton[i].AddValueChangedDelegate(CheckDropItem);
			            btNote.gotoAndStop(2);
			        }
			        else
			        {
						btNote.Hide(true);
						popUpButton[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
				else 
				{
					btNote.Hide(true);
					popUpButton[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(popUpButton[i].name == "safetybox_open")
			{
				// While the dial is unsolved, the open-box sprite is hidden and pre-tinted to half
				// alpha. `WaitSafetyBox` later fades it in.
				if(_GameSaveLoad.GameData().itemState.diamond.useFor == string.Empty)
				{
					popUpButton[i].Hide(true);
					popUpButton[i].SetColor(new Color(1, 1, 1, 0.5f));
				}
			}
			else if(popUpButton[i].name == "diamond")
			{
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(100, 100, 0);
				// The diamond is shown only while the box is open and the diamond not yet taken.
				if(_GameSaveLoad.GameData().itemState.diamond.useFor != "brankasOpen")
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "pianokey3")
			{
				// Piano key 3 needs an opened box and is hidden again once obtained.
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(110, 207, 0);
				if(_GameSaveLoad.GameData().itemState.diamond.useFor == string.Empty)
				{
					popUpButton[i].Hide(true);
				}
				
				if(_GameSaveLoad.GameData().itemState.pianokey3.itemState != ItemState.NotObtainYet)
				{
					popUpButton[i].Hide(true);
				}
			}
			else if(popUpButton[i].name == "showpaper")
			{
				// "showpaper" displays the placed code paper, visible exactly when codePaper is
				// Used1.
				if(_GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.Used1)
				{
					popUpButton[i].Hide(true);
				}
				else if(_GameSaveLoad.GameData().itemState.codePaper.itemState == ItemState.Used1)
				{
					popUpButton[i].Hide(false);
				}
			}
			else if(popUpButton[i].name == "paper")
			{
				// The paper target takes drops until the code paper is placed on it.
				popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(400, 424.1f, 1);
				if(_GameSaveLoad.GameData().itemState.codePaper.itemState != ItemState.Used1)
				{
					popUpButton[i].GetComponent<BoxCollider>().enabled = true;
					popUpButton[i].AddInputDelegate(CheckOverDropItem);
					popUpButton[i].AddValueChangedDelegate(CheckDropItem);		
				}
			}
			else if(popUpButton[i].name == "rotate")
			{
				// While `diamond.useFor` is empty the dial is live, with a 120 by 120 collider and
				// `RotateIt` on input. Otherwise it is hidden.
				if(_GameSaveLoad.GameData().itemState.diamond.useFor == string.Empty || _GameSaveLoad.GameData().itemState.diamond.useFor == string.Empty)
				{
					popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(120, 120, 0);
					btRotate.GetComponent<BoxCollider>().enabled = true;
					btRotate.AddInputDelegate(RotateIt);
				}
				else
				{
					btRotate.Hide(true);
				}
			}
		}
	}

	public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
		// `popUpButton[0]` identifies the open pop-up by its manager's name, so `popUpButton` must
		// not be empty. Opening the table pop-up updates journal entry 20.
		if(popUpButton[0].transform.parent.parent.name == "PopUp AnnieTable Manager")
			interfaceController.UpdateJournal(20);
	}

	public override void RemovePopUpDelegate()
	{
		base.RemovePopUpDelegate();
		// Takes off every handler that `SetPopUpDelegate` added, so reopening a pop-up does not
		// stack duplicate delegates.
		for(int i = 0; i < popUpButton.Length; i++)
		{
			popUpButton[i].RemoveInputDelegate(ChangeCursor);
			popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
			popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			if(popUpButton[i].name == "rotate")
			{
				btRotate.RemoveInputDelegate(RotateIt);
			}
		}
		// The table is disabled when a pop-up closes. `SetPopUpDelegate` enables it again on the
		// next open if it is still needed.
		tableAnnie.GetComponent<BoxCollider>().enabled = false;
		tableAnnie.RemoveInputDelegate(CheckOverDropItem);
		tableAnnie.RemoveValueChangedDelegate(CheckDropItem);
	}

	public override void ClosePopUp()
	{
		base.ClosePopUp();
		// Closing the Brankas pop-up with the dial unsolved discards a partial attempt. The
		// indicators return to frame 0, the dial to index 0, and the rotation to zero.
		if(popUpButton[0].transform.parent.parent.name == "PopUp Brankas Manager")
		{
			//reset brankas
			if(_GameSaveLoad.GameData().itemState.diamond.useFor == string.Empty)
			{
				
				for(int i = 0; i < maxSign; i++)
				{
					SignTrue[i] = false;
					btSign[i].gotoAndStop(0);
				}
				crrSign = 0;
				btRotate.transform.rotation = Quaternion.identity;
			}
		}
	}

	public override void ClickEvent(IUIObject obj)
	{
		base.ClickEvent(obj);
	}
	
	public override void LoadLevel(string name)
	{
		// "Bottom Location" leads to "Scene 37". The hotspot leads to the hidden-object scene, but
		// only while sedative pills are unobtained.
		if(name == "Bottom Location")
		{
			loadName = "Scene 37";
			Application.LoadLevel(loadName);
		}
		else if(name == hogAnnieOffice.name)
		{
			if(_GameSaveLoad.GameData().itemState.sedativepills.itemState == ItemState.NotObtainYet)
			{
				CallHOG();
				loadName = "HOG Annie Office";
				Application.LoadLevel(loadName);
			}
		}
	}

	public override void PreventToNextLocation(IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	
	protected void RotateIt(ref POINTER_INFO ptr)
	{
		// Pointer handler for the dial. A press records the start angle, each drag turns the dial
		// by the change in pointer angle, and a release snaps the dial and checks the entry.
		switch(ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				// `RELEASE` and `RELEASE_OFF` can both arrive for one press, and the guard lets
				// only the first start the check. The argument 1 is replaced inside
				// `RotateReleased`.
				if(!UdRelease)
				{
					GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
					StartCoroutine("RotateReleased", 1);
					UdRelease = true;
				}
				break;
			case POINTER_INFO.INPUT_EVENT.PRESS:
				// A new press cancels a pending check by name. This works because the check was
				// started with the string overload of `StartCoroutine`.
				StopCoroutine("RotateReleased");
				UdRelease = false;
				
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
				// `origPos` is the press point. Subtracting half the screen size puts it in
				// centre-origin coordinates, so its angle can be taken against the dial position.
				lastPos = ptr.origPos;
				lastPos.x -= Screen.width/2;
				lastPos.y -= Screen.height/2;
				// `getDegree` measures from +x, and the -90 makes straight up read 0. For example,
				// a pointer directly above the dial gives 90 - 90 = 0.
				saveSudut = getDegree(btRotate.transform.position.x, btRotate.transform.position.y, lastPos.x, lastPos.y) - 90;
				break;
			case POINTER_INFO.INPUT_EVENT.DRAG:
				lastPos = ptr.devicePos;
				lastPos.x -= Screen.width/2;
				lastPos.y -= Screen.height/2;
				// Only the change since the last step is applied. For example, if `saveSudut` was
				// 10 and the pointer is now at 25, the dial turns by 15 degrees.
				sudutPutar = getDegree(btRotate.transform.position.x, btRotate.transform.position.y, lastPos.x, lastPos.y) - 90;
				sudutPutar -= saveSudut;
				
				btRotate.transform.Rotate(0, 0, sudutPutar);
				
				// The baseline moves to the current angle, so the next drag step rotates only by
				// new movement.
				saveSudut = getDegree(btRotate.transform.position.x, btRotate.transform.position.y, lastPos.x, lastPos.y) - 90;
				// A click sound plays each time the angle moves 36 degrees or more from the last
				// sound, which is one dial position.
				countSudut = Mathf.Abs(saveSudut - saveSudutSFX);
				if(countSudut >= 36)
				{
					interfaceController.PlaySFX("S38_RotateBrankas");
					saveSudutSFX = saveSudut;
				}
				break;
		}
	}
	
	protected float getDegree(float x1, float y1, float x2, float y2)
	{
		// Returns the angle in degrees of the vector from (x1,y1) to (x2,y2), between -180 and 180
		// and counterclockwise from +x. For example, (0,0) to (0,1) gives 90.
		return Mathf.Atan2(y2 - y1, x2 - x1) * 180 / Mathf.PI;
	}
	
	protected void MuncullinCodePaper(EZAnimation anim)
	{
		// Callback at the end of the code paper fade. It releases the lock taken in the
		// `item_codepaper` branch of `DropEvent`.
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);

		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;

		anim.nullifySprite();
	}
	
	protected void HideRotateObject(EZAnimation anim)
	{		
		// Callback at the end of the open-box fade. It removes the dial once the box shows open.
		btRotate.Hide(true);
		anim.nullifySprite();
	}
	
	IEnumerator RotateReleased(int pass)
	{
		// Rounds the dial to one of ten 36-degree positions. For example, z = 100 gives 2.78,
		// rounded to 3, and z = 350 gives 9.72, rounded to 10; the modulo then turns 10 into 0.
		pass = Mathf.RoundToInt(btRotate.transform.localEulerAngles.z/36);
		pass %= 10;
		
		saveSudut = btRotate.transform.eulerAngles.z;
		// Rotates by the target angle minus the current one, so the dial lands exactly on position
		// `pass` times 36.
		sudutPutar = (pass * 36) - saveSudut;
		btRotate.transform.Rotate(0, 0, sudutPutar);
		
		// The half-second wait lets a new press cancel this check through `StopCoroutine` before
		// the entry is judged.
		yield return new WaitForSeconds(0.5f);
		
		// `crrSign` is already past the last entry after a wrong entry or after six releases. The
		// check is then skipped and only the end-of-attempt step below runs.
		if(crrSign < maxSign)
		{
			SignTrue[crrSign] = false;
			
			// Each entry index expects one dial position, given by the cases below. For example,
			// index 0 counts as correct only when `pass` is 9.
			switch(crrSign)
			{
				case 0:	
					if(pass == 9)
					{
						SignTrue[crrSign] = true;
					}
				break;
				case 1:	
					if(pass == 8)
					{
						SignTrue[crrSign] = true;
					}
				break;
				case 2:	
					if(pass == 5)
					{
						SignTrue[crrSign] = true;
					}
				break;
				case 3:	
					if(pass == 4)
					{
						SignTrue[crrSign] = true;
					}
				break;
				case 4:	
					if(pass == 7)
					{
						SignTrue[crrSign] = true;
					}
				break;
				case 5:	
					if(pass == 3)
					{
						SignTrue[crrSign] = true;
					}
				break;
			}
			
			// A correct entry lights its indicator with frame 1 and the next release checks the
			// following index. A wrong entry shows frame 2.
			if(SignTrue[crrSign])
			{
				btSign[crrSign].gotoAndStop(1);
			}
			else if(!SignTrue[crrSign])
			{
				btSign[crrSign].gotoAndStop(2);
				// Jumping to 100 makes the increment below give 101, which is at least `maxSign`.
				// A wrong entry therefore ends the attempt at once, without waiting for the
				// remaining releases.
				crrSign = 100;
			}
		}
		// Six correct releases take `crrSign` to 6. Either way `WaitSafetyBox` then decides, with
		// input locked.
		crrSign++;
		//Check Rotate Passed
		if(crrSign >= maxSign)
		{
			UIManager.instance.LockInput();
			CustomCursor.HideCursor(true);
			StartCoroutine(WaitSafetyBox());
		}
	}
	
	IEnumerator WaitSafetyBox()
	{
		// After one second it opens the box if all six entries were right; otherwise it resets the
		// dial for a new attempt.
		yield return new WaitForSeconds(1);
		
		// `diamond.useFor` is set to "brankasOpen" first and cleared if any entry is false, so the
		// saved value records the result.
		_GameSaveLoad.GameData().itemState.diamond.useFor = "brankasOpen";
		for(int i = 0; i < maxSign; i++)
		{
			if(SignTrue[i] == false)
			{
				_GameSaveLoad.GameData().itemState.diamond.useFor = string.Empty;
				break;
			}
		}
			
		if(_GameSaveLoad.GameData().itemState.diamond.useFor == "brankasOpen")
		{
			//Remove Code Call Pass
			btRotate.RemoveInputDelegate(RotateIt);
			
			//Sound Open brankas
			interfaceController.PlaySFX("S38_BrankasOpen");
			
			//Hint
			HintSystem.RemoveThisHint("Scene 38,rotate,PopUp Brankas");
			
			for(int j = 0; j < popUpButton.Length; j++)
			{
				if(popUpButton[j].name == "safetybox_open")
				{
					popUpButton[j].Hide(false);
					// The open box fades in over 0.5 seconds. `HideRotateObject` then hides the
					// dial, and the diamond and key fade in beside it.
					FadeSprite.Do(popUpButton[j], EZAnimation.ANIM_MODE.By, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, HideRotateObject);
					RefreshPopUpBlink(popUpButton[j].transform.parent.parent.name);
				}
				else if(popUpButton[j].name == "pianokey3")
				{
					popUpButton[j].Hide(false);
					FadeSprite.Do(popUpButton[j], EZAnimation.ANIM_MODE.By, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, nullSprite);
				}
				else if(popUpButton[j].name == "diamond")
				{
					popUpButton[j].Hide(false);
					FadeSprite.Do(popUpButton[j], EZAnimation.ANIM_MODE.By, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0, null, nullSprite);
				}
			}
			// The room background mirrors the opened box.
			bgBrankasOpen.Hide(false);
			bgDiamond.Hide(false);
			bgPianoKey3.Hide(false);
		}
		else if(_GameSaveLoad.GameData().itemState.diamond.useFor == string.Empty)
		{
			// Same reset as in `ClosePopUp`: blank indicators, entry index 0 and zero rotation.
			for(int i = 0; i < maxSign; i++)
			{
				SignTrue[i] = false;
				btSign[i].gotoAndStop(0);
			}
			crrSign = 0;
			btRotate.transform.rotation = Quaternion.identity;
		}
		_GameSaveLoad.Save();
		
		if(_GameSaveLoad.GameData().itemState.diamond.useFor == "brankasOpen")
		{
			// On success input stays locked another half second, until the 0.5-second fades have
			// finished.
			yield return new WaitForSeconds(0.5f);
		}
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	IEnumerator WaitAnimStamp()
	{
		// Waits 3.3 seconds for the stamp animation. The pills and stamp are then hidden, and the
		// powder is handed to the inventory, aimed at "steak".
		yield return new WaitForSeconds(4f - 0.7f);
		
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "sedativepills")
			{
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "stamp")
			{
				popUpButton[i].GetComponent<Animation>().Stop();
				popUpButton[i].Hide(true);
			}
			else if(popUpButton[i].name == "sedativepowder")
			{
				// `interfaceController.GetItem` takes the "sedativepowder" pop-up button as the
				// item being collected, and its state is then marked Obtained with target "steak".
				interfaceController.GetItem(popUpButton[i], "steak");
				
				_GameSaveLoad.GameData().itemState.sedativepowder.itemState = ItemState.Obtained;
				_GameSaveLoad.GameData().itemState.sedativepowder.useFor = "steak";
			}
		}
		
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	IEnumerator WaitAnimPencil()
	{
		// Waits out the 0.4-second fade started in `DropEvent` before playing the pencil
		// animation, then lets it run for 4 seconds.
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "animPencil")
			{
				popUpButton[i].GetComponent<Animation>().Play();
				break;
			}
		}
		yield return new WaitForSeconds(4f);
		
		// Repeats the result state set in `DropEvent` and moves the note to its written frame: 1
		// for codePaper, 3 for codeBox2.
		if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used2)
		{
	        btNote.Hide(false);
	        btNote.gotoAndStop(1);
	        
			_GameSaveLoad.GameData().itemState.codePaper.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.codePaper.useFor = "paper";
		}
		else if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used1)
		{
	        btNote.Hide(false);
	        btNote.gotoAndStop(3);
			
			_GameSaveLoad.GameData().itemState.codeBox2.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.codeBox2.useFor = "wall";
		}
		_GameSaveLoad.Save();
		
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == "animPencil")
			{
				popUpButton[i].GetComponent<Animation>().Stop();
				popUpButton[i].Hide(true);
				break;
			}
		}
		
		// After one more second the result items are handed to the inventory.
		yield return new WaitForSeconds(1);
		
		UIButton item;
		if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used2)
		{
			// A temporary copy of the inventory prefab is created off-screen at x = -300, renamed
			// and passed to `interfaceController.GetItem`. It is then destroyed and unused assets
			// are unloaded.
			item = Instantiate( Resources.Load("Inventory Item/item_codepaper", typeof(UIButton)),new Vector3(-300, 0, 0), Quaternion.identity) as UIButton;
			item.name = "codePaper";
			interfaceController.GetItem(item, "paper");
			Destroy(item.gameObject);
			Resources.UnloadUnusedAssets();
		}
		else if(_GameSaveLoad.GameData().itemState.codeBlank.itemState == ItemState.Used1)
		{
			item = Instantiate( Resources.Load("Inventory Item/item_codebox2", typeof(UIButton)),new Vector3(-300, 0, 0), Quaternion.identity) as UIButton;
			item.name = "codeBox2";
			interfaceController.GetItem(item, "wall");
			Destroy(item.gameObject);
			Resources.UnloadUnusedAssets();
			
			// On the codeBox2 path the pencil is handed back the same way, with target "note".
			item = null;
			item = Instantiate( Resources.Load("Inventory Item/item_pencil", typeof(UIButton)),new Vector3(-300, 0, 0), Quaternion.identity) as UIButton;
			item.name = "pencil";
			interfaceController.GetItem(item, "note");
			Destroy(item.gameObject);
			Resources.UnloadUnusedAssets();
		}
		_GameSaveLoad.Save();
		
		// The note is hidden and the code step closed, so neither target takes further drops.
		for(int i = 0; i < popUpButton.Length; i++)
		{
			if(popUpButton[i].name == btNote.name)
			{
				btNote.Hide(true);
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
			}
			else if(popUpButton[i].name == "code")
			{
				popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
				popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
				popUpButton[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
		
		//clear popup
		if(_GameSaveLoad.GameData().itemState.sedativemeat.itemState == ItemState.Used1 || _GameSaveLoad.GameData().itemState.sedativemeat.itemState == ItemState.Used2)
		{
			// If the sedative meat was taken first, the table has nothing left and its pop-up is
			// retired.
			ClosePopUp();
			
			for(int j=0; j<popUp.Length; j++)
			{
				if(popUp[j].name == "PopUp AnnieTable")
				{
					popUp[j].Hide(true);
					break;
				}
			}
		}
		// Ends the input lock taken in the `item_pencil` branch of `DropEvent`.
		UIManager.instance.UnlockInput();
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
	}
	
	IEnumerator WaitKursiBergoyang()
	{
		// After one second the chair animation plays once. The flag is saved, so later visits
		// place the chair at its end position in `PreviousScene`.
		yield return new WaitForSeconds(1f);
		bgAnimKursi.Play();
		
		_GameSaveLoad.GameData().udGeserKursiScene38 = true;
		_GameSaveLoad.Save();
	}
}
