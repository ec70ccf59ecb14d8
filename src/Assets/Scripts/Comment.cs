/*
 * Shows a localized tooltip that follows the mouse for about two seconds. ShowComment sets the
 * text, sizes either the single-line bar pair (bar1, closeBar1) or the multi-line pair (bar2,
 * closeBar2) to the text width, brings in the panel and restarts a two-second timer. When the
 * timer ends, the panel is dismissed and SetDisable, registered as a temporary transition
 * delegate, hides every part. While showText is set, OnGUI calls MoveComment to keep the panel
 * near the mouse and inside the limits x 500 and y -380; stopPosX and stopPosY hold a pinned
 * position until the mouse moves back.
 */
using UnityEngine;
using System.Collections;

public class Comment : MonoBehaviour
{
	public UIPanel panel;
  public UIProgressBar bar1;
  public UIProgressBar bar2;
	public UIButton closeBar1;
	public UIButton closeBar2;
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

  void Start() 
  {
    // mainCamera is only assigned here, so MoveComment fails if it runs before Start.
    mainCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
  }
  
  public void SetDisable(UIPanelBase panel, EZTransition transition)
  {
		// Passing true hides all the parts.
		HideComment(true);	
  }
  
  void OnDestroy()
  {
	    panel = null;
	    bar1 = null;
	    bar2 = null;
	    closeBar1 = null;
	    closeBar2 = null;
	    textHolder = null;
	    textShow = null;
  }

	public void ShowComment(string text) 
	{
		// The argument is used as a lookup for TextManager, and the result replaces it.
		text = TextManager.GetText(text, true);
		showText = true;
		textShow.Text = text;
		// The fill is the text width as a fraction of the bar width: text 150 wide on a 300-wide
		// bar gives 0.5, and the 0.05 added below makes the fill 0.55.
		barValue = textShow.TotalWidth / bar1.width;
		if(textShow.GetDisplayLineCount() > 1) {
			bar2.Value = barValue + 0.05f;
			bar2.Hide(false);
			// The close button goes 2.5 + 16 units past the end of the text, on the bar's row.
			closeBar2.transform.position = new Vector3(bar2.transform.position.x + 2.5f + textShow.TotalWidth + 16, bar2.transform.position.y, closeBar2.transform.position.z);
			closeBar2.Hide(false);

		} else {
			bar1.Value = barValue + 0.05f;
			bar1.Hide(false);
			closeBar1.transform.position = new Vector3(bar1.transform.position.x + 2.5f + textShow.TotalWidth + 16, bar1.transform.position.y, closeBar1.transform.position.z);
			
			closeBar1.Hide(false);
		}
	    textShow.text = text;
		textShow.Hide(false);
		MoveComment ();
		panel.BringIn();    
		// Cancels any earlier timer so that a repeated call restarts the full two seconds.
		StopAllCoroutines();
		StartCoroutine(HowLongTextShow());
		beginCount = true;
	}
	
	
	IEnumerator HowLongTextShow()
	{
		
		yield return new WaitForSeconds(2f);
		panel.AddTempTransitionDelegate(SetDisable);
		panel.Dismiss();
	}
	
	public void FadeTextBox()
	{
		showText = false;
		panel.AddTempTransitionDelegate(SetDisable);
		panel.Dismiss();
	}
	
	/// <summary>
	/// The argument goes straight to Hide, so true hides and false shows. showText is cleared
	/// either way, which stops OnGUI from moving the panel.
	/// </summary>
	public void HideComment(bool visible)
	{
	    bar1.Hide(visible);
	    bar2.Hide(visible);
		closeBar1.Hide(visible);
		closeBar2.Hide(visible);
	    textShow.Hide(visible);
		showText = false;
	}
	

	void MoveComment() 
	{
		mousePos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// If the active close button is past x 500, the panel is pinned so the text ends 20 units
		// left of 500. For example, a width of 200 puts the panel at x 280. Its x is stored in
		// stopPosX.
		if((textShow.GetDisplayLineCount() == 1 ? closeBar1.transform.position.x : closeBar2.transform.position.x) > 500f) {
			panel.transform.position = new Vector3(500f - textShow.TotalWidth - 20f, mousePos.y - 30f, panel.transform.position.z);  
			stopPosX = panel.transform.position.x;
		} else if((textShow.GetDisplayLineCount() == 1 ? closeBar1.transform.position.y : closeBar2.transform.position.y) < -380f) {
			// If the close button is below y -380, the panel is lifted 35 units per line above
			// -380 (two lines gives -310) and sits 20 units right of the mouse.
			panel.transform.position = new Vector3(mousePos.x + 20f, -380f + (35 * textShow.GetDisplayLineCount()), panel.transform.position.z);
    		stopPosY = panel.transform.position.y;
		} else {
			// While pinned horizontally, only y follows the mouse until the mouse moves left of
			// the active bar, which releases the pin.
			if(stopPosX != 0) {
				if(mousePos.x < (textShow.GetDisplayLineCount() == 1 ? bar1.transform.position.x : bar2.transform.position.x)) {
					panel.transform.position = new Vector3(mousePos.x, mousePos.y - 30f, panel.transform.position.z);
					stopPosX = 0;
				} else {
					panel.transform.position = new Vector3(panel.transform.position.x, mousePos.y - 30f, panel.transform.position.z);
				}
			}
			if(stopPosY != 0) {
				// A vertical pin is released once the mouse rises above y -300.
				if(mousePos.y > -300f) {
					panel.transform.position = new Vector3(mousePos.x, mousePos.y - 30f, panel.transform.position.z);
					stopPosY = 0;
				} else {
					panel.transform.position = new Vector3(mousePos.x, panel.transform.position.y, panel.transform.position.z);
				}
			}
			if(stopPosX == 0 && stopPosY == 0) {
				// With no pin in place, the panel sits 30 units below the mouse.
				panel.transform.position = new Vector3(mousePos.x, mousePos.y - 30f, panel.transform.position.z);
			}
		}
	}

	void OnGUI() 
	{
	    if(showText) {
	      MoveComment();
	    } else {
				// beginCount makes the timer cancel happen once after showText turns off, so a
				// pending dismissal does not run after the text has been hidden.
				if(beginCount) {
					StopAllCoroutines();
					beginCount = false;
				}
			}
  }
}
