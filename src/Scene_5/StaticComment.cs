/*
 * Shows a line of text, looked up through TextManager, in a fading panel, and hides ads while it
 * is up. Ads are shown again when the panel is dismissed through SetDisable. A coroutine dismisses
 * the panel after five seconds. When shown with canskip, a left click after the fade-in has
 * finished dismisses it earlier and releases any input lock.
 */
using UnityEngine;
using System.Collections;

public class StaticComment : MonoBehaviour {
    #region Variables
    public UIPanel panel;
    public UIButton bar1;
    public SpriteText textShow;
    public SpriteText textShow2;
	
    [HideInInspector]
    public bool isDone = true;
	[HideInInspector]
	public bool canSkip = false;
	
    protected Camera mainCamera;
	
    public bool showText = false;
    protected int charSize = -1;
    protected bool beginCount = false;
	protected bool canSkipText = false;
    #endregion
	
	void Start () {
		mainCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
	}
	
    #region Function with Delegate   
    public void SetDisable(UIPanelBase panel, EZTransition transition) {
        HideStaticComment(true);
        MelvatoAds.SetVisible(true);
    }
    #endregion
	
    #region Callable Function
    public void ShowStaticComment(string text) {
        ShowStaticComment(text, false);
    }

    public void ShowStaticComment(string text, bool other) {
        ShowStaticComment(text, other, false);
    }
	
    public void ShowStaticComment(string text, bool other, bool canskip) {
        MelvatoAds.SetVisible(false);
		if(canskip == true){
			canSkipText = true;
		}else{
			canSkipText = false;
		}
		
        text = TextManager.GetText(text, true);
        // Cancels the timer of any comment still on screen, so the new one gets its own full five
        // seconds.
        StopAllCoroutines();
		
        showText = true;
        bar1.Hide(false);
        if (!other) {
            textShow.Text = text;
            textShow.Hide(false);
        } else {
            textShow2.Text = text;
            textShow2.Hide(false);
        }
        isDone = false;
        // Clicks only count once the fade-in has finished and set canSkip.
        panel.AddTempTransitionDelegate(FadeInCompleted);
        panel.BringIn();
        StartCoroutine(HowLongTextShow());
		beginCount = true;
    }
    
    void FadeInCompleted(UIPanelBase panel, EZTransition transition) {
        canSkip = true;
    }
    
    IEnumerator HowLongTextShow() {
        yield return new WaitForSeconds(5f);
        panel.AddTempTransitionDelegate(SetDisable);
        panel.Dismiss();
    }

    public void FadeTextBox() {
        showText = false;
        panel.AddTempTransitionDelegate(SetDisable);
        panel.Dismiss();
        if (UIManager.Exists()) {
            if (UIManager.instance.blockInput) {
                UIManager.instance.UnlockInput();
            }
        }
    }
	
    /// <summary>
    /// The argument goes straight to Hide, so true hides the bar and both text lines; when bar1 is
    /// unassigned, nothing is done.
    /// </summary>
    public void HideStaticComment(bool visible) {
        if (bar1 != null) {
            isDone = true;
            bar1.Hide(visible);
            textShow.Hide(visible);
            textShow2.Hide(visible);
            showText = false;
        }
    }
    #endregion
	
	void LateUpdate() {
		// Once showText has been cleared, the pending timer is stopped; beginCount makes this
		// happen only once for each comment shown.
		if(!showText){
			if(beginCount){
				StopAllCoroutines();
				beginCount = false;
			}
			 return;
		}
		if(canSkipText == true && isDone == false && Input.GetMouseButtonDown(0) && canSkip == true){
			canSkip = false;
			FadeTextBox();
		}
	}
}
