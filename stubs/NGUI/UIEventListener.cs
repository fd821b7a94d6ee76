// Small working replacement for NGUI's event listener and touch camera: only the members the scripts call.
using UnityEngine;

/// <summary>Raises its delegates from NGUI's messages on its object.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick, onDragOver, onDragOut;
    public BoolDelegate onPress;

    void OnClick() { onClick?.Invoke(gameObject); }
    void OnPress(bool isPressed) { onPress?.Invoke(gameObject, isPressed); }
    void OnDragOver() { onDragOver?.Invoke(gameObject); }
    void OnDragOut() { onDragOut?.Invoke(gameObject); }

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
}

public class UICamera : MonoBehaviour
{
    /// <summary>The object the current touch is over.</summary>
    public static GameObject currentObject;

    /// <summary>The host's touch: sends an NGUI event (OnClick, OnPress, OnDrag, OnDragOver, OnDragOut) to an active
    /// object as a touch would. The events that find an object under the finger (OnPress(true), OnClick, OnDragOver)
    /// need NGUI's ray to hit an enabled Collider2D; those of a touch under way go to the object it holds.</summary>
    public static bool Notify(GameObject go, string funcName, object obj = null)
    {
        Collider2D col = go.GetComponent<Collider2D>();
        bool held = funcName == "OnDrag" || funcName == "OnDragOut" || funcName == "OnPress" && Equals(obj, false);
        if (!go.activeInHierarchy || !held && (col == null || !col.enabled)) return false;
        currentObject = go;
        go.SendMessage(funcName, obj);
        return true;
    }
}
