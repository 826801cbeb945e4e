// Stand-in for NGUI: widgets, labels, panels, NGUITools, UIButtonMessage, and NGUI's touch events.
// Each frame the collider under the pointer gets OnPress(true) on a press; the pressed object then
// gets OnDrag(delta) while the pointer moves, OnPress(false) on release and OnClick when the
// release is over that same object; the object under the pointer gets OnScroll(delta) for the wheel.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIPanel : MonoBehaviour
{
    // Centre x, y and size z, w of the clipped window, in the panel's own units.
    public Vector4 clipRange;
}

public class UIDraggablePanel : MonoBehaviour
{
    public bool isPressed;
    // Presses and releases so far.
    public int pressCount;

    public void Press(bool pressed)
    {
        isPressed = pressed;
        pressCount++;
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
}

// Sends functionName to target when its object is clicked, as scenes wire buttons.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick() { target.SendMessage(functionName); }
}

// NGUI's touch events, sent by the player loop each frame before the scripts' Update.
internal static class UIEvents
{
    static GameObject pressed;
    static Vector3 last_position;

    static GameObject under(Vector3 position)
    {
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit)) return hit.collider.gameObject;
        return null;
    }

    internal static void process()
    {
        if (Camera.main == null) return;
        Vector3 position = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            pressed = under(position);
            if (pressed != null) pressed.SendMessage("OnPress", true);
        }
        else if (Input.GetMouseButton(0) && pressed != null && position != last_position)
        {
            pressed.SendMessage("OnDrag", new Vector2(position.x - last_position.x, position.y - last_position.y));
        }
        if (Input.GetMouseButtonUp(0) && pressed != null)
        {
            GameObject was = pressed;
            pressed = null;
            was.SendMessage("OnPress", false);
            if (under(position) == was && was != null) was.SendMessage("OnClick");
        }
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (wheel != 0f)
        {
            GameObject hover = under(position);
            if (hover != null) hover.SendMessage("OnScroll", wheel);
        }
        last_position = position;
    }
}
