// Stand-in for the EasyTouch gesture kit, outside code that is not rebuilt here: the static gesture
// events that the game's scripts subscribe to, the pinch switch, and the Gesture they receive. The
// host (the start's typed touches) raises the events through Raise.
using UnityEngine;

public class Gesture
{
    public GameObject pickObject;
    public float actionTime;
    public float deltaPinch;
    public Vector2 startPosition;
    public Vector2 position;

    public Vector3 GetTouchToWordlPoint(float z, bool worldZ, Camera cam)
    {
        Vector3 screen = new Vector3(position.x, position.y, z);
        return cam != null ? cam.ScreenToWorldPoint(screen) : screen;
    }

    // Direction of the drag so far, in degrees counter-clockwise from the right.
    public float GetSwipeOrDragAngle()
    {
        Vector2 d = position - startPosition;
        return Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
    }
}

public class EasyTouch : MonoBehaviour
{
    public delegate void GestureHandler(Gesture gesture);
    public static event GestureHandler On_TouchStart, On_TouchDown, On_TouchUp;
    public static event GestureHandler On_TouchStart2Fingers, On_PinchIn, On_PinchOut, On_PinchEnd, On_Cancel2Fingers;
    public static event GestureHandler On_DragStart, On_Drag, On_DragEnd;
    static bool pinchEnabled = true;

    public static void SetEnablePinch(bool enable) { pinchEnabled = enable; }

    public static void Raise(string eventName, Gesture gesture)
    {
        GestureHandler handler = null;
        switch (eventName)
        {
            case "On_TouchStart": handler = On_TouchStart; break;
            case "On_TouchDown": handler = On_TouchDown; break;
            case "On_TouchUp": handler = On_TouchUp; break;
            case "On_TouchStart2Fingers": handler = On_TouchStart2Fingers; break;
            case "On_PinchIn": handler = pinchEnabled ? On_PinchIn : null; break;
            case "On_PinchOut": handler = pinchEnabled ? On_PinchOut : null; break;
            case "On_PinchEnd": handler = On_PinchEnd; break;
            case "On_Cancel2Fingers": handler = On_Cancel2Fingers; break;
            case "On_DragStart": handler = On_DragStart; break;
            case "On_Drag": handler = On_Drag; break;
            case "On_DragEnd": handler = On_DragEnd; break;
        }
        if (handler == null) return;
        foreach (GestureHandler h in handler.GetInvocationList())
        {
            try { h(gesture); }
            catch (System.Exception e) { Engine.Report(e); }
        }
    }

    internal static void Reset()
    {
        On_TouchStart = On_TouchDown = On_TouchUp = null;
        On_TouchStart2Fingers = On_PinchIn = On_PinchOut = On_PinchEnd = On_Cancel2Fingers = null;
        On_DragStart = On_Drag = On_DragEnd = null;
        pinchEnabled = true;
    }
}
