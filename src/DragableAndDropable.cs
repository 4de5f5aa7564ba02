using System;
using UnityEngine;

/// <summary>
/// Drag and drop with the mouse: a press and a move grab the object, which follows the mouse until
/// the release drops it; a press released without a move is a fast click
/// </summary>
public class DragableAndDropable : MonoBehaviour
{
    private bool pressed;
    private bool grabbed;
    private Vector3 pressPosition;

    // Actions datas
    private Action onGrab;
    private Action onDrop;
    private Action onFastClick;

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), Input.mousePosition))
        {
            pressed = true;
            pressPosition = Input.mousePosition;
        }
        if (!pressed)
            return;

        if (Input.GetMouseButton(0))
        {
            if (!grabbed && Input.mousePosition != pressPosition)
            {
                grabbed = true;
                onGrab?.Invoke();
            }
            if (grabbed)
                transform.position = Input.mousePosition;
            return;
        }

        pressed = false;
        if (grabbed)
        {
            grabbed = false;
            onDrop?.Invoke();
        }
        else
            onFastClick?.Invoke();
    }

    // Accessors
    public Action OnGrab { get => onGrab; set => onGrab = value; }
    public Action OnDrop { get => onDrop; set => onDrop = value; }
    public Action OnFastClick { get => onFastClick; set => onFastClick = value; }
}
