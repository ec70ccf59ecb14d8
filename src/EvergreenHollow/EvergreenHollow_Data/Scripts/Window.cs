/*
 * Runs a fishing mini-game that fetches a key through a window. Until the fishing rod is dropped
 * on the window, the scene takes drag-and-drop. The drop marks the rod as used, saves, and
 * switches to aiming, where LateUpdate moves a target to each click. A click while the target
 * rests in a fixed area, or the Skip button, plays the rod animation through CallParticleSolve and
 * WaitAnimFishingRod. That hands the key to GetItem, which returns to the previous scene after
 * three seconds. The shared sequence field gates aiming: 150 enables it and 0 ends it.
 */
using UnityEngine;
using System.Collections;

public class Window : SceneBase
{
	public UIButton target;
    public UIButton rod;
    public UIButton bait1;
    public UIButton bait2;
    public UIButton itemHutKey;

    public UIButton checkDropFishingRod;
    public UIButton popUpWindow;

    protected bool targetMode;
    protected Vector3 startLerp, endLerp;
    protected AnimatePosition animPosTarget;
    protected float lerpTime = 5f;

    #region HOGACTON
    public override void SetGameMode()
    {
        base.SetGameMode();
		itemHutKey.Hide(false);
		GlobalDefines.Instance.ON_MINIGAME_WINDOW = true;
        // Used1 means the rod was dropped on an earlier visit, so the drop zone is hidden and the
        // scene opens straight into the mini-game. Otherwise the drop zone gets an enlarged 300 by
        // 500 collider and drag handlers.
        if (_GameSaveLoad.GameData().itemState.fishingRod.itemState == ItemState.Used1)
        {
			checkDropFishingRod.GetComponent<BoxCollider>().enabled = false;
            checkDropFishingRod.Hide(true);
            popUpWindow.Hide(true);
            GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
        }
        else
        {
			checkDropFishingRod.Hide(false);
			checkDropFishingRod.GetComponent<BoxCollider>().enabled = true;
			checkDropFishingRod.GetComponent<BoxCollider>().size = new Vector3(300f,500f,0f);
			checkDropFishingRod.SetInputDelegate(CheckOverDropItem);
			checkDropFishingRod.SetValueChangedDelegate(CheckDropItem);
			GlobalDefines.Instance.GAME_MODE = GameMode.onGame1;
		}
        interfaceController.beginBringInUI = false;
        // SetDelegate and RemoveDelegate wire slots 1 and 2, so these lookups must run before
        // them.
        nextLocation[1] = GameObject.Find("Back").GetComponent<UIButton>();
        nextLocation[2] = GameObject.Find("Skip").GetComponent<UIButton>();
    }

    public override void PreviousScene()
    {
        interfaceController.beginBringInUI = true;
    }

    public override void SetDelegate()
    {
        CustomCursor.HideCursor(false);
		nextLocation[0].SetInputDelegate(ChangeCursor);
        nextLocation[0].SetValueChangedDelegate(LoadLevel);
        nextLocation[1].SetValueChangedDelegate(LoadLevel);
        nextLocation[2].SetValueChangedDelegate(CheckSkip);

        // Restores aiming on re-entry: the target is centred on x/y, the cursor is hidden,
        // sequence is set to 150, and help opens after 0.2 s.
        if (_GameSaveLoad.GameData().itemState.fishingRod.itemState == ItemState.Used1)
        {
            GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
            nextLocation[0].Hide(true);
            interfaceController.SwitchGameMode();

            Invoke("CallHelpForMG", 0.2f);

            target.Hide(false); //if need target
            target.transform.localPosition = new Vector3(0f, 0f, target.transform.localPosition.z);
            targetMode = true;
            CustomCursor.HideCursor(true);
            sequence = 150;
        }
    }

    public override void RemoveDelegate()
    {
        nextLocation[0].RemoveInputDelegate(ChangeCursor);
        nextLocation[0].RemoveValueChangedDelegate(LoadLevel);
        nextLocation[1].RemoveValueChangedDelegate(LoadLevel);
        nextLocation[2].RemoveValueChangedDelegate(CheckSkip);
    }

    public override void CheckDropItem(IUIObject obj)
    {
        base.CheckDropItem(obj);

        // With nothing dragged, clicking the window only shows a comment, and only before the rod
        // is used. A drag in progress goes to DropEvent.
        if (obj.name == "BackgroundWindow"){
            if (interfaceController.objToDrag == null)
            {
                if (_GameSaveLoad.GameData().itemState.fishingRod.itemState != ItemState.Used1)
                    showComment.ShowComment("item_hutkey_without_rod");
            }
            else DropEvent((UIButton)obj);
        }
    }

    public override void DropEvent(UIButton obj)
    {
        string objKlikName = string.Empty;
        UIButton objDragged = null;

        objKlikName = obj.name;
        // The dragged item travels in the button's Data. Only the fishing rod is handled here, and
        // any other item goes to the base handler.
        objDragged = obj.Data as UIButton;

        if (objKlikName == obj.name && objDragged.name.ToLower() == "item_fishingrod")
        {
            // Saved at once so a later visit takes the Used1 branches in SetGameMode and
            // SetDelegate.
            _GameSaveLoad.GameData().itemState.fishingRod.itemState = ItemState.Used1;
            _GameSaveLoad.Save();
            interfaceController.UsedItem(objDragged);

            target.Hide(false); //if need target
            target.transform.localPosition = new Vector3(0f, 0f, target.transform.localPosition.z);
            targetMode = true;
            sequence = 150;

            nextLocation[0].Hide(true);
            Invoke("CallHelpForMG", 0.2f);
            GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
            interfaceController.SwitchGameMode();
            popUpWindow.Hide(true);

            RefreshBlink();
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
            CustomCursor.HideCursor(true);
        }
        else
            base.DropEvent(obj);
    }

