/*
 * Runs one point-and-click scene in which inventory items are dropped onto scene objects, each
 * result is written to the saved game data, and the scene rebuilds its look from that data.
 * SetDelegate reads the saved item states to restore frames, collider shapes and which hotspots
 * react to hover and drop, then starts WaitEndOfFrame, which plays a ghost sequence on the first
 * visit. Clicks arrive at CheckDropItem, which hands them to DropEvent while an item is being
 * dragged and otherwise only shows a comment. DropEvent starts animations and coroutines whose
 * completion callbacks later unlock input or hand out items. Update moves the camera according to
 * the shared sequence field, which the coroutines set: 400 zooms in, 500 zooms out, 0 idles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene3 : SceneBase {
    /// <summary>
    /// Once the wrench rag is used, this goes to frame 3, gets a larger collider and is renamed
    /// "brokenRearGlass", which changes the branch of CheckDropItem that handles clicks on it.
    /// </summary>
    public UIButtonMelvato rearGlass;
    public UIButton leatherSeat;
    /// <summary>
    /// Plays the cutting animation, and frame 3 is its end state, restored when the cutter is
    /// Used2; EnableInput passes it to GetItem, whose seat branch matches only the name
    /// "leatherseat".
    /// </summary>
    public UIButtonMelvato animLeatherSeat;
    public UIButton animCutter;
    /// <summary>
    /// Active only while the glass steps through its breaking frames in SetFrameAnimRearGlass.
    /// </summary>
    public GameObject kacaParticle;
    public UIButton animWrenchRag;
    public PackedSprite annie;
    /// <summary>
    /// Turned off in PreviousScene on a first visit and turned back on near the end of
    /// WaitAWhileForZoomOut.
    /// </summary>
    public GameObject eventObj;

    public override void SetGameMode()
    {
        base.SetGameMode();
    }

    public override void PreviousScene()
    {
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 3";

        // While the first-visit flag is still set, eventObj stays off until the ghost sequence
        // turns it on again.
        if (_GameSaveLoad.GameData().firstTimeScene3)
            eventObj.SetActive(false);
    }

    public override void SetCursorOrShowTextMode(string name)
    {
        // Only these two hotspot names change the cursor and text; any other name changes nothing.
        if (name == "Up Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("Collision");
        }

        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("driver_seat");
        }
    }

    public override void CheckDropItem(IUIObject obj)
    {
        // A non-null objToDrag means an inventory item is being dropped; otherwise the click is a
        // plain look and only produces a comment.
        if (interfaceController.objToDrag != null)
        {
            DropEvent((UIButton)obj);
        }
        else
        {
            if (obj.name == "leatherseat")
            {
                UIButtonMelvato t = (UIButtonMelvato)obj;

                // Only frame 0 gives a comment; once cut, the seat rests on a later frame and
                // clicks on it stay silent.
                if (t.GetCurrentFrame() == 0) // State: utuh
                {
                    if (_GameSaveLoad.GameData().itemState.wrenchRag.itemState == ItemState.Used1)
                        showComment.ShowComment("leatherseat_cutter");     // Setelah memakai lap kunci roda
                    else
                        showComment.ShowComment("leatherseat_without_cutter");
                }
            }
            else if (obj.name == "Rear Glass")
            {
                showComment.ShowComment("rear_glass_without_wrench_rag");
                interfaceController.UpdateJournal(2);
            }
            else if (obj.name == "brokenRearGlass")
            {
                // After the seat covers the glass (Used1), clicking the broken glass shows
                // nothing.
                if (_GameSaveLoad.GameData().itemState.leatherSeat.itemState != ItemState.Used1)
                    showComment.ShowComment("broken_glass_without_leatherseat");
            }
        }
    }

    public override void DropEvent(UIButton obj)
    {
        string objName = string.Empty;
        UIButton button = null;

        objName = obj.name;
        // The dragged item is read from obj.Data; its lowercased name picks a branch below, and
        // any other item goes to the base handler.
        button = obj.Data as UIButton;

        if (objName == obj.name)
        {
            if (button.name.ToLower() == "item_cutter")
            {
                // Input stays locked until EnableInput runs when animLeatherSeat finishes, which
                // is at least 4.5 seconds later because of SetFrameAnimLeatherSeat.
                HintSystem.RemoveThisHint("Scene 3,leatherseat,");
                UIManager.instance.LockInput();
                animCutter.Hide(false);
                animCutter.GetComponent<Animation>().playAutomatically = true;
                animCutter.GetComponent<Animation>().Play();
                // The seat is added to the inventory and saved before the animation ends, so a
                // reload partway through finds the seat collected and the cutter Used2.
                _GameSaveLoad.GameData().itemState.leatherSeat.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.leatherSeat.useFor = "brokenRearGlass";
                _GameSaveLoad.GameData().itemCollected = Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_leatherseat");
                StartCoroutine(SetFrameAnimLeatherSeat());
                _GameSaveLoad.GameData().itemState.cutter.itemState = ItemState.Used2;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(button);
                CustomCursor.HideCursor(true);
                // Removing these stops further hover and drop on the seat; on reload, SetDelegate
                // skips registering them when the cutter is Used2.
                animLeatherSeat.RemoveInputDelegate(CheckOverDropItem);
                animLeatherSeat.RemoveValueChangedDelegate(CheckDropItem);
                RefreshBlink();
            }
            else if (button.name.ToLower() == "item_wrench_rag_result")
            {
                // Input stays locked until HideAnimWrenchRag runs after the final fade, about 1.83
                // + 0.92 + 0.91 + 0.5 + 0.5 = 4.66 seconds later.
                HintSystem.RemoveThisHint("Scene 3,Rear Glass,");
                UIManager.instance.LockInput();
                animWrenchRag.Hide(false);
                animWrenchRag.GetComponent<Animation>().playAutomatically = true;
                animWrenchRag.GetComponent<Animation>().Play();
                StartCoroutine(SetFrameAnimRearGlass());
                // This branch calls no Save itself, so the new state is stored by the next Save
                // call in the scene.
                _GameSaveLoad.GameData().itemState.wrenchRag.itemState = ItemState.Used1;
                interfaceController.UsedItem(button);
                CustomCursor.HideCursor(true);
                RefreshBlink();
            }
            else if (button.name.ToLower() == "item_leatherseat")
            {
                // The seat fades in over 0.2 seconds, and the fade's completion calls
                // ShowNextLocation, which shows Up Location and enables its collider.
                HintSystem.RemoveThisHint("Scene 3,brokenRearGlass,");
                interfaceController.PlaySFX("S3_UseLeatherSeat");
                _GameSaveLoad.GameData().itemState.leatherSeat.itemState = ItemState.Used1;
                leatherSeat.Hide(false);
                interfaceController.UsedItem(button);
                FadeSprite.Do(leatherSeat, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.2f, 0f, null, ShowNextLocation);
                // Matches SetDelegate, which gives rearGlass no hover delegate once the seat is
                // Used1.
                rearGlass.RemoveInputDelegate(CheckOverDropItem);
                RefreshBlink();
            }
            else
                base.DropEvent(obj);
        }
    }

    public override void GetItem(IUIObject obj)
    {
        // Pickups are ignored while an item is being dragged.
        if (interfaceController.objToDrag != null)
        {
            return;
        }

        base.GetItem(obj);
        itemToGetNow = (UIButton)obj;
        // Disabling the collider first stops a second click from picking up the same item during
        // the fade.
        itemToGetNow.GetComponent<BoxCollider>().enabled = false;
        if (obj.name.ToLower() == "rag")
        {
            HintSystem.RemoveThisHint("Scene 3,rag,");
            // The same string is both the dialogue key passed to interfaceController.GetItem and
            // the rag's useFor target.
            string tempDialogue = "item_wrench";
            interfaceController.GetItem(itemToGetNow, tempDialogue);
            FadeSprite.Do(itemToGetNow, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0f, null, HideItem);
            _GameSaveLoad.GameData().itemState.rag.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.rag.useFor = tempDialogue;
            RefreshBlink();
        }
        else if (obj.name.ToLower() == "leatherseat")
        {
            // The seat's target is "brokenRearGlass", the name rearGlass takes after the wrench
            // rag is used.
            string tempDialogue = "brokenRearGlass";
            interfaceController.GetItem(itemToGetNow, tempDialogue);
            _GameSaveLoad.GameData().itemState.leatherSeat.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.leatherSeat.useFor = tempDialogue;
            RefreshBlink();
        }

        // Save runs for every pickup that passes the drag check, including names that match
        // neither branch.
        _GameSaveLoad.Save();
    }

    public override void SetDelegate()
    {
        base.SetDelegate();

        // The rag is unhidden only while its state is still Available.
        if (_GameSaveLoad.GameData().itemState.rag.itemState == ItemState.Available)
        {
            for (int i = 0; i < itemToGet.Length; i++)
            {
                if (itemToGet[i].name == "rag")
                {
                    itemToGet[i].Hide(false);
                    break;
                }
            }
        }

        if (_GameSaveLoad.GameData().itemState.cutter.itemState == ItemState.Used2)
        {
            animLeatherSeat.gotoAndStop(3);
        }

        // Up Location is shown only after the seat covers the glass; otherwise its collider is
        // disabled so it cannot be clicked.
        if (_GameSaveLoad.GameData().itemState.leatherSeat.itemState == ItemState.Used1)
        {
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i].name == "Up Location")
                {
                    nextLocation[i].Hide(false);
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < nextLocation.Length; i++)
            {
                if (nextLocation[i].name == "Up Location")
                {
                    nextLocation[i].GetComponent<BoxCollider>().enabled = false;
                    break;
                }
            }
        }

        if (_GameSaveLoad.GameData().itemState.wrenchRag.itemState == ItemState.Used1)
        {
            // The collider center and size match the ones HideAnimWrenchRag sets, and the rename
            // sends later clicks to the brokenRearGlass branch.
            rearGlass.gotoAndStop(3);
            rearGlass.GetComponent<BoxCollider>().center = new Vector3(70, 225, 0);
            rearGlass.GetComponent<BoxCollider>().size = new Vector3(800, 300, 1);
            rearGlass.name = "brokenRearGlass";
        }

        if (_GameSaveLoad.GameData().itemState.leatherSeat.itemState == ItemState.Used1)
        {
            leatherSeat.Hide(false);
            // ShowNextLocation also enables the Up Location collider.
            ShowNextLocation();
        }

        if (_GameSaveLoad.GameData().itemState.cutter.itemState != ItemState.Used2)
        {
            animLeatherSeat.SetInputDelegate(CheckOverDropItem);
            animLeatherSeat.SetValueChangedDelegate(CheckDropItem);
        }

        // rearGlass gets a hover handler while the seat is Available or Obtained but not after
        // Used1, and a click handler in every case.
        if (_GameSaveLoad.GameData().itemState.leatherSeat.itemState == ItemState.Available)
        {
            rearGlass.SetInputDelegate(CheckOverDropItem);
            rearGlass.SetValueChangedDelegate(CheckDropItem);
        }
        else
        {
            if (_GameSaveLoad.GameData().itemState.leatherSeat.itemState != ItemState.Used1)
                rearGlass.SetInputDelegate(CheckOverDropItem);

            rearGlass.SetValueChangedDelegate(CheckDropItem);
        }

        // The first-visit check is put off until the end of the current frame.
        StartCoroutine(WaitEndOfFrame());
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
    }

    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
    {
        base.PopUpPanelFinish(panel, transision);
    }

    public override void RemovePopUpDelegate()
    {
        base.RemovePopUpDelegate();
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
        // Bottom goes back to Scene 2, Up goes on to Scene 4 after fading the ambience, and any
        // other name loads nothing.
        if (name == "Bottom Location")
        {
            loadName = "Scene 2";
            Application.LoadLevel(loadName);
        }
        else if (name == "Up Location")
        {
            GameObject.Find("Prefab_Ambience").GetComponent<Ambience>().FadeAudioOff();
            loadName = "Scene 4";
            Application.LoadLevel(loadName);
        }
    }

    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);
    }

    /// <summary>
    /// Runs when annie's animation completes and starts the timed zoom-out.
    /// </summary>
    void DisableAnnie(SpriteBase anim)
    {
        annie.Hide(true);
        StartCoroutine(WaitAWhileForZoomOut());
    }

    /// <summary>
    /// Adapts the fade's completion callback to the parameterless ShowNextLocation.
    /// </summary>
    void ShowNextLocation(EZAnimation anim)
    {
        anim.nullifySprite();
        ShowNextLocation();
    }

    void ShowNextLocation()
    {
        for (int i = 0; i < nextLocation.Length; i++)
        {
            if (nextLocation[i].name == "Up Location")
            {
                nextLocation[i].Hide(false);
                nextLocation[i].GetComponent<BoxCollider>().enabled = true;
                break;
            }
        }
    }

    /// <summary>
    /// Last step of the wrench rag chain, which restores the cursor and unlocks the input that
    /// DropEvent locked.
    /// </summary>
    void HideAnimWrenchRag(EZAnimation anim)
    {
        anim.nullifySprite();
        rearGlass.GetComponent<BoxCollider>().center = new Vector3(70, 225, 0);
        rearGlass.GetComponent<BoxCollider>().size = new Vector3(800, 300, 1);
        animWrenchRag.Hide(true);
        CustomCursor.HideCursor(false);
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        UIManager.instance.UnlockInput();
    }

    void EnableInput(SpriteBase sprite)
    {
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
        GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
        // Hands the cut seat to GetItem; because objToDrag must be null there, this pickup happens
        // only when no item is being dragged.
        GetItem(animLeatherSeat);
    }

    void HideItem(EZAnimation anim)
    {
        anim.nullifySprite();
        itemToGetNow.Hide(true);
    }

    IEnumerator WaitEndOfFrame()
    {
        yield return new WaitForEndOfFrame();

        // The flag is cleared and saved before the ghost plays, so a reload during the sequence
        // does not replay it.
        if (_GameSaveLoad.GameData().firstTimeScene3)
        {
            UIManager.instance.LockInput();
            Screen.lockCursor = true;
            CustomCursor.HideCursor(true);
            _GameSaveLoad.GameData().firstTimeScene3 = false;
            _GameSaveLoad.Save();
            annie.gameObject.SetActive(true);
            annie.Hide(false);
            // Runs in this order: WaitGhostAWhile, then annie's animation, then DisableAnnie, then
            // WaitAWhileForZoomOut, which unlocks input and cursor.
            StartCoroutine(WaitGhostAWhile());
        }
    }

    IEnumerator WaitAWhileForZoomOut()
    {
        yield return new WaitForSeconds(0.2f);
        showStaticComment.ShowStaticComment("scene3_annie");
        // Setting 500 replaces any zoom-in still running in Update with the zoom-out.
        sequence = 500;
        UIManager.instance.UnlockInput();
        Screen.lockCursor = false;
        CustomCursor.HideCursor(false);
        yield return new WaitForSeconds(1f);
        eventObj.SetActive(true);
        FadeSpriteAlpha.Do(animLeatherSeat, EZAnimation.ANIM_MODE.FromTo, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), EZAnimation.linear, 0.5f, 0f, null, nullSprite);
    }

    IEnumerator WaitGhostAWhile()
    {
        yield return new WaitForSeconds(0.5f);
        interfaceController.PlaySFX("S3_GhostAppear");
        // The zoom-in starts 0.5 seconds in, and annie's animation starts 1 second after that.
        sequence = 400;
        yield return new WaitForSeconds(1f);
        annie.SetAnimCompleteDelegate(DisableAnnie);
        annie.PlayAnim(0);
    }

    IEnumerator SetFrameAnimLeatherSeat()
    {
        yield return new WaitForSeconds(4.5f);
        interfaceController.PlaySFX("S3_Get_LeatherSeat");
        animLeatherSeat.SetAnimCompleteDelegate(EnableInput);
        animLeatherSeat.playAnimCode(0);
    }

    IEnumerator SetFrameAnimRearGlass()
    {
        // The glass reaches frame 1 at 1.83 seconds, frame 2 at 2.75, frame 3 at 3.66, and the rag
        // fade starts at 4.16.
        yield return new WaitForSeconds(1.83f);
        kacaParticle.SetActive(true);
        rearGlass.gotoAndStop(1);
        yield return new WaitForSeconds(0.92f);
        rearGlass.gotoAndStop(2);
        yield return new WaitForSeconds(0.91f);
        rearGlass.gotoAndStop(3);
        yield return new WaitForSeconds(0.5f);
        FadeSprite.Do(animWrenchRag, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0f, null, HideAnimWrenchRag);
        kacaParticle.SetActive(false);
        // The rename takes effect only here, so until the chain ends, clicks still use the "Rear
        // Glass" branch.
        rearGlass.name = "brokenRearGlass";
    }

    void Update()
    {
        // The coroutines set sequence, and each nonzero case runs every frame until its end test
        // sets it back to 0.
        switch (sequence)
        {
            case 0:
                break;

            case 400:
                // At 60 fps the factor 3 * deltaTime moves the camera about 5% of the remaining
                // distance each frame, while the field of view drops 40 per second, clamped at 23.
                userInterface.mainCam.transform.localPosition = Vector3.Lerp(userInterface.mainCam.transform.localPosition, new Vector3(90, 170, -10), 3 * Time.deltaTime);
                userInterface.mainCam.fieldOfView -= 40 * Time.deltaTime;

                if (userInterface.mainCam.fieldOfView < 23)
                    userInterface.mainCam.fieldOfView = 23;
                if (userInterface.mainCam.transform.localPosition == new Vector3(80, 180, -10))
                {
                    userInterface.mainCam.fieldOfView = 23;
                    sequence = 0;
                }

                break;

            case 500:
                // At 60 fps the factor 7 * deltaTime covers about 12% of the remaining distance
                // each frame; Unity's Vector3 equality is approximate, so the end test below
                // passes once the camera is close enough.
                userInterface.mainCam.transform.localPosition = Vector3.Lerp(userInterface.mainCam.transform.localPosition, new Vector3(0, 0, -10), 7 * Time.deltaTime);
                userInterface.mainCam.fieldOfView += 40 * Time.deltaTime;

                if (userInterface.mainCam.fieldOfView > 43)
                    userInterface.mainCam.fieldOfView = 43;
                if (userInterface.mainCam.transform.localPosition == new Vector3(0, 0, -10))
                {
                    userInterface.mainCam.fieldOfView = 43;
                    interfaceController.UpdateJournal(2);
                    // Tutorial "7" is tracked at index 6 of tutoDone and is shown only if it is
                    // not done.
                    if (!_GameSaveLoad.GameData().tutoDone[6])
                        CallTutorial("7");
                    sequence = 0;
                }

                break;
        }
    }
}
