/*
 * Plays a blinking-eye camera effect by animating the Vignetting intensity and the BlurEffect
 * spread on this object every frame. The first Update sets the start values, starts a SmoothCrash
 * on the object and locks UI input. Later frames step through a small state machine: close (0),
 * reopen (20), repeat check (30), fade out (40), then idle (50). Input is unlocked and blur
 * disabled only at the end of the fade out.
 */
using UnityEngine;

public class Camera_Effect : MonoBehaviour {

    #region Variables
    /// <summary>
    /// Extra close-and-reopen cycles before the final fade; it is decremented on each repeat, so a
    /// value of 2 gives three cycles in total.
    /// </summary>
    public int jessicaCloseEyeTime;
    public StateCamera stateCamera = StateCamera.None;
    public float jessicaViewEyeFrom = 120f;
    public float jessicaViewEyeTo = 50f;
    public float jessicaViewBlurTo = 0.6f;

    protected bool firstCall = true;
    protected int sequence;
    #endregion

    void Start() {
        // Overrides the inspector value, so the first Update runs the JessicaView setup.
        stateCamera = StateCamera.JessicaView;
    }

    void Update() {
        if (firstCall) {
            switch (stateCamera) {
                case StateCamera.JessicaView:
                    gameObject.GetComponent<Vignetting>().intensity = jessicaViewEyeFrom;
                    gameObject.GetComponent<BlurEffect>().blurSpread = 0f;
                    SmoothCrash.Do(gameObject, new Vector3(5f, 2f, 0f), new Vector3(4f, 0f, 0f), 8f, 0f, null, null);
                    UIManager.instance.LockInput();
                    firstCall = false;
                    break;
            }
            return;
        }
        switch (stateCamera) {
            case StateCamera.JessicaView:
                switch (sequence) {
                    // The vignette falls at 30 per second while blur rises at 1 per second, capped
                    // at jessicaViewBlurTo. With the defaults, 120 to 50 takes about 2.3 s and
                    // blur reaches 0.6 after 0.6 s. Only the vignette reaching its target advances
                    // the step.
                    case 0:
                        if (gameObject.GetComponent<BlurEffect>().blurSpread < jessicaViewBlurTo) {
                            gameObject.GetComponent<BlurEffect>().blurSpread += 1f * Time.deltaTime;
                        } else {
                            gameObject.GetComponent<BlurEffect>().blurSpread = jessicaViewBlurTo;
                        }
                        if (gameObject.GetComponent<Vignetting>().intensity > jessicaViewEyeTo) {
                            gameObject.GetComponent<Vignetting>().intensity -= 30f * Time.deltaTime;
                        } else {
                            gameObject.GetComponent<Vignetting>().intensity = jessicaViewEyeTo;
                            sequence = 20;
                        }
                        break;
                    // Reopen: the vignette climbs back at 20 per second, so 50 to 120 takes 3.5 s.
                    // Meanwhile blur drains, and it drains faster while the vignette is still
                    // rising.
                    case 20:
                        if (gameObject.GetComponent<BlurEffect>().blurSpread > 0f) {
                            gameObject.GetComponent<BlurEffect>().blurSpread -= 1f * Time.deltaTime;
                        } else {
                            gameObject.GetComponent<BlurEffect>().blurSpread = 0f;
                        }
                        if (gameObject.GetComponent<Vignetting>().intensity < jessicaViewEyeFrom) {
                            gameObject.GetComponent<Vignetting>().intensity += 20f * Time.deltaTime;
                            gameObject.GetComponent<BlurEffect>().blurSpread -= .5f * Time.deltaTime;
                        } else {
                            gameObject.GetComponent<Vignetting>().intensity = jessicaViewEyeFrom;
                            sequence = 30;
                        }
                        break;
                    case 30:
                        if (jessicaCloseEyeTime > 0) { jessicaCloseEyeTime--; sequence = 0; } else {
                            sequence = 40;
                        }
                        break;
                    case 40:
                        // Final fade to zero at 40 per second, about 3 s from 120. Only then is
                        // blur switched off, input released and the state set to None, which makes
                        // later Updates do nothing.
                        if (gameObject.GetComponent<Vignetting>().intensity > 0f) {
                            gameObject.GetComponent<Vignetting>().intensity -= 40f * Time.deltaTime;
                        } else {
                            gameObject.GetComponent<Vignetting>().intensity = 0f;
                            gameObject.GetComponent<BlurEffect>().enabled = false;
                            UIManager.instance.UnlockInput();
                            stateCamera = StateCamera.None;
                            sequence = 50;
                        }
                        break;
                    case 50:
                        break;
                }
                break;
        }
    }
}
