/*
 * Runs one kitchen scene of a point-and-click game. On entry it shows or hides scene objects from
 * the saved item states. It reacts to clicks and dropped items on targets inside three pop-up
 * panels (dining table, sink, cutting board) and writes item progress back to the save data. A
 * drop goes from CheckDropItem to DropEvent, which updates the save record, locks input and starts
 * a fade; later fade callbacks and coroutines unlock input and restore the cursor. The open panel
 * is identified by the name of the grandparent of popUpButton[0], and SetPopUpDelegate and
 * RemovePopUpDelegate attach and detach that panel's handlers. The protected sprite references are
 * looked up in PreviousScene, and cuttingObject carries the vegetable chosen by a knife drop into
 * the SelectionAnimKnife coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Scene32 : SceneBase
{
    /// <summary>
    /// Hidden-object hotspot. PreviousScene shows it and makes it clickable only while axe is Used1
    /// and seasoning is still NotAvailable.
    /// </summary>
    public UIButton hogDiningRoom;
    /// <summary>
    /// Candle sprite in the main scene. It is shown while candleWithHolder is NotAvailable and
    /// hidden when the candle is picked up.
    /// </summary>
    public UIButton item_light;
    public UIButton needCuttingBoard;
    /// <summary>
    /// Hotspot for the soup mini game. It is made clickable in PreviousScene only while tomatoSoup
    /// is NotAvailable.
    /// </summary>
    public UIButton minigameSoup;
    /// <summary>
    /// Pot-on-stove sprite. It is shown when potwithwater is in any of the states Used1 to Used5.
    /// </summary>
    public UIButton item_PotOnStove;
    /// <summary>
    /// Candle effects, with at least three elements used. Index 0 is the lit flame; ClosePopUp and
    /// PopUpPanelFinish switch it with the dining table panel. Index 1 is on only during the 2.5
    /// second match animation. Index 2 is on while the candle is lit but not yet taken.
    /// </summary>
    public GameObject[] candlePar;
    /// <summary>
    /// Tomato sprite on the board. It is visible while tomatoes are Used1 and not yet sliced, and
    /// is hidden again when a knife is dropped.
    /// </summary>
    public UIButton tomatoScene;
    /// <summary>
    /// Carrot counterpart of tomatoScene. It follows the same rules for carrots and slicedcarrot.
    /// </summary>
    public UIButton carrotScene;
    /// <summary>
    /// Running-tap sprite in the sink panel. It is faded in when the tap is clicked and faded out
    /// after the water sequence.
    /// </summary>
    protected UIButton tapOpen;
    /// <summary>
    /// Filled pot sprite. It fades in only if the empty pot was already placed when the tap ran.
    /// </summary>
    protected UIButton potWithWater;
    /// <summary>
    /// Empty pot sprite in the sink, shown after the empty pot is dropped. It is hidden once
    /// potWithWater has faded in over it.
    /// </summary>
    protected UIButton emptyPot;
    /// <summary>
    /// Drop target for the empty pot. After a successful drop it loses its collider and delegates,
    /// so a second drop cannot be received.
    /// </summary>
    protected UIButton needEmptyPot;
    /// <summary>
    /// Frame-stepped tomato slicing sprite. WaitAnimTomato advances it through frames 1 to 5 with
    /// gotoAndStop.
    /// </summary>
    protected UIButtonMelvato animTomatoes;
    protected UIButtonMelvato animCarrots;
    /// <summary>
    /// Knife sprite. It also carries an Animation component that is played when a knife is dropped
    /// on the board.
    /// </summary>
    protected UIButton animKnife;
    /// <summary>
    /// "carrot", "tomato" or empty. DropEvent sets it before SelectionAnimKnife starts.
    /// SelectionAnimKnife reads it to pick which slicing animation and sliced item to give, then
    /// clears it.
    /// </summary>
    protected string cuttingObject = string.Empty;

    /// <summary>
    /// Second step of the tap sequence. It turns on the water particle and waits for the water to
    /// run.
    /// </summary>
    private void FadingInTapOpenFinished(EZAnimation anim)
    {
        popUpParticle[0].emit = true;
        StartCoroutine(WaitWaterFallAWhile());
    }

    /// <summary>
    /// End of the empty-pot drop. It releases the input lock taken in DropEvent after the 1 second
    /// fade.
    /// </summary>
    private void FadingInEmptyPotFinished(EZAnimation anim)
    {
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    /// <summary>
    /// The filled pot now covers the empty one, so the empty pot sprite is hidden.
    /// </summary>
    private void FadingInPotWithWaterFinished(EZAnimation anim)
    {
        emptyPot.Hide(true);
    }

    /// <summary>
    /// Last step of the tap sequence. It hides the tap, stops the water particle, and after another
    /// second unlocks input.
    /// </summary>
    private void FadingOutTapOpenFinished(EZAnimation anim)
    {
        tapOpen.Hide(true);
        popUpParticle[0].emit = false;
        StartCoroutine(WaitAWhileToFinishedParWater());
    }

    /// <summary>
    /// End of the carrot placement fade. It releases the lock taken when carrots were dropped.
    /// </summary>
    private void FadingAnimCarrotsFinished(EZAnimation anim)
    {
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    /// <summary>
    /// Once the knife has faded in, the slicing sequence starts. Input stays locked until
    /// SelectionAnimKnife finishes.
    /// </summary>
    private void FadingAnimknifeFinished(EZAnimation anim)
    {
        StartCoroutine(SelectionAnimKnife());
    }

    /// <summary>
    /// End of the tomato placement fade. It releases the lock taken when tomatoes were dropped.
    /// </summary>
    private void FadingAnimTomatoesFinished(EZAnimation anim)
    {
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    /// <summary>
    /// Returns the knife to the inventory after the first vegetable is cut and the second is still
    /// unsliced. The prefab is instantiated only so interfaceController.GetItem can read it, then
    /// the temporary object is destroyed. The save record for knife3 is written earlier, in
    /// DropEvent.
    /// </summary>
    private void GetKitchenKnife3()
    {
        UIButton uibutton = UnityEngine.Object.Instantiate(Resources.Load("Inventory Item/item_kitchenknife3", typeof(UIButton)), new Vector3(-55f, 0f, 0f), Quaternion.identity) as UIButton;
        uibutton.name = "kitchenknife3";
        this.interfaceController.GetItem(uibutton, "NeedCuttingBoard");
        UnityEngine.Object.Destroy(uibutton.gameObject);
    }

    /// <summary>
    /// Dispatches by target name. A null objToDrag means the player clicked the target with nothing
    /// in hand, which usually shows a hint comment. A dragged item means a drop, which is forwarded
    /// to DropEvent.
    /// </summary>
    public override void CheckDropItem(IUIObject obj)
    {
        base.CheckDropItem(obj);
        if (obj.name == "NeedMatches")
        {
            if (this.interfaceController.objToDrag == null)
            {
                this.showComment.ShowComment("candle_without_matches");
            }
            else
            {
                this.DropEvent((UIButton)obj);
            }
        }
        else if (obj.name == "HOG Cupboard")
        {
            // The cupboard scene loads only before seasoning is found and only on a plain click.
            if ((_GameSaveLoad.GameData().itemState.seasoning.itemState == ItemState.NotAvailable) && (this.interfaceController.objToDrag == null))
            {
                this.LoadLevel(obj);
            }
        }
        else if (obj.name == "Tap")
        {
            if (this.interfaceController.objToDrag == null)
            {
                // Tap sequence: input is locked, tapOpen fades in over 0.5s, WaitWaterFallAWhile
                // waits 1.2s and then 1s, tapOpen fades out over 0.5s, and
                // FadingOutTapOpenFinished waits 1s before unlocking. That is about 4.2s in total.
                this.RefreshPopUpBlink(obj.transform.parent.parent.name);
                GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
                CustomCursor.HideCursor(true);
                this.interfaceController.PlaySFX("S7_TapWithoutBucket");
                UIManager.instance.LockInput();
                tapOpen.Hide(false);
                FadeSprite.Do(tapOpen, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, FadingInTapOpenFinished);
            }
        }
        else if (obj.name == "NeedEmptyPot")
        {
            if (this.interfaceController.objToDrag == null)
            {
                this.showComment.ShowComment("wastafel_without_emptypot");
            }
            else
            {
                this.DropEvent((UIButton)obj);
            }
        }
        else if (obj.name == "NeedCuttingBoard")
        {
            // On a plain click the first matching branch wins. For example, tomatoes Used1 with
            // slicedtomato NotAvailable shows "tomatoes_without_knife" even when carrots are also
            // in play.
            if (this.interfaceController.objToDrag == null)
            {
                if ((_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.slicedtomato.itemState == ItemState.NotAvailable))
                {
                    this.showComment.ShowComment("tomatoes_without_knife");
                }
                else if ((_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState == ItemState.NotAvailable))
                {
                    this.showComment.ShowComment("carrots_without_knife");
                }
                else if ((((_GameSaveLoad.GameData().itemState.tomatoes.itemState != ItemState.Used1) && (_GameSaveLoad.GameData().itemState.tomatoes.itemState != ItemState.Used1)) && (_GameSaveLoad.GameData().itemState.slicedtomato.itemState == ItemState.NotAvailable)))
                {
                    this.showComment.ShowComment("cuttingboard_without_tomatoes");
                }
                else if ((((_GameSaveLoad.GameData().itemState.carrots.itemState != ItemState.Used1) && (_GameSaveLoad.GameData().itemState.carrots.itemState != ItemState.Used1)) && (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState == ItemState.NotAvailable)))
                {
                    this.showComment.ShowComment("cuttingboard_without_carrots");
                }
            }
            else
            {
                this.DropEvent((UIButton)obj);
            }
        }
        else if (obj.name == "MG Soup" && this.interfaceController.objToDrag == null)
        {
            this.LoadLevel(obj, true);
        }
    }

    public override void ClickEvent(IUIObject obj)
    {
        base.ClickEvent(obj);
    }

    /// <summary>
    /// While the candle is lit but still on the table, closing the dining table panel turns the
    /// flame effect off. PopUpPanelFinish turns it back on under the same condition when the panel
    /// finishes opening.
    /// </summary>
    public override void ClosePopUp()
    {
        base.ClosePopUp();
        if (popUpButton[0].transform.parent.parent.name == "PopUp DiningTable Manager")
        {
            int index = 0;
            while (index < popUpButton.Length)
            {
                if (((popUpButton[index].name == "candlelight") && (_GameSaveLoad.GameData().itemState.candleWithHolder.itemState == ItemState.NotAvailable)) && (_GameSaveLoad.GameData().itemState.matches4.itemState == ItemState.Used1))
                {
                    this.candlePar[0].gameObject.SetActive(false);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// obj is the drop target and obj.Data holds the dragged item button. The branch is chosen by
    /// the lower-cased item name, and any item not listed here falls through to the base handler.
    /// </summary>
    public override void DropEvent(UIButton obj)
    {
        string name = string.Empty;
        UIButton objToDrag = null;
        name = obj.name;
        objToDrag = obj.Data as UIButton;
        if (name == obj.name)
        {
            if (objToDrag.name.ToLower() == "item_matches4")
            {
                // Lighting the candle: the matches sprites and candlelight fade in, with the
                // candle taking 2s. The save records matches4 as Used1 and puts matches5 in the
                // inventory. WaitFadingInMatches then runs the flame animation and unlocks input
                // about 3s later.
                this.interfaceController.PlaySFX("UseMatches");
                HintSystem.RemoveThisHint("Scene 32,NeedMatches,PopUp DiningTable");
                UIManager.instance.LockInput();
                for (int index = 0; index < this.popUpButton.Length; index++)
                {
                    if (popUpButton[index].name == "Matches Item")
                    {
                        popUpButton[index].Hide(false);
                        FadeSprite.Do(popUpButton[index], EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, null);
                        continue;
                    }
                    if (popUpButton[index].name == "Matches Piece Item")
                    {
                        popUpButton[index].Hide(false);
                        FadeSprite.Do(popUpButton[index], EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, null);
                    }
                }
                GameObject.Find("candlelight").GetComponent<UIButton>().Hide(false);
                FadeSprite.Do(GameObject.Find("candlelight").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 2f, 0f, null, null);
                base.StartCoroutine(this.WaitFadingInMatches());
                _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_matches5");
                _GameSaveLoad.GameData().itemState.matches5.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.matches5.useFor = "NeedMatches";
                _GameSaveLoad.GameData().itemState.matches4.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                this.interfaceController.UsedItem(objToDrag);
                CustomCursor.HideCursor(true);
                this.RefreshPopUpBlink(obj.transform.parent.parent.name);
            }
            else if (objToDrag.name.ToLower() == "item_emptypot")
            {
                // The target's collider and delegates are removed, so the pot cannot be dropped
                // twice. The Used1 state is saved before the fade, so SetPopUpDelegate hides this
                // target on later visits.
                HintSystem.RemoveThisHint("Scene 32,NeedEmptyPot,PopUp Sink");
                UIManager.instance.LockInput();
                this.needEmptyPot.Hide(true);
                this.needEmptyPot.GetComponent<BoxCollider>().enabled = false;
                this.needEmptyPot.RemoveInputDelegate(new EZInputDelegate(this.CheckOverDropItem));
                this.needEmptyPot.RemoveValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                _GameSaveLoad.GameData().itemState.emptypot.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                this.interfaceController.UsedItem(objToDrag);
                CustomCursor.HideCursor(true);
                this.emptyPot.Hide(false);
                FadeSprite.Do(this.emptyPot, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f, null, new EZAnimation.CompletionDelegate(this.FadingInEmptyPotFinished));
                this.RefreshPopUpBlink(obj.transform.parent.parent.name);
            }
            else if (objToDrag.name.ToLower() == "item_tomatoes")
            {
                // Only one unsliced vegetable may sit on the board. Returning before LockInput
                // leaves input untouched when the drop is refused.
                if (_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.slicedcarrot.itemState == ItemState.NotAvailable)
                {
                    this.showStaticComment.ShowStaticComment("cut_carrots_first");
                    return;
                }
                // The tomatoes stay on the board until a knife is used. SetDelegate and
                // SetPopUpDelegate rebuild this from tomatoes Used1 plus slicedtomato
                // NotAvailable.
                this.tomatoScene.Hide(false);
                UIManager.instance.LockInput();
                _GameSaveLoad.GameData().itemState.tomatoes.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                this.interfaceController.UsedItem(objToDrag);
                CustomCursor.HideCursor(true);
                this.animTomatoes.Hide(false);
                FadeSprite.Do(this.animTomatoes, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, new EZAnimation.CompletionDelegate(this.FadingAnimTomatoesFinished));
            }
            else if (objToDrag.name.ToLower() == "item_carrots")
            {
                // Mirror of the tomato rule: carrots are refused while placed tomatoes are still
                // unsliced.
                if (_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.slicedtomato.itemState == ItemState.NotAvailable)
                {
                    this.showStaticComment.ShowStaticComment("cut_tomatoes_first");
                    return;
                }
                this.carrotScene.Hide(false);
                UIManager.instance.LockInput();
                _GameSaveLoad.GameData().itemState.carrots.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                this.interfaceController.UsedItem(objToDrag);
                CustomCursor.HideCursor(true);
                this.animCarrots.Hide(false);
                FadeSprite.Do(this.animCarrots, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, new EZAnimation.CompletionDelegate(this.FadingAnimCarrotsFinished));
            }
            else if (objToDrag.name.ToLower() == "item_kitchenknife2")
            {
                // The first knife needs at least one vegetable on the board. It is consumed
                // (knife2 set to Used1), and knife3 is recorded as Obtained for the second cut.
                if ((_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1) ||
                    (_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1))
                {
                    this.tomatoScene.Hide(true);
                    this.carrotScene.Hide(true);
                    _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_kitchenknife3");
                    _GameSaveLoad.GameData().itemState.knife3.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.knife3.useFor = "NeedCuttingBoard";
                    UIManager.instance.LockInput();
                    _GameSaveLoad.GameData().itemState.knife2.itemState = ItemState.Used1;
                    // Carrot is tested first. Because of the one-unsliced-vegetable rule, normally
                    // only one of these branches can match. For example, carrots Used1 with
                    // slicedcarrot NotAvailable gives cuttingObject "carrot" and a sliced carrot
                    // record.
                    if (((_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState == ItemState.NotAvailable)))
                    {
                        _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_sliced_carrot");
                        _GameSaveLoad.GameData().itemState.slicedcarrot.itemState = ItemState.Obtained;
                        _GameSaveLoad.GameData().itemState.slicedcarrot.useFor = "NeedSlicedCarrot";
                        this.cuttingObject = "carrot";
                    }
                    else if (((_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.slicedtomato.itemState == ItemState.NotAvailable)))
                    {
                        _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_sliced_tomato");
                        _GameSaveLoad.GameData().itemState.slicedtomato.itemState = ItemState.Obtained;
                        _GameSaveLoad.GameData().itemState.slicedtomato.useFor = "NeedSlicedTomato";
                        this.cuttingObject = "tomato";
                    }
                    _GameSaveLoad.Save();
                    this.interfaceController.UsedItem(objToDrag);
                    CustomCursor.HideCursor(true);
                    this.animKnife.Hide(false);
                    this.animKnife.GetComponent<Animation>().Play();
                    FadeSprite.Do(this.animKnife, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.2f, 0f, null, FadingAnimknifeFinished);
                }
                else
                {
                    showStaticComment.ShowStaticComment("need_to_put_tomato_carrot_first");
                }
            }
            else if (objToDrag.name.ToLower() == "item_kitchenknife3")
            {
                // The second knife requires both vegetables to have been placed. The one still
                // unsliced is cut, and this drop also clears the cutting board hint.
                if ((_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1))
                {
                    this.tomatoScene.Hide(true);
                    this.carrotScene.Hide(true);
                    HintSystem.RemoveThisHint("Scene 32,NeedCuttingBoard,PopUp CuttingBoard");
                    UIManager.instance.LockInput();
                    _GameSaveLoad.GameData().itemState.knife3.itemState = ItemState.Used1;
                    if (((_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState == ItemState.NotAvailable)))
                    {
                        this.cuttingObject = "carrot";
                        _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_sliced_carrot");
                        _GameSaveLoad.GameData().itemState.slicedcarrot.itemState = ItemState.Obtained;
                        _GameSaveLoad.GameData().itemState.slicedcarrot.useFor = "NeedSlicedCarrot";
                    }
                    else if (((_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.slicedtomato.itemState == ItemState.NotAvailable)))
                    {
                        this.cuttingObject = "tomato";
                        _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_sliced_tomato");
                        _GameSaveLoad.GameData().itemState.slicedtomato.itemState = ItemState.Obtained;
                        _GameSaveLoad.GameData().itemState.slicedtomato.useFor = "NeedSlicedTomato";
                    }
                    _GameSaveLoad.Save();
                    this.interfaceController.UsedItem(objToDrag);
                    CustomCursor.HideCursor(true);
                    this.animKnife.Hide(false);
                    this.animKnife.GetComponent<Animation>().Play();
                    FadeSprite.Do(this.animKnife, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, FadingAnimknifeFinished);
                    this.RefreshPopUpBlink(obj.transform.parent.parent.name);
                }
                else
                {
                    showStaticComment.ShowStaticComment("need_to_put_tomato_carrot_first");
                }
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
    /// After the chosen slicing animation, if the other vegetable is still unsliced, the knife and
    /// vegetable sprites are hidden and knife3 is handed back. Example: carrot first takes
    /// 0.73+0.58+3×0.66+0.5 = 3.79s, then slicedtomato is still NotAvailable, so the knife returns.
    /// The tomato path also totals 3.79s.
    /// </summary>
    private IEnumerator SelectionAnimKnife()
    {
        if (_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1 && this.cuttingObject == "carrot")
        {
            yield return base.StartCoroutine(this.WaitAnimCarrot());
            if (_GameSaveLoad.GameData().itemState.slicedtomato.itemState == ItemState.NotAvailable)
            {
                this.animKnife.Hide(true);
                this.animCarrots.Hide(true);
                GetKitchenKnife3();
            }
        }
        else if (_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1 && this.cuttingObject == "tomato")
        {
            yield return base.StartCoroutine(this.WaitAnimTomato());
            if (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState == ItemState.NotAvailable)
            {
                this.animKnife.Hide(true);
                this.animTomatoes.Hide(true);
                GetKitchenKnife3();
            }
        }

        // Hands the sliced vegetable to the inventory through a temporary prefab instance, the
        // same way GetKitchenKnife3 does. Clearing cuttingObject here means a later run of this
        // coroutine will not give the item twice.
        if (_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1 && this.cuttingObject == "carrot")
        {
            this.cuttingObject = string.Empty;
            UIButton item_SlidedCarrot = UnityEngine.Object.Instantiate(Resources.Load("Inventory Item/item_sliced_carrot", typeof(UIButton)), new Vector3(-55f, 0f, 0f), Quaternion.identity) as UIButton;
            item_SlidedCarrot.name = "sliced_carrot";
            this.interfaceController.GetItem(item_SlidedCarrot, "NeedSlicedCarrot");
            UnityEngine.Object.Destroy(item_SlidedCarrot.gameObject);
        }
        else if (_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1 && this.cuttingObject == "tomato")
        {
            this.cuttingObject = string.Empty;
            UIButton item_SlidedTomato = UnityEngine.Object.Instantiate(Resources.Load("Inventory Item/item_sliced_tomato", typeof(UIButton)), new Vector3(-55f, 0f, 0f), Quaternion.identity) as UIButton;
            item_SlidedTomato.name = "sliced_tomato";
            this.interfaceController.GetItem(item_SlidedTomato, "NeedSlicedTomato");
            UnityEngine.Object.Destroy(item_SlidedTomato.gameObject);
        }
        // When both sliced records exist the board has nothing left to do, so its hotspot is
        // hidden and the panel is closed.
        if (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState != ItemState.NotAvailable && _GameSaveLoad.GameData().itemState.slicedtomato.itemState != ItemState.NotAvailable)
        {
            UnityEngine.GameObject.Find("PopUp CuttingBoard").GetComponent<UIButton>().Hide(true);
            this.ClosePopUp();
        }
        // Runs on every path through the coroutine and releases the lock taken in DropEvent.
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    /// <summary>
    /// Pick-ups are ignored while an item is being dragged. Each known name records the item as
    /// Obtained with a useFor tag naming the drop target it will match later. Any other name leaves
    /// useFor empty, but the item is still handed over, hidden and saved.
    /// </summary>
    public override void GetItem(IUIObject obj)
    {
        if (this.interfaceController.objToDrag != null)
        {
            return;
        }
        base.GetItem(obj);
        UIButton itemInScene = obj as UIButton;
        string useFor = string.Empty;
        if (obj.name == "basket")
        {
            useFor = "NeedBasket";
            HintSystem.RemoveThisHint("Scene 32,basket,");
            _GameSaveLoad.GameData().itemState.basket.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.basket.useFor = useFor;
            this.RefreshBlink();
        }
        else if (obj.name == "bowl")
        {
            // The scene copy of the bowl is hidden as well as the pop-up copy.
            GameObject.Find("item_bowl").GetComponent<UIButton>().Hide(true);
            useFor = "NeedBowl";
            HintSystem.RemoveThisHint("Scene 32,bowl,PopUp DiningTable");
            _GameSaveLoad.GameData().itemState.bowl.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.bowl.useFor = useFor;
            this.RefreshPopUpBlink(obj.transform.parent.parent.name);
            // The dining table panel closes and its hotspot hides only when both the bowl and the
            // candle have been taken. The candlelight branch applies the same check in reverse.
            if (_GameSaveLoad.GameData().itemState.candleWithHolder.itemState != ItemState.NotAvailable)
            {
                this.ClosePopUp();
                (GameObject.Find("PopUp DiningTable").GetComponent<UIButton>()).Hide(true);
            }
        }
        else if (obj.name == "candlelight")
        {
            useFor = "NeedCandleLight";
            HintSystem.RemoveThisHint("Scene 32,candlelight,PopUp DiningTable");
            // The flame and lit-candle effects go away with the candle. Its collider is disabled
            // so the candle cannot be picked up a second time.
            this.candlePar[0].gameObject.SetActive(false);
            this.candlePar[2].gameObject.SetActive(false);
            _GameSaveLoad.GameData().itemState.candleWithHolder.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.candleWithHolder.useFor = useFor;
            this.RefreshPopUpBlink(obj.transform.parent.parent.name);
            GameObject.Find("candlelight").GetComponent<BoxCollider>().enabled = false;
            this.item_light.Hide(true);
            if (_GameSaveLoad.GameData().itemState.bowl.itemState != ItemState.NotAvailable)
            {
                this.ClosePopUp();
                (GameObject.Find("PopUp DiningTable").GetComponent<UIButton>()).Hide(true);
            }
        }
        else if (obj.name == "emptypot")
        {
            useFor = "NeedEmptyPot";
            HintSystem.RemoveThisHint("Scene 32,emptypot,");
            _GameSaveLoad.GameData().itemState.emptypot.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.emptypot.useFor = useFor;
            this.RefreshBlink();
        }
        else if (obj.name == "potwithwater")
        {
            useFor = "NeedPotWithWater";
            HintSystem.RemoveThisHint("Scene 32,potwithwater,PopUp Sink");
            _GameSaveLoad.GameData().itemState.potwithwater.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.potwithwater.useFor = useFor;
            // Taking the filled pot finishes the sink, so the panel is closed and its hotspot
            // hidden. PreviousScene keeps the hotspot hidden once potwithwater is no longer
            // NotAvailable.
            this.ClosePopUp();
            GameObject.Find("PopUp Sink").GetComponent<UIButton>().Hide(true);
            this.RefreshPopUpBlink(obj.transform.parent.parent.name);
        }
        // This step is common to every pick-up. The inventory receives the scene button with its
        // useFor tag, the scene copy is hidden, and the save data is written.
        this.interfaceController.GetItem(itemInScene, useFor);
        itemInScene.Hide(true);
        _GameSaveLoad.Save();
    }

    public override IEnumerator LoadAllSound()
    {
        return base.LoadAllSound();
    }

    /// <summary>
    /// Maps hotspot names to scene names. The cupboard runs CallHOG before loading. Names not
    /// listed here do nothing.
    /// </summary>
    public override void LoadLevel(string name)
    {
        if (name == "HOG Cupboard")
        {
            this.CallHOG();
            loadName = "HOG Cupboard";
            Application.LoadLevel(this.loadName);
        }
        else if (name == "MG Soup")
        {
            this.loadName = "MiniGame Soup";
            Application.LoadLevel(this.loadName);
        }

        else if (name == "Bottom Location")
        {
            this.loadName = "Scene 31";
            Application.LoadLevel(this.loadName);
        }
    }

    public override void SetDelegate()
    {
        base.SetDelegate();
        // The first visit after the soup exists advances the objectives once. Input stays locked
        // for the 1 second wait in WaitForOneSecond.
        if (_GameSaveLoad.GameData().itemState.tomatoSoup.itemState != ItemState.NotAvailable && !_GameSaveLoad.GameData().isTask27Triggered)
        {
            UIManager.instance.LockInput();
            base.StartCoroutine(this.WaitForOneSecond());
        }
        // Restores a vegetable left on the board but not yet sliced, so leaving and returning
        // mid-cutting keeps it visible.
        if (_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.slicedcarrot.itemState == ItemState.NotAvailable)
        {
            this.carrotScene.Hide(false);
        }
        if (_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.slicedtomato.itemState == ItemState.NotAvailable)
        {
            this.tomatoScene.Hide(false);
        }
    }

    private IEnumerator WaitAWhileToFinishedParWater()
    {
        // This is the final 1s of the tap sequence, after the tap has faded out.
        yield return new WaitForSeconds(1f);
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    /// <summary>
    /// Runs 0.5s after the match drop. It starts the match-piece animation and the transient
    /// candlePar[1] effect, then hands off to WaitAnimMatches.
    /// </summary>
    private IEnumerator WaitFadingInMatches()
    {
        yield return new WaitForSeconds(0.5f);
        int index = 0;
        while (index < this.popUpButton.Length)
        {
            if (popUpButton[index].name == "Matches Piece Item")
            {
                popUpButton[index].GetComponent<Animation>().Play();
            }
            index++;
        }
        this.candlePar[1].gameObject.SetActive(true);
        base.StartCoroutine(this.WaitAnimMatches());
    }

    private IEnumerator WaitAnimMatches()
    {
        // The 2.5s wait covers the match animation. Then the flame effects take over, the
        // NeedMatches target is hidden, and the match sprites fade out over 0.5s.
        yield return new WaitForSeconds(2.5f);
        this.candlePar[0].gameObject.SetActive(true);
        this.candlePar[1].gameObject.SetActive(false);
        this.candlePar[2].gameObject.SetActive(true);
        GameObject.Find("NeedMatches").GetComponent<UIButton>().Hide(true);
        int index = 0;
        while (index < this.popUpButton.Length)
        {
            if (popUpButton[index].name == "Matches Item")
            {
                FadeSprite.Do(popUpButton[index], EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, null);
            }
            else if (popUpButton[index].name == "Matches Piece Item")
            {
                FadeSprite.Do(popUpButton[index], EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, null);
            }
            index++;
        }
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    /// <summary>
    /// Steps the carrot sprite through frames 1 to 5 with fixed pauses of 0.73, 0.58, 0.66, 0.66
    /// and 0.66s, ending with 0.5s. That is 3.79s in total.
    /// </summary>
    private IEnumerator WaitAnimCarrot()
    {
        yield return new WaitForSeconds(0.73f);
        this.animCarrots.gotoAndStop(1);
        yield return new WaitForSeconds(0.58f);
        this.animCarrots.gotoAndStop(2);
        yield return new WaitForSeconds(0.66f);
        this.animCarrots.gotoAndStop(3);
        yield return new WaitForSeconds(0.66f);
        this.animCarrots.gotoAndStop(4);
        yield return new WaitForSeconds(0.66f);
        this.animCarrots.gotoAndStop(5);
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Tomato version of the frame stepping. Its first two pauses are 0.63s and 0.68s and its total
    /// is also 3.79s.
    /// </summary>
    private IEnumerator WaitAnimTomato()
    {
        yield return new WaitForSeconds(0.63f);
        animTomatoes.gotoAndStop(1);
        yield return new WaitForSeconds(0.68f);
        animTomatoes.gotoAndStop(2);
        yield return new WaitForSeconds(0.66f);
        animTomatoes.gotoAndStop(3);
        yield return new WaitForSeconds(0.66f);
        animTomatoes.gotoAndStop(4);
        yield return new WaitForSeconds(0.66f);
        animTomatoes.gotoAndStop(5);
        yield return new WaitForSeconds(0.5f);
    }

    private IEnumerator WaitForOneSecond()
    {
        yield return new WaitForSeconds(1f);
        UIManager.instance.UnlockInput();
        // The flag is checked again and saved before the objectives change, so the objective
        // switch happens once even if this coroutine were started twice.
        if (!_GameSaveLoad.GameData().isTask27Triggered)
        {
            _GameSaveLoad.GameData().isTask27Triggered = true;
            _GameSaveLoad.Save();
            this.interfaceController.MarkObjectiveFinished("Task26");
            this.interfaceController.MarkAllObjectiveFinished();
            this.interfaceController.SetObjective("Task27");
        }
    }

    /// <summary>
    /// Only fills the pot if the empty pot was already placed. Otherwise the water runs with no
    /// effect and the tap stays usable. On a fill, fillEmptyPotScene32 is saved and the Tap
    /// collider is disabled, so the fill cannot repeat.
    /// </summary>
    private IEnumerator WaitWaterFallAWhile()
    {
        yield return new WaitForSeconds(1.2f);
        if (_GameSaveLoad.GameData().itemState.emptypot.itemState == ItemState.Used1)
        {
            HintSystem.RemoveThisHint("Scene 32,Tap,PopUp Sink");
            _GameSaveLoad.GameData().fillEmptyPotScene32 = true;
            _GameSaveLoad.Save();
            this.RefreshPopUpBlink(GameObject.Find("Tap").transform.parent.parent.name);
            this.potWithWater.Hide(false);
            GameObject.Find("Tap").GetComponent<BoxCollider>().enabled = false;
            FadeSprite.Do(this.potWithWater, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, FadingInPotWithWaterFinished);
        }
        // The tap fade-out starts 1s later, whether or not the pot was filled.
        yield return new WaitForSeconds(1f);
        FadeSprite.Do(this.tapOpen, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, FadingOutTapOpenFinished);
    }

    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);
    }

    /// <summary>
    /// This restores the flame that ClosePopUp turned off, using the same condition of matches4
    /// Used1 with the candle still on the table.
    /// </summary>
    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
    {
        base.PopUpPanelFinish(panel, transision);
        if (popUpButton[0].transform.parent.parent.name == "PopUp DiningTable Manager")
        {
            int index = 0;
            while (index < popUpButton.Length)
            {
                if (((popUpButton[index].name == "candlelight") && (_GameSaveLoad.GameData().itemState.candleWithHolder.itemState == ItemState.NotAvailable)) && (_GameSaveLoad.GameData().itemState.matches4.itemState == ItemState.Used1))
                {
                    this.candlePar[0].gameObject.SetActive(true);
                }
                index++;
            }
        }
    }

    public override void RemoveDelegate()
    {
        base.RemoveDelegate();
    }

    /// <summary>
    /// Undoes what SetPopUpDelegate attached for the panel being closed. The conditions mirror the
    /// ones under which the delegates were added, for example NeedMatches only while matches4 is
    /// not Used1.
    /// </summary>
    public override void RemovePopUpDelegate()
    {
        base.RemovePopUpDelegate();
        if (popUpButton[0].transform.parent.parent.name == "PopUp DiningTable Manager")
        {
            int index = 0;
            while (index < popUpButton.Length)
            {
                if ((popUpButton[index].name == "NeedMatches") && (_GameSaveLoad.GameData().itemState.matches4.itemState != ItemState.Used1))
                {
                    popUpButton[index].RemoveInputDelegate(new EZInputDelegate(this.CheckOverDropItem));
                    popUpButton[index].RemoveValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                }
                index++;
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp Sink Manager")
        {
            int index2 = 0;
            while (index2 < popUpButton.Length)
            {
                if (popUpButton[index2].name == "NeedEmptyPot")
                {
                    // Once the empty pot is used, DropEvent has already detached this target, so
                    // removal here only applies before that.
                    if (_GameSaveLoad.GameData().itemState.emptypot.itemState != ItemState.Used1)
                    {
                        popUpButton[index2].GetComponent<BoxCollider>().enabled = false;
                        popUpButton[index2].RemoveInputDelegate(new EZInputDelegate(this.CheckOverDropItem));
                        popUpButton[index2].RemoveValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                    }
                }
                else if (popUpButton[index2].name == "Tap")
                {
                    popUpButton[index2].GetComponent<BoxCollider>().enabled = false;
                    popUpButton[index2].RemoveInputDelegate(new EZInputDelegate(this.ChangeCursor));
                    popUpButton[index2].RemoveValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                }
                index2++;
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp CuttingBoard Manager")
        {
            int index3 = 0;
            while (index3 < popUpButton.Length)
            {
                if (popUpButton[index3].name == "NeedCuttingBoard")
                {
                    popUpButton[index3].GetComponent<BoxCollider>().enabled = false;
                    popUpButton[index3].RemoveInputDelegate(new EZInputDelegate(this.CheckOverDropItem));
                    popUpButton[index3].RemoveValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                }
                index3++;
            }
        }
    }

    /// <summary>
    /// Each test is independent, so a name matching none leaves CURSOR_STATUS unchanged. The
    /// location and cupboard cases also show a text box.
    /// </summary>
    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            this.showText.ShowTextBox("farmhouse_living_room");
        }
        if (((name == "PopUp CuttingBoard") || (name == "PopUp DiningTable")) || (name == "PopUp Sink"))
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
        if (name == "HOG Cupboard")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
            this.showText.ShowTextBox("hog_fhcupboard");
        }
        if (name == "Tap")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
        }
        if (name == "MG Soup")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
        if (name == "Prevent PopUp Click")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
    }

    public override void SetGameMode()
    {
        base.SetGameMode();
    }

    /// <summary>
    /// Prepares the children of the panel being opened from the saved states. For example, in the
    /// sink with emptypot Used1 and fillEmptyPotScene32 false, EmptyPot stays visible, potwithwater
    /// and NeedEmptyPot are hidden, and Tap gets its collider and delegates.
    /// </summary>
    public override void SetPopUpDelegate()
    {
        base.SetPopUpDelegate();
        if (popUpButton[0].transform.parent.parent.name == "PopUp DiningTable Manager")
        {
            int index = 0;
            while (index < this.popUpButton.Length)
            {
                if (popUpButton[index].name == "bowl")
                {
                    if (_GameSaveLoad.GameData().itemState.bowl.itemState != ItemState.NotAvailable)
                    {
                        popUpButton[index].Hide(true);
                    }
                }
                else if (popUpButton[index].name == "Matches Piece Item" || popUpButton[index].name == "Matches Item")
                {
                    popUpButton[index].Hide(true);
                }
                else if (popUpButton[index].name == "candlelight")
                {
                    // The candle shows only once matches4 is Used1 and the candle has not been
                    // taken.
                    if (_GameSaveLoad.GameData().itemState.candleWithHolder.itemState != ItemState.NotAvailable)
                    {
                        popUpButton[index].Hide(true);
                    }
                    else if (_GameSaveLoad.GameData().itemState.matches4.itemState != ItemState.Used1)
                    {
                        popUpButton[index].Hide(true);
                    }
                }
                else if (popUpButton[index].name == "NeedMatches")
                {
                    if (_GameSaveLoad.GameData().itemState.matches4.itemState == ItemState.Used1)
                    {
                        popUpButton[index].Hide(true);
                    }
                    else
                    {
                        popUpButton[index].AddInputDelegate(new EZInputDelegate(this.CheckOverDropItem));
                        popUpButton[index].AddValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                    }
                }
                index++;
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp Sink Manager")
        {
            int index2 = 0;
            while (index2 < this.popUpButton.Length)
            {
                if (popUpButton[index2].name == "EmptyPot")
                {
                    if (_GameSaveLoad.GameData().itemState.emptypot.itemState != ItemState.Used1)
                    {
                        popUpButton[index2].Hide(true);
                    }
                }
                else if (popUpButton[index2].name == "potwithwater")
                {
                    // The filled pot shows only after both placing the empty pot and running the
                    // tap.
                    if ((_GameSaveLoad.GameData().itemState.emptypot.itemState != ItemState.Used1) ||
                        !_GameSaveLoad.GameData().fillEmptyPotScene32)
                    {
                        popUpButton[index2].Hide(true);
                    }
                }
                else if (popUpButton[index2].name == "TapOpen")
                {
                    popUpButton[index2].Hide(true);
                }
                else if (popUpButton[index2].name == "NeedEmptyPot")
                {
                    if (_GameSaveLoad.GameData().itemState.emptypot.itemState == ItemState.Used1)
                    {
                        popUpButton[index2].Hide(true);
                    }
                    else
                    {
                        popUpButton[index2].GetComponent<BoxCollider>().enabled = true;
                        // Collider sizes are set in code each time a panel opens: 300×200 here,
                        // 100×150 for the tap and 400×300 for the cutting board.
                        popUpButton[index2].GetComponent<BoxCollider>().size = new Vector3(300f, 200f, 0f);
                        popUpButton[index2].AddInputDelegate(new EZInputDelegate(this.CheckOverDropItem));
                        popUpButton[index2].AddValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                    }
                }
                else if (popUpButton[index2].name == "Tap" && !_GameSaveLoad.GameData().fillEmptyPotScene32)
                {
                    popUpButton[index2].GetComponent<BoxCollider>().enabled = true;
                    popUpButton[index2].GetComponent<BoxCollider>().size = new Vector3(100f, 150f, 0f);
                    popUpButton[index2].AddInputDelegate(new EZInputDelegate(this.ChangeCursor));
                    popUpButton[index2].AddValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                }
                index2++;
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp CuttingBoard Manager")
        {
            int index3 = 0;
            while (index3 < this.popUpButton.Length)
            {
                if (popUpButton[index3].name == "Anim_Carrots")
                {
                    if ((_GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState == ItemState.NotAvailable))
                    {
                        popUpButton[index3].Hide(false);
                    }
                    else
                    {
                        popUpButton[index3].Hide(true);
                    }
                }
                else if (popUpButton[index3].name == "Anim_Tomatoes")
                {
                    if ((_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.slicedtomato.itemState == ItemState.NotAvailable))
                    {
                        popUpButton[index3].Hide(false);
                    }
                    else
                    {
                        popUpButton[index3].Hide(true);
                    }
                }
                else if (popUpButton[index3].name == "Anim_Knife")
                {
                    popUpButton[index3].Hide(true);
                }
                else if (popUpButton[index3].name == "NeedCuttingBoard")
                {
                    popUpButton[index3].GetComponent<BoxCollider>().enabled = true;
                    popUpButton[index3].GetComponent<BoxCollider>().size = new Vector3(400f, 300f, 0f);
                    popUpButton[index3].AddInputDelegate(new EZInputDelegate(this.CheckOverDropItem));
                    popUpButton[index3].AddValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
                }
                index3++;
            }
        }
    }

    public override void ShowPopUp(IUIObject obj)
    {
        base.ShowPopUp(obj);
    }

    /// <summary>
    /// Sets up the scene on entry. It records this scene as the previous one and looks up the
    /// sprite references the handlers need. GameObject.Find returns only active objects, so these
    /// must be active at this point. It then shows each item not yet collected and hides each
    /// pop-up hotspot whose contents are finished.
    /// </summary>
    public override void PreviousScene()
    {
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 32";
        this.tapOpen = GameObject.Find("TapOpen").GetComponent<UIButton>();
        this.potWithWater = GameObject.Find("potwithwater").GetComponent<UIButton>();
        this.emptyPot = GameObject.Find("EmptyPot").GetComponent<UIButton>();
        this.needEmptyPot = GameObject.Find("NeedEmptyPot").GetComponent<UIButton>();
        this.animTomatoes = GameObject.Find("Anim_Tomatoes").GetComponent<UIButtonMelvato>();
        this.animCarrots = GameObject.Find("Anim_Carrots").GetComponent<UIButtonMelvato>();
        this.animKnife = GameObject.Find("Anim_Knife").GetComponent<UIButton>();
        if (_GameSaveLoad.GameData().itemState.basket.itemState == ItemState.NotAvailable)
        {
            GameObject.Find("basket").GetComponent<UIButton>().Hide(false);
        }
        if (_GameSaveLoad.GameData().itemState.bowl.itemState == ItemState.NotAvailable)
        {
            GameObject.Find("item_bowl").GetComponent<UIButton>().Hide(false);
        }
        if (_GameSaveLoad.GameData().itemState.candleWithHolder.itemState == ItemState.NotAvailable)
        {
            this.item_light.Hide(false);
            if (_GameSaveLoad.GameData().itemState.matches4.itemState == ItemState.Used1)
            {
                this.candlePar[2].gameObject.SetActive(true);
            }
        }
        // Any use state from Used1 to Used5 means the pot has reached the stove.
        if ((((_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used1) || (_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used2)) || ((_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used3) || (_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used4))) || (_GameSaveLoad.GameData().itemState.potwithwater.itemState == ItemState.Used5))
        {
            this.item_PotOnStove.Hide(false);
        }
        if (_GameSaveLoad.GameData().itemState.emptypot.itemState == ItemState.NotAvailable)
        {
            GameObject.Find("emptypot").GetComponent<UIButton>().Hide(false);
        }
        if ((_GameSaveLoad.GameData().itemState.bowl.itemState != ItemState.NotAvailable) && (_GameSaveLoad.GameData().itemState.candleWithHolder.itemState != ItemState.NotAvailable))
        {
            GameObject.Find("PopUp DiningTable").GetComponent<UIButton>().Hide(true);
        }
        if ((_GameSaveLoad.GameData().itemState.slicedtomato.itemState != ItemState.NotAvailable) && (_GameSaveLoad.GameData().itemState.slicedcarrot.itemState != ItemState.NotAvailable))
        {
            GameObject.Find("PopUp CuttingBoard").GetComponent<UIButton>().Hide(true);
        }
        if ((_GameSaveLoad.GameData().itemState.potwithwater.itemState != ItemState.NotAvailable))
        {
            GameObject.Find("PopUp Sink").GetComponent<UIButton>().Hide(true);
        }
        // The cupboard hotspot and its sparkle appear only after axe is Used1 and until seasoning
        // is found. This matches the seasoning check in CheckDropItem.
        if ((_GameSaveLoad.GameData().itemState.axe.itemState == ItemState.Used1) && (_GameSaveLoad.GameData().itemState.seasoning.itemState == ItemState.NotAvailable))
        {
            this.hogDiningRoom.Hide(false);
            this.hogDiningRoom.GetComponent<BoxCollider>().enabled = true;
            this.hogDiningRoom.GetComponent<BoxCollider>().size = new Vector3(200f, 500f, 0f);
            this.hogDiningRoom.SetInputDelegate(new EZInputDelegate(this.ChangeCursor));
            this.hogDiningRoom.SetValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
            ShowParticleHOGSparkle(true);
        }
        if (_GameSaveLoad.GameData().itemState.tomatoSoup.itemState == ItemState.NotAvailable)
        {
            this.minigameSoup.Hide(false);
            this.minigameSoup.GetComponent<BoxCollider>().enabled = true;
            this.minigameSoup.GetComponent<BoxCollider>().size = new Vector3(80f, 80f, 0f);
            this.minigameSoup.SetInputDelegate(new EZInputDelegate(this.ChangeCursor));
            this.minigameSoup.SetValueChangedDelegate(new EZValueChangedDelegate(this.CheckDropItem));
        }
    }
}
