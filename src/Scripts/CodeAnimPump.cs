/*
 * Runs a per-frame update for each registered IFrameAnimatable, kept in a static doubly linked
 * list threaded through their next_IFA and prev_IFA fields. Add pushes new entries at the head
 * and, for the first entry, gets or creates the singleton component and starts its coroutine. Each
 * frame, the coroutine walks the list from the head, calls StepAnimCode with Time.deltaTime, then
 * starts a fresh copy of itself for the next frame. Remove unlinks an entry from any position and
 * clears its links.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CodeAnimPump : MonoBehaviour
{
    public static float animationPumpInterval = 0.004f;

    private static CodeAnimPump instance;

    protected static IFrameAnimatable head;
    protected static IFrameAnimatable cur;

    protected static bool pumpAnimCodeIsDone = true;
    protected static bool USE_DELTATIME = false;
    public static bool animOnPauseMode { get { return USE_DELTATIME; } set { USE_DELTATIME = value; } }

    protected static bool pumpAnimCodeIsRunning = false;
    public bool IsRunning { get { return pumpAnimCodeIsRunning; } }

    /// <summary>
    /// instance is set here too, so a pump made by AddComponent or placed in a scene becomes the
    /// instance; DontDestroyOnLoad keeps it across scene loads.
    /// </summary>
    private void Awake()
    {
        instance = this;
        GameObject.DontDestroyOnLoad(this);
    }

    private void OnApplicationPause(bool paused)
    {
    }

    public void StartAnimCodeAnimationPump()
    {
        if (!pumpAnimCodeIsRunning)
        {
            pumpAnimCodeIsRunning = true;
            StartCoroutine(PumpAnimCodeStarter());
        }
    }

    /// <summary>
    /// The stepper starts only after pumpAnimCodeIsDone reads true.
    /// </summary>
    protected IEnumerator PumpAnimCodeStarter()
    {
        while (!pumpAnimCodeIsDone)
        {
            yield return null;
        }
        StartCoroutine(AnimationAnimCodePump());
    }
    
    public static void StopAnimCodeAnimationPump()
    {
    }

    /// AnimCode frame stepper.
    /// 
    protected IEnumerator AnimationAnimCodePump()
    {
        pumpAnimCodeIsDone = false;
        while (pumpAnimCodeIsRunning)
        {
            yield return null;
            // the following loop will handle both add-remove situations gracefully.
            cur = head;
            while (cur != null)
            {
                // next is read before stepping, so an entry that removes itself during
                // StepAnimCode, which clears its links, does not end the walk.
                IFrameAnimatable next = cur.next_IFA;
                cur.StepAnimCode(UnityEngine.Time.deltaTime);
                cur = next;
                next = null;
            }
            cur = null;
            // Each frame's work ends by starting a new copy of this coroutine and leaving the
            // loop.
            StartCoroutine(AnimationAnimCodePump());
            break;
        }

        // Set out flag so we know we're no longer running
        pumpAnimCodeIsDone = true;
    }

    /// the AnimCode SceneObject Pump object is a singleton.
    /// 
    public static CodeAnimPump Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AnimCodePump");
                instance = (CodeAnimPump) go.AddComponent(typeof(CodeAnimPump));
            }

            return instance;
        }
    }

    /// on destroy, clean-up the object.
    /// 
    public void OnDestroy()
    {
        instance = null;
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// New entries go in front of head, so the newest entry is stepped first; adding to an empty
    /// list also starts the pump.
    /// </summary>
    public static void Add(IFrameAnimatable s)
    {
        if (head != null)
        {
            s.next_IFA = head;
            head.prev_IFA = s;
            head = s;
        }
        else
        {
            head = s;
            Instance.StartAnimCodeAnimationPump();
        }
    }

    /// <summary>
    /// Removing the head moves head to the next entry; a middle entry has its neighbours linked to
    /// each other; a tail entry only has its predecessor's link cut.
    /// </summary>
    public static void Remove(IFrameAnimatable s)
    {
        if (head == s)
        {
            head = s.next_IFA;
            if (head == null)
            {
                StopAnimCodeAnimationPump();
            }
        }
        else if (s.next_IFA != null)
        {
            s.prev_IFA.next_IFA = s.next_IFA;
            s.next_IFA.prev_IFA = s.prev_IFA;
        }
        else if (s.prev_IFA != null)
        {
            s.prev_IFA.next_IFA = null;
        }
        s.next_IFA = null;
        s.prev_IFA = null;
    }
}
