// Stand-in for the EZGUI plug-in and its SpriteManager 2 sprites (Above and Beyond Software): the controls keep their
// delegates and state and run them on the input a host gives them through OnInput; the EZAnimations change their subject
// over time on the player loop's clock; panels show and hide with their transition delegates; sprites have no frames,
// so an animation ends on the next frame. Written from the game's calls; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// ---------------------------------------------------------------- pointer input
public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }
    public enum POINTER_TYPE { MOUSE, TOUCHPAD }

    public bool active;
    public float rayDepth;
    public INPUT_EVENT evt;
    public int layerMask;
    public IUIObject targetObj;
    public POINTER_TYPE type;
    public Ray ray;
    public RaycastHit hitInfo;
    public Vector3 devicePos;
    public Vector3 origPos;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);
public delegate void EZDragDropDelegate(EZDragDropParams parms);
public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

public enum EZDragDropEvent
{
    Begin, Update, Dropped, Cancelled, CancelDone, DragEnter, DragExit, StartDrag, EndDrag, Drop,
    DRAG_BEGIN, DRAG, DRAG_END, DRAG_CANCELED, DROP, DROP_HANDLED, DROP_FAILED
}

public struct EZDragDropParams
{
    public EZDragDropEvent evt;
    public IUIObject dragObj;
}

public interface IUIObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
    string name { get; set; }
    void SetInputDelegate(EZInputDelegate del);
    void RemoveInputDelegate(EZInputDelegate del);
    void RemoveValueChangedDelegate(EZValueChangedDelegate del);
}

public interface IEZDragDrop
{
    object Data { get; set; }
    bool DropHandled { get; set; }
    GameObject DropTarget { get; set; }
}

public interface IKeyFocusable
{
    string Content { get; }
}

public interface IUIListObject
{
    int Index { get; set; }
}

public interface ISpriteMesh
{
    Texture texture { get; }
    void Hide(bool tf);
}

public class EZTransition { }

// ---------------------------------------------------------------- SpriteManager 2
public class SPRITE_FRAME
{
    public Rect uvs;
}

public class UVAnimation
{
    internal int frames;
    public int GetFrameCount() { return frames; }
}

// A blank placeholder mesh: one white, opaque texture.
internal sealed class BlankSpriteMesh : ISpriteMesh
{
    internal static readonly Texture2D blank = new Texture2D(1, 1);
    public Texture texture { get { return blank; } }
    public void Hide(bool tf) { }
}

public class SpriteRoot : MonoBehaviour
{
    public Color color = Color.white;
    public float width;
    public float height;
    public int drawLayer;
    public Vector2 sizeUnitsPerUV;
    [HideInInspector] public bool m_started;
    [HideInInspector] public bool m_hidden;
    [HideInInspector] public bool deleted;
    protected ISpriteMesh m_spriteMesh = new BlankSpriteMesh();

    public Color Color { get { return color; } set { SetColor(value); } }

    public virtual void Start() { m_started = true; }
    protected virtual void OnEnable() { }
    protected virtual void OnDisable() { }
    public virtual void OnDestroy() { deleted = true; }

    public virtual void Hide(bool tf)
    {
        m_hidden = tf;
        if (m_spriteMesh != null) m_spriteMesh.Hide(tf);
    }

    public bool IsHidden() { return m_hidden; }
    public void SetColor(Color c) { color = c; }
    public void SetDrawLayer(int layer) { drawLayer = layer; }
}

public class SpriteBase : SpriteRoot
{
    public delegate void AnimCompleteDelegate(SpriteBase sprite);

    public AnimCompleteDelegate animCompleteDelegate;
    [HideInInspector] public bool animating;
    internal bool paused;

    public bool IsAnimating() { return animating; }
    public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animCompleteDelegate = del; }

    // No frames: the animation ends on the next frame and calls the anim-complete delegate.
    public void PlayAnim(int index) { Play(); }
    public void PlayAnim(string name) { Play(); }

    void Play()
    {
        animating = true;
        paused = false;
        EZAnimator.After(this, 1, () =>
        {
            if (!animating || paused) return false;
            animating = false;
            if (animCompleteDelegate != null) animCompleteDelegate(this);
            return true;
        });
    }

    public virtual void StopAnim() { animating = false; }
    public void PauseAnim() { paused = true; }
    public void UnpauseAnim() { if (paused) { paused = false; if (animating) Play(); } }
}

