/*
 * Runs a drag-and-drop minigame of pieces and a rubber button. SetDelegate wires the Back and Skip
 * buttons, makes each objectSnap piece draggable with a comma-separated index list in its Data,
 * flags every checkRect cell with a bool and hooks the rubber. DragDropProcess disables the
 * rubber's collider while a piece is dragged and passes drops on a checkRect cell to
 * CheckDropItemReturn. objToDrag marks a held piece, and clicking the rubber with nothing held
 * runs CheckRubber, which ends the minigame once every rubberLoc cell's Data is false.
 */
using UnityEngine;

public partial class RubberTires : SceneBase
{
	public	UIButton[]			objectSnap;
	public	UIButton[]			checkRect;
	public	UIButton				rubber;
	[HideInInspector]
	public	UIButton				objToDrag;
	public	LayerMask			mask;

	protected	int					idxToCheck			= -1;
	protected	int					markIndex			= -1;
	protected int					acceptSnap			= -1;
	protected	Vector3				mousePos;
	protected	bool					objectFollowMouse;
	protected	Vector3				objOriginPos;
	protected	UIButton				objToReturn;
	protected	Camera				uiCam;
	protected	int 					minIdx;
	protected	int					diff				= 11;
	protected	int					maxidx				= 87;
	protected	bool					isFree;
	protected	Vector3				clickPoint;
	protected	bool					win					= true;

	/// <summary>
	/// Comma-separated index lists read with the Module helpers; CheckRubber reads rubberLoc and
	/// maps each entry to a checkRect index.
	/// </summary>
	protected	string				rightIdx			= "10,21,32,43,54,65,76,87";
	protected 	string				row1				= "1,12,23,34,45,56,67,78";
	protected 	string				row2				= "2,13,24,35,46,57,68,79";
	protected 	string				row8				= "8,19,30,41,52,63,74,85";
	protected 	string				row9				= "9,20,31,42,53,64,75,86";
	protected 	string				rubberLoc			= "35,36,46,47,57,58,68,69";	

	public override void SetGameMode()
	{
		GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
		interfaceController.beginBringInUI = false;
		nextLocation[0] = GameObject.Find("Back").GetComponent<UIButton>();
		nextLocation[1] = GameObject.Find("Skip").GetComponent<UIButton>();
	}
	
	public override void PreviousScene ()
	{
		interfaceController.beginBringInUI = true;
	}
	
	public override void SetDelegate ()
	{
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.FINISH_MG = false;

		nextLocation[0].SetValueChangedDelegate(LoadLevel);
		nextLocation[1].SetValueChangedDelegate(CheckSkip);

		// object snap
		for(int i=0; i<objectSnap.Length; i++)
		{
			objectSnap[i].isDraggable = true;
			objectSnap[i].SetDragDropDelegate(DragDropProcess);
		}

		objectSnap[0].Data = "36";
		objectSnap[1].Data = "51";
		objectSnap[2].Data = "62";
		objectSnap[3].Data = "76";
		objectSnap[4].Data = "4";
		objectSnap[5].Data = "65";
		objectSnap[6].Data = "47";
		objectSnap[7].Data = "50,61,72";
		objectSnap[8].Data = "48,59,70";
		objectSnap[9].Data = "55,56";
		objectSnap[10].Data = "81,82";
		objectSnap[11].Data = "15,16";
		objectSnap[12].Data = "83,84";
		objectSnap[13].Data = "26,27,37,38";
		objectSnap[14].Data = "6,7,17,18";
		objectSnap[15].Data = "28,29,39,40";
		objectSnap[16].Data = "63,64,74,75,85,86";
		objectSnap[17].Data = "33,34,35,44,45,46";
		objectSnap[18].Data = "41,42,43,52,53,54";
		objectSnap[19].Data = "8,9,10,19,20,21,30,31,32";
		objectSnap[20].Data = "66,67,68,69,77,78,79,80";
		objectSnap[21].Data = "0,1,2,3,11,12,13,14,22,23,24,25";

		// check point to see if not allow to put the item
		for(int i=0; i<checkRect.Length; i++)
		{
			// These eight cells start with Data false and all others true; a rubberLoc cell still
			// true blocks the win in CheckRubber.
			if(i==5 || i==49 || i==57 || i==58 || i==60 || i==71 || i==73 || i==87)
				checkRect[i].Data = false;
			else
			{
				checkRect[i].Data = true;
			}
			checkRect[i].SetValueChangedDelegate(CheckPos);			
		}
		
		uiCam = userInterface.GetComponentInChildren<exPixelPerfectCamera>().GetComponent<Camera>();

		rubber.SetInputDelegate(CheckOverRubber);
		rubber.SetValueChangedDelegate(CheckRubber);
		
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		// Delayed by 0.2 seconds.
		Invoke("CallHelpForMG", 0.2f);
	}
	
	public override void SetCursorOrShowTextMode(string name)
	{
		if(name == "Bottom Location")
 		{
 			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
 		}
	}

	public override void LimitToClick(IUIObject obj)
	{
		// Any click while a piece is held sends it back to where it was picked up.
		if(objToDrag != null)
			ReleaseObjDrag();
	}

