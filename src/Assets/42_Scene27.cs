/*
 * Runs one game location with two zoom pop-ups: a barbecue where tongs lift out the meat, and a
 * dirt patch where the scoop digs and a treadle and a padlock key can be picked up. On entry,
 * PreviousScene rebuilds what is visible from the saved item states. SetPopUpDelegate and
 * RemovePopUpDelegate attach and detach drop handlers for whichever pop-up is open, which they
 * recognise by the grandparent name of the first pop-up button. A drop passes from CheckDropItem
 * to DropEvent, which updates item states, saves and locks input, then hands off to coroutines and
 * fade callbacks that play the animations and unlock input at the end. On a first visit,
 * SetDelegate also runs a timed pair of static comments and moves the objective on.
 */
using UnityEngine;
using System.Collections;

public class Scene27 : SceneBase
{
    /// <summary>
    /// Dirt sprite whose frame 1 is the dug look, set on entry once digging is done and again when
    /// the scoop animation ends.
    /// </summary>
    protected UIButtonMelvato dirt;
    /// <summary>
    /// Found under the name "NeedScoop": the drop target for the scoop, stepped through frames 1
    /// and 2 by WaitAnimScoop and then hidden.
    /// </summary>
    protected UIButtonMelvato animDirt;
    /// <summary>
    /// Scoop sprite that fades in, is waited on by WaitAnimScoop, and fades out again around the
    /// digging animation.
    /// </summary>
    protected UIButton animScoop;
    
    /// <summary>
    /// Step counter for WaitForStaticComment: 0 before any comment, 1 after JESSICA_27_1, 2 after
    /// JESSICA_27_2, and 3 when the sequence is over and input is unlocked.
    /// </summary>
    protected int staticCommentCount = 0;

    public Scene27(): base()
    {

    }

    public override void SetGameMode()
    {
        base.SetGameMode();
    }

    public override void PreviousScene()
    {
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 27";
        // DropEvent, WaitAnimScoop and FadingOutScoopFinished all use these three references, so
        // PreviousScene has to run before any scoop drop.
        dirt = GameObject.Find("Dirt").GetComponent<UIButtonMelvato>();
        animDirt = GameObject.Find("NeedScoop").GetComponent<UIButtonMelvato>();

        animScoop = GameObject.Find("AnimScoop").GetComponent<UIButton>();

        for (int i = 0; i < popUp.Length; i++)
        {
            if (popUp[i].name == "PopUp BBQ")
            {
                // The barbecue pop-up is made clickable only while the meat is still to be taken;
                // in any other state its collider is left untouched.
                if (_GameSaveLoad.GameData().itemState.meat.itemState == ItemState.NotYetObtained)
                {
                    popUp[i].GetComponent<BoxCollider>().enabled = true;
                }
                break;
            }
        }

        // Once both the padlock key and the scoop are past NotYetObtained, the dirt shows as dug.
        // The dirt pop-up is hidden only if the treadle is also taken, because then nothing is
        // left inside it.
        if (_GameSaveLoad.GameData().itemState.padlockKey.itemState != ItemState.NotYetObtained && _GameSaveLoad.GameData().itemState.scoop.itemState != ItemState.NotYetObtained)
        {
            dirt.gotoAndStop(1);
            if (_GameSaveLoad.GameData().itemState.treadle.itemState != ItemState.NotYetObtained)
            {
                for (int i = 0; i < popUp.Length; i++)
                {
                    if (popUp[i].name == "PopUp Dirt")
                    {
                        popUp[i].Hide(true);
                        break;
                    }
                }
            }
        }

        // A used scoop shows the dug frame even when the padlock key is not yet obtained.
        if (_GameSaveLoad.GameData().itemState.scoop.itemState == ItemState.Used1)
        {
            dirt.gotoAndStop(1);     
        }

        if (_GameSaveLoad.GameData().itemState.paperclip.itemState == ItemState.Used1)
        {
            GameObject.Find("Door_Open").GetComponent<UIButton>().Hide(false);
        }

        if (_GameSaveLoad.GameData().itemState.meat.itemState == ItemState.NotYetObtained)
        {
            GameObject.Find("Meat_item").GetComponent<UIButton>().Hide(false);
        }
    }