public class AutoSpriteBase : SpriteBase
{
    public SPRITE_FRAME frameInfo = new SPRITE_FRAME();
    internal int curFrame;

    /// <summary>
    /// Always null in this stub, even while an animation plays, unlike SpriteManager 2, which
    /// returns the current animation.
    /// </summary>
    public UVAnimation GetCurAnim() { return null; }
    /// <summary>
    /// Only stores the index in this stub; in SpriteManager 2 it also shows that frame.
    /// </summary>
    public void SetCurFrame(int index) { curFrame = index; }
}

public class PackedSprite : AutoSpriteBase { }

public class SuperSprite : MonoBehaviour
{
    internal SpriteBase sprite;
    public void PlayAnim(int index)
    {
        SpriteBase s = sprite ?? GetComponentInChildren<SpriteBase>();
        if (s != null) s.PlayAnim(index);
    }
}

public class SpriteAnimationPump : MonoBehaviour
{
    public static float timeScale = 1f;
}

public class SpriteManager : MonoBehaviour
{
    public SpriteRoot CreateSprite(GameObject prefab)
    {
        var go = (GameObject)Instantiate(prefab);
        SpriteRoot sprite = go.GetComponent<SpriteRoot>();
        return sprite != null ? sprite : (SpriteRoot)go.AddComponent(typeof(SpriteRoot));
    }
}

// ---------------------------------------------------------------- controls
public class AutoSpriteControlBase : AutoSpriteBase, IUIObject, IEZDragDrop
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public float delay;
    public SpriteText spriteText;
    public object data;
    public bool isDraggable;
    [HideInInspector] public bool m_controlIsEnabled = true;
    public EZInputDelegate inputDelegate;
    public EZValueChangedDelegate changeDelegate;
    internal EZDragDropDelegate dragDropDelegate;
    GameObject dropTarget;

    public object Data { get { return data; } set { data = value; } }
    public bool IsDraggable { get { return isDraggable; } set { isDraggable = value; } }
    public bool IsDragging { get; set; }
    public bool DropHandled { get; set; }
    public GameObject DropTarget { get { return dropTarget; } set { dropTarget = value; } }

    public virtual bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }

    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }
    public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }
    public void RemoveInputDelegate(EZInputDelegate del) { inputDelegate -= del; }
    public void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }
    public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }
    public void RemoveValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate -= del; }
    public void SetDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate = del; }
    public void RemoveDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate -= del; }
    /// <summary>
    /// Does nothing in this stub; EZGUI fits the control's collider to its sprite.
    /// </summary>
    public void UpdateCollider() { }

    // A hidden or disabled control, or any control while UIManager locks input, takes no input.
    internal bool TakesInput() { return !deleted && m_controlIsEnabled && !IsHidden() && !UIManager.locked; }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (!TakesInput()) return;
        if (inputDelegate != null) inputDelegate(ref ptr);
    }

    // Runs what a control does when its value changes: the method to invoke and the value-changed delegate.
    internal void ValueChanged()
    {
        if (scriptWithMethodToInvoke != null && methodToInvoke != "") scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
        if (changeDelegate != null) changeDelegate(this);
    }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public AudioSource soundOnOver;
    public AudioSource soundOnClick;
    public bool alwaysFinishActiveTransition;
    [HideInInspector] public CONTROL_STATE m_ctrlState;

    public CONTROL_STATE controlState { get { return m_ctrlState; } }
    // As EZGUI: any state but DISABLED enables the control again.
    public void SetControlState(CONTROL_STATE s) { m_ctrlState = s; m_controlIsEnabled = s != CONTROL_STATE.DISABLED; }

    public override bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { m_controlIsEnabled = value; SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
    }

    public override void Start() { base.Start(); if (!m_controlIsEnabled) m_ctrlState = CONTROL_STATE.DISABLED; }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (!TakesInput()) return;
        if (inputDelegate != null) inputDelegate(ref ptr);
        if (!TakesInput()) return;
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.MOVE: SetControlState(CONTROL_STATE.OVER); break;
            case POINTER_INFO.INPUT_EVENT.PRESS:
            case POINTER_INFO.INPUT_EVENT.DRAG: SetControlState(CONTROL_STATE.ACTIVE); break;
            default: SetControlState(CONTROL_STATE.NORMAL); break;
        }
        if (ptr.evt == whenToInvoke)
        {
            if (soundOnClick != null) soundOnClick.PlayOneShot(soundOnClick.clip);
            ValueChanged();
        }
    }

    public static UIButton Create(string name, Vector3 pos)
    {
        var go = new GameObject(name);
        go.transform.position = pos;
        return (UIButton)go.AddComponent(typeof(UIButton));
    }
}

