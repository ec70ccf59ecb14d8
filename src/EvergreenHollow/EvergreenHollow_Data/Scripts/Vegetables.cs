/*
 * Runs a hidden-object scene where the player clicks ten carrots and ten tomatoes. SetDelegate
 * wires the twenty buttons. It then replays the saved list of clicked names to recount what is
 * left, hide those buttons and rewrite the localized instruction text. Each click decrements a
 * shared counter, appends the button name to the saved list, edits the count shown in that same
 * text, fades the button out and calls CheckWin, which grants both items once both counters reach
 * zero. CallHint picks the first unclicked name and flies the hint particles to it through three
 * chained animation callbacks.
 */
using UnityEngine;
using System.Collections;

public class Vegetables : SceneBase
{
    /// <summary>
    /// Remaining counts. They start at maxBtVege and drop by one for each saved or clicked item.
    /// The instruction text embeds the current count, so these must stay in step with it for the
    /// Replace calls to match.
    /// </summary>
    protected int FoundTomato, FoundCarrot;
    protected UIButton objectClick, objHintToFind;
	protected AnimatePosition animateHintMove;
	protected AnimateRotationEuler animateHintRot;
	protected int rotateDirection;
	/// <summary>
	/// Sized from maxBtVege. Because that field is static, its initializer has already run when
	/// these instance initializers run, so both arrays hold 10 slots.
	/// </summary>
	protected UIButton[] bt_Carrot = new UIButton[maxBtVege];
	protected UIButton[] bt_Tomato = new UIButton[maxBtVege];
	protected static int maxBtVege = 10;
	/// <summary>
	/// Prefix for GameObject.Find. The buttons must sit beneath this path and be named
	/// Carrot_1..Carrot_10 and Tomato_1..Tomato_10, or Find returns null and the GetComponent call
	/// throws.
	/// </summary>
	protected string FindPath = "HOG Vegetables/Background Manager/Panel Background/Item/";

    #region HOGACTION

    public override void SetGameMode()
    {
        GlobalDefines.Instance.GAME_MODE = GameMode.onHOG;
    }

