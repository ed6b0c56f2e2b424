/*
 * Lets the player move, rotate, resize and delete a sticker on screen, and briefly shows its frame
 * and buttons whenever it is touched. OnBeginDrag records which object the pointer hit, and OnDrag
 * uses that name to decide between moving the sticker and rotating and scaling it. Showing the
 * frame sets every child and grandchild image to opaque white. Hiding runs a fade coroutine kept
 * in coro, so each show stops any running fade before a new one starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Sticker : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// World-space corners that bound the sticker's centre while it is moved.
    /// </summary>
    public Transform dragLimitBL, dragLimitTR;

    private Vector3 posToSet;
    private float deltaY, deltaX, deltaTouch, newWidth, newHeight;
    private string startedDraggingOn;

    /// <summary>
    /// Unscaled size of the "Rect" child, read once so that resizing can multiply from the original
    /// size instead of compounding.
    /// </summary>
    private Vector2 rectSizeDelta;

    /// <summary>
    /// Makes OnDrag show the frame and stop the fade only on its first call of each drag; OnEndDrag
    /// resets it.
    /// </summary>
    private bool alreadyStopped;
    private Coroutine coro = null;

    void Start()
    {
        rectSizeDelta=transform.Find("Rect").GetComponent<RectTransform>().sizeDelta;
        GetComponent<Image>().preserveAspect = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Name of the object under the pointer when the drag starts; OnDrag keys its switch on it,
        // and names other than the three cases, such as "Delete", make the drag do nothing.
        startedDraggingOn= eventData.pointerCurrentRaycast.gameObject.name;

        if (coro != null)
        {
            StopCoroutine(coro);
        }

        showRectAndButtons();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!alreadyStopped)
        {
            showRectAndButtons();
            if (coro != null)
            {
                StopCoroutine(coro);
            }
            alreadyStopped = true;
        }
        Debug.Log(startedDraggingOn);
        switch (startedDraggingOn)
        {
            case "Sticker(Clone)":
                posToSet = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Fixes the world z so the sticker stays in one depth plane; the next four lines
                // clamp x and y to the two limit corners.
                posToSet.z = 10;
                if (posToSet.y > dragLimitTR.position.y) posToSet.y = dragLimitTR.position.y;
                if (posToSet.x > dragLimitTR.position.x) posToSet.x = dragLimitTR.position.x;
                if (posToSet.x < dragLimitBL.position.x) posToSet.x = dragLimitBL.position.x;
                if (posToSet.y < dragLimitBL.position.y) posToSet.y = dragLimitBL.position.y;
                transform.position = posToSet;
                break;
            case "Sticker":
                posToSet = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                posToSet.z = 10;
                if (posToSet.y > dragLimitTR.position.y) posToSet.y = dragLimitTR.position.y;
                if (posToSet.x > dragLimitTR.position.x) posToSet.x = dragLimitTR.position.x;
                if (posToSet.x < dragLimitBL.position.x) posToSet.x = dragLimitBL.position.x;
                if (posToSet.y < dragLimitBL.position.y) posToSet.y = dragLimitBL.position.y;
                transform.position = posToSet;
                break;
            case "RotationAndResize":
                posToSet = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                deltaX = posToSet.x - transform.position.x;
                deltaY = posToSet.y - transform.position.y;
                // The angle of the pointer around the sticker's centre, converted to degrees,
                // minus a fixed 37 degrees.
                transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(deltaY, deltaX) * 180 / Mathf.PI - 37);
                // Scale is twice the pointer's distance from the centre, clamped to 0.9 to 1.75; a
                // pointer 0.6 units away gives 1.2.
                deltaTouch = Mathf.Sqrt(Mathf.Pow(posToSet.x - transform.position.x, 2) + Mathf.Pow(posToSet.y - transform.position.y, 2)) * 2;
                Debug.Log(deltaTouch);
                if (deltaTouch < 0.9f) deltaTouch = 0.9f;
                if (deltaTouch > 1.75f) deltaTouch = 1.75f;
                transform.localScale = new Vector3(deltaTouch, deltaTouch, 1);
                // Cancels the parent's scale on "Rect" and grows its sizeDelta instead, so the
                // frame matches the new size without its own scaling.
                transform.Find("Rect").localScale = Vector3.one / transform.localScale.x;
                transform.Find("Rect").GetComponent<RectTransform>().sizeDelta = rectSizeDelta * deltaTouch;
                // Keeps both buttons upright while their parent turns.
                transform.Find("RotationAndResize").rotation = Quaternion.identity;
                transform.Find("Delete").rotation = Quaternion.identity;
                break;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        startedDraggingOn = "";
        if (coro != null)
        {
            StopCoroutine(coro);
        }

        coro = StartCoroutine(hideRectAndButtons());
        alreadyStopped=false;
    }
    IEnumerator hideRectAndButtons()
    {
        float alpha = 1;
        // Lowers alpha by 0.05 every 0.05 seconds, which is about one second from opaque to
        // transparent. It expects every child and grandchild to have an Image.
        while (alpha > 0)
        {
            alpha -= 0.05f;
            yield return new WaitForSeconds(0.05f);
            foreach (Transform child in transform)
            {
                child.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
                if (child.childCount > 0)
                {
                    foreach (Transform subchild in child)
                    {
                        subchild.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
                    }
                }
            }

        }
    }
    private void showRectAndButtons()
    {
        if(coro != null)
        {
            StopCoroutine(coro);
        }
        foreach (Transform child in transform)
        {
            child.GetComponent<Image>().color = Color.white;
            if (child.childCount > 0)
            {
                foreach (Transform subchild in child)
                {
                    subchild.GetComponent<Image>().color = Color.white;
                }
            }
        }
    }
    public void DeleteSticker()
    {
        Destroy(gameObject);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        showRectAndButtons();
        if (coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(hideRectAndButtons());
    }
}
