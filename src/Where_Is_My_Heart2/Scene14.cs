/*
 * Rebuilds the look of one scene and its two zoom pop-ups, a lamp and a fireplace, from saved item
 * states, then reacts to clicks and drops on their buttons. A click or drop goes through
 * CheckDropItem. A click on the lamp runs a fade chain that ends in GetItem for the bulb. A
 * dragged item goes to DropEvent, where the sand bucket starts an animation, a timed coroutine and
 * a chain of fade callbacks. SetPopUpDelegate and RemovePopUpDelegate add and remove handlers
 * under the same saved conditions, so they must change together. If the firepoker is in any state
 * but Destroy on entry, input is locked and LateUpdate waits on sequence before loading the next
 * location.
 */
using UnityEngine;
using System.Collections;

// ***** ใช้ Style OOP สำหรับการเขียน Scene 1-5
// ***** Scene 1-5 ใช้ระบบ dragNdrop เป็น Generic Type ไม่ต้อง Drop ที่ Collider โดยตรง

/// <summary>
/// Class สำหรับใช้เก็บ method ต่างๆที่ใช้ใน scene 14
/// </summary>
public class Scene14 : SceneBase
{
    /// <summary>
    /// Button whose Animation component DropEvent plays when the sand bucket is dropped, so the
    /// assigned object must carry an Animation.
    /// </summary>
    public UIButton animBucket;

    /// <summary>
    /// กำหนดให้ทำงานต่อ Huristic
    /// </summary>
    public override void SetGameMode()
    {
        base.SetGameMode();
    }

    /// <summary>
    /// กำหนดให้ทำอะไรเมื่อย้อนกลับมา ซ้าย ขวา บน ล่าง
    /// </summary>
    public override void PreviousScene()
    {
        // Written before any branch, so it is set on every entry to the scene.
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 14";

        // Any bulb state other than Destroy disables the lamp pop-up opener and shows LampOff.
        // Destroy re-enables the opener, resizes its collider to 143 by 218 and shows LampOn.
        if (_GameSaveLoad.GameData().itemState.bulb.itemState != ItemState.Destroy)
        {
            GameObject.Find("PopUp Lamp").GetComponent<UIButton>().Hide(true);
            GameObject.Find("PopUp Lamp").GetComponent<BoxCollider>().enabled = false;
            GameObject.Find("LampOff").GetComponent<UIButton>().Hide(false);
        }
        else
        {
            GameObject.Find("PopUp Lamp").GetComponent<UIButton>().Hide(false);
            GameObject.Find("PopUp Lamp").GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("PopUp Lamp").GetComponent<BoxCollider>().size = new Vector3(143.0f, 218.0f, 0f);
            GameObject.Find("LampOn").GetComponent<UIButton>().Hide(false);
        }

        // Runs after the bulb block, so when the bucket is Used1 it hides LampOff even if the
        // branch above has just shown it. This leaves the same unlit set that DropEvent switches
        // to.
        if(_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState == ItemState.Used1)
        {
            GameObject.Find("BackgroundOn").GetComponent<UIButton>().Hide(true);
            GameObject.Find("AnimFireplace").GetComponent<PackedSprite>().Hide(true);
            GameObject.Find("AnimFirepokerOn").GetComponent<UIButton>().Hide(true);
            GameObject.Find("Shadow").GetComponent<UIButton>().Hide(true);
            GameObject.Find("Cover").GetComponent<UIButton>().Hide(true);
            GameObject.Find("AnimFirepokerOff").GetComponent<UIButton>().Hide(false);
            GameObject.Find("LampOff").GetComponent<UIButton>().Hide(true);
        }

        // Covers every firepoker state except Destroy, Obtained included. Input and cursor are
        // locked before the coroutine starts so nothing can be clicked during its 1 second wait.
        // LateUpdate releases them when it leaves the scene.
        if (_GameSaveLoad.GameData().itemState.firepoker.itemState != ItemState.Destroy)
        {
            GameObject.Find("AnimFirepokerOn").GetComponent<UIButton>().Hide(true);
            GameObject.Find("AnimFirepokerOff").GetComponent<UIButton>().Hide(true);
            GameObject.Find("PopUp FireplaceMansion").GetComponent<UIButton>().Hide(true);
            Screen.lockCursor = true;
            CustomCursor.HideCursor(true);
            UIManager.instance.LockInput();

            StartCoroutine(WaitAWhile());
        }
    }