    public override void SetDelegate()
    {
        CustomCursor.HideCursor(false);
        for (int i = 0; i < nextLocation.Length; i++)
        {
            nextLocation[i].SetInputDelegate(ChangeCursor);
            nextLocation[i].SetValueChangedDelegate(LoadLevel);
        }
		for (int i = 0; i<maxBtVege; i++) 
		{
			// Index i maps to name suffix i+1, so slot 0 is Carrot_1.
			bt_Carrot[i] = GameObject.Find(FindPath+"Carrot_"+(i+1)).GetComponent<UIButton>();
			bt_Carrot[i].SetValueChangedDelegate(KlikCarrot);
			
			bt_Tomato[i] = GameObject.Find(FindPath+"Tomato_"+(i+1)).GetComponent<UIButton>();
			bt_Tomato[i].SetValueChangedDelegate(KlikTomat);
		}
		
		// Counts start full and are reduced by the saved progress below, so a reloaded scene
		// resumes where the player left off.
		FoundTomato = maxBtVege;
		FoundCarrot = maxBtVege;
		//Find x Tomatoes and x Carrots
		if(Module.GetItemCount(_GameSaveLoad.GameData().miniGameState.vegetables) > 0)
		{
			// GetItemPos is 1-based, and each saved entry is a button name classified by its
			// prefix. Example: saved names Tomato_2, Carrot_5 and Tomato_7 give FoundTomato 8 and
			// FoundCarrot 9.
			for (int i = 0; i < Module.GetItemCount(_GameSaveLoad.GameData().miniGameState.vegetables); i++)
            {				
				// Tomatoes
				if(Module.GetItemPos(_GameSaveLoad.GameData().miniGameState.vegetables,i+1).Contains("Tomato_"))
				{
					FoundTomato -= 1;
					
				}
				// Carrots
				else if(Module.GetItemPos(_GameSaveLoad.GameData().miniGameState.vegetables,i+1).Contains("Carrot_"))
				{
					FoundCarrot -= 1;
				}
			}
			
			// Tomatoes
			if(FoundTomato > 1)
			{
				// At this point the text still holds the initial "10 Tomatoes" phrase, so that is
				// what gets replaced. It takes the plural above one, is removed at zero, and takes
				// the singular at exactly one (9 found gives "1 Tomato").
				interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("10")+" "+TextManager.GetText("Tomatoes"),TextManager.GetText(FoundTomato.ToString())+" "+TextManager.GetText("Tomatoes"));
			}
			else if (FoundTomato == 0)
			{
				interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("10")+" "+TextManager.GetText("Tomatoes"),string.Empty);
			}
			else
			{
				interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("10")+" "+TextManager.GetText("Tomatoes"),TextManager.GetText(FoundTomato.ToString())+" "+TextManager.GetText("Tomato"));
			}
			
			// Carrots
			if(FoundCarrot > 1)
			{
				interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("10")+" "+TextManager.GetText("Carrots"),TextManager.GetText(FoundCarrot.ToString())+" "+TextManager.GetText("Carrots"));
			}
			else if (FoundCarrot == 0)
			{
				interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("10")+" "+TextManager.GetText("Carrots"),string.Empty);
			}
			else
			{
				interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("10")+" "+TextManager.GetText("Carrots"),TextManager.GetText(FoundCarrot.ToString())+" "+TextManager.GetText("Carrot"));
			}
			
			for (int i = 0; i < Module.GetItemCount(_GameSaveLoad.GameData().miniGameState.vegetables); i++)
            {
				// Hides every previously clicked button so it cannot be clicked and counted a
				// second time.
				GameObject.Find(Module.GetItemPos(_GameSaveLoad.GameData().miniGameState.vegetables,i+1)).GetComponent<UIButton>().Hide(true);
			}
			
			// Once one kind is done, the joining word is removed. Once both are done, the Find
			// word goes too.
			if(FoundCarrot == 0 || FoundTomato == 0)
			{
				interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("And"),string.Empty);
			}
			
			if(FoundCarrot == 0 && FoundTomato == 0)
			{
				interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("Find"),string.Empty);
			}
		}
		
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
    }
    #endregion
    #region HOVERCURSOR

    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location") GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
    }
    #endregion



	#region ACTIONKLIK
    /// <summary>
    /// After the decrement, the text still shows the old count, FoundCarrot+1, so that phrase is
    /// replaced. Example: going from 2 to 1 swaps "2 Carrots" for "1 Carrot", and going from 1 to 0
    /// removes "1 Carrot" and the joining word. The name is saved at once so SetDelegate can
    /// rebuild this state on reload.
    /// </summary>
    protected void KlikCarrot(IUIObject obj)
    {
		FoundCarrot -= 1;
		_GameSaveLoad.GameData().miniGameState.vegetables = Module.AddItem(_GameSaveLoad.GameData().miniGameState.vegetables, obj.name);
		_GameSaveLoad.Save();
		
		// Carrots
		if(FoundCarrot <= 0)
		{
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText((FoundCarrot+1).ToString())+" "+TextManager.GetText("Carrot"),string.Empty);
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("And"),string.Empty);
		}
		else if (FoundCarrot == 1)
		{
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText((FoundCarrot+1).ToString())+" "+TextManager.GetText("Carrots"),TextManager.GetText(FoundCarrot.ToString())+" "+TextManager.GetText("Carrot"));
		}
		else
		{
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText((FoundCarrot+1).ToString())+" "+TextManager.GetText("Carrots"),TextManager.GetText(FoundCarrot.ToString())+" "+TextManager.GetText("Carrots"));
		}
		
		if(FoundCarrot == 0 && FoundTomato == 0)
		{
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("Find"),string.Empty);
		}
		
		// The collider is disabled so the fading button cannot be counted again. The 0.5 s fade
		// matches the 0.5 s wait in HideObjectNow before the button is hidden.
		objectClick = (UIButton)obj;
		interfaceController.PlaySFX("S35_UseGardenShear");
        // Spawns the particle effect at the button's local x/y with a fixed depth of 963.
        Instantiate(Resources.Load("MiniGames/Vegetables/ParticleObj", typeof(PackedSprite)), new Vector3(objectClick.transform.localPosition.x, objectClick.transform.localPosition.y, 963f), Quaternion.identity);
        FadeSprite.Do(objectClick, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0), EZAnimation.linear, 0.5f, 0f, null, null);
        objectClick.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(HideObjectNow(objectClick));
        CheckWin();
    }
	
	/// <summary>
	/// Same steps as KlikCarrot, using the Tomato and Tomatoes text keys, in the same order of
	/// save, text update, effects and CheckWin.
	/// </summary>
	protected void KlikTomat(IUIObject obj)
    {
		FoundTomato -= 1;
		_GameSaveLoad.GameData().miniGameState.vegetables = Module.AddItem(_GameSaveLoad.GameData().miniGameState.vegetables, obj.name);
		_GameSaveLoad.Save();
		
		// Tomatoes
		if(FoundTomato <= 0)
		{
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText((FoundTomato+1).ToString())+" "+TextManager.GetText("Tomato"),string.Empty);
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("And"),string.Empty);
		}
		else if (FoundTomato == 1)
		{
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText((FoundTomato+1).ToString())+" "+TextManager.GetText("Tomatoes"),TextManager.GetText(FoundTomato.ToString())+" "+TextManager.GetText("Tomato"));
		}
		else
		{
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText((FoundTomato+1).ToString())+" "+TextManager.GetText("Tomatoes"),TextManager.GetText(FoundTomato.ToString())+" "+TextManager.GetText("Tomatoes"));
		}
		
		if(FoundCarrot == 0 && FoundTomato == 0)
		{
			interfaceController.find10.Text = interfaceController.find10.Text.Replace(TextManager.GetText("Find"),string.Empty);
		}
		
		objectClick = (UIButton)obj;
		interfaceController.PlaySFX("S35_UseGardenShear");
        Instantiate(Resources.Load("MiniGames/Vegetables/ParticleObj", typeof(PackedSprite)), new Vector3(objectClick.transform.localPosition.x, objectClick.transform.localPosition.y, 963f), Quaternion.identity);
        FadeSprite.Do(objectClick, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0), EZAnimation.linear, 0.5f, 0f, null, null);
        objectClick.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(HideObjectNow(objectClick));
        CheckWin();
    }
	
	/// <summary>
	/// Both counters must be at or below zero. On a win, both items become Obtained with the same
	/// useFor tag and are appended to the collected list, and the game is saved before
	/// MinigameFinished runs.
	/// </summary>
	protected void CheckWin()
	{
		if(FoundCarrot <= 0 && FoundTomato <= 0)
        {
			GlobalDefines.Instance.FINISH_MG = true;
            HintSystem.RemoveThisHint("Scene 28,HOG Vegetables,");
            _GameSaveLoad.GameData().itemState.tomatoes.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.tomatoes.useFor = "NeedCuttingBoard";
			_GameSaveLoad.GameData().itemState.carrots.itemState = ItemState.Obtained;
			_GameSaveLoad.GameData().itemState.carrots.useFor = "NeedCuttingBoard";
			_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected,"item_tomatoes");
			_GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected,"item_carrots");
			_GameSaveLoad.Save();
			
			MinigameFinished();
        }
	}
	#endregion

    #region TRANSITION

    /// <summary>
    /// Goes back to the scene recorded as previous, restoring game mode, the cursor and the journal
    /// and menu colliders.
    /// </summary>
    public override void LoadLevel(string name)
    {
        GlobalDefines.Instance.GAME_MODE = GameMode.onGame3;
        interfaceController.StopAllCoroutines();
        interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
        interfaceController.interfaceManager.Dismiss();
        interfaceController.journal.GetComponent<BoxCollider>().enabled = true;
        interfaceController.menu.GetComponent<BoxCollider>().enabled = true;
        CustomCursor.HideCursor(false);
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
        Application.LoadLevel(loadName);
    }
    #endregion
	
	private IEnumerator HideObjectNow(UIButton obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.Hide(true);
    }
	
	/// <summary>
	/// Starts from all twenty names and cuts out each saved one, then targets the first name left,
	/// so carrots come before tomatoes. Example: with Carrot_1 and Carrot_2 saved, the hint goes to
	/// Carrot_3.
	/// </summary>
	public override void CallHint()
    {
        interfaceController.parHintParent.transform.localPosition = new Vector3(420f, -381f, -61);
		
		string ListObjekKlik = "Carrot_1,Carrot_2,Carrot_3,Carrot_4,Carrot_5,Carrot_6,Carrot_7,Carrot_8,Carrot_9,Carrot_10," +
				"Tomato_1,Tomato_2,Tomato_3,Tomato_4,Tomato_5,Tomato_6,Tomato_7,Tomato_8,Tomato_9,Tomato_10";
		
		if(_GameSaveLoad.GameData().miniGameState.vegetables != string.Empty)
		{
			for (int i = 0; i < Module.GetItemCount(_GameSaveLoad.GameData().miniGameState.vegetables); i++)
			{
				ListObjekKlik = Module.CutText(ListObjekKlik,Module.GetItemPos(_GameSaveLoad.GameData().miniGameState.vegetables,i+1));
			}
		}
		
		
		string TextTarget = Module.GetItemPos(ListObjekKlik,1);
		objHintToFind = GameObject.Find(TextTarget).GetComponent<UIButton>();

        for (int i = 0; i < interfaceController.parHintMove.Length; i++)
            interfaceController.parHintMove[i].emit = true;

        interfaceController.PlaySFX("HintTrigger");
        // Moves the particle parent to the target's x/y over 1 s while keeping its own z.
        // HintOnDestination then spins it, HintSecondDestination spins it again, and
        // HintRotationFinished stops the emitters.
        animateHintMove = AnimatePosition.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(objHintToFind.transform.localPosition.x, objHintToFind.transform.localPosition.y, interfaceController.parHintParent.transform.localPosition.z), EZAnimation.linear, 1.0f, 0f, null, HintOnDestination);
	}
	
	private void HintOnDestination(EZAnimation anim)
    {
        rotateDirection = Random.Range(0, 2);
        if (rotateDirection == 0)
            rotateDirection = -1;

        rotateDirection = 1;

        // Turns a full 360 degrees about Z over 0.5 s, scaled by rotateDirection.
        animateHintRot = AnimateRotationEuler.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.zero, rotateDirection * Vector3.forward * 360f, EZAnimation.linear, 0.5f, 0f, null, HintSecondDestination);
    }

    private void HintSecondDestination(EZAnimation anim)
    {
        animateHintRot = AnimateRotationEuler.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, rotateDirection * Vector3.forward * 360f, EZAnimation.linear, 0.5f, 0f, null, HintRotationFinished);
    }

    private void HintRotationFinished(EZAnimation anim)
    {
        for (int i = 0; i < interfaceController.parHintMove.Length; i++)
            interfaceController.parHintMove[i].emit = false;
    }
}
