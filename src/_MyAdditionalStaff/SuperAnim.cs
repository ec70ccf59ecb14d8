/*
 * Drives an exSpriteAnimation with named frame sequences instead of its own timeline. PlayAnimCode
 * selects a sequence, resets its position and registers the component with CodeAnimPump.
 * StepAnimCode turns elapsed time into whole frame steps, each showing one frame of the first
 * sprite animation. A non-looping sequence ends when it runs past its list; any sequence ends when
 * it names a frame beyond the animation. stopAnimCode then unregisters the component and fires the
 * completion delegate.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]	
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(exSpriteAnimation))]
[AddComponentMenu("ex2D Sprite/Sprite")]
public class SuperAnim : MonoBehaviour, IFrameAnimatable, IObjMelvato {
    public bool isDragable;
    public List<SuperAnimCode> AnimasiAnimCode;
    public bool isChangeAnimCode;
    /// <summary>
    /// Frame count of the first sprite animation, cached when a sequence starts or gotoAndStop
    /// runs. Sequence frames beyond it stop playback.
    /// </summary>
    protected int animCodeMaxIdx;
    protected string curAnimName = string.Empty;
    protected bool animating;
    protected int lastFrame;
    protected string currentLabel = string.Empty;

    protected float Timing_Anim_Code;
    /// <summary>
    /// Stays -1 until a sequence is played, and StepAnimCode does nothing while it is -1.
    /// </summary>
    protected int Index_Anim_Code = -1;
    protected float AdvFrameTime;

    protected IFrameAnimatable f_prev;
    protected IFrameAnimatable f_next;

    protected AnimCompleteDelegateObjMelvato animCompleteDelegateMelvato;
    protected int animCompleteDelegateData;
    protected ValueChangedDelegateMelvato valueChangedDelegateMelvato;
    protected int valueChangedDelegateData;

    void IObjMelvato.addEventListener(MouseEvent evt, MelvatoDelegate del) { }

    public IFrameAnimatable prev_IFA { get { return f_prev; } set { f_prev = value; } }
    public IFrameAnimatable next_IFA { get { return f_next; } set { f_next = value; } }

    /// <summary>
    /// Adds time and plays one frame per full DelayAnimCode elapsed, keeping the remainder: with a
    /// delay of 0.1 and 0.25 seconds accumulated, two frames play and 0.05 seconds carry over. A
    /// zero delay is replaced by 0.1 so the division stays finite. The loop also checks animating
    /// because a frame step may stop the sequence. The result is always false.
    /// </summary>
    public bool StepAnimCode(float time) {
        Timing_Anim_Code += time;

        if (Index_Anim_Code != -1)
        {
            if (AnimasiAnimCode[Index_Anim_Code].DelayAnimCode == 0) AnimasiAnimCode[Index_Anim_Code].DelayAnimCode = 0.1f;
            AdvFrameTime = Timing_Anim_Code / AnimasiAnimCode[Index_Anim_Code].DelayAnimCode;

            while (animating && AdvFrameTime >= 1.0f)
            {
                AdvFrameTime -= 1.0f;
                Timing_Anim_Code -= AnimasiAnimCode[Index_Anim_Code].DelayAnimCode;
                PlayAnimCodeFrame(Index_Anim_Code);
            }
        }

        return false;
    }

    void PlayAnimCodeFrame(int indexAnimasi)
    {
        // Sequence entries are 1-based frame numbers, so 1 maps to frame 0.
        lastFrame = AnimasiAnimCode[indexAnimasi].AnimCodeList[AnimasiAnimCode[indexAnimasi].curFrameIndex] - 1;
        if (lastFrame <= animCodeMaxIdx) {
            GetComponent<exSpriteAnimation>().SetFrame(curAnimName, AnimasiAnimCode[indexAnimasi].AnimCodeList[AnimasiAnimCode[indexAnimasi].curFrameIndex] - 1);
        } else {
            // On an out-of-range entry, lastFrame falls back to the previous entry's frame, which
            // is still shown, before stopping.
            if (AnimasiAnimCode[indexAnimasi].curFrameIndex > 0)
                lastFrame = AnimasiAnimCode[indexAnimasi].AnimCodeList[AnimasiAnimCode[indexAnimasi].curFrameIndex - 1] - 1;
            stopAnimCode();
            return;
        }


        // Advances after showing the frame. At the end, a looping sequence wraps to its first
        // entry and any other stops.
        AnimasiAnimCode[indexAnimasi].curFrameIndex++;
        if (AnimasiAnimCode[indexAnimasi].curFrameIndex == AnimasiAnimCode[indexAnimasi].AnimCodeList.Count)
        {
            if (!AnimasiAnimCode[indexAnimasi].loop)
                stopAnimCode();
            else
                AnimasiAnimCode[indexAnimasi].curFrameIndex = 0;
        }
    }

    /// <summary>
    /// Reparses any sequence whose parsed list length differs from the item count of its AnimCode
    /// text. A text edited to the same item count is not reparsed.
    /// </summary>
    void doCheckMirror() {
        for (int i = 0; i < AnimasiAnimCode.Count; i++) {
            if (AnimasiAnimCode[i].AnimCodeList.Count != ButtonMelvatoSupport.GetItemCount(AnimasiAnimCode[i].AnimCode)) {
                copyTo(i);
            }
        }
    }
	/// <summary>
	/// Convert.ToInt32 throws a FormatException on a non-numeric item and leaves the list filled
	/// only up to that item.
	/// </summary>
	void copyTo(int index) {
		AnimasiAnimCode[index].AnimCodeList.Clear();
		for (int i = 0; i < ButtonMelvatoSupport.GetItemCount(AnimasiAnimCode[index].AnimCode); i++) {
			AnimasiAnimCode[index].AnimCodeList.Add(System.Convert.ToInt32(ButtonMelvatoSupport.GetItemPos(AnimasiAnimCode[index].AnimCode, (i + 1))));	
		}
	}

    void Start() {
    }

    /// <summary>
    /// AnimCodeIndex must be a valid index into AnimasiAnimCode. The sequence restarts from its
    /// first entry with a zeroed timer, and the component is removed from CodeAnimPump before being
    /// added again.
    /// </summary>
    public void PlayAnimCode(int AnimCodeIndex)
    {
        curAnimName = GetComponent<exSpriteAnimation>().animations[0].name;
        animCodeMaxIdx = GetComponent<exSpriteAnimation>().animations[0].frameInfos.Count;

        Timing_Anim_Code = 0;

        removeFromAnimCodeList();

        Index_Anim_Code = AnimCodeIndex;

        currentLabel = AnimasiAnimCode[Index_Anim_Code].Name;

        AnimasiAnimCode[Index_Anim_Code].curFrameIndex = 0;

        animating = true;

        CodeAnimPump.Add(this);
    }

    /// <summary>
    /// Plays the first sequence whose Name matches. With no match nothing changes, including a
    /// sequence that is already playing.
    /// </summary>
    public void PlayAnimCode(string AnimCodeName) {
        for (var i = 0; i < AnimasiAnimCode.Count; i++) {
            if (AnimCodeName == AnimasiAnimCode[i].Name) {
                curAnimName = GetComponent<exSpriteAnimation>().animations[0].name;
                animCodeMaxIdx = GetComponent<exSpriteAnimation>().animations[0].frameInfos.Count;

                Timing_Anim_Code = 0;

                removeFromAnimCodeList();

                Index_Anim_Code = i;

                currentLabel = AnimasiAnimCode[Index_Anim_Code].Name;

                AnimasiAnimCode[Index_Anim_Code].curFrameIndex = 0;

                animating = true;

                CodeAnimPump.Add(this);
                break;
            }
        } 
    }

    public void removeFromAnimCodeList() {
        CodeAnimPump.Remove(this);
        currentLabel = string.Empty;
    }

    /// <summary>
    /// Passes this component and the stored data to the delegate set by
    /// SetAnimCompleteDelegateObjMelvato. The other delegate setters store nothing.
    /// </summary>
    public void stopAnimCode() {
        animating = false;
        removeFromAnimCodeList();
        if (animCompleteDelegateMelvato != null) animCompleteDelegateMelvato.Invoke(this, animCompleteDelegateData);
    }

    public int getCurFrame() {
        return lastFrame;
    }

    /// <summary>
    /// Shows a frame directly but leaves animating and the CodeAnimPump registration as they are,
    /// so a running sequence overwrites it at its next frame step.
    /// </summary>
    public void gotoAndStop(int frame) {
        lastFrame = frame;
        curAnimName = GetComponent<exSpriteAnimation>().animations[0].name;
        animCodeMaxIdx = GetComponent<exSpriteAnimation>().animations[0].frameInfos.Count;
        GetComponent<exSpriteAnimation>().SetFrame(curAnimName, frame);
    }

    public void SetValueChangedDelegateMelvato(ValueChangedDelegateMelvato del, int data) {}
    public void RemoveValueChangedDelegateMelvato() {}

    public void SetAnimCompleteDelegateMelvato(AnimCompleteDelegateMelvato del, int data) {}
    public void SetAnimCompleteDelegateObjMelvato(AnimCompleteDelegateObjMelvato del, int data) {
        animCompleteDelegateMelvato = del;
        animCompleteDelegateData = data;
    }

    GameObject IObjMelvato.gameObject { get { return gameObject; } }
    Transform IObjMelvato.transform { get { return transform; } }
}
