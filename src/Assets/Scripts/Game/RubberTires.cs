using UnityEngine;
using System.Collections.Generic;

// checkRect: List of CAR
// rubber: RUBBER
// objectFollowMouse: is tick to follow cursor
// isFree: is anything detected in the car the something placed inside it
public partial class RubberTires: SceneBase
{
    public void CheckSkip(IUIObject obj)
    {
        MinigameFinished();
    }

    // if item is dropped,
    // isFree = true; then check all cars (checkRect),
    // if found anything, isFree = false
    // then the RUBBER box collider is enabled again
    private void CheckDropItem(UIButton obj)
    {
        if(CheckDropItemReturn(obj))
        {
            isFree = true;
            // Detects if any TIRE is attached on checkRect
            for(int j = 0; j < Module.GetItemCount(rubberLoc); j++){
                if((bool)((AutoSpriteControlBase)checkRect[int.Parse(Module.GetItemPos(rubberLoc,j+1))]).Data){
                    isFree=false;    
                    break;
                }
            }
        
            interfaceController.PlaySFX("MG_RubberTire_Drop");
            rubber.GetComponent<BoxCollider>().enabled=true;
        }
    }
    
    // places the dragged item at pos and releases it
    private void SnapObject(Vector3 pos)
    {
        objToDrag.transform.localPosition=pos;
        objToDrag.GetComponent<BoxCollider>().enabled=true;
        objToDrag.SetDrawLayer(objToDrag.drawLayer-1);
        objToDrag=null;
        objectFollowMouse = false;
    }

    public override void LoadLevel(string name)
    {
        GlobalDefines.Instance.GAME_MODE = GameMode.onGame3;

        interfaceController.StopAllCoroutines();
        interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
        interfaceController.interfaceManager.Dismiss();

        loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
        Application.LoadLevel(loadName);
    }

    private void OnGUI(){
    }

}
