using UnityEngine;

/// <summary>
/// Touch input of the menus: the current touch position (zero with no touch) and its gesture.
/// A release near where the touch began is a tap; a held touch that has moved is a drag.
/// </summary>
public class InputInterface : MonoBehaviour
{
    public enum GestureType
    {
        None,
        Tap,
        Drag
    }

    const float m_tapDistance = 20f;

    Vector2 m_startPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            m_startPosition = Input.mousePosition;
    }

    public Vector2 GetCurrentPosition()
    {
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            return Input.mousePosition;
        return Vector2.zero;
    }

    public GestureType GetGestureType()
    {
        Vector2 moved = (Vector2)Input.mousePosition - m_startPosition;
        bool still = System.Math.Abs(moved.x) <= m_tapDistance && System.Math.Abs(moved.y) <= m_tapDistance;

        if (Input.GetMouseButtonUp(0) && still)
            return GestureType.Tap;
        if (Input.GetMouseButton(0) && !still)
            return GestureType.Drag;
        return GestureType.None;
    }
}
