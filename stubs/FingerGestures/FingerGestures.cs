// Small working replacement for the FingerGestures plug-in: the gestures the scripts read and the drag
// recognizer they switch on and off. The host sends the gesture messages as the recognizers would.
using UnityEngine;

public class DragGesture
{
    public ContinuousGesturePhase Phase;
    public Vector2 Position;
    public Vector2 DeltaMove;
}

public class LongPressGesture
{
    public Vector2 Position;
}

public class FingerEvent
{
    public Vector2 Position;
}

/// <summary>Sends its drag to its object under EventMessageName, while enabled.</summary>
public class DragRecognizer : MonoBehaviour
{
    public string EventMessageName = "OnDrag";

    /// <summary>The host's drag, raised as the recognizer would.</summary>
    public void Raise(DragGesture gesture)
    {
        if (enabled && gameObject.activeInHierarchy) SendMessage(EventMessageName, gesture);
    }
}
