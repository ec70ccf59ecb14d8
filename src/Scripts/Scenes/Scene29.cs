/*
 * Runs a barn-exterior scene with three zoom popups. Dropping item_hammer3 on the glass reveals
 * dullaxe and glass_cutter and grants hammer4. Using the padlock key on the wooden box opens the
 * way to the RubberTires minigame, and dropping rubberbelt and treadle (in either order) and then
 * dullaxe on the sharpening stone turns the dull axe into axe. PreviousScene binds the fields
 * through GameObject.Find and rebuilds visibility from the saved itemState and from the minigame
 * flags in GlobalDefines. CheckDropItem routes clicks and drops by object name to comments, scene
 * loads or DropEvent. DropEvent saves state, locks input and starts a fade whose callback or
 * coroutine unlocks input later. SetPopUpDelegate and RemovePopUpDelegate wire and unwire drop
 * targets for whichever popup is open, chosen by the name of the popup's manager object.
 */
#region
using System.Collections;
using ULib;
using UnityEngine;
#endregion

public class Scene29 : SceneBase {
    /// <summary>
    /// Shown in place of the wooden box once the padlock key is Used1. A click on it sets the
    /// minigame flags in GlobalDefines and loads the RubberTires minigame.
    /// </summary>
    public UIButton mgRubberBelt; //Rubber Belt minigame
    /// <summary>
    /// item_Treadle and item_RubberBelt are the sprites faded in on the sharpening stone once the
    /// matching item has been dropped there.
    /// </summary>
    public UIButton item_DullAxe, item_Treadle, item_RubberBelt;

    //item obtained
    public ParticleEmitter parAxe; //kayu
    /// <summary>
    /// Emits only for the two frames of the glass-break sequence in WaitAnimHammer.
    /// </summary>
    public ParticleEmitter parHammer; //particle
    /// <summary>
    /// Made visible and clickable in PreviousScene only when the save flags and the hidden state of
    /// rope or scoop allow entry.
    /// </summary>
    public UIButton hogBarn;

    //Location Object
    //-~Anim Object~-
    protected UIButton animHammer; //Anim Hammer
    /// <summary>
    /// Drop target for item_hammer3. WaitAnimHammer steps it to frames 1 and 2 and then hides it.
    /// </summary>
    protected UIButtonMelvato animBreakGlass;
    /// <summary>
    /// Scene trigger for the Axe popup. It is hidden once both dullaxe and glass_cutter have left
    /// the Hidden state.
    /// </summary>
    protected UIButton popUpAxe;

    //-~PopUp Locked Object~-
    protected UIButton needDullAxe;

    /// <summary>
    /// The Need* buttons stay on screen until their item is consumed. DropEvent then hides them and
    /// removes their handlers.
    /// </summary>
    protected UIButton needRubberBelt;
    protected UIButton needTreadle;
    protected UIButton needPadlockKey;
    /// <summary>
    /// Bound to the object named "AnimPadlockKey". It is the key sprite that fades in after the
    /// padlock key is dropped.
    /// </summary>
    protected UIButton item_PadlockKey;

    //-~Item Object~-
    protected UIButton item_axe;

    //-~Object~-
    //PopUp WoodenBox
    protected UIButton box_with_axe, box_without_axe;

    /// <summary>
    /// Scene trigger for the wooden box popup. It gives way to mgRubberBelt once the padlock key is
    /// used.
    /// </summary>
    protected UIButton popUpWoodenBox;

    //PopUp Sharpening Stone
    protected UIButton popUpSharpeningStone;

