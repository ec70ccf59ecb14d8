/*
 * Runs a location between Scene 58 below and Scene 60 above, and makes the camera image sway
 * through its double-vision effect while the player is here. Entering through PreviousScene
 * enables the CC_DoubleVision component on the main camera and sets the urutDizzy state to 50. The
 * per-frame LateUpdate turns that into an endless cycle: choose a random displacement target,
 * drift toward it for one real-time second, then choose again. Either exit in LoadLevel stops the
 * cycle and disables the effect first.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Scene59 : SceneBase {
    #region VARIABLE
    #region DIZZY
    protected CC_DoubleVision dizzyEffect;
    /// <summary>
    /// Cycle state. 0 idles, 50 is a one-frame start step, 60 rolls a target and 70 drifts. Because
    /// the field starts at 0, dizzyEffect is only read after PreviousScene has set it.
    /// </summary>
    protected int urutDizzy;
    /// <summary>
    /// Number of axes re-rolled in the current round: x first, then y.
    /// </summary>
    protected int randArah;
    /// <summary>
    /// Value of Time.realtimeSinceStartup when the current drift began.
    /// </summary>
    protected float getTimer;
    protected Vector2 randDisplace;
    #endregion
    #endregion

    #region PUBLIC METHODS

    public Scene59() {}

    public override void SetGameMode() {
        base.SetGameMode();
    }

    public override void PreviousScene() {
        GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 59";
        #region DIZZY
        // Looked up by the camera's path under the user-interface object; a missing object or
        // component makes the following line throw.
        dizzyEffect = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
        dizzyEffect.enabled = true;
        urutDizzy = 50;
        #endregion
    }

    public override IEnumerator LoadAllSound() {
        return base.LoadAllSound();
    }

    public override void SetCursorOrShowTextMode(string name){
        // Each exit gets its direction cursor, the basin pop-up gets zoom and the click blocker
        // gets down; unmatched names keep the current cursor status.
        if(name == "Bottom Location"){
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
        else if(name == "Up Location") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.up;
        }
        else if(name == "PopUp Wastafel") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.zoom;
        }
        else if(name == "Prevent PopUp Click") {
            GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
        }
    }

    public override void CheckDropItem(IUIObject obj) {
        base.CheckDropItem(obj);
    }

    public override void DropEvent(UIButton obj) {
        string _name = string.Empty;
        UIButton _dragItem = null;
        _name = obj.name;
        _dragItem = obj.Data as UIButton;
        if(_name == obj.name && string.Equals(_dragItem.name.ToLower(),"")) {
            
        }

        base.DropEvent(obj);
    }

    public override void GetItem(IUIObject obj) {
        base.GetItem(obj);
    }

    public override void SetDelegate() {
        base.SetDelegate();
    }

    public override void RemoveDelegate() {
        base.RemoveDelegate();
    }

    public override void ShowPopUp(IUIObject obj) {
        base.ShowPopUp(obj);
    }

    public override void SetPopUpDelegate() {
        base.SetPopUpDelegate();
    }

    public override void PopUpPanelFinish(UIPanelBase panel, EZTransition transision) {
        base.PopUpPanelFinish(panel, transision);
    }
        
    public override void RemovePopUpDelegate() {
        base.RemovePopUpDelegate();
    }

    public override void ClosePopUp() {
        base.ClosePopUp();
    }

    public override void ClickEvent(IUIObject obj) {
        base.ClickEvent(obj);
    }

    public override void LoadLevel(string name) {
        // Both exits reset the state to 0 and turn the effect off before loading, so no drift
        // continues while the next scene loads. Any other name loads nothing.
        if(name == "Bottom Location") {
            #region DIZZY
            urutDizzy = 0;
            dizzyEffect.enabled = false;
            #endregion
            loadName = "Scene 58";
            Application.LoadLevel(loadName);
        } else if(name == "Up Location") {
            #region DIZZY
            urutDizzy = 0;
            dizzyEffect.enabled = false;
            #endregion
            loadName = "Scene 60";
            Application.LoadLevel(loadName);
        }
    }

    public override void PreventToNextLocation(IUIObject obj) {
        base.PreventToNextLocation(obj);
    }
    #endregion

    #region PRIVATE METHODS
    private void AnimAnnieFinished(EZAnimation anim) {
        UIManager.instance.UnlockInput();
    }

    private void ShowCommentAnnieToMansion() {
        showStaticComment.ShowStaticComment("annie_to_mansion");
    }
  
    void LateUpdate() {
        #region DIZZY
        switch(urutDizzy) {
            case 50:
                // The first target is therefore rolled on the frame after arming.
                urutDizzy = 60;
            break;
            case 60:
                // Yields 0, 1 or 2 because the upper bound is exclusive for integers. With 0, the
                // previous target is reused, so some rounds keep drifting the same way.
                randArah = Random.Range(0,3);
                if(randArah > 0) {
                    // Sign flips against the current displacement, with 0 treated as negative. For
                    // example, a displace.x of 0.3 gets a target between -0.8 and -0.1.
                    if(dizzyEffect.displace.x <= 0f) {
                        randDisplace.x = Random.Range(0.1f,0.8f);
                    } else {
                        randDisplace.x = -Random.Range(0.1f,0.8f);
                    }
                    randArah--;
                }
                if(randArah > 0) {
                    if(dizzyEffect.displace.y <= 0f) {
                        randDisplace.y = Random.Range(0.1f,0.8f);
                    } else {
                        randDisplace.y = -Random.Range(0.1f,0.8f);
                    }
                    randArah--;
                }
                
                getTimer = Time.realtimeSinceStartup;
                urutDizzy = 70;
            break;
            case 70:
                // Moves by a fraction of the gap each frame. At 30 fps, deltaTime ≈ 0.033 gives a
                // factor of about 0.027, so the motion slows as it nears the target.
                dizzyEffect.displace = Vector2.Lerp(dizzyEffect.displace,randDisplace,0.8f * Time.deltaTime);
                // After one real second the next round starts, whether or not the target was
                // reached.
                if(Time.realtimeSinceStartup - getTimer >= 1f) {
                    urutDizzy = 60;
                }
            break;
        }
        #endregion
    }
    #endregion
}
