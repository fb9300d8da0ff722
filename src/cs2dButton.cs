using UnityEngine;

/// <summary>
/// The 2D button of scene objects: sends ActionDown to targetObject when its collider is pressed and ActionUp when that
/// press is released. It tests its own collider, so it works on the Ignore Raycast layer too. A disabled button has no
/// Update and sends nothing, which is how the screens stop repeated taps.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class cs2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string ActionDown;
    public string ActionUp;
    bool pressed;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            pressed = GetComponent<BoxCollider>().Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100);
            if (pressed)
                Send(ActionDown);
        }
        else if (Input.GetMouseButtonUp(0) && pressed)
        {
            pressed = false;
            Send(ActionUp);
        }
    }

    void Send(string action)
    {
        if (!string.IsNullOrEmpty(action))
            targetObject.SendMessage(action);
    }
}
