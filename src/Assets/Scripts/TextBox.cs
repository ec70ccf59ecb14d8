/*
 * Shows a localized tooltip framed by four buttons, with its text typed out by a Typewriter, for
 * about five seconds while following the mouse. ShowTextBox ignores calls while a box is showing.
 * It measures the text in textShow, hands the text to textHolder, positions the bars, frames and
 * close buttons, and then WaitASecond reveals them after 0.1 s and starts a five-second timer. The
 * timer dismisses the panel, and SetDisable then hides everything through HideTextBox. LateUpdate
 * moves the panel each frame with MoveText while showText is set.
 */
using UnityEngine;
using System.Collections;

public class TextBox : MonoBehaviour
{
	public UIPanel panel;
  public UIProgressBar bar1;
  public UIProgressBar bar2;
	public UIButton closeBar1;
	public UIButton closeBar2;
  public UIButton frame1;
  public UIButton frame2;
  public UIButton frame3;
  public UIButton frame4;
	public Typewriter textHolder;
  public SpriteText textShow;
  protected float barValue;
  protected Vector3 mousePos;
  protected Camera mainCamera;
	protected int charSize = -1;
	protected float stopPosX;
	protected float stopPosY;
	protected bool showText;
	protected bool beginCount;
	protected float totalTextWidth;
  protected bool showBar1;

  void Start() 
  {
    mainCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
  }

  public void SetDisable(UIPanelBase panel, EZTransition transition)
  {
		HideTextBox(true);	
  }

	public void ShowTextBox(string text) 
	{
		// Calls made while a box is showing do nothing, so a new text cannot replace the current
		// one.
		if(!showText) {
			text = TextManager.GetText(text, true);
			showText = true;
	    textHolder.text = "";
	    textShow.Text = text;
			barValue = textShow.TotalWidth / bar1.width;

			// The measured width is cached here because MoveText uses totalTextWidth, not
			// textShow, for its clamp.
			totalTextWidth = textShow.TotalWidth;

			if(textShow.GetDisplayLineCount() > 1) {
				// The frames sit 2.5 units right of and below the bar. frame2 is 62.5 units below
				// the bar for multi-line text and 32.5 for a single line.
				frame1.transform.position = new Vector3(bar2.transform.position.x + 2.5f, bar2.transform.position.y - 2.5f, frame1.transform.position.z);
				bar2.Value = barValue + 0.05f;
				showBar1 = false;
				frame2.transform.position = new Vector3(frame1.transform.position.x, bar2.transform.position.y - 62.5f, frame2.transform.position.z);
				// The close button is placed 16 units past the end of the text, on frame1's row.
				closeBar2.transform.position = new Vector3(frame1.transform.position.x + textShow.TotalWidth + 16f, frame1.transform.position.y, closeBar2.transform.position.z);
			} else {
				frame1.transform.position = new Vector3(bar1.transform.position.x + 2.5f, bar1.transform.position.y - 2.5f, frame1.transform.position.z);
				bar1.Value = barValue + 0.05f;
				showBar1 = true;
				frame2.transform.position = new Vector3(frame1.transform.position.x, bar1.transform.position.y - 32.5f, frame2.transform.position.z);
				closeBar1.transform.position = new Vector3(frame1.transform.position.x + textShow.TotalWidth + 16f, frame1.transform.position.y, closeBar1.transform.position.z);
			}
	    // The text moves to textHolder and textShow is emptied, so the typewriter started in
	    // WaitASecond builds it up.
	    textHolder.text = text;
	    textShow.text = "";

			// frame3 and frame4 close the right side, 17 units past the text end, on the rows of
			// frame1 and frame2.
			frame3.transform.position = new Vector3(frame1.transform.position.x + textShow.TotalWidth + 17, frame1.transform.position.y, frame3.transform.position.z );
			frame4.transform.position = new Vector3(frame2.transform.position.x + textShow.TotalWidth + 17, frame2.transform.position.y, frame4.transform.position.z );

			// The reveal is delayed by 0.1 s in WaitASecond.
			StartCoroutine(WaitASecond(text));
		}
	}