public class UIActionBtn : UIButton { }
public class UIBtnChangePanel : UIButton { }

public class UIProgressBar : AutoSpriteControlBase
{
    float value;
    public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

public class UISlider : AutoSpriteControlBase
{
    public float defaultValue;
    float value;

    public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }

    // A drag or release of the knob is a value change.
    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (!TakesInput()) return;
        base.OnInput(ref ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
            ValueChanged();
    }
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
    // The states this game's toggles hold.
    internal string[] stateNames = { "On", "Off" };
    int state;

    public string StateName { get { return stateNames[state]; } }

    public int ToggleState()
    {
        state = (state + 1) % stateNames.Length;
        return state;
    }

    public void SetToggleState(string stateName)
    {
        int i = Array.IndexOf(stateNames, stateName);
        if (i >= 0) state = i;
    }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (!TakesInput()) return;
        base.OnInput(ref ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) { ToggleState(); ValueChanged(); }
    }
}

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
    string text = "";
    internal EZKeyboardCommitDelegate commitDelegate;

    public string Text { get { return text; } set { text = value ?? ""; if (spriteText != null) spriteText.Text = text; } }
    public string Content { get { return text; } }
    public void SetCommitDelegate(EZKeyboardCommitDelegate del) { commitDelegate = del; }

    // The player pressed Return: the field commits its text.
    internal void Commit()
    {
        if (commitDelegate != null) commitDelegate(this);
        ValueChanged();
    }
}

// ---------------------------------------------------------------- text
public class SpriteText : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public float characterSpacing = 1f;
    public bool removeUnsupportedCharacters;
    internal float characterSize = 1f;
    internal bool hidden;

    public string Text { get { return text; } set { text = value ?? ""; } }
    /// <summary>
    /// Gives the longest line's character count times size and spacing, with no font metrics,
    /// unlike EZGUI, which measures the font's glyphs. Empty text gives 0.
    /// </summary>
    public float TotalWidth { get { return text.Split('\n').Max(l => l.Length) * characterSize * characterSpacing; } }
    public int GetDisplayLineCount() { return text.Split('\n').Length; }
    public void SetCharacterSize(float size) { characterSize = size; }
    public void SetColor(Color c) { color = c; }
    /// <summary>
    /// Ignores both arguments in this stub; in EZGUI it changes the font and material the text is
    /// drawn with.
    /// </summary>
    public void SetFont(TextAsset font, Material fontMaterial) { }
    public void Hide(bool tf) { hidden = tf; }
}

// ---------------------------------------------------------------- UIManager
public class UIManager : MonoBehaviour
{
    static UIManager theInstance;
    internal static bool locked;

    public bool blockInput = true;
    public IKeyFocusable FocusObject { get; set; }

    public static UIManager instance
    {
        get
        {
            if (theInstance == null)
            {
                var go = new GameObject("UIManager");
                DontDestroyOnLoad(go);
                theInstance = (UIManager)go.AddComponent(typeof(UIManager));
                locked = false;
            }
            return theInstance;
        }
    }

    public static bool Exists() { return theInstance != null; }

    public void LockInput() { locked = true; }
    public void UnlockInput() { locked = false; }

    /// <summary>
    /// Does nothing in this stub; EZGUI releases any pointer that targets the object.
    /// </summary>
    public void Detarget(IUIObject obj) { }

    // Hands the pointer on to another control, as EZGUI does when a control passes an event through.
    public void Retarget(IUIObject oldObj, IUIObject newObj)
    {
        var control = newObj as AutoSpriteControlBase;
        if (control == null) return;
        var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP, targetObj = newObj };
        control.OnInput(ref ptr);
    }
}