    /// <summary>
    /// ใส่ method สำหรับ sound ที่ต้องใช้ใน scene นี้
    /// </summary>
    /// <returns>IEnumerator</returns>
    public override IEnumerator LoadAllSound()
    {
        return base.LoadAllSound();
    }

    /// <summary>
    /// กำหนดให้ตอน mouse over หรือ click item ใน scene เปลี่ยน cusor เป็นรูปนั้น
    /// รือไม่ก็กำหนดให้แสดงv
    /// คำบรรยาย
    /// </summary>
    /// <param name="name">ชื่อ obj</param>
    public override void SetCursorOrShowTextMode(string name)
    {
        // These are separate ifs, not else-ifs; each name can match at most one of them, so their
        // order has no effect.
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("mansion_hall");
        }

        if (name == "PopUp Lamp"
            || name == "PopUp FireplaceMansion")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }

        // These are the two pop-up buttons that SetPopUpDelegate wires to ChangeCursor when they
        // are active.
        if(name == "Lamp"
            || name == "firepokerWithFire")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
        }

        if (name == "Prevent PopUp Click")
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;

    }

    /// <summary>
    /// กำหนดให้ตอน Check ว่า ถ้าลาก item ไป drop ที่ obj อื่น จะทำอะไร
    /// </summary>
    /// <param name="obj">UIButton ที่กำลัง drop item แ</param>
    public override void CheckDropItem(IUIObject obj)
    {
        // The base handling runs first for every object; the name checks below then add this
        // scene's cases.
        base.CheckDropItem(obj);

        if(obj.name == "Lamp")
        {
            // A click with nothing dragged runs the lamp reveal. The bulb fades from alpha 0 to 1,
            // the lamp fades from 1 to 0, LampOff fades in and LampOn fades out. All four fades
            // take 1.5 s, so they finish together. Input stays locked until BeginClosePopUp
            // unlocks it.
            if (interfaceController.objToDrag == null)
            {
                GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
                UIManager.instance.LockInput();
                CustomCursor.HideCursor(true);
                interfaceController.PlaySFX("S14_GetBulb");
                GameObject.Find("bulb").GetComponent<UIButton>().Hide(false);
                FadeSprite.Do(GameObject.Find("bulb").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.5f, 0.0f, null, nullSprite);

                // This is the only fade of the four with a working callback. CallGetItemLamp picks
                // up the bulb, and the bulb's own fade then ends in BeginClosePopUp.
                FadeSprite.Do(GameObject.Find("Lamp").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.5f, 0.0f, null, CallGetItemLamp);

                GameObject.Find("LampOff").GetComponent<UIButton>().Hide(false);
                FadeSprite.Do(GameObject.Find("LampOff").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.5f, 0.0f, null, nullSprite);

                FadeSprite.Do(GameObject.Find("LampOn").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.5f, 0.0f, null, nullSprite);

                // Saved at once, so any later SetPopUpDelegate hides Lamp and leaves bulb visible.
                _GameSaveLoad.GameData().openLampScene14 = true;
                _GameSaveLoad.Save();
            }
            else
            {
                // Lamp has no case in DropEvent, so a dragged item dropped here falls through to
                // base.DropEvent.
                DropEvent((UIButton)obj);
            }
            
        }
        
        // Without a dragged item this only shows a comment. With one, DropEvent checks whether it
        // is the sand bucket.
        if(obj.name == "NeedSand")
        {
            if (interfaceController.objToDrag == null)
                showComment.ShowComment("fireplace_without_sand");
            else
                DropEvent((UIButton)obj);
        }

        // Only the empty-handed click has a response here; a drop on this button gets only the
        // base handling above.
        if (obj.name == "firepokerWithFire")
        {
            if (interfaceController.objToDrag == null)
            {
                showStaticComment.ShowStaticComment("firepoker_without_use_sand");
                return;
            }
        }
    }

    /// <summary>
    /// กำหนดให้ตอน Sprite ที่ check เป็น sprite ที่ user กำลัง drag 
    /// เมื่อ drop ให้ทำ event อะไร ตัวนี้ต่างจากการใช้ค่า GlobalDefines.Instance.CURSOR_STATUS
    /// เนื่องจากแต่ละชิ้นสไปรท์ บางที่มันต้องการให้มีการแสดงของ item ่ดตอน  
    /// dissolve ของแต่ชิ้น sprite จนหมดด้วย ทำให้การกำหนดการแสดง cursor นั้น จะใช้ cursor เดิมต่อ
    /// ไม่ได้ ต้องกำหนดให้ใหม่เพราะมีการแสดง cursor เหมือนเดิม ต่อการ dissolve ของ แต่ละชิ้น sprite ที่ drop
    /// Override เรียก Class SceneBase เสมมอ เพราะ Scene 1-5 ใช้ระบบ generic dragNdrop 
    /// </summary>
    /// <param name="obj">Button ที่ กำลังทำการ drop item บน scene นั้น </param>
    public override void DropEvent(UIButton obj)
    {
        string objName = string.Empty;
        UIButton buttonObj = null;
        objName = obj.name;
        // The dropped item arrives in the target button's Data and is matched by its lowercased
        // name, so the check ignores case.
        buttonObj = obj.Data as UIButton;

        if (objName == obj.name)
        {
            if (buttonObj.name.ToLower() == "item_woodbucketwithsand")
            {
                // The state is saved as Used1 right away, while the visible change happens over
                // the next seconds. A reload during the animation therefore restores the unlit
                // fireplace through PreviousScene and SetPopUpDelegate.
                HintSystem.RemoveThisHint("Scene 14,NeedSand,PopUp FireplaceMansion");
                UIManager.instance.LockInput();
                animBucket.Hide(false);
                animBucket.GetComponent<Animation>().Play();
                // The coroutine waits 2.5 s for the bucket animation, then starts the fades. Its
                // fire fade callback is what unlocks the input locked above.
                StartCoroutine(WaitAnimBucket());
                _GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(buttonObj);

                // The main scene sprites switch to the unlit set at once, matching PreviousScene's
                // Used1 branch. Only the pop-up contents fade, inside the coroutine.
                CustomCursor.HideCursor(true);
                GameObject.Find("AnimFirepokerOn").GetComponent<UIButton>().Hide(true);
                GameObject.Find("Cover").GetComponent<UIButton>().Hide(true);
                GameObject.Find("AnimFireplace").GetComponent<PackedSprite>().Hide(true);
                GameObject.Find("Shadow").GetComponent<UIButton>().Hide(true);
                GameObject.Find("NeedSand").GetComponent<UIButton>().Hide(true);
                GameObject.Find("AnimFirepokerOff").GetComponent<UIButton>().Hide(false);

                // The grandparent's name identifies the pop-up manager, the same key
                // SetPopUpDelegate uses.
                RefreshPopUpBlink(obj.transform.parent.parent.name);
            }

            else
                base.DropEvent(obj);
        }
    }

    /// <summary>
    /// กำหนดให้เมือ user มา click get item ที่ obj แล้วเกิดอะไรขึ้น เป็นผลให้เอา obj นั้นๆ เปิด flag
    /// ที่หน้า inventory รวมถึง เช็คด้วยว่า กำลัง drag item อะไรอยู่ และ user ได้นำ item นั้นมา drop
    /// เป็น item ที่ต้องการ ก็จะไม่ทำการ get item ใหม่ จนกว่าจะกด Back to inventory
    /// </summary>
    /// <param name="obj">IUIObject Object ของปุ่มที่ กำลัง get item </param>
    public override void GetItem(IUIObject obj)
    {
        // Nothing is picked up while an item is being dragged. Otherwise base.GetItem runs before
        // this scene's handling.
        if (interfaceController.objToDrag != null) return;

        base.GetItem(obj);

        UIButton button = obj as UIButton;

        string useFor = string.Empty;

        // LampEmpty is shown under the bulb as it fades from 1 to 0 over 1 s. BeginClosePopUp then
        // unlocks input and closes the pop-up.
        if(obj.name == "bulb")
        {
            HintSystem.RemoveThisHint("Scene 14,Lamp,PopUp Lamp");
            GameObject.Find("LampEmpty").GetComponent<UIButton>().Hide(false);
            FadeSprite.Do(GameObject.Find("bulb").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.0f, 0.0f, null, BeginClosePopUp);
            // The useFor text is stored with the item state and passed to
            // interfaceController.GetItem below.
            useFor = "Light";
            _GameSaveLoad.GameData().itemState.bulb.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.bulb.useFor = useFor;
            RefreshPopUpBlink(obj.transform.parent.parent.name);
        }
        else if(obj.name == "firepoker")
        {
            // The firepoker closes its pop-up at once with no fade. Its scene sprites and the
            // fireplace opener are hidden, so the pop-up cannot be opened again.
            HintSystem.RemoveThisHint("Scene 14,firepoker,PopUp FireplaceMansion");
            GameObject.Find("AnimFirepokerOn").GetComponent<UIButton>().Hide(true);
            GameObject.Find("AnimFirepokerOff").GetComponent<UIButton>().Hide(true);
            GameObject.Find("PopUp FireplaceMansion").GetComponent<UIButton>().Hide(true);
            useFor = "HoleWithPocketWatch";
            _GameSaveLoad.GameData().itemState.firepoker.itemState = ItemState.Obtained;
            _GameSaveLoad.GameData().itemState.firepoker.useFor = useFor;
            RefreshPopUpBlink(obj.transform.parent.parent.name);
            ClosePopUp();
        }

        // For any other name, useFor stays an empty string; the item is still added to the
        // inventory and hidden.
        interfaceController.GetItem(button, useFor);
        button.Hide(true);
        // A single save here records the state changes from either branch.
        _GameSaveLoad.Save();
    }

    /// <summary>
    /// ใส่ method ตั้ง Delegate สำหรับ sprite และ  button ในฉาก
    /// </summary>
    public override void SetDelegate()
    {
        // While the firepoker is in any state other than Destroy, base.SetDelegate is skipped and
        // only the cursor is hidden. This matches the forced exit that PreviousScene starts.
        if(_GameSaveLoad.GameData().itemState.firepoker.itemState != ItemState.Destroy)
        {
            CustomCursor.HideCursor(true);
        }
        else
        {
            base.SetDelegate();
        }
    }

    /// <summary>
    /// ใส่ method Unset Delegate สำหรับ sprite และ  button ในฉาก
    /// </summary>
    public override void RemoveDelegate()
    {
        base.RemoveDelegate();
    }

    /// <summary>
    /// กำหนดให้แสดง PopUp เพื่อ zoom เมื่อคลิกปุ่มนั้นๆ
    /// </summary>
    public override void ShowPopUp(IUIObject obj)
    {
        base.ShowPopUp(obj);
    }

    /// <summary>
    /// ใส่ method ตั้ง Delegate สำหรับ sprite และ  button ใน PopUp
    /// </summary>
    public override void SetPopUpDelegate()
    {
        base.SetPopUpDelegate();

        // Which pop-up is open is read from the first button's grandparent, so popUpButton must
        // have at least one element.
        if (popUpButton[0].transform.parent.parent.name == "PopUp Lamp Manager")
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {

                // Once openLampScene14 is set, the lamp button is hidden. Until then it gets the
                // cursor and click handlers that CheckDropItem relies on.
                if (popUpButton[i].name == "Lamp")
                {
                    if (_GameSaveLoad.GameData().openLampScene14)
                    {
                        popUpButton[i].Hide(true);
                    }
                    else
                    {
                        popUpButton[i].AddInputDelegate(ChangeCursor);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                }
                else if (popUpButton[i].name == "bulb")
                {
                    // The bulb stays visible only after the lamp has been opened.
                    if (!_GameSaveLoad.GameData().openLampScene14)
                        popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "LampEmpty")
                {
                    // LampEmpty is hidden on every open; only the bulb branch of GetItem shows it.
                    popUpButton[i].Hide(true);
                }
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp FireplaceMansion Manager")
        {

            // The fire animation plays only while the bucket has not been used.
            if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState != ItemState.Used1)
            {
                GameObject.Find("AnimFireplaceMansion").GetComponent<PackedSprite>().Hide(false);
                GameObject.Find("AnimFireplaceMansion").GetComponent<PackedSprite>().PlayAnim(0);
            }
            else
            {
                GameObject.Find("AnimFireplaceMansion").GetComponent<PackedSprite>().Hide(true);
            }

            // Each button is hidden or kept by the bucket state. When Used1 is set,
            // BackgroundFireplace and firepoker stay, and BackgroundOnFireplace,
            // firepokerWithFire, CoverFireplace and NeedSand are hidden. Otherwise the reverse
            // applies. AnimWoodBucket is hidden in both cases.
            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "BackgroundFireplace")
                {
                    if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState != ItemState.Used1)
                        popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "AnimWoodBucket")
                {
                    popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "BackgroundOnFireplace")
                {
                    if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState == ItemState.Used1)
                        popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "firepokerWithFire")
                {
                    if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState == ItemState.Used1)
                    {
                        popUpButton[i].Hide(true);
                    }
                    else
                    {
                        popUpButton[i].AddInputDelegate(ChangeCursor);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                }
                else if (popUpButton[i].name == "firepoker")
                {
                    if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState != ItemState.Used1)
                        popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "CoverFireplace")
                {
                    if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState == ItemState.Used1)
                        popUpButton[i].Hide(true);
                }
                else if (popUpButton[i].name == "NeedSand")
                {
                    if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState == ItemState.Used1)
                        popUpButton[i].Hide(true);
                    else
                    {
                        // The drop target's collider is enabled and sized to 306 by 370 on each
                        // open. It uses CheckOverDropItem rather than ChangeCursor for input.
                        popUpButton[i].GetComponent<BoxCollider>().enabled = true;
                        popUpButton[i].GetComponent<BoxCollider>().size = new Vector3(306.0f, 370.0f, 0f);
                        popUpButton[i].AddInputDelegate(CheckOverDropItem);
                        popUpButton[i].AddValueChangedDelegate(CheckDropItem);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Method เรียกหลังจาก popUp panel ที่เรียก โชว์ เสร็จ
    /// </summary>
    /// <param name="panel">UIPanel มันจะของ popUpPanelBase แบบไหน</param>
    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision)
    {
        base.PopUpPanelFinish(panel, transision);
    }

    /// <summary>
    /// ใส่ method เพื่อ Unset Delegate สำหรับ sprite และ  button ใน PopUp
    /// </summary>
    public override void RemovePopUpDelegate()
    {
        // Mirrors SetPopUpDelegate. The saved conditions are read again at close, so they reflect
        // any change made while the pop-up was open.
        base.RemovePopUpDelegate();

        if (popUpButton[0].transform.parent.parent.name == "PopUp Lamp Manager")
        {
            for (int i = 0; i < popUpButton.Length; i++)
            {

                if (popUpButton[i].name == "Lamp")
                {
                    if(!_GameSaveLoad.GameData().openLampScene14)
                    {
                        popUpButton[i].RemoveInputDelegate(ChangeCursor);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
            }
        }
        else if (popUpButton[0].transform.parent.parent.name == "PopUp FireplaceMansion Manager")
        {
            // The fire animation is hidden and stopped whatever the bucket state, undoing the
            // PlayAnim call in SetPopUpDelegate.
            GameObject.Find("AnimFireplaceMansion").GetComponent<PackedSprite>().Hide(true);
            GameObject.Find("AnimFireplaceMansion").GetComponent<PackedSprite>().StopAnim();

            for (int i = 0; i < popUpButton.Length; i++)
            {
                if (popUpButton[i].name == "NeedSand")
                {
                    if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState != ItemState.Used1)
                    {
                        // Disables the collider that SetPopUpDelegate enabled, and removes the
                        // same two delegates it added.
                        popUpButton[i].GetComponent<BoxCollider>().enabled = false;
                        popUpButton[i].RemoveInputDelegate(CheckOverDropItem);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
                else if(popUpButton[i].name == "firepokerWithFire")
                {
                    if (_GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState != ItemState.Used1) 
                    {
                        popUpButton[i].RemoveInputDelegate(ChangeCursor);
                        popUpButton[i].RemoveValueChangedDelegate(CheckDropItem);
                    }
                }
            }
        }
    }

    /// <summary>
    /// method ปิด PopUp ถ้า obj ที่ redirectPopUp มีการตั้งค่า ไว้ จะทำสิ่งที่ตั้งค่าไว้ก่อนเปิด PopUp
    /// </summary>
    public override void ClosePopUp()
    {
        base.ClosePopUp();
    }

    /// <summary>
    /// Method บ่งบอกให้รู้ ว่าสามารถ forward scene ได้ แต่ต้อง check flag ก่อน เนื่องจาก 
    /// base ใช้ จากระบบ HOGAdventure puzzle game ModeB
    /// </summary>
    /// <param name="obj">UIButton ของ localtion นั้น</param>
    public override void ClickEvent(IUIObject obj)
    {
        base.ClickEvent(obj);
    }

    /// <summary>
    /// method สำหรับ load scene ตาม obj ปุ่มที่คลิกเข้ามาใน method นี้
    /// </summary>
    /// <param name="name">ชื่อของ button</param>
    public override void LoadLevel(string name)
    {

        // Only Bottom Location is handled here; any other name loads nothing.
        if (name == "Bottom Location")
        {
            loadName = "Scene 13";
            Application.LoadLevel(loadName);
        }
    }

    /// <summary>
    /// Method บ่งบอกให้รู้ ว่าไม่สามารถ forward scene ได้ข้อมูลพวก flag ถูก set จาก base 
    /// class SceneBase ที่ method SetLocationToScene();
    /// base ใช้ จากระบบ HOGAdventure puzzle game ModeB
    /// </summary>
    /// <param name="obj">UIButton ของ localtion นั้น</param>
    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);
    }

    /// <summary>
    /// Callback เรียกหลังจาก fade ตะเกียงเสร็จ แล้วเก็บหลอดไฟเข้า inventory
    /// </summary>
    /// <param name="anim">EZAnimation ที่เล่นจบ</param>
    private void CallGetItemLamp(EZAnimation anim)
    {
        // Runs when the lamp's 1.5 s fade ends. It shows the cursor again and picks up the bulb
        // through GetItem, which returns early if an item is being dragged at that moment.
        anim.nullifySprite();
        CustomCursor.HideCursor(false);
        GetItem(GameObject.Find("bulb").GetComponent<UIButton>());
    }
    /// <summary>
    /// Final callback of the bulb pickup. It unlocks the input locked in CheckDropItem, disables
    /// the lamp pop-up opener so the lamp cannot be zoomed again, and closes the pop-up.
    /// </summary>
    private void BeginClosePopUp(EZAnimation anim)
    {
        anim.nullifySprite();
        UIManager.instance.UnlockInput();
        GameObject.Find("PopUp Lamp").GetComponent<UIButton>().Hide(true);
        GameObject.Find("PopUp Lamp").GetComponent<BoxCollider>().enabled = false;
        ClosePopUp();
    }

    /// <summary>
    /// Callback of the 1 s fire fade in WaitAnimBucket. It hides the lit backgrounds and LampOff,
    /// then starts a 0.5 s fade of firepokerWithFire. It also releases the input and cursor that
    /// DropEvent locked and hid. With the drop at time 0, this runs at 2.5 + 1.0 = 3.5 s and the
    /// last fade ends at 4.0 s.
    /// </summary>
    private void FadeOutAnimFireplaceFinished(EZAnimation anim)
    {
        GameObject.Find("BackgroundOn").GetComponent<UIButton>().Hide(true);
        GameObject.Find("BackgroundOnFireplace").GetComponent<UIButton>().Hide(true);
        GameObject.Find("LampOff").GetComponent<UIButton>().Hide(true);

        FadeSprite.Do(GameObject.Find("firepokerWithFire").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0.0f, null, HideFirePokerWithFire);
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
        anim.nullifySprite();
    }

    /// <summary>
    /// Last step of the fire chain: once the alpha reaches 0, the button is hidden.
    /// </summary>
    private void HideFirePokerWithFire(EZAnimation anim)
    {
        anim.nullifySprite();
        GameObject.Find("firepokerWithFire").GetComponent<UIButton>().Hide(true);
    }

    /// <summary>
    /// Waits 1 s after entry, shows the static comment, then sets sequence to 10 so LateUpdate
    /// starts polling for the comment to finish.
    /// </summary>
    private IEnumerator WaitAWhile()
    {
        yield return new WaitForSeconds(1.0f);
        showStaticComment.ShowStaticComment("jessica_14_1", false, true);
        sequence = 10;

    }

    /// <summary>
    /// Timeline after the 2.5 s wait: the fire, backgrounds, cover and LampOff fade out over 1 s,
    /// and the bucket fades out over 0.5 s. The firepoker is unhidden and fades from alpha 0 to 1
    /// over 1 s. BackgroundFireplace appears at once beneath them.
    /// </summary>
    private IEnumerator WaitAnimBucket()
    {
        yield return new WaitForSeconds(2.5f);

        FadeSprite.Do(GameObject.Find("AnimFireplaceMansion").GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.0f, 0.0f, null, FadeOutAnimFireplaceFinished);
        FadeSprite.Do(GameObject.Find("AnimWoodBucket").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0.0f, null, nullSprite);
        FadeSprite.Do(GameObject.Find("BackgroundOnFireplace").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.0f, 0.0f, null, nullSprite);
        FadeSprite.Do(GameObject.Find("BackgroundOn").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.0f, 0.0f, null, nullSprite);
        FadeSprite.Do(GameObject.Find("CoverFireplace").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.0f, 0.0f, null, nullSprite);
        FadeSprite.Do(GameObject.Find("LampOff").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.0f, 0.0f, null, nullSprite);
        GameObject.Find("firepoker").GetComponent<UIButton>().Hide(false);
        FadeSprite.Do(GameObject.Find("firepoker").GetComponent<UIButton>(), EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), new EZAnimation.Interpolator(EZAnimation.linear), 1.0f, 0.0f, null, nullSprite);
        GameObject.Find("BackgroundFireplace").GetComponent<UIButton>().Hide(false);
    }

    /// <summary>
    /// method ปกติของ Unity ใช้เป็น method หลักในการ update หรือ run ตัว scene นี้
    /// </summary>
    void LateUpdate()
    {
        // State machine driven by sequence. At 0 it idles. At 10 it checks every frame until the
        // static comment is done, then restores the cursor and input and loads the first
        // nextLocation entry. Resetting sequence to 0 makes the load happen only once.
        switch (sequence)
        {
            case 0: break;

            case 10:
                if (showStaticComment.isDone)
                {
                    Screen.lockCursor = false;
                    CustomCursor.HideCursor(false);
                    UIManager.instance.UnlockInput();
                    LoadLevel(nextLocation[0], true);
                    sequence = 0;
                }
                break; 
        }
    }
}
