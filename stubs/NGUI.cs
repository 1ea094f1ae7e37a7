// Stand-in for the NGUI widget kit, outside code that is not rebuilt here: the widgets, panels,
// scroll views, grids, button and drag messages, event delegates and tweens that the game's
// scripts use, with the members they call. Widgets hold their values; nothing is drawn. Touches
// reach these components as the engine's messages OnPress, OnClick and OnDrag.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public UIAtlas atlas;
}

public class UIAtlas : MonoBehaviour { }

public class UIRoot : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
    /// <summary>
    /// Fixed here; NGUI's panel derives its size from its clip region or the screen.
    /// </summary>
    public float width = 1024;
    public float height = 768;
    public Vector4 baseClipRegion;
}

public class UIScrollView : MonoBehaviour
{
    public bool isDragging;
    bool pressed;

    /// <summary>
    /// Only the transform moves here; NGUI also shifts the panel's clip offset the opposite way.
    /// </summary>
    public void MoveRelative(Vector3 relative) { transform.localPosition = transform.localPosition + relative; }

    public void Press(bool isPressed)
    {
        pressed = isPressed && enabled;
        if (!isPressed) isDragging = false;
    }

    public void Drag(Vector2 delta)
    {
        // Moves by the whole delta on both axes, with no bounds or momentum, unlike NGUI's scroll
        // view.
        if (!pressed || !enabled) return;
        isDragging = true;
        MoveRelative(delta);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
    void OnPress(bool isPressed) { if (enabled && scrollView != null) scrollView.Press(isPressed); }
    void OnDrag(Vector2 delta) { if (enabled && scrollView != null) scrollView.Drag(delta); }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow;

    void Start() { Reposition(); }
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    // Lays the active children out in a row, one cell apart.
    public void Reposition()
    {
        int index = 0;
        foreach (Transform child in transform.children.ToArray())
        {
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(index * cellWidth, 0, child.localPosition.z);
            index++;
        }
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
    void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
    }
    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject);
    }
}

public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (target == null) return;
        Engine.Call(target, methodName, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIButtonColor : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour { }

public class UIDragObject : MonoBehaviour
{
    public Transform target;
    void OnDrag(Vector2 delta)
    {
        if (enabled && target != null) target.position = target.position + new Vector3(delta.x, delta.y, 0);
    }
}

public class UISlider : MonoBehaviour
{
    /// <summary>
    /// A plain field here; NGUI's slider clamps its value to 0..1 and notifies listeners.
    /// </summary>
    public float value;
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public void Submit() { EventDelegate.Execute(onSubmit); }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        // The prefab's local transform is kept here; NGUI resets position, rotation and scale.
        go.transform.SetParent(parent.transform, false);
        go.layer = parent.layer;
        return go;
    }

    /// <summary>
    /// Empty here; NGUI's version tells the widgets below the object that their parent changed.
    /// </summary>
    public static void MarkParentAsChanged(GameObject go) { }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }
    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    float direction = 1f;
    bool started;
    float startTime;

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        started = false;
        factor = direction < 0 ? 1f : 0f;
        Sample(factor);
    }

    void OnDisable() { started = false; }

    void Update()
    {
        if (!started) { started = true; startTime = Time.time + delay; }
        if (Time.time < startTime) return;
        factor += (duration > 0 ? 1f / duration : 1000f) * direction * Time.deltaTime;
        if (style == Style.Loop && factor > 1f) factor -= (float)Math.Floor(factor);
        else if (style == Style.PingPong && factor > 1f) { factor = 2f - factor; direction = -direction; }
        else if (style == Style.PingPong && factor < 0f) { factor = -factor; direction = -direction; }
        if (style == Style.Once && (factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            Sample(factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Sample(factor);
    }

    void Sample(float f) { OnUpdate(Ease(f)); }

    float Ease(float f)
    {
        switch (method)
        {
            case Method.EaseIn: return 1f - (float)Math.Sin(Math.PI / 2 * (1f - f));
            case Method.EaseOut: return (float)Math.Sin(Math.PI / 2 * f);
            case Method.EaseInOut: return f - (float)Math.Sin(2 * Math.PI * f) / (2f * (float)Math.PI);
            case Method.BounceIn: return 1f - Bounce(1f - f);
            case Method.BounceOut: return Bounce(f);
            default: return f;
        }
    }

    static float Bounce(float f)
    {
        if (f < 1f / 2.75f) return 7.5625f * f * f;
        if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
        if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
        f -= 2.625f / 2.75f;
        return 7.5625f * f * f + 0.984375f;
    }

    protected abstract void OnUpdate(float value);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float v) { transform.localPosition = Vector3.Lerp(from, to, v); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float v) { transform.localScale = Vector3.Lerp(from, to, v); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float v) { transform.localEulerAngles = Vector3.Lerp(from, to, v); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float v) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = Color.Lerp(from, to, v); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float v) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = from + (to - from) * v; }
}

public class TweenHeight : UITweener
{
    public int from = 100, to = 100;
    protected override void OnUpdate(float v) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.height = (int)(from + (to - from) * v); }
}
