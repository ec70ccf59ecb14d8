using UnityEngine;
using System.Collections;

// ***** ใช้ Style OOP สำหรับการเขียน Scene 1-5
// ***** Scene 1-5 ใช้ระบบ dragNdrop เป็น Generic Type ไม่ต้อง Drop ที่ Collider โดยตรง

/// <summary>
/// Class สำหรับใช้เก็บ method ต่างๆที่ใช้ใน scene 15
/// </summary>
public class Scene15 : SceneBase
{
    public UIButton hogStorage;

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
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 15";
        // The storage is revealed when the screwdriver is in the Destroy state, or when the
        // doorKnob is Used1 and blacktape2 is Destroy.
        if (_GameSaveLoad.GameData().itemState.screwdriver.itemState == ItemState.Destroy)
        {
            OpenHOGStorage();
        }
        else if (_GameSaveLoad.GameData().itemState.doorKnob.itemState == ItemState.Used1 && _GameSaveLoad.GameData().itemState.blacktape2.itemState == ItemState.Destroy)
        {
            OpenHOGStorage();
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
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("mansion_hall");
        }

        if (name == "Right Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.right;
            showText.ShowTextBox("mansion_basement");
        }

        if (name == "HOG Storage")
        {
            // Hover feedback uses its own condition: blacktape2 or screwdriver in the Destroy
            // state. It is checked separately from the one in PreviousScene that reveals the
            // storage.
            if (_GameSaveLoad.GameData().itemState.blacktape2.itemState == ItemState.Destroy || _GameSaveLoad.GameData().itemState.screwdriver.itemState == ItemState.Destroy)
            {
                GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
                showText.ShowTextBox("hog_storage");
            }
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
        base.CheckDropItem(obj);


        if(obj.name == "HOG Storage")
        {
            // This is the same condition as the hover check. Only an empty-hand click enters the
            // storage, and a dropped item is ignored here.
            if (_GameSaveLoad.GameData().itemState.blacktape2.itemState == ItemState.Destroy || _GameSaveLoad.GameData().itemState.screwdriver.itemState == ItemState.Destroy)
            {
                if (interfaceController.objToDrag == null)
                {
                    LoadLevel(obj);
                }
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
        base.DropEvent(obj);
    }

    /// <summary>
    /// กำหนดให้เมือ user มา click get item ที่ obj แล้วเกิดอะไรขึ้น เป็นผลให้เอา obj นั้นๆ เปิด flag
    /// ที่หน้า inventory รวมถึง เช็คด้วยว่า กำลัง drag item อะไรอยู่ และ user ได้นำ item นั้นมา drop
    /// เป็น item ที่ต้องการ ก็จะไม่ทำการ get item ใหม่ จนกว่าจะกด Back to inventory
    /// </summary>
    /// <param name="obj">IUIObject Object ของปุ่มที่ กำลัง get item </param>
    public override void GetItem(IUIObject obj)
    {
        if (interfaceController.objToDrag != null) return;

        base.GetItem(obj);

        UIButton button = obj as UIButton;

        // No item in this scene sets a useFor, so every item goes to the inventory with an empty
        // one.
        string useFor = string.Empty;

        interfaceController.GetItem(button, useFor);
        button.Hide(true);
        _GameSaveLoad.Save();
    }

    /// <summary>
    /// ใส่ method ตั้ง Delegate สำหรับ sprite และ  button ในฉาก
    /// </summary>
    public override void SetDelegate()
    {
        base.SetDelegate();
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
        base.RemovePopUpDelegate();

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
        // CallHOG runs before the level load starts. These are separate ifs, and an unmatched name
        // loads nothing.
        if (name == "HOG Storage")
        {
            CallHOG();
            loadName = "HOG Storage";
            Application.LoadLevel(loadName);
        }

        if (name == "Bottom Location")
        {
            loadName = "Scene 13";
            Application.LoadLevel(loadName);
        }

        if (name == "Right Location")
        {
            loadName = "Scene 16";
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

    private void OpenHOGStorage()
    {
        // Shows the storage and enables its collider so it can receive hover and clicks.
        hogStorage.Hide(false);
        hogStorage.GetComponent<BoxCollider>().enabled = true;
        // Set replaces any handler already on the button, so calling this more than once does not
        // stack duplicate delegates.
        hogStorage.SetInputDelegate(ChangeCursor);
        hogStorage.SetValueChangedDelegate(CheckDropItem);
        ShowParticleHOGSparkle(true);
    }
}
