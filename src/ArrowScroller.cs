/*
 * Scrolls a ScrollRect vertically while a pointer is held on this control. Pointer down takes a
 * snapshot of the scroll position, Update moves that snapshot each frame and writes it back, and
 * pointer up stops the movement. Only the up flag picks the direction; when it is false the
 * content scrolls down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ArrowScroller : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool up;
    public bool down;
    public ScrollRect scroll;

    private bool mouseDown;
    private Vector2 normPos;

    public void OnPointerDown(PointerEventData eventData)
    {
        mouseDown = true;
        // Taken once per press, so Update steps from this snapshot instead of rereading the
        // ScrollRect each frame.
        normPos = scroll.normalizedPosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        mouseDown = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(mouseDown)
        {
            if(up)
            {
                if (normPos.y < 1.0f)
                {
                    // Moves one normalized unit per second, so scrolling from bottom to top takes
                    // about one second of holding.
                    normPos.y += Time.deltaTime;
                }

                scroll.normalizedPosition = normPos;
            }
            else
            {
                if (normPos.y > 0.0f)
                {
                    normPos.y -= Time.deltaTime;
                }

                scroll.normalizedPosition = normPos;
            }
        }
    }
}