    public override void SetGameMode() {
        base.SetGameMode();
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so every object named in these lookups must be
    /// active when this method runs. Otherwise GetComponent is called on null and throws. After
    /// binding, the method sets visibility from saved state in three independent blocks.
    /// </summary>
    public override void PreviousScene() {
        //transit to previous scene
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 29";

        //assign objects
        animHammer = GameObject.Find("AnimHammer").GetComponent<UIButton>();
        animBreakGlass = GameObject.Find("AnimBreakGlass").GetComponent<UIButtonMelvato>();
        popUpAxe = GameObject.Find("PopUp Axe").GetComponent<UIButton>();

        needDullAxe = GameObject.Find("NeedDullAxe").GetComponent<UIButton>();
        needRubberBelt = GameObject.Find("NeedRubberBelt").GetComponent<UIButton>();
        needTreadle = GameObject.Find("NeedTreadle").GetComponent<UIButton>();
        needPadlockKey = GameObject.Find("NeedPadlockKey").GetComponent<UIButton>();
        item_PadlockKey = GameObject.Find("AnimPadlockKey").GetComponent<UIButton>();

        item_axe = GameObject.Find("axe").GetComponent<UIButton>();
        box_with_axe = GameObject.Find("Box_With_Axe").GetComponent<UIButton>();
        box_without_axe = GameObject.Find("Box_Without_Axe").GetComponent<UIButton>();
        popUpWoodenBox = GameObject.Find("PopUp WoodenBox").GetComponent<UIButton>();
        popUpSharpeningStone = GameObject.Find("PopUp Sharpening Stone").GetComponent<UIButton>();

        //if satisfy condition show HOG Barn
        if (_GameSaveLoad.GameData().triggerOpenWoodRetainingScene31) {
            // HOG Barn is shown while rope is still Hidden. Failing that, it is shown when the
            // Hans dialog flag is set and scoop is Hidden. Example: the wood flag is true, rope is
            // Obtained, the Hans flag is true and scoop is Hidden, so it is shown. If the Hans
            // flag is false instead, nothing here changes it.
            if (_GameSaveLoad.GameData().itemState.rope.itemState == ItemState.Hidden) {
                hogBarn.Hide(false);
                hogBarn.GetComponent<BoxCollider>().enabled = true;
                // The collider's hit area is set here to 250 by 250 with zero depth, so the
                // clickable size comes from this code, not from the scene.
                hogBarn.GetComponent<BoxCollider>().size = new Vector3(250, 250, 0);
                // Set rather than Add assigns a single handler, so entering the scene again
                // replaces the handlers instead of adding another copy.
                hogBarn.SetInputDelegate(ChangeCursor);
                hogBarn.SetValueChangedDelegate(CheckDropItem);

                //show particle
                ShowParticleHOGSparkle(true);
            } else if (_GameSaveLoad.GameData().triggerDialogHans1Scene33) {
                if (_GameSaveLoad.GameData().itemState.scoop.itemState == ItemState.Hidden) {
                    hogBarn.Hide(false);
                    hogBarn.GetComponent<BoxCollider>().enabled = true;
                    hogBarn.GetComponent<BoxCollider>().size = new Vector3(250, 250, 0);
                    hogBarn.SetInputDelegate(ChangeCursor);
                    hogBarn.SetValueChangedDelegate(CheckDropItem);

                    //show particle
                    ShowParticleHOGSparkle(true);
                }
            }
        }

        //handle item condition
#region PopUp Sharpening Stone
        if (_GameSaveLoad.GameData().itemState.dullaxe.itemState != ItemState.Hidden &&
            _GameSaveLoad.GameData().itemState.glassCutter.itemState != ItemState.Hidden) {
            // With both dullaxe and glass_cutter taken, the Axe popup has nothing left, so its
            // trigger is hidden. GetItem applies the same rule when the second item is picked up.
            popUpAxe.Hide(true);
        }

        // The box only appears after the glass break. Example: hammer3 is Used1 and dullaxe is
        // still Hidden, so the box is shown with the axe. Once dullaxe has been taken, the empty
        // box is shown.
        if (_GameSaveLoad.GameData().itemState.hammer3.itemState == ItemState.Used1) {
            if (_GameSaveLoad.GameData().itemState.dullaxe.itemState == ItemState.Hidden) {
                box_with_axe.Hide(false);
            } else {
                box_without_axe.Hide(false);
            }
        }
#endregion

#region Wooden box
        //if condition for MG RubberTires
        if (GlobalDefines.Instance.ENTER_MG) {
            // ENTER_MG is cleared first, so a later load of this scene does not process the same
            // minigame return twice. The belt is only granted when the name matches "MG
            // RubberTires" and FINISH_MG is set. Any other return just clears the flag.
            GlobalDefines.Instance.ENTER_MG = false;
            if (GlobalDefines.Instance.NAME_OF_MG == "MG RubberTires") {
                if (GlobalDefines.Instance.FINISH_MG) {
                    GlobalDefines.Instance.FINISH_MG = false;
                    //add rubber belt
                    UIButton obj =
                        Instantiate(Resources.Load("Inventory Item/item_rubberbelt", typeof(UIButton)), new Vector3(0f, 0f, 0f),
                                    Quaternion.identity) as UIButton;
                    // A temporary prefab instance is handed to interfaceController.GetItem. Its
                    // name and the "NeedRubberBelt" tag tie it to the drop target on the
                    // sharpening stone.
                    obj.name = "rubberbelt";
                    interfaceController.GetItem(obj, "NeedRubberBelt");

                    //save game
                    _GameSaveLoad.GameData().itemState.rubberbelt.itemState = ItemState.Obtained;
                    _GameSaveLoad.GameData().itemState.rubberbelt.useFor = "NeedRubberBelt";
                    _GameSaveLoad.Save();
                    // The temporary instance is destroyed once the item is registered and the
                    // state is saved.
                    Destroy(obj.gameObject);

                    //remove hint
                    HintSystem.RemoveThisHint("Scene 29,MiniGame RubberTires,");
                }
            }
        }
        // When the key is Used1, the wooden box trigger is swapped for the minigame button.
        // Handlers are assigned here only while rubberbelt is still Hidden, so after the belt is
        // won this code leaves the button without them.
        if (_GameSaveLoad.GameData().itemState.padlockKey.itemState == ItemState.Used1) {
            popUpWoodenBox.Hide(true);
            mgRubberBelt.Hide(false);
            if (_GameSaveLoad.GameData().itemState.rubberbelt.itemState == ItemState.Hidden) {
                mgRubberBelt.SetInputDelegate(ChangeCursor);
                mgRubberBelt.SetValueChangedDelegate(CheckDropItem);
            }
        } else {
            // Before the key is used, only the wooden box trigger is shown.
            popUpWoodenBox.Hide(false);
            mgRubberBelt.Hide(true);
        }
#endregion

#region Sharpening Stone
        // Once the axe is Obtained or further along, the sharpening stone popup has no purpose, so
        // its trigger stays hidden.
        if (_GameSaveLoad.GameData().itemState.axe.itemState != ItemState.Hidden) {
            popUpSharpeningStone.Hide(true);
        }
#endregion
    }

    public override IEnumerator LoadAllSound() {
        return base.LoadAllSound();
    }

    //change cursor or show text while mouse over
    public override void SetCursorOrShowTextMode(string name) {
        // Each name is tested in its own if. The names differ, so at most one branch runs. Names
        // not listed leave CURSOR_STATUS as it was.
        if (name == "Bottom Location") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("farmhouse_barn_outside");
        }
        if (name == "PopUp Axe" || name == "PopUp Sharpening Stone" || name == "MiniGame RubberTires" ||
            name == "PopUp WoodenBox") {
            // These four names only switch to the zoom cursor. No text is shown for them.
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
        if (name == "HOG Barn") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
            showText.ShowTextBox("hog_barn");
        }
        // This name gets the down cursor without any text.
        if (name == "Prevent PopUp Click") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
    }

