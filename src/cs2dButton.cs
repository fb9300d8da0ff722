using UnityEngine;

/// <summary>
/// The 2D button of scene objects: sends ActionDown to targetObject when its collider is pressed and ActionUp when it is
/// released. A disabled button sends nothing, which is how the screens stop repeated taps.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class cs2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string ActionDown;
    public string ActionUp;

    void OnMouseDown()
    {
        Send(ActionDown);
    }

    void OnMouseUp()
    {
        Send(ActionUp);
    }

    void Send(string action)
    {
        if (enabled && !string.IsNullOrEmpty(action))
            targetObject.SendMessage(action);
    }
}