	IEnumerator HowLongTextShow()
	{
		// The text stays for five seconds, then the panel is dismissed and SetDisable runs when
		// the dismissal transition ends.
		yield return new WaitForSeconds(5f);
		panel.AddTempTransitionDelegate(SetDisable);
		panel.Dismiss();
	}
	
	public void FadeTextBox()
	{
		showText = false;
		panel.AddTempTransitionDelegate(SetDisable);
		panel.Dismiss();
	}
	
	public void HideTextBox(bool visible)
	{
		// Stopping the coroutines here also cancels a pending WaitASecond, so a hide during the
		// 0.1 s delay prevents the box from reappearing.
		StopAllCoroutines();

    // The body runs only when bar1 is assigned. Otherwise showText stays unchanged.
    if(bar1 != null) {
		bar1.Hide(visible);
		bar2.Hide(visible);
		frame1.Hide(visible);
		frame2.Hide(visible);
		frame3.Hide(visible);
		frame4.Hide(visible);
		closeBar1.Hide(visible);
		closeBar2.Hide(visible);
	    textShow.Text = "";

	    textHolder.text = "";
	    // Restarts the typewriter after its text has been cleared.
	    textHolder.BeginConversation();
	    textShow.Hide(visible);
			showText = false;
    }
	}

	IEnumerator WaitASecond(string text) 
	{
		yield return new WaitForSeconds(.1f);
		// showBar1, set by ShowTextBox, picks the single-line or the multi-line bar pair.
		if(showBar1) {
			bar1.Hide(false);
			closeBar1.Hide(false);
		} else {
			bar2.Hide(false);
			closeBar2.Hide(false);
		}
    frame1.Hide(false);
    frame2.Hide(false);
    frame3.Hide(false);
    frame4.Hide(false);
    textShow.Hide(false);
    textHolder.BeginConversation();
		panel.BringIn();
		StartCoroutine(HowLongTextShow());
		// beginCount lets LateUpdate cancel this timer once after showText turns off.
		beginCount = true;
	}
	
	void MoveText() 
	{
    // The panel moves only while both text fields are non-empty.
    if(textShow.Text != "" && textHolder.text != "") {
    	mousePos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
    	// frame4 marks the lower-right corner, so it is tested against the right limit x 500 and
    	// the bottom limit y -380. A right pin puts the panel 20 units left of the text width from
    	// 500.
    	if(frame4.transform.position.x > 500f) {
    		panel.transform.position = new Vector3(500f - totalTextWidth - 20f, mousePos.y - 30f, panel.transform.position.z);  
    		stopPosX = panel.transform.position.x;
    	} else if(frame4.transform.position.y < -380f) {
    		panel.transform.position = new Vector3(mousePos.x + 20f, -380f + (35 * textShow.GetDisplayLineCount()), panel.transform.position.z);
    		stopPosY = panel.transform.position.y;
    	} else {
    		if(stopPosX != 0) {
    			// A horizontal pin is released once the mouse moves left of frame1.
    			if(mousePos.x < frame1.transform.position.x) {
    				panel.transform.position = new Vector3(mousePos.x, mousePos.y - 30f, panel.transform.position.z);
    				stopPosX = 0;
    			} else {
    				panel.transform.position = new Vector3(panel.transform.position.x, mousePos.y - 30f, panel.transform.position.z);
    			}
    		}
    		if(stopPosY != 0) {
    			if(mousePos.y > -300f) {
    				panel.transform.position = new Vector3(mousePos.x, mousePos.y - 30f, panel.transform.position.z);
    				stopPosY = 0;
    			} else {
    				// While pinned vertically and below y -300, only x follows the mouse, 20 units
    				// to its right.
    				panel.transform.position = new Vector3(mousePos.x + 20f, panel.transform.position.y, panel.transform.position.z);
    			}
    		}
    		if(stopPosX == 0 && stopPosY == 0) {
    			panel.transform.position = new Vector3(mousePos.x, mousePos.y - 30f, panel.transform.position.z);
    		}
    	}
    }
	}
	/// <summary>
	/// The tooltip follows the mouse once per frame after Update has run.
	/// </summary>
	void LateUpdate()
	{
		if(showText) {
			MoveText();
		} else {
			if(beginCount) {
				StopAllCoroutines();
				beginCount = false;
			}
		}
	}
}