    /// <summary>
    /// The base handler runs first. Then the object is dispatched by name. Each Need target and the
    /// glass show a comment when clicked with nothing held (objToDrag null), and otherwise hand the
    /// held item to DropEvent.
    /// </summary>
    public override void CheckDropItem(IUIObject obj) {
        base.CheckDropItem(obj);
        if (obj.name == "HOG Barn") {
            // Entry is allowed while either rope or scoop is Hidden, and only when nothing is
            // being dragged.
            if (_GameSaveLoad.GameData().itemState.rope.itemState == ItemState.Hidden ||
                _GameSaveLoad.GameData().itemState.scoop.itemState == ItemState.Hidden) {
                //check if have object to drag
                if (interfaceController.objToDrag == null) {
                    LoadLevel(obj);
                }
            }
        } else if (obj.name == "MiniGame RubberTires") {
            if (interfaceController.objToDrag == null) {
                // These GlobalDefines values outlive the scene load. PreviousScene reads ENTER_MG,
                // NAME_OF_MG and FINISH_MG on return to grant the rubber belt.
                GlobalDefines.Instance.ENTER_MG = true;
                GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
                GlobalDefines.Instance.NAME_OF_MG = "MG RubberTires";
                LoadLevel(mgRubberBelt, true);
            }
        } else if (obj.name == "AnimBreakGlass") {
            if (interfaceController.objToDrag == null) {
                showComment.ShowComment("glasses_without_hammer");
            } else {
                // The cast is needed because DropEvent reads the dragged item from the button's
                // Data field.
                DropEvent((UIButton)obj);
            }
        } else if (obj.name == "NeedDullAxe") {
            if (interfaceController.objToDrag == null) {
                showComment.ShowComment("sharpeningstone_without_dullaxe");
            } else {
                DropEvent((UIButton)obj);
            }
        } else if (obj.name == "NeedRubberBelt") {
            if (interfaceController.objToDrag == null) {
                showComment.ShowComment("sharpeningstone_without_rubberbelt");
            } else {
                DropEvent((UIButton)obj);
            }
        } else if (obj.name == "NeedTreadle") {
            if (interfaceController.objToDrag == null) {
                showComment.ShowComment("sharpeningstone_without_treadle");
            } else {
                DropEvent((UIButton)obj);
            }
        } else if (obj.name == "NeedPadlockKey") {
            if (interfaceController.objToDrag == null) {
                showComment.ShowComment("padlock_without_key");
            } else {
                DropEvent((UIButton)obj);
            }
        }
    }

