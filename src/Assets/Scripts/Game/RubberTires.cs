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
                if((bool)checkRect[int.Parse(Module.GetItemPos(rubberLoc,j+1))].Data){
                    isFree=false;    
                    break;
                }
            }
        
            interfaceController.PlaySFX("MG_RubberTire_Drop");
            rubber.GetComponent<BoxCollider>().enabled=true;
        }
    }
    
    // moves the dragged item so that its first cell lies on target, if all the cells it would cover
    // are inside the grid and free (or its own); checkRect occupancy follows. Returns whether it moved
    // (nothing moves when a cell is clicked with no item taken).
    private bool CheckDropItemReturn(UIButton target)
    {
        if(objToDrag == null)
            return false;
        int targetIdx = System.Array.IndexOf(checkRect, target);
        string cells = objToDrag.Data.ToString();
        int first = int.Parse(Module.GetItemPos(cells, 1));
        // A move keeps the item's shape. With diff 4, first 5 and target 10, shift is 5 and
        // colShift is 1, so cell 6 goes to 11 in column 3.
        int shift = targetIdx - first;
        int colShift = targetIdx % diff - first % diff;
        string newCells = string.Empty;

        for(int i = 1; i <= Module.GetItemCount(cells); i++){
            int cell = int.Parse(Module.GetItemPos(cells, i));
            int newCell = cell + shift;
            int col = cell % diff + colShift;
            // The column check stops a shape from wrapping onto the next row. targetIdx is -1 when
            // target is not one of checkRect.
            if(targetIdx < 0 || newCell < 0 || newCell > maxidx || col < 0 || col >= diff)
                return false;
            // A cell the item already covers counts as free, so it can move onto part of its own
            // footprint.
            if((bool)checkRect[newCell].Data && Module.CheckItem(newCell.ToString(), cells) == -1)
                return false;
            newCells = Module.AddItem(newCells, newCell.ToString());
        }

        // Old cells are cleared before new ones are set, so cells in both sets stay occupied.
        for(int i = 1; i <= Module.GetItemCount(cells); i++)
            checkRect[int.Parse(Module.GetItemPos(cells, i))].Data = false;
        for(int i = 1; i <= Module.GetItemCount(newCells); i++)
            checkRect[int.Parse(Module.GetItemPos(newCells, i))].Data = true;
        objToDrag.Data = newCells;

        Vector3 to = checkRect[targetIdx].transform.localPosition, from = checkRect[first].transform.localPosition;
        Vector3 pos = objToDrag.transform.localPosition;
        // Shifting by the target-to-first-cell offset keeps where the item was grabbed, and z is
        // kept as it was.
        SnapObject(new Vector3(pos.x + to.x - from.x, pos.y + to.y - from.y, pos.z));
        return true;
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
        // The delegate is registered before Dismiss so that the transition runs it.
        interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
        interfaceController.interfaceManager.Dismiss();

        loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
        Application.LoadLevel(loadName);
    }

    private void OnGUI(){
    }

}
