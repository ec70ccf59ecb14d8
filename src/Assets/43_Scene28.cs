/*
 * Runs the location holding the entrance to the vegetable hidden-object level. PreviousScene shows
 * the field only while the axe is used and no vegetables are taken, and picks its input handler by
 * whether the gloved garden shears have been used. After a finished MG_Vegetables run it grants
 * tomatoes at once and carrots 0.5 s later. Dropping the shears marks them used, gives out the
 * second shears and loads the level through WaitAWhile. LoadLevel sets the global flags that
 * PreviousScene reads back on return.
 */
using UnityEngine;
using System.Collections;

public class Scene28 : SceneBase
{
    /// <summary>
    /// Clickable entry to the vegetable hidden-object level; it is shown and wired up only under
    /// the condition in PreviousScene.
    /// </summary>
    public UIButton hogVegetable;

    public Scene28(): base()
    {

    }

    public override void SetGameMode()
    {
        base.SetGameMode();
    }

    public override void PreviousScene()
    {
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 28";
        // The field is offered only when the axe is used and neither tomatoes nor carrots have
        // been obtained yet.
        if (_GameSaveLoad.GameData().itemState.tomatoes.itemState == ItemState.NotYetObtained && _GameSaveLoad.GameData().itemState.carrots.itemState == ItemState.NotYetObtained && _GameSaveLoad.GameData().itemState.axe.itemState == ItemState.Used1)
        {
            hogVegetable.Hide(false);
            hogVegetable.GetComponent<BoxCollider>().enabled = true;
            // Gives the field a 450 by 300 click area.
            hogVegetable.GetComponent<BoxCollider>().size = new Vector3(450f, 300f, 0f);
            // After the shears are used, hovering only changes the cursor; before that, the
            // over-drop check handles dragged items.
            if (_GameSaveLoad.GameData().itemState.gardenShearWithGloves.itemState == ItemState.Used1)
            {
                hogVegetable.SetInputDelegate(ChangeCursor);
            }
            else
            {
                hogVegetable.SetInputDelegate(CheckOverDropItem);
            }
            hogVegetable.SetValueChangedDelegate(CheckDropItem);

            ShowParticleHOGSparkle(true);
        }

        // LoadLevel("HOG Vegetables") sets these two flags, which are cleared on return whether or
        // not the level was finished.
        if (GlobalDefines.Instance.ENTER_MG && GlobalDefines.Instance.NAME_OF_MG == "MG_Vegetables")
        {
            GlobalDefines.Instance.NAME_OF_MG = string.Empty;
            GlobalDefines.Instance.ENTER_MG = false;

            if (GlobalDefines.Instance.FINISH_MG)
            {
                GlobalDefines.Instance.FINISH_MG = false;
                hogVegetable.Hide(true);
                ShowParticleHOGSparkle(false);
                HintSystem.RemoveThisHint("Scene 28,HOG Vegetables,");

                // A temporary item instance is needed only to pass to GetItem and is destroyed
                // once added.
                UIButton item_tomatoes = Instantiate(Resources.Load("Inventory Item/item_tomatoes", typeof(UIButton)), new Vector3(0f, 0f, 0f), Quaternion.identity) as UIButton;
                item_tomatoes.name = "tomatoes";
                interfaceController.GetItem(item_tomatoes, "NeedCuttingBoard");
                Destroy(item_tomatoes.gameObject);
                _GameSaveLoad.GameData().itemState.tomatoes.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.tomatoes.useFor = "NeedCuttingBoard";
                _GameSaveLoad.Save();

                // Input stays locked until WaitForGetCarrots grants the carrots 0.5 s later.
                UIManager.instance.LockInput();
                StartCoroutine(WaitForGetCarrots());
            }
        }
    }

    public override IEnumerator LoadAllSound()
    {
        return base.LoadAllSound();
    }

    public override void SetCursorOrShowTextMode(string name)
    {
        if (name == "Bottom Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
            showText.ShowTextBox("farmhouse_outside");
        }

        if (name == "Up Location")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
            showText.ShowTextBox("farmhouse_barn_inside");
        }

        if (name == "HOG Vegetables")
        {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
            showText.ShowTextBox("hog_vegetables");
        }

        if (name == "PopUp Carpet")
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
        base.CheckDropItem(obj);