// ---------------------------------------------------------------- panels
public class UIPanelBase : MonoBehaviour
{
    public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

    internal const float TransitionTime = 0.3f;
    internal bool shown = true;
    int transitions;
    TransitionCompleteDelegate tempDelegates;
    public bool IsTransitioning { get { return transitions > 0; } }

    public void AddTempTransitionDelegate(TransitionCompleteDelegate del) { tempDelegates += del; }

    public void BringIn()
    {
        if (!gameObject.activeSelf) gameObject.SetActive(true);
        Transition(true);
    }

    public void Dismiss() { Transition(false); }

    void Transition(bool show)
    {
        shown = show;
        transitions++;
        var ended = new EZTransition();
        // Each BringIn and Dismiss takes a fixed 0.3 s here, counted in player-loop frames (18
        // frames if a frame is 1/60 s), and moves nothing; in EZGUI a panel's own transition
        // animations set the timing.
        EZAnimator.After(this, Mathf.RoundToInt(TransitionTime / UnityEngine.Player.FrameTime), () =>
        {
            transitions--;
            TransitionCompleteDelegate dels = tempDelegates;
            tempDelegates = null;
            if (dels != null) dels(this, ended);
            return true;
        });
    }

    public void MakeChild(GameObject go) { go.transform.parent = transform; }
    public void RemoveChild(GameObject go) { if (go.transform.parent == transform) go.transform.parent = null; }
}

public class UIPanel : UIPanelBase { }

public class UIInteractivePanel : UIPanelBase
{
    internal EZInputDelegate inputDelegate;

    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }

    // A pointer event on the panel, as EZGUI's UIManager sends it.
    internal void OnInput(ref POINTER_INFO ptr)
    {
        if (!UIManager.locked && inputDelegate != null) inputDelegate(ref ptr);
    }
}

public class UIPanelManager : MonoBehaviour
{
    UIPanelBase current;

    List<UIPanelBase> Panels()
    {
        return gameObject.GetComponentsInChildren<UIPanelBase>().Where(p => p.transform.parent == transform).ToList();
    }

    public UIPanelBase CurrentPanel { get { return current; } set { current = value; } }

    public bool MoveForward() { return Move(1); }
    public bool MoveBack() { return Move(-1); }

    bool Move(int step)
    {
        List<UIPanelBase> panels = Panels();
        int i = current == null ? (step > 0 ? -1 : panels.Count) : panels.IndexOf(current);
        int next = i + step;
        if (next < 0 || next >= panels.Count) return false;
        if (current != null) current.Dismiss();
        current = panels[next];
        current.BringIn();
        return true;
    }
}

// ---------------------------------------------------------------- scroll list
internal sealed class ListItem : IUIListObject
{
    internal GameObject item;
    public int Index { get; set; }
}

public class UIScrollList : MonoBehaviour
{
    public SpriteManager manager;
    internal readonly List<ListItem> items = new List<ListItem>();
    internal ListItem selected;
    internal float scrollPosition;

    public IUIListObject SelectedItem { get { return selected; } }

    public IUIListObject CreateItem(GameObject prefab, string text)
    {
        var go = (GameObject)Instantiate(prefab);
        go.name = text;
        go.transform.parent = transform;
        SpriteText label = go.GetComponentInChildren<SpriteText>();
        if (label != null) label.Text = text;
        var item = new ListItem { item = go, Index = items.Count };
        items.Add(item);
        return item;
    }

    public void ClearList(bool destroy)
    {
        foreach (ListItem i in items) if (destroy) Destroy(i.item);
        items.Clear();
        selected = null;
    }

    public void SetSelectedItem(int index) { selected = index >= 0 && index < items.Count ? items[index] : null; }
    /// <summary>
    /// Ignores scrollTime in this stub and jumps at once, unlike EZGUI, which scrolls over that
    /// time. With 5 items, index 2 gives 0.5.
    /// </summary>
    public void ScrollToItem(int index, float scrollTime) { scrollPosition = items.Count > 1 ? (float)index / (items.Count - 1) : 0f; }
}

// ---------------------------------------------------------------- animations
public class EZAnimation
{
    public enum ANIM_MODE { To, From, FROM, FromTo, By, OnceBounce, RandomAcceleration }