    //called by CheckDropItem
    public override void DropEvent(UIButton obj) {
        //assign object name
        string objDropName = string.Empty;
        UIButton obj2 = null;

        //initiate active object
        objDropName = obj.name;
        // Data holds the button of the item dropped onto obj. Item names are compared in
        // lowercase. Every matched branch runs the same steps: play a sound, remove the hint,
        // unhook the target, lock input, save, consume the item and fade in a sprite whose
        // callback unlocks input later. It then returns before base.DropEvent.
        obj2 = obj.Data as UIButton;

        if (objDropName == obj.name) {
#region PopUp WoodenBox
            // The padlock key only appears here because the wooden box popup wires only
            // NeedPadlockKey to this handler.
            if (obj2.name.ToLower() == "item_padlock_key") {
                interfaceController.PlaySFX("S29_UseKey");
                //remove hint
                HintSystem.RemoveThisHint("Scene 29,NeedPadlockKey,PopUp WoodenBox");

                //hide item need & remove drop event
                needPadlockKey.Hide(true);
                // The handlers come off so the consumed target cannot take a second drop while the
                // fade runs.
                needPadlockKey.RemoveInputDelegate(CheckOverDropItem);
                needPadlockKey.RemoveValueChangedDelegate(CheckDropItem);

                //show item that obtained
                UIManager.instance.LockInput();

                //set game data
                _GameSaveLoad.GameData().itemState.padlockKey.itemState = ItemState.Used1;
                // State is saved before the animation starts, so the key counts as used even if
                // the scene changes mid-fade.
                _GameSaveLoad.Save();
                interfaceController.UsedItem(obj2);

                CustomCursor.HideCursor(true);
                item_PadlockKey.Hide(false);
                // Fades alpha from 0 to 1 over 0.5 seconds with no delay.
                // FadingInPadlockKeyFinished then waits 1 second before it closes the popup and
                // unlocks input.
                FadeSprite.Do(item_PadlockKey, EZAnimation.ANIM_MODE.RandomAcceleration, new Color(1f, 1f, 1f, 0f),
                              new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f,
                              null, FadingInPadlockKeyFinished);
                // The grandparent of the drop target is the popup manager object, whose name
                // SetPopUpDelegate also uses to tell popups apart.
                RefreshPopUpBlink(obj.transform.parent.parent.name);
                // The return keeps matched items away from base.DropEvent, which only handles
                // drops that match none of these names.
                return;
            }
#endregion

#region PopUp Axe
            else if (obj2.name.ToLower() == "item_hammer3") {
                //remove hint
                HintSystem.RemoveThisHint("Scene 29,AnimBreakGlass,PopUp Axe");

                //hide item need & remove drop event
                animBreakGlass.RemoveInputDelegate(CheckOverDropItem);
                animBreakGlass.RemoveValueChangedDelegate(CheckDropItem);

                //show item that obtained
                UIManager.instance.LockInput();

                //set game data
                _GameSaveLoad.GameData().itemState.hammer3.itemState = ItemState.Used1;
                // hammer4 is recorded and added to itemCollected now. FadingOutHammerFinished sets
                // the same state again and puts the item in the inventory when the animation ends.
                _GameSaveLoad.GameData().itemState.hammer4.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.hammer4.useFor = "ladderSyal";
                _GameSaveLoad.GameData().itemCollected =
                    Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_hammer4");
                _GameSaveLoad.Save();
                interfaceController.UsedItem(obj2);

                CustomCursor.HideCursor(true);
                animHammer.Hide(false);
                // The animation chain runs as follows: a 0.5 second fade-in, then
                // FadingInHammerFinished, then WaitAnimHammer with a 1.5 second wait and two 0.1
                // second frames, then a 0.5 second fade-out, then FadingOutHammerFinished. That is
                // about 2.7 seconds with input locked.
                animHammer.GetComponent<Animation>().Play();
                FadeSprite.Do(animHammer, EZAnimation.ANIM_MODE.RandomAcceleration, new Color(1f, 1f, 1f, 0f),
                              new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f,
                              null, FadingInHammerFinished);
                RefreshPopUpBlink(obj.transform.parent.parent.name);
                return;
            }
#endregion

#region PopUp Sharpening Stone
            else if (obj2.name.ToLower() == "item_dullaxe") {
                // The checks run in order, so when both are missing the rubber belt message wins.
                // These early returns happen before LockInput and UsedItem, so the dull axe stays
                // in the inventory.
                if (_GameSaveLoad.GameData().itemState.rubberbelt.itemState != ItemState.Used1) {
                    showStaticComment.ShowStaticComment("sharpeningstone_without_rubberbelt");
                    return;
                }
                if (_GameSaveLoad.GameData().itemState.treadle.itemState != ItemState.Used1) {
                    showStaticComment.ShowStaticComment("sharpeningstone_without_treadle");
                    return;
                }

                //remove hint
                HintSystem.RemoveThisHint("Scene 29,NeedDullAxe,PopUp Sharpening Stone");

                //hide item need & remove drop event
                needDullAxe.Hide(true);
                needDullAxe.RemoveInputDelegate(CheckOverDropItem);
                needDullAxe.RemoveValueChangedDelegate(CheckDropItem);

                //show item that obtained
                UIManager.instance.LockInput();

                //set game data
                _GameSaveLoad.GameData().itemState.dullaxe.itemState = ItemState.Used1;
                // The axe is recorded and collected here. GetItem sets the same state again when
                // WaitAnimRotate hands it item_axe.
                _GameSaveLoad.GameData().itemState.axe.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.axe.useFor = "NeedAxe";
                _GameSaveLoad.GameData().itemCollected =
                    Module.AddItem(_GameSaveLoad.GameData().itemCollected, "item_axe");
                _GameSaveLoad.Save();
                interfaceController.UsedItem(obj2);

                CustomCursor.HideCursor(true);
                item_axe.Hide(false);
                item_axe.GetComponent<Animation>().Play();
                // Turned off again by WaitAnimRotate after the 5 second sharpening wait.
                parAxe.emit = true;
                // This fade lasts 1 second. Its end callback does not start the rest of the
                // sequence.
                FadeSprite.Do(item_axe, EZAnimation.ANIM_MODE.RandomAcceleration, new Color(1f, 1f, 1f, 0f),
                              new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 1f, 0f,
                              null, nullSprite);
                // Called directly rather than as a fade callback, so the rotate animation, the
                // sound and the 5 second wait start at the same moment as the fade.
                FadingInDullAxeFinished();
                RefreshPopUpBlink(obj.transform.parent.parent.name);
                return;
            } else if (obj2.name.ToLower() == "item_rubberbelt") {
                // The rubber belt has no order check. Input is released when the 0.5 second fade
                // ends.
                interfaceController.PlaySFX("S29_UseRubberBelt");
                //remove hint
                HintSystem.RemoveThisHint("Scene 29,NeedRubberBelt,PopUp Sharpening Stone");

                //hide item need & remove drop event
                needRubberBelt.Hide(true);
                needRubberBelt.RemoveInputDelegate(CheckOverDropItem);
                needRubberBelt.RemoveValueChangedDelegate(CheckDropItem);

                //show item that obtained
                UIManager.instance.LockInput();

                //set game data
                _GameSaveLoad.GameData().itemState.rubberbelt.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(obj2);

                CustomCursor.HideCursor(true);
                item_RubberBelt.Hide(false);
                FadeSprite.Do(item_RubberBelt, EZAnimation.ANIM_MODE.RandomAcceleration, new Color(1f, 1f, 1f, 0f),
                              new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f,
                              null, ReleaseInputAndShowCursor);
                RefreshPopUpBlink(obj.transform.parent.parent.name);
                return;
            } else if (obj2.name.ToLower() == "item_treadle") {
                // The treadle works the same way as the belt. Both must be Used1 before the dull
                // axe is accepted.
                interfaceController.PlaySFX("S29_UseTreadle");
                //remove hint
                HintSystem.RemoveThisHint("Scene 29,NeedTreadle,PopUp Sharpening Stone");

                //hide item need & remove drop event
                needTreadle.Hide(true);
                needTreadle.RemoveInputDelegate(CheckOverDropItem);
                needTreadle.RemoveValueChangedDelegate(CheckDropItem);

                //show item that obtained
                UIManager.instance.LockInput();

                //set game data
                _GameSaveLoad.GameData().itemState.treadle.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(obj2);

                CustomCursor.HideCursor(true);
                item_Treadle.Hide(false);
                FadeSprite.Do(item_Treadle, EZAnimation.ANIM_MODE.RandomAcceleration, new Color(1f, 1f, 1f, 0f),
                              new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0.5f, 0f,
                              null, ReleaseInputAndShowCursor);
                RefreshPopUpBlink(obj.transform.parent.parent.name);
                return;
            }
#endregion
        }
        // Reached only when the dropped item matches none of the branches above.
        base.DropEvent(obj);
    }

