/*
 * Runs one puzzle location. On load it reads saved progress flags and item states and uses them to
 * decide which scene objects are shown and which ones get hover, click or drop handlers. An item
 * dropped on a target goes through CheckDropItem to DropEvent, which starts a chain of fades and
 * animations; the completion callbacks of that chain update the visuals, persist state through
 * _GameSaveLoad and end by unlocking input or calling ReleaseInput. SetPopUpDelegate configures
 * the contents of the drain pop-up from the same flags, and RemovePopUpDelegate must undo exactly
 * the handlers it added. LateUpdate runs a small state machine, keyed by urutDizzy, that wobbles
 * the camera's double-vision effect, while OnGUI fades a full-screen texture according to
 * sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene11 : SceneBase 
{
    /// <summary>
    /// Skeleton pop-up sprites. Only element 0 is used: it is shown before panelAnimSkeleton is
    /// brought in and hidden again at the end of WaitAWhile.
    /// </summary>
    public UIButton[] animSkeleton;
    /// <summary>
    /// Panel shown when the sack is clicked. A one-shot transition delegate on it starts
    /// PlayAnimationSkeleton once it has finished coming in.
    /// </summary>
    public UIPanel panelAnimSkeleton;
    /// <summary>
    /// Background animation started at the beginning of WaitAWhile, 2.6 s before the sack is
    /// swapped for the skeleton.
    /// </summary>
    public Animation bgSkeletonAnim;
    
    /// <summary>
    /// These references are fetched by GameObject.Find in PreviousScene. Find only returns active
    /// objects, so each named object must be active at that moment, or the chained GetComponent
    /// call throws.
    /// </summary>
    protected UIButton weed;
    protected UIButton fishPond;
    protected UIButton popUpWaterDrain;
    protected UIButton boot1;
    protected UIButton boot2;
    protected UIButton baut1;
    protected UIButton baut2;
    protected UIButton bautCover;
    protected UIButton holeCover;
    protected UIButton hole;
    protected UIButton holeWithPocketWatch;
    protected PackedSprite animFirepoker;
    protected PackedSprite animScrewdriver;
    protected UIButton pocketWatch;
    /// <summary>
    /// Step counter for WaitForStaticComment. It goes 0 → 1 → 2, and each value shows the next
    /// comment or ends the sequence.
    /// </summary>
    protected int staticCommentCount;
    
    /// <summary>
    /// Double-vision component on the main camera. Its displace vector is moved by LateUpdate and
    /// reset by WaitForStaticComment.
    /// </summary>
    protected CC_DoubleVision dizzyEffect;
    /// <summary>
    /// State of the LateUpdate wobble: 0 idle, 50 start, 60 choose a target, 70 drift toward it for
    /// one second, 80 ease back to zero.
    /// </summary>
    protected int urutDizzy;
    /// <summary>
    /// Random count from 0 to 2 (Random.Range with ints excludes 3) of axes to retarget in the
    /// current wobble step.
    /// </summary>
    protected int randArah;
    /// <summary>
    /// Real time recorded when a wobble target is chosen; state 70 compares against it to return to
    /// state 60 after one second.
    /// </summary>
    protected float getTimer;
    /// <summary>
    /// Target displacement that state 70 lerps toward. It is not reset, so a step that retargets no
    /// axis keeps drifting to the previous target.
    /// </summary>
    protected Vector2 randDisplace;

    public override void SetGameMode()
    {
        base.SetGameMode();       
    }

    /// <summary>
    /// Rebuilds the scene from saved data: records the scene name, caches object references, then
    /// shows, hides and wires objects according to item states and trigger flags.
    /// </summary>
    public override void PreviousScene()
    {
        // Scene Name
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 11";

        // Game Objects
        weed = GameObject.Find("Weed").GetComponent<UIButton>();
        fishPond = GameObject.Find("FishPond").GetComponent<UIButton>();
        popUpWaterDrain = GameObject.Find("PopUp WaterDrain").GetComponent<UIButton>();
        boot1 = GameObject.Find("Boot1").GetComponent<UIButton>();
        boot2 = GameObject.Find("Boot2").GetComponent<UIButton>();
        baut1 = GameObject.Find("baut1").GetComponent<UIButton>();
        baut2 = GameObject.Find("baut2").GetComponent<UIButton>();
        bautCover = GameObject.Find("BautCover").GetComponent<UIButton>();
        holeCover = GameObject.Find("HoleCover").GetComponent<UIButton>();
        hole = GameObject.Find("Hole").GetComponent<UIButton>();
        holeWithPocketWatch = GameObject.Find("HoleWithPocketWatch").GetComponent<UIButton>();
        animScrewdriver = GameObject.Find("AnimScrewdriver").GetComponent<PackedSprite>();
        animFirepoker = GameObject.Find("AnimFirepoker").GetComponent<PackedSprite>();
        pocketWatch = GameObject.Find("pocketwatch").GetComponent<UIButton>();

        // Action When Level Loaded
        if(_GameSaveLoad.GameData().itemState.fishingNet.itemState != ItemState.Used1)
        {
            weed.Hide(false);
            weed.SetInputDelegate(CheckOverDropItem);
            weed.SetValueChangedDelegate(CheckDropItem);
        }
        else
        {
            // If the drain has already been opened, the water and weed layers left over from the
            // net sequence stay hidden.
            if(_GameSaveLoad.GameData().triggerWaterDrainScene11)
            {
                GameObject.Find("Weed3").GetComponent<UIButton>().Hide(true);
                GameObject.Find("Water").GetComponent<UIButton>().Hide(true);
                GameObject.Find("Lid").GetComponent<UIButton>().Hide(true);
            }
            
            if(_GameSaveLoad.GameData().itemState.boot.itemState == ItemState.Used1)
            {
                // With the boots on and the watch still in place, the drain pop-up becomes the
                // clickable area. The pond is hidden and its collider disabled so it cannot catch
                // clicks.
                if(_GameSaveLoad.GameData().itemState.pocketWatch.itemState == ItemState.NotObtained)
                {
                    popUpWaterDrain.Hide(false);
                    popUpWaterDrain.GetComponent<BoxCollider>().enabled = true;;
                    // The collider gets an explicit 200×100 size each time it is enabled, here and
                    // in the boot drop branch.
                    popUpWaterDrain.GetComponent<BoxCollider>().size = new Vector3(200.0f, 100.0f, 0.0f);
                    
                    fishPond.Hide(true);
                    fishPond.GetComponent<BoxCollider>().enabled = false;
                }
                
                if(_GameSaveLoad.GameData().triggerOpenPondHoleScene11)
                {
                    GameObject.Find("LidOpen").GetComponent<UIButton>().Hide(false);
                }
            }
            else
            {
                // Without the boots, the whole pond is the drop target, with a wide 884×290
                // collider; the same setup is applied when the net sequence ends.
                popUpWaterDrain.Hide(true);
                popUpWaterDrain.GetComponent<BoxCollider>().enabled = false;
                
                fishPond.Hide(false);
                fishPond.GetComponent<BoxCollider>().enabled = true;
                fishPond.GetComponent<BoxCollider>().size = new Vector3(884.0f, 290.0f, 0.0f);
                fishPond.SetInputDelegate(CheckOverDropItem);
                fishPond.SetValueChangedDelegate(CheckDropItem);
            }
        }
        
        // boot2 is the boots as seen after draining and boot1 before; only one of them is shown.
        if(_GameSaveLoad.GameData().itemState.boot.itemState == ItemState.Used1)
        {
            if(_GameSaveLoad.GameData().triggerWaterDrainScene11)
            {
                boot2.Hide(false);
            }
            else
            {
                boot1.Hide(false);
            }
        }
        
        // Once the watch is obtained, the pop-up is hidden. This runs after the branch above and
        // overrides its Hide(false).
        if(_GameSaveLoad.GameData().itemState.pocketWatch.itemState != ItemState.NotObtained)
        {
            popUpWaterDrain.Hide(true);   
        }
        
        // After the crow minigame, the sack is clickable until pocketWatchClean2 is obtained in
        // WaitAWhile; from then on the skeleton is shown instead.
        if(_GameSaveLoad.GameData().finishMGThrowingCrow)
        {
            if(_GameSaveLoad.GameData().itemState.pocketWatchClean2.itemState == ItemState.NotObtained)
            {
                GameObject.Find("Sack_PocketWatch").GetComponent<UIButton>().Hide(false);
                GameObject.Find("Sack_PocketWatch").GetComponent<BoxCollider>().enabled = true;
                // The sack uses ChangeCursor rather than CheckOverDropItem, because it reacts to a
                // click and has no drop branch in DropEvent.
                GameObject.Find("Sack_PocketWatch").GetComponent<UIButton>().SetInputDelegate(ChangeCursor);
                GameObject.Find("Sack_PocketWatch").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
            }
            else
            {
                GameObject.Find("Skeleton").GetComponent<UIButton>().Hide(false);
            }
        }

        //Camera Effect
        dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
    }

    // Load All Sound Should Override In Every Scene To Load New Sound
    public override IEnumerator LoadAllSound()
    {
        return base.LoadAllSound();
    }
    
    /// <summary>
    /// The checks are separate ifs, but the names are distinct, so at most one sets the cursor.
    /// Names not listed leave the cursor status unchanged.
    /// </summary>
    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;   
            showText.ShowTextBox("mansion_outside");
        }
        if(name == "PopUp WaterDrain")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
        if(name == "BautCover" || name == "HoleCover" || name == "Sack_PocketWatch")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
        }
        if(name == "Prevent PopUp Click")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;   
        }
    }
    
    /// <summary>
    /// Handles a release on a target. A null objToDrag means a plain click, which shows a hint
    /// comment or acts directly; a dragged item is passed on to DropEvent. base.CheckDropItem
    /// always runs first.
    /// </summary>
    public override void CheckDropItem(IUIObject obj)
    {
        base.CheckDropItem(obj);
        if(obj.name == "BautCover")
        {
            if(interfaceController.objToDrag == null)
            {
                // The cover only opens after the gloved screwdriver has been used on it; that drop
                // also switches the cover's hover handler to ChangeCursor.
                if(_GameSaveLoad.GameData().itemState.screwdriverWithGlove.itemState != ItemState.Used1)
                {
                    showComment.ShowComment("cover_without_screwdriver");
                }
                else
                {
                    HintSystem.RemoveThisHint("Scene 11,BautCover,PopUp WaterDrain");
                    interfaceController.PlaySFX("S11_WaterDrain");
                    UIManager.instance.LockInput();
                    // The drain flag is saved before the fades start, so a reload during the
                    // animation comes back drained through PreviousScene.
                    _GameSaveLoad.GameData().triggerWaterDrainScene11 = true;
                    _GameSaveLoad.Save();
                    // Four parallel 1 s fades. HideBautCover, on the cover's fade, hides the water
                    // layers and unlocks input, and boot2's fade calls HideBoot1 to reveal the
                    // hole cover.
                    FadeSprite.Do(bautCover, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 0.0f, null, HideBautCover);
                    FadeSprite.Do(GameObject.Find("WaterBG").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 0.0f, null, nullSprite);
                    FadeSprite.Do(GameObject.Find("Water").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 0.0f, null, nullSprite);
                    FadeSprite.Do(GameObject.Find("Weed3").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 0.0f, null, nullSprite);
                    boot2.Hide(false);
                    FadeSprite.Do(boot2, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 1.0f, 0.0f, null, HideBoot1);
                    GameObject.Find("Lid").GetComponent<UIButton>().Hide(true);
                    interfaceController.MarkObjectiveFinished("Task11");
                }
            }
            else
            {
                DropEvent((UIButton) obj);
            }
        }
        else if(obj.name == "HoleCover")
        {
            // The hole cover only reacts to clicks; a drop on it has no branch here and only
            // reaches base.CheckDropItem.
            if(interfaceController.objToDrag == null)
            {
                interfaceController.PlaySFX("S11_HoleCover");
                HintSystem.RemoveThisHint("Scene 11,HoleCover,PopUp WaterDrain");
                UIManager.instance.LockInput();
                _GameSaveLoad.GameData().triggerOpenPondHoleScene11 = true;
                _GameSaveLoad.Save();
                GameObject.Find("LidOpen").GetComponent<UIButton>().Hide(false);
                holeWithPocketWatch.Hide(false);
                FadeSprite.Do(holeWithPocketWatch, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, ReleaseInput);
                holeCover.Hide(true);
                // Handlers move from the cover to the revealed hole. RemovePopUpDelegate then
                // finds triggerOpenPondHoleScene11 true and removes them from HoleWithPocketWatch
                // rather than from HoleCover.
                holeCover.RemoveInputDelegate(ChangeCursor);
                holeCover.RemoveValueChangedDelegate(CheckDropItem);
                holeWithPocketWatch.AddInputDelegate(CheckOverDropItem);
                holeWithPocketWatch.AddValueChangedDelegate(CheckDropItem);
                
                interfaceController.MarkAllObjectiveFinished();
                interfaceController.SetObjective("Task13");  
                // parent.parent is the pop-up that holds this button, so the blink refresh depends
                // on that two-level hierarchy.
                RefreshPopUpBlink(obj.transform.parent.parent.name);
            }
        }
        else if(obj.name == "HoleWithPocketWatch")
        {
            if(interfaceController.objToDrag == null)
            {
                showComment.ShowComment("hole_with_pocketwatch");
            }
            else
            {
                DropEvent((UIButton) obj);   
            }
        }
        else if(obj.name == "FishPond")
        {
            if(interfaceController.objToDrag == null)
            {
                showComment.ShowComment("fishpond_no_boots");
            }
            else
            {
                DropEvent((UIButton) obj);
            }
        }
        else if(obj.name == "Weed")
        {
            if(interfaceController.objToDrag == null)
            {
                showComment.ShowComment("cover_without_water_drain");
            }
            else
            {
                DropEvent((UIButton) obj);
            }
        }
        else if(obj.name == "BrokenFishNet")
        {
            if(interfaceController.objToDrag == null)
            {
                showComment.ShowComment("brokenfishnet_without_nails");
            }
            else
            {
                DropEvent((UIButton) obj);
            }
        }
        else if(obj.name == "NailsFishNet")
        {
            if(interfaceController.objToDrag == null)
            {
                showComment.ShowComment("nailsFishNet_without_hammer");
            }
            else
            {
                DropEvent((UIButton) obj);
            }
        }
        else if(obj.name == "Sack_PocketWatch")
        {
            // A click opens the skeleton panel. Input stays locked until WaitAWhile unlocks it
            // about 5.1 s after the panel transition completes.
            if(interfaceController.objToDrag == null)
            {
                //Show PopUp Skeleton
                HintSystem.RemoveThisHint("Scene 11,Sack_PocketWatch,");
                interfaceController.PlaySFX("PopUp_Click");
                CustomCursor.HideCursor(true);
                preventClick.Hide(false);
                animSkeleton[0].Hide(false);
                UIManager.instance.LockInput();
                interfaceController.UpdateJournal(12);
                // The temporary delegate fires once, when BringIn finishes, and starts the
                // skeleton coroutine.
                panelAnimSkeleton.AddTempTransitionDelegate(PlayAnimationSkeleton);
                panelAnimSkeleton.BringIn();
                GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
                RefreshBlink();
            }
        }
    }

    /// <summary>
    /// obj is the target and obj.Data holds the dragged inventory item. The branch is chosen by the
    /// item's lower-cased name, and unknown items go to base.DropEvent.
    /// </summary>
    public override void DropEvent(UIButton obj)
    {
        string itemName = string.Empty;
        UIButton item = null;
        
        itemName = obj.name;
        item = obj.Data as UIButton;

        if(itemName == obj.name)
        {
            // Nails turn the broken net into the nailed net. The handlers move to NailsFishNet,
            // and FadingBrokenFishNetComplete adds nails3 to the inventory once the fade ends.
            if(item.name.ToLower() == "item_nails2")
            {
                HintSystem.RemoveThisHint("Scene 11,BrokenFishNet,");
                
                GameObject.Find("BrokenFishNet").GetComponent<UIButton>().RemoveInputDelegate(CheckOverDropItem);
                GameObject.Find("BrokenFishNet").GetComponent<UIButton>().RemoveValueChangedDelegate(CheckDropItem);
                GameObject.Find("NailsFishNet").GetComponent<UIButton>().SetInputDelegate(CheckOverDropItem);
                GameObject.Find("NailsFishNet").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
                
                UIManager.instance.LockInput();

                FadeSprite.Do(GameObject.Find("BrokenFishNet").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, FadingBrokenFishNetComplete); 
                GameObject.Find("NailsFishNet").GetComponent<UIButton>().Hide(false);
                FadeSprite.Do(GameObject.Find("NailsFishNet").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, nullSprite);
                _GameSaveLoad.GameData().itemState.nails2.itemState = ItemState.Used1;
                // Module.AddItem returns the updated collected list, which must be assigned back
                // for the item to be recorded.
                _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_nails3");
                _GameSaveLoad.GameData().itemState.nails3.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.nails3.useFor = "ladderSyal";
                _GameSaveLoad.Save();
                interfaceController.UsedItem(item);
                RefreshBlink();
            }
            else if(item.name.ToLower() == "item_hammer2")
            {
                interfaceController.MarkObjectiveFinished("Task10","Task11");
                
                HintSystem.RemoveThisHint("Scene 11,NailsFishNet,");
                
                GameObject.Find("NailsFishNet").GetComponent<UIButton>().RemoveInputDelegate(CheckOverDropItem);
                GameObject.Find("NailsFishNet").GetComponent<UIButton>().RemoveValueChangedDelegate(CheckDropItem);
                UIManager.instance.LockInput();
                
                GameObject.Find("AnimHammer").GetComponent<UIButton>().Hide(false);
                GameObject.Find("AnimHammer").GetComponent<Animation>().Play();
                StartCoroutine(WaitAnimHammer());
                
                _GameSaveLoad.GameData().itemState.hammer3.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.hammer3.useFor = "AnimBreakGlass";
                _GameSaveLoad.GameData().itemState.hammer2.itemState = ItemState.Used1;
                _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_hammer3");
                _GameSaveLoad.Save();
                interfaceController.UsedItem(item);
                RefreshBlink();
            }
            else if(item.name.ToLower() == "item_fishing_net")
            {
                HintSystem.RemoveThisHint("Scene 11,Weed,");
                
                weed.RemoveInputDelegate(CheckOverDropItem);
                weed.RemoveValueChangedDelegate(CheckDropItem);
                UIManager.instance.LockInput();
    
                GameObject.Find("AnimFishingNet1").GetComponent<UIButton>().Hide(false);
                GameObject.Find("AnimFishingNet2").GetComponent<UIButton>().Hide(false);
                // The net frames 2 and 3 start at zero alpha, so they stay invisible while the
                // fades below wait out their 1 s delay.
                GameObject.Find("AnimFishingNet2").GetComponent<UIButton>().SetColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
                GameObject.Find("AnimFishingNet3").GetComponent<UIButton>().Hide(false);
                GameObject.Find("AnimFishingNet3").GetComponent<UIButton>().SetColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
    
                FadeSprite.Do(GameObject.Find("AnimFishingNet2").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 1.0f, 1.0f, null, nullSprite);
                FadeSprite.Do(GameObject.Find("AnimFishingNet1").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 1.0f, null, nullSprite);
                GameObject.Find("Weed2").GetComponent<UIButton>().Hide(false);
                GameObject.Find("AnimFishingNet1").GetComponent<Animation>().Play();
                GameObject.Find("AnimFishingNet2").GetComponent<Animation>().Play();
                FadeSprite.Do(GameObject.Find("Weed2").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 2.6f, 0.0f, null, FadingWeedComplete);
                FadeSprite.Do(weed, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 2.0f, 0.0f, null, nullSprite);
                // Net Used1 is the state that PreviousScene checks to skip the weed and show the
                // pond or the pop-up.
                _GameSaveLoad.GameData().itemState.fishingNet.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(item);
                CustomCursor.HideCursor(true);
                RefreshBlink();
            }
            else if(item.name.ToLower() == "item_boot")
            {
                interfaceController.PlaySFX("S11_UseBoots");
                
                HintSystem.RemoveThisHint("Scene 11,FishPond,");
                
                fishPond.RemoveInputDelegate(CheckOverDropItem);
                fishPond.RemoveValueChangedDelegate(CheckDropItem);
                
                popUpWaterDrain.Hide(false);
                popUpWaterDrain.GetComponent<BoxCollider>().enabled = true;;
                popUpWaterDrain.GetComponent<BoxCollider>().size = new Vector3(200.0f, 100.0f, 0.0f);
                UIManager.instance.LockInput();
                boot1.Hide(false);
                FadeSprite.Do(boot1, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, ReleaseInput);
                
                fishPond.Hide(true);
                fishPond.GetComponent<BoxCollider>().enabled = false;
                
                _GameSaveLoad.GameData().itemState.boot.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(item);
                RefreshBlink();
            }
            else if(item.name.ToLower() == "item_screwdriver_gloves_result")
            {
                interfaceController.UpdateJournal(9);
                
                bautCover.RemoveInputDelegate(CheckOverDropItem);
                bautCover.AddInputDelegate(ChangeCursor);
                UIManager.instance.LockInput();
                animScrewdriver.Hide(false);
                // Chain: fade in, then unscrew baut1, fade out, move to the second screw, fade in,
                // unscrew baut2, fade out, then ReleaseInput.
                FadeSprite.Do(animScrewdriver, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, FadingInScrewDriverComplete);
                _GameSaveLoad.GameData().itemState.screwdriverWithGlove.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(item);
                CustomCursor.HideCursor(true);
                RefreshPopUpBlink(obj.transform.parent.parent.name);
            }
            else if(item.name.ToLower() == "item_firepoker")
            {
                HintSystem.RemoveThisHint("Scene 11,HoleWithPocketWatch,PopUp WaterDrain");
            
                UIManager.instance.LockInput();
                animFirepoker.Hide(false);
                animFirepoker.GetComponent<Animation>().Play();
                StartCoroutine(WaitAnimFirePoker());
                // triggerTask14 makes SetDelegate set the Task14/Task15 objectives on a later
                // load, and WaitForOneSecond clears it.
                _GameSaveLoad.GameData().triggerTask14 = true;
                _GameSaveLoad.GameData().triggerUsePocketWatch1 = true;
                
                _GameSaveLoad.GameData().itemState.firepoker.itemState = ItemState.Used1;
                _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_pocketwatch");
                _GameSaveLoad.GameData().itemState.pocketWatch.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.pocketWatch.useFor = "NeedPocketWatch";
                _GameSaveLoad.Save();
                interfaceController.MarkObjectiveFinished("Task13");
                interfaceController.UsedItem(item);
                CustomCursor.HideCursor(true);
                RefreshPopUpBlink(obj.transform.parent.parent.name);
            }
            else
            {
                base.DropEvent(obj);
            }
        }
        else
        {
            base.DropEvent(obj);  
        }
    }
    
    /// <summary>
    /// Ignored while an item is being dragged, so releasing a drag over a pickup does not collect
    /// it. Names other than the two below are collected with an empty useFor.
    /// </summary>
    public override void GetItem(IUIObject obj)
    {
        if(interfaceController.objToDrag != null)
            return;
        
        base.GetItem(obj);
        UIButton iObj = obj as UIButton;
        string useFor = string.Empty;
        
        // The net's useFor names the weed target, so it can be used there.
        if(obj.name == "fishing_net")
        {
            HintSystem.RemoveThisHint("Scene 11,fishing_net,");
            useFor = "Weed";
            _GameSaveLoad.GameData().itemState.fishingNet.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.fishingNet.useFor = useFor;
            RefreshBlink();
        }
        else if(obj.name == "pocketwatch")
        {
            useFor = "NeedPocketWatch";
            _GameSaveLoad.GameData().itemState.pocketWatch.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().triggerUsePocketWatch1 = true;
            _GameSaveLoad.GameData().itemState.pocketWatch.useFor = useFor;
            RefreshPopUpBlink(obj.transform.parent.parent.name);
            ClosePopUp();
            Crash.Do(userInterface.uiCam.gameObject, Vector3.right * 3, 1.0f, 0.0f);
            Crash.Do(userInterface.mainCam.gameObject, Vector3.right * 3, 1.0f, 0.0f);
            GameObject.Find("Prefab_Ambience").GetComponent<Ambience>().FadeAudioOff();
            interfaceController.MarkAllObjectiveFinished();
            interfaceController.SetObjective("Task14");
            interfaceController.SetObjective("Task15");
            interfaceController.PlayDialog("Dialog2");
        }

        // Shared tail: add to the inventory, hide the scene copy and save, including the state set
        // by the branches above.
        interfaceController.GetItem(iObj, useFor);
        iObj.Hide(true);
        _GameSaveLoad.Save();
    }

    /// <summary>
    /// The order matters: the first block must read triggerMovieOldButler before the second block
    /// clears it, or the dizzy comment sequence after the flashback never plays.
    /// </summary>
    public override void SetDelegate()
    {
        base.SetDelegate();
        // Runs once after the flashback movie. triggerJessicaCommentAfterFlashBackScene11 is saved
        // true at once, so a reload does not repeat it.
        if(_GameSaveLoad.GameData().triggerMovieOldButler && !_GameSaveLoad.GameData().triggerJessicaCommentAfterFlashBackScene11)
        {
            _GameSaveLoad.GameData().triggerJessicaCommentAfterFlashBackScene11 = true;
            _GameSaveLoad.Save();
            UIManager.instance.LockInput();
            CustomCursor.HideCursor(true);
            dizzyEffect.enabled = true;
            // 50 starts the LateUpdate wobble. WaitForStaticComment is then polled every 1 s,
            // starting 0.5 s from now.
            urutDizzy = 50;
            InvokeRepeating("WaitForStaticComment",0.5f,1f);
            StartCoroutine(WaitForASecond());
        }
        if(_GameSaveLoad.GameData().triggerMovieOldButler)
        {
            _GameSaveLoad.GameData().triggerMovieOldButler = false;
            _GameSaveLoad.Save();
            interfaceController.UpdateJournal(13);
        }
        // On the first visit the Task10 objective is set, but only if the net has not been
        // obtained yet; the flag prevents setting it again.
        if(!_GameSaveLoad.GameData().isTask10Finished)
        {
            _GameSaveLoad.GameData().isTask10Finished = true;
            _GameSaveLoad.Save();
            
            if(_GameSaveLoad.GameData().itemState.fishingNet.itemState == ItemState.NotObtained)
            {
                interfaceController.SetObjective("Task10");
            }
        }
        // Net progression while the net is not obtained: the broken net until nails2 is used, then
        // the nailed net until hammer2 is used, then the pickable net.
        if(_GameSaveLoad.GameData().itemState.fishingNet.itemState == ItemState.NotObtained)
        {
            if(_GameSaveLoad.GameData().itemState.nails2.itemState != ItemState.Used1)
            {
                GameObject.Find("BrokenFishNet").GetComponent<UIButton>().Hide(false);
                GameObject.Find("BrokenFishNet").GetComponent<UIButton>().SetInputDelegate(CheckOverDropItem);
                GameObject.Find("BrokenFishNet").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
            }
            else if(_GameSaveLoad.GameData().itemState.hammer2.itemState != ItemState.Used1)
            {
                GameObject.Find("NailsFishNet").GetComponent<UIButton>().Hide(false);
                GameObject.Find("NailsFishNet").GetComponent<UIButton>().SetInputDelegate(CheckOverDropItem);
                GameObject.Find("NailsFishNet").GetComponent<UIButton>().SetValueChangedDelegate(CheckDropItem);
            }
            else if(_GameSaveLoad.GameData().itemState.fishingNet.itemState == ItemState.NotObtained)
            {
                GameObject.Find("fishing_net").GetComponent<UIButton>().Hide(false);
            }
        }
        // Input is locked for one second; WaitForOneSecond unlocks it and applies the pending
        // objectives.
        if(_GameSaveLoad.GameData().triggerTask14)
        {
            UIManager.instance.LockInput();
            StartCoroutine(WaitForOneSecond());
        }
	}

    public override void RemoveDelegate()
    {
        base.RemoveDelegate();
    }

    public override void ShowPopUp(IUIObject obj)
    {
        base.ShowPopUp(obj);
    }

    /// <summary>
    /// Runs when the drain pop-up opens. It hides both tool animations, then shows, hides or wires
    /// each button from the saved state. The handler choices must match RemovePopUpDelegate.
    /// </summary>
    public override void SetPopUpDelegate() 
    {
        base.SetPopUpDelegate();
        animScrewdriver.Hide(true);
        animFirepoker.Hide(true);
        
        for(int i = 0; i < popUpButton.Length; i++)
        {
            if(popUpButton[i].name == "BautCover")
            {
                // The hover handler depends on the screwdriver state; the value-changed handler is
                // always added and is always removed later.
                if(_GameSaveLoad.GameData().itemState.screwdriverWithGlove.itemState != ItemState.Used1)
                {
                    popUpButton[i].AddInputDelegate(CheckOverDropItem);
                }
                else
                {
                    popUpButton[i].AddInputDelegate(ChangeCursor);
                }
                popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                if(_GameSaveLoad.GameData().triggerWaterDrainScene11)
                {
                    popUpButton[i].Hide(true);
                }
            }
            else if(popUpButton[i].name == "HoleCover")
            {
                // The hole cover is interactive only between draining and opening the hole.
                // Outside that window it is hidden and gets no handlers.
                if(!_GameSaveLoad.GameData().triggerWaterDrainScene11)
                {
                    popUpButton[i].Hide(true);
                }
                else
                {
                    if(!_GameSaveLoad.GameData().triggerOpenPondHoleScene11)
                    {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                        popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(325.0f, 230.0f, -1.0f);
                        popUpButton[i].AddInputDelegate(ChangeCursor);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                    else
                    {
                        popUpButton[i].Hide(true);
                    }
                }
            }
            else if(popUpButton[i].name == "WaterBG")
            {
                if(_GameSaveLoad.GameData().triggerWaterDrainScene11)
                {
                    popUpButton[i].Hide(true);
                }
            }
            else if(popUpButton[i].name == "Hole")
            {
                // Hole and watch always start hidden; they only appear through the fire poker
                // chain in WaitAnimFirePoker.
                popUpButton[i].Hide(true);
            }
            else if(popUpButton[i].name == "pocketwatch")
            {
                popUpButton[i].Hide(true);
            }
            else if(popUpButton[i].name == "HoleWithPocketWatch")
            {
                if(!_GameSaveLoad.GameData().triggerOpenPondHoleScene11)
                {
                    popUpButton[i].Hide(true);
                }
                else
                {
                    popUpButton[i].AddInputDelegate(CheckOverDropItem);
                    popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                }
            }
            else if(popUpButton[i].name == "baut1")
            {
                // Screws already removed by the screwdriver stay hidden.
                if(_GameSaveLoad.GameData().itemState.screwdriverWithGlove.itemState == ItemState.Used1)
                {
                    popUpButton[i].Hide(true);
                }
            }
            else if(popUpButton[i].name == "baut2")
            {
                if(_GameSaveLoad.GameData().itemState.screwdriverWithGlove.itemState == ItemState.Used1)
                {
                    popUpButton[i].Hide(true);
                }
            }
        }
    }
    
    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
    {
        base.PopUpPanelFinish(panel, transision);
    }

    /// <summary>
    /// Removes the handlers from the pop-up's buttons. Because the screwdriver drop changes both
    /// the handler and the state together, the check below still matches what is attached, even if
    /// the state changed while the pop-up was open.
    /// </summary>
    public override void RemovePopUpDelegate() 
    {
        base.RemovePopUpDelegate();     
        for(int i = 0; i < popUpButton.Length; i++)
        {   
            if(popUpButton[i].name == "BautCover")
            {
                if(_GameSaveLoad.GameData().itemState.screwdriverWithGlove.itemState != ItemState.Used1)
                {
                    popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                }
                else
                {
                    popUpButton[i].RemoveInputDelegate(ChangeCursor);    
                }
                popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
            }
            else if(popUpButton[i].name == "HoleCover")
            {
                // Handlers are removed only in the drained-but-unopened state. After a click on
                // the cover, the CheckDropItem branch has already removed them itself.
                if(_GameSaveLoad.GameData().triggerWaterDrainScene11 && !_GameSaveLoad.GameData().triggerOpenPondHoleScene11)
                {
                    popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                    popUpButton[i].RemoveInputDelegate(ChangeCursor);
                    popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                }
            }
            else if(popUpButton[i].name == "HoleWithPocketWatch")
            {
                if(_GameSaveLoad.GameData().triggerOpenPondHoleScene11)
                {
                    popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                    popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);   
                }
            }
        }
    }
    
    public override void ClosePopUp() 
    {
        base.ClosePopUp();
    }
    
    //Click Event to give Comment Or Pick Up Item
    public override void ClickEvent(IUIObject obj)
    {
        base.ClickEvent(obj);
        // The sack comment changes once the crow minigame is done.
        if(obj.name == "ClickSack")
        {
            if(_GameSaveLoad.GameData().finishMGThrowingCrow)
            {
                showStaticComment.ShowStaticComment("oldbutler_corpse");
            }
            else
            {
                showStaticComment.ShowStaticComment("fishpond_sack");
            }
        }
    }

    /// <summary>
    /// Only "Bottom Location" leads anywhere (Scene 10). Other names do nothing, and the base
    /// method is not called.
    /// </summary>
    public override void LoadLevel(string name)
    {
        if(name == "Bottom Location")
        {
            loadName = "Scene 10";
            Application.LoadLevel(loadName);
        }
    }
    
    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);   
    }
    
    /// <summary>
    /// Polled by InvokeRepeating and waits until the current static comment reports done before
    /// each step. Restarting the repeat after each new comment makes the next check come 0.5 s
    /// after that comment begins.
    /// </summary>
    private void WaitForStaticComment()
    {
        if(interfaceController.showStaticComment.isDone)
        {
            if(staticCommentCount == 0)
            {
                UIManager.instance.LockInput();
                staticCommentCount = 1;
                showStaticComment.ShowStaticComment("jessica_10_1", false, true);
                CancelInvoke("WaitForStaticComment");
                InvokeRepeating("WaitForStaticComment",0.5f,1f);
            }
            else if(staticCommentCount == 1)
            {
                staticCommentCount = 2;
                // 80 makes LateUpdate ease the displacement back to zero while the second comment
                // shows.
                urutDizzy = 80;
                showStaticComment.ShowStaticComment("jessica_10_2", false, true);
                CancelInvoke("WaitForStaticComment");
                InvokeRepeating("WaitForStaticComment",0.5f,1f);
            }
            else if(staticCommentCount == 2)
            {
                // Final step: restores the cursor and input, forces the effect off and stops
                // polling, even if the easing has not reached zero.
                CustomCursor.HideCursor(false);
                UIManager.instance.UnlockInput();
                dizzyEffect.displace = new Vector2(0.0f, 0.0f);
                dizzyEffect.enabled = false;
                urutDizzy = 0;
                CancelInvoke("WaitForStaticComment");
            }
        }
    }
    
    private void FadingBrokenFishNetComplete(EZAnimation anim)
	{
		anim.nullifySprite();
        GameObject.Find("BrokenFishNet").GetComponent<UIButton>().Hide(true);
        // A temporary prefab copy is instantiated only to pass to interfaceController.GetItem,
        // named "nails3", and destroyed right after.
        UIButton item_nails3 = Instantiate(Resources.Load("Inventory Item/item_nails3", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton;
        item_nails3.name = "nails3";
        interfaceController.GetItem(item_nails3,"ladderSyal");
        _GameSaveLoad.GameData().itemState.nails3.itemState = ItemState.Obtained;
        _GameSaveLoad.GameData().itemState.nails3.useFor = "ladderSyal";
        _GameSaveLoad.Save();
        Destroy(item_nails3.gameObject);
        UIManager.instance.UnlockInput();
	}
    
    private void FadingNailsFishNetComplete(EZAnimation anim)
	{
		anim.nullifySprite();
        GameObject.Find("NailsFishNet").GetComponent<UIButton>().Hide(true);
        UIManager.instance.UnlockInput();
	}
    
    /// <summary>
    /// Second stage of the net chain: cross-fades net frame 2 to frame 3 (1 s fades after a 1.5 s
    /// delay) and Weed2 to Weed3 over 2.6 s. Weed3's fade continues the chain.
    /// </summary>
    private void FadingWeedComplete(EZAnimation anim)
	{
		anim.nullifySprite();
        GameObject.Find("AnimFishingNet2").GetComponent<Animation>().Play();
        GameObject.Find("AnimFishingNet3").GetComponent<Animation>().Play();
        FadeSprite.Do(GameObject.Find("AnimFishingNet3").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 1.0f, 1.5f, null, nullSprite);
        FadeSprite.Do(GameObject.Find("AnimFishingNet2").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 1.5f, null, nullSprite);
        GameObject.Find("Weed3").GetComponent<UIButton>().Hide(false);
        FadeSprite.Do(GameObject.Find("Weed3").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 2.6f, 0.0f, null, AnimFishingNetFinished);
        FadeSprite.Do(GameObject.Find("Weed2").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 2.6f, 0.0f, null, nullSprite);
	}
    
    /// <summary>
    /// Third stage: hides the first two net frames and the original weed, then fades Weed3 out over
    /// 2.5 s; frame 3 fades out after a 2.5 s delay.
    /// </summary>
    private void AnimFishingNetFinished(EZAnimation anim)
	{
		anim.nullifySprite();
        GameObject.Find("AnimFishingNet1").GetComponent<UIButton>().Hide(true);
        GameObject.Find("AnimFishingNet2").GetComponent<UIButton>().Hide(true);
        GameObject.Find("AnimFishingNet3").GetComponent<Animation>().Play();
        FadeSprite.Do(GameObject.Find("AnimFishingNet3").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 2.5f, null, nullSprite);
        weed.Hide(true);
        GameObject.Find("Weed2").GetComponent<UIButton>().Hide(true);
        FadeSprite.Do(GameObject.Find("Weed3").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 2.5f, 0.0f, null, FadingOutWeed3Finished);
    }
    
    private void FadingOutWeed3Finished(EZAnimation anim)
	{  
		anim.nullifySprite();
        StartCoroutine(WaitThirdAnimFishingNet());  
	}
    
    /// <summary>
    /// Fires when the screwdriver has faded in. It plays the unscrew animation over the first screw
    /// and fades baut1 out over 1 s.
    /// </summary>
    private void FadingInScrewDriverComplete(EZAnimation anim)
	{
        interfaceController.PlaySFX("S11_UseScrewdriver");
        animScrewdriver.SetAnimCompleteDelegate(AnimScrewdriver1Complete);
        animScrewdriver.PlayAnim(0);
        FadeSprite.Do(baut1, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 0.0f, null, nullSprite);
	}
    
    private void AnimScrewdriver1Complete(SpriteBase sprite)
    {
        FadeSprite.Do(animScrewdriver, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, FadingOutScrewDriverComplete);
    }
    
    private void FadingOutScrewDriverComplete(EZAnimation anim)
	{
		anim.nullifySprite();
        // Moves the screwdriver onto the second screw before it fades back in.
        animScrewdriver.transform.localPosition = new Vector3(156.0f, 139.5f, -5.0f);
        FadeSprite.Do(animScrewdriver, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, FadingIn2ScrewDriverComplete);
	}
    
    private void FadingIn2ScrewDriverComplete(EZAnimation anim)
    {
        anim.nullifySprite();
        interfaceController.PlaySFX("S11_UseScrewdriver");
        animScrewdriver.SetAnimCompleteDelegate(AnimScrewdriver2Complete);
        animScrewdriver.PlayAnim(0);
        FadeSprite.Do(baut2, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 1.0f, 0.0f, null, nullSprite);
    }
    
    /// <summary>
    /// Last step of the screwdriver chain. ReleaseInput runs when the fade-out ends; the cursor is
    /// shown right away.
    /// </summary>
    private void AnimScrewdriver2Complete(SpriteBase sprite)
    {
        FadeSprite.Do(animScrewdriver, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, ReleaseInput);
        CustomCursor.HideCursor(false);
    }
    
    /// <summary>
    /// Callback of boot2's fade-in. It reveals the hole cover with the same 325×230 collider and
    /// handlers that SetPopUpDelegate gives it.
    /// </summary>
    private void HideBoot1(EZAnimation anim)
	{
		anim.nullifySprite();
        boot1.Hide(true);
        holeCover.Hide(false);
        holeCover.GetComponent<BoxCollider>().enabled = true;
        holeCover.GetComponent<BoxCollider>().size = new Vector3(325.0f, 230.0f,-1.0f);
        holeCover.AddInputDelegate(ChangeCursor);
        holeCover.AddValueChangedDelegate(CheckDropItem);
	}
    
    /// <summary>
    /// Runs when the hole has faded in. It unlocks input before GetItem, whose pickup of the watch
    /// closes the pop-up; the Hide afterwards keeps the drain area from showing again.
    /// </summary>
    private void FadingHoleCompleted(EZAnimation anim)
	{
		anim.nullifySprite();
        CustomCursor.HideCursor(false);
        UIManager.instance.UnlockInput();
        GetItem(pocketWatch);
        popUpWaterDrain.Hide(true);
	}
    
    private void PlayAnimationSkeleton(UIPanelBase panel, EZTransition transition)
    {
        StartCoroutine(WaitAWhile());
    }
    
    private void HideBautCover(EZAnimation anim)
	{
		anim.nullifySprite();
        GameObject.Find("WaterBG").GetComponent<UIButton>().Hide(true);
        GameObject.Find("Water").GetComponent<UIButton>().Hide(true);
        GameObject.Find("Weed3").GetComponent<UIButton>().Hide(true);
        UIManager.instance.UnlockInput();
        bautCover.Hide(true);
	}
    
    /// <summary>
    /// Final step of the net chain, 1 s after Weed3 fades out: it restores input and makes the pond
    /// the drop target for the boots.
    /// </summary>
    private IEnumerator WaitThirdAnimFishingNet()
    {
        yield return new WaitForSeconds(1.0f);
        CustomCursor.HideCursor(false);
        UIManager.instance.UnlockInput();
        GameObject.Find("AnimFishingNet3").GetComponent<UIButton>().Hide(true);
        fishPond.Hide(false);
        fishPond.GetComponent<BoxCollider>().enabled = true;
        fishPond.GetComponent<BoxCollider>().size = new Vector3(884.0f, 290.0f, 0.0f);
        fishPond.SetInputDelegate(CheckOverDropItem);
        fishPond.SetValueChangedDelegate(CheckDropItem);
    }
    
    /// <summary>
    /// Skeleton reveal: after 2.6 s the sack becomes the skeleton and the white OnGUI fade starts;
    /// 2.5 s later input returns and the flashback movie plays.
    /// </summary>
    private IEnumerator WaitAWhile()
    {
        bgSkeletonAnim.Play();
        yield return new WaitForSeconds(2.6f);
        GameObject.Find("Sack_PocketWatch").GetComponent<UIButton>().Hide(true);
        GameObject.Find("Skeleton").GetComponent<UIButton>().Hide(false);
        // Resetting alpha to 0 before setting sequence 150 makes OnGUI ramp the overlay from
        // transparent.
        alphaFadeValue = 0.0f;
        sequence = 150;
        
        yield return new WaitForSeconds(2.5f);
        CustomCursor.HideCursor(false);
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        UIManager.instance.UnlockInput();
        animSkeleton[0].Hide(true);
        
        // pocketWatchClean2 obtained makes PreviousScene show the skeleton instead of the sack
        // next time. triggerMovieOldButler is consumed by SetDelegate on the next load.
        _GameSaveLoad.GameData().itemState.pocketWatchClean2.itemState = ItemState.Obtained;
        
        _GameSaveLoad.GameData().triggerMovieOldButler = true;
        _GameSaveLoad.GameData().isAlreadyPlayMovieOldButler = true;
        _GameSaveLoad.Save();
        interfaceController.PlayMovie("oldbutler_flashback");
    }

    /// <summary>
    /// After the 3 s poker animation, the hole and watch fade in together over 1 s. The hole's
    /// callback, FadingHoleCompleted, completes the pickup.
    /// </summary>
    private IEnumerator WaitAnimFirePoker()
    {
        yield return new WaitForSeconds(3.0f);
        hole.Hide(false);
        FadeSprite.Do(hole, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 1.0f, 0.0f, null, FadingHoleCompleted);
        pocketWatch.Hide(false);
        FadeSprite.Do(pocketWatch, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 1.0f, 0.0f, null, nullSprite);
    }

    private IEnumerator WaitForOneSecond()
    {
        yield return new WaitForSeconds(1.0f);
        UIManager.instance.UnlockInput();
        // The flag is checked again after the wait, and only then cleared and saved, so the
        // objectives are applied once.
        if(_GameSaveLoad.GameData().triggerTask14)
        {
            _GameSaveLoad.GameData().triggerTask14 = false;
            _GameSaveLoad.Save();
            interfaceController.MarkAllObjectiveFinished();
            interfaceController.SetObjective("Task14");
            interfaceController.SetObjective("Task15");
        }
    }
    
    /// <summary>
    /// Waits for the 2.4 s hammer animation, then stops it. A temporary hammer3 copy is created
    /// only to hand to the inventory, then destroyed.
    /// </summary>
    private IEnumerator WaitAnimHammer()
    {
        yield return new WaitForSeconds(2.4f);
        GameObject.Find("AnimHammer").GetComponent<Animation>().Stop();
        UIButton item_hammer3 = Instantiate(Resources.Load("Inventory Item/item_hammer3", typeof(UIButton)), Vector3.zero, Quaternion.identity) as UIButton;
        item_hammer3.name = "hammer3";
        interfaceController.GetItem(item_hammer3,"AnimBreakGlass");
        _GameSaveLoad.GameData().itemState.hammer3.itemState = ItemState.Obtained;
        _GameSaveLoad.GameData().itemState.hammer3.useFor = "AnimBreakGlass";
        _GameSaveLoad.Save();
        Destroy(item_hammer3.gameObject);
        GameObject.Find("AnimHammer").GetComponent<UIButton>().Hide(true);
        FadeSprite.Do(GameObject.Find("NailsFishNet").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, FadingNailsFishNetComplete);
        GameObject.Find("fishing_net").GetComponent<UIButton>().Hide(false);
        FadeSprite.Do(GameObject.Find("fishing_net").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, nullSprite);
    }
    
    private IEnumerator WaitForASecond()
    {
        yield return new WaitForSeconds(1.0f);
        interfaceController.MarkObjectiveFinished("Task20");
        interfaceController.MarkAllObjectiveFinished();
        interfaceController.SetObjective("Task21");
    }
    
    /// <summary>
    /// Draws the overlay on every GUI call, with all four colour channels set to alphaFadeValue; at
    /// 0 it is fully transparent.
    /// </summary>
    private void OnGUI()
    {
        GUI.color = new Color(alphaFadeValue, alphaFadeValue, alphaFadeValue, alphaFadeValue);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), whiteTexture, ScaleMode.StretchToFill );
        
        switch(sequence)
        {
        case 0:
            break;
        
        case 150:
            // Each call adds deltaTime / fadeTime. With fadeTime 2 and deltaTime 0.02, each call
            // adds 0.01, so about 100 calls reach 1, where the value is held in state 200.
            alphaFadeValue = Mathf.Clamp01(alphaFadeValue + Time.deltaTime / fadeTime);
            if(alphaFadeValue >= 1.0)
            {
                alphaFadeValue = 1.0f;
                sequence = 200;
            }
            break;
            
        case 200:
            break;
        }
    }
    
    /// <summary>
    /// Camera wobble state machine driven by urutDizzy. 50 only advances to 60 one frame later.
    /// </summary>
    void LateUpdate()
    {
        switch(urutDizzy)
        {
        case 0:
            break;
        case 50:
            urutDizzy = 60;
            break;
        case 60:
            // randArah 0 keeps the old target, 1 retargets x only, and 2 retargets x and y. Each
            // decrement spends one axis.
            randArah = Random.Range(0,3);
            if(randArah > 0)
            {
                // The new target is on the other side of zero from the current displacement, 0.1
                // to 0.8 away; for example, displace.x 0.3 gives a target between -0.8 and -0.1.
                if(dizzyEffect.displace.x <= 0)
                {
                    randDisplace.x = Random.Range(0.1f,0.8f);   
                }
                else
                {
                    randDisplace.x = -Random.Range(0.1f,0.8f);  
                }
                randArah--;
            }
            if(randArah > 0)
            {
                if(dizzyEffect.displace.y <= 0)
                {
                    randDisplace.y = Random.Range(0.1f,0.8f);   
                }
                else
                {
                    randDisplace.y = -Random.Range(0.1f,0.8f);  
                }
                randArah--;
            }
            getTimer = Time.realtimeSinceStartup;
            urutDizzy = 70;
            break;
        case 70:
            // Lerp with t = 0.8 × deltaTime closes about 1.3 % of the remaining gap per frame at
            // 60 fps. realtimeSinceStartup makes each drift last one real second, whatever the
            // time scale.
            dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, randDisplace, 0.8f*Time.deltaTime);
            if(Time.realtimeSinceStartup - getTimer >= 1.0f)
            {
                urutDizzy = 60;
            }
            break;
        case 80:
            // Eases toward zero and disables the effect only when both components are exactly
            // zero. WaitForStaticComment's last step also turns it off.
            dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, Vector2.zero, 0.8f * Time.deltaTime);
            if((dizzyEffect.displace.x == 0) && (dizzyEffect.displace.y == 0))
            {
                dizzyEffect.enabled = false;
                urutDizzy = 0;
            }
            break;
        }   
    }
}
