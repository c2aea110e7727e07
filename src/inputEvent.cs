using UnityEngine;

/// <summary>
/// The frame's key presses, none while stopUpdate is set, and the mouse over UI objects.
/// </summary>
public class inputEvent : SingletonMonoBehaviour<inputEvent>
{
    public enum KEY_EVENT
    {
        PUSH_UP,
        PUSH_DOWN,
        PUSH_ENTER,
        PUSH_ESC,
    }

    public static bool stopUpdate = false;

    private static readonly KeyCode[] eventKeys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.Escape };

    public bool isKeyEvent(KEY_EVENT keyEvent)
    {
        return !stopUpdate && Input.GetKeyDown(eventKeys[(int)keyEvent]);
    }

    /// <summary>
    /// True while the mouse (screen pixels, origin bottom-left) is inside the object's scaled rect.
    /// </summary>
    public bool isMouseInGameObject(GameObject obj)
    {
        RectTransform rect = obj.GetComponent<RectTransform>();
        Vector3 scale = rect.lossyScale;
        float width = rect.sizeDelta.x * scale.x;
        float height = rect.sizeDelta.y * scale.y;
        float left = rect.position.x - rect.pivot.x * width;
        float bottom = rect.position.y - rect.pivot.y * height;
        float mouseX = Input.mousePosition.x - CoordinateDef.VaildWidth / 2;
        float mouseY = Input.mousePosition.y - CoordinateDef.VaildHeight / 2;
        return mouseX >= left && mouseX < left + width && mouseY >= bottom && mouseY < bottom + height;
    }
}