    private void CheckSkip(IUIObject obj)
    {
        CallParticleSolve();
    }

    /// <summary>
    /// Input stays locked until WaitAnimFishingRod unlocks it. Setting sequence to 0 stops
    /// LateUpdate from reacting to clicks while the rod plays.
    /// </summary>
    private void CallParticleSolve()
    {
        UIManager.instance.LockInput();
        HintSystem.RemoveThisHint("Scene 5,hutkey,PopUp Window");
        sequence = 0;
        target.Hide(true);
        rod.Hide(false);
        bait1.Hide(false);
        bait2.Hide(false);
        target.Hide(true);
        rod.GetComponent<Animation>().Play();
        itemHutKey.GetComponent<Animation>().Play();
        StartCoroutine(WaitAnimFishingRod());
    }

    /// <summary>
    /// Started by GetItem. The 3 s delay lets the finish particles and sound play before the scene
    /// changes.
    /// </summary>
    private IEnumerator WaitAWhileToChangeLevel()
    {
        yield return new WaitForSeconds(3f);
        UIManager.instance.UnlockInput();
        LoadLevel(nextLocation[0], true);
    }

    #endregion
    #region HOVERCURSOR

    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("old_house_outside");
        }
    }

    #endregion
    #region TRANSITION

    public override void LoadLevel(string name)
    {
        GlobalDefines.Instance.GAME_MODE = GameMode.onGame10;
        interfaceController.StopAllCoroutines();
        interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
        interfaceController.interfaceManager.Dismiss();
        loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
        Application.LoadLevel(loadName);
    }
    #endregion
    #region UPDATEFUNCTION

    private void LateUpdate()
    {
        if (sequence == 100)
        {
        }
        else if (sequence == 150)
        {
            // Clicks are ignored while either help step is active.
            if (sequenceMGHelp == 0 && sequenceMGHelp2 == 0)
                if (Input.GetMouseButtonDown(0))
                {
                    // The hit test uses where the target sits before this click moves it, so
                    // success needs it already resting inside x 100..200, y -150..-90. The key is
                    // only saved later, by GetItem.
                    if (target.transform.position.x > 100f)
                        if (target.transform.position.x < 200f)
                            if (target.transform.position.y > -150f)
                                if (target.transform.position.y < -90f)
                                {
                                    _GameSaveLoad.GameData().itemState.hutKey.itemState = ItemState.Obtained;
                                    _GameSaveLoad.GameData().itemState.hutKey.useFor = "Up1 Location";
                                    _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_hutkey");
                                    interfaceController.PlaySFX("S5_TargetDrop");
                                    RefreshBlink();
                                    CallParticleSolve();
                                    sequence = 0;
                                }

                    // A running move is stopped first so two animations never drive the target at
                    // once.
                    if (animPosTarget != null)
                    {
                        animPosTarget.Stop();
                        animPosTarget = null;
                    }
                    // Converts the mouse position to screen-centred coordinates. Example: on a
                    // 1024 by 768 screen, a click at (612, 300) sends the target to (100, -84)
                    // over 1 s with exponential easing.
                    animPosTarget = AnimatePosition.Do(target.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2, -4f), EZAnimation.expOut, 1f, 0f, null, nullSprite);
                }
        }
        else if (sequence == 200)
        {
        }
    }

    #endregion
    #region HELPRELATED

    /// <summary>
    /// Does nothing while an item is being dragged. Otherwise it saves, locks input and plays the
    /// finish effect, then WaitAWhileToChangeLevel unlocks input and leaves.
    /// </summary>
    public override void GetItem(IUIObject obj)
    {
        if (interfaceController.objToDrag != null)
            return;

        UIButton objClick = obj as UIButton;
        string itemPos = string.Empty;

        if (obj.name == "hutkey")
        {
            itemPos = "Up1 Location";
            _GameSaveLoad.GameData().itemState.hutKey.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.hutKey.useFor = itemPos;
        }

        interfaceController.GetItem(objClick, itemPos);
        objClick.Hide(true);
        _GameSaveLoad.Save();
        UIManager.instance.LockInput();
        for (int i = 0; i < particleMGFinished.Length; i++)
            particleMGFinished[i].emit = true;

        interfaceController.PlaySFX("Hint_Full");
        StartCoroutine(WaitAWhileToChangeLevel());
    }

    #endregion
    #region TEMPA

    /// <summary>
    /// Timeline: a sound at 1 s and another at 2 s. At 5 s input unlocks, the props hide, the mode
    /// returns to onGame1 and the key goes to GetItem, which locks input again.
    /// </summary>
    private IEnumerator WaitAnimFishingRod()
    {
        yield return new WaitForSeconds(1f);
        interfaceController.PlaySFX("S5_RodLine");

        yield return new WaitForSeconds(1f);
        interfaceController.PlaySFX("S5_GetKey");

        yield return new WaitForSeconds(3f);
		UIManager.instance.UnlockInput();
        rod.Hide(true);
        bait1.Hide(true);
        bait2.Hide(true);
        itemHutKey.Hide(true);
        GlobalDefines.Instance.GAME_MODE = GameMode.onGame1;
        interfaceController.SwitchGameMode();
        GetItem(GameObject.Find("hutkey").GetComponent<UIButton>());
    }
    #endregion
}