    /// <summary>
    /// Pickups are ignored while an item is being dragged. useFor names the drop target or item
    /// each pickup is meant for. A name not matched below passes an empty useFor to
    /// interfaceController.GetItem.
    /// </summary>
    public override void GetItem(IUIObject obj) {
        //check if have object to drag
        if (interfaceController.objToDrag != null) {
            return;
        }

        base.GetItem(obj);

        UIButton objName = obj as UIButton;
        string useFor = string.Empty;
        // Taking the dull axe swaps the box sprite to the empty one. Example: glass_cutter is
        // taken first, and dullaxe is still Hidden, so the popup stays open. Then dullaxe is taken
        // while glassCutter is Obtained, so the popup closes and its trigger hides.
        if (obj.name == "dullaxe") {
            //remove hint
            HintSystem.RemoveThisHint("Scene 29,dullaxe,PopUp Axe");

            useFor = "NeedDullAxe";
            _GameSaveLoad.GameData().itemState.dullaxe.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.dullaxe.useFor = useFor;
            box_with_axe.Hide(true);
            box_without_axe.Hide(false);
            RefreshPopUpBlink(obj.transform.parent.parent.name);
            if (_GameSaveLoad.GameData().itemState.glassCutter.itemState != ItemState.Hidden) {
                popUpAxe.Hide(true);
                ClosePopUp();
            }
        } else if (obj.name == "glass_cutter") {
            //remove hint
            HintSystem.RemoveThisHint("Scene 29,glass_cutter,PopUp Axe");

            // Closes the Axe popup only if the dull axe was already taken. This mirrors the
            // dullaxe branch.
            useFor = "item_diamond";
            _GameSaveLoad.GameData().itemState.glassCutter.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.glassCutter.useFor = useFor;
            RefreshPopUpBlink(obj.transform.parent.parent.name);
            if (_GameSaveLoad.GameData().itemState.dullaxe.itemState != ItemState.Hidden) {
                popUpAxe.Hide(true);
                ClosePopUp();
            }
        } else if (obj.name == "axe") {
            // This branch is reached through WaitAnimRotate with item_axe after sharpening. The
            // axe then goes into the inventory tagged for "NeedAxe".
            useFor = "NeedAxe";
            _GameSaveLoad.GameData().itemState.axe.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.axe.useFor = useFor;
            RefreshPopUpBlink(obj.transform.parent.parent.name);
        }

        //add code on-drag & save
        interfaceController.GetItem(objName, useFor);
        // The picked button is hidden in the scene and the save happens after the inventory
        // update, so both branch changes and inventory are persisted together.
        objName.Hide(true);
        _GameSaveLoad.Save();
    }