    public override IEnumerator LoadAllSound()
    {
        return base.LoadAllSound();
    }

    /// <summary>
    /// Each name is tested on its own, so a name that matches nothing leaves the cursor and the
    /// text box unchanged.
    /// </summary>
    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("farmhouse_forest");
        }

        if (name == "Up1 Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("farmhouse_barn_outside");
        }

        if (name == "Up2 Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("farmhouse_door");
        }

        if (name == "PopUp BBQ" || name == "PopUp Dirt")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }

        if (name == "Prevent PopUp Click")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
    }

    public override void CheckDropItem(IUIObject obj)
    {
        // Clicking a target with nothing dragged shows a hint comment; clicking it while an item
        // is dragged passes the target on to DropEvent.
        base.CheckDropItem(obj);

        if (obj.name == "NeedTong")
        {
            if (interfaceController.objToDrag == null)
            {
                showComment.ShowComment("need_tongs");
            }
            else
            {
                DropEvent((UIButton)obj);
            }
        }
        else if (obj.name == "NeedScoop")
        {
            if (interfaceController.objToDrag == null)
            {
                showComment.ShowComment("dirt_without_scoop");
            }
            else
            {
                DropEvent((UIButton)obj);
            }
        }
    }

    public override void DropEvent(UIButton obj)
    {
        string objToDrag = string.Empty;
        UIButton itemData = null;

        objToDrag = obj.name;
        // The dragged inventory item reaches this method through the target's Data, not as a
        // parameter.
        itemData = obj.Data as UIButton;

        if (objToDrag == obj.name)
        {
            // Contains matches both item_tongs and item_tongs2. For item_tongs, the first pair is
            // marked Used1 and tongs2 is added as Obtained for NeedTong, so a pair stays in the
            // inventory. For item_tongs2, only tongs2 becomes Used1.
            if (itemData.name.ToLower().Contains("item_tongs"))
            {  
                UIManager.instance.LockInput();
                HintSystem.RemoveThisHint("Scene 27,NeedTong,PopUp BBQ");

                if (itemData.name.ToLower() == "item_tongs")
                {
                    _GameSaveLoad.GameData().itemState.tongs.itemState = ItemState.Used1;
                    _GameSaveLoad.GameData().itemState.tongs2.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.tongs2.useFor = "NeedTong";
                    _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_tongs2");
                }
                else
                {
                    _GameSaveLoad.GameData().itemState.tongs2.itemState = ItemState.Used1;
                }
                interfaceController.UsedItem(itemData);

                _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_meat");
                _GameSaveLoad.GameData().itemState.meat.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.meat.useFor = "tableAnnie";
                CustomCursor.HideCursor(true);
                _GameSaveLoad.Save();
                // Shows and plays AnimTongs, hides the meat in the scene and leaves WaitMeatAwhile
                // to finish; input stays locked until that coroutine ends.
                for (int i = 0; i < popUpButton.Length; i++)
                {
                    if (popUpButton[i].name == "AnimTongs")
                    {
                        popUpButton[i].Hide(false);
                        popUpButton[i].GetComponent<Animation>().Play();
                        break;
                    }
                }
                GameObject.Find("Meat_item").GetComponent<UIButton>().Hide(true);
                StartCoroutine(WaitMeatAwhile()); 

                // The pop-up manager is the grandparent of the target, the same name
                // SetPopUpDelegate checks.
                RefreshPopUpBlink(obj.transform.parent.parent.name);
            }
            else if (itemData.name.ToLower() == "item_scoop")
            {
                HintSystem.RemoveThisHint("Scene 27,NeedScoop,PopUp Dirt");
                // Handlers are removed here because the scoop is set to Used1 next, and after that
                // RemovePopUpDelegate no longer removes them.
                animDirt.RemoveInputDelegate(CheckOverDropItem);
                animDirt.RemoveValueChangedDelegate(CheckDropItem);
                _GameSaveLoad.GameData().itemState.scoop.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(itemData);
                UIManager.instance.LockInput();
                CustomCursor.HideCursor(true);
                animScoop.Hide(false);
                animScoop.GetComponent<Animation>().Play();
                // Fades the scoop between colours with alpha 0 and 1 over 0.5 s. The chain then
                // runs through FadingInScoopFinished, WaitAnimScoop (2.65 s), the fade out (0.5
                // s), FadingOutScoopFinished and WaitAWhileToFinishedScoop (1 s) before input
                // unlocks, about 4.65 s in all.
                FadeSprite.Do(animScoop, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f, null, FadingInScoopFinished);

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

    public override void GetItem(IUIObject obj)
    {
        // Clicks on pickable items are ignored while an inventory item is being dragged.
        if (interfaceController.objToDrag != null)
        {
            return;
        }
        base.GetItem(obj);

        UIButton objCheck = obj as UIButton;
        string usedFor = string.Empty;
        // The treadle and the padlock key share the dirt pop-up. Whichever is taken second hides
        // that pop-up and closes it; for example, taking the key when the treadle is already
        // Obtained closes it at once.
        if (obj.name == "treadle")
        {
            HintSystem.RemoveThisHint("Scene 27,treadle,PopUp Dirt");
            usedFor = "NeedTreadle";
            _GameSaveLoad.GameData().itemState.treadle.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.treadle.useFor = usedFor;
            RefreshPopUpBlink(obj.transform.parent.parent.name);
            if (_GameSaveLoad.GameData().itemState.padlockKey.itemState != ItemState.NotYetObtained)
            {
                for (int i = 0; i < popUp.Length; i++)
                {
                    if (popUp[i].name == "PopUp Dirt")
                    {
                        popUp[i].Hide(true);
                        break;
                    }
                }
                ClosePopUp();
            }
        }
        else if (obj.name == "padlock_key")
        {
            HintSystem.RemoveThisHint("Scene 27,padlock_key,PopUp Dirt");
            usedFor = "NeedPadlockKey";
            _GameSaveLoad.GameData().itemState.padlockKey.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.padlockKey.useFor = usedFor;
            RefreshPopUpBlink(obj.transform.parent.parent.name);
            if (_GameSaveLoad.GameData().itemState.treadle.itemState != ItemState.NotYetObtained)
            {
                for (int i = 0; i < popUp.Length; i++)
                {
                    if (popUp[i].name == "PopUp Dirt")
                    {
                        popUp[i].Hide(true);
                        break;
                    }
                }
                ClosePopUp();
            }
        }
        // For any name other than these two, usedFor stays empty.
        interfaceController.GetItem(objCheck, usedFor);
        objCheck.Hide(true);
        _GameSaveLoad.Save();
    }

    public override void SetDelegate()
    {
        base.SetDelegate();

        interfaceController.UpdateJournal(14);

        // On a first visit input is locked. WaitForOneSecond unlocks it after 1 s and sets the
        // flag, while WaitForStaticComment is polled every second, starting after 0.5 s.
        if (!_GameSaveLoad.GameData().isTask22Triggered)
        {
            UIManager.instance.LockInput();
            StartCoroutine(WaitForOneSecond());
            InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
        }
    }

    /// <summary>
    /// Acts only once the current static comment reports isDone. Cancelling and re-invoking
    /// restarts the timer, so the next check comes 0.5 s after each comment is shown; the third
    /// pass restores the cursor, unlocks input and stops the polling.
    /// </summary>
    private void WaitForStaticComment()
    {
        if (interfaceController.showStaticComment.isDone)
        {
            if (staticCommentCount == 0)
            {
                staticCommentCount = 1;
                showStaticComment.ShowStaticComment("JESSICA_27_1", false, true);
                CancelInvoke("WaitForStaticComment");
                InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
            }
            else if (staticCommentCount == 1)
            {
                staticCommentCount = 2;
                showStaticComment.ShowStaticComment("JESSICA_27_2", false, true);
                CancelInvoke("WaitForStaticComment");
                InvokeRepeating("WaitForStaticComment", 0.5f, 1f);
            }
            else if (staticCommentCount == 2)
            {
                staticCommentCount = 3;
                CustomCursor.HideCursor(false);
                UIManager.instance.UnlockInput();
                CancelInvoke("WaitForStaticComment");
            }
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

    public override void SetPopUpDelegate()
    {
        base.SetPopUpDelegate();

        // Which pop-up is open is read from the first button's grandparent, so at least one pop-up
        // button must exist.
        if (popUpButton[0].transform.parent.parent.name == "PopUp BBQ Manager")
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "NeedTong")
                {
                    popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                    // Enlarges the drop area for the tongs to 257 by 152.
                    popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(257f, 152f, 0f);
                    popUpButton[i].AddInputDelegate(CheckOverDropItem);
                    popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                }
                else if (popUpButton[i].name == "AnimTongs")
                {
                    popUpButton[i].Hide(true);
                }
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp Dirt Manager")
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "AnimScoop")
                {
                    popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "treadle")
                {
                    // Items already picked up are kept hidden when the pop-up reopens.
                    if (_GameSaveLoad.GameData().itemState.treadle.itemState != ItemState.NotYetObtained)
                    {
                        popUpButton[i].Hide(true);
                    }
                }
                else if (popUpButton[i].name == "padlock_key")
                {
                    if (_GameSaveLoad.GameData().itemState.padlockKey.itemState != ItemState.NotYetObtained)
                    {
                        popUpButton[i].Hide(true);
                    }
                }
                else if (popUpButton[i].name == "NeedScoop")
                {
                    // Drop handlers go on the dig target only while the scoop is unused; once the
                    // scoop is used, the target is hidden instead.
                    if (_GameSaveLoad.GameData().itemState.scoop.itemState != ItemState.Used1)
                    {
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                    else
                    {
                        popUpButton[i].Hide(true);
                    }
                }
            }
        }
    }

    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
    {
        base.PopUpPanelFinish(panel, transision);
        if (popUpButton[0].transform.parent.parent.name == "PopUp BBQ Manager")
        {
            // Particles run only while the barbecue pop-up is open; RemovePopUpDelegate turns them
            // off again.
            popUpParticle[0].emit = true;
        }
    }

    public override void RemovePopUpDelegate()
    {
        base.RemovePopUpDelegate();

        if (popUpButton[0].transform.parent.parent.name == "PopUp BBQ Manager")
        { 
            popUpParticle[0].emit = false;
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "NeedTong")
                {
                    popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                    popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                }
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp Dirt Manager")
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "NeedScoop")
                {
                    // Uses the same scoop condition as SetPopUpDelegate, so only handlers that
                    // were actually added get removed.
                    if (_GameSaveLoad.GameData().itemState.scoop.itemState != ItemState.Used1)
                    {
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
            }
        }
    }

    public override void ClosePopUp()
    {
        base.ClosePopUp();
    }

    public override void ClickEvent(IUIObject obj)
    {
        base.ClickEvent(obj);
    }

    public override void LoadLevel(string name)
    {
        // Bottom leads to Scene 26, Up1 to Scene 28 and Up2 to Scene 30; any other name does
        // nothing.
        if (name == "Bottom Location")
        {
            loadName = "Scene 26";
            Application.LoadLevel(loadName);
        }

        if (name == "Up1 Location")
        {
            loadName = "Scene 28";
            Application.LoadLevel(loadName);
        }

        if (name == "Up2 Location")
        {
            loadName = "Scene 30";
            Application.LoadLevel(loadName);
        }
    }

    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);
    }

    void FadingInScoopFinished(EZAnimation anim)
    {
        anim.nullifySprite();
        // Continues the digging chain once the scoop has fully faded in.
        StartCoroutine(WaitAnimScoop());      
    }

    void FadingOutScoopFinished(EZAnimation anim)
    {
        anim.nullifySprite();
        animScoop.Hide(true);
        // The dig target is already hidden, so the dirt switches to its dug frame before the 1 s
        // wait that ends with unlocking input.
        dirt.gotoAndStop(1);
        StartCoroutine(WaitAWhileToFinishedScoop());
    }

    IEnumerator WaitAWhileToFinishedScoop()
    {
        yield return new WaitForSeconds(1f);
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    IEnumerator WaitForOneSecond()
    {
        yield return new WaitForSeconds(1f);
        UIManager.instance.UnlockInput();
        // The flag is checked again before marking Task21 and every other objective finished and
        // setting Task22, and it is saved first.
        if (!_GameSaveLoad.GameData().isTask22Triggered)
        {
            _GameSaveLoad.GameData().isTask22Triggered = true;
            _GameSaveLoad.Save();
            interfaceController.MarkObjectiveFinished("Task21");
            interfaceController.MarkAllObjectiveFinished();
            interfaceController.SetObjective("Task22");
        }
    }

    IEnumerator WaitAnimScoop()
    {
        // Waits 0.75 s, shows frame 1, waits 1 s, shows frame 2, waits 0.9 s, then hides the
        // target and fades the scoop out.
        yield return new WaitForSeconds(0.75f);
        animDirt.gotoAndStop(1);
        yield return new WaitForSeconds(1f);
        animDirt.gotoAndStop(2);
        yield return new WaitForSeconds(0.9f);
        animDirt.Hide(true);
        FadeSprite.Do(animScoop, EZAnimation.ANIM_MODE.By, new Color(1f,1f,1f,1f), new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, FadingOutScoopFinished);
    }

    /// <summary>
    /// Runs about 3.5 s: after 1 s the tongs play "jepit", after 1 s more the meat moves toward
    /// (180, 90) over 1 s keeping its z, and 0.5 s later, partway through the move, the meat and
    /// tongs are hidden and the tongs animation stops.
    /// </summary>
    IEnumerator WaitMeatAwhile()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < popUpButton.Length; i++)
        {
            if (popUpButton[i].name == "AnimTongs")
            {
                var objCheck = popUpButton[i] as UIButtonMelvato;
                objCheck.playAnimCode("jepit");
                break;
            }
        }

        yield return new WaitForSeconds(1f);
        for (int i = 0; i < popUpButton.Length; i++)
        {
            if (popUpButton[i].name == "meat")
            {
                AnimatePosition.Do(popUpButton[i].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(180f, 90f, popUpButton[i].transform.localPosition.z), EZAnimation.linear, 1f, 0f, null, null);
                break;
            }
        }

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < popUpButton.Length; i++)
        {
            if (popUpButton[i].name == "meat")
            {
                popUpButton[i].Hide(true);
            }
            else if (popUpButton[i].name == "tongs")
            {
                popUpButton[i].Hide(true);
            }
            else if (popUpButton[i].name == "AnimTongs")
            {
                popUpButton[i].GetComponent<Animation>().Stop();
            }
        }

        // tongs2 is still Obtained only after the first pair was used. The animated tongs are then
        // renamed tongs2 and added to the inventory for NeedTong.
        if (_GameSaveLoad.GameData().itemState.tongs2.itemState == ItemState.Obtained)
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "AnimTongs")
                {
                    popUpButton[i].name = "tongs2";
                    interfaceController.GetItem(popUpButton[i], "NeedTong");
                    _GameSaveLoad.GameData().itemState.tongs2.useFor = "NeedTong";
                    _GameSaveLoad.Save();
                }
            }
        }

        ClosePopUp();

        // A temporary meat instance at x = -300 is built only to pass to GetItem and is destroyed
        // straight after; the meat state is written and saved again here.
        UIButton item_meat = Instantiate(Resources.Load("Inventory Item/item_meat", typeof(UIButton)), new Vector3(-300f, 0f, 0f), Quaternion.identity) as UIButton;
        item_meat.name = "meat";
        interfaceController.GetItem(item_meat, "tableAnnie");
        _GameSaveLoad.GameData().itemState.meat.itemState = ItemState.Obtained;
        _GameSaveLoad.GameData().itemState.meat.useFor = "tableAnnie";
        _GameSaveLoad.Save();
        Destroy(item_meat.gameObject);
        Resources.UnloadUnusedAssets();

        // Returns control, resets the cursor and hides the barbecue pop-up, since the meat is
        // gone.
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;

        for (int i = 0; i < popUp.Length; i++)
        {
            if (popUp[i].name == "PopUp BBQ")
            {
                popUp[i].Hide(true);
                break;
            }
        }
    }
}
