/*
 * Runs a scene whose camera wobbles under a double-vision effect, with exits to "Scene 59" and
 * "Scene 61". PreviousScene finds the CC_DoubleVision component on the main camera, enables it and
 * sets urutDizzy to 50, which starts the state machine in LateUpdate. LoadLevel sets urutDizzy
 * back to 0 and disables the effect before loading the next level. Most other overrides just
 * forward to SceneBase.
 */
using UnityEngine;
using System.Collections;

public class Scene60 : SceneBase {
	
	#region Member Variables

	// Reference level-specific elements here
	protected CC_DoubleVision dizzyEffect;
	/// <summary>
	/// Wobble state read by LateUpdate: 0 is idle, 50 moves to 60 on the next frame, 60 picks a new
	/// target and 70 eases toward it.
	/// </summary>
	protected int urutDizzy;
	/// <summary>
	/// Number of axes given a new target in state 60: 0 (none), 1 (x only) or 2 (x and y).
	/// </summary>
	protected int randArah;
	/// <summary>
	/// Real time at which the current target was picked; state 70 goes back to 60 once a second has
	/// passed.
	/// </summary>
	protected float getTimer;
	protected Vector2 randDisplace;
	#endregion
	
	#region Main Class Members
	
	public override void SetGameMode ()
	{
		base.SetGameMode();
	}
	
	public override void PreviousScene()
	{
		GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 60";
		
		dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
		dizzyEffect.enabled = true;
		urutDizzy = 50;	
	}
	
	public override IEnumerator LoadAllSound()
	{
		return base.LoadAllSound();
	}
	
	/// <summary>
	/// Maps the hovered object's name to a cursor status; names not listed leave the status
	/// unchanged.
	/// </summary>
	public override void SetCursorOrShowTextMode (string name)
	{
		if (name == "Bottom Location") {
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
		
		if (name == "Up Location") {
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
		}
		
		if (name == "PopUp Wastafel") {
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
		}
		
		if (name == "Prevent PopUp Click") {
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}
	
	public override void CheckDropItem (IUIObject obj)
	{
		base.CheckDropItem(obj);
	}
	
	public override void DropEvent (UIButton obj)
	{
		string get_name_button = string.Empty;
		UIButton btn = null;
		
		get_name_button = obj.name;
		btn = obj.Data as UIButton;
		
		if(get_name_button == obj.name && btn.name.ToLower() == string.Empty){
		
		}
		
		base.DropEvent(obj);
	}
	
	public override void GetItem (IUIObject obj)
	{
		base.GetItem(obj);
	}
	
	public override void SetDelegate ()
	{
		base.SetDelegate();
	}
	
	public override void RemoveDelegate ()
	{
		base.RemoveDelegate();
	}
	
	public override void ShowPopUp (IUIObject obj)
	{
		base.ShowPopUp(obj);
	}
	
	public override void SetPopUpDelegate ()
	{
		base.SetPopUpDelegate();
	}
	
	public override void PopUpPanelFinish (UIPanelBase panel, EZTransition transision)
	{
		base.PopUpPanelFinish(panel, transision);
	}

	public override void RemovePopUpDelegate ()
	{
		base.RemovePopUpDelegate();
	}
	
	public override void ClosePopUp ()
	{
		base.ClosePopUp();
	}

	public override void ClickEvent (IUIObject obj)
	{
		base.ClickEvent(obj);
	}
	
	public override void LoadLevel (string name)
	{
		// Setting urutDizzy to 0 leaves LateUpdate's switch with no matching case, and the effect
		// is switched off before the level changes.
		if (name == "Bottom Location") {
			urutDizzy = 0;
			dizzyEffect.enabled = false;
		loadName = "Scene 59";
		Application.LoadLevel (loadName);
		}
		
		if (name == "Up Location") {
			urutDizzy = 0;
			dizzyEffect.enabled = false;
		loadName = "Scene 61";
		Application.LoadLevel (loadName);
		}
	}

	public override void PreventToNextLocation (IUIObject obj)
	{
		base.PreventToNextLocation(obj);
	}
	#endregion
	
	#region Animation Callbacks
	
	private void AnimAnnieFinished(EZAnimation anim) {
		UIManager.instance.UnlockInput();
	}
	
	private void ShowCommentAnnieToMansion(){
				
		showStaticComment.ShowStaticComment("annie_to_mansion");
	}
	#endregion
	
	#region Unity Lifecycle
	
	
	/// <summary>
	/// Random.Range(0, 3) on ints gives 0, 1 or 2. Each axis that gets a new target takes the sign
	/// opposite the current displacement, with zero treated as negative, and a size from 0.1 to
	/// 0.8, so the image swings back and forth. State 70 moves displace by 0.8 × deltaTime of the
	/// remaining gap each frame. At 60 fps that is about 1.3%, so the target is seldom reached
	/// before the next retarget one second later.
	/// </summary>
	void LateUpdate () {
		switch (urutDizzy)
			{
				case 50: urutDizzy = 60; break;
				case 60: 
				randArah = Random.Range(0 , 3);
			
						if (randArah > 0) {
							if (dizzyEffect.displace.x <= 0) {
								randDisplace.x = Random.Range(0.1f, 0.8f);
							} else {
								randDisplace.x = 0 - Random.Range(0.1f, 0.8f);
							}
							randArah --;
						}
				
						if (randArah > 0) {
							if (dizzyEffect.displace.y <= 0) {
								randDisplace.y = Random.Range(0.1f, 0.8f);
							} else {
								randDisplace.y = 0 - Random.Range(0.1f, 0.8f);
							}
							randArah --;
						}
				getTimer = Time.realtimeSinceStartup;	
				urutDizzy = 70;	
					break;
				case 70:
				dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace, randDisplace, 0.8f * Time.deltaTime);
				if (Time.realtimeSinceStartup - getTimer >= 1f) {
					urutDizzy = 60;
				}
				break;
			}
	}
	#endregion
}