    public delegate float Interpolator(float time, float start, float delta, float duration);
    public delegate void CompletionDelegate(EZAnimation anim);

    public bool pingPong;
    internal object subject;
    internal ANIM_MODE mode;
    internal Interpolator interpolator;
    internal float duration, delay, elapsed;
    internal CompletionDelegate startDelegate, endDelegate;
    internal bool begun, running = true;
    internal float[] from, to;
    internal Func<float[]> read;
    internal Action<float[]> write;

    public virtual object GetSubject() { return subject; }
    public void nullifySprite() { subject = null; }

    // Ends at once on the final value, then calls the end delegate.
    public void End()
    {
        if (!running) return;
        if (!begun) Begin();
        write(to);
        Finish();
    }

    public void Stop() { running = false; EZAnimator.animations.Remove(this); }

    internal void Setup(object sub, ANIM_MODE m, float[] fromValue, float[] value, bool haveFrom, Interpolator interp, float dur, float dly,
        CompletionDelegate start, CompletionDelegate end, Func<float[]> reader, Action<float[]> writer)
    {
        subject = sub; mode = m; interpolator = interp ?? linear; duration = dur; delay = dly;
        startDelegate = start; endDelegate = end; read = reader; write = writer;
        from = haveFrom ? fromValue : null;
        to = value;
        EZAnimator.Add(this);
    }

    void Begin()
    {
        begun = true;
        float[] now = read();
        switch (mode)
        {
            case ANIM_MODE.FromTo: break;
            case ANIM_MODE.By: from = now; to = now.Select((v, i) => v + to[i]).ToArray(); break;
            case ANIM_MODE.From:
            case ANIM_MODE.FROM: from = to; to = now; break;
            default: from = now; break;
        }
        if (startDelegate != null) startDelegate(this);
    }

    void Finish()
    {
        running = false;
        EZAnimator.animations.Remove(this);
        if (endDelegate != null) endDelegate(this);
    }

    internal void Step(float dt)
    {
        if (subject is UnityEngine.Object o && !o) { Stop(); return; }
        elapsed += dt;
        if (elapsed < delay) return;
        if (!begun) Begin();
        if (!running) return;
        float t = Math.Min(elapsed - delay, duration);
        bool bounce = mode == ANIM_MODE.OnceBounce || pingPong;
        float f = duration <= 0f ? 1f : t / duration;
        if (bounce) f = f < 0.5f ? f * 2f : (1f - f) * 2f;
        float[] value = new float[to.Length];
        for (int i = 0; i < value.Length; i++)
            value[i] = f >= 1f ? to[i] : interpolator(f * duration, from[i], to[i] - from[i], duration);
        write(bounce && t >= duration ? from : value);
        if (t >= duration) Finish();
    }

    public static float linear(float t, float b, float c, float d) { return c * t / d + b; }
    public static float sinusOut(float t, float b, float c, float d) { return c * (float)Math.Sin(t / d * (Math.PI / 2)) + b; }
    public static float expOut(float t, float b, float c, float d) { return t == d ? b + c : c * (-(float)Math.Pow(2, -10 * t / d) + 1) + b; }

    public static float expInOut(float t, float b, float c, float d)
    {
        if (t == 0) return b;
        if (t == d) return b + c;
        t /= d / 2;
        if (t < 1) return c / 2 * (float)Math.Pow(2, 10 * (t - 1)) + b;
        return c / 2 * (-(float)Math.Pow(2, -10 * (t - 1)) + 2) + b;
    }

    public static float quinticInOut(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1) return c / 2 * t * t * t * t * t + b;
        t -= 2;
        return c / 2 * (t * t * t * t * t + 2) + b;
    }

    public static float elasticOut(float t, float b, float c, float d)
    {
        if (t == 0) return b;
        if ((t /= d) == 1) return b + c;
        float p = d * 0.3f, s = p / 4;
        return c * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t * d - s) * (2 * Math.PI) / p) + c + b;
    }

    internal static float[] V(Vector3 v) { return new[] { v.x, v.y, v.z }; }
    internal static Vector3 V(float[] f) { return new Vector3(f[0], f[1], f[2]); }
    internal static float[] C(Color c) { return new[] { c.r, c.g, c.b, c.a }; }
    internal static Color C(float[] f) { return new Color(f[0], f[1], f[2], f[3]); }
}

