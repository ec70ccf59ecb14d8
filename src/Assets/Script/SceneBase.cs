/*
 * Runs a game location. Start wires the scene's EZGUI buttons to cursor and click handlers,
 * derives the global game mode from the previous scene's number, drops hints the save data already
 * satisfies, starts ambience and schedules blinking hint particles. Leaving a location runs
 * LoadLevel(IUIObject), then GrabAndLoadRenderTexture, then LoadNow, then the overridable
 * LoadLevel(string). ShowPopUp and ClosePopUp/HidePanel open and close pop-up panels and swap the
 * scene blink schedule for a pop-up one. Tutorial panels and mini-game help overlays advance
 * through the sequence fields, which Update and panel transition callbacks read.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base for per-location subclasses, which fill in the empty virtual hooks such as PreviousScene,
/// LoadLevel(string), SetCursorOrShowTextMode and ClickEvent. Every delegate that Start or
/// SetDelegate attaches has a matching removal in OnDisable or RemoveDelegate. Keep these pairs in
/// step when adding buttons, or handlers stay attached after the component is disabled. Shared
/// state lives in GlobalDefines.Instance and _GameSaveLoad.GameData(), which many steps both read
/// and save.
/// </summary>
public class SceneBase : MonoBehaviour
{
    public Texture2D whiteTexture;

    [HideInInspector]
    public string loadName = String.Empty;

    /// <summary>
    /// Scene background; Start makes its click hide the current comment through DisableComment.
    /// </summary>
    public UIButton background;

    /// <summary>
    /// Exit buttons. SetDelegate, RemoveDelegate, DisableBack and EnableBack index every element
    /// without a null check, so the array must hold no empty slots. BlinkNextLocation skips entries
    /// named Skip or Back and those whose BoxCollider is off. MinigameFinished and the Scene 11
    /// dialog end leave through element 0.
    /// </summary>
    public UIButton[] nextLocation;

    /// <summary>
    /// Buttons that open a pop-up; each opens the panel found under its own name plus " Manager"
    /// (see ShowPopUp).
    /// </summary>
    public UIButton[] popUp;

    /// <summary>
    /// Pickable items; GetItem detaches both handlers on the first click, so each item handles only
    /// one pickup.
    /// </summary>
    public UIButton[] itemToGet;

    /// <summary>
    /// Optional click blocker: it is hidden normally, shown while a pop-up is open, and its click
    /// then closes the pop-up.
    /// </summary>
    public UIButton preventClick;

    /// <summary>
    /// Close buttons for pop-ups; ShowPopUp shows them at alpha 0, and HidePanel leaves them shown
    /// but resets them to NORMAL.
    /// </summary>
    public UIButton[] closePopUp;

    /// <summary>
    /// Scene effects. LoadNow deactivates all of them, and ShowParticleHOGSparkle toggles only the
    /// one named Particle-HOG.
    /// </summary>
    public GameObject[] effect;

    public AudioSource ambienceSFX;

    public ParticleEmitter[] popUpParticle;

    /// <summary>
    /// Buttons whose clicks go to the overridable ClickEvent and whose pointer events go to
    /// CheckOverDisableComment.
    /// </summary>
    public UIButton[] clickUnusedEvent;

    /// <summary>
    /// Emitters that MinigameFinished switches on.
    /// </summary>
    public ParticleEmitter[] particleMGFinished;

    protected UIPanelManager popUpManager;

    protected UIPanel popUpPanel;

    protected UIButton itemToGetNow;

    /// <summary>
    /// Buttons inside the open pop-up panel, collected by ShowPopUp. It stays null until a pop-up
    /// has opened; SetPopUpDelegate and RemovePopUpDelegate show or hide these buttons.
    /// </summary>
    protected UIButton[] popUpButton;

    protected Camera mainCam;

    protected DepthOfFieldScatter interactCam;

    protected UIController userInterface;

    protected UserInterface interfaceController;

    protected TextBox showText;

    protected LabelItem showLabel;

    protected Comment showComment;
    protected StaticComment showStaticComment;

    protected Texture2D captureScreenShot;

    protected WWW www;

    protected float alphaFadeValue;

    protected float fadeTime = 3f;

    protected int width;

    protected int height;

    /// <summary>
    /// Scene step value; DialogFinished sets it to 150, 0 or 1000, depending on the location.
    /// </summary>
    protected int sequence;

    /// <summary>
    /// Set by LoadLevel(IUIObject, bool) before the normal exit path starts.
    /// </summary>
    protected bool forceLoadScene;

    /// <summary>
    /// True from ShowPopUp until ClosePopUp(IUIObject) or ForceClosePopUp. While it is true,
    /// CancelInvokePopUpBlink does not rebuild the scene blink schedule.
    /// </summary>
    protected bool onPopUp;

    /// <summary>
    /// 0 when no tutorial is up, and the tutorial number while one is shown. 210 or 230 open
    /// tutorial 2 or 8 once the current one fades out, and 300 ends the tutorial. ChangeCursor
    /// restricts input during steps 2, 5, 6 and 11.
    /// </summary>
    protected int sequenceTutorial;

    /// <summary>
    /// 100 while the first mini-game help overlay waits in Update for a click, otherwise 0.
    /// sequenceMGHelp2 uses 200 for the second overlay.
    /// </summary>
    protected int sequenceMGHelp;

    protected int sequenceMGHelp2;

    protected UIButton bgTuto;

    protected UIButton okTuto;

    protected UIButton skipTuto;

    /// <summary>
    /// True while a tutorial is shown. Update pauses the hint recharge while it is set and resumes
    /// it otherwise.
    /// </summary>
    protected bool pauseHint;

    protected AnimateScale animBGTuto14;

    protected GameObject destroyScene;

    /// <summary>
    /// List strings handled through Module.AddItem, GetItemPos and GetItemCount. listIdxBlink holds
    /// indices into HintSystem.itemList for scene blinks. listPopUpBlink holds the matching button
    /// names and is used to avoid duplicates. listPopUpIdxBlink holds the indices for the open
    /// pop-up.
    /// </summary>
    protected string listIdxBlink = String.Empty;

    protected string listPopUpBlink = String.Empty;

    protected string listPopUpIdxBlink = String.Empty;

    protected ParticleEmitter blinkParent;

    /// <summary>
    /// Blink timing bounds in whole seconds. Random.Range over ints excludes the upper bound, so
    /// first delays come out as 2, 3 or 4 seconds.
    /// </summary>
    protected int minBlinkShowTime = 2;

    protected int maxBlinkShowTime = 5;

    /// <summary>
    /// When true, Start does not launch CheckBlink, and CheckForPosBlink builds its list without
    /// scheduling any blinks.
    /// </summary>
    protected bool isMainCamAnimating;

    /// <summary>
    /// Nesting count for DisableBack and EnableBack; the Bottom Location button returns only when
    /// the count drops below 1.
    /// </summary>
    protected int countHogLock;

    /// <summary>
    /// Name of the open pop-up's button, so ForceClosePopUp can leave that one open.
    /// </summary>
    protected string whichPopUp = String.Empty;

    void Awake()
    {
    }

    private void ShowBlinkParticle()
    {
    }

    // Use this for initialization
    public void Start()
    {
        // The interface object is looked up only when CREATE_INTERFACE is set. Every following
        // line dereferences userInterface, so otherwise it must already have been assigned.
        if (GlobalDefines.Instance.CREATE_INTERFACE)
            userInterface = GameObject.Find("User Interface").GetComponent<UIController>();

        // Resets the main camera's screen effects (no double-vision displacement, blur off), so a
        // scene does not start with the blur that ShowPopUp enables.
        userInterface.mainCam.GetComponent<CC_DoubleVision>().displace = Vector3.zero;
        userInterface.mainCam.GetComponent<BlurEffect>().enabled = false;
        interfaceController = userInterface.GetComponentInChildren<UserInterface>();
        interfaceController.screenGrabCam.enabled = false;
        showText = userInterface.GetComponentInChildren<TextBox>();
        showComment = userInterface.GetComponentInChildren<Comment>();
        showStaticComment = userInterface.GetComponentInChildren<StaticComment>();
        showLabel = userInterface.GetComponentInChildren<LabelItem>();

        mainCam = userInterface.mainCam;
        background.SetValueChangedDelegate(DisableComment);
        // PreviousScene runs before SetGameMode and before the lastScene update below, so an
        // override that adjusts PREVIOUS_SCENE affects both.
        PreviousScene();
        SetGameMode();
        // Records PREVIOUS_SCENE as lastScene, but only once lastScene is non-empty and not for
        // Scene 1. On a fresh save lastScene stays empty, which makes BlinkNextLocation wait 15
        // seconds instead of 5.
        if (_GameSaveLoad.GameData().lastScene != String.Empty && GlobalDefines.Instance.PREVIOUS_SCENE != "Scene 1")
        {
            _GameSaveLoad.GameData().lastScene = GlobalDefines.Instance.PREVIOUS_SCENE;
            _GameSaveLoad.Save();
        }

        // Cursor and click handlers for pop-up buttons; OnDisable removes exactly these, so add
        // and remove them together.
        for (int i = 0; i < popUp.Length; i++)
        {
            popUp[i].SetInputDelegate(ChangeCursor);
            popUp[i].SetValueChangedDelegate(ShowPopUp);
        }

        // Pickable items switch to the item cursor through ChangeToGetCursor and are collected by
        // GetItem.
        for (int i = 0; i < itemToGet.Length; i++)
        {
            itemToGet[i].SetInputDelegate(ChangeToGetCursor);
            itemToGet[i].SetValueChangedDelegate(GetItem);
        }

        // Only the cursor handler is attached here; the blocker's click handler is attached when a
        // pop-up opens in ShowPopUp.
        if (preventClick != null)
        {
            preventClick.SetInputDelegate(ChangeCursor);
        }

        for (int i = 0; i < closePopUp.Length; i++)
        {
            closePopUp[i].SetValueChangedDelegate(ClosePopUp);
        }

        // Ambience loads only when the grandparent object's name contains Scene. Roots named like
        // MiniGame Rat therefore leave the running ambience untouched.
        if (transform.parent.parent.name.Contains("Scene"))
            StartCoroutine(LoadAmbience());
        // SetDelegate is virtual, so subclasses can bind their exits differently; the base version
        // also shows the custom cursor.
        SetDelegate();

        interfaceController.beginBringInUI = true; //begin  to show up

        for (int i = 0; i < clickUnusedEvent.Length; i++)
        {
            clickUnusedEvent[i].SetInputDelegate(CheckOverDisableComment);
            clickUnusedEvent[i].SetValueChangedDelegate(ClickEvent);
        }

        // Each block below drops a hint whose task the save data shows as done. This block and the
        // crow block also set a save flag, so they run only once. The other blocks have no flag
        // and call RemoveThisHint on every Start while their condition holds.
        if (_GameSaveLoad.GameData().itemState.doorKnob.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.bulb.itemState == ItemState.Used2 && !_GameSaveLoad.GameData().alreadyGotBulbForLampScene62)
        {
            _GameSaveLoad.GameData().alreadyGotBulbForLampScene62 = true;
            _GameSaveLoad.Save();
            HintSystem.RemoveThisHint("Scene 19,Light,PopUp ToiletLamp");
        }

        /* remove hint scene 10 MG Certing */
        if (_GameSaveLoad.GameData().finishMGThrowingCrow && _GameSaveLoad.GameData().triggerPocketWatchFallScene10 && !_GameSaveLoad.GameData().isFinishedMGCrowForHint)
        {
            HintSystem.RemoveThisHint("Scene 10,MG_ThrowingCrow,");
            _GameSaveLoad.GameData().isFinishedMGCrowForHint = true;
            _GameSaveLoad.Save();
        }
        /* remove hint scene 47  */
        if (_GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState == ItemState.Used1 || _GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState == ItemState.Used2)
        {
            HintSystem.RemoveThisHint("Scene 47,BG_CemeteryPost,");
        }
        /* lem hint scene 40 */
        if (_GameSaveLoad.GameData().itemState.superGlue.itemState == ItemState.Used2)
        {
            HintSystem.RemoveThisHint("Scene 40,chiselblade,PopUp BedAnnie");
        }

        if (_GameSaveLoad.GameData().udGeserBantalScene40)
        {
            HintSystem.RemoveThisHint("Scene 40,chiselblade,PopUp BedAnnie");
        }
        //remove hint for scene 21 music sheet
        if (_GameSaveLoad.GameData().itemState.musicsheet1.itemState == ItemState.Used2)
        {
            HintSystem.RemoveThisHint("Scene 21,tuts3,PopUp PianoOffice");
        }
        //Remove hint for scene 47 bulb after key used
        if (_GameSaveLoad.GameData().itemState.bulb2.itemState != ItemState.Default)
        {
            HintSystem.RemoveThisHint("Scene 47,BackBulb,PopUp Bulb");
        }

        //remove hint board 3 4 5 box
        if (_GameSaveLoad.GameData().itemState.board3.itemState == ItemState.Used1)
        {
            HintSystem.RemoveThisHint("Scene 50,hint1,");
        }
        if (_GameSaveLoad.GameData().itemState.board4.itemState == ItemState.Used1)
        {
            HintSystem.RemoveThisHint("Scene 50,hint2,");
        }
        if (_GameSaveLoad.GameData().itemState.board5.itemState == ItemState.Used1)
        {
            HintSystem.RemoveThisHint("Scene 50,hint3,");
        }
        if (_GameSaveLoad.GameData().itemState.box.itemState == ItemState.Used1)
        {
            HintSystem.RemoveThisHint("Scene 50,hint4,");
        }

        //Remove hint for scene 29 dull axe
        if (_GameSaveLoad.GameData().itemState.dullaxe.itemState != ItemState.Default)
        {
            HintSystem.RemoveThisHint("Scene 29,dullaxe,PopUp Axe");
        }

        // Blinking is set up only when the main camera is not animating. CheckBlink first waits
        // until the end of the frame before scanning for targets.
        if (!isMainCamAnimating)
        {
            StartCoroutine(CheckBlink());
        }

        // Started by name, so StopCoroutine("BlinkNextLocation") can end it. It is skipped
        // entirely when PREVIOUS_SCENE is Scene 49.
        if (GlobalDefines.Instance.PREVIOUS_SCENE != "Scene 49")
        {
            StartCoroutine("BlinkNextLocation");
        }

    }

    /// <summary>
    /// Background click handler; it hides any comment.
    /// </summary>
    void DisableComment(IUIObject obj)
    {
        showComment.HideComment(true);
    }

    /// <summary>
    /// Highlights the usable exits. After a 15-second delay (when lastScene is empty) or a 5-second
    /// delay, it fades each enabled exit in and out three times, one second per fade. It does
    /// nothing while a mini-game is running. The first fade also puts the buttons into the OVER
    /// state.
    /// </summary>
    IEnumerator BlinkNextLocation()
    {
        if (_GameSaveLoad.GameData().lastScene == String.Empty)
        {
            yield return new WaitForSeconds(15);
        }
        else
        {
            yield return new WaitForSeconds(5);
        }

        if (GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame)
        {
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i] != null && nextLocation[i].name != "Skip" && nextLocation[i].name != "Back")
                {
                    // Exits whose BoxCollider is disabled are treated as unavailable and are not
                    // highlighted.
                    if (nextLocation[i].GetComponent<BoxCollider>().enabled == true)
                    {
                        nextLocation[i].SetControlState(UIButton.CONTROL_STATE.OVER);
                        // nullSprite runs as each fade completes and releases that animation's
                        // sprite reference.
                        FadeSpriteAlpha.Do(nextLocation[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), new EZAnimation.Interpolator(EZAnimation.linear), 1f, 0, null, new EZAnimation.CompletionDelegate(nullSprite));
                    }
                }
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i] != null && nextLocation[i].name != "Skip" && nextLocation[i].name != "Back")
                {
                    if (nextLocation[i].GetComponent<BoxCollider>().enabled == true)
                    {
                        FadeSpriteAlpha.Do(nextLocation[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), new EZAnimation.Interpolator(EZAnimation.linear), 1f, 0, null, new EZAnimation.CompletionDelegate(nullSprite));
                    }
                }
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i] != null && nextLocation[i].name != "Skip" && nextLocation[i].name != "Back")
                {
                    if (nextLocation[i].GetComponent<BoxCollider>().enabled == true)
                    {
                        FadeSpriteAlpha.Do(nextLocation[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), new EZAnimation.Interpolator(EZAnimation.linear), 1f, 0, null, new EZAnimation.CompletionDelegate(nullSprite));
                    }
                }
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i] != null && nextLocation[i].name != "Skip" && nextLocation[i].name != "Back")
                {
                    if (nextLocation[i].GetComponent<BoxCollider>().enabled == true)
                    {
                        FadeSpriteAlpha.Do(nextLocation[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), new EZAnimation.Interpolator(EZAnimation.linear), 1f, 0, null, new EZAnimation.CompletionDelegate(nullSprite));
                    }
                }
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i] != null && nextLocation[i].name != "Skip" && nextLocation[i].name != "Back")
                {
                    if (nextLocation[i].GetComponent<BoxCollider>().enabled == true)
                    {
                        FadeSpriteAlpha.Do(nextLocation[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), new EZAnimation.Interpolator(EZAnimation.linear), 1f, 0, null, new EZAnimation.CompletionDelegate(nullSprite));
                    }
                }
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i] != null && nextLocation[i].name != "Skip" && nextLocation[i].name != "Back")
                {
                    if (nextLocation[i].GetComponent<BoxCollider>().enabled == true)
                    {
                        FadeSpriteAlpha.Do(nextLocation[i], EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), new EZAnimation.Interpolator(EZAnimation.linear), 1f, 0, null, new EZAnimation.CompletionDelegate(nullSprite));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deferred start of the scene blink scan, on game level 0 only.
    /// </summary>
    IEnumerator CheckBlink()
    {
        yield return new WaitForEndOfFrame();
        if (_GameSaveLoad.GameData().gameLevel == 0)
        {
            CheckForPosBlink();
        }
    }

    /// <summary>
    /// Input delegate that hides the custom cursor on press if it is still visible; the no-argument
    /// HideCursor call reads the current state.
    /// </summary>
    public void CheckCursorIsHidden(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && CustomCursor.HideCursor() == false)
        {
            CustomCursor.HideCursor(true);
        }
    }

    /// <summary>
    /// Rebuilds the scene blink schedule, on game level 0 and outside HOG and mini-game modes only.
    /// Each HintSystem.itemList entry whose first position equals PREVIOUS_SCENE is a candidate. If
    /// the entry has a third position, the button named there is the target; otherwise the button
    /// named in the second position is. The indices of visible targets go into listIdxBlink, and
    /// one repeating CalculateAndShowBlinkN is started per index.
    /// </summary>
    void CheckForPosBlink()
    {
        if (_GameSaveLoad.GameData().gameLevel == 0 && GlobalDefines.Instance.GAME_MODE != GameMode.onHOG && GlobalDefines.Instance.GAME_MODE != GameMode.onMiniGame)
        {
            // Both lists are cleared first, so calling this again replaces the list rather than
            // extending it.
            listIdxBlink = String.Empty;
            listPopUpBlink = String.Empty;
            UIButton item = null;
            for (int i = 0; i < HintSystem.itemList.Count; i++)
            {
                if (GlobalDefines.Instance.PREVIOUS_SCENE == Module.GetItemPos(HintSystem.itemList[i], 1))
                {
                    if (Module.GetItemPos(HintSystem.itemList[i], 3) != String.Empty)
                    {
                        // Entries whose third position is Hut Door are left out of this branch,
                        // and so is every entry while the loaded level is MiniGame Window.
                        if (Module.GetItemPos(HintSystem.itemList[i], 3) != "Hut Door")
                        {
                            if (Application.loadedLevelName != "MiniGame Window")
                            {
                                // GameObject.Find returns null when no object has that name, and
                                // the GetComponent call on it then throws. The catch turns that
                                // into a null item, so missing objects are simply skipped.
                                try
                                {
                                    item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[i], 3)).GetComponent<UIButton>();
                                }
                                catch (System.Exception e)
                                {
                                    e.ToString();
                                    item = null;
                                }

                                if (item)
                                {
                                    // A button name already in listPopUpBlink is not added again,
                                    // so several hints inside one pop-up give that pop-up a single
                                    // blink.
                                    if (item.IsHidden() == false && Module.CheckItem(item.name, listPopUpBlink) == -1)
                                    {
                                        listIdxBlink = Module.AddItem(listIdxBlink, i.ToString());
                                        listPopUpBlink = Module.AddItem(listPopUpBlink, item.name);
                                    }
                                    else if (item.name == "Hut Door")
                                    {
                                        listIdxBlink = Module.AddItem(listIdxBlink, i.ToString());
                                        listPopUpBlink = Module.AddItem(listPopUpBlink, item.name);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // No third position: the second position names the target directly, and it
                        // is added without the duplicate check.
                        try
                        {
                            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[i], 2)).GetComponent<UIButton>();
                        }
                        catch (System.Exception e)
                        {
                            e.ToString();
                            item = null;
                        }

                        if (item != null)
                        {
                            if (item.IsHidden() == false)
                            {
                                listIdxBlink = Module.AddItem(listIdxBlink, i.ToString());
                            }
                        }
                    }
                }
            }

            int t = 0;

            if (!isMainCamAnimating)
            {
                for (int i = 0; i < Module.GetItemCount(listIdxBlink); i++)
                {
                    // Each target gets its own timer. Example: t = 3 gives a first blink after 3 s
                    // and a repeat every 3 or 4 s. t = 4 allows only a 4 s repeat, because the int
                    // Range upper bound of 5 is excluded.
                    t = UnityEngine.Random.Range(minBlinkShowTime, maxBlinkShowTime);
                    // InvokeRepeating finds the method by name, so index i uses
                    // CalculateAndShowBlink(i+1). Each scheduled position needs a method with that
                    // suffix, and CancelInvokeBlink stops them by the same names.
                    InvokeRepeating("CalculateAndShowBlink" + (i + 1), t, UnityEngine.Random.Range(t, maxBlinkShowTime));
                }
            }
        }
    }

    /// <summary>
    /// Spawns one Particle_item_PopUp at the target of the first listed index. The target is the
    /// button in the entry's third position if that position is set, otherwise the object in its
    /// second position. Skipped while a mini-game runs or when the list is empty.
    /// </summary>
    void CalculateAndShowBlink1()
    {
        if (listIdxBlink != String.Empty)
        {
            if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
            {
                return;
            }
            GameObject item = null;
            if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 1))], 3) != String.Empty)
            {
                item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 1))], 3));
            }
            else
            {
                item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 1))], 2));
            }
            if (item != null)
            {
                // Per-object offsets: Rear Glass and brokenRearGlass move the particle by +60 x
                // and +130 y, and Hut Door by +10 x and -80 y. Other objects use their own
                // position. Z is fixed at 100 for scene blinks.
                if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
                {
                    Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
                }
                else if (item.name == "Hut Door")
                {
                    Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
                }
                else
                {
                    Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
                }
            }
        }
    }

    /// <summary>
    /// Same lookup and spawn as CalculateAndShowBlink1, for the second listed index; it is
    /// scheduled only when CheckForPosBlink listed at least two targets.
    /// </summary>
    void CalculateAndShowBlink2()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 2))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 2))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 2))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Third listed index; scheduled only when at least three targets were listed.
    /// </summary>
    void CalculateAndShowBlink3()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 3))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 3))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 3))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Fourth listed index; scheduled only when at least four targets were listed.
    /// </summary>
    void CalculateAndShowBlink4()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 4))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 4))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 4))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Fifth listed index; scheduled only when at least five targets were listed.
    /// </summary>
    void CalculateAndShowBlink5()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 5))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 5))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 5))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Sixth listed index; scheduled only when at least six targets were listed.
    /// </summary>
    void CalculateAndShowBlink6()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 6))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 6))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 6))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Seventh listed index; scheduled only when at least seven targets were listed.
    /// </summary>
    void CalculateAndShowBlink7()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 7))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 7))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 7))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Eighth listed index; scheduled only when at least eight targets were listed.
    /// </summary>
    void CalculateAndShowBlink8()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 8))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 8))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 8))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Ninth listed index; scheduled only when at least nine targets were listed.
    /// </summary>
    void CalculateAndShowBlink9()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 9))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 9))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 9))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Tenth listed index; scheduled only when at least ten targets were listed.
    /// </summary>
    void CalculateAndShowBlink10()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 10))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 10))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 10))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Eleventh listed index; scheduled only when at least eleven targets were listed.
    /// </summary>
    void CalculateAndShowBlink11()
    {
        GameObject item = null;
        if (GlobalDefines.Instance.GAME_MODE == GameMode.onMiniGame)
        {
            return;
        }
        if (Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 11))], 3) != String.Empty)
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 11))], 3));
        }
        else
        {
            item = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listIdxBlink, 11))], 2));
        }
        if (item != null)
        {
            if (item.name == "Rear Glass" || item.name == "brokenRearGlass")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 60f, item.transform.position.y + 130f, 100f), Quaternion.identity);
            }
            else if (item.name == "Hut Door")
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x + 10f, item.transform.position.y - 80f, 100f), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(item.transform.position.x, item.transform.position.y, 100f), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Cancels the scene blink invokes by name, suffixes 1 through 12.
    /// </summary>
    public void CancelInvokeBlink()
    {
        for (int i = 0; i < 12; i++)
        {
            CancelInvoke("CalculateAndShowBlink" + (i + 1).ToString());
        }
    }

    /// <summary>
    /// Cancels the pop-up blink invokes, suffixes 1 through 8, then rebuilds the scene blinks if no
    /// pop-up is open. ClosePopUp(IUIObject) clears onPopUp before calling this, so the rebuild
    /// happens when a pop-up closes.
    /// </summary>
    public void CancelInvokePopUpBlink()
    {
        for (int i = 0; i < 8; i++)
        {
            CancelInvoke("CalculateAndShowPopUpBlink" + (i + 1).ToString());
        }
        if (!onPopUp)
        {
            CheckForPosBlink();
        }
    }

    /// <summary>
    /// Takes a panel manager name and cuts its last 8 characters, the length of " Manager", then
    /// rescans that pop-up. Example: "PopUp Axe Manager" becomes "PopUp Axe". A name shorter than 8
    /// characters makes Substring throw.
    /// </summary>
    public void RefreshPopUpBlink(string name)
    {
        CancelInvokePopUpBlink();
        name = name.Substring(0, name.Length - 8);
        if (_GameSaveLoad.GameData().gameLevel == 0)
        {
            CheckForPopUpPosBlink(name);
        }
    }

    /// <summary>
    /// Rebuilds the scene blinks from scratch; outside game level 0, or in HOG mode, it only
    /// cancels them.
    /// </summary>
    public void RefreshBlink()
    {
        CancelInvokeBlink();

        if (_GameSaveLoad.GameData().gameLevel == 0 && GlobalDefines.Instance.GAME_MODE != GameMode.onHOG)
        {
            CheckForPosBlink();
        }
    }

    /// <summary>
    /// Builds the blink schedule for an open pop-up. Scene blinks are cancelled first. Then each
    /// entry for PREVIOUS_SCENE whose third position equals popUpName contributes its
    /// second-position button, if that button is visible. One CalculateAndShowPopUpBlinkN is
    /// scheduled per index, with the same timing as scene blinks.
    /// </summary>
    void CheckForPopUpPosBlink(string popUpName)
    {
        if (_GameSaveLoad.GameData().gameLevel == 0)
        {
            CancelInvokeBlink();

            listPopUpIdxBlink = String.Empty;

            UIButton popp = null;
            for (int i = 0; i < HintSystem.itemList.Count; i++)
            {
                if (GlobalDefines.Instance.PREVIOUS_SCENE == Module.GetItemPos(HintSystem.itemList[i], 1) && Module.GetItemPos(HintSystem.itemList[i], 3) == popUpName)
                {
                    try
                    {
                        popp = GameObject.Find(Module.GetItemPos(HintSystem.itemList[i], 2)).GetComponent<UIButton>();
                    }
                    catch (System.Exception e)
                    {
                        e.ToString();
                        popp = null;
                    }

                    if (popp != null)
                    {
                        // The button named tuts3 is never blinked inside a pop-up.
                        if (popp.IsHidden() == false && Module.GetItemPos(HintSystem.itemList[i], 2) != "tuts3")
                        {
                            listPopUpIdxBlink = Module.AddItem(listPopUpIdxBlink, i.ToString());
                        }
                    }
                }
            }

            int t = 0;
            for (int i = 0; i < Module.GetItemCount(listPopUpIdxBlink); i++)
            {
                t = UnityEngine.Random.Range(minBlinkShowTime, maxBlinkShowTime);
                InvokeRepeating("CalculateAndShowPopUpBlink" + (i + 1), t, UnityEngine.Random.Range(t, maxBlinkShowTime));
            }
        }
    }

    /// <summary>
    /// Spawns a particle at the pop-up target for the first listed index, at z 0 rather than the
    /// scene blinks' 100.
    /// </summary>
    void CalculateAndShowPopUpBlink1()
    {
        GameObject popp = null;
        if (Module.GetItemPos(listPopUpIdxBlink, 1) != String.Empty)
        {
            popp = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listPopUpIdxBlink, 1))], 2));
            Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(popp.transform.position.x, popp.transform.position.y, 0f), Quaternion.identity);
        }
    }

    /// <summary>
    /// Second pop-up target; scheduled only when at least two were listed.
    /// </summary>
    void CalculateAndShowPopUpBlink2()
    {
        GameObject popp = null;
        popp = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listPopUpIdxBlink, 2))], 2));
        Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(popp.transform.position.x, popp.transform.position.y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Third pop-up target; scheduled only when at least three were listed.
    /// </summary>
    void CalculateAndShowPopUpBlink3()
    {
        GameObject popp = null;
        popp = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listPopUpIdxBlink, 3))], 2));
        Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(popp.transform.position.x, popp.transform.position.y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Fourth pop-up target; scheduled only when at least four were listed.
    /// </summary>
    void CalculateAndShowPopUpBlink4()
    {
        GameObject popp = null;
        popp = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listPopUpIdxBlink, 4))], 2));
        Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(popp.transform.position.x, popp.transform.position.y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Fifth pop-up target; scheduled only when at least five were listed.
    /// </summary>
    void CalculateAndShowPopUpBlink5()
    {
        GameObject popp = null;
        popp = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listPopUpIdxBlink, 5))], 2));
        Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(popp.transform.position.x, popp.transform.position.y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Sixth pop-up target; scheduled only when at least six were listed.
    /// </summary>
    void CalculateAndShowPopUpBlink6()
    {
        GameObject popp = null;
        popp = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listPopUpIdxBlink, 6))], 2));
        Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(popp.transform.position.x, popp.transform.position.y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Seventh pop-up target; scheduled only when at least seven were listed.
    /// </summary>
    void CalculateAndShowPopUpBlink7()
    {
        GameObject popp = null;
        popp = GameObject.Find(Module.GetItemPos(HintSystem.itemList[int.Parse(Module.GetItemPos(listPopUpIdxBlink, 7))], 2));
        Instantiate(Resources.Load("Particles/Particle_item_PopUp"), new Vector3(popp.transform.position.x, popp.transform.position.y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Switches to HOG mode. The mode is set first and the interface's coroutines stop.
    /// QueueToSwitchGameMode is queued to run when the interface's dismiss transition ends, so the
    /// switch waits for that transition.
    /// </summary>
    public void CallHOG()
    {
        GlobalDefines.Instance.GAME_MODE = GameMode.onHOG;
        interfaceController.StopAllCoroutines();
        interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
        interfaceController.interfaceManager.Dismiss();
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
    }

    /// <summary>
    /// Locks input and starts the finish particles and sound. WaitAWhile then unlocks input after 3
    /// seconds and leaves through nextLocation[0].
    /// </summary>
    public void MinigameFinished()
    {
        UIManager.instance.LockInput();
        for (int i = 0; i < particleMGFinished.Length; i++)
        {
            particleMGFinished[i].emit = true;
        }
        interfaceController.PlaySFX("Hint_Full");
        StartCoroutine(WaitAWhile());
    }

    IEnumerator WaitAWhile()
    {
        yield return new WaitForSeconds(3f);
        // FINISH_MG is already set when the load begins.
        GlobalDefines.Instance.FINISH_MG = true;
        UIManager.instance.UnlockInput();
        LoadLevel(nextLocation[0]);
    }

    public void WrongItem()
    {
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        // Random.Range(1, 15) on ints returns 1 to 14, so one of the keys wrong_item_1 to
        // wrong_item_14 is shown.
        showStaticComment.ShowStaticComment("wrong_item_" + UnityEngine.Random.Range(1, 15));
        interfaceController.PlaySFX("WrongItem");
    }

    /// <summary>
    /// Works like CallHOG but for mini-game mode, and it also sets needdismiss on the interface
    /// before the mode change.
    /// </summary>
    public void CallMG()
    {
        interfaceController.needdismiss = true;
        GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
        interfaceController.StopAllCoroutines();
        interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
        interfaceController.interfaceManager.Dismiss();
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
    }

    /// <summary>
    /// Derives GAME_MODE from PREVIOUS_SCENE. An empty name leaves the mode unchanged, and names
    /// containing Soup select onGame7 without any parsing.
    /// </summary>
    public virtual void SetGameMode()
    {
        if (GlobalDefines.Instance.PREVIOUS_SCENE != string.Empty)
        {
            if (GlobalDefines.Instance.PREVIOUS_SCENE.Contains("Soup"))
            {
                GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
            }
            else
            {
                // Substring(6) drops the first six characters, the "Scene " prefix. The rest must
                // parse as an integer, or int.Parse throws. Example: "Scene 47" gives j = 47,
                // which lies in 46 to 53 and selects onGame10.
                int j = int.Parse(GlobalDefines.Instance.PREVIOUS_SCENE.Substring(6, GlobalDefines.Instance.PREVIOUS_SCENE.Length - 6));
                // Ranges by j: 58 and up give onGame11, except 62, which gives onGame8. 41 to 57
                // split into 54 to 57 for onGame1, 46 to 53 for onGame10, and 41 to 45 for
                // onGame5. 34 to 40 give onGame4.
                if (j > 57)
                {
                    if (j == 62)
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame8;
                    }
                    else
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame11;
                    }
                }
                else if (j > 40)
                {
                    if (j > 53 && j < 58)
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame1;
                    }
                    else if (j > 45 && j < 54)
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame10;
                    }
                    else
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame5;
                    }
                }
                else if (j > 33)
                {
                    GlobalDefines.Instance.GAME_MODE = GameMode.onGame4;
                }
                else if (j > 25)
                {
                    // Within 26 to 33, j = 29 and 31 to 33 give onGame7, while 26 to 28 and 30
                    // give onGame3.
                    if (j == 29 || j > 30)
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame7;
                    }
                    else
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame3;
                    }
                }
                else if (j > 8)
                {
                    // 9 to 25 give onGame2 except 21, which gives onGame8; 8 and below give
                    // onGame1.
                    if (j == 21)
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame8;
                    }
                    else
                    {
                        GlobalDefines.Instance.GAME_MODE = GameMode.onGame2;
                    }
                }
                else
                {
                    GlobalDefines.Instance.GAME_MODE = GameMode.onGame1;
                }
            }
        }
        
    }

    public virtual void CallHint()
    {

    }

    public virtual void ChangeTheIndexOfItem()
    {
    }

    public virtual void ChangeItem(int idx)
    {
    }

    public virtual void PreviousScene()
    {
    }

    public virtual void OnEnable()
    {
    }

    /// <summary>
    /// Removes exactly the handlers Start attached, then calls RemoveDelegate for the exit buttons.
    /// Overrides should call this base version to keep that pairing.
    /// </summary>
    public virtual void OnDisable()
    {
        for (int i = 0; i < popUp.Length; i++)
        {
            popUp[i].RemoveInputDelegate(ChangeCursor);
            popUp[i].RemoveValueChangedDelegate(ShowPopUp);
        }

        for (int i = 0; i < itemToGet.Length; i++)
        {
            itemToGet[i].RemoveInputDelegate(ChangeToGetCursor);
            itemToGet[i].RemoveValueChangedDelegate(GetItem);
        }

        if (preventClick != null)
        {
            preventClick.RemoveInputDelegate(ChangeCursor);
        }

        for (int i = 0; i < closePopUp.Length; i++)
        {
            closePopUp[i].RemoveValueChangedDelegate(ClosePopUp);
        }
        RemoveDelegate();
    }

    /// <summary>
    /// Last step before the actual load. It resets the cursor and texts, marks IS_LOADING, and
    /// turns off the HOG sparkle and every effect. It then clears the objective text, counts the
    /// scene change and hands off to LoadLevel(string).
    /// </summary>
    void LoadNow(string name)
    {
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        HideAllText();
        userInterface.seqCapture = 100;
        GlobalDefines.Instance.IS_LOADING = true;
        ShowParticleHOGSparkle(false);

        for (int i = 0; i < effect.Length; i++)
        {
            effect[i].gameObject.SetActive(false);
        }

        interfaceController.showObjective = String.Empty;

        // Counts scene changes in GlobalDefines. Counting up from 0, the fifteenth increment takes
        // the count from 14 to 15, which passes the check. The count is then reset to 0 and the
        // interstitial ad call runs, so the ad comes on every fifteenth change.
        GlobalDefines.Instance.SCENE_CHANGE_COUNT++;
        if (GlobalDefines.Instance.SCENE_CHANGE_COUNT > 14)
        {
            GlobalDefines.Instance.SCENE_CHANGE_COUNT = 0;
            MelvatoAds.ShowInterstitialAds(false);
        }

        LoadLevel(name);
    }

    /// <summary>
    /// Drops the references to scene objects and interface components, array contents included,
    /// once the component is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        background = null;

        for (int i = 0; i < nextLocation.Length; i++)
        {
            nextLocation[i] = null;
        }

        for (int i = 0; i < popUp.Length; i++)
        {
            popUp[i] = null;
        }

        for (int i = 0; i < itemToGet.Length; i++)
        {
            itemToGet[i] = null;
        }

        preventClick = null;

        for (int i = 0; i < closePopUp.Length; i++)
        {
            closePopUp[i] = null;
        }

        for (int i = 0; i < effect.Length; i++)
        {
            effect[i] = null;
        }

        ambienceSFX = null;

        for (int i = 0; i < popUpParticle.Length; i++)
        {
            popUpParticle[i] = null;
        }

        for (int i = 0; i < clickUnusedEvent.Length; i++)
        {
            clickUnusedEvent[i] = null;
        }

        for (int i = 0; i < particleMGFinished.Length; i++)
        {
            particleMGFinished[i] = null;
        }

        popUpManager = null;

        popUpPanel = null;

        itemToGetNow = null;

        mainCam = null;

        interactCam = null;

        userInterface = null;

        interfaceController = null;

        showText = null;

        showLabel = null;

        showComment = null;
        showStaticComment = null;

        captureScreenShot = null;
    }

    /// <summary>
    /// Records forceLoadScene, then runs the normal exit path; the Scene 11 dialog end calls it
    /// with true.
    /// </summary>
    public void LoadLevel(IUIObject obj, bool loadSceneNow)
    {
        forceLoadScene = loadSceneNow;
        LoadLevel(obj);
    }

    /// <summary>
    /// Coroutine that LoadLevel(IUIObject) starts with the clicked button's name. Without
    /// USE_BGBLACK_TO_FADE, it copies the grab camera's render texture into captureScreenShot and
    /// shows it on captureTexture. With the flag set, as LoadLevel sets it just before starting
    /// this, only the texts are hidden. A 0.2 s wait, matching the black fade, then comes before
    /// LoadNow.
    /// </summary>
    public IEnumerator GrabAndLoadRenderTexture(string name)
    {
        if (!GlobalDefines.Instance.USE_BGBLACK_TO_FADE)
        {
            userInterface.captureTexture.GetComponent<BoxCollider>().enabled = true;
        }
        showText.HideTextBox(true);
        showLabel.HideLabelItem(true);
        showText.HideTextBox(true);
        // ReadPixels below must run after the frame has finished rendering, hence the wait for end
        // of frame.
        yield return new WaitForEndOfFrame();
        if (!GlobalDefines.Instance.USE_BGBLACK_TO_FADE)
        {
            // ReadPixels copies from RenderTexture.active, so the grab camera's target is made
            // active first; Apply(false) uploads the pixels without rebuilding mipmaps.
            RenderTexture.active = interfaceController.screenGrabCam.targetTexture;
            captureScreenShot = new Texture2D(interfaceController.screenGrabCam.targetTexture.width, interfaceController.screenGrabCam.targetTexture.height);

            captureScreenShot.ReadPixels(new Rect(0, 0, interfaceController.screenGrabCam.targetTexture.width, interfaceController.screenGrabCam.targetTexture.height), 0, 0);
            captureScreenShot.Apply(false);
        }

        yield return new WaitForEndOfFrame();
        if (!GlobalDefines.Instance.USE_BGBLACK_TO_FADE)
        {
            userInterface.captureTexture.renderer.material.mainTexture = captureScreenShot;
            userInterface.captureTexture.color = new Color(1, 1, 1, 1);
        }

        showText.HideTextBox(true);
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;

        if (GlobalDefines.Instance.USE_BGBLACK_TO_FADE)
            yield return new WaitForSeconds(0.2f);
        LoadNow(name);
    }

    /// <summary>
    /// Turns the Particle-HOG effect object and its emitter on or off together, on game level 0
    /// only.
    /// </summary>
    public void ShowParticleHOGSparkle(bool enable)
    {
        if (_GameSaveLoad.GameData().gameLevel == 0)
        {
            for (int i = 0; i < effect.Length; i++)
            {
                if (effect[i].name == "Particle-HOG")
                {
                    if (enable)
                    {
                        effect[i].SetActive(true);
                        effect[i].GetComponent<ParticleEmitter>().emit = true;
                    }
                    else
                    {
                        effect[i].SetActive(false);
                        effect[i].GetComponent<ParticleEmitter>().emit = false;
                    }
                }
            }
        }
    }

    private void HideAllText()
    {
        showText.HideTextBox(true);
        showComment.HideComment(true);
        showLabel.HideLabelItem(true);
        showStaticComment.FadeTextBox();
    }

    /// <summary>
    /// Binds every exit to ChangeCursor and LoadLevel and makes the custom cursor visible.
    /// Overrides that add bindings should mirror them in RemoveDelegate.
    /// </summary>
    public virtual void SetDelegate()
    {
        for (int i = 0; i < nextLocation.Length; i++)
        {
            nextLocation[i].SetInputDelegate(ChangeCursor);
            nextLocation[i].SetValueChangedDelegate(LoadLevel);
        }
        CustomCursor.HideCursor(false);
    }

    public virtual void RemoveDelegate()
    {
        for (int i = 0; i < nextLocation.Length; i++)
        {
            nextLocation[i].RemoveInputDelegate(ChangeCursor);
            nextLocation[i].RemoveValueChangedDelegate(LoadLevel);
        }
    }

    public virtual void CheckDropItem(IUIObject obj)
    {
    }

    public virtual void SetCursorOrShowTextMode(string name)
    {
    }

    /// <summary>
    /// Despite its name, it only unhides the buttons ShowPopUp collected, so popUpButton must
    /// already be filled.
    /// </summary>
    public virtual void SetPopUpDelegate()
    {
        for (int i = 0; i < popUpButton.Length; i++)
        {
            popUpButton[i].Hide(false);
        }
    }

    /// <summary>
    /// Starts closing the current pop-up. The blur goes off, then popUpPanel is dismissed with
    /// HidePanel queued for the end of its transition. It needs popUpPanel from an earlier
    /// ShowPopUp.
    /// </summary>
    public virtual void ClosePopUp()
    {
        mainCam.GetComponent<BlurEffect>().enabled = false;
        popUpPanel.AddTempTransitionDelegate(HidePanel);
        popUpPanel.Dismiss();
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
    }

    /// <summary>
    /// Hides the comment and the pop-up's buttons; HidePanel runs it after the panel has gone.
    /// </summary>
    public virtual void RemovePopUpDelegate()
    {
        showComment.HideComment(true);
        for (int i = 0; i < popUpButton.Length; i++)
        {
            popUpButton[i].Hide(true);
        }
    }

    /// <summary>
    /// Picks the ambience using the first AudioSource of Prefab_Ambience and the AMBIENCE_NOW name.
    /// If no clip is loaded yet, this scene's clip starts looping directly. If the name differs,
    /// the new source is handed to FadeAudioOff. If the scene has no ambience, the current one
    /// fades off. If the name is the same, playback is left alone, so ambience carries on across
    /// locations that share it.
    /// </summary>
    public virtual IEnumerator LoadAmbience()
    {
        AudioSource audio = GameObject.Find("Prefab_Ambience").GetComponent<Ambience>().audioSource[0];
        if (audio.clip == null && ambienceSFX != null)
        {
            GlobalDefines.Instance.AMBIENCE_NOW = ambienceSFX.name;
            audio.clip = ambienceSFX.clip;
            audio.loop = true;
            audio.playOnAwake = true;
            audio.Play();
            // The volume comes from saved settings only when LAST_USER_INDEX is above -1.
            if (GlobalDefines.Instance.LAST_USER_INDEX > -1)
            {
                audio.volume = _SettingSaveLoad.SettingData().environmentVolume;
            }
        }
        else if (ambienceSFX != null && GlobalDefines.Instance.AMBIENCE_NOW != ambienceSFX.name)
        {
            GlobalDefines.Instance.AMBIENCE_NOW = ambienceSFX.name;
            GameObject.Find("Prefab_Ambience").GetComponent<Ambience>().FadeAudioOff(ambienceSFX);
        }
        else if (ambienceSFX == null)
        {
            GlobalDefines.Instance.AMBIENCE_NOW = string.Empty;
            GameObject.Find("Prefab_Ambience").GetComponent<Ambience>().FadeAudioOff();
        }
        // All the work happens before this yield; the coroutine then ends on the next frame.
        yield return 0;

    }

    public virtual IEnumerator LoadAllSound()
    {
        yield return 0;
    }

    /// <summary>
    /// Re-attaches ChangeCursor to a button after 0.4 seconds.
    /// </summary>
    IEnumerator SetInputDelegate(IUIObject obj)
    {
        yield return new WaitForSeconds(.4f);
        obj.SetInputDelegate(ChangeCursor);
    }

    public virtual void CheckOverDisableComment(ref POINTER_INFO ptr)
    {
    }

    /// <summary>
    /// Only RELEASE has an effect: it restores the normal cursor. PRESS and TAP fall through
    /// without action.
    /// </summary>
    public virtual void CheckOverDropItem(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        }
    }

    /// <summary>
    /// Same as CheckOverDropItem, except that the release also hides the comment.
    /// </summary>
    public virtual void CheckOverTalkItem(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
            showComment.HideComment(true);
        }
    }

    /// <summary>
    /// Shows the item cursor while a pickable is pressed or hovered (control state OVER) and the
    /// normal cursor again on release. Both checks run, so a release on a hovered item ends with
    /// the normal cursor.
    /// </summary>
    private void ChangeToGetCursor(ref POINTER_INFO ptr)
    {
        UIButton g = ptr.targetObj as UIButton;
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || g.controlState == UIButton.CONTROL_STATE.OVER)
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        }
    }

    /// <summary>
    /// Input delegate for exits, pop-ups and the blocker. It filters events during drags and
    /// tutorial steps, then passes hover (MOVE) events to SetCursorOrShowTextMode with the target's
    /// name.
    /// </summary>
    public void ChangeCursor(ref POINTER_INFO ptr)
    {
        if (ptr.targetObj != null)
        {
            // While something is being dragged, events on buttons whose names contain Location are
            // rewritten to NO_CHANGE and go no further.
            if (ptr.targetObj.name.Contains("Location") && interfaceController.objToDrag != null)
            {
                ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
                return;
            }
        }

        // During tutorial steps 5, 11, 2 and 6, only the named target keeps its event; every other
        // target gets NO_CHANGE. Step 5 also resets the cursor to normal.
        if (sequenceTutorial == 5 && ptr.targetObj.name != "Close Hand")
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
            return;
        }

        if (sequenceTutorial == 11 && ptr.targetObj.name != "PopUp Seatbelt")
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
            return;
        }

        if (sequenceTutorial == 2 && ptr.targetObj.name != "HOG Dashboard")
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
            return;
        }

        if (sequenceTutorial == 6 && ptr.targetObj.name != "HOG Dashboard Rect")
        {
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
            return;
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE)
            SetCursorOrShowTextMode(ptr.targetObj.name);
    }

    public virtual void PreventToNextLocation(IUIObject obj)
    {
    }

    /// <summary>
    /// Drops any object being dragged, through the interface's ReleaseObjDrag.
    /// </summary>
    public virtual void LimitToClick(IUIObject obj)
    {
        if (interfaceController.objToDrag != null)
        {
            interfaceController.ReleaseObjDrag();
        }
    }

    /// <summary>
    /// Base pickup. It resets the cursor, detaches both handlers from the clicked item so it cannot
    /// be picked twice, and plays the pickup sound. Overrides can add item-specific effects.
    /// </summary>
    public virtual void GetItem(IUIObject obj)
    {
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        obj.RemoveInputDelegate(ChangeToGetCursor);
        obj.RemoveValueChangedDelegate(GetItem);
        interfaceController.PlaySFX("GotItem");
    }

    /// <summary>
    /// Default response to a dropped item: the normal cursor, a random wrong_item_1 to
    /// wrong_item_14 line and the wrong-item sound.
    /// </summary>
    public virtual void DropEvent(UIButton obj)
    {
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;

        showStaticComment.ShowStaticComment("wrong_item_" + UnityEngine.Random.Range(1, 15));
        interfaceController.PlaySFX("WrongItem");
    }

    /// <summary>
    /// Exit click handler, ignored while an object is being dragged. Otherwise it blocks further
    /// clicks, keeps one-shot sounds alive and stops the blinks and hint movement particles. It
    /// then fades a black cover in over 0.2 s and starts GrabAndLoadRenderTexture with the button's
    /// name.
    /// </summary>
    public void LoadLevel(IUIObject obj)
    {
        if (interfaceController.objToDrag == null)
        {
            showComment.HideComment(true);
            interfaceController.screenGrabCam.enabled = true;
            showText.HideTextBox(true);
            // When present, the scene-switch cover is shown with a 1024 by 768 collider, so it
            // catches clicks over that area during the transition.
            if (interfaceController.bgSwitchScene)
            {
                interfaceController.bgSwitchScene.Hide(false);
                interfaceController.bgSwitchScene.GetComponent<BoxCollider>().enabled = true;
                interfaceController.bgSwitchScene.GetComponent<BoxCollider>().size = new Vector3(1024, 768, 0);
            }
            // Objects named One shot audio are kept across the level load, so sounds started at
            // the moment of the click keep playing. If none exists, Find returns null, and the
            // resulting exception is swallowed.
            try
            {
                AudioSource[] audio = GameObject.Find("One shot audio").GetComponents<AudioSource>();
                for (int i = 0; i < audio.Length; i++)
                {
                    DontDestroyOnLoad(audio[i].gameObject);
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }

            // Remembers the grandparent object, the same one whose name DialogFinished and
            // GetMiniGameName switch on.
            destroyScene = transform.parent.parent.gameObject;
            interfaceController.HideObjectiveNow();
            CancelInvokeBlink();
            CustomCursor.HideCursor(true);
            // Setting USE_BGBLACK_TO_FADE here selects the black-fade path, both in the next block
            // and in GrabAndLoadRenderTexture.
            GlobalDefines.Instance.USE_BGBLACK_TO_FADE = true;
            for (int i = 0; i < interfaceController.parHintMove.Length; i++)
            {
                interfaceController.parHintMove[i].emit = false;
            }
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
            if (GlobalDefines.Instance.USE_BGBLACK_TO_FADE)
            {
                userInterface.bgBlack.Hide(false);
                FadeSprite.Do(userInterface.bgBlack, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1f, 1, 1, 1), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
            }
            // obj.name is passed on and reaches LoadLevel(string) through LoadNow, so overrides
            // receive the exit button's name.
            StartCoroutine(GrabAndLoadRenderTexture(obj.name));
        }

    }

    public virtual void ClickEvent(IUIObject obj)
    {
    }

    /// <summary>
    /// Opens the pop-up for the clicked button, in a fixed order. The blocker and close buttons
    /// come up first. The panel is found by the button name plus " Manager", and its buttons are
    /// collected and shown. PopUpPanelFinish is queued before BringIn, so the pop-up blink scan
    /// runs once the panel is in.
    /// </summary>
    public virtual void ShowPopUp(IUIObject obj)
    {
        onPopUp = true;

        if (preventClick != null)
        {
            preventClick.Hide(false);
            preventClick.SetValueChangedDelegate(ClosePopUp);
        }
        interfaceController.PlaySFX("PopUp_Click");
        for (int i = 0; i < closePopUp.Length; i++)
        {
            closePopUp[i].Hide(false);
            // Close buttons are shown but fully transparent.
            closePopUp[i].SetColor(new Color(1f, 1f, 1f, 0f));
        }

        // One blur iteration on the main camera behind the pop-up; ClosePopUp switches it off
        // again.
        mainCam.GetComponent<BlurEffect>().iterations = 1;
        mainCam.GetComponent<BlurEffect>().enabled = true;
        whichPopUp = obj.name;
        // An object named after the clicked button plus " Manager" must exist; otherwise Find
        // returns null and GetComponent throws.
        popUpManager = GameObject.Find(obj.name + " Manager").GetComponent<UIPanelManager>();

        popUpPanel = popUpManager.GetComponentInChildren<UIPanel>();

        popUpButton = popUpPanel.GetComponentsInChildren<UIButton>();

        SetPopUpDelegate();

        popUpPanel.AddTempTransitionDelegate(PopUpPanelFinish);
        popUpPanel.BringIn();
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
    }

    /// <summary>
    /// Click handler for close buttons and the blocker. onPopUp is cleared before
    /// CancelInvokePopUpBlink, so on game level 0 the scene blinks are rebuilt. The panel is then
    /// dismissed.
    /// </summary>
    public void ClosePopUp(IUIObject obj)
    {
        onPopUp = false;
        whichPopUp = String.Empty;
        if (GlobalDefines.Instance.GAME_LEVEL == 0)
        {
            CancelInvokePopUpBlink();
        }
        ClosePopUp();
    }

    /// <summary>
    /// The actual scene change is left to overrides; LoadNow ends with this call.
    /// </summary>
    public virtual void LoadLevel(string name)
    {
    }

    /// <summary>
    /// Runs when the pop-up panel has finished coming in. The parent's name minus its 8-character "
    /// Manager" suffix gives the pop-up name: "PopUp Bulb Manager" yields "PopUp Bulb".
    /// </summary>
    public virtual void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
    {
        if (GlobalDefines.Instance.GAME_LEVEL == 0)
        {
            string popupName = panel.transform.parent.name.Substring(0, panel.transform.parent.name.Length - 8);
            CheckForPopUpPosBlink(popupName);
        }
    }

    /// <summary>
    /// Runs when the pop-up panel has finished leaving. It hides the blocker, keeps the close
    /// buttons shown but back in the NORMAL state, and hides the pop-up's buttons.
    /// </summary>
    public void HidePanel(UIPanelBase panel, EZTransition transition)
    {
        if (preventClick != null)
        {
            preventClick.Hide(true);
        }
        for (int i = 0; i < closePopUp.Length; i++)
        {
            closePopUp[i].Hide(false);
            closePopUp[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
        RemovePopUpDelegate();
    }

    /// <summary>
    /// Animation completion callback that unlocks input and then closes the pop-up.
    /// </summary>
    public void AutoClosePopUp(EZAnimation anim)
    {
        UIManager.instance.UnlockInput();
        ClosePopUp();
    }

    /// <summary>
    /// Completion callback that releases the animation's sprite reference and unlocks input.
    /// </summary>
    public void ReleaseInput(EZAnimation anim)
    {
        anim.nullifySprite();
        UIManager.instance.UnlockInput();
    }

    /// <summary>
    /// Per-location end-of-dialog actions, chosen by the grandparent object's name; other names do
    /// nothing.
    /// </summary>
    public void DialogFinished()
    {
        switch (transform.parent.parent.name)
        {
            case "Scene 10":
                CustomCursor.HideCursor(true);
                UIManager.instance.LockInput();
                sequence = 150;
                break;
            // Scene 11 clears triggerTask14, saves, and leaves at once through nextLocation[0]
            // with forceLoadScene set.
            case "Scene 11":
                _GameSaveLoad.GameData().triggerTask14 = false;
                _GameSaveLoad.Save();
                LoadLevel(nextLocation[0], true);
                sequence = 0;
                break;
            case "Scene 13":
                interfaceController.MarkObjectiveFinished("Task8", "Task9");
                interfaceController.UpdateJournal(8);
                // With GAME_STATUS 0, the menu is disabled, the cursor shown and sequence set to
                // 1000. Otherwise firstTimeScene13 is cleared and saved.
                if (GlobalDefines.Instance.GAME_STATUS == 0)
                {
                    interfaceController.menu.controlIsEnabled = false;
                    CustomCursor.HideCursor(false);
                    sequence = 1000;
                }
                else
                {
                    _GameSaveLoad.GameData().firstTimeScene13 = false;
                    _GameSaveLoad.Save();
                    sequence = 0;
                }
                break;
            case "Scene 33":
                // The first dialog here completes Task24, sets Task25 and adds journal entry 17.
                // Later dialogs set the soup flag and play a movie.
                if (!_GameSaveLoad.GameData().triggerDialogHans1Scene33)
                {
                    interfaceController.UpdateJournal(17);
                    _GameSaveLoad.GameData().triggerDialogHans1Scene33 = true;
                    _GameSaveLoad.Save();
                    interfaceController.MarkObjectiveFinished("Task24");
                    interfaceController.MarkAllObjectiveFinished();
                    interfaceController.SetObjective("Task25");
                    _GameSaveLoad.GameData().isTask25Triggered = true;
                    _GameSaveLoad.Save();
                }
                else
                {
                    _GameSaveLoad.GameData().triggerDialogHansForSoupScene33 = true;
                    _GameSaveLoad.Save();
                    interfaceController.PlayMovie("hans_flashback");
                }
                break;
            default:
                break;
        }
    }

    public void CloseJournal()
    {
        interfaceController.CloseJournal();
    }

    /// <summary>
    /// Fades the source's volume to 0 over one second.
    /// </summary>
    public void FadeOutSFX(AudioSource AS)
    {
        FadeAudio.Do(AS, EZAnimation.ANIM_MODE.To, 0f, new EZAnimation.Interpolator(EZAnimation.linear), 1f, 0f, null, null);
    }

    /// <summary>
    /// Fades the black cover in over one second and fades out the background music; LoadDemoEnd
    /// runs when the fade completes.
    /// </summary>
    public void CallDemoEnd()
    {
        userInterface.bgBlack.Hide(false);
        FadeSprite.Do(userInterface.bgBlack, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), new EZAnimation.Interpolator(EZAnimation.linear), 1f, 0f, null, new EZAnimation.CompletionDelegate(LoadDemoEnd));
        GameObject.Find("Prefab_BGM").GetComponent<BGM>().FadeOutBGM();
    }

    /// <summary>
    /// Each call raises the lock count and hides the first exit named Bottom Location. Example:
    /// after two DisableBack calls, two EnableBack calls (2 to 1 to 0) are needed before it shows
    /// again.
    /// </summary>
    public void DisableBack()
    {
        countHogLock++;
        for (int i = 0; i < nextLocation.Length; i++)
        {
            if (nextLocation[i].name == "Bottom Location")
            {
                nextLocation[i].Hide(true);
                break;
            }
        }
    }

    public void EnableBack()
    {
        countHogLock--;
        if (countHogLock < 1)
        {
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i].name == "Bottom Location")
                {
                    nextLocation[i].Hide(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Destroys the interface object, unloads unused assets and loads the Demo End level.
    /// </summary>
    private void LoadDemoEnd(EZAnimation anim)
    {
        Destroy(userInterface.gameObject);
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("Demo End");
    }

    /// <summary>
    /// Shows the first mini-game help. Input is locked and the text comes from TextManager, keyed
    /// by GetMiniGameName. Over 0.2 s, bgBlackMG fades to half alpha, any exSprite child fades to
    /// full, and the texts fade in. CanCancelHelpToContinue then lets Update wait for a click.
    /// </summary>
    public void CallHelpForMG()
    {
        UIManager.instance.LockInput();
        string s = GetMiniGameName();
        interfaceController.helpHint.Text = TextManager.GetText(s);
        interfaceController.helpClickToContinue.Text = TextManager.GetText("HELP_PRESSTOCONTINUE");

        userInterface.bgBlackMG.Hide(false);
        interfaceController.helpHint.Hide(false);
        interfaceController.helpClickToContinue.Hide(false);
        FadeSprite.Do(userInterface.bgBlackMG, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 0.5f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, new EZAnimation.CompletionDelegate(CanCancelHelpToContinue));
        if (userInterface.bgBlackMG.GetComponentInChildren<exSprite>())
        {
            FadeSpriteEx2d.Do(userInterface.bgBlackMG.GetComponentInChildren<exSprite>(), Ex2dAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), new Ex2dAnimation.Interpolator(Ex2dAnimation.linear), 0.2f, 0f, null, null);
        }
        FadeText.Do(interfaceController.helpHint, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
        FadeText.Do(interfaceController.helpClickToContinue, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
    }

    /// <summary>
    /// Second help overlay. It replaces any earlier help image with a freshly loaded prefab from
    /// MiniGames/Help and fades it and the texts in. CanCancelHelp2ToContinue then lets Update wait
    /// for a click.
    /// </summary>
    public void CallHelp2ForMG()
    {
        UIManager.instance.LockInput();
        string s = GetMiniGameName2();
        interfaceController.helpHint2.Text = TextManager.GetText(s);
        interfaceController.helpClickToContinue2.Text = TextManager.GetText("HELP_PRESSTOCONTINUE");

        interfaceController.helpHint2.Hide(false);
        interfaceController.helpClickToContinue2.Hide(false);

        if (userInterface.bgHelpMG != null)
        {
            Destroy(userInterface.bgHelpMG.gameObject);
        }

        // The path joins GetMiniGameName's key with _Hint; for MiniGame Rat it loads
        // MiniGames/Help/Help_MG_Rat_Hint.
        userInterface.bgHelpMG = (UIButton)Instantiate(Resources.Load("MiniGames/Help/" + GetMiniGameName() + "_Hint", typeof(UIButton)));

        FadeSprite.Do(userInterface.bgHelpMG, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, new EZAnimation.CompletionDelegate(CanCancelHelp2ToContinue));
        if (userInterface.bgHelpMG.GetComponentInChildren<exSprite>())
        {
            FadeSpriteEx2d.Do(userInterface.bgHelpMG.GetComponentInChildren<exSprite>(), Ex2dAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), new Ex2dAnimation.Interpolator(Ex2dAnimation.linear), 0.2f, 0f, null, null);
        }
        FadeText.Do(interfaceController.helpHint2, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
        FadeText.Do(interfaceController.helpClickToContinue2, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
    }

    /// <summary>
    /// Maps the grandparent object's name to the first help text key; names not listed give
    /// String.Empty.
    /// </summary>
    private string GetMiniGameName()
    {
        string s = String.Empty;
        switch (transform.parent.parent.name)
        {
            case "MiniGame Suitcase":
                s = "Help_MG_Suitcase";
                break;
            case "MiniGame Rat":
                s = "Help_MG_Rat";
                break;
            case "MiniGame Bug":
                s = "Help_MG_Bug";
                break;
            case "MiniGame ThrowingCrow":
                s = "Help_MG_ThrowingCrow";
                break;
            case "MiniGame RubberTires":
                s = "Help_MG_RubberTires";
                break;
            case "MiniGame Soup":
                // Soup has two keys, chosen by whether ON_MINI_GAME_SOUP is carrots.
                if (GlobalDefines.Instance.ON_MINI_GAME_SOUP == "carrots")
                {
                    s = "Help_MG_Soup1";
                }
                else
                {
                    s = "Help_MG_Soup2";
                }
                break;
            case "MiniGame Kabel":
                s = "Help_MG_Kabel";
                break;
            case "MiniGame Window":
                s = "Help_MG_Window";
                break;
            case "MiniGame Gembok":
                s = "Help_MG_Gembok";
                break;
        }
        return s;
    }

    /// <summary>
    /// Same mapping, but to the second set of help text keys.
    /// </summary>
    private string GetMiniGameName2()
    {
        string s = String.Empty;
        switch (transform.parent.parent.name)
        {
            case "MiniGame Suitcase":
                s = "Minigame_Suitcase_Hint";
                break;
            case "MiniGame Rat":
                s = "Minigame_Rat_Hint";
                break;
            case "MiniGame Bug":
                s = "Minigame_Bug_Hint";
                break;
            case "MiniGame ThrowingCrow":
                s = "Minigame_ThrowingCrow_Hint";
                break;
            case "MiniGame RubberTires":
                s = "Minigame_RubberTires_Hint";
                break;
            case "MiniGame Soup":
                if (GlobalDefines.Instance.ON_MINI_GAME_SOUP == "carrots")
                {
                    s = "Minigame_Soup1_Hint";
                }
                else
                {
                    s = "Minigame_Soup2_Hint";
                }
                break;
            case "MiniGame Kabel":
                s = "Minigame_Kabel_Hint";
                break;
            case "MiniGame Window":
                s = "Minigame_Window_Hint";
                break;
            case "MiniGame Gembok":
                s = "Minigame_Gembok_Hint";
                break;
        }
        return s;
    }

    /// <summary>
    /// Fade-in completion: input stays locked, and setting sequenceMGHelp to 100 makes Update wait
    /// for a mouse click.
    /// </summary>
    private void CanCancelHelpToContinue(EZAnimation anim)
    {
        UIManager.instance.LockInput();
        sequenceMGHelp = 100;
    }

    /// <summary>
    /// Same as CanCancelHelpToContinue, for the second overlay, using state 200.
    /// </summary>
    private void CanCancelHelp2ToContinue(EZAnimation anim)
    {
        UIManager.instance.LockInput();
        sequenceMGHelp2 = 200;
    }

    /// <summary>
    /// Closes the open pop-up unless it is the one named; does nothing when no pop-up is open.
    /// </summary>
    public void ForceClosePopUp(string name)
    {
        if (onPopUp)
        {
            if (whichPopUp != name)
            {
                onPopUp = false;
                whichPopUp = String.Empty;
                if (GlobalDefines.Instance.GAME_LEVEL == 0)
                {
                    CancelInvokePopUpBlink();
                }
                ClosePopUp();
            }
        }
    }

    /// <summary>
    /// During tutorial step 7, acts as if OK7 had been pressed.
    /// </summary>
    public void CheckTutoJournal()
    {
        if (sequenceTutorial == 7)
        {
            CheckTutoButton(GameObject.Find("OK7").GetComponent<UIButton>());
        }
    }

    /// <summary>
    /// Shows tutorial origName (a number as text) unless it is already done. Numbers above 14 share
    /// tutorial 14's done flag. Only numbers below 13 mark their flag done and get OK and Skip
    /// buttons wired to CheckTutoButton. Tutorial 14 gets a ping-pong scale pulse on its
    /// background. Example: "16" checks tutoDone[13], shows BG16 and sets sequenceTutorial to 16.
    /// </summary>
    public void CallTutorial(string name)
    {
        string origName = name;
        if (int.Parse(origName) > 14)
        {
            name = "14";
        }
        if (_GameSaveLoad.GameData().tutoDone[int.Parse(name) - 1] == false)
        {
            pauseHint = true;

            if (int.Parse(origName) < 13)
            {
                _GameSaveLoad.GameData().tutoDone[int.Parse(origName) - 1] = true;
                _GameSaveLoad.Save();
            }
            bgTuto = GameObject.Find("BG" + origName).GetComponent<UIButton>();
            bgTuto.Hide(false);
            sequenceTutorial = int.Parse(origName);
            if (int.Parse(origName) < 13)
            {
                okTuto = GameObject.Find("OK" + origName).GetComponent<UIButton>();
                skipTuto = GameObject.Find("Skip" + origName).GetComponent<UIButton>();
                okTuto.Hide(false);
                skipTuto.Hide(false);
                GameObject.Find("OK" + origName).GetComponent<UIButton>().SetValueChangedDelegate(CheckTutoButton);
                GameObject.Find("Skip" + origName).GetComponent<UIButton>().SetValueChangedDelegate(CheckTutoButton);
            }

            if (int.Parse(origName) == 14)
            {
                animBGTuto14 = AnimateScale.Do(bgTuto.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(0.9f, 0.9f, 1f), new Vector3(1f, 1f, 1f), new EZAnimation.Interpolator(EZAnimation.linear), -.500f, 0f, null, null);
                animBGTuto14.pingPong = true;
            }

            GameObject.Find("Tuto Panel").GetComponent<UIPanel>().BringIn();
            // These backgrounds get a 1024 by 768 collider so they catch clicks over that area
            // while shown; Skip in CheckTutoButton turns it off again for the same set.
            if (bgTuto.name == "BG3" || bgTuto.name.Contains("7") || bgTuto.name.Contains("8") || bgTuto.name.Contains("10") || bgTuto.name.Contains("12") || bgTuto.name == "BG5")
            {
                bgTuto.GetComponent<BoxCollider>().enabled = true;
                bgTuto.GetComponent<BoxCollider>().size = new Vector3(1024, 768, 0);
            }
        }
    }

    /// <summary>
    /// Runs after the Tuto Panel's dismiss transition. It hides and clears the background, OK and
    /// Skip references. If any of them was already null, as for tutorials 13 and up, the pending
    /// chain is dropped by forcing 300. pauseHint is cleared before a chained CallTutorial can set
    /// it again.
    /// </summary>
    void TutoFinishedFadeOut(UIPanelBase panel, EZTransition transition)
    {
        if (bgTuto != null)
        {
            bgTuto.Hide(true);
            bgTuto = null;
        }
        else
        {
            sequenceTutorial = 300;
        }
        pauseHint = false;
        if (okTuto != null)
        {
            okTuto.Hide(true);
            okTuto = null;
        }
        else
        {
            sequenceTutorial = 300;
        }
        if (skipTuto != null)
        {
            skipTuto.Hide(true);
            skipTuto = null;
        }
        else
        {
            sequenceTutorial = 300;
        }

        // Chaining: 210 opens tutorial 2 and 230 opens tutorial 8; 300 returns the step to 0.
        if (sequenceTutorial == 210)
        {
            CallTutorial("2");
        }
        else if (sequenceTutorial == 230)
        {
            CallTutorial("8");
        }
        else if (sequenceTutorial == 300)
        {
            sequenceTutorial = 0;
        }
    }

    /// <summary>
    /// During tutorial step 5, acts as if OK5 had been pressed.
    /// </summary>
    public void CheckTutoLock()
    {
        if (sequenceTutorial == 5)
        {
            CheckTutoButton(GameObject.Find("OK5").GetComponent<UIButton>());
        }
    }

    /// <summary>
    /// OK buttons pick the follow-up state by testing TakeCarKey, then 3, then 8, in that order; a
    /// name containing 8 also resumes the hint recharge. Skip marks every tutorial done and saves.
    /// Both then dismiss the Tuto Panel with TutoFinishedFadeOut queued.
    /// </summary>
    public void CheckTutoButton(IUIObject obj)
    {
        if (obj.name.Contains("OK"))
        {
            if (obj.name.Contains("TakeCarKey"))
            {
                sequenceTutorial = 210;
            }
            else if (obj.name.Contains("3"))
            {
                sequenceTutorial = 230;
            }
            else if (obj.name.Contains("8"))
            {
                interfaceController.ContinueRechargeHint();
                sequenceTutorial = 300;
            }
            else
            {
                sequenceTutorial = 300;
            }
            GameObject.Find("Tuto Panel").GetComponent<UIPanel>().AddTempTransitionDelegate(TutoFinishedFadeOut);
            GameObject.Find("Tuto Panel").GetComponent<UIPanel>().Dismiss();
        }
        else if (obj.name.Contains("Skip"))
        {
            for (int i = 0; i < _GameSaveLoad.GameData().tutoDone.Length; i++)
            {
                _GameSaveLoad.GameData().tutoDone[i] = true;
            }
            _GameSaveLoad.Save();
            // Switches off the click-catching collider that CallTutorial gave these backgrounds;
            // bgTuto must still be set here.
            if (obj.name.Contains("3") || obj.name.Contains("7") || obj.name.Contains("8") || obj.name.Contains("10") || obj.name.Contains("12") || bgTuto.name == "BG5")
            {
                bgTuto.GetComponent<BoxCollider>().enabled = false;
            }
            sequenceTutorial = 300;
            GameObject.Find("Tuto Panel").GetComponent<UIPanel>().AddTempTransitionDelegate(TutoFinishedFadeOut);
            GameObject.Find("Tuto Panel").GetComponent<UIPanel>().Dismiss();
        }
    }

    /// <summary>
    /// Closes whatever tutorial is shown. It stops tutorial 14's pulse, hides BG15 and BG16 and
    /// dismisses the panel. bgTuto must be set whenever sequenceTutorial is non-zero.
    /// </summary>
    public void CloseTutoMerge()
    {
        if (sequenceTutorial != 0)
        {
            if (bgTuto.name.Contains("14"))
            {
                animBGTuto14.Stop();
                animBGTuto14.End();
            }
            GameObject.Find("BG15").GetComponent<UIButton>().Hide(true);
            GameObject.Find("BG16").GetComponent<UIButton>().Hide(true);
            GameObject.Find("Tuto Panel").GetComponent<UIPanel>().AddTempTransitionDelegate(TutoFinishedFadeOut);
            GameObject.Find("Tuto Panel").GetComponent<UIPanel>().Dismiss();
        }
    }

    /// <summary>
    /// Runs after the help fade-out. It hides the overlay and texts, sets bgBlackMG back to opaque
    /// white, and unlocks input.
    /// </summary>
    void SetSettingHelpToDefault(EZAnimation anim)
    {
        userInterface.bgBlackMG.Hide(true);
        userInterface.bgBlackMG.SetColor(new Color(1f, 1f, 1f, 1f));
        interfaceController.helpHint.Hide(true);
        interfaceController.helpClickToContinue.Hide(true);
        UIManager.instance.UnlockInput();
    }

    /// <summary>
    /// Destroys the instantiated help image, hides the texts and unlocks input.
    /// </summary>
    void SetSettingHelp2ToDefault(EZAnimation anim)
    {
        if (userInterface.bgHelpMG != null)
        {
            Destroy(userInterface.bgHelpMG.gameObject);
        }
        interfaceController.helpHint2.Hide(true);
        interfaceController.helpClickToContinue2.Hide(true);
        UIManager.instance.UnlockInput();
    }

    public void nullSprite(EZAnimation anim)
    {
        anim.nullifySprite();
    }

    // Update is called once per frame
    void Update()
    {
        // Help overlays wait here for a left click, polled through Unity's Input rather than EZGUI
        // events. The state returns to 0 at once, so one click closes the overlay only once. The
        // fade-outs finish in SetSettingHelpToDefault and SetSettingHelp2ToDefault.
        switch (sequenceMGHelp)
        {
            case 0:
                break;
            case 100:
                if (Input.GetMouseButtonDown(0))
                {
                    FadeSprite.Do(userInterface.bgBlackMG, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, new EZAnimation.CompletionDelegate(SetSettingHelpToDefault));
                    FadeText.Do(interfaceController.helpHint, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
                    FadeText.Do(interfaceController.helpClickToContinue, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
                    UIManager.instance.UnlockInput();
                    sequenceMGHelp = 0;
                }
                break;
        }
        switch (sequenceMGHelp2)
        {
            case 0:
                break;
            case 200:
                if (Input.GetMouseButtonDown(0))
                {
                    FadeSprite.Do(userInterface.bgHelpMG, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, new EZAnimation.CompletionDelegate(SetSettingHelp2ToDefault));
                    FadeText.Do(interfaceController.helpHint2, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
                    FadeText.Do(interfaceController.helpClickToContinue2, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0f, null, null);
                    UIManager.instance.UnlockInput();
                    sequenceMGHelp2 = 0;
                }
                break;
        }
        // The hint recharge follows pauseHint every frame: it is paused while a tutorial is up and
        // the hint is animating, and resumed otherwise.
        if (pauseHint)
        {
            if (interfaceController.HintIsAnimating())
            {
                interfaceController.PauseRechargeHint();
            }
        }
        else if (!pauseHint)
        {
            if (!interfaceController.HintIsAnimating())
            {
                interfaceController.ContinueRechargeHint();
            }
        }
    }
}