        if (obj.name == "HOG Vegetables")
        {
            if (interfaceController.objToDrag == null)
            {
                // A click with nothing dragged enters the level only after the shears have been
                // used; otherwise it shows a comment.
                if(_GameSaveLoad.GameData().itemState.gardenShearWithGloves.itemState == ItemState.Used1)
                {
                    LoadLevel(obj);
                }
                else
                {
                    showComment.ShowComment("vegetables_without_gardensheargloves");
                }
            }
            else
            {
                DropEvent((UIButton)obj);
            }
        }
    }

    public override void DropEvent(UIButton obj)
    {
        string objName = string.Empty;
        UIButton itemData = null;

        objName = obj.name;
        itemData = obj.Data as UIButton;

        if (objName == obj.name)
        {
            // Marks the first shears used, hands out the scene object garden_shear_result2 for
            // annie_outside_house, clears the drag, and lets WaitAWhile load the level after 0.1
            // s.
            if (itemData.name.ToLower() == "item_garden_shear_result")
            {
                _GameSaveLoad.GameData().itemState.gardenShearWithGloves.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                interfaceController.UsedItem(itemData);
                interfaceController.GetItem(GameObject.Find("garden_shear_result2").GetComponent<UIButton>(), "annie_outside_house");
                _GameSaveLoad.GameData().itemState.gardenShearWithGloves2.itemState = ItemState.Obtained;
                _GameSaveLoad.GameData().itemState.gardenShearWithGloves2.useFor = "annie_outside_house";
                _GameSaveLoad.Save();
                interfaceController.objToDrag = null;

                RefreshBlink();

                UIManager.instance.LockInput();
                CustomCursor.HideCursor(true);
                StartCoroutine(WaitAWhile()); 
            }
            else
            {
                base.DropEvent(obj);
            }
        }
        else if (objName == "annie_outside_house")
        {
            if (itemData.name.ToLower() == "item_garden_shear_result2")
            {
                interfaceController.ReleaseObjDrag();
                interfaceController.objToDrag = null;
                LoadLevel(hogVegetable, true);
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
        if (interfaceController.objToDrag != null)
        {
            return;
        }
        base.GetItem(obj);

        UIButton objCheck = obj as UIButton;
        string usedFor = string.Empty;
        if (obj.name == string.Empty)
        {    
        }
        // usedFor is never set here, so every item is added with an empty use.
        interfaceController.GetItem(objCheck, usedFor);
        objCheck.Hide(true);
        _GameSaveLoad.Save();
    }

    public override void SetDelegate()
    {
        base.SetDelegate();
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
        // The field decoration answers clicks with a fixed static comment.
        if (obj.name == "NoEvt_Farm")
        {            
            showStaticComment.ShowStaticComment("tomato_carrot_field");
        }
    }

    public override void LoadLevel(string name)
    {
        if (name == "HOG Vegetables")
        {
            // These flags tell PreviousScene, after the level returns, which mini-game was
            // entered.
            GlobalDefines.Instance.ENTER_MG = true;
            GlobalDefines.Instance.NAME_OF_MG = "MG_Vegetables";
            CallHOG();
            // Builds the goal line from translated words in the order Find, 10, Tomatoes, and, 10,
            // Carrots.
            interfaceController.find10.Text = TextManager.GetText("Find", false) + " " + TextManager.GetText("10", false) + " " + TextManager.GetText("Tomatoes", false) + " " + TextManager.GetText("and", false) + " " + TextManager.GetText("10", false) + " " + TextManager.GetText("Carrots", false);
            loadName = "HOG Vegetables";
            Application.LoadLevel(loadName);
        }

        if (name == "Bottom Location")
        {
            // Bottom leads to Scene 27 and Up to Scene 29.
            loadName = "Scene 27";
            Application.LoadLevel(loadName);
        }

        if (name == "Up Location")
        {
            loadName = "Scene 29";
            Application.LoadLevel(loadName);
        }
    }

    public override void PreventToNextLocation(IUIObject obj)
    {
        base.PreventToNextLocation(obj);
    }

    IEnumerator WaitAWhile()
    {
        // A 0.1 s pause before input unlocks and the level loads.
        yield return new WaitForSeconds(0.1f);
        UIManager.instance.UnlockInput();
        CustomCursor.HideCursor(false);
        LoadLevel(hogVegetable, true);
    }

    IEnumerator WaitForGetCarrots()
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.instance.UnlockInput();
        // Gives the carrots the same way the tomatoes were given, then saves.
        UIButton item_carrots = Instantiate(Resources.Load("Inventory Item/item_carrots", typeof(UIButton)), new Vector3(0f, 0f, 0f), Quaternion.identity) as UIButton;
        item_carrots.name = "carrots";
        interfaceController.GetItem(item_carrots, "NeedCuttingBoard");
        Destroy(item_carrots.gameObject);
        _GameSaveLoad.GameData().itemState.carrots.itemState = ItemState.Obtained;
        _GameSaveLoad.GameData().itemState.carrots.useFor = "NeedCuttingBoard";
        _GameSaveLoad.Save();
    }
}
