/*
 * Turns a drag on this object's UIInteractivePanel into a move forward or back in the parent's
 * UIPanelManager. The input delegate registered in Awake compares the drag distance with
 * swipeThreshold on one axis, fires at most once per press, and blocks further moves until the new
 * panel's transition reports that it is complete.
 */
using UnityEngine;

public class SwipeDetection : MonoBehaviour {

    public string title;
    public float swipeThreshold;
    public bool swipeOnYAxis;

    bool swiped;
    public bool canTransition;

    UIPanelManager thisUIPanelManager;
    UIInteractivePanel thisUIInteractivePanel;

    void Awake()
    {
        swiped = false;
        canTransition = true;
        thisUIPanelManager = gameObject.transform.parent.GetComponent<UIPanelManager>();
        thisUIInteractivePanel = GetComponent<UIInteractivePanel>();
        thisUIInteractivePanel.SetInputDelegate(DetectSwipe);
    }

    void DetectSwipe(ref POINTER_INFO ptr)
    {
        if(ptr.active && !swiped && canTransition)
        {
            if(swipeOnYAxis)
            {
                // A move forward happens when devicePos.y exceeds origPos.y by more than
                // swipeThreshold; a move back happens when devicePos.y falls below origPos.y by
                // more than that.
                if(ptr.origPos.y - ptr.devicePos.y < -swipeThreshold)
                {
                    thisUIPanelManager.MoveForward();
                    // The callback is added to the panel that is current after the move, and it
                    // re-enables swiping when that panel's transition completes.
                    thisUIPanelManager.CurrentPanel.AddTempTransitionDelegate(TransitionComplete);
                    swiped = true;
                    canTransition = false;
                }
                if(ptr.origPos.y - ptr.devicePos.y > swipeThreshold)
                {
                    thisUIPanelManager.MoveBack();
                    thisUIPanelManager.CurrentPanel.AddTempTransitionDelegate(TransitionComplete);
                    swiped = true;
                    canTransition = false;
                }
            }
            else
            {
                // A leftward drag moves forward and a rightward drag moves back. With a threshold
                // of 50, origPos.x 300 and devicePos.x 230 give 70, which moves forward.
                if(ptr.origPos.x - ptr.devicePos.x > swipeThreshold)
                {
                    thisUIPanelManager.MoveForward();
                    thisUIPanelManager.CurrentPanel.AddTempTransitionDelegate(TransitionComplete);
                    swiped = true;
                    canTransition = false;
                }
                if(ptr.origPos.x - ptr.devicePos.x < -swipeThreshold)
                {
                    thisUIPanelManager.MoveBack();
                    thisUIPanelManager.CurrentPanel.AddTempTransitionDelegate(TransitionComplete);
                    swiped = true;
                    canTransition = false;
                }
            }
        }
        // A release, on or off the control, re-arms swiping for the next press.
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            swiped = false;
        }
    }

    void TransitionComplete(UIPanelBase panel, EZTransition transition)
    {
        canTransition = true;
    }
}