// Pumps the running EZAnimations and the sprites' frame-timed callbacks once a frame.
internal class EZAnimator : MonoBehaviour
{
    internal static readonly List<EZAnimation> animations = new List<EZAnimation>();
    static readonly List<KeyValuePair<int, Func<bool>>> waits = new List<KeyValuePair<int, Func<bool>>>();
    static EZAnimator pump;

    static void Ensure()
    {
        if (pump) return;
        animations.Clear();
        waits.Clear();
        var go = new GameObject("EZAnimator");
        DontDestroyOnLoad(go);
        pump = (EZAnimator)go.AddComponent(typeof(EZAnimator));
    }

    internal static void Add(EZAnimation anim) { Ensure(); animations.Add(anim); }

    // Runs the callback after the given number of frames while its owner lives; a callback that returns false is dropped.
    internal static void After(UnityEngine.Object owner, int frames, Func<bool> callback)
    {
        Ensure();
        waits.Add(new KeyValuePair<int, Func<bool>>(Math.Max(frames, 1), () => owner ? callback() : true));
    }

    void Update()
    {
        foreach (EZAnimation a in animations.ToArray()) if (animations.Contains(a)) a.Step(Time.deltaTime);
        var due = new List<Func<bool>>();
        for (int i = 0; i < waits.Count; i++)
        {
            var w = waits[i];
            if (w.Key <= 1) { due.Add(w.Value); waits.RemoveAt(i--); }
            else waits[i] = new KeyValuePair<int, Func<bool>>(w.Key - 1, w.Value);
        }
        foreach (Func<bool> f in due) f();
    }
}

public class FadeSprite : EZAnimation
{
    public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeSprite();
        a.Setup(sprite, mode, C(begin), C(dest), true, interp, dur, delay, startDel, del, () => C(sprite.color), v => sprite.SetColor(C(v)));
        return a;
    }

    public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeSprite();
        a.Setup(sprite, mode, null, C(dest), false, interp, dur, delay, startDel, del, () => C(sprite.color), v => sprite.SetColor(C(v)));
        return a;
    }
}

public class FadeSpriteAlpha : EZAnimation
{
    public static FadeSpriteAlpha Do(SpriteRoot sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeSpriteAlpha();
        a.Setup(sprite, mode, new[] { begin.a }, new[] { dest.a }, true, interp, dur, delay, startDel, del,
            () => new[] { sprite.color.a }, v => sprite.SetColor(new Color(sprite.color.r, sprite.color.g, sprite.color.b, v[0])));
        return a;
    }
}

public class FadeText : EZAnimation
{
    public static FadeText Do(SpriteText text, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeText();
        a.Setup(text, mode, C(begin), C(dest), true, interp, dur, delay, startDel, del, () => C(text.color), v => text.SetColor(C(v)));
        return a;
    }

    public static FadeText Do(SpriteText text, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeText();
        a.Setup(text, mode, null, C(dest), false, interp, dur, delay, startDel, del, () => C(text.color), v => text.SetColor(C(v)));
        return a;
    }
}

public class FadeTextAlpha : EZAnimation
{
    public static FadeTextAlpha Do(SpriteText text, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeTextAlpha();
        a.Setup(text, mode, new[] { begin.a }, new[] { dest.a }, true, interp, dur, delay, startDel, del,
            () => new[] { text.color.a }, v => text.SetColor(new Color(text.color.r, text.color.g, text.color.b, v[0])));
        return a;
    }

    public static FadeTextAlpha Do(SpriteText text, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeTextAlpha();
        a.Setup(text, mode, null, new[] { dest.a }, false, interp, dur, delay, startDel, del,
            () => new[] { text.color.a }, v => text.SetColor(new Color(text.color.r, text.color.g, text.color.b, v[0])));
        return a;
    }
}

public class FadeAudio : EZAnimation
{
    public static FadeAudio Do(AudioSource audio, ANIM_MODE mode, float begin, float dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeAudio();
        a.Setup(audio, mode, new[] { begin }, new[] { dest }, true, interp, dur, delay, startDel, del, () => new[] { audio.volume }, v => audio.volume = v[0]);
        return a;
    }