	void DragDropProcess(EZDragDropParams parms)
    {
        UIButton objDrop	= parms.dragObj as UIButton;
        
        switch (parms.evt)
        {
        case EZDragDropEvent.StartDrag: // NOTIFY START DRAG.
        	rubber.GetComponent<BoxCollider>().enabled = false;
            // Raised one draw layer for the drag; EndDrag lowers it by the same amount.
            objDrop.SetDrawLayer(objDrop.drawLayer + 1);
        	interfaceController.PlaySFX("MG_RubberTire_Drag");
            break;
        case EZDragDropEvent.Drop: // NOTIFY DROP.
			 // The checkRect cell whose name matches the drop target handles the drop, and the
			 // search stops at the first match.
			 if(objDrop.DropTarget != null && objDrop.DropTarget.name != "Background")	// <<<< Move to another 
			 {	
				for(int i=0; i<checkRect.Length; i++)
				{
				   if(checkRect[i].name == objDrop.DropTarget.name)	// if drop on checkPoint
				   {
				   		// Set before the check so a LimitToClick during the drop can still release
				   		// this piece.
				   		objToDrag = objDrop;	// for check handler when on LimitToClick
				   		if(CheckDropItemReturn(checkRect[i]))
				   		{
					   		objDrop.DropHandled = true;
					   		rubber.GetComponent<BoxCollider>().enabled = true;
				   		}
				   		else
						   	objDrop.DropHandled = false;
				   		break;
				   }
				}
			 }

            break;
        case EZDragDropEvent.EndDrag: // NOTIFY END DRAG.
			// Cleared at every drag end, whether the drop was handled or not, and the rubber
			// collider comes back on.
			objToDrag = null;
        	rubber.GetComponent<BoxCollider>().enabled = true;
			objDrop.SetDrawLayer(objDrop.drawLayer - 1);
        	interfaceController.PlaySFX("MG_RubberTire_Drop");
            break;
        }
    }

	void CheckOverRubber(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE)
		{	
			if(isFree)
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
			else
 	 			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.minigame;
		}
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF)
		{
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
			showComment.HideComment(true);
		}
	}

	void CheckRubber(IUIObject obj)
	{
		if(objToDrag == null)
		{
			win = true;
			// GetItemPos is called with i+1, so its positions count from 1: for the first entry,
			// position 1 gives "35" and checkRect[35] is tested.
			for(int i=0; i<Module.GetItemCount(rubberLoc); i++)
			{
				// One cell still true is enough to show the stuck comment and stop the loop with
				// win false.
				if((bool)checkRect[int.Parse(Module.GetItemPos(rubberLoc,(i+1)))].Data == true)
				{
					showComment.ShowComment("rubber_tires_still_stuck");
					win = false;
					break;
				}
			}

			if(win)
			{
				// Both rubber delegates are removed first so a later click cannot run the check or
				// finish the game again.
				rubber.RemoveInputDelegate(CheckOverRubber);
				rubber.RemoveValueChangedDelegate(CheckRubber);
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
				MinigameFinished();
			}
		}
	}

	/// <summary>
	/// A click picks up a piece when nothing is held; otherwise it returns the held piece.
	/// </summary>
	void CheckObject(IUIObject obj)
	{
		if(objToDrag == null)
		{
			UIButton objDrag = obj as UIButton;
			objDrag.SetDrawLayer(objDrag.drawLayer + 1);
			SetObjectDrag(objDrag);
		}
		else
		{
			ReleaseObjDrag();
		}
	}

	void SetObjectDrag(UIButton objDrag)
	{
		
		interfaceController.PlaySFX("MG_RubberTire_Drag");
		rubber.GetComponent<BoxCollider>().enabled = false;
		objToDrag = objDrag;
		// Saved so ReleaseObjDrag can put the piece back at this local position.
		objOriginPos = objDrag.transform.localPosition;
		objectFollowMouse = true;
		// The piece's own collider stays off until SettingDragToOriginal runs after the return
		// fade.
		objToDrag.GetComponent<BoxCollider>().enabled = false;
	}
	
	void ReleaseObjDrag()
	{
	
		// Kept in its own field because objToDrag is cleared below and the fade callback still
		// needs this piece.
		objToReturn = objToDrag;
		objToReturn.transform.localPosition = objOriginPos;
		objToDrag = null;
		objectFollowMouse = false;
		// Fades the returned piece from transparent to white over 0.5 seconds, then calls
		// SettingDragToOriginal.
		FadeSprite.Do(objToReturn, EZAnimation.ANIM_MODE.FromTo, new Color(1f, 1f, 1f, 0f), Color.white, EZAnimation.linear, 0.5f, 0.0f, null, SettingDragToOriginal);
	}

	void SettingDragToOriginal(EZAnimation anim)
	{
		// Undoes SetObjectDrag and CheckObject: the piece's collider comes back on, its draw layer
		// drops by one and the rubber becomes clickable again.
		objToReturn.GetComponent<BoxCollider>().enabled = true;
		objToReturn.SetDrawLayer(objToReturn.drawLayer - 1);
		rubber.GetComponent<BoxCollider>().enabled = true;
	}

	void CheckPos(IUIObject obj)
	{
		// Each checkRect cell routes its click here with itself as the argument.
		UIButton objDrop = obj as UIButton;
		CheckDropItem(objDrop);
	}
}