    //Set Delegate
    public override void SetDelegate() {
        base.SetDelegate();
    }

    //Remove Delegate
    public override void RemoveDelegate() {
        base.RemoveDelegate();
    }

    //Show PopUp
    public override void ShowPopUp(IUIObject obj) {
        base.ShowPopUp(obj);
    }

    //called by Show PopUp
    public override void SetPopUpDelegate() {
        // Only popUpButton[0] is read to identify the open popup, by its grandparent's name, so
        // the array must not be empty. Each branch hides parts that are already spent and attaches
        // drop handlers only to targets still needed.
        base.SetPopUpDelegate();

        //check what is popup currently appear
        if (popUpButton[0].transform.parent.parent.name == "PopUp Axe Manager") {
            for (int i = 0; i < popUpButton.Length; i++) {
                // Once the glass is broken, the glass button is hidden. Otherwise it becomes a
                // drop target for the hammer.
                if (popUpButton[i].name == "AnimBreakGlass") {
                    if (_GameSaveLoad.GameData().itemState.hammer3.itemState == ItemState.Used1) {
                        popUpButton[i].Hide(true);
                    } else {
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                } else if (popUpButton[i].name == "AnimHammer") {
                    // Always hidden on open. It is only shown during the glass-break sequence.
                    popUpButton[i].Hide(true);
                } else if (popUpButton[i].name == "glass_cutter") {
                    // glass_cutter is visible only while it is not taken and the glass is broken.
                    // Example: glassCutter is Hidden but hammer3 is not Used1, so it is hidden. If
                    // hammer3 is Used1, it is shown. dullaxe below follows the same rule.
                    if (_GameSaveLoad.GameData().itemState.glassCutter.itemState != ItemState.Hidden) {
                        popUpButton[i].Hide(true);
                    } else {
                        if (_GameSaveLoad.GameData().itemState.hammer3.itemState != ItemState.Used1) {
                            popUpButton[i].Hide(true);
                        }
                    }
                } else if (popUpButton[i].name == "dullaxe") {
                    if (_GameSaveLoad.GameData().itemState.dullaxe.itemState != ItemState.Hidden) {
                        popUpButton[i].Hide(true);
                    } else {
                        if (_GameSaveLoad.GameData().itemState.hammer3.itemState != ItemState.Used1) {
                            popUpButton[i].Hide(true);
                        }
                    }
                }
            }
        } else if (popUpButton[0].transform.parent.parent.name == "PopUp Sharpening Stone Manager") {
            // The rotate animation is hidden on open. It is only visible during the 5 second
            // sharpening.
            GameObject.Find("AnimRotate").GetComponent<PackedSprite>().Hide(true);
            for (int i = 0; i < popUpButton.Length; i++) {
                // axe and item_dullaxe are always hidden on open. item_axe is faded in only during
                // the sharpening drop.
                if (popUpButton[i].name == "axe") {
                    popUpButton[i].Hide(true);
                } else if (popUpButton[i].name == "item_dullaxe") {
                    popUpButton[i].Hide(true);
                } else if (popUpButton[i].name == "item_rubberbelt") {
                    // The belt and treadle sprites stay visible only once that part is fitted,
                    // which is recorded as Used1.
                    if (_GameSaveLoad.GameData().itemState.rubberbelt.itemState != ItemState.Used1) {
                        popUpButton[i].Hide(true);
                    }
                } else if (popUpButton[i].name == "item_treadle") {
                    if (_GameSaveLoad.GameData().itemState.treadle.itemState != ItemState.Used1) {
                        popUpButton[i].Hide(true);
                    }
                } else if (popUpButton[i].name == "NeedTreadle") {
                    if (_GameSaveLoad.GameData().itemState.treadle.itemState != ItemState.Used1) {
                        // Hit areas differ per target: treadle 200 by 100, belt 300 by 200, dull
                        // axe 300 by 300, all with zero depth. They are enabled only while the
                        // part is still missing.
                        popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                        popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(200, 100, 0);
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                } else if (popUpButton[i].name == "NeedRubberBelt") {
                    if (_GameSaveLoad.GameData().itemState.rubberbelt.itemState != ItemState.Used1) {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                        popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(300, 200, 0);
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                } else if (popUpButton[i].name == "NeedDullAxe") {
                    // The target is wired while dullaxe is not Used1. DropEvent itself turns the
                    // axe away until the belt and treadle are fitted.
                    if (_GameSaveLoad.GameData().itemState.dullaxe.itemState != ItemState.Used1) {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                        popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(300, 300, 0);
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                }
            }
        } else if (popUpButton[0].transform.parent.parent.name == "PopUp WoodenBox Manager") {
            for (int i = 0; i < popUpButton.Length; i++) {
                if (popUpButton[i].name == "AnimPadlockKey") {
                    popUpButton[i].Hide(true);
                } else if (popUpButton[i].name == "NeedPadlockKey") {
                    // Wired with no state check, because once the key is used the wooden box
                    // trigger is hidden and this popup is not reached from the scene.
                    popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                    popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(200, 200, 0);
                    popUpButton[i].AddInputDelegate(CheckOverDropItem);
                    popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                }
            }
        }
    }

    //called by ShowPopUp
    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision) {
        base.PopUpPanelFinish(panel, transision);
    }

    //called by CloseButton, below
    public override void RemovePopUpDelegate() {
        // Mirrors SetPopUpDelegate with the same state tests, so handlers are removed only from
        // targets that were wired. Targets already consumed were unhooked in DropEvent. Colliders
        // are disabled again, except the glass collider, which this code does not change.
        base.RemovePopUpDelegate();

        //check what is popup currently appear
        if (popUpButton[0].transform.parent.parent.name == "PopUp Axe Manager") {
            for (int i = 0; i < popUpButton.Length; i++) {
                if (popUpButton[i].name == "AnimBreakGlass") {
                    if (_GameSaveLoad.GameData().itemState.hammer3.itemState != ItemState.Used1) {
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
            }
        } else if (popUpButton[0].transform.parent.parent.name == "PopUp Sharpening Stone Manager") {
            // Hides the rotate animation again in case the popup closes while it is showing.
            GameObject.Find("AnimRotate").GetComponent<PackedSprite>().Hide(true);
            for (int i = 0; i < popUpButton.Length; i++) {
                if (popUpButton[i].name == "NeedTreadle") {
                    if (_GameSaveLoad.GameData().itemState.treadle.itemState != ItemState.Used1) {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                } else if (popUpButton[i].name == "NeedRubberBelt") {
                    if (_GameSaveLoad.GameData().itemState.rubberbelt.itemState != ItemState.Used1) {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                } else if (popUpButton[i].name == "NeedDullAxe") {
                    if (_GameSaveLoad.GameData().itemState.dullaxe.itemState != ItemState.Used1) {
                        popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
            }
        } else if (popUpButton[0].transform.parent.parent.name == "PopUp WoodenBox Manager") {
            for (int i = 0; i < popUpButton.Length; i++) {
                if (popUpButton[i].name == "NeedPadlockKey") {
                    // Wiring happens without a state check on open, so the same unconditional undo
                    // is used on close.
                    popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                    popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                    popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                }
            }
        }
    }

    //called by Close PopUp
    public override void ClosePopUp() {
        base.ClosePopUp();
    }

    public override void ClickEvent(IUIObject obj) {
        base.ClickEvent(obj);
    }

    //change to next scene
    public override void LoadLevel(string name) {
        // The HOG and minigame names first call CallHOG or CallMG and then load the scene of the
        // same name. "Bottom Location" maps to "Scene 28". Any other name loads nothing.
        if (name == "HOG Barn") {
            CallHOG();
            loadName = "HOG Barn";
            Application.LoadLevel(loadName);
        } else if (name == "MiniGame RubberTires") {
            CallMG();
            loadName = name;
            Application.LoadLevel(loadName);
        }

        //change to previous location
        if (name == "Bottom Location") {
            loadName = "Scene 28";
            Application.LoadLevel(loadName);
        }
    }

    //change to next scene while drop random item area
    public override void PreventToNextLocation(IUIObject obj) {
        base.PreventToNextLocation(obj);
    }

    private void FadingInHammerFinished(EZAnimation anim) {
        StartCoroutine(WaitAnimHammer());
    }

    private void FadingOutHammerFinished(EZAnimation anim) {
        // Clears the faded sprite before input and the cursor are given back.
        anim.nullifySprite();
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);

        animHammer.Hide(true);

        // Uses the same temporary-instance pattern as the rubber belt in PreviousScene. The
        // instance exists only long enough to be registered and saved.
        UIButton obj =
            Instantiate(Resources.Load("Inventory Item/item_hammer4", typeof(UIButton)), Vector3.zero,
                        Quaternion.identity) as UIButton;
        obj.name = "hammer4";
        interfaceController.GetItem(obj, "ladderSyal");

        //save game
        _GameSaveLoad.GameData().itemState.hammer4.itemState = ItemState.Obtained;
        _GameSaveLoad.GameData().itemState.hammer4.useFor = "ladderSyal";
        _GameSaveLoad.Save();
        Destroy(obj.gameObject);
        // Passes a literal manager name, because this callback has no clicked object whose
        // grandparent could be read.
        RefreshPopUpBlink("PopUp Axe Manager");
    }

    //--------------------------------------------------------
    private void ReleaseInputAndShowCursor(EZAnimation anim) {
        // Shared end for the belt and treadle fades. It only releases the lock taken in DropEvent.
        anim.nullifySprite();
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    //--------------------------------------------------------
    private void FadingInDullAxeFinished() {
        // Starts the sharpening animation from its first animation. WaitAnimRotate stops and hides
        // it 5 seconds later.
        GameObject.Find("AnimRotate").GetComponent<PackedSprite>().Hide(false);
        GameObject.Find("AnimRotate").GetComponent<PackedSprite>().PlayAnim(0);
        interfaceController.PlaySFX("S29_SharpeningAxe");
        StartCoroutine(WaitAnimRotate());
    }

    //--------------------------------------------------------
    private void FadingInPadlockKeyFinished(EZAnimation anim) {
        // Clears the key sprite and then leaves the popup open for 1 more second through
        // WaitAWhileToClose.
        anim.nullifySprite();
        StartCoroutine(WaitAWhileToClose());
    }

    //-----------------------------------------------------
    //					Manager ICO Method
    //-----------------------------------------------------
    //wait sharpening stone
    private IEnumerator WaitAnimRotate() {
        // The 5 second wait matches the sharpening animation and sound. The popup is then closed,
        // its trigger hidden and the input lock from DropEvent released.
        yield return new WaitForSeconds(5f);

        parAxe.emit = false;
        GameObject.Find("AnimRotate").GetComponent<PackedSprite>().StopAnim();
        GameObject.Find("AnimRotate").GetComponent<PackedSprite>().Hide(true);
        GetItem(item_axe);
        ClosePopUp();
        popUpSharpeningStone.Hide(true);

        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
    }

    private IEnumerator WaitAnimHammer() {
        // After 1.5 seconds the glass shows frame 1 and then frame 2, 0.1 seconds apart, while
        // parHammer emits.
        yield return new WaitForSeconds(1.5f);

        parHammer.emit = true;
        animBreakGlass.gotoAndStop(1);
        yield return new WaitForSeconds(0.1f);

        animBreakGlass.gotoAndStop(2);
        yield return new WaitForSeconds(0.1f);

        parHammer.emit = false;
        box_with_axe.Hide(false);
        // GameObject.Find needs dullaxe and glass_cutter to be active here. Hide(false) then
        // reveals them as pickups.
        GameObject.Find("dullaxe").GetComponent<UIButton>().Hide(false);
        GameObject.Find("glass_cutter").GetComponent<UIButton>().Hide(false);
        animBreakGlass.Hide(true);

        // Fades alpha from 1 to 0 over 0.5 seconds. FadingOutHammerFinished then unlocks input and
        // adds hammer4.
        FadeSprite.Do(animHammer, EZAnimation.ANIM_MODE.RandomAcceleration, new Color(1f, 1f, 1f, 1f),
                      new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f,
                      null, FadingOutHammerFinished);
    }

    private IEnumerator WaitAWhileToClose() {
        // After a 1 second pause the popup closes and input is unlocked. Then the wooden box
        // trigger is swapped for the minigame button and given the same handlers PreviousScene
        // assigns.
        yield return new WaitForSeconds(1f);
        ClosePopUp();
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);

        popUpWoodenBox.Hide(true);
        mgRubberBelt.Hide(false);

        mgRubberBelt.SetInputDelegate(ChangeCursor);
        mgRubberBelt.SetValueChangedDelegate(CheckDropItem);
    }
}