    public static FadeAudio Do(AudioSource audio, ANIM_MODE mode, float dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new FadeAudio();
        a.Setup(audio, mode, null, new[] { dest }, false, interp, dur, delay, startDel, del, () => new[] { audio.volume }, v => audio.volume = v[0]);
        return a;
    }
}

public class AnimatePosition : EZAnimation
{
    public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new AnimatePosition();
        a.Setup(sub, mode, V(begin), V(dest), true, interp, dur, delay, startDel, del, () => V(sub.transform.localPosition), v => sub.transform.localPosition = V(v));
        return a;
    }

    public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new AnimatePosition();
        a.Setup(sub, mode, null, V(dest), false, interp, dur, delay, startDel, del, () => V(sub.transform.localPosition), v => sub.transform.localPosition = V(v));
        return a;
    }

    public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay = 0f)
    {
        return Do(sub, mode, dest, interp, dur, delay, null, null);
    }
}

public class AnimateScale : EZAnimation
{
    public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new AnimateScale();
        a.Setup(sub, mode, V(begin), V(dest), true, interp, dur, delay, startDel, del, () => V(sub.transform.localScale), v => sub.transform.localScale = V(v));
        return a;
    }

    public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new AnimateScale();
        a.Setup(sub, mode, null, V(dest), false, interp, dur, delay, startDel, del, () => V(sub.transform.localScale), v => sub.transform.localScale = V(v));
        return a;
    }

    public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay)
    {
        return Do(sub, mode, dest, interp, dur, delay, null, null);
    }
}

public class AnimateRotationEuler : EZAnimation
{
    public static AnimateRotationEuler Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new AnimateRotationEuler();
        a.Setup(sub, mode, V(begin), V(dest), true, interp, dur, delay, startDel, del, () => V(sub.transform.localEulerAngles), v => sub.transform.localEulerAngles = V(v));
        return a;
    }

    public static AnimateRotationEuler Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new AnimateRotationEuler();
        a.Setup(sub, mode, null, V(dest), false, interp, dur, delay, startDel, del, () => V(sub.transform.localEulerAngles), v => sub.transform.localEulerAngles = V(v));
        return a;
    }
}

// Shakes the subject around where it stands by up to the given magnitude, then puts it back.
public class Crash : EZAnimation
{
    public static Crash Do(GameObject sub, Vector3 magnitude, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new Crash();
        Vector3 home = sub.transform.localPosition;
        var rnd = new System.Random();
        a.Setup(sub, ANIM_MODE.To, null, V(home), false, null, dur, delay, startDel, del, () => V(home), v =>
        {
            bool last = a.elapsed - a.delay >= a.duration;
            sub.transform.localPosition = last ? home : new Vector3(home.x + magnitude.x * (float)(rnd.NextDouble() * 2 - 1),
                home.y + magnitude.y * (float)(rnd.NextDouble() * 2 - 1), home.z + magnitude.z * (float)(rnd.NextDouble() * 2 - 1));
        });
        return a;
    }

    public static Crash Do(GameObject sub, Vector3 magnitude, float dur, float delay) { return Do(sub, magnitude, dur, delay, null, null); }
}

public class SmoothCrash : EZAnimation
{
    public static SmoothCrash Do(GameObject sub, Vector3 magnitude, Vector3 oscillations, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        var a = new SmoothCrash();
        Vector3 home = sub.transform.localPosition;
        a.Setup(sub, ANIM_MODE.To, null, V(home), false, null, dur, delay, startDel, del, () => V(home), v =>
        {
            float t = a.duration <= 0f ? 1f : Math.Min(1f, (a.elapsed - a.delay) / a.duration);
            float k = 1f - t;
            sub.transform.localPosition = new Vector3(
                home.x + magnitude.x * k * (float)Math.Sin(2 * Math.PI * oscillations.x * t),
                home.y + magnitude.y * k * (float)Math.Sin(2 * Math.PI * oscillations.y * t),
                home.z + magnitude.z * k * (float)Math.Sin(2 * Math.PI * oscillations.z * t));
        });
        return a;
    }

    public static SmoothCrash Do(GameObject sub, Vector3 magnitude, Vector3 oscillations, float dur, float delay) { return Do(sub, magnitude, oscillations, dur, delay, null, null); }
}
