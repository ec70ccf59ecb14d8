/*
 * Runs the item merge popup: items are placed one per call into left, middle or right slots, and
 * matching final sprites are filled in separately. With a two-item merge, once both finals are
 * visible they grow to 1.2 scale, shrink to zero, and are replaced by a result sprite that scales
 * up before UserInterface is asked to hand out the merged item. Animation steps are chained
 * through completion callbacks on final1 and result, so each stage starts only when the previous
 * one ends. Sprite frames come from positions in the comma-separated name lists built in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MergeItem : MonoBehaviour {
	public UserInterface userInterface;
	public UIButton checkCancel;
	public UIButton background;
	public UIButton sfbtn_merge;
	public UIButton checkItemDrop;
	public UIButtonMelvato leftSideItem;
	public UIButtonMelvato middleSideItem;
	public UIButtonMelvato rightSideItem;
	public UIButtonMelvato final1;
	public UIButtonMelvato final2;
	public UIButtonMelvato final3;
	/// <summary>
	/// Sprite that grows in after the finals vanish; its name and frame are set in ShowResult.
	/// </summary>
	public UIButtonMelvato result;
	
	public AudioClip[] sfxPopUpMergeClip;
	public AudioSource sfxPopUpMerge;
	
	/// <summary>
	/// Comma-separated item names; Module.CheckItem on this list gives the frame for a slot sprite.
	/// </summary>
	[HideInInspector]
	public string listItem = string.Empty;
	[HideInInspector]
	public string listFinal = string.Empty;
	[HideInInspector]
	public string listResult = string.Empty;
	/* START ADD MERGE HERE */
	[HideInInspector]
	public List<string> itemMerge = new List<string>();
	/// <summary>
	/// 2 or 3 once ShowMergeItem has run, depending on whether a third item was given.
	/// </summary>
	[HideInInspector]
	public int itemMergeCount = -1;
	/// <summary>
	/// This class only reads this value; ShowResult uses it to choose the result name and frame.
	/// </summary>
	[HideInInspector]
	public int idxMergeChoose = -1;
	[HideInInspector]
	public string leftDataItem = string.Empty;
	[HideInInspector]
	public string middleDataItem = string.Empty;
	
	// Use this for initialization
	void Start () {
		/* START ADD MERGE HERE */
		//this is for 2 item merging
		itemMerge.Add("batteries,flashlight");
		// Each entry names a pair of items that merge together.
		itemMerge.Add("blacktape,brokenbucket");
		itemMerge.Add("diamond,glass_cutter");
		itemMerge.Add("gardenshear,gloves");
		itemMerge.Add("rubbergloves,screwdriver");
		itemMerge.Add("rag,wrench");
		itemMerge.Add("mousetrap,cheese");
		
		//if you change merge item name on below, make sure you also change on ItemDropGroup from the scene of the puzzle or change the sprite of the item name.
		listItem = "batteries,flashlight,blacktape,brokenbucket,diamond,glass_cutter,gardenshear,gloves,rubbergloves,screwdriver,rag,wrench,mousetrap,cheese";
		listFinal = listItem;
		// Result names in the same order as the pairs listed above.
		listResult = "flashlight_batteries_result,bucket_blacktape_result,glass_cutter_diamond_result,garden_shear_result,screwdriver_gloves_result,wrench_rag_result,mousetrapandcheese";
		
		//if you have 3 item to merge, you must add it first that text with underscore then brace with item that you want to merge the 3 item.
		//ex. floppydisk_coordinates {batterydisk,floppydisk,keycardI,multi_meter,paperfold_I,paperfold_II,paperfold_result,remotecontrol,ring,roughdrawings} 
		//ex. chip_chipII_result {pokerchips,suncapsule}
	}
	
	/// <summary>
	/// An empty item3 selects the two-item layout.
	/// </summary>
	public void ShowMergeItem(string item1,string item2,string item3)
	{
		sfxPopUpMerge.volume = _SettingSaveLoad.SettingData().sfxVolume;
		sfxPopUpMerge.PlayOneShot(sfxPopUpMergeClip[0]);
		
		background.Hide(false);
		
		checkItemDrop.Hide(false);
		checkItemDrop.GetComponent<BoxCollider>().enabled = true;
		checkItemDrop.GetComponent<BoxCollider>().size = new Vector3(340,148,0);
		
		checkCancel.Hide(false);
		
		result.Hide(true);
		
		// Two items sit at x -70 and 40; three sit at -100, 0 and 100.
		if(item3 == string.Empty)
		{
			itemMergeCount = 2;
			leftSideItem.transform.localPosition = new Vector3(-70,45,-1);
			middleSideItem.transform.localPosition = new Vector3(40,45,-1);
		}
		else
		{
			itemMergeCount = 3;
			leftSideItem.transform.localPosition = new Vector3(-100,45,-1);
			middleSideItem.transform.localPosition = new Vector3(0,45,-1);
		}
		
		// Zero-duration animations reset the slots and finals to full scale and the result to
		// zero, so the result can grow later in ShowResult.
		AnimateScale.Do(leftSideItem.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0,0,null,null);
		AnimateScale.Do(middleSideItem.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0,0,null,null);
		AnimateScale.Do(final1.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0,0,null,null);
		AnimateScale.Do(final2.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0,0,null,null);
		AnimateScale.Do(final3.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0,0,null,null);
		// After these lines left and middle slots sit at z -2 while the right slot sits at z -1.
		AnimateScale.Do(result.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(0,0,1),EZAnimation.linear,0,0,null,null);
		
		leftSideItem.transform.localPosition = new Vector3(leftSideItem.transform.localPosition.x,leftSideItem.transform.localPosition.y,-2);
		middleSideItem.transform.localPosition = new Vector3(middleSideItem.transform.localPosition.x,middleSideItem.transform.localPosition.y,-2);
		rightSideItem.transform.localPosition = new Vector3(rightSideItem.transform.localPosition.x,rightSideItem.transform.localPosition.y,-2);
		rightSideItem.transform.localPosition = new Vector3(100,45,-1);
		
		result.name = "Result";
		
		// Only the first slot that is empty for both its item and its final is filled, in left,
		// middle, right order, so each call places at most one item.
		if(item1 != string.Empty && leftSideItem.IsHidden() && final1.IsHidden())
		{
			leftSideItem.name = "Left Side Item";
			// Frame is one less than what Module.CheckItem returns for the name in listItem.
			leftSideItem.gotoAndStop(Module.CheckItem(item1,listItem) - 1);
			leftSideItem.GetComponent<BoxCollider>().enabled = true;
			leftSideItem.GetComponent<BoxCollider>().size = new Vector3(75,107,0);
			StartCoroutine(GotoAndStopComplete(leftSideItem));
		}
		else if(item2 != string.Empty && middleSideItem.IsHidden() && final2.IsHidden())
		{
			middleSideItem.name = "Middle Side Item";
			middleSideItem.gotoAndStop(Module.CheckItem(item2,listItem) - 1);
			middleSideItem.GetComponent<BoxCollider>().enabled = true;
			middleSideItem.GetComponent<BoxCollider>().size = new Vector3(75,107,0);
			StartCoroutine(GotoAndStopComplete(middleSideItem));
		}
		else if(item3 != string.Empty && rightSideItem.IsHidden() && final3.IsHidden())
		{
			rightSideItem.name = "Right Side Item";
			rightSideItem.gotoAndStop(Module.CheckItem(item3,listItem) - 1);
			rightSideItem.GetComponent<BoxCollider>().enabled = true;
			rightSideItem.GetComponent<BoxCollider>().size = new Vector3(75,107,0);
			StartCoroutine(GotoAndStopComplete(rightSideItem));
		}
	}
	
	/// <summary>
	/// Fills final1 if hidden, otherwise final2; if both are showing nothing happens.
	/// </summary>
	public void ShowFinalItem(int frame)
	{
		final1.transform.localPosition = new Vector3(final1.transform.localPosition.x,final1.transform.localPosition.y,-2);
		final2.transform.localPosition = new Vector3(final2.transform.localPosition.x,final2.transform.localPosition.y,-2);
		
		if(final1.IsHidden())
		{
			StartCoroutine(GotoAndStopComplete(final1));
			// The coroutine starts first but runs at the end of the frame, so the frame is already
			// set when it reveals the button.
			final1.gotoAndStop(frame);
			if(frame == 13)
				final1.transform.localPosition = new Vector3(final1.transform.localPosition.x,final1.transform.localPosition.y,-2);
			
			// Finals take no clicks.
			final1.GetComponent<BoxCollider>().enabled = false;
		}
		else if(final2.IsHidden())
		{
			StartCoroutine(GotoAndStopComplete(final2));
			final2.gotoAndStop(frame);
			if(frame == 13)
				final2.transform.localPosition = new Vector3(final2.transform.localPosition.x,final2.transform.localPosition.y,-2);
			
			final2.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	/// <summary>
	/// Called when final1 finishes growing; shrinking final1 then triggers ShowResult.
	/// </summary>
	private void ScaleDownObject(EZAnimation anim)
	{
		AnimateScale.Do(final1.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(0,0,1),EZAnimation.linear,0.5f,0,null,ShowResult);
		AnimateScale.Do(final2.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(0,0,1),EZAnimation.linear,0.5f,0,null,null);
	}
	
	/// <summary>
	/// Reveals both finals and scales them by 1.2 from zero, chaining into ScaleDownObject from
	/// final1's animation.
	/// </summary>
	public void ScaleUpObject(EZAnimation anim)
	{
		final1.Hide(false);
		final2.Hide(false);
		
		AnimateScale.Do(final1.gameObject,EZAnimation.ANIM_MODE.By,new Vector3(0f,0f,1f),new Vector3(1.2f,1.2f,1),EZAnimation.linear,0.5f,0,null,ScaleDownObject);
		AnimateScale.Do(final2.gameObject,EZAnimation.ANIM_MODE.By,new Vector3(0f,0f,1f),new Vector3(1.2f,1.2f,1),EZAnimation.linear,0.5f,0,null,null);
	}
	
	/// <summary>
	/// Hides all finals and shows the result sprite.
	/// </summary>
	private void ShowResult(EZAnimation anim)
	{
		final1.Hide(true);
		final2.Hide(true);
		final3.Hide(true);
		
		// Name uses position idxMergeChoose + 1 in listResult while the frame uses idxMergeChoose,
		// so an index of 0 pairs the first result name with frame 0.
		result.name = Module.GetItemPos(listResult,(idxMergeChoose + 1));
		result.gotoAndStop(idxMergeChoose);
		result.Hide(false);
		
		AnimateScale.Do(result.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0.5f,0,null,CreateMergeItem);
	}
	
	/// <summary>
	/// Last stage of the chain: unlocks input, hides the merge button and hands out the merged
	/// item.
	/// </summary>
	private void CreateMergeItem(EZAnimation anim)
	{
		UIManager.instance.UnlockInput();
		sfbtn_merge.Hide(true);
		userInterface.GetItemMerge(itemMergeCount);
		
		// Tutorial flag 13 is set and saved only the first time a merge completes.
		if(!_GameSaveLoad.GameData().tutoDone[13])
		{
			_GameSaveLoad.GameData().tutoDone[13] = true;
			_GameSaveLoad.Save();
		}
	}
	
	/// <summary>
	/// Restores click areas on all three slots with the same 75 by 107 size that ShowMergeItem
	/// uses.
	/// </summary>
	public void EnableColliderItem()
	{
		leftSideItem.GetComponent<BoxCollider>().enabled = true;
		leftSideItem.GetComponent<BoxCollider>().size = new Vector3(75,107,0);
		middleSideItem.GetComponent<BoxCollider>().enabled = true;
		middleSideItem.GetComponent<BoxCollider>().size = new Vector3(75,107,0);
		rightSideItem.GetComponent<BoxCollider>().enabled = true;
		rightSideItem.GetComponent<BoxCollider>().size = new Vector3(75,107,0);
	}
	
	/// <summary>
	/// Hides the whole popup and disables the drop area and slot colliders.
	/// </summary>
	public void HideMergeItem()
	{
		background.Hide(true);
		
		checkItemDrop.Hide(true);
		checkItemDrop.GetComponent<BoxCollider>().enabled = false;
		
		checkCancel.Hide(true);
		
		leftSideItem.Hide(true);
		middleSideItem.Hide(true);
		rightSideItem.Hide(true);
		
		leftSideItem.GetComponent<BoxCollider>().enabled = false;
		middleSideItem.GetComponent<BoxCollider>().enabled = false;
		rightSideItem.GetComponent<BoxCollider>().enabled = false;
		
		final1.Hide(true);
		final2.Hide(true);
		final3.Hide(true);
		result.Hide(true);
	}
	
	/// <summary>
	/// Reveals the button after the frame ends; if a two-item merge now has both finals visible, it
	/// closes the merge tutorial, plays clip 3 and starts the grow-shrink-result chain.
	/// </summary>
	private IEnumerator GotoAndStopComplete(UIButtonMelvato button) {
		yield return new WaitForEndOfFrame();
		
		button.Hide(false);
		
		// Three-item merges do not start the animation from here.
		if(itemMergeCount == 2 && !final1.IsHidden() && !final2.IsHidden())
		{
			GameObject.Find("Controller").GetComponent<SceneBase>().CloseTutoMerge();
			
			sfxPopUpMerge.volume = _SettingSaveLoad.SettingData().sfxVolume;
			sfxPopUpMerge.PlayOneShot(sfxPopUpMergeClip[3]);
			
			// Only final1's animation carries the callback, so ScaleDownObject runs once.
			AnimateScale.Do(final1.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1.2f,1.2f,1),EZAnimation.linear,0.5f,0,null,ScaleDownObject);
			AnimateScale.Do(final2.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1.2f,1.2f,1),EZAnimation.linear,0.5f,0,null,null);
		}
	}
}
