/*
 * Runs the in-game interface: an inventory bar that shows eight slots of a longer item list and
 * scrolls with left and right arrows, the pick-up, drag, drop and merge flow for those items, the
 * objective list with its queued banners, the recharging hint, the mini-game skip bar and the
 * found-item confirmation pop-up. Persistent state lives in _GameSaveLoad.GameData(), where the
 * inventory and the tasks are kept as name lists read and edited through Module, and most changes
 * are saved right away. Start rebuilds the inventory from the saved list and wires the button
 * delegates. QueueToSwitchGameMode then sets sequence to 10, so LateUpdate calls SwitchGameMode
 * once beginBringInUI is true, and that call lays out the controls for the current GAME_MODE.
 * Dropped items go through DragDropProcess, which passes a matching target to the scene's
 * SceneBase.DropEvent or shows a refusal, and UsedItem then removes the item from both the list
 * and the save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Methods loop over slot, task, hogTextSlot and the particle arrays from zero to Length and use
/// each entry directly, so every entry must be assigned in the Inspector.
/// </summary>
public class UserInterface : MonoBehaviour {

    /// <summary>
    /// Only mainCam is read in this class. It turns the mouse position into a world point when an
    /// item is picked up.
    /// </summary>
    public Camera mainCam;
    public Camera secondCam;
    public Camera screenGrabCam;
    /// <summary>
    /// draggingManager becomes the parent of an item while it follows the cursor. interfaceManager
    /// holds the bar, the slots and the collected items, and its world y decides whether CheckBack
    /// shows or hides it. confirmationManager holds the found-item pop-up.
    /// </summary>
    public UIPanel draggingManager;
    public UIPanel interfaceManager;
    public UIPanel confirmationManager;
    public UIButton confirmationBG;
    public UIButton closeConfirmation;
    public UIButton uiGame;
    public UIButton uiMiniGame;
    public UIButton menu;
    public UIButtonMelvato journal;
    public UIButton objective;
    public UIButton hint;
    public UIButton hintNightmare;
    public UIButton help;
    public UIButton inventory;
    public UIButton findItem;
    public UIButton bgHelp;
    public UIButtonMelvato itemConfirmation;
    public SpriteText textConfirmation;
    public Dialog dialog;
    public SpriteText helpHint;
    public SpriteText helpHint2;
    public SpriteText helpClickToContinue;
    public SpriteText helpClickToContinue2;

    public GameObject hogText;
    /// <summary>
    /// Names of the hidden-object items still to find. A name is faded to colorHOGTextDone when its
    /// item is found.
    /// </summary>
    public SpriteText[] hogTextSlot;

    public UIButton back;
    public UIButton skip;
    /// <summary>
    /// Mini-game skip progress from 0 to 1. SwitchGameMode resets it and LateUpdate fills it.
    /// </summary>
    public UIProgressBar skipBar;
    public TextBox showText;
    public LabelItem showLabelItem;
    public Comment showComment;
    public StaticComment showStaticComment;
    public UIButton leftButton;
    public UIButton rightButton;
    /// <summary>
    /// Fixed inventory positions. Layout code addresses slot[0] through slot[7] (maxSlot is 8, and
    /// UpdateInventory's right-align pass starts at slot[7]), so at least eight entries are needed.
    /// </summary>
    public UIButton[] slot;
    public UIButton bgSwitchScene;

    /// <summary>
    /// Every inventory item instance, in the order collected. Only the window from firstIdxSlot to
    /// firstIdxSlot + 7 is placed on the slots; the rest stay hidden. GetItem, UsedItem and
    /// DragItem keep it in step with the saved itemCollected list.
    /// </summary>
    [HideInInspector] public List<UIButton> itemCollected = new List<UIButton>();
    /// <summary>
    /// The item currently attached to the cursor, or null. While it is set, hover effects are
    /// suppressed and clicks on arrows or the objective tab send the item back.
    /// </summary>
    [HideInInspector] public UIButton objToDrag;
    /// <summary>
    /// Queue of pending objective banners as a Module list. Entries are task names or
    /// "ObjectiveCompleted" followed by a task name, and the first entry is the one on screen.
    /// </summary>
    [HideInInspector] public string showObjective = string.Empty;
    /// <summary>
    /// Three scratch cells used while an item is being created. GetItem and QueueGetItem take the
    /// first null cell and clear it when done, so up to three pick-ups can be in progress at once.
    /// </summary>
    protected UIButton[] tempItem = new UIButton[3];
    /// <summary>
    /// Number of visible slots. The visible window is firstIdxSlot through firstIdxSlot + maxSlot -
    /// 1.
    /// </summary>
    protected int maxSlot = 8;
    /// <summary>
    /// Colour of a finished task line or a found hidden-object name. SwitchGameMode compares
    /// against it to decide which names get full alpha.
    /// </summary>
    public Color colorHOGTextDone;
    /// <summary>
    /// Seconds the found-item particle takes to fly to its target. WaitForHOGParticle destroys the
    /// particle 0.5 s after that.
    /// </summary>
    protected float hogParticleDur = 1.5f;

    protected float speedItem = 100;
    /// <summary>
    /// Merge panel. Its listItem, listFinal and itemMerge lists drive the name lookups in DragItem,
    /// DropTargetMergeItem and GetItemMerge.
    /// </summary>
    public MergeItem mergeItem;
    /// <summary>
    /// Hint recharge sprite. Animation 0 is the normal recharge and 1 the quick one; finishing
    /// either one calls HintFull once Start or a used hint has set the completion delegate.
    /// </summary>
    public PackedSprite animHint;
    /// <summary>
    /// Objective text lines. task[i] mirrors saved task entries 2i+1 (the name key) and 2i+2
    /// (InProgress or Done).
    /// </summary>
    public SpriteText[] task;
    public SpriteText find10;

    /// <summary>
    /// parSkip glows when skip becomes available, parHintFull while the hint is charged, and
    /// parHintMove travels with parHintParent to the hinted object.
    /// </summary>
    public ParticleEmitter[] parSkip;
    public ParticleEmitter[] parHintFull;
    public GameObject parHintParent;
    public ParticleEmitter[] parHintMove;

    /// <summary>
    /// Banners: [0] announces a new objective and [1] a completed one.
    /// </summary>
    public UIButton[] taskToShow;

    /// <summary>
    /// sfxAS plays one-shot effects; sfxLoopAS plays loops, plain effects and voice-over. Both have
    /// their clip replaced on every call.
    /// </summary>
    public AudioSource sfxAS;
    public AudioSource sfxLoopAS;

    [HideInInspector] public bool firstTimeLoad;
    /// <summary>
    /// Gate for LateUpdate's sequence 10: SwitchGameMode runs only once this is true.
    /// </summary>
    [HideInInspector] public bool beginBringInUI;
    /// <summary>
    /// True only while the confirmation close button is handled. It makes SetConfirmationItemUseFor
    /// collect the item through GetItem instead of only writing its state.
    /// </summary>
    [HideInInspector] public bool closeConfirmItem;

    protected BGM bgmProp;
    /// <summary>
    /// Index in itemCollected of the item shown in slot[0]. Example: with 11 items and firstIdxSlot
    /// 3, items 3 to 10 are shown; the right arrow stays off (11 - 3 = 8 is not above 8) and the
    /// left arrow is on.
    /// </summary>
    protected int firstIdxSlot;
    /// <summary>
    /// Scratch strings used by the merge code. tempString1 usually holds a bare item name and
    /// tempString2 the partner names of the chosen recipe.
    /// </summary>
    protected string tempString1 = string.Empty, tempString2 = string.Empty;
    /// <summary>
    /// Set while an item follows the cursor. Release and use clear it.
    /// </summary>
    protected bool objectFollowMouse;

    /// <summary>
    /// The item flying back to its slot after a release. WaitForItemReturnFinished clears it.
    /// </summary>
    protected UIButton objToReturn;
    /// <summary>
    /// World position of the slot the dragged item came from. Only its x is compared when the item
    /// is sent back.
    /// </summary>
    protected Vector3 objOriginPos;
    protected Vector3 mousePos;

    /// <summary>
    /// Sprite in the found-item pop-up. Its name is set to the lower-cased item name, and
    /// SetConfirmationItemUseFor branches on that name.
    /// </summary>
    protected UIButtonMelvato confirmationItem;
    protected SpriteText confirmationText;
    /// <summary>
    /// Full-screen collider (1024 by 768) enabled under the confirmation pop-up, so clicks do not
    /// reach the scene behind it.
    /// </summary>
    protected UIButton preventPopUpClick;

    /// <summary>
    /// durationItem is the length in seconds of the fly-in and return animations; it is set to 1
    /// before each one.
    /// </summary>
    protected float distanceItem, durationItem;
    /// <summary>
    /// Remembers that the hint-full particles were on when a mini-game hid them, so SwitchGameMode
    /// can turn them back on afterwards.
    /// </summary>
    protected bool hintAlreadyFull;
    /// <summary>
    /// +1 or -1, picked at random when the hint particle arrives and reused for its second turn.
    /// </summary>
    protected int rotateDirection;

    protected int maxTaskOnList = 3;

    /// <summary>
    /// Frame of the found-item sprite and suffix of its FOUND_ITEM_ text key. SetHintFinishedHOG
    /// sets it; names missing from that switch leave the previous value.
    /// </summary>
    protected int idxConfirmation = -1;
    protected UIButton objHintToFind;
    /// <summary>
    /// While true, DismissInterface starts another six-second countdown instead of hiding the
    /// panel. A drag start or a forced objective switch sets it.
    /// </summary>
    protected bool preventInventoryToDismiss;
    /// <summary>
    /// ShowHOGParticle adds each particle and smoke object it creates; the objects themselves are
    /// destroyed by timers.
    /// </summary>
    public List<GameObject> ArrParticle;
    public List<GameObject> ArrSmoke;
    protected _GameSaveLoad saveGame;

    /// <summary>
    /// Set around item pick-up and release and by PendingDismissInterfaceNow. The dismiss
    /// coroutines and pointer handlers clear it.
    /// </summary>
    protected bool isDismissInterface;

    /// <summary>
    /// State for LateUpdate. At 10 it waits for beginBringInUI, then runs SwitchGameMode and drops
    /// to 0. At 0 it watches for needdismiss during mini-games.
    /// </summary>
    protected int sequence;
    /// <summary>
    /// Tracks overlapping pick-ups when the bar is full. Cell 0 is 100 while the first fly-in runs,
    /// and 50 after a second pick-up retargets that first fly-in; both cells return to 0 when an
    /// animation ends. UpdateInventory(EZAnimation) ignores completions while cell 0 is 50.
    /// </summary>
    protected int[] getItemSequence = new int[2];
    /// <summary>
    /// Re-entry guard for UpdateInventory. It is set for the duration of one layout pass.
    /// </summary>
    protected bool isUpdating;

    protected Vector3[] getItemDestPos = new Vector3[2];
    /// <summary>
    /// Fly-in animations for the two pick-ups tracked by getItemSequence. A second pick-up stops
    /// entry 0 and retargets it.
    /// </summary>
    protected AnimatePosition[] getItemAnimatePos = new AnimatePosition[2];
    /// <summary>
    /// Pulsing scale animations on the arrows. Null means the arrow is not pulsing, and the layout
    /// code checks this so each pulse is started only once.
    /// </summary>
    protected AnimateScale animateRightButton;
    protected AnimateScale animateLeftButton;
    protected bool isEditor;
    private static Dictionary<string, int> lv;
    /// <summary>
    /// True from HintFull until the hint is used. It decides whether the hint collider is open when
    /// the main game is laid out.
    /// </summary>
    protected bool hintIsFull;
    /// <summary>
    /// Set when a merge is cancelled and its items come back. It makes a second overlapping pick-up
    /// use MoveToLast(3), and UpdateInventory2 clears it.
    /// </summary>
    protected bool cancelOnMerge;
    /// <summary>
    /// CanReleaseObject sets it 0.2 s after a drag starts; release and use clear it.
    /// </summary>
    protected bool canRelease;
    /// <summary>
    /// Request from other code to hide the panel during a mini-game. LateUpdate consumes it while
    /// sequence is 0.
    /// </summary>
    public bool needdismiss;

    #region DELEGATE

    /// <summary>
    /// Creates the hint system during Awake, ahead of this object's Start. The Hint button later
    /// calls HintSystem.FindItem, and confirmations remove entries from it.
    /// </summary>
    void Awake() {
        HintSystem.CreateHintSystem();
    }

    /// <summary>
    /// First detaches the delegates this object added to uiGame and to each collected item, then
    /// drops references to scene objects. The unhooking loop must run before the loop that nulls
    /// the list entries, or RemoveInputDelegate would be called on null.
    /// </summary>
    void OnDestroy() {
        uiGame.RemoveValueChangedDelegate(LimitToClick);
        for (int i = 0; i < itemCollected.Count; i++) {
            itemCollected[i].RemoveInputDelegate(DismissCoroutine);
        }
        mainCam = null;
        secondCam = null;
        screenGrabCam = null;
        draggingManager = null;
        interfaceManager = null;
        confirmationManager = null;
        confirmationBG = null;
        closeConfirmation = null;
        uiGame = null;
        uiMiniGame = null;
        menu = null;
        journal = null;
        objective = null;
        hint = null;
        hintNightmare = null;
        help = null;
        inventory = null;
        findItem = null;
        bgHelp = null;
        dialog = null;
        helpHint = null;
        helpHint2 = null;
        helpClickToContinue = null;
        helpClickToContinue2 = null;

        hogText = null;
        hogTextSlot = null;

        back = null;
        skip = null;
        skipBar = null;
        showText = null;
        showLabelItem = null;
        showComment = null;
        showStaticComment = null;
        leftButton = null;
        rightButton = null;
        for (int i = 0; i < slot.Length; i++) {
            slot[i] = null;
        }
        for (int i = 0; i < itemCollected.Count; i++) {
            itemCollected[i] = null;
        }
        objToDrag = null;
        mergeItem = null;
        animHint = null;
        task = null;
        find10 = null;
        for (int i = 0; i < parSkip.Length; i++) {
            parSkip[i] = null;
        }
        for (int i = 0; i < parHintFull.Length; i++) {
            parHintFull[i] = null;
        }
        parHintParent = null;
        for (int i = 0; i < parHintMove.Length; i++) {
            parHintMove[i] = null;
        }
        for (int i = 0; i < taskToShow.Length; i++) {
            taskToShow[i] = null;
        }
    }

    /// <summary>
    /// Runs as a coroutine. Its first part sets up the hint, menu, journal, arrows and inventory in
    /// the first frame; after a 0.3 s wait it sets the task fonts and refills the task lines from
    /// the save.
    /// </summary>
    IEnumerator Start() {
        // The bar's collider is placed over the left button area (x -225). CheckButton moves it to
        // +225 for the objective tab and back again for the inventory tab.
        this.uiGame.GetComponent<BoxCollider>().center = new Vector3(-225, 20.0f, -3f);
        this.uiGame.GetComponent<BoxCollider>().size = new Vector3(118f, 38f, 1f);

        if (bgSwitchScene) {
            bgSwitchScene.Hide(true);
            bgSwitchScene.GetComponent<BoxCollider>().enabled = false;
        }
        if (Application.isEditor) {
            isEditor = true;
        } else {
            isEditor = false;
        }

        // Needs a Prefab_BGM object in the scene. GameObject.Find returns null otherwise, and
        // GetComponent on null throws.
        bgmProp = GameObject.Find("Prefab_BGM").GetComponent<BGM>();
        animHint.Hide(false);
        // gameLevel 0 uses the recharging hint: the sprite starts transparent, HintFull is its
        // completion callback, and WaitForLoadingEnd fades it in once loading ends. gameLevel 1
        // stops the recharge and switches off the full-hint particles.
        if (_GameSaveLoad.GameData().gameLevel == 0) {
            animHint.SetColor(new Color(1, 1, 1, 0));
            animHint.SetAnimCompleteDelegate(HintFull);
            StartCoroutine(WaitForLoadingEnd());
        }
        if (_GameSaveLoad.GameData().gameLevel == 1) {
            animHint.StopAnim();
            for (int i = 0; i < parHintFull.Length; i++) {
                parHintFull[i].emit = false;
            }
        }
        // Lets the first main-game layout in SwitchGameMode enable the objective tab and add
        // CheckBack to every item.
        firstTimeLoad = true;

        this.menu.SetInputDelegate(CancelOverState);
        this.menu.SetValueChangedDelegate(CheckButton);

        this.journal.addEventListener(MouseEvent.MOUSEOVER, SetOverJournal);
        this.journal.addEventListener(MouseEvent.MOUSEOUT, SetNormalJournal);
        this.journal.SetInputDelegate(CancelOverState);
        this.journal.SetValueChangedDelegate(CheckButton);

        // Initial tab state: inventory enabled and objective disabled. The main-game layout in
        // SwitchGameMode flips both.
        this.inventory.controlIsEnabled = true;
        this.objective.controlIsEnabled = false;
        // Arms LateUpdate's sequence 10, so the layout is applied once beginBringInUI becomes
        // true.
        QueueToSwitchGameMode(null, null);

        this.rightButton.SetInputDelegate(DismissCoroutine);
        this.leftButton.SetInputDelegate(DismissCoroutine);
        this.rightButton.SetValueChangedDelegate(CheckRightButton);
        this.leftButton.SetValueChangedDelegate(CheckLeftButton);

        // Both arrows start without input and fully transparent. UpdateInventory turns on
        // whichever one has items beyond the visible window.
        this.rightButton.controlIsEnabled = false;
        this.rightButton.GetComponent<BoxCollider>().enabled = false;
        this.leftButton.controlIsEnabled = false;
        this.leftButton.GetComponent<BoxCollider>().enabled = false;

        this.rightButton.SetColor(new Color(1f, 1f, 1f, 0f));
        this.leftButton.SetColor(new Color(1f, 1f, 1f, 0f));

        // Needs a PreventPopUpClick object in the scene; Find returning null would make
        // GetComponent throw.
        this.preventPopUpClick = GameObject.Find("PreventPopUpClick").GetComponent<UIButton>();
        this.closeConfirmation.SetValueChangedDelegate(CheckCloseConfirmation);

        // If the cutter's state is Used1 but its name is missing from the saved list, the name is
        // added back before the inventory is rebuilt.
        if (_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.Used1 && Module.CheckItem("item_cutter", _GameSaveLoad.GameData().itemCollected) == -1) {
            _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_cutter");
        }

        // Rebuilds the item buttons from the saved list. On a duplicate name the entry is cut from
        // the save and i is not advanced, so position i + 1 is read again; i advances only when an
        // item is created. The first maxSlot items sit on their slots, hidden, and later ones go
        // to y 1000 until UpdateInventory lays out the window.
        if (_GameSaveLoad.GameData().itemCollected != string.Empty) {
            this.itemCollected.Clear();
            bool duplicateItem = false;
            for (int i = 0; i < Module.GetItemCount(_GameSaveLoad.GameData().itemCollected);) {
                duplicateItem = false;
                for (int j = 0; j < this.itemCollected.Count; j++) {
                    if (duplicateItem == false && Module.GetItemPos(_GameSaveLoad.GameData().itemCollected, i + 1) == this.itemCollected[j].name) {
                        duplicateItem = true;
                        _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, i + 1);
                    }
                }
                if (duplicateItem == false) {
                    // The prefab is loaded from Resources/Inventory Item under the saved name, and
                    // the instance is renamed to that name so later name lookups match the save.
                    tempItem[0] = Instantiate(Resources.Load("Inventory Item/" + Module.GetItemPos(_GameSaveLoad.GameData().itemCollected, i + 1), typeof(UIButton))) as UIButton;
                    tempItem[0].name = Module.GetItemPos(_GameSaveLoad.GameData().itemCollected, i + 1);
                    tempItem[0].AddInputDelegate(DismissCoroutine);
                    // The button's data becomes the item's saved drop target name, which
                    // DragDropProcess compares with the name of the object it is dropped on.
                    SetDropObjectForDrag(tempItem[0]);
                    tempItem[0].IsDraggable = true;
                    tempItem[0].SetDragDropDelegate(DragDropProcess);
                    tempItem[0].SetValueChangedDelegate(DragItem);
                    tempItem[0].AddValueChangedDelegate(ShowItemName);
                    this.itemCollected.Add(tempItem[0]);
                    interfaceManager.MakeChild(tempItem[0].gameObject);
                    if (i < maxSlot) {
                        tempItem[0].transform.localPosition = new Vector3(slot[i].transform.localPosition.x, slot[i].transform.localPosition.y, -2);
                        tempItem[0].Hide(true);
                    } else {
                        tempItem[0].transform.localPosition = new Vector3(0, 1000, -2);
                        tempItem[0].Hide(false);
                    }
                    i++;
                }
            }
            // Saves so that the duplicates cut above stay removed.
            _GameSaveLoad.Save();
            // With more than eight items the right arrow gets input and a collider. Its colour is
            // made transparent when slot[0] is visible, and UpdateInventory below sets its final
            // look.
            if (Module.GetItemCount(_GameSaveLoad.GameData().itemCollected) > 8) {
                this.rightButton.controlIsEnabled = true;
                this.rightButton.GetComponent<BoxCollider>().enabled = true;
                if (!this.slot[0].IsHidden()) {
                    this.rightButton.SetColor(new Color(1f, 1f, 1f, 0f));
                }
            }
        }
        // Frees the scratch cell so that GetItem can use it.
        tempItem[0] = null;
        UpdateInventory();

        // The merge button starts disabled. DragItem enables it once a second ingredient is
        // placed.
        this.mergeItem.sfbtn_merge.SetValueChangedDelegate(DropTargetMergeItem);
        this.mergeItem.sfbtn_merge.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        this.mergeItem.checkCancel.SetValueChangedDelegate(CheckCancelMergeItem);

        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < task.Length; i++) {
            // Japanese uses the second font and material from LocalizationString, removes
            // unsupported characters and sets character spacing to 1. Every other language uses
            // the first font.
            if (GlobalDefines.Instance.GAME_LANGUAGE == "JA") {
                task[i].SetFont(task[i].GetComponent<LocalizationString>().font[1], task[i].GetComponent<LocalizationString>().materials[1]);
                task[i].removeUnsupportedCharacters = true;
                task[i].characterSpacing = 1;
            } else {
                task[i].SetFont(task[i].GetComponent<LocalizationString>().font[0], task[i].GetComponent<LocalizationString>().materials[0]);
            }
        }

        // The saved task list holds name and status pairs, so count / 2 lines are filled. Example:
        // entries Task1, Done, Task2, InProgress give task[0] = Task1 in colorHOGTextDone and
        // task[1] = Task2 in white. The save must not hold more pairs than there are task lines.
        if (_GameSaveLoad.GameData().task != string.Empty) {
            for (int i = 0; i < Module.GetItemCount(_GameSaveLoad.GameData().task) / 2; i++) {
                task[i].Text = Module.GetItemPos(_GameSaveLoad.GameData().task, (i + 1) * 2 - 1);

                // Stored names are text keys, and the line shows the translated text.
                // CheckObjective and GetTaskIndex later compare against this translated text.
                task[i].Text = TextManager.GetText(task[i].Text);

                if (Module.GetItemPos(_GameSaveLoad.GameData().task, (i + 1) * 2) == "InProgress") {
                    task[i].SetColor(new Color(1, 1, 1, 1));
                } else {
                    task[i].SetColor(colorHOGTextDone);
                }
            }
        }
        TextManager.LoadLanguage(GlobalDefines.Instance.GAME_LANGUAGE);
    }

    /// <summary>
    /// Polls once per frame until IS_LOADING clears, fades the hint sprite in over 1 s, then starts
    /// the recharge. Animation 1 is used only when cheats are active with quick charge on;
    /// otherwise animation 0.
    /// </summary>
    IEnumerator WaitForLoadingEnd() {
        while (GlobalDefines.Instance.IS_LOADING) {
            yield return null;
        }
        FadeSprite.Do(animHint, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 1f, 0f, null, nullSprite);

        if (GlobalDefines.Instance.CHEAT_ACTIVATED) {
            if (GlobalDefines.Instance.HINT_MODE_CHARGE_QUICKLY) {
                animHint.PlayAnim(1);
            } else {
                animHint.PlayAnim(0);
            }
        } else {
            animHint.PlayAnim(0);
        }
    }

    /// <summary>
    /// Pauses the recharge animation where it is. ContinueRechargeHint resumes it.
    /// </summary>
    public void PauseRechargeHint() {
        animHint.PauseAnim();
    }

    /// <summary>
    /// True while the recharge animation is playing.
    /// </summary>
    public bool HintIsAnimating() {
        return animHint.IsAnimating();
    }

    /// <summary>
    /// Refuses to resume while a mini-game runs, where SwitchGameMode keeps the recharge paused and
    /// hidden.
    /// </summary>
    public void ContinueRechargeHint() {
        if (GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
            animHint.UnpauseAnim();
        }
    }

    /// <summary>
    /// Completion callback for the recharge animation; it forwards to the parameterless HintFull.
    /// </summary>
    void HintFull(SpriteBase anim) {
        HintFull();
    }

    /// <summary>
    /// Marks the hint as ready: plays the sound, starts the full particles and gives the hint
    /// button a 60 by 80 collider so it can be clicked.
    /// </summary>
    void HintFull() {
        PlaySFX("Hint_Full");
        hintIsFull = true;
        for (int i = 0; i < parHintFull.Length; i++) {
            parHintFull[i].emit = true;
        }
        this.hint.GetComponent<BoxCollider>().enabled = true;
        this.hint.GetComponent<BoxCollider>().size = new Vector3(60, 80, 0);
    }

    /// <summary>
    /// Input delegate for the menu and journal. While an item is dragged the pointer event is
    /// replaced with NO_CHANGE, so these buttons do not react to it.
    /// </summary>
    void CancelOverState(ref POINTER_INFO ptr) {
        if (objToDrag != null) {
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
        }
    }
    #endregion DELEGATE

    /// <summary>
    /// Sets a button's data to the drop target name stored for that item in the save, chosen by the
    /// lower-cased object name. A name that is not listed leaves data unchanged. Some names share
    /// one saved field: the cauldron, the hot-water cauldron and the hot-water bucket all read
    /// cauldron.useFor, and the bucket result and the empty bucket both read emptyBucket.useFor.
    /// </summary>
    private void SetDropObjectForDrag(UIButton obj) {
        if (obj.name.ToLower() == "item_carkey") {
            obj.data = _GameSaveLoad.GameData().itemState.carKey.useFor;
        } else if (obj.name.ToLower() == "item_carkey2") {
            obj.data = _GameSaveLoad.GameData().itemState.carKey2.useFor;
        } else if (obj.name.ToLower() == "item_cutter") {
            obj.data = _GameSaveLoad.GameData().itemState.cutter.useFor;
        } else if (obj.name.ToLower() == "item_rag") {
            obj.data = _GameSaveLoad.GameData().itemState.rag.useFor;
        } else if (obj.name.ToLower() == "item_wrench") {
            obj.data = _GameSaveLoad.GameData().itemState.wrench.useFor;
        } else if (obj.name.ToLower() == "item_leatherseat") {
            obj.data = _GameSaveLoad.GameData().itemState.leatherSeat.useFor;
        } else if (obj.name.ToLower() == "item_wrench_rag_result") {
            obj.data = _GameSaveLoad.GameData().itemState.wrenchRag.useFor;
        } else if (obj.name.ToLower() == "item_blacktape") {
            obj.data = _GameSaveLoad.GameData().itemState.blacktape.useFor;
        } else if (obj.name.ToLower() == "item_emptyoilcan") {
            obj.data = _GameSaveLoad.GameData().itemState.emptyOilCan.useFor;
        } else if (obj.name.ToLower() == "item_chair") {
            obj.data = _GameSaveLoad.GameData().itemState.chair.useFor;
        } else if (obj.name.ToLower() == "item_lantern") {
            obj.data = _GameSaveLoad.GameData().itemState.lantern.useFor;
        } else if (obj.name.ToLower() == "item_matches") {
            obj.data = _GameSaveLoad.GameData().itemState.matches.useFor;
        } else if (obj.name.ToLower() == "item_candlelight") {
            obj.data = _GameSaveLoad.GameData().itemState.candleWithHolder.useFor;
        } else if (obj.name.ToLower() == "item_chisel_blade") {
            obj.data = _GameSaveLoad.GameData().itemState.chiselBlade.useFor;
        } else if (obj.name.ToLower() == "item_chiselhandle") {
            obj.data = _GameSaveLoad.GameData().itemState.chiselHandle.useFor;
        } else if (obj.name.ToLower() == "item_glue") {
            obj.data = _GameSaveLoad.GameData().itemState.superGlue.useFor;
        } else if (obj.name.ToLower() == "item_chisel_blade_result") {
            obj.data = _GameSaveLoad.GameData().itemState.chisel.useFor;
        } else if (obj.name.ToLower() == "item_fishingrod") {
            obj.data = _GameSaveLoad.GameData().itemState.fishingRod.useFor;
        } else if (obj.name.ToLower() == "item_batteries") {
            obj.data = _GameSaveLoad.GameData().itemState.batteries.useFor;
        } else if (obj.name.ToLower() == "item_flashlight") {
            obj.data = _GameSaveLoad.GameData().itemState.flashlight.useFor;
        } else if (obj.name.ToLower() == "item_flashlight_batteries_result") {
            obj.data = _GameSaveLoad.GameData().itemState.flashlightWithBatteries.useFor;
        } else if (obj.name.ToLower() == "item_gardenshear") {
            obj.data = _GameSaveLoad.GameData().itemState.gardenShear.useFor;
        } else if (obj.name.ToLower() == "item_gloves") {
            obj.data = _GameSaveLoad.GameData().itemState.gloves.useFor;
        } else if (obj.name.ToLower() == "item_garden_shear_result") {
            obj.data = _GameSaveLoad.GameData().itemState.gardenShearWithGloves.useFor;
        } else if (obj.name.ToLower() == "item_glass_cutter") {
            obj.data = _GameSaveLoad.GameData().itemState.glassCutter.useFor;
        } else if (obj.name.ToLower() == "item_diamond") {
            obj.data = _GameSaveLoad.GameData().itemState.diamond.useFor;
        } else if (obj.name.ToLower() == "item_glass_cutter_diamond_result") {
            obj.data = _GameSaveLoad.GameData().itemState.glassCutterWithDiamond.useFor;
        } else if (obj.name.ToLower() == "item_rubbergloves") {
            obj.data = _GameSaveLoad.GameData().itemState.glove.useFor;
        } else if (obj.name.ToLower() == "item_screwdriver") {
            obj.data = _GameSaveLoad.GameData().itemState.screwdriver.useFor;
        } else if (obj.name.ToLower() == "item_screwdriver_gloves_result") {
            obj.data = _GameSaveLoad.GameData().itemState.screwdriverWithGlove.useFor;
        } else if (obj.name.ToLower() == "item_mousetrap") {
            obj.data = _GameSaveLoad.GameData().itemState.mouseTrap.useFor;
        } else if (obj.name.ToLower() == "item_mousetrapandcheese") {
            obj.data = _GameSaveLoad.GameData().itemState.mouseTrapWithCheese.useFor;
        } else if (obj.name.ToLower() == "item_mouse_trap_result") {
            obj.data = _GameSaveLoad.GameData().itemState.mouseTrapWithMouse.useFor;
        } else if (obj.name.ToLower() == "item_rake") {
            obj.data = _GameSaveLoad.GameData().itemState.rake.useFor;
        } else if (obj.name.ToLower() == "item_twig") {
            obj.data = _GameSaveLoad.GameData().itemState.twig.useFor;
        } else if (obj.name.ToLower() == "item_rake_result") {
            obj.data = _GameSaveLoad.GameData().itemState.twigWithRake.useFor;
        } else if (obj.name.ToLower() == "item_hutkey") {
            obj.data = _GameSaveLoad.GameData().itemState.hutKey.useFor;
        } else if (obj.name.ToLower() == "item_firewood1") {
            obj.data = _GameSaveLoad.GameData().itemState.firewood1.useFor;
        } else if (obj.name.ToLower() == "item_firewood2") {
            obj.data = _GameSaveLoad.GameData().itemState.firewood2.useFor;
        } else if (obj.name.ToLower() == "item_firewood3") {
            obj.data = _GameSaveLoad.GameData().itemState.firewood3.useFor;
        } else if (obj.name.ToLower() == "item_firewood4") {
            obj.data = _GameSaveLoad.GameData().itemState.firewood4.useFor;
        } else if (obj.name.ToLower() == "item_cauldron") {
            obj.data = _GameSaveLoad.GameData().itemState.cauldron.useFor;
        } else if (obj.name.ToLower() == "item_cauldron_hot_water") {
            obj.data = _GameSaveLoad.GameData().itemState.cauldron.useFor;
        } else if (obj.name.ToLower() == "item_bucket_hot_water") {
            obj.data = _GameSaveLoad.GameData().itemState.cauldron.useFor;
        } else if (obj.name.ToLower() == "item_mitten") {
            obj.data = _GameSaveLoad.GameData().itemState.mitten.useFor;
        } else if (obj.name.ToLower() == "item_gasoline") {
            obj.data = _GameSaveLoad.GameData().itemState.gasoline.useFor;
        } else if (obj.name.ToLower() == "item_brokenbucket") {
            obj.data = _GameSaveLoad.GameData().itemState.brokenBucket.useFor;
        } else if (obj.name.ToLower() == "item_bucket_blacktape_result") {
            obj.data = _GameSaveLoad.GameData().itemState.emptyBucket.useFor;
        } else if (obj.name.ToLower() == "item_bucket_empty") {
            obj.data = _GameSaveLoad.GameData().itemState.emptyBucket.useFor;
        } else if (obj.name.ToLower() == "item_bucket_water") {
            obj.data = _GameSaveLoad.GameData().itemState.waterBucket.useFor;
        } else if (obj.name.ToLower() == "item_pliers") {
            obj.data = _GameSaveLoad.GameData().itemState.pliers.useFor;
        } else if (obj.name.ToLower() == "item_nails") {
            obj.data = _GameSaveLoad.GameData().itemState.nails.useFor;
        } else if (obj.name.ToLower() == "item_nails2") {
            obj.data = _GameSaveLoad.GameData().itemState.nails2.useFor;
        } else if (obj.name.ToLower() == "item_cheese") {
            obj.data = _GameSaveLoad.GameData().itemState.cheese.useFor;
        } else if (obj.name.ToLower() == "item_oilcanfilled") {
            obj.data = _GameSaveLoad.GameData().itemState.oilcan.useFor;
        } else if (obj.name.ToLower() == "item_hammer") {
            obj.data = _GameSaveLoad.GameData().itemState.hammer.useFor;
        } else if (obj.name.ToLower() == "item_wood") {
            obj.data = _GameSaveLoad.GameData().itemState.wood.useFor;
        } else if (obj.name.ToLower() == "item_handkerchief") {
            obj.data = _GameSaveLoad.GameData().itemState.handkerchief.useFor;
        } else if (obj.name.ToLower() == "item_iodine") {
            obj.data = _GameSaveLoad.GameData().itemState.iodine.useFor;
        } else if (obj.name.ToLower() == "item_nails") {
            obj.data = _GameSaveLoad.GameData().itemState.nails2.useFor;
        } else if (obj.name.ToLower() == "item_mansion_maindoor_key") {
            obj.data = _GameSaveLoad.GameData().itemState.mansionMainDoorKey.useFor;
        } else if (obj.name.ToLower() == "item_crowbar") {
            obj.data = _GameSaveLoad.GameData().itemState.crowbar.useFor;
        } else if (obj.name.ToLower() == "item_boot") {
            obj.data = _GameSaveLoad.GameData().itemState.boot.useFor;
        } else if (obj.name.ToLower() == "item_fishing_net") {
            obj.data = _GameSaveLoad.GameData().itemState.fishingNet.useFor;
        } else if (obj.name.ToLower() == "item_hammer2") {
            obj.data = _GameSaveLoad.GameData().itemState.hammer2.useFor;
        } else if (obj.name.ToLower() == "item_bulb") {
            obj.data = _GameSaveLoad.GameData().itemState.bulb.useFor;
        } else if (obj.name.ToLower() == "item_bugspray") {
            obj.data = _GameSaveLoad.GameData().itemState.bugspray.useFor;
        } else if (obj.name.ToLower() == "item_ducttape") {
            obj.data = _GameSaveLoad.GameData().itemState.blacktape2.useFor;
        } else if (obj.name.ToLower() == "item_pocketwatch") {
            obj.data = _GameSaveLoad.GameData().itemState.pocketWatch.useFor;
        } else if (obj.name.ToLower() == "item_hammer3") {
            obj.data = _GameSaveLoad.GameData().itemState.hammer3.useFor;
        } else if (obj.name.ToLower() == "item_hammer4") {
            obj.data = _GameSaveLoad.GameData().itemState.hammer4.useFor;
        } else if (obj.name.ToLower() == "item_hammer5") {
            obj.data = _GameSaveLoad.GameData().itemState.hammer5.useFor;
        } else if (obj.name.ToLower() == "item_matches2") {
            obj.data = _GameSaveLoad.GameData().itemState.matches2.useFor;
        } else if (obj.name.ToLower() == "item_matches3") {
            obj.data = _GameSaveLoad.GameData().itemState.matches3.useFor;
        } else if (obj.name.ToLower() == "item_matches4") {
            obj.data = _GameSaveLoad.GameData().itemState.matches4.useFor;
        } else if (obj.name.ToLower() == "item_matches5") {
            obj.data = _GameSaveLoad.GameData().itemState.matches5.useFor;
        } else if (obj.name.ToLower() == "item_firepoker") {
            obj.data = _GameSaveLoad.GameData().itemState.firepoker.useFor;
        } else if (obj.name.ToLower() == "item_woodbucket") {
            obj.data = _GameSaveLoad.GameData().itemState.woodBucket.useFor;
        } else if (obj.name.ToLower() == "item_woodbucketwithsand") {
            obj.data = _GameSaveLoad.GameData().itemState.woodBucketWithSand.useFor;
        } else if (obj.name.ToLower() == "item_kitchenknife") {
            obj.data = _GameSaveLoad.GameData().itemState.knife.useFor;
        } else if (obj.name.ToLower() == "item_wallscraper") {
            obj.data = _GameSaveLoad.GameData().itemState.wallscraper.useFor;
        } else if (obj.name.ToLower() == "item_doorknob") {
            obj.data = _GameSaveLoad.GameData().itemState.doorKnob.useFor;
        } else if (obj.name.ToLower() == "item_ironbrush") {
            obj.data = _GameSaveLoad.GameData().itemState.ironbrush.useFor;
        } else if (obj.name.ToLower() == "item_pocketwatch_clean") {
            obj.data = _GameSaveLoad.GameData().itemState.pocketWatchClean.useFor;
        } else if (obj.name.ToLower() == "item_pocketwatch_clean2") {
            obj.data = _GameSaveLoad.GameData().itemState.pocketWatchClean2.useFor;
        } else if (obj.name.ToLower() == "item_photograph") {
            obj.data = _GameSaveLoad.GameData().itemState.photograph.useFor;
        } else if (obj.name.ToLower() == "item_rock1") {
            obj.data = _GameSaveLoad.GameData().itemState.rock1.useFor;
        } else if (obj.name.ToLower() == "item_rock2") {
            obj.data = _GameSaveLoad.GameData().itemState.rock2.useFor;
        } else if (obj.name.ToLower() == "item_rock3") {
            obj.data = _GameSaveLoad.GameData().itemState.rock3.useFor;
        } else if (obj.name.ToLower() == "item_paperclip") {
            obj.data = _GameSaveLoad.GameData().itemState.paperclip.useFor;
        } else if (obj.name.ToLower() == "item_tincan") {
            obj.data = _GameSaveLoad.GameData().itemState.tincan.useFor;
        } else if (obj.name.ToLower() == "item_basket") {
            obj.data = _GameSaveLoad.GameData().itemState.basket.useFor;
        } else if (obj.name.ToLower() == "item_bowl") {
            obj.data = _GameSaveLoad.GameData().itemState.bowl.useFor;
        } else if (obj.name.ToLower() == "item_emptypot") {
            obj.data = _GameSaveLoad.GameData().itemState.emptypot.useFor;
        } else if (obj.name.ToLower() == "item_rope") {
            obj.data = _GameSaveLoad.GameData().itemState.rope.useFor;
        } else if (obj.name.ToLower() == "item_kitchenknife2") {
            obj.data = _GameSaveLoad.GameData().itemState.knife2.useFor;
        } else if (obj.name.ToLower() == "item_axe") {
            obj.data = _GameSaveLoad.GameData().itemState.axe.useFor;
        } else if (obj.name.ToLower() == "item_dullaxe") {
            obj.data = _GameSaveLoad.GameData().itemState.dullaxe.useFor;
        } else if (obj.name.ToLower() == "item_rubberbelt") {
            obj.data = _GameSaveLoad.GameData().itemState.rubberbelt.useFor;
        } else if (obj.name.ToLower() == "item_treadle") {
            obj.data = _GameSaveLoad.GameData().itemState.treadle.useFor;
        } else if (obj.name.ToLower() == "item_scoop") {
            obj.data = _GameSaveLoad.GameData().itemState.scoop.useFor;
        } else if (obj.name.ToLower() == "item_padlock_key") {
            obj.data = _GameSaveLoad.GameData().itemState.padlockKey.useFor;
        } else if (obj.name.ToLower() == "item_tomatosoup") {
            obj.data = _GameSaveLoad.GameData().itemState.tomatoSoup.useFor;
        } else if (obj.name.ToLower() == "item_seasoning") {
            obj.data = _GameSaveLoad.GameData().itemState.seasoning.useFor;
        } else if (obj.name.ToLower() == "item_potwithwater") {
            obj.data = _GameSaveLoad.GameData().itemState.potwithwater.useFor;
        } else if (obj.name.ToLower() == "item_garden_shear_result2") {
            obj.data = _GameSaveLoad.GameData().itemState.gardenShearWithGloves2.useFor;
        } else if (obj.name.ToLower() == "item_tomatoes") {
            obj.data = _GameSaveLoad.GameData().itemState.tomatoes.useFor;
        } else if (obj.name.ToLower() == "item_carrots") {
            obj.data = _GameSaveLoad.GameData().itemState.carrots.useFor;
        } else if (obj.name.ToLower() == "item_kitchenknife3") {
            obj.data = _GameSaveLoad.GameData().itemState.knife3.useFor;
        } else if (obj.name.ToLower() == "item_files") {
            obj.data = _GameSaveLoad.GameData().itemState.files.useFor;
        } else if (obj.name.ToLower() == "item_branch") {
            obj.data = _GameSaveLoad.GameData().itemState.branch.useFor;
        } else if (obj.name.ToLower() == "item_bulb2") {
            obj.data = _GameSaveLoad.GameData().itemState.bulb2.useFor;
        } else if (obj.name.ToLower() == "item_wire") {
            obj.data = _GameSaveLoad.GameData().itemState.wire.useFor;
        } else if (obj.name.ToLower() == "item_wirecutter") {
            obj.data = _GameSaveLoad.GameData().itemState.wirecutter.useFor;
        } else if (obj.name.ToLower() == "item_cemeterywood") {
            obj.data = _GameSaveLoad.GameData().itemState.board1.useFor;
        } else if (obj.name.ToLower() == "item_board3") {
            obj.data = _GameSaveLoad.GameData().itemState.board3.useFor;
        } else if (obj.name.ToLower() == "item_board4") {
            obj.data = _GameSaveLoad.GameData().itemState.board4.useFor;
        } else if (obj.name.ToLower() == "item_board5") {
            obj.data = _GameSaveLoad.GameData().itemState.board5.useFor;
        } else if (obj.name.ToLower() == "item_paperclipbended") {
            obj.data = _GameSaveLoad.GameData().itemState.paperclipbended.useFor;
        } else if (obj.name.ToLower() == "item_hairpin") {
            obj.data = _GameSaveLoad.GameData().itemState.hairpin.useFor;
        } else if (obj.name.ToLower() == "item_tongs") {
            obj.data = _GameSaveLoad.GameData().itemState.tongs.useFor;
        } else if (obj.name.ToLower() == "item_tongs2") {
            obj.data = _GameSaveLoad.GameData().itemState.tongs2.useFor;
        } else if (obj.name.ToLower() == "item_meat") {
            obj.data = _GameSaveLoad.GameData().itemState.meat.useFor;
        } else if (obj.name.ToLower() == "item_stamp") {
            obj.data = _GameSaveLoad.GameData().itemState.stamp.useFor;
        } else if (obj.name.ToLower() == "item_sedative_pills") {
            obj.data = _GameSaveLoad.GameData().itemState.sedativepills.useFor;
        } else if (obj.name.ToLower() == "item_sedativepowder") {
            obj.data = _GameSaveLoad.GameData().itemState.sedativepowder.useFor;
        } else if (obj.name.ToLower() == "item_pencil") {
            obj.data = _GameSaveLoad.GameData().itemState.pencil.useFor;
        } else if (obj.name.ToLower() == "item_codebox1") {
            obj.data = _GameSaveLoad.GameData().itemState.codeBox1.useFor;
        } else if (obj.name.ToLower() == "item_codebox2") {
            obj.data = _GameSaveLoad.GameData().itemState.codeBox2.useFor;
        } else if (obj.name.ToLower() == "item_codeblank") {
            obj.data = _GameSaveLoad.GameData().itemState.codeBlank.useFor;
        } else if (obj.name.ToLower() == "item_codepaper") {
            obj.data = _GameSaveLoad.GameData().itemState.codePaper.useFor;
        } else if (obj.name.ToLower() == "item_musicsheet1") {
            obj.data = _GameSaveLoad.GameData().itemState.musicsheet1.useFor;
        } else if (obj.name.ToLower() == "item_pianokey1") {
            obj.data = _GameSaveLoad.GameData().itemState.pianokey1.useFor;
        } else if (obj.name.ToLower() == "item_sedativemeat") {
            obj.data = _GameSaveLoad.GameData().itemState.sedativemeat.useFor;
        } else if (obj.name.ToLower() == "item_palette") {
            obj.data = _GameSaveLoad.GameData().itemState.palleteKnife.useFor;
        } else if (obj.name.ToLower() == "item_pianokey2") {
            obj.data = _GameSaveLoad.GameData().itemState.pianokey2.useFor;
        } else if (obj.name.ToLower() == "item_pianokey3") {
            obj.data = _GameSaveLoad.GameData().itemState.pianokey3.useFor;
        } else if (obj.name.ToLower() == "item_musicsheet2") {
            obj.data = _GameSaveLoad.GameData().itemState.musicsheet2.useFor;
        } else if (obj.name.ToLower() == "item_casketkey") {
            obj.data = _GameSaveLoad.GameData().itemState.casketkey.useFor;
        } else if (obj.name.ToLower() == "item_nails3") {
            obj.data = _GameSaveLoad.GameData().itemState.nails3.useFor;
        } else if (obj.name.ToLower() == "item_sliced_carrot") {
            obj.data = _GameSaveLoad.GameData().itemState.slicedcarrot.useFor;
        } else if (obj.name.ToLower() == "item_sliced_tomato") {
            obj.data = _GameSaveLoad.GameData().itemState.slicedtomato.useFor;
        } else if (obj.name.ToLower() == "item_box") {
            obj.data = _GameSaveLoad.GameData().itemState.box.useFor;
        }
    }

    /// <summary>
    /// Has the signature of a panel transition delegate but ignores both arguments. It only moves
    /// sequence from 0 to 10, so a switch that is already pending stays as it is.
    /// </summary>
    public void QueueToSwitchGameMode(UIPanelBase panel, EZTransition transition) {
        if (this.sequence == 0) {
            this.sequence = 10;
        }
    }

    /// <summary>
    /// Loads Audio/SFX/&lt;name&gt; from Resources and plays it on sfxAS. It also plays it once at
    /// the world origin at the saved SFX volume, then sets sfxAS's clip back to null. A name with
    /// no matching file loads null.
    /// </summary>
    public void PlaySFX(string name) {
        sfxAS.clip = null;
        sfxAS.clip = Resources.Load("Audio/SFX/" + name, typeof(AudioClip)) as AudioClip;
        sfxAS.Play();
        AudioSource.PlayClipAtPoint(sfxAS.clip, Vector3.zero, _SettingSaveLoad.SettingData().sfxVolume);
        sfxAS.clip = null;
    }

    /// <summary>
    /// Plays on the loop source at voice volume. It drops the old clip and unloads unused assets
    /// first, and renames the source to the clip name. The loop flag stays as the last PlaySFXLoop
    /// call left it.
    /// </summary>
    public void PlayVoiceOver(string name) {
        this.sfxLoopAS.clip = null;
        Resources.UnloadUnusedAssets();
        this.sfxLoopAS.clip = Resources.Load("Audio/SFX/" + name, typeof(AudioClip)) as AudioClip;
        this.sfxLoopAS.name = name;
        this.sfxLoopAS.volume = _SettingSaveLoad.SettingData().voiceVolume;
        this.sfxLoopAS.Play();
    }

    /// <summary>
    /// Replaces whatever plays on sfxLoopAS with a looping clip. Setting the source's name renames
    /// its GameObject, so StopSFX(name) can find it with GameObject.Find. Unused assets are
    /// unloaded only outside the editor.
    /// </summary>
    public void PlaySFXLoop(string name) {
        sfxLoopAS.clip = null;
        if (!Application.isEditor) {
            Resources.UnloadUnusedAssets();
        }
        sfxLoopAS.clip = Resources.Load("Audio/SFX/" + name, typeof(AudioClip)) as AudioClip;
        sfxLoopAS.name = name;
        sfxLoopAS.loop = true;
        sfxLoopAS.volume = _SettingSaveLoad.SettingData().sfxVolume;
        sfxLoopAS.Play();
    }

    /// <summary>
    /// Same as PlaySFXLoop except that the loop flag is not touched, so it keeps whatever value it
    /// had before.
    /// </summary>
    public void PlaySFXWithoutLoop(string name) {
        sfxLoopAS.clip = null;
        if (!Application.isEditor) {
            Resources.UnloadUnusedAssets();
        }
        sfxLoopAS.clip = Resources.Load("Audio/SFX/" + name, typeof(AudioClip)) as AudioClip;
        sfxLoopAS.name = name;
        sfxLoopAS.volume = _SettingSaveLoad.SettingData().sfxVolume;
        sfxLoopAS.Play();
    }

    /// <summary>
    /// Stops the AudioSource on the object with this name. Any exception, for example when no
    /// object has that name, is caught and discarded.
    /// </summary>
    public void StopSFX(string name) {
        try {
            GameObject.Find(name).GetComponent<AudioSource>().Stop();
        } catch (System.Exception e) {
            e.ToString();
        }
    }

    public void PlayDialog(string name) {
        dialog.playDialog(name);
    }

    /// <summary>
    /// Lays out the interface for GlobalDefines.GAME_MODE: any main-game mode (onGame1 to
    /// onGame12), the hidden-object scene (onHOG) or a mini-game. A pending dismiss and the skip
    /// particles are cancelled first; other modes get only that reset.
    /// </summary>
    public void SwitchGameMode() {
        isDismissInterface = false;
        StopCoroutine("DismissInterface");
        for (int i = 0; i < parSkip.Length; i++) {
            parSkip[i].emit = false;
        }

        // Main game: the bar shows the inventory and objective tabs plus the hint (gameLevel 0) or
        // the alternate hint button (other levels). Skip, back, help and the mini-game controls
        // are hidden.
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onGame1 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame2 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame3 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame4 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame5 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame6 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame7 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame8 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame9 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame10 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame11 ||
            GlobalDefines.Instance.GAME_MODE == GameMode.onGame12) {
            this.preventInventoryToDismiss = false;
            this.journal.Hide(false);
            this.bgHelp.Hide(true);
            this.find10.Hide(true);
            this.skip.Hide(true);
            this.skipBar.Value = 0;
            this.skipBar.Hide(true);
            this.back.Hide(true);
            this.uiGame.Hide(false);
            this.uiGame.GetComponent<BoxCollider>().enabled = true;
            // Puts the collider back over the left button area, the same place as in Start.
            this.uiGame.GetComponent<BoxCollider>().center = new Vector3(-225, 20, -3);
            this.uiGame.GetComponent<BoxCollider>().size = new Vector3(118, 38, 1);
            MelvatoAds.SetVisible(true);
            this.uiGame.SetValueChangedDelegate(CheckBack);

            this.uiMiniGame.Hide(true);
            this.findItem.Hide(true);
            this.inventory.Hide(false);
            this.inventory.SetInputDelegate(DismissCoroutine);
            this.inventory.SetValueChangedDelegate(CheckButton);
            this.objective.Hide(false);
            this.objective.SetInputDelegate(DismissCoroutine);
            this.objective.SetValueChangedDelegate(CheckButton);

            // The hint collider is opened only if the recharge has already finished; otherwise it
            // is disabled and shrunk to zero size.
            if (_GameSaveLoad.GameData().gameLevel == 0) {
                this.hint.Hide(false);
                if (!hintIsFull) {
                    this.hint.GetComponent<BoxCollider>().enabled = false;
                    this.hint.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
                } else {
                    this.hint.GetComponent<BoxCollider>().enabled = true;
                    this.hint.GetComponent<BoxCollider>().size = new Vector3(60, 80, 0);
                }
                this.hint.SetValueChangedDelegate(CheckButton);
            } else {
                this.hintNightmare.Hide(false);
            }
            this.help.Hide(true);
            // The recharge resumes only on Level1.
            if (GlobalDefines.Instance.GAME_LEVEL == GameLevel.Level1) {
                this.animHint.UnpauseAnim();
            }
            this.animHint.Hide(false);

            // The inventory tab becomes the active view. Because inventory.controlIsEnabled has
            // just been set to false, the next block always shows the slots, arrows and items and
            // hides the task lines, and the objective block after it never runs here.
            this.inventory.controlIsEnabled = false;
            this.objective.controlIsEnabled = true;

            // Turns back on the hint-full particles that a mini-game hid.
            if (hintAlreadyFull && _GameSaveLoad.GameData().gameLevel == 0) {
                hintAlreadyFull = false;
                for (int i = 0; i < parHintFull.Length; i++) {
                    parHintFull[i].emit = true;
                }
            }

            if (firstTimeLoad) {
                this.objective.controlIsEnabled = true;
            }
            if (!this.inventory.controlIsEnabled) {
                for (int i = 0; i < task.Length; i++) {
                    task[i].gameObject.SetActive(false);
                }
                this.objective.GetComponent<BoxCollider>().enabled = true;
                this.leftButton.Hide(false);
                this.rightButton.Hide(false);
                for (int i = 0; i < slot.Length; i++) {
                    this.slot[i].Hide(false);
                }
                for (int i = 0; i < itemCollected.Count; i++) {
                    this.itemCollected[i].Hide(false);
                }
            }
            if (!this.objective.controlIsEnabled) {
                for (int i = 0; i < task.Length; i++) {
                    task[i].gameObject.SetActive(true);
                }
                this.inventory.GetComponent<BoxCollider>().enabled = true;
                this.rightButton.Hide(true);
                this.leftButton.Hide(true);
                for (int i = 0; i < slot.Length; i++) {
                    this.slot[i].Hide(true);
                }
                for (int i = 0; i < itemCollected.Count; i++) {
                    this.itemCollected[i].Hide(true);
                }
            }

            // Hidden-object names are not shown in the main game.
            for (int i = 0; i < hogTextSlot.Length; i++) {
                hogTextSlot[i].Hide(true);
            }
            UpdateInventory();
            // On the first main-game layout only, each existing item also gets the pointer
            // overload of CheckBack as an input delegate.
            if (firstTimeLoad) {
                firstTimeLoad = false;
                for (int j = 0; j < this.itemCollected.Count; j++) {
                    this.itemCollected[j].AddInputDelegate(CheckBack);
                }
            }
        } else if (GlobalDefines.Instance.GAME_MODE == GameMode.onHOG) {
            MelvatoAds.SetVisible(false);
            StopCoroutine("CountingDismissInterface");
            this.uiGame.Hide(false);
            this.uiGame.GetComponent<BoxCollider>().enabled = false;
            this.uiGame.SetValueChangedDelegate(CheckBack);

            this.uiMiniGame.Hide(true);
            this.inventory.Hide(true);
            this.findItem.Hide(false);
            this.findItem.SetValueChangedDelegate(CheckButton);
            this.findItem.controlIsEnabled = false;
            this.objective.controlIsEnabled = true;

            this.objective.GetComponent<BoxCollider>().enabled = true;
            this.objective.Hide(false);
            this.objective.RemoveInputDelegate(DismissCoroutine);
            this.objective.SetValueChangedDelegate(CheckButton);
            for (int i = 0; i < task.Length; i++) {
                task[i].gameObject.SetActive(false);
            }
            if (_GameSaveLoad.GameData().gameLevel == 0) {
                this.animHint.SetColor(new Color(1, 1, 1));
                this.hint.Hide(false);
                this.hint.SetValueChangedDelegate(CheckButton);
            } else {
                this.hintNightmare.Hide(false);
            }
            this.hogText.SetActive(true);
            for (int i = 0; i < slot.Length; i++) {
                this.slot[i].Hide(true);
            }
            for (int i = 0; i < itemCollected.Count; i++) {
                this.itemCollected[i].Hide(true);
            }
            if (GlobalDefines.Instance.ENTER_MG == false) {
                for (int i = 0; i < hogTextSlot.Length; i++) {
                    hogTextSlot[i].Hide(false);
                    // Names not yet found get full alpha in their current colour; names already in
                    // colorHOGTextDone keep that colour.
                    if (hogTextSlot[i].color != colorHOGTextDone) {
                        hogTextSlot[i].SetColor(new Color(hogTextSlot[i].color.r, hogTextSlot[i].color.g, hogTextSlot[i].color.b, 1));
                    }
                }
            } else {
                this.find10.Hide(false);
            }
            this.rightButton.Hide(true);
            this.leftButton.Hide(true);
            interfaceManager.BringIn();
        } else if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame) {
            MelvatoAds.SetVisible(true);
            StopCoroutine("CountingDismissInterface");
            for (int i = 0; i < task.Length; i++) {
                task[i].gameObject.SetActive(false);
            }
            this.journal.Hide(true);
            this.bgHelp.Hide(false);
            this.findItem.Hide(true);
            this.objective.Hide(true);
            this.inventory.Hide(true);
            this.uiGame.Hide(true);
            this.uiGame.GetComponent<BoxCollider>().enabled = false;
            this.uiMiniGame.Hide(false);
            this.uiMiniGame.GetComponent<BoxCollider>().center = new Vector3(0, 0, 1);
            this.uiMiniGame.GetComponent<BoxCollider>().size = new Vector3(0, 0, 1);
            this.uiMiniGame.SetInputDelegate(CheckBack);

            this.back.Hide(false);
            this.back.GetComponent<BoxCollider>().size = new Vector3(123, 30, 1);
            this.skipBar.Hide(false);
            this.skipBar.Value = 0;
            this.skip.controlIsEnabled = false;
            this.skip.Hide(false);
            this.skip.GetComponent<BoxCollider>().size = new Vector3(123, 30, 1);
            this.help.Hide(false);
            this.help.SetValueChangedDelegate(CheckButton);

            this.hint.Hide(false);
            this.hint.GetComponent<BoxCollider>().enabled = true;
            this.hint.GetComponent<BoxCollider>().size = new Vector3(60, 80, 0);
            this.hint.SetValueChangedDelegate(CheckButton);
            this.hintNightmare.Hide(true);
            this.animHint.PauseAnim();
            this.animHint.Hide(true);
            for (int i = 0; i < slot.Length; i++) {
                this.slot[i].Hide(true);
            }
            for (int i = 0; i < itemCollected.Count; i++) {
                this.itemCollected[i].Hide(true);
            }

            // Hides the hint-full particles for the mini-game and records this in hintAlreadyFull,
            // so the main-game layout can restore them.
            if (parHintFull[0].emit && _GameSaveLoad.GameData().gameLevel == 0) {
                for (int i = 0; i < parHintFull.Length; i++) {
                    parHintFull[i].emit = false;
                }
                hintAlreadyFull = true;
            }
            // With cheat mode active the skip bar is preset to 0.95. At LateUpdate's 0.02 per
            // second it then fills in 2.5 s.
            if (GlobalDefines.Instance.CHEAT_MODE && GlobalDefines.Instance.CHEAT_ACTIVATED && skipBar.Value < 1) {
                skipBar.Value = 0.95f;
            }
            this.rightButton.Hide(true);
            this.leftButton.Hide(true);
            interfaceManager.BringIn();
        }
    }

    /// <summary>
    /// Hovering the journal shows frame 5, unless an item is being dragged.
    /// </summary>
    void SetOverJournal(IObjMelvato obj) {
        if (this.objToDrag == null) {
            this.journal.gotoAndStop(5);
        }
    }

    /// <summary>
    /// Mouse-out returns the journal to frame 0, unless an item is being dragged.
    /// </summary>
    void SetNormalJournal(IObjMelvato obj) {
        if (this.objToDrag == null) {
            this.journal.gotoAndStop(0);
        }
    }

    /// <summary>
    /// Input delegate on items, arrows and tabs. Pointer movement cancels a scheduled
    /// DismissInterface, and during a drag the move is turned into NO_CHANGE.
    /// </summary>
    void DismissCoroutine(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE) {
            if (this.objToDrag != null) {
                ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
            }
            isDismissInterface = false;
            StopCoroutine("DismissInterface");
        }
    }

    /// <summary>
    /// Toggles the panel by its world y. At -389 ShowInterface brings it in; at -298
    /// DismissInterface hides it after 0.1 s. Any other y, as during a transition, does nothing.
    /// Outside HOG and mini-games the auto-dismiss countdown is cancelled first.
    /// </summary>
    public void CheckBack(IUIObject obj) {
        if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
            StopCoroutine("CountingDismissInterface");
        }
        if (this.interfaceManager.transform.position.y == -389) {
            ShowInterface();
        } else if (this.interfaceManager.transform.position.y == -298) {
            StartCoroutine("DismissInterface");
        }
    }

    public void CheckBack(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE) {
        }
    }

    /// <summary>
    /// Resets the cursor and hides the text box, the item label and the comment. Only when the
    /// panel is at y -389 does it bring the panel in and, outside HOG and mini-games, start the
    /// six-second auto-dismiss. When both tabs are enabled, the objective button is disabled and
    /// the slots are shown, but if the inventory tab is visible the slots and arrows are hidden
    /// again.
    /// </summary>
    public void ShowInterface() {
        isDismissInterface = false;
        StopCoroutine("DismissInterface");
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        if (showText != null) {
            showText.HideTextBox(true);
        }
        if (showLabelItem != null) {
            showLabelItem.HideLabelItem(true);
        }
        if (showComment != null) {
            showComment.HideComment(true);
        }
        if (this.interfaceManager.transform.position.y == -389) {
            if (this.inventory.controlIsEnabled && this.objective.controlIsEnabled) {
                this.objective.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                for (int i = 0; i < slot.Length; i++) {
                    this.slot[i].Hide(false);
                }
                rightButton.Hide(false);
                leftButton.Hide(false);

                if (!this.inventory.IsHidden()) {
                    this.inventory.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                    for (int i = 0; i < slot.Length; i++) {
                        this.slot[i].Hide(true);
                    }
                    rightButton.Hide(true);
                    leftButton.Hide(true);
                }
            }
            this.interfaceManager.BringIn();
            if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                StartCoroutine("CountingDismissInterface");
            }
        }
    }

    /// <summary>
    /// Transition-delegate form that starts DismissInterface, hiding the panel after 0.1 s.
    /// </summary>
    void DismissInterfaceNow(UIPanelBase panel, EZTransition transition) {
        StartCoroutine("DismissInterface");
    }

    /// <summary>
    /// Sets isDismissInterface and restarts the two-second PendingDismissInterface timer that
    /// clears it again.
    /// </summary>
    public void PendingDismissInterfaceNow() {
        isDismissInterface = true;
        StopCoroutine("PendingDismissInterface");
        StartCoroutine("PendingDismissInterface");
    }

    /// <summary>
    /// Restarting PendingDismissInterfaceNow before the 2 s are up resets the timer.
    /// </summary>
    IEnumerator PendingDismissInterface() {
        // prevent instant dismiss interface
        yield return new WaitForSeconds(2f);
        isDismissInterface = false;
    }

    /// <summary>
    /// Stops only the PendingDismissInterface timer, leaving isDismissInterface as it is.
    /// CountingDismissInterface is not affected.
    /// </summary>
    public void StopCountingDismissInterface() {
        StopCoroutine("PendingDismissInterface");
    }

    /// <summary>
    /// Auto-hide: after 6 s, outside HOG and mini-games, it starts DismissInterface. Most callers
    /// start it by name so that StopCoroutine("CountingDismissInterface") can cancel it; the copy
    /// that AutoSwitchToObjective starts from an IEnumerator is not reached by that string-based
    /// stop.
    /// </summary>
    IEnumerator CountingDismissInterface() {
        yield return new WaitForSeconds(6f);
        if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
            StartCoroutine("DismissInterface");
        }
    }

    /// <summary>
    /// Hides the panel after 0.1 s unless preventInventoryToDismiss is set; in that case it starts
    /// another six-second countdown. So while a drag is in progress the bar stays up and the check
    /// repeats about every 6.1 s.
    /// </summary>
    IEnumerator DismissInterface() {
        yield return new WaitForSeconds(0.1f);
        if (!preventInventoryToDismiss) {
            interfaceManager.Dismiss();
            preventInventoryToDismiss = false;
            isDismissInterface = false;
        } else {
            StartCoroutine("CountingDismissInterface");
        }
    }

    /// <summary>
    /// Arrow clicks scroll the inventory; during a drag they send the dragged item back instead.
    /// </summary>
    void CheckRightButton(IUIObject obj) {
        this.ClickRight();
    }

    void CheckLeftButton(IUIObject obj) {
        this.ClickLeft();
    }

    /// <summary>
    /// Shared value-changed handler for the interface buttons, dispatched on the button's
    /// GameObject name: Menu, Inventory, FindItem, Objective, Hint, Journal and Help.
    /// </summary>
    void CheckButton(IUIObject obj) {
        // Remembers whether the custom cursor was hidden, shows it, and opens the options on the
        // Pause Controller object.
        if (obj.name == "Menu") {
            GlobalDefines.Instance.IS_HIDDEN_CURSOR_TEMP = CustomCursor.HideCursor();
            CustomCursor.HideCursor(false);
            this.PlaySFX("Interface");
            GameObject.Find("Pause Controller").GetComponent<Pause>().ShowOption();
        } else if (obj.name == "Inventory") {
            this.PlaySFX("Interface");

            this.uiGame.GetComponent<BoxCollider>().center = new Vector3(-225, 20.0f, -3f);
            this.uiGame.GetComponent<BoxCollider>().size = new Vector3(118f, 38f, 1f);

            this.preventInventoryToDismiss = false;
            this.inventory.controlIsEnabled = false;
            this.objective.controlIsEnabled = true;
            this.inventory.GetComponent<BoxCollider>().enabled = false;
            this.objective.GetComponent<BoxCollider>().enabled = true;
            for (int i = 0; i < slot.Length; i++) {
                this.slot[i].Hide(false);
            }
            for (int i = 0; i < task.Length; i++) {
                task[i].gameObject.SetActive(false);
            }
            rightButton.Hide(false);
            leftButton.Hide(false);
            for (int i = 0; i < itemCollected.Count; i++) {
                this.itemCollected[i].Hide(false);
            }
            if (this.interfaceManager.transform.position.y == -389) {
                ShowInterface();
            }
            UpdateInventory();
            if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                StartCoroutine("CountingDismissInterface");
            }
        } else if (obj.name == "FindItem") {
            this.PlaySFX("Interface");

            this.findItem.controlIsEnabled = false;
            this.objective.controlIsEnabled = true;
            this.findItem.GetComponent<BoxCollider>().enabled = false;
            this.objective.GetComponent<BoxCollider>().enabled = true;
            this.hogText.SetActive(true);
            for (int i = 0; i < task.Length; i++) {
                task[i].gameObject.SetActive(false);
            }
            if (GlobalDefines.Instance.ENTER_MG == false) {
                for (int i = 0; i < hogTextSlot.Length; i++) {
                    hogTextSlot[i].Hide(false);
                }
            } else {
                this.find10.Hide(false);
            }
        } else if (obj.name == "Objective") {
            if (this.objToDrag == null) {
                this.uiGame.GetComponent<BoxCollider>().center = new Vector3(225, 20.0f, -3f);
                this.uiGame.GetComponent<BoxCollider>().size = new Vector3(118f, 38f, 1f);

                this.preventInventoryToDismiss = false;
                this.PlaySFX("Interface");
                this.find10.Hide(true);
                this.findItem.controlIsEnabled = true;
                this.findItem.GetComponent<BoxCollider>().enabled = true;
                this.objective.controlIsEnabled = false;
                this.objective.GetComponent<BoxCollider>().enabled = false;

                if (!this.inventory.IsHidden()) {
                    this.inventory.controlIsEnabled = true;
                    this.inventory.GetComponent<BoxCollider>().enabled = true;
                }
                if (!this.findItem.IsHidden()) {
                    this.findItem.controlIsEnabled = true;
                    this.hogText.SetActive(false);
                    for (int i = 0; i < hogTextSlot.Length; i++) {
                        hogTextSlot[i].Hide(true);
                    }
                }
                for (int i = 0; i < slot.Length; i++) {
                    this.slot[i].Hide(true);
                }
                for (int i = 0; i < task.Length; i++) {
                    task[i].gameObject.SetActive(true);
                }
                this.rightButton.Hide(true);
                this.leftButton.Hide(true);
                for (int i = 0; i < itemCollected.Count; i++) {
                    this.itemCollected[i].Hide(true);
                }
                if (this.interfaceManager.transform.position.y == -389) {
                    ShowInterface();
                }
            } else {
                ReleaseObjDrag();
            }
            if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                StartCoroutine("CountingDismissInterface");
            }
        } else if (obj.name == "Skip") {
        } else if (obj.name == "Hint") {
            PlaySFX("HintTrigger");
            if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame) {
                UIButton temp = obj as UIButton;
                temp.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                GameObject.Find("Controller").GetComponent<SceneBase>().CallHelp2ForMG();
            } else {
                bool hintTrigger = false;
                if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                    string findThis = HintSystem.FindItem();
                    if (findThis == string.Empty) {
                        GameObject.Find("Controller").GetComponent<SceneBase>().ForceClosePopUp(findThis);
                        hintTrigger = false;
                    } else {
                        if (findThis.Contains("PopUp") || findThis.Contains("HOG")) {
                            GameObject.Find("Controller").GetComponent<SceneBase>().ForceClosePopUp(findThis);
                        }
                        CallParticleHint(findThis);
                        hintTrigger = true;
                    }
                } else if (GlobalDefines.Instance.GAME_MODE == GameMode.onHOG) {
                    GameObject.Find("Controller").GetComponent<SceneBase>().CallHint();
                    hintTrigger = true;
                }
                if (hintTrigger) {
                    hintIsFull = false;
                    this.hint.GetComponent<BoxCollider>().enabled = false;
                    for (int i = 0; i < parHintFull.Length; i++) {
                        parHintFull[i].emit = false;
                    }
                    animHint.SetAnimCompleteDelegate(HintFull);
                    if (GlobalDefines.Instance.CHEAT_ACTIVATED) {
                        if (GlobalDefines.Instance.HINT_MODE_CHARGE_QUICKLY) {
                            animHint.PlayAnim(1);
                        } else {
                            animHint.PlayAnim(0);
                        }
                    } else {
                        animHint.PlayAnim(0);
                    }
                }
            }
        } else if (obj.name == "Back") {
        } else if (obj.name == "Journal") {
            GameObject.Find("Controller").GetComponent<SceneBase>().CheckTutoJournal();
            UIButtonMelvato tempObj = obj as UIButtonMelvato;
            PlaySFX("BookOpen");
            tempObj.gotoAndStop(5);
            journal.SetAnimCompleteDelegate(CallJournal);
            UIManager.instance.LockInput();
            journal.gotoAndPlayThenStop(0, 4);
            journal.removeEventListener(MouseEvent.MOUSEOUT);
        } else if (obj.name == "Help") {
            UIButton temp = obj as UIButton;
            temp.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            GameObject.Find("Controller").GetComponent<SceneBase>().CallHelpForMG();
        }
    }

    /// <summary>
    /// Starts the hint particles at a fixed local point and moves them over 1 s to the named
    /// object. A few names get fixed offsets, and Hut Door goes to a fixed point. There must be an
    /// object with this name that has a UIButton. Arrival continues in ParticleHintOnDestination.
    /// </summary>
    void CallParticleHint(string name) {
        this.parHintParent.transform.localPosition = new Vector3(420, -381f, -61f);
        this.objHintToFind = GameObject.Find(name).GetComponent<UIButton>();
        for (int i = 0; i < parHintMove.Length; i++) {
            parHintMove[i].emit = true;
        }
        if (name == "carkey") {
            AnimatePosition.Do(this.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(objHintToFind.transform.position.x, objHintToFind.transform.position.y + 70, parHintParent.transform.position.z), EZAnimation.linear, 1f, 0f, null, ParticleHintOnDestination);
        } else if (name == "Rear Glass" || name == "brokenRearGlass") {
            AnimatePosition.Do(this.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(objHintToFind.transform.position.x + 60f, objHintToFind.transform.position.y + 130, parHintParent.transform.position.z), EZAnimation.linear, 1f, 0f, null, ParticleHintOnDestination);
        } else if (name == "Hut Door") {
            AnimatePosition.Do(this.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(-100, -10, parHintParent.transform.position.z), EZAnimation.linear, 1f, 0f, null, ParticleHintOnDestination);
        } else {
            AnimatePosition.Do(this.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(objHintToFind.transform.position.x, objHintToFind.transform.position.y, parHintParent.transform.position.z), EZAnimation.linear, 1f, 0f, null, ParticleHintOnDestination);
        }
    }

    /// <summary>
    /// Random.Range(0, 2) gives 0 or 1, and 0 becomes -1. The particles turn one full turn that way
    /// over 0.5 s, then ParticleHintRotationContinue runs a second 0.5 s rotation and
    /// ParticleHintRotationFinished stops the emission.
    /// </summary>
    void ParticleHintOnDestination(EZAnimation anim) {
        rotateDirection = UnityEngine.Random.Range(0, 2);
        if (rotateDirection == 0) {
            rotateDirection = -1;
        }

        AnimateRotationEuler.Do(parHintParent.gameObject, EZAnimation.ANIM_MODE.By, rotateDirection * Vector3.forward * 360, EZAnimation.linear, 0.5f, 0f, null, ParticleHintRotationContinue);
    }

    void ParticleHintRotationContinue(EZAnimation anim) {
        AnimateRotationEuler.Do(parHintParent.gameObject, EZAnimation.ANIM_MODE.To, rotateDirection * Vector3.forward * 360, EZAnimation.linear, 0.5f, 0f, null, ParticleHintRotationFinished);
    }

    void ParticleHintRotationFinished(EZAnimation anim) {
        for (int i = 0; i < parHintMove.Length; i++) {
            parHintMove[i].emit = false;
        }
    }

    /// <summary>
    /// Clears the completion delegate so later journal animations do not load the scene again.
    /// </summary>
    void CallJournal(SpriteBase sprite) {
        UIManager.instance.UnlockInput();
        journal.SetAnimCompleteDelegate(null);
        Application.LoadLevelAdditive("Journal");
    }

    /// <summary>
    /// Unlocks journal picture idx only once; a call for a picture that is already available does
    /// nothing. It saves, then plays animation code 0 with a closing-book sound attached to frame
    /// 6.
    /// </summary>
    public void UpdateJournal(int idx) {
        if (!_GameSaveLoad.GameData().journalPicAvailable[idx]) {
            _GameSaveLoad.GameData().journalPicAvailable[idx] = true;
            _GameSaveLoad.Save();
            PlaySFX("BookOpen");
            journal.addFrameEventListener(6, PlaySFXCloseBook);
            journal.playAnimCode(0);
        }
    }

    void PlaySFXCloseBook(IObjMelvato obj) {
        PlaySFX("BookClose");
    }

    /// <summary>
    /// Plays closing animation code 1 and adds back the mouse-out handler that was removed when the
    /// journal opened.
    /// </summary>
    public void CloseJournal() {
        PlaySFX("BookClose");
        journal.playAnimCode(1);
        journal.addEventListener(MouseEvent.MOUSEOUT, SetNormalJournal);
    }

    /// <summary>
    /// Forces the objective tab by calling CheckButton with the objective button.
    /// preventInventoryToDismiss is set first, but the Objective branch clears it again when
    /// nothing is dragged, so it only stays set during a drag (when the item is sent back instead).
    /// It then starts a six-second countdown.
    /// </summary>
    void AutoSwitchToObjective() {
        preventInventoryToDismiss = true;
        CheckButton(objective);
        StartCoroutine(CountingDismissInterface());
    }

    /// <summary>
    /// Adds a task after 0.3 s. slot -1, used by the one-argument overload, fills the first empty
    /// line; a given slot overwrites that line.
    /// </summary>
    public void SetObjective(string taskName, int slot) {
        // manoeuvre interface to objective mode
        AutoSwitchToObjective();
        StartCoroutine(WaitEndOfFrame(taskName, slot));
    }

    public void SetObjective(string taskName) {
        // manoeuvre interface to objective mode
        AutoSwitchToObjective();
        StartCoroutine(WaitEndOfFrame(taskName, -1));
    }

    /// <summary>
    /// Clears preventInventoryToDismiss after 2 s.
    /// </summary>
    IEnumerator PreventInventoryDismiss() {
        yield return new WaitForSeconds(2f);
        preventInventoryToDismiss = false;
    }

    /// <summary>
    /// Waits 0.3 s, then queues the task in showObjective. If the queue was empty the banner is
    /// shown at once; otherwise the banner chain reaches it later.
    /// </summary>
    IEnumerator WaitEndOfFrame(string taskName, int slot) {
        yield return new WaitForSeconds(0.3f);

        if (showObjective == string.Empty) {
            showObjective = Module.AddItem(showObjective, taskName);
            ShowObjectiveNow();
        } else {
            showObjective = Module.AddItem(showObjective, taskName);
        }
        // Free-line case: the first line with empty text gets the translated name, faded in over
        // 0.5 s after a 0.5 s delay, and the pair (name, InProgress) is appended to the save. If
        // no line is empty, nothing is shown or stored.
        if (slot < 0) {
            for (int i = 0; i < task.Length; i++) {
                if (task[i].Text == string.Empty) {
                    task[i].Text = TextManager.GetText(taskName);
                    FadeText.Do(task[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0.5f, null, null);
                    _GameSaveLoad.GameData().task = Module.AddItem(_GameSaveLoad.GameData().task, taskName);
                    _GameSaveLoad.GameData().task = Module.AddItem(_GameSaveLoad.GameData().task, "InProgress");
                    _GameSaveLoad.Save();
                    break;
                }
            }
        } else {
            task[slot].Text = TextManager.GetText(taskName);
            FadeTextAlpha.Do(task[slot], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0.5f, null, null);
            if (slot == 0) {
                _GameSaveLoad.GameData().task = Module.SwapItemByPos(_GameSaveLoad.GameData().task, 1, taskName);
                _GameSaveLoad.GameData().task = Module.SwapItemByPos(_GameSaveLoad.GameData().task, 2, "InProgress");
            } else {
                _GameSaveLoad.GameData().task = Module.SwapItemByPos(_GameSaveLoad.GameData().task, slot * 2 + 1, taskName);
                _GameSaveLoad.GameData().task = Module.SwapItemByPos(_GameSaveLoad.GameData().task, slot * 2 + 2, "InProgress");
            }
            _GameSaveLoad.Save();
        }
    }

    /// <summary>
    /// Shows the first entry of showObjective as a new-objective banner if it contains Task. The
    /// number after the first four characters picks the TASK&lt;n&gt; text, so Task3 gives i = 3.
    /// The banner fades in over 1 s, then FadeOutNewObjective fades it out.
    /// </summary>
    void ShowObjectiveNow() {
        this.PlaySFX("Objective");
        string getTask = Module.GetItemPos(showObjective, 1);
        if (getTask.Contains("Task")) {
            int i = int.Parse(getTask.Substring(4, getTask.Length - 4));
            if (taskToShow[0] != null) {
                taskToShow[0].Hide(false);
                FadeSprite.Do(this.taskToShow[0], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 1, 0, null, FadeOutNewObjective);
                if (taskToShow[0].spriteText) {
                    taskToShow[0].spriteText.Text = TextManager.GetText("OBJECTIVE_NEW") + TextManager.GetText("TASK" + i);
                    FadeText.Do(this.taskToShow[0].spriteText, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 1, 0, null, null);
                } else {
                    Debug.LogWarning("Text Failed To Fade In");
                }
            }
        }
    }

    /// <summary>
    /// Hides both banners at once; the queue in showObjective is left as it is.
    /// </summary>
    public void HideObjectiveNow() {
        this.taskToShow[1].Hide(true);
        this.taskToShow[0].Hide(true);
    }

    /// <summary>
    /// After the fade-in, holds the banner for 3.5 s and fades it out over 1 s. NextNewObjective
    /// then continues the queue.
    /// </summary>
    void FadeOutNewObjective(EZAnimation anim) {
        anim.nullifySprite();
        FadeSprite.Do(this.taskToShow[0], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 1, 3.5f, null, NextNewObjective);
        if (taskToShow[0].spriteText) {
            FadeText.Do(this.taskToShow[0].spriteText, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 1, 3.5f, null, null);
        } else {
            Debug.LogWarning("Text Failed To Fade In");
        }
    }

    /// <summary>
    /// Drops the shown entry of showObjective and moves to the next. An ObjectiveCompleted entry
    /// goes to MarkObjectiveFinished with its 18-character "ObjectiveCompleted" prefix removed, a
    /// task entry gets its banner, and an empty queue hides banner 0.
    /// </summary>
    void NextNewObjective(EZAnimation anim) {
        if (anim != null) {
            anim.nullifySprite();
        }
        showObjective = Module.CutText(showObjective, 1);
        if (Module.GetItemPos(showObjective, 1).Contains("ObjectiveCompleted")) {
            MarkObjectiveFinished(Module.GetItemPos(showObjective, 1).Substring(18));
        } else if (showObjective != string.Empty) {
            ShowObjectiveNow();
        } else if (taskToShow[0] != null) {
            taskToShow[0].Hide(true);
        }
    }

    /// <summary>
    /// Compares translated text, so it finds only lines filled in the current language.
    /// </summary>
    public bool CheckObjective(string taskName) {
        taskName = TextManager.GetText(taskName);
        for (int i = 0; i < task.Length; i++) {
            if (task[i].Text == taskName) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 0 when no line matches, the same value as a match on the first line.
    /// </summary>
    public int GetTaskIndex(string taskName) {
        taskName = TextManager.GetText(taskName);
        for (int i = 0; i < task.Length; i++) {
            if (task[i].Text == taskName) {
                return i;
            }
        }
        return 0;
    }

    public void MarkObjectiveFinished(string taskName) {
        MarkObjectiveFinished(taskName, string.Empty);
    }

    /// <summary>
    /// Switches to the objective tab and plays the sound. If another banner is showing (the queue
    /// head does not contain this task), the completion is queued as ObjectiveCompleted&lt;task&gt;
    /// and handled when the chain reaches it. Otherwise it shows the completed banner, marks the
    /// matching line done unless a replacement task is given, sets its saved status to Done, and
    /// with a replacement calls SetObjective on the same line.
    /// </summary>
    public void MarkObjectiveFinished(string taskName, string newTaskName) {
        // manoeuvre interface to objective mode
        AutoSwitchToObjective();

        this.PlaySFX("Objective");
        if (showObjective != string.Empty) {
            if (!Module.GetItemPos(showObjective, 1).Contains(taskName)) {
                showObjective = Module.AddItem(showObjective, "ObjectiveCompleted" + taskName);
                return;
            }
        } else {
            // With an empty queue the completion becomes its first entry, so the banner chain
            // removes it when this banner ends.
            showObjective = "ObjectiveCompleted" + taskName;
        }

        string conv = taskName;
        // An empty task name clears the queue instead.
        if (taskName != string.Empty) {
            // Parses the digits after "Task", so Task12 gives 12 and the banner uses the TASK12
            // text key.
            int i = int.Parse(taskName.Substring(4, taskName.Length - 4));
            taskName = TextManager.GetText(taskName);
            taskToShow[1].Hide(false);
            FadeSprite.Do(this.taskToShow[1], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 1, 0, null, FadeOutCompletedObjective);
            if (taskToShow[1].spriteText) {
                taskToShow[1].spriteText.Text = TextManager.GetText("OBJECTIVE_COMPLETE") + TextManager.GetText("TASK" + i);
                FadeText.Do(this.taskToShow[1].spriteText, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 1, 0, null, null);
            } else {
                Debug.LogWarning("Text Failed To Fade Out");
            }
            for (int j = 0; j < task.Length; j++) {
                if (task[j].Text == taskName) {
                    if (newTaskName == string.Empty) {
                        task[j].SetColor(colorHOGTextDone);
                    }
                    // Writes Done to the entry one past the position CheckItem reports for the
                    // task name, which is its status entry in the name and status pairs.
                    _GameSaveLoad.GameData().task = Module.SwapItemByPos(_GameSaveLoad.GameData().task, Module.CheckItem(conv, _GameSaveLoad.GameData().task) + 1, "Done");
                    _GameSaveLoad.Save();
                    if (newTaskName != string.Empty) {
                        SetObjective(newTaskName, j);
                    }
                    return;
                }
            }
        } else {
            showObjective = string.Empty;
        }
    }

    /// <summary>
    /// Same hold-and-fade as the new-objective banner: a 3.5 s hold, then a 1 s fade-out, ending in
    /// CheckAnyObjectivePending.
    /// </summary>
    void FadeOutCompletedObjective(EZAnimation anim) {
        anim.nullifySprite();
        FadeSprite.Do(this.taskToShow[1], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 1, 3.5f, null, CheckAnyObjectivePending);
        if (taskToShow[1].spriteText) {
            FadeText.Do(this.taskToShow[1].spriteText, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), EZAnimation.linear, 1, 3.5f, null, null);
        } else {
            Debug.LogWarning("Text Failed To Fade Out");
        }
    }

    /// <summary>
    /// Drops the first entry and shows whatever comes next, either a queued completion or a
    /// new-task banner. An empty queue ends the chain.
    /// </summary>
    void CheckAnyObjectivePending(EZAnimation anim) {
        anim.nullifySprite();
        showObjective = Module.CutText(showObjective, 1);
        if (showObjective != string.Empty) {
            if (Module.GetItemPos(showObjective, 1).Contains("ObjectiveCompleted")) {
                MarkObjectiveFinished(Module.GetItemPos(showObjective, 1).Substring(18, Module.GetItemPos(showObjective, 1).Length - 18));
            } else {
                ShowObjectiveNow();
            }
        }
    }

    /// <summary>
    /// Blanks every task line and clears the saved task list. The zero-length fade sets each line
    /// to opaque white at once.
    /// </summary>
    public void MarkAllObjectiveFinished() {
        for (int i = 0; i < task.Length; i++) {
            task[i].Text = string.Empty;
            FadeText.Do(task[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0, 0, null, nullSprite);
        }
        _GameSaveLoad.GameData().task = string.Empty;
        _GameSaveLoad.Save();
    }

    /// <summary>
    /// With skipAnimation, creates the item directly at slot[7]'s local position with no fly-in,
    /// shows the inventory tab, and appends the item to the list and the save. Without it,
    /// QueueGetItem animates the pick-up. Prefabs load as Inventory Item/item_&lt;lower-cased
    /// name&gt;. If all three tempItem cells are busy, nothing happens.
    /// </summary>
    public void GetItem(UIButton item, string useTo, bool skipAnimation) {
        if (skipAnimation) {
            for (int i = 0; i < tempItem.Length; i++) {
                if (tempItem[i] == null) {
                    tempItem[i] = Instantiate(Resources.Load("Inventory Item/item_" + item.name.ToLower(), typeof(UIButton)), slot[7].transform.localPosition, Quaternion.identity) as UIButton;

                    tempItem[i].name = "item_" + item.name.ToLower();
                    tempItem[i].GetComponent<BoxCollider>().enabled = false;
                    interfaceManager.MakeChild(tempItem[i].gameObject);
                    firstIdxSlot += 1;
                    tempItem[i].data = useTo;
                    tempItem[i].AddInputDelegate(DismissCoroutine);
                    tempItem[i].isDraggable = true;
                    tempItem[i].SetDragDropDelegate(DragDropProcess);
                    tempItem[i].SetValueChangedDelegate(DragItem);
                    tempItem[i].AddValueChangedDelegate(ShowItemName);

                    this.inventory.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                    this.objective.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                    objective.GetComponent<BoxCollider>().enabled = true;
                    for (int j = 0; j < slot.Length; j++) {
                        this.slot[j].Hide(false);
                    }
                    for (int j = 0; j < task.Length; j++) {
                        this.task[j].gameObject.SetActive(false);
                    }
                    isDismissInterface = true;
                    rightButton.Hide(false);
                    leftButton.Hide(false);
                    interfaceManager.AddTempTransitionDelegate(SetInterfaceCollider);
                    this.interfaceManager.BringIn();
                    // When the bar is not full, the current window is laid out before the new item
                    // joins the list.
                    if (this.itemCollected.Count < maxSlot) {
                        UpdateInventoryWithoutSort();
                    }
                    this.itemCollected.Add(tempItem[i]);
                    // Cutting the name and then adding it keeps a single copy and moves it to the
                    // end of the saved list, matching its place in itemCollected.
                    _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, tempItem[i].name);
                    _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, tempItem[i].name);
                    _GameSaveLoad.Save();
                    tempItem[i] = null;
                    break;
                }
            }
        } else {
            StartCoroutine(QueueGetItem(item, useTo));
        }
    }

    public void GetItem(UIButton item, string useTo) {
        StartCoroutine(QueueGetItem(item, useTo));
    }

    /// <summary>
    /// Animated pick-up: the item is created at the source object's local position, brought forward
    /// to z -24, and flown over 1 s to a slot. Below maxSlot items it goes to the slot after the
    /// visible ones. Otherwise the existing items shift left (MoveToLast) and it flies to slot[7].
    /// </summary>
    IEnumerator QueueGetItem(UIButton item, string useTo) {
        int index = 0;
        for (int i = 0; i < tempItem.Length; i++) {
            if (tempItem[i] == null) {
                tempItem[i] = Instantiate(Resources.Load("Inventory Item/item_" + item.name.ToLower(), typeof(UIButton)), item.transform.localPosition, Quaternion.identity) as UIButton;
                tempItem[i].name = "item_" + item.name.ToLower();
                tempItem[i].GetComponent<BoxCollider>().enabled = false;
                interfaceManager.MakeChild(tempItem[i].gameObject);
                tempItem[i].transform.localPosition = new Vector3(tempItem[i].transform.localPosition.x, tempItem[i].transform.localPosition.y, -24);

                durationItem = 1;
                // Full bar. For the first pick-up, MoveToLast(2) puts the last seven items in
                // slots 0 to 6 and input is locked for 0.1 s. For a second pick-up while the first
                // is still flying, the first is retargeted to slot[6] (cell 0 becomes 50 so its
                // old completion is ignored) and the new one uses index 1, with MoveToLast(3)
                // after a merge cancel.
                if (this.itemCollected.Count >= maxSlot) {
                    if (this.getItemSequence[0] == 0) {
                        index = 0;
                        MoveToLast();
                        this.getItemSequence[index] = 100;
                        UIManager.instance.LockInput();
                        yield return new WaitForSeconds(0.1f);
                        UIManager.instance.UnlockInput();
                    } else {
                        index = 1;
                        if (cancelOnMerge) {
                            MoveToLast(3);
                        } else {
                            MoveToLast();
                        }
                        UIManager.instance.LockInput();
                        yield return new WaitForSeconds(0.1f);
                        UIManager.instance.UnlockInput();
                        getItemSequence[0] = 50;
                        this.getItemAnimatePos[0].Stop();
                        getItemAnimatePos[0] = AnimatePosition.Do(this.getItemAnimatePos[0].GetSubject() as GameObject, EZAnimation.ANIM_MODE.To, slot[maxSlot - 2].transform.localPosition, EZAnimation.expInOut, durationItem, 0f, null, UpdateInventory2);
                    }
                    getItemAnimatePos[index] = null;
                    getItemAnimatePos[index] = AnimatePosition.Do(tempItem[i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(slot[maxSlot - 1].transform.localPosition.x, slot[maxSlot - 1].transform.localPosition.y, slot[maxSlot - 1].transform.localPosition.z - 1), EZAnimation.expInOut, durationItem, 0f, null, UpdateInventory);
                } else {
                    this.getItemSequence[0] = 100;
                    // Example: with 3 items and firstIdxSlot 0 the new item flies to slot[3]. It
                    // is appended afterwards and becomes index 3.
                    getItemAnimatePos[0] = AnimatePosition.Do(tempItem[i].gameObject, EZAnimation.ANIM_MODE.To, slot[itemCollected.Count - firstIdxSlot].transform.localPosition, EZAnimation.expInOut, durationItem, 0f, null, UpdateInventory);
                }

                tempItem[i].data = useTo;
                tempItem[i].AddInputDelegate(DismissCoroutine);
                tempItem[i].isDraggable = true;
                tempItem[i].SetDragDropDelegate(DragDropProcess);
                tempItem[i].SetValueChangedDelegate(DragItem);
                tempItem[i].AddValueChangedDelegate(ShowItemName);
                // Forces the inventory tab view while the item arrives, with the collider back
                // over the left area.
                if (this.objective.controlState != UIButton.CONTROL_STATE.NORMAL) {
                    this.objective.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                    objective.GetComponent<BoxCollider>().enabled = true;
                }
                this.inventory.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                this.uiGame.GetComponent<BoxCollider>().center = new Vector3(-225, 20.0f, -3f);
                this.uiGame.GetComponent<BoxCollider>().size = new Vector3(118f, 38f, 1f);
                for (int j = 0; j < slot.Length; j++) {
                    this.slot[j].Hide(false);
                }
                for (int j = 0; j < task.Length; j++) {
                    this.task[j].gameObject.SetActive(false);
                }
                isDismissInterface = true;
                rightButton.Hide(false);
                leftButton.Hide(false);
                interfaceManager.AddTempTransitionDelegate(SetInterfaceCollider);
                interfaceManager.BringIn();
                if (this.itemCollected.Count < maxSlot) {
                    UpdateInventoryWithoutSort();
                }
                this.itemCollected.Add(tempItem[i]);
                _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, tempItem[i].name);
                _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, tempItem[i].name);
                _GameSaveLoad.Save();
                tempItem[i] = null;
                // Restarts the six-second auto-dismiss, so the bar stays up for a full countdown
                // after the pick-up.
                if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                    StopCoroutine("CountingDismissInterface");
                    StartCoroutine("CountingDismissInterface");
                }
                break;
            }
        }
    }

    void SetInterfaceCollider(UIPanelBase panel, EZTransition transition) {
        if (uiGame) {
        }
    }

    /// <summary>
    /// Completes a merge. The two or three ingredient names are read from listFinal at each final
    /// sprite's current frame + 1 and cut from the saved list. The recipe at idxMergeChoose sets
    /// the result's state to Obtained and stores its drop target. The result is then collected
    /// through the animated GetItem, and the merge panel closes.
    /// </summary>
    public void GetItemMerge(int itemMergeCount) {
        this.journal.GetComponent<BoxCollider>().enabled = true;
        this.menu.GetComponent<BoxCollider>().enabled = true;
        tempString1 = "item_" + Module.GetItemPos(mergeItem.listFinal, mergeItem.final1.GetCurrentFrame() + 1);
        _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, tempString1);
        tempString1 = "item_" + Module.GetItemPos(mergeItem.listFinal, mergeItem.final2.GetCurrentFrame() + 1);
        _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, tempString1);
        if (itemMergeCount == 3) {
            tempString1 = "item_" + Module.GetItemPos(mergeItem.listFinal, mergeItem.final3.GetCurrentFrame() + 1);
            _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, tempString1);
        }

        string useFor = string.Empty;
        // The recipe index 0 to 6 comes from DragItem's search of mergeItem.itemMerge. Any other
        // index leaves useFor empty and changes no state.
        switch (mergeItem.idxMergeChoose) {
            case 0: useFor = "BG_CemeteryPost"; _GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState = ItemState.Obtained; _GameSaveLoad.GameData().itemState.flashlightWithBatteries.useFor = useFor; break;
            case 1: useFor = "wastafel"; _GameSaveLoad.GameData().itemState.emptyBucket.itemState = ItemState.Obtained; _GameSaveLoad.GameData().itemState.emptyBucket.useFor = useFor; break;
            case 2: useFor = "annie_bedroom_door"; _GameSaveLoad.GameData().itemState.glassCutterWithDiamond.itemState = ItemState.Obtained; _GameSaveLoad.GameData().itemState.glassCutterWithDiamond.useFor = useFor; break;
            case 3: useFor = "HOG Vegetables"; _GameSaveLoad.GameData().itemState.gardenShearWithGloves.itemState = ItemState.Obtained; _GameSaveLoad.GameData().itemState.gardenShearWithGloves.useFor = useFor; break;
            case 4: useFor = "BautCover"; _GameSaveLoad.GameData().itemState.screwdriverWithGlove.itemState = ItemState.Obtained; _GameSaveLoad.GameData().itemState.screwdriverWithGlove.useFor = useFor; break;
            case 5: useFor = "Rear Glass"; _GameSaveLoad.GameData().itemState.wrenchRag.itemState = ItemState.Obtained; _GameSaveLoad.GameData().itemState.wrenchRag.useFor = useFor; break;
            case 6: useFor = "minigame_rat"; _GameSaveLoad.GameData().itemState.mouseTrapWithCheese.itemState = ItemState.Obtained; _GameSaveLoad.GameData().itemState.mouseTrapWithCheese.useFor = useFor; break;
        }
        GetItem(mergeItem.result, useFor);
        mergeItem.HideMergeItem();
    }

    /// <summary>
    /// The default keeps one slot free at the end (idxLast 2).
    /// </summary>
    void MoveToLast() {
        MoveToLast(2);
    }

    /// <summary>
    /// Hides all items, then places the last maxSlot - (idxLast - 1) items right-aligned, ending at
    /// slot[maxSlot - idxLast] and leaving idxLast - 1 slots free. Example with 10 items and
    /// idxLast 2: items 3 to 9 go to slots 0 to 6 and firstIdxSlot = 10 + 1 - 8 = 3. The left arrow
    /// is then enabled and the right one disabled.
    /// </summary>
    void MoveToLast(int idxLast) {
        for (int i = 0; i < itemCollected.Count; i++) {
            itemCollected[i].Hide(true);
        }
        for (int i = 0; i < maxSlot - (idxLast - 1); i++) {
            this.itemCollected[itemCollected.Count - 1 - i].transform.position = new Vector3(this.slot[maxSlot - idxLast - i].transform.position.x, this.slot[maxSlot - idxLast - i].transform.position.y, this.slot[maxSlot - idxLast - i].transform.position.z - 2);
            this.itemCollected[itemCollected.Count - 1 - i].Hide(false);
            FadeSprite.Do(this.itemCollected[itemCollected.Count - 1 - i], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), EZAnimation.linear, 0.1f, 0f, null, nullSprite);
        }
        firstIdxSlot = itemCollected.Count + (idxLast - 1) - maxSlot;
        leftButton.controlIsEnabled = true;
        leftButton.GetComponent<BoxCollider>().enabled = true;
        rightButton.controlIsEnabled = false;
        rightButton.GetComponent<BoxCollider>().enabled = false;
        rightButton.SetColor(new Color(1, 1, 1, 0));
        if (!slot[0].IsHidden()) {
            leftButton.SetColor(new Color(1, 1, 1, 1));
        }
    }

    void nullSprite(EZAnimation anim) {
        anim.nullifySprite();
    }

    /// <summary>
    /// Scrolls one item left when firstIdxSlot &gt; 0. Input stays locked until the fade finishes
    /// and UpdateInventory(EZAnimation) unlocks it, unless the custom cursor is hidden.
    /// </summary>
    void ClickLeft() {
        this.isDismissInterface = false;
        if (this.objToDrag == null) {
            if (this.firstIdxSlot > 0) {
                this.PlaySFX("Interface");
                UIManager.instance.LockInput();
                this.InventoryItemFade(true);
            }
        } else {
            ReleaseObjDrag();
        }
    }

    /// <summary>
    /// Scrolls right only with more than eight items and items beyond the window. Example: with 10
    /// items at firstIdxSlot 1, 10 - 1 = 9 &gt; 8, so it moves to 2; at 2, 10 - 2 = 8 and it stops.
    /// </summary>
    void ClickRight() {
        this.isDismissInterface = false;
        if (this.objToDrag == null) {
            if (this.itemCollected.Count > 8) {
                this.PlaySFX("Interface");
                if (this.itemCollected.Count - this.firstIdxSlot > this.maxSlot) {
                    UIManager.instance.LockInput();
                    this.InventoryItemFade(false);
                }
            }
        } else {
            ReleaseObjDrag();
        }
    }

    /// <summary>
    /// Fades out the item at the old firstIdxSlot over 0.1 s, with UpdateInventory as the
    /// completion callback, then shifts firstIdxSlot. It also fades out the new window plus one
    /// more item; the layout pass fades them back in at their new slots.
    /// </summary>
    void InventoryItemFade(bool left) {
        FadeSprite.Do(this.itemCollected[this.firstIdxSlot], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 0.1f, 0f, null, UpdateInventory);
        if (left) {
            this.firstIdxSlot -= 1;
        } else {
            this.firstIdxSlot += 1;
        }
        for (int i = this.firstIdxSlot; i < this.maxSlot + this.firstIdxSlot + 1; i++) {
            if (i < this.itemCollected.Count) {
                FadeSprite.Do(this.itemCollected[i], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 0.1f, 0f, null, null);
            }
        }
    }

    /// <summary>
    /// Animation completion. Unless cell 0 of getItemSequence is 50 (a first pick-up that was
    /// retargeted), it resets the pick-up tracking, unlocks input when the custom cursor is not
    /// hidden, clears MERGE_ITEM_RETURN and lays out the bar again.
    /// </summary>
    void UpdateInventory(EZAnimation anim) {
        if (getItemSequence[0] != 50) {
            for (int i = 0; i < getItemSequence.Length; i++) {
                getItemSequence[i] = 0;
            }
            this.isDismissInterface = false;
            if (!CustomCursor.HideCursor()) {
                UIManager.instance.UnlockInput();
            }
            if (GlobalDefines.Instance.MERGE_ITEM_RETURN) {
                GlobalDefines.Instance.MERGE_ITEM_RETURN = false;
            }
            this.UpdateInventory();
        }
    }

    /// <summary>
    /// Completion for a retargeted first pick-up: the same reset as above without the 50 check, and
    /// it also clears cancelOnMerge.
    /// </summary>
    void UpdateInventory2(EZAnimation anim) {
        cancelOnMerge = false;
        for (int i = 0; i < getItemSequence.Length; i++) {
            getItemSequence[i] = 0;
        }
        this.isDismissInterface = false;
        if (!CustomCursor.HideCursor()) {
            UIManager.instance.UnlockInput();
        }
        if (GlobalDefines.Instance.MERGE_ITEM_RETURN) {
            GlobalDefines.Instance.MERGE_ITEM_RETURN = false;
        }
        this.UpdateInventory();
    }

    /// <summary>
    /// Restarts the pulse on each enabled arrow from full scale. The new animation replaces the
    /// stored reference, which the layout code later stops.
    /// </summary>
    public void CheckLeftOrRightCursor() {
        if (rightButton.controlIsEnabled) {
            rightButton.transform.localScale = new Vector3(1f, 1f, 1f);
            this.animateRightButton = AnimateScale.Do(rightButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.8f, 0.8f, 1f), EZAnimation.linear, -0.5f, 0f, null, nullSprite);
            animateRightButton.pingPong = true;
        }
        if (leftButton.controlIsEnabled) {
            leftButton.transform.localScale = new Vector3(1f, 1f, 1f);
            this.animateLeftButton = AnimateScale.Do(leftButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.8f, 0.8f, 1f), EZAnimation.linear, -0.5f, 0f, null, nullSprite);
            animateLeftButton.pingPong = true;
        }
    }

    /// <summary>
    /// Same window layout and arrow update as UpdateInventory, but without the isUpdating guard and
    /// without the right-align pass, so firstIdxSlot is not changed. GetItem calls it before the
    /// new item is appended.
    /// </summary>
    void UpdateInventoryWithoutSort() {
        if (this.itemCollected.Count > 0) {
            for (int i = 0; i < itemCollected.Count; i++) {
                itemCollected[i].Hide(true);
            }
            int j = 0;
            for (int i = this.firstIdxSlot; i < this.maxSlot + this.firstIdxSlot; i++) {
                if (this.itemCollected.Count > i) {
                    this.itemCollected[i].transform.position = new Vector3(this.slot[j].transform.position.x, this.slot[j].transform.position.y, this.slot[j].transform.position.z - 1);
                    if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                        if (this.objective.GetComponent<BoxCollider>().enabled) {
                            this.itemCollected[i].Hide(false);
                        }
                    }
                    if (this.objToDrag != null) {
                        if (this.objToDrag != this.itemCollected[i]) {
                            this.itemCollected[i].GetComponent<BoxCollider>().enabled = true;
                        } else {
                            this.itemCollected[i].GetComponent<BoxCollider>().enabled = false;
                        }
                    } else {
                        this.itemCollected[i].GetComponent<BoxCollider>().enabled = true;
                    }
                    FadeSprite.Do(this.itemCollected[i], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), EZAnimation.linear, 0.1f, 0f, null, nullSprite);
                    j += 1;
                }
            }
            if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                this.leftButton.controlIsEnabled = false;
                this.leftButton.GetComponent<BoxCollider>().enabled = false;
                this.rightButton.controlIsEnabled = false;
                this.rightButton.GetComponent<BoxCollider>().enabled = false;
                this.leftButton.SetColor(new Color(1, 1, 1, 0));
                this.rightButton.SetColor(new Color(1, 1, 1, 0));

                if (this.itemCollected.Count - this.firstIdxSlot > this.maxSlot) {
                    if (this.animateRightButton == null) {
                        rightButton.Hide(false);
                        rightButton.SetColor(new Color(1, 1, 1, 1));
                        this.animateRightButton = AnimateScale.Do(rightButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.8f, 0.8f, 1f), EZAnimation.linear, -0.5f, 0f, null, nullSprite);
                        animateRightButton.pingPong = true;
                    }
                    this.rightButton.controlIsEnabled = true;
                    this.rightButton.GetComponent<BoxCollider>().enabled = true;
                    if (!slot[0].IsHidden()) {
                        this.rightButton.SetColor(new Color(1, 1, 1, 1));
                    }
                } else {
                    if (this.animateRightButton != null) {
                        this.animateRightButton.Stop();
                        this.animateRightButton.End();
                        this.animateRightButton = null;
                        AnimateScale.Do(this.rightButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
                    }
                }

                if (this.firstIdxSlot > 0) {
                    if (this.animateLeftButton == null) {
                        leftButton.Hide(false);
                        leftButton.SetColor(new Color(1, 1, 1, 1));
                        this.animateLeftButton = AnimateScale.Do(leftButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.8f, 0.8f, 1f), EZAnimation.linear, -0.5f, 0f, null, nullSprite);
                        animateLeftButton.pingPong = true;
                    }
                    this.leftButton.controlIsEnabled = true;
                    this.leftButton.GetComponent<BoxCollider>().enabled = true;
                    this.leftButton.SetColor(new Color(1, 1, 1, 1));
                } else {
                    if (this.animateLeftButton != null) {
                        this.animateLeftButton.Stop();
                        this.animateLeftButton.End();
                        this.animateLeftButton = null;
                        AnimateScale.Do(this.leftButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Main layout pass. It hides every item, then places items firstIdxSlot to firstIdxSlot + 7 on
    /// slots 0 to 7, one unit in front. Items are shown only outside HOG and mini-games and while
    /// the objective collider is on, as it is when the inventory tab is active. Every placed item
    /// gets its collider back except the one being dragged.
    /// </summary>
    void UpdateInventory() {
        if (this.itemCollected.Count > 0 && this.isUpdating == false) {
            isUpdating = true;
            for (int i = 0; i < itemCollected.Count; i++) {
                if (itemCollected[i]) {
                    itemCollected[i].Hide(true);
                }
            }
            int j = 0;
            for (int i = this.firstIdxSlot; i < this.maxSlot + this.firstIdxSlot; i++) {
                if (this.itemCollected != null && this.itemCollected.Count > i) {
                    this.itemCollected[i].transform.position = new Vector3(this.slot[j].transform.position.x, this.slot[j].transform.position.y, this.slot[j].transform.position.z - 1);
                    if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                        if (this.objective.GetComponent<BoxCollider>().enabled) {
                            this.itemCollected[i].Hide(false);
                        }
                    }
                    if (this.objToDrag != null) {
                        if (this.objToDrag != this.itemCollected[i]) {
                            this.itemCollected[i].GetComponent<BoxCollider>().enabled = true;
                        } else {
                            this.itemCollected[i].GetComponent<BoxCollider>().enabled = false;
                        }
                    } else {
                        this.itemCollected[i].GetComponent<BoxCollider>().enabled = true;
                    }
                    FadeSprite.Do(this.itemCollected[i], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), EZAnimation.linear, 0.1f, 0f, null, nullSprite);
                    j += 1;
                }
            }
            // Both arrows are first reset to off. The right one is enabled and pulses when items
            // remain past the window (Count - firstIdxSlot > 8), and the left one when
            // firstIdxSlot > 0. A pulse starts only when no pulse reference exists, and is stopped
            // and scaled back to 1 when its arrow turns off.
            if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                this.leftButton.controlIsEnabled = false;
                this.leftButton.GetComponent<BoxCollider>().enabled = false;
                this.rightButton.controlIsEnabled = false;
                this.rightButton.GetComponent<BoxCollider>().enabled = false;
                this.leftButton.SetColor(new Color(1, 1, 1, 0));
                this.rightButton.SetColor(new Color(1, 1, 1, 0));

                if (this.itemCollected.Count - this.firstIdxSlot > this.maxSlot) {
                    if (this.animateRightButton == null) {
                        rightButton.Hide(false);
                        rightButton.SetColor(new Color(1, 1, 1, 1));
                        this.animateRightButton = AnimateScale.Do(rightButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.8f, 0.8f, 1f), EZAnimation.linear, -0.5f, 0f, null, nullSprite);
                        animateRightButton.pingPong = true;
                    }
                    this.rightButton.controlIsEnabled = true;
                    this.rightButton.GetComponent<BoxCollider>().enabled = true;
                    if (!slot[0].IsHidden()) {
                        this.rightButton.SetColor(new Color(1, 1, 1, 1));
                    }
                } else {
                    if (this.animateRightButton != null) {
                        this.animateRightButton.Stop();
                        this.animateRightButton.End();
                        this.animateRightButton = null;
                        AnimateScale.Do(this.rightButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
                    }
                }

                if (this.firstIdxSlot > 0) {
                    if (this.animateLeftButton == null) {
                        leftButton.Hide(false);
                        leftButton.SetColor(new Color(1, 1, 1, 1));
                        this.animateLeftButton = AnimateScale.Do(leftButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.8f, 0.8f, 1f), EZAnimation.linear, -0.5f, 0f, null, nullSprite);
                        animateLeftButton.pingPong = true;
                    }
                    this.leftButton.controlIsEnabled = true;
                    this.leftButton.GetComponent<BoxCollider>().enabled = true;
                    this.leftButton.SetColor(new Color(1, 1, 1, 1));
                } else {
                    if (this.animateLeftButton != null) {
                        this.animateLeftButton.Stop();
                        this.animateLeftButton.End();
                        this.animateLeftButton = null;
                        AnimateScale.Do(this.leftButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, null);
                    }
                }
            }
            // Unless merge items are being returned, a full bar whose window runs past the end
            // (firstIdxSlot + 8 > Count) is right-aligned: firstIdxSlot becomes Count - 8 and the
            // last eight items fill slots 7 down to 0. Example: 9 items at firstIdxSlot 3 become
            // firstIdxSlot 1, with items 1 to 8 on slots 0 to 7.
            if (GlobalDefines.Instance.MERGE_ITEM_RETURN == false) {
                if (itemCollected.Count >= maxSlot) {
                    if (firstIdxSlot + maxSlot > itemCollected.Count) {
                        for (int i = 0; i < itemCollected.Count; i++) {
                            itemCollected[i].Hide(true);
                        }
                        firstIdxSlot = itemCollected.Count - maxSlot;
                        j = 7;
                        int idx = 1;
                        for (int i = maxSlot - 1; i >= 0; i--) {
                            this.itemCollected[itemCollected.Count - idx].transform.position = new Vector3(this.slot[j].transform.position.x, this.slot[j].transform.position.y, this.slot[j].transform.position.z - 1);
                            if (GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                                if (this.objective.GetComponent<BoxCollider>().enabled) {
                                    this.itemCollected[itemCollected.Count - idx].Hide(false);
                                }
                            }
                            if (this.objToDrag != null) {
                                if (this.objToDrag != this.itemCollected[itemCollected.Count - idx]) {
                                    this.itemCollected[itemCollected.Count - idx].GetComponent<BoxCollider>().enabled = true;
                                } else {
                                    this.itemCollected[itemCollected.Count - idx].GetComponent<BoxCollider>().enabled = false;
                                }
                            } else {
                                this.itemCollected[itemCollected.Count - idx].GetComponent<BoxCollider>().enabled = true;
                            }
                            FadeSprite.Do(this.itemCollected[itemCollected.Count - idx], EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), EZAnimation.linear, 0.1f, 0f, null, nullSprite);
                            j -= 1;
                            idx += 1;
                        }
                        // If that leaves firstIdxSlot at 0 while the left arrow was pulsing, the
                        // pulse is stopped and the arrow turned off.
                        if (firstIdxSlot < 1) {
                            if (this.animateLeftButton != null) {
                                this.leftButton.SetColor(new Color(1, 1, 1, 0));
                                this.leftButton.controlIsEnabled = false;
                                this.leftButton.GetComponent<BoxCollider>().enabled = false;

                                this.animateLeftButton.Stop();
                                this.animateLeftButton.End();
                                this.animateLeftButton = null;
                                AnimateScale.Do(this.leftButton.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, null);
                            }
                        }
                    }
                }
            }
            isUpdating = false;
        }
    }

    /// <summary>
    /// Stores the target name on the item before using it up.
    /// </summary>
    public void UsedItem(UIButton obj, string useFor) {
        obj.data = useFor;
        UsedItem(obj);
    }

    /// <summary>
    /// Uses up an item after a successful drop: turns the journal and menu back on, marks the drop
    /// handled, shows the cursor, removes the item from the list and the saved list, saves,
    /// destroys its GameObject and lays out the bar again.
    /// </summary>
    public void UsedItem(UIButton obj) {
        this.canRelease = false;
        this.journal.GetComponent<BoxCollider>().enabled = true;
        this.menu.GetComponent<BoxCollider>().enabled = true;
        obj.DropHandled = true;
        CustomCursor.HideCursor(false);
        this.itemCollected.Remove(obj);
        _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, obj.name);
        _GameSaveLoad.Save();
        Destroy(obj.gameObject);
        this.objectFollowMouse = false;
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        this.UpdateInventory();
    }

    /// <summary>
    /// Hover: shows the item's label while nothing is dragged. On MOVE_OFF it fades the label,
    /// hides the comment, cancels a pending dismiss and removes itself from the item.
    /// SetInputDelegate puts it back as the input delegate 0.4 s later.
    /// </summary>
    void ShowItemName(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE) {
            if (objToDrag == null) {
                this.showLabelItem.ShowLabelItem(ptr.targetObj.name, ptr.targetObj);
            }
        } else if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF) {
            if (objToDrag == null) {
                this.showLabelItem.FadeLabelText();
                this.showComment.HideComment(true);
                ptr.targetObj.RemoveInputDelegate(ShowItemName);
                isDismissInterface = false;
                StopCoroutine("DismissInterface");
                StartCoroutine(SetInputDelegate(ptr.targetObj));
            }
        }
    }

    /// <summary>
    /// Click version: shows the label, then fades it out 0.5 s later.
    /// </summary>
    void ShowItemName(IUIObject obj) {
        this.showLabelItem.ShowLabelItem(obj.name, obj);
        StartCoroutine(WaitFadingLabelText());
        this.showComment.HideComment(true);
    }

    IEnumerator WaitFadingLabelText() {
        yield return new WaitForSeconds(0.5f);
        this.showLabelItem.FadeLabelText();
    }

    IEnumerator SetInputDelegate(IUIObject obj) {
        yield return new WaitForSeconds(0.4f);
        obj.SetInputDelegate(ShowItemName);
    }

    /// <summary>
    /// Click on an inventory item, used to place it into the merge panel. It is ignored during
    /// SPECIAL_DRAGGING, during a UIController capture and during a drag. The name without its
    /// item_ prefix (from character 5) is looked up in mergeItem.listItem; an item not in it shows
    /// not_merge_item, but only when the merge background is visible.
    /// </summary>
    void DragItem(IUIObject obj) {
        if (GlobalDefines.Instance.SPECIAL_DRAGGING) {
            return;
        }
        if (UIController.Instance.seqCapture != 0) {
            return;
        }
        UIButton temp = obj as UIButton;
        if (objToDrag == null) {
            tempString1 = temp.name.Substring(5, obj.name.Length - 5).ToLower();
            if (Module.CheckItem(tempString1, this.mergeItem.listItem) == -1) {
                if (!this.mergeItem.background.IsHidden()) {
                    this.showStaticComment.ShowStaticComment("not_merge_item");
                }
            } else {
                // First ingredient, when the left side is empty. The left data item becomes this
                // item's drop target, the item is removed from the list and destroyed, and its
                // name is appended back to the saved list so it stays saved while in the panel.
                // The recipe is the first itemMerge entry containing the name, and the rest of
                // that entry gives the partner names.
                if (this.mergeItem.leftSideItem.IsHidden() && this.mergeItem.final1.IsHidden()) {
                    mergeItem.leftDataItem = string.Empty;
                    mergeItem.leftDataItem = (obj as IEZDragDrop).Data as string;
                    this.showLabelItem.HideLabelItem(true);
                    this.itemCollected.Remove(temp);
                    _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, obj.name);
                    string tempItemName = temp.name;
                    Destroy(temp.gameObject);
                    this.UpdateInventory();
                    _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, obj.name);

                    for (int i = 0; i < this.mergeItem.itemMerge.Count; i++) {
                        if (Module.CheckItem(tempString1, this.mergeItem.itemMerge[i]) != -1) {
                            mergeItem.idxMergeChoose = i;
                            tempString2 = this.mergeItem.itemMerge[i];
                            break;
                        }
                    }
                    tempString2 = Module.CutText(tempString2, tempString1);
                    // While tutoDone[12] is false: if the wrench is Unavailable, tutorial "13" is
                    // called; otherwise tutoDone[12] is set and saved and tutorial "15" (wrench)
                    // or "16" (any other item) is called. After that, while tutoDone[13] is false,
                    // "15" or "16" is called in the same way.
                    if (!_GameSaveLoad.GameData().tutoDone[12]) {
                        if (_GameSaveLoad.GameData().itemState.wrench.itemState == ItemState.Unavailable) {
                            GameObject.Find("Controller").GetComponent<SceneBase>().CallTutorial("13");
                        } else {
                            _GameSaveLoad.GameData().tutoDone[12] = true;
                            _GameSaveLoad.Save();
                            if (tempItemName == "item_wrench") {
                                GameObject.Find("Controller").GetComponent<SceneBase>().CallTutorial("15");
                            } else {
                                GameObject.Find("Controller").GetComponent<SceneBase>().CallTutorial("16");
                            }
                        }
                    } else if (!_GameSaveLoad.GameData().tutoDone[13]) {
                        if (tempItemName == "item_wrench") {
                            GameObject.Find("Controller").GetComponent<SceneBase>().CallTutorial("15");
                        } else {
                            GameObject.Find("Controller").GetComponent<SceneBase>().CallTutorial("16");
                        }
                    }
                    // Two or more partners, as in a three-item recipe, are shown together; one
                    // partner is shown with an empty third. The merge button stays disabled until
                    // the second ingredient.
                    if (Module.GetItemCount(tempString2) > 1) {
                        this.mergeItem.ShowMergeItem(tempString1, Module.GetItemPos(tempString2, 1), Module.GetItemPos(tempString2, 2));
                    } else {
                        this.mergeItem.ShowMergeItem(tempString1, Module.GetItemPos(tempString2, 1), string.Empty);
                    }
                    mergeItem.sfbtn_merge.Hide(false);
                    this.mergeItem.sfbtn_merge.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                } else {
                    // Second ingredient, when the middle side is empty. It is refused with
                    // not_merge_item when its drop target differs from the left item's and the
                    // left item's target is not this item's name. Otherwise the item leaves the
                    // list like the first, the recipe is the first entry containing both names,
                    // and the panel shows the left item, this item and any third partner. The
                    // merge button then becomes clickable.
                    if (mergeItem.middleSideItem.IsHidden() && mergeItem.final2.IsHidden()) {
                        mergeItem.middleDataItem = string.Empty;
                        mergeItem.middleDataItem = (obj as IEZDragDrop).Data as string;
                        if (mergeItem.leftDataItem != obj.name && mergeItem.middleDataItem != mergeItem.leftDataItem) {
                            this.showStaticComment.ShowStaticComment("not_merge_item");
                            return;
                        }
                        this.showLabelItem.HideLabelItem(true);
                        this.itemCollected.Remove(temp);
                        _GameSaveLoad.GameData().itemCollected = Module.CutText(_GameSaveLoad.GameData().itemCollected, obj.name);
                        Destroy(temp.gameObject);
                        this.UpdateInventory();
                        _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, obj.name);

                        for (int i = 0; i < this.mergeItem.itemMerge.Count; i++) {
                            if (Module.CheckItem(tempString1, this.mergeItem.itemMerge[i]) != -1) {
                                if (Module.CheckItem(Module.GetItemPos(this.mergeItem.listItem, mergeItem.leftSideItem.GetCurrentFrame() + 1), mergeItem.itemMerge[i]) != -1) {
                                    mergeItem.idxMergeChoose = i;
                                    tempString2 = this.mergeItem.itemMerge[i];
                                    break;
                                }
                            }
                        }
                        tempString2 = Module.CutText(tempString2, Module.GetItemPos(this.mergeItem.listItem, mergeItem.leftSideItem.GetCurrentFrame() + 1));
                        // While tutoDone[13] is false, tutorial "14" is called and the BG15 and
                        // BG16 objects are hidden.
                        if (!_GameSaveLoad.GameData().tutoDone[13]) {
                            GameObject.Find("Controller").GetComponent<SceneBase>().CallTutorial("14");
                            GameObject.Find("BG15").GetComponent<UIButton>().Hide(true);
                            GameObject.Find("BG16").GetComponent<UIButton>().Hide(true);
                        }
                        if (Module.GetItemCount(tempString2) > 1) {
                            tempString2 = Module.CutText(tempString2, tempString1);
                            this.mergeItem.ShowMergeItem(Module.GetItemPos(this.mergeItem.listItem, mergeItem.leftSideItem.GetCurrentFrame() + 1), tempString1, tempString2);
                        } else {
                            this.mergeItem.ShowMergeItem(Module.GetItemPos(this.mergeItem.listItem, mergeItem.leftSideItem.GetCurrentFrame() + 1), Module.GetItemPos(tempString2, 1), string.Empty);
                        }
                        this.mergeItem.sfbtn_merge.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Attaches a merge-panel item to the cursor with a pop-up sound and raises it to draw layer 5.
    /// </summary>
    void DragItemMerge(IUIObject obj) {
        UIButton temp = obj as UIButton;
        if (objToDrag == null) {
            mergeItem.sfxPopUpMerge.volume = _SettingSaveLoad.SettingData().sfxVolume;
            mergeItem.sfxPopUpMerge.PlayOneShot(mergeItem.sfxPopUpMergeClip[1]);
            this.SetObjectDrag(temp);
            this.objToDrag.SetDrawLayer(5);
        }
    }

    /// <summary>
    /// Starts the merge. The final sprites jump to the frames of both ingredient names in listFinal
    /// (CheckItem's result minus 1), and frame 13 is drawn on layer 3 instead of 2. Input is locked
    /// while the ingredients scale to zero over 0.5 s, after which mergeItem.ScaleUpObject
    /// continues.
    /// </summary>
    public void DropTargetMergeItem(IUIObject obj) {
        CustomCursor.HideCursor(false);
        this.mergeItem.sfbtn_merge.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        mergeItem.final1.SetDrawLayer(2);
        mergeItem.final2.SetDrawLayer(2);

        tempString1 = Module.GetItemPos(this.mergeItem.listItem, mergeItem.leftSideItem.GetCurrentFrame() + 1);
        mergeItem.final1.gotoAndStop(Module.CheckItem(tempString1, this.mergeItem.listFinal) - 1);
        if (Module.CheckItem(tempString1, this.mergeItem.listFinal) - 1 == 13) {
            mergeItem.final1.SetDrawLayer(3);
        }
        mergeItem.final1.GetComponent<BoxCollider>().enabled = false;

        tempString1 = Module.GetItemPos(this.mergeItem.listItem, mergeItem.middleSideItem.GetCurrentFrame() + 1);
        mergeItem.final2.gotoAndStop(Module.CheckItem(tempString1, this.mergeItem.listFinal) - 1);
        if (Module.CheckItem(tempString1, this.mergeItem.listFinal) - 1 == 13) {
            mergeItem.final2.SetDrawLayer(3);
        }
        mergeItem.final2.GetComponent<BoxCollider>().enabled = false;

        GameObject.Find("Controller").GetComponent<SceneBase>().CloseTutoMerge();
        mergeItem.sfxPopUpMerge.volume = _SettingSaveLoad.SettingData().sfxVolume;
        mergeItem.sfxPopUpMerge.PlayOneShot(mergeItem.sfxPopUpMergeClip[3]);
        UIManager.instance.LockInput();
        AnimateScale.Do(mergeItem.leftSideItem.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0f, 0f, 1f), EZAnimation.linear, 0.5f, 0f, null, mergeItem.ScaleUpObject);
        AnimateScale.Do(mergeItem.middleSideItem.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0f, 0f, 1f), EZAnimation.linear, 0.5f, 0f, null, null);
    }

    /// <summary>
    /// Cancel on the merge panel. During a drag it only flies the dragged panel item back to its
    /// place, with x positions set for two or three slots, and turns the panel colliders back on.
    /// Otherwise every visible ingredient or final sprite is renamed to its list name and collected
    /// again through the animated GetItem with its stored drop target; MERGE_ITEM_RETURN and
    /// cancelOnMerge are set and the panel is hidden.
    /// </summary>
    void CheckCancelMergeItem(IUIObject obj) {
        this.PlaySFX("Item_Return");
        this.mergeItem.sfbtn_merge.Hide(true);
        if (objToDrag != null) {
            CustomCursor.HideCursor(false);
            Vector3 returnPos = new Vector3();
            if (this.mergeItem.itemMergeCount == 2) {
                returnPos = this.objToDrag.name == "Left Side Item" ? new Vector3(-70, 45, -1) : new Vector3(40, 45, -1);
            } else if (this.mergeItem.itemMergeCount == 3) {
                returnPos = this.objToDrag.name == "Left Side Item" ? new Vector3(-100, 45, -1) : this.objToDrag.name == "Middle Side Item" ? new Vector3(0, 45, -1) : new Vector3(100, 45, -1);
            }
            AnimatePosition.Do(objToDrag.gameObject, EZAnimation.ANIM_MODE.To, returnPos, EZAnimation.linear, 0.2f, 0f, null, SetActiveMergeItem);
            objToDrag = null;
            this.objectFollowMouse = false;
        } else {
            CustomCursor.HideCursor(false);
            GameObject.Find("Controller").GetComponent<SceneBase>().CloseTutoMerge();
            cancelOnMerge = true;
            if (!mergeItem.leftSideItem.IsHidden()) {
                GlobalDefines.Instance.MERGE_ITEM_RETURN = true;
                tempString1 = Module.GetItemPos(this.mergeItem.listItem, mergeItem.leftSideItem.GetCurrentFrame() + 1);
                mergeItem.leftSideItem.name = tempString1;
                GetItem(mergeItem.leftSideItem, mergeItem.leftDataItem);
            }
            if (!mergeItem.final1.IsHidden()) {
                GlobalDefines.Instance.MERGE_ITEM_RETURN = true;
                tempString1 = Module.GetItemPos(this.mergeItem.listFinal, mergeItem.final1.GetCurrentFrame() + 1);
                mergeItem.final1.name = tempString1;
                GetItem(mergeItem.final1, mergeItem.leftDataItem);
            }
            if (!mergeItem.middleSideItem.IsHidden()) {
                GlobalDefines.Instance.MERGE_ITEM_RETURN = true;
                tempString1 = Module.GetItemPos(this.mergeItem.listItem, mergeItem.middleSideItem.GetCurrentFrame() + 1);
                mergeItem.middleSideItem.name = tempString1;
                GetItem(mergeItem.middleSideItem, mergeItem.middleDataItem);
            }
            if (!mergeItem.final2.IsHidden()) {
                GlobalDefines.Instance.MERGE_ITEM_RETURN = true;
                tempString1 = Module.GetItemPos(this.mergeItem.listFinal, mergeItem.final2.GetCurrentFrame() + 1);
                mergeItem.final2.name = tempString1;
                GetItem(mergeItem.final2, mergeItem.middleDataItem);
            }
            this.mergeItem.HideMergeItem();
        }
    }

    void SetActiveMergeItem(EZAnimation anim) {
        mergeItem.EnableColliderItem();
    }

    /// <summary>
    /// Attaches an item to the cursor. It hides the system cursor, moves the item under
    /// draggingManager, turns off the journal, menu, item and arrow colliders, records the slot
    /// whose x matches the item as its return point, and puts the item at the mouse. canRelease
    /// becomes true 0.2 s later.
    /// </summary>
    void SetObjectDrag(UIButton objDrag) {
        CustomCursor.HideCursor(true);
        this.PlaySFX("GotItem");
        this.showStaticComment.FadeTextBox();
        this.objToDrag = objDrag;
        draggingManager.MakeChild(objToDrag.gameObject);
        journal.GetComponent<BoxCollider>().enabled = false;
        menu.GetComponent<BoxCollider>().enabled = false;
        objToDrag.GetComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < slot.Length; i++) {
            if (slot[i].transform.position.x == objDrag.transform.position.x) {
                this.objOriginPos = slot[i].transform.position;
                break;
            }
        }
        for (int i = 0; i < itemCollected.Count; i++) {
            itemCollected[i].GetComponent<BoxCollider>().enabled = false;
        }
        rightButton.GetComponent<BoxCollider>().enabled = false;
        leftButton.GetComponent<BoxCollider>().enabled = false;

        this.objectFollowMouse = true;
        this.showLabelItem.HideLabelItem(true);
        this.mousePos = mainCam.ScreenToWorldPoint(Input.mousePosition);
        objToDrag.transform.position = new Vector3(this.mousePos.x, this.mousePos.y, this.mousePos.z + 24);
        StartCoroutine("CanReleaseObject");
    }

    IEnumerator CanReleaseObject () {
        yield return new WaitForSeconds (0.2f);
        this.canRelease = true;
    }

    /// <summary>
    /// Same as ReleaseObjDrag, except that it does nothing more when the merge panel is open.
    /// </summary>
    public void ReleaseObjDrag2() {
        StopCoroutine("CanReleaseObject");
        this.canRelease = false;
        isDismissInterface = true;
        this.PlaySFX("Item_Return");
        journal.GetComponent<BoxCollider>().enabled = true;
        menu.GetComponent<BoxCollider>().enabled = true;
        if (mergeItem.background.IsHidden()) {
            CustomCursor.HideCursor(false);
            this.objToReturn = this.objToDrag;
            this.durationItem = 1;
            interfaceManager.MakeChild(this.objToReturn.gameObject);
            for (int i = 0; i < slot.Length; i++) {
                if (slot[i].transform.position.x == this.objOriginPos.x) {
                    this.objToReturn.GetComponent<BoxCollider>().enabled = false;
                    AnimatePosition.Do(this.objToReturn.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(slot[i].transform.localPosition.x, slot[i].transform.localPosition.y, slot[i].transform.localPosition.z - 2), EZAnimation.expInOut, durationItem, 0f, null, WaitForItemReturnFinished);
                    break;
                }
            }
            this.objToDrag = null;
            this.objectFollowMouse = false;
            interfaceManager.BringIn();
        }
    }

    /// <summary>
    /// Sends the dragged item back. When the merge panel is hidden, the item rejoins
    /// interfaceManager and flies over 1 s to the slot whose x equals objOriginPos.x, and the panel
    /// is brought in; if no slot x matches, no return animation starts. With the merge panel open
    /// the call goes to CheckCancelMergeItem instead.
    /// </summary>
    public void ReleaseObjDrag() {
        StopCoroutine("CanReleaseObject");
        this.canRelease = false;
        isDismissInterface = true;
        this.PlaySFX("Item_Return");
        journal.GetComponent<BoxCollider>().enabled = true;
        menu.GetComponent<BoxCollider>().enabled = true;
        if (mergeItem.background.IsHidden()) {
            CustomCursor.HideCursor(false);
            this.objToReturn = this.objToDrag;
            this.durationItem = 1;
            interfaceManager.MakeChild(this.objToReturn.gameObject);
            for (int i = 0; i < slot.Length; i++) {
                if (slot[i].transform.position.x == this.objOriginPos.x) {
                    this.objToReturn.GetComponent<BoxCollider>().enabled = false;
                    AnimatePosition.Do(this.objToReturn.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(slot[i].transform.localPosition.x, slot[i].transform.localPosition.y, slot[i].transform.localPosition.z - 2), EZAnimation.expInOut, durationItem, 0f, null, WaitForItemReturnFinished);
                    break;
                }
            }
            this.objToDrag = null;
            this.objectFollowMouse = false;
            interfaceManager.BringIn();
        } else {
            this.CheckCancelMergeItem(this.objToDrag);
        }
    }

    public void SetMenuCollider(bool value) {
        menu.GetComponent<BoxCollider>().enabled = value;
    }

    /// <summary>
    /// After the return flight, turns colliders back on for the visible items. UpdateInventory then
    /// lays out the bar and sets colliders for every placed item.
    /// </summary>
    void WaitForItemReturnFinished(EZAnimation anim) {
        isDismissInterface = false;
        if (this.objToReturn != null) {
            this.objToReturn.GetComponent<BoxCollider>().enabled = false;
        }
        for (int i = 0; i < itemCollected.Count; i++) {
            if (!itemCollected[i].IsHidden()) {
                itemCollected[i].GetComponent<BoxCollider>().enabled = true;
            }
        }
        this.objToReturn = null;
        this.UpdateInventory();
    }

    void LimitToClick(IUIObject obj) {
    }

    #region DRAG & DROP ITEM

    /// <summary>
    /// Drag and drop for merge-panel items: raised to layer 5 while dragged and back to layer 2
    /// after a failed drop. A drop on mergeItem.checkItemDrop starts the merge.
    /// </summary>
    public void DragDropMergeItemProcess(EZDragDropParams parms) {
        UIButton dragObj = parms.dragObj as UIButton;
        switch (parms.evt) {
            case EZDragDropEvent.DRAG_BEGIN:
                dragObj.SetDrawLayer(5);
                break;
            case EZDragDropEvent.DRAG:
                break;
            case EZDragDropEvent.DRAG_END:
                break;
            case EZDragDropEvent.DRAG_CANCELED:
                break;
            case EZDragDropEvent.DROP:
                if (dragObj.DropTarget == this.mergeItem.checkItemDrop.gameObject) {
                    dragObj.DropHandled = true;
                    DropTargetMergeItem(dragObj);
                }
                break;
            case EZDragDropEvent.DROP_HANDLED:
                break;
            case EZDragDropEvent.DROP_FAILED:
                dragObj.SetDrawLayer(2);
                break;
        }
    }

    /// <summary>
    /// Drag and drop for inventory items. An item's data holds its target name, and a drop on an
    /// object with that name goes to the scene's DropEvent. Some wrong targets get a specific
    /// comment, and every other drop goes to SceneBase.WrongItem.
    /// </summary>
    public void DragDropProcess(EZDragDropParams parms) {
        UIButton dragObj = parms.dragObj as UIButton;
        switch (parms.evt) {
            // Drag interaction is beginning
            case EZDragDropEvent.DRAG_BEGIN:
                // The item leaves the inventory panel while dragged and auto-dismiss is blocked.
                // DROP_FAILED makes it a child of the panel again.
                interfaceManager.RemoveChild(dragObj.gameObject);
                this.preventInventoryToDismiss = true;
                break;

            // Drag is in progress
            case EZDragDropEvent.DRAG:
                break;

            // Drag has terminated - may or may not be canceled
            case EZDragDropEvent.DRAG_END:
                break;

            case EZDragDropEvent.DRAG_CANCELED:
                break;

            // A drag responder has handled this drop event
            case EZDragDropEvent.DROP:
                preventInventoryToDismiss = false;
                // Items meant for wall or code accept either one: the data is switched to the
                // target that was hit before the name comparison.
                if (dragObj.DropTarget.name == "wall" && dragObj.Data.ToString() == "code") {
                    dragObj.Data = "wall";
                } else if (dragObj.DropTarget.name == "code" && dragObj.Data.ToString() == "wall") {
                    dragObj.Data = "code";
                }

                if (dragObj.DropTarget.name == dragObj.Data.ToString()) {
                    // Firewood is refused with a comment while gasoline is Used1 and the water
                    // bucket is not. Which comment appears depends on whether the cauldron is
                    // Used1.
                    if (dragObj.DropTarget.name == "firewood") {
                        if (_GameSaveLoad.GameData().itemState.waterBucket.itemState != ItemState.Used1 && _GameSaveLoad.GameData().itemState.gasoline.itemState == ItemState.Used1) {
                            if (_GameSaveLoad.GameData().itemState.cauldron.itemState != ItemState.Used1) {
                                showStaticComment.ShowStaticComment("fireplace_without_cauldron");
                            } else {
                                showStaticComment.ShowStaticComment("cauldron_without_water");
                            }
                            PlaySFX("WrongItem");
                            return;
                        }
                    } else if (dragObj.name.Contains("codeblank") || dragObj.name.Contains("codebox")) {
                        if (dragObj.DropTarget.name == "wall" && dragObj.Data.ToString() == "wall" && UnityEngine.GameObject.Find("animWall").GetComponent<UIButtonMelvato>().GetCurrentFrame() < 1) {
                            PlaySFX("WrongItem");
                            GameObject.Find("Controller").GetComponent<SceneBase>().WrongItem();
                            return;
                        }
                    }
                    // The target button's data receives the dragged item, so the scene's DropEvent
                    // can read it.
                    dragObj.DropTarget.GetComponent<UIButton>().data = dragObj;
                    GameObject.Find("Controller").GetComponent<SceneBase>().DropEvent(dragObj.DropTarget.GetComponent<UIButton>());
                } else if (dragObj.DropTarget.name == "CheckDropWood") {
                    if (dragObj.name == "item_hammer") {
                        showStaticComment.ShowStaticComment("chair_without_wood");
                        PlaySFX("WrongItem");
                    } else if (dragObj.name == "item_nails") {
                        showStaticComment.ShowStaticComment("chair_without_wood");
                        PlaySFX("WrongItem");
                    } else {
                        GameObject.Find("Controller").GetComponent<SceneBase>().WrongItem();
                    }
                } else if (dragObj.DropTarget.name == "NeedSlicedCarrot" && dragObj.Data.ToString() == "NeedSlicedTomato") {
                    showStaticComment.ShowStaticComment("cook_carrot_first");
                    PlaySFX("WrongItem");
                } else if (dragObj.DropTarget.name == "Old Butler" && dragObj.Data.ToString() == "NeedPocketWatch") {
                    showStaticComment.ShowStaticComment("dirty_pocketwatch");
                    PlaySFX("WrongItem");
                } else if (dragObj.DropTarget.name == "Check Wound" && dragObj.Data.ToString() == "Table Hut") {
                    if (dragObj.name == "item_iodine") {
                        showStaticComment.ShowStaticComment("iodine_to_wound");
                        PlaySFX("WrongItem");
                    } else if (dragObj.name.ToLower() == "item_handkerchief") {
                        showStaticComment.ShowStaticComment("handkie_to_wound");
                        PlaySFX("WrongItem");
                    } else if (dragObj.name.ToLower() == "item_bucket_hot_water") {
                        showStaticComment.ShowStaticComment("handkie_to_wound");
                        PlaySFX("WrongItem");
                    } else {
                        GameObject.Find("Controller").GetComponent<SceneBase>().WrongItem();
                    }
                } else {
                    GameObject.Find("Controller").GetComponent<SceneBase>().WrongItem();
                }
                break;

            case EZDragDropEvent.DROP_HANDLED:
                break;

            // There was no responder for the drop event
            case EZDragDropEvent.DROP_FAILED:
                // With no target the item is put back under interfaceManager.
                interfaceManager.MakeChild(dragObj.gameObject);
                break;
        }
    }

    public void SendObjHandleTrue() {
    }

    public void SendObjHandleFalse() {
    }

    #endregion DRAG & DROP ITEM

    #region HOG

    /// <summary>
    /// Found-object effect in hidden-object scenes. It switches to the list of names, blocks back
    /// and the objective tab, spawns a particle and a smoke at fromPos (the smoke is destroyed
    /// after 0.5 s), and flies the particle to toPos over hogParticleDur. A finished entry fades
    /// its name to colorHOGTextDone over 1 s after a 1 s delay. The scene's ChangeTheIndexOfItem
    /// runs for unfinished entries and for finished ones flagged isMultipleItem.
    /// </summary>
    public void ShowHOGParticle(Vector3 fromPos, Vector3 toPos, int indexText, bool thisItemIsDone, bool isMultipleItem) {
        this.CheckButton(this.findItem);
        GameObject.Find("Controller").GetComponent<SceneBase>().DisableBack();
        this.objective.GetComponent<BoxCollider>().enabled = false;
        GameObject particle_Item_Find = Instantiate(Resources.Load("Particles/Particle_Item_Find"), fromPos, Quaternion.identity) as GameObject;
        particle_Item_Find.name = "Particle_Item_Find";
        this.ArrParticle.Add(particle_Item_Find);
        GameObject particle_Item_Find_Smoke = Instantiate(Resources.Load("Particles/Particle_Item_Find_Smoke"), fromPos, Quaternion.identity) as GameObject;
        particle_Item_Find_Smoke.name = "Particle_Item_Find_Smoke";
        this.ArrSmoke.Add(particle_Item_Find_Smoke);
        interfaceManager.MakeChild(particle_Item_Find.gameObject);
        interfaceManager.MakeChild(particle_Item_Find_Smoke.gameObject);

        particle_Item_Find.transform.localPosition = new Vector3(particle_Item_Find.transform.localPosition.x, particle_Item_Find.transform.localPosition.y, -3);

        AnimatePosition.Do(particle_Item_Find, EZAnimation.ANIM_MODE.To, toPos, EZAnimation.sinusOut, hogParticleDur, 0f, null, WaitForHOGParticle);
        if (thisItemIsDone) {
            if (isMultipleItem) {
                GameObject.Find("Controller").GetComponent<SceneBase>().ChangeTheIndexOfItem();
            }
            FadeText.Do(this.hogTextSlot[indexText], EZAnimation.ANIM_MODE.To, this.colorHOGTextDone, EZAnimation.linear, 1, 1, null, null);
        } else {
            GameObject.Find("Controller").GetComponent<SceneBase>().ChangeTheIndexOfItem();
        }
        if (GlobalDefines.Instance.HOG_ALL_ITEM_MODE) {
            GameObject.Find("Controller").GetComponent<SceneBase>().ChangeItem(indexText);
        }
        Destroy(particle_Item_Find_Smoke.gameObject, 0.5f);
    }

    /// <summary>
    /// On arrival it stops every child emitter, turns the objective tab and back on again, and
    /// destroys the particle after hogParticleDur + 0.5 = 2 s.
    /// </summary>
    void WaitForHOGParticle(EZAnimation anim) {
        this.objective.GetComponent<BoxCollider>().enabled = true;
        GameObject objAnim = anim.GetSubject() as GameObject;
        ParticleEmitter[] par = objAnim.GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter p in par) {
            p.emit = false;
        }
        if (anim != null) {
            anim.nullifySprite();
        }
        GameObject.Find("Controller").GetComponent<SceneBase>().EnableBack();
        Destroy(objAnim.gameObject, hogParticleDur + 0.5f);
    }

    #endregion HOG

    /// <summary>
    /// Close button of the found-item pop-up. It turns off the click blocker and the close collider
    /// and dismisses the panel; HidePanelConfirmation hides its parts when the transition ends.
    /// With closeConfirmItem set, the item is collected through GetItem, and the sprite's data is
    /// then set from the save.
    /// </summary>
    void CheckCloseConfirmation(IUIObject obj) {
        PlaySFX("GotItem");
        this.preventPopUpClick.GetComponent<BoxCollider>().enabled = false;
        this.closeConfirmation.GetComponent<BoxCollider>().enabled = false;
        this.confirmationManager.AddTempTransitionDelegate(HidePanelConfirmation);
        this.confirmationManager.Dismiss();
        this.menu.GetComponent<BoxCollider>().enabled = true;
        UIButton tempButton = obj as UIButton;
        tempButton.controlIsEnabled = false;
        closeConfirmItem = true;
        SetConfirmationItemUseFor();
        SetDropObjectForDrag(confirmationItem);
    }

    void SetConfirmationItemUseFor() {
        SetConfirmationItemUseFor(string.Empty);
    }

    /// <summary>
    /// Records a found item; SetHintFinishedHOG removes its hint first. With no name, the
    /// confirmation sprite's name is used: item_&lt;name&gt; is appended to the saved list, and per
    /// item either the item is collected through GetItem (when closeConfirmItem is set) or its
    /// state is set to Obtained with its drop target. With a name, only the state is written. Both
    /// paths save, and unlisted names are only appended.
    /// </summary>
    public void SetConfirmationItemUseFor(string name) {
        SetHintFinishedHOG(name);
        if (name == string.Empty) {
            _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_" + confirmationItem.name.ToLower());
            if (confirmationItem.name.ToLower() == "cutter") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "Seatbelt");
                } else {
                    _GameSaveLoad.GameData().itemState.cutter.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.cutter.useFor = "Seatbelt";
                }
            } else if (confirmationItem.name.ToLower() == "wrench") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "item_rag");
                } else {
                    _GameSaveLoad.GameData().itemState.wrench.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.wrench.useFor = "item_rag";
                }
            } else if (confirmationItem.name.ToLower() == "matches") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "firewood");
                } else {
                    _GameSaveLoad.GameData().itemState.matches.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.matches.useFor = "firewood";
                }
            } else if (confirmationItem.name.ToLower() == "cheese") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "item_mousetrap");
                } else {
                    _GameSaveLoad.GameData().itemState.cheese.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.cheese.useFor = "item_mousetrap";
                }
            } else if (confirmationItem.name.ToLower() == "fishingrod") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "BackgroundWindow");
                } else {
                    _GameSaveLoad.GameData().itemState.fishingRod.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.fishingRod.useFor = "BackgroundWindow";
                }
            } else if (confirmationItem.name.ToLower() == "nails") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "CheckDropNails");
                } else {
                    _GameSaveLoad.GameData().itemState.nails.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.nails.useFor = "CheckDropNails";
                }
            } else if (confirmationItem.name.ToLower() == "nails3") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "ladderSyal");
                } else {
                    _GameSaveLoad.GameData().itemState.nails3.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.nails3.useFor = "ladderSyal";
                }
            } else if (confirmationItem.name.ToLower() == "iodine") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "Table Hut");
                } else {
                    _GameSaveLoad.GameData().itemState.iodine.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.iodine.useFor = "Table Hut";
                }
            } else if (confirmationItem.name.ToLower() == "crowbar") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "Stone Trace");
                } else {
                    _GameSaveLoad.GameData().itemState.crowbar.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.crowbar.useFor = "Stone Trace";
                }
            } else if (confirmationItem.name.ToLower() == "ducttape") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "brokenWire");
                } else {
                    _GameSaveLoad.GameData().itemState.blacktape2.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.blacktape2.useFor = "brokenWire";
                }
            } else if (confirmationItem.name.ToLower() == "screwdriver") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "item_rubbergloves");
                } else {
                    _GameSaveLoad.GameData().itemState.screwdriver.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.screwdriver.useFor = "item_rubbergloves";
                }
            } else if (confirmationItem.name.ToLower() == "bugspray") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "MiniGame Bug");
                } else {
                    _GameSaveLoad.GameData().itemState.bugspray.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.bugspray.useFor = "MiniGame Bug";
                }
            } else if (confirmationItem.name.ToLower() == "rubbergloves") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "item_screwdriver");
                } else {
                    _GameSaveLoad.GameData().itemState.glove.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.glove.useFor = "item_screwdriver";
                }
            } else if (confirmationItem.name.ToLower() == "wirecutter") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "tree");
                } else {
                    _GameSaveLoad.GameData().itemState.wirecutter.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.wirecutter.useFor = "tree";
                }
            } else if (confirmationItem.name.ToLower() == "flashlight") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "item_batteries");
                } else {
                    _GameSaveLoad.GameData().itemState.flashlight.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.flashlight.useFor = "item_batteries";
                }
            } else if (confirmationItem.name.ToLower() == "batteries") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "item_flashlight");
                } else {
                    _GameSaveLoad.GameData().itemState.batteries.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.batteries.useFor = "item_flashlight";
                }
            } else if (confirmationItem.name.ToLower() == "board3") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "rockBridge");
                } else {
                    _GameSaveLoad.GameData().itemState.board3.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.board3.useFor = "rockBridge";
                }
            } else if (confirmationItem.name.ToLower() == "rake") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "rake_result");
                } else {
                    _GameSaveLoad.GameData().itemState.rake.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.rake.useFor = "rake_result";
                }
            } else if (confirmationItem.name.ToLower() == "kitchenknife") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "Sack");
                } else {
                    _GameSaveLoad.GameData().itemState.knife.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.knife.useFor = "Sack";
                }
            } else if (confirmationItem.name.ToLower() == "doorknob") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "NeedDoorKnob");
                } else {
                    _GameSaveLoad.GameData().itemState.doorKnob.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.doorKnob.useFor = "NeedDoorKnob";
                }
            } else if (confirmationItem.name.ToLower() == "sedative_pills") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "tableAnnie");
                } else {
                    _GameSaveLoad.GameData().itemState.sedativepills.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.sedativepills.useFor = "tableAnnie";
                }
            } else if (confirmationItem.name.ToLower() == "ironbrush") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "AnimPocketWatch");
                } else {
                    _GameSaveLoad.GameData().itemState.ironbrush.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.ironbrush.useFor = "AnimPocketWatch";
                }
            } else if (confirmationItem.name.ToLower() == "rope") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "NeedRope");
                } else {
                    _GameSaveLoad.GameData().itemState.rope.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.rope.useFor = "NeedRope";
                }
            } else if (confirmationItem.name.ToLower() == "scoop") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "NeedScoop");
                } else {
                    _GameSaveLoad.GameData().itemState.scoop.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.scoop.useFor = "NeedScoop";
                }
            } else if (confirmationItem.name.ToLower() == "seasoning") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "NeedSeasoning");
                } else {
                    _GameSaveLoad.GameData().itemState.seasoning.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.seasoning.useFor = "NeedSeasoning";
                }
            } else if (confirmationItem.name.ToLower() == "glue") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "chiselblade");
                } else {
                    _GameSaveLoad.GameData().itemState.superGlue.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.superGlue.useFor = "chiselblade";
                }
            } else if (confirmationItem.name.ToLower() == "palette") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "AnimCanvas");
                } else {
                    _GameSaveLoad.GameData().itemState.palleteKnife.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.palleteKnife.useFor = "AnimCanvas";
                }
            } else if (confirmationItem.name.ToLower() == "gardenshear") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "item_gloves");
                } else {
                    _GameSaveLoad.GameData().itemState.gardenShear.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.gardenShear.useFor = "item_gloves";
                }
            } else if (confirmationItem.name.ToLower() == "gloves") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "item_gardenshear");
                } else {
                    _GameSaveLoad.GameData().itemState.gloves.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.gloves.useFor = "item_gardenshear";
                }
            } else if (confirmationItem.name.ToLower() == "files") {
                if (closeConfirmItem) {
                    GetItem(this.confirmationItem, "ironGate");
                } else {
                    _GameSaveLoad.GameData().itemState.files.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.files.useFor = "ironGate";
                }
            }
            closeConfirmItem = false;
            _GameSaveLoad.Save();
        } else {
            _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_" + name.ToLower());
            if (name.ToLower() == "cutter") {
                _GameSaveLoad.GameData().itemState.cutter.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.cutter.useFor = "Seatbelt";
            } else if (name.ToLower() == "wrench") {
                _GameSaveLoad.GameData().itemState.wrench.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.wrench.useFor = "item_rag";
            } else if (name.ToLower() == "matches") {
                _GameSaveLoad.GameData().itemState.matches.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.matches.useFor = "firewood";
            } else if (name.ToLower() == "cheese") {
                _GameSaveLoad.GameData().itemState.cheese.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.cheese.useFor = "item_mousetrap";
            } else if (name.ToLower() == "fishingrod") {
                _GameSaveLoad.GameData().itemState.fishingRod.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.fishingRod.useFor = "BackgroundWindow";
            } else if (name.ToLower() == "nails") {
                _GameSaveLoad.GameData().itemState.nails.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.nails.useFor = "CheckDropNails";
            } else if (name.ToLower() == "nails3") {
                _GameSaveLoad.GameData().itemState.nails3.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.nails3.useFor = "ladderSyal";
            } else if (name.ToLower() == "iodine") {
                _GameSaveLoad.GameData().itemState.iodine.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.iodine.useFor = "Table Hut";
            } else if (name.ToLower() == "crowbar") {
                _GameSaveLoad.GameData().itemState.crowbar.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.crowbar.useFor = "Stone Trace";
            } else if (name.ToLower() == "ducttape") {
                _GameSaveLoad.GameData().itemState.blacktape2.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.blacktape2.useFor = "brokenWire";
            } else if (name.ToLower() == "screwdriver") {
                _GameSaveLoad.GameData().itemState.screwdriver.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.screwdriver.useFor = "item_rubbergloves";
            } else if (name.ToLower() == "bugspray") {
                _GameSaveLoad.GameData().itemState.bugspray.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.bugspray.useFor = "MiniGame Bug";
            } else if (name.ToLower() == "rubbergloves") {
                _GameSaveLoad.GameData().itemState.glove.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.glove.useFor = "item_screwdriver";
            } else if (name.ToLower() == "wirecutter") {
                _GameSaveLoad.GameData().itemState.wirecutter.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.wirecutter.useFor = "tree";
            } else if (name.ToLower() == "flashlight") {
                _GameSaveLoad.GameData().itemState.flashlight.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.flashlight.useFor = "item_batteries";
            } else if (name.ToLower() == "batteries") {
                _GameSaveLoad.GameData().itemState.batteries.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.batteries.useFor = "item_flashlight";
            } else if (name.ToLower() == "board3") {
                _GameSaveLoad.GameData().itemState.board3.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.board3.useFor = "rockBridge";
            } else if (name.ToLower() == "rake") {
                _GameSaveLoad.GameData().itemState.rake.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.rake.useFor = "rake_result";
            } else if (name.ToLower() == "kitchenknife") {
                _GameSaveLoad.GameData().itemState.knife.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.knife.useFor = "Sack";
            } else if (name.ToLower() == "doorknob") {
                _GameSaveLoad.GameData().itemState.doorKnob.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.doorKnob.useFor = "NeedDoorKnob";
            } else if (name.ToLower() == "sedative_pills") {
                _GameSaveLoad.GameData().itemState.sedativepills.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.sedativepills.useFor = "tableAnnie";
            } else if (name.ToLower() == "ironbrush") {
                _GameSaveLoad.GameData().itemState.ironbrush.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.ironbrush.useFor = "AnimPocketWatch";
            } else if (name.ToLower() == "rope") {
                _GameSaveLoad.GameData().itemState.rope.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.rope.useFor = "NeedRope";
            } else if (name.ToLower() == "scoop") {
                _GameSaveLoad.GameData().itemState.scoop.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.scoop.useFor = "NeedScoop";
            } else if (name.ToLower() == "seasoning") {
                _GameSaveLoad.GameData().itemState.seasoning.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.seasoning.useFor = "NeedSeasoning";
            } else if (name.ToLower() == "glue") {
                _GameSaveLoad.GameData().itemState.superGlue.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.superGlue.useFor = "chiselblade";
            } else if (name.ToLower() == "palette") {
                _GameSaveLoad.GameData().itemState.palleteKnife.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.palleteKnife.useFor = "AnimCanvas";
            } else if (name.ToLower() == "gardenshear") {
                _GameSaveLoad.GameData().itemState.gardenShear.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.gardenShear.useFor = "item_gloves";
            } else if (name.ToLower() == "gloves") {
                _GameSaveLoad.GameData().itemState.gloves.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.gloves.useFor = "item_gardenshear";
            } else if (name.ToLower() == "files") {
                _GameSaveLoad.GameData().itemState.files.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.files.useFor = "ironGate";
            }
            _GameSaveLoad.Save();
        }
    }

    /// <summary>
    /// Transition callback after the confirmation panel is dismissed. It hides the click blocker,
    /// the close button (reset to normal), the background, the sprite and the text.
    /// </summary>
    void HidePanelConfirmation(UIPanelBase panel, EZTransition transition) {
        if (this.preventPopUpClick != null) {
            this.preventPopUpClick.Hide(true);
            this.preventPopUpClick.GetComponent<BoxCollider>().enabled = false;
        }
        closeConfirmation.Hide(true);
        closeConfirmation.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        confirmationBG.Hide(true);
        this.itemConfirmation.Hide(true);
        this.textConfirmation.Hide(true);
    }

    /// <summary>
    /// Maps a found item's name to its confirmation frame and removes the matching hint entry. Some
    /// names share an entry or a frame; nails2 and nails3 both use 18. Names not listed leave
    /// idxConfirmation unchanged. Iodine also completes Task3 once, when the empty bucket is Used2.
    /// </summary>
    void SetHintFinishedHOG(string name) {
        switch (name) {
            case "batteries": idxConfirmation = 0; HintSystem.RemoveThisHint("Scene 45,HOG Church Hall,"); break;
            case "board3": idxConfirmation = 1; HintSystem.RemoveThisHint("Scene 51,HOG Church Bridge,"); break;
            case "bugspray": idxConfirmation = 2; HintSystem.RemoveThisHint("Scene 16,HOG Basement,"); break;
            case "crowbar": idxConfirmation = 3; HintSystem.RemoveThisHint("Scene 10,HOG Gerobak,"); break;
            case "cutter": idxConfirmation = 4; HintSystem.RemoveThisHint("Scene 2,HOG Dashboard Rect,"); break;
            case "files": idxConfirmation = 5; HintSystem.RemoveThisHint("Scene 22,HOG Secret Room,"); break;
            case "fishingrod": idxConfirmation = 6; HintSystem.RemoveThisHint("Scene 6,HOG Toolbox Rect,"); break;
            case "flashlight": idxConfirmation = 7; HintSystem.RemoveThisHint("Scene 43,HOG Church Dorm,"); break;
            case "fuse": idxConfirmation = 8; break;
            case "gardenshear": idxConfirmation = 9; HintSystem.RemoveThisHint("Scene 31,HOG FarmHouse Living Room,"); break;
            case "gloves": idxConfirmation = 10; HintSystem.RemoveThisHint("Scene 31,HOG FarmHouse Living Room,"); break;
            case "glue": idxConfirmation = 11; HintSystem.RemoveThisHint("Scene 40,HOG Dressing Table,"); break;
            case "ducttape": idxConfirmation = 12; HintSystem.RemoveThisHint("Scene 15,HOG Storage,"); break;
            case "iodine":
                idxConfirmation = 13;
                HintSystem.RemoveThisHint("Scene 8,HOG Hut Aid Box,");
                if (_GameSaveLoad.GameData().itemState.emptyBucket.itemState == ItemState.Used2 && !_GameSaveLoad.GameData().isTask3Finished) {
                    _GameSaveLoad.GameData().isTask3Finished = true;
                    _GameSaveLoad.Save();
                    MarkObjectiveFinished("Task3");
                }
                break;
            case "ironbrush": idxConfirmation = 14; HintSystem.RemoveThisHint("Scene 16,HOG Basement,"); break;
            case "kitchenknife": idxConfirmation = 15; HintSystem.RemoveThisHint("Scene 24,HOG Dinner Table,"); break;
            case "largefile": idxConfirmation = 16; break;
            case "matches": idxConfirmation = 17; HintSystem.RemoveThisHint("Scene 7,HOG Hut Cupboard,"); break;
            case "nails3": idxConfirmation = 18; HintSystem.RemoveThisHint("Scene 47,HOG Cemetery Post,"); break;
            case "nails2": idxConfirmation = 18; HintSystem.RemoveThisHint("Scene 47,HOG Cemetery Post,"); break;
            case "nails": idxConfirmation = 19; HintSystem.RemoveThisHint("Scene 6,HOG Toolbox Rect,"); break;
            case "palette": idxConfirmation = 20; HintSystem.RemoveThisHint("Scene 37,HOG Annie Living Room,"); break;
            case "rake": idxConfirmation = 21; HintSystem.RemoveThisHint("Scene 51,HOG Church Bridge,"); break;
            case "rope": idxConfirmation = 22; HintSystem.RemoveThisHint("Scene 29,HOG Barn,"); break;
            case "scissors": idxConfirmation = 23; break;
            case "scoop": idxConfirmation = 24; HintSystem.RemoveThisHint("Scene 29,HOG Barn,"); break;
            case "screwdriver": idxConfirmation = 25; HintSystem.RemoveThisHint("Scene 15,HOG Storage,"); break;
            case "seasoning": idxConfirmation = 26; HintSystem.RemoveThisHint("Scene 32,HOG Cupboard,"); break;
            case "sedative_pills": idxConfirmation = 27; HintSystem.RemoveThisHint("Scene 38,HOG Annie Office,"); break;
            case "wirecutter": idxConfirmation = 28; HintSystem.RemoveThisHint("Scene 45,HOG Church Hall,"); break;
            case "wrench": idxConfirmation = 29; HintSystem.RemoveThisHint("Scene 2,HOG Dashboard Rect,"); break;
            case "cheese": idxConfirmation = 30; HintSystem.RemoveThisHint("Scene 7,HOG Hut Cupboard,"); break;
            case "rubbergloves": idxConfirmation = 31; HintSystem.RemoveThisHint("Scene 19,HOG Toilet Mansion,"); break;
            case "doorknob": idxConfirmation = 32; HintSystem.RemoveThisHint("Scene 19,HOG Toilet Mansion,"); break;
        }
    }

    /// <summary>
    /// Opens the found-item pop-up. The sprite frame and the FOUND_ITEM_&lt;n&gt; text come from
    /// idxConfirmation, so an earlier SetConfirmationItemUseFor(name) call must have set it; the
    /// call at the end passes no name, which leaves it unchanged. The click blocker covers 1024 by
    /// 768, and the item state is recorded at once with closeConfirmItem false.
    /// </summary>
    public void ShowConfirmation(string name) {
        this.PlaySFX("HOG_PopUp");
        this.confirmationBG.Hide(false);
        this.closeConfirmation.Hide(false);
        name = name.ToLower();
        this.itemConfirmation.name = name;
        confirmationItem = this.itemConfirmation;
        confirmationText = this.textConfirmation;
        this.itemConfirmation.Hide(false);
        this.textConfirmation.Hide(false);
        this.confirmationItem.gotoAndStop(idxConfirmation);
        // InvariantCulture formats the number without locale-specific digits, so the text key
        // matches in every language.
        confirmationText.Text = TextManager.GetText("FOUND_ITEM_" + idxConfirmation.ToString(System.Globalization.CultureInfo.InvariantCulture));

        this.confirmationItem.transform.localPosition = new Vector3(0, 0, -1);
        this.confirmationItem.transform.localScale = new Vector3(1, 1, 1);
        this.confirmationText.transform.localPosition = new Vector3(0, -150, -1);
        this.confirmationText.transform.localScale = new Vector3(1, 1, 1);

        this.confirmationManager.AddTempTransitionDelegate(InputPreventPopUp);
        this.confirmationManager.BringIn();
        this.preventPopUpClick.Hide(false);
        this.preventPopUpClick.GetComponent<BoxCollider>().enabled = true;
        this.preventPopUpClick.GetComponent<BoxCollider>().size = new Vector3(1024, 768, 0);
        this.closeConfirmation.GetComponent<BoxCollider>().enabled = true;
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        closeConfirmItem = false;
        SetConfirmationItemUseFor();
    }

    /// <summary>
    /// Unlocks input once the pop-up's bring-in transition finishes.
    /// </summary>
    void InputPreventPopUp(UIPanelBase pb, EZTransition tr) {
        UIManager.instance.UnlockInput();
    }

    /// <summary>
    /// Each frame it handles the cheat keys, fills the mini-game skip bar, and steps the sequence
    /// state machine.
    /// </summary>
    void LateUpdate() {
        // In cheat mode the CHEAT_INSERT key toggles activation. While active, left Ctrl+Shift+F2
        // toggles HOG_ALL_ITEM_MODE. Left Ctrl+Shift+F1 toggles quick hint charge outside
        // mini-games, restarting a running recharge with the matching animation; held inside a
        // mini-game it sets the skip bar to 0.95.
        if (GlobalDefines.Instance.CHEAT_MODE) {
            if (GlobalDefines.Instance.CHEAT_ACTIVATED) {
                if (Input.GetKeyUp(GlobalDefines.Instance.CHEAT_INSERT)) {
                    this.PlaySFX("Item_Return");
                    GlobalDefines.Instance.CHEAT_ACTIVATED = false;
                } else {
                    if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F2)) {
                        GlobalDefines.Instance.HOG_ALL_ITEM_MODE = !GlobalDefines.Instance.HOG_ALL_ITEM_MODE;
                    }
                    if (GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame) {
                        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F1)) {
                            if (GlobalDefines.Instance.HINT_MODE_CHARGE_QUICKLY) {
                                GlobalDefines.Instance.HINT_MODE_CHARGE_QUICKLY = false;
                                if (this.animHint.IsAnimating()) {
                                    this.animHint.PlayAnim(0);
                                }
                            } else {
                                GlobalDefines.Instance.HINT_MODE_CHARGE_QUICKLY = true;
                                if (this.animHint.IsAnimating()) {
                                    this.animHint.PlayAnim(1);
                                }
                            }
                        }
                    } else {
                        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F1) && skipBar.Value < 1) {
                            skipBar.Value = 0.95f;
                        }
                    }
                }
            } else {
                if (Input.GetKeyUp(GlobalDefines.Instance.CHEAT_INSERT)) {
                    this.PlaySFX("GotItem");
                    GlobalDefines.Instance.CHEAT_ACTIVATED = true;
                }
            }
        }
        // The skip bar fills at 0.02 per second while skip is disabled, on gameLevel 0 only, so it
        // takes 50 s from 0. At 1 it plays Hint_Full, starts the skip particles and enables skip,
        // which stops further filling.
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame) {
            if (this.skip.controlState == UIButton.CONTROL_STATE.DISABLED) {
                if (_GameSaveLoad.GameData().gameLevel == 0) {
                    this.skipBar.Value += 0.02f * Time.deltaTime;
                    if (this.skipBar.Value >= 1) {
                        this.PlaySFX("Hint_Full");
                        for (int i = 0; i < parSkip.Length; i++) {
                            parSkip[i].emit = true;
                        }
                        this.skip.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                    }
                }
            }
        }
        // Sequence 0 in a mini-game: if the panel's local y is above -389 and needdismiss is set,
        // the request is consumed, the panel dismissed and sequence set to 10, so the layout is
        // applied again once beginBringInUI is true. Sequence 10 waits for beginBringInUI, then
        // returns to 0 and calls SwitchGameMode.
        switch (this.sequence) {
            case 0:
                if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame) {
                    if (this.interfaceManager.transform.localPosition.y > -389) {
                        if (needdismiss) {
                            needdismiss = false;
                            StopCountingDismissInterface();
                            this.interfaceManager.Dismiss();
                            this.sequence = 10;
                        }
                    }
                }
                break;
            case 10:
                if (beginBringInUI) {
                    this.sequence = 0;
                    this.SwitchGameMode();
                }
                break;
        }
    }

    /// <summary>
    /// Stores the movie name in GlobalDefines and turns off CREATE_INTERFACE. It then destroys the
    /// GameObject two levels above this one, with everything under it, and loads the Decoy scene.
    /// </summary>
    public void PlayMovie(string name) {
        GlobalDefines.Instance.CREATE_INTERFACE = false;
        GlobalDefines.Instance.MOVIE_NAME_TO_PLAY = name;
        Destroy(this.transform.parent.parent.gameObject);
        Application.LoadLevel("Decoy");
    }

    void OnApplicationQuit() {
    }
}
