/*
 * Spins a model around its vertical axis while the user drags horizontally, keeping x and z at the
 * rotation captured in Start. When the drag ends, it eases the model back to that rotation.
 * Vector3.zero in lastMousePos marks "no previous sample", and starting a new drag stops any
 * return already under way.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Rotator : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

    public Transform rotationObject;
    private Quaternion startRotation;

    private Vector3 lastMousePos;
    private float delta;
    void Start()
    {
        startRotation = rotationObject.rotation;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        lastMousePos = Input.mousePosition;
        StopAllCoroutines();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (lastMousePos != Vector3.zero)
        {
            delta = Input.mousePosition.x - lastMousePos.x;
            // Each 1.5 pixels of horizontal movement turns the model one degree, and dragging
            // right lowers its Y angle.
            delta /= 1.5f;
            rotationObject.localRotation = Quaternion.Euler(startRotation.eulerAngles.x, rotationObject.eulerAngles.y-delta, startRotation.eulerAngles.z);

            Debug.Log(-delta);
        }
        
        lastMousePos = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        lastMousePos = Vector3.zero;
        StopAllCoroutines();
        StartCoroutine(returnToStartRotation());
    }

    IEnumerator returnToStartRotation()
    {
        // Each step slerps from the current rotation with a growing t (0.005 more per 0.01 s
        // wait), so the model closes in faster as it nears the start.
        for (float t = 0; t < 1f;)
        {
            t += 0.005f;
            rotationObject.rotation = Quaternion.Slerp(rotationObject.rotation, startRotation, t);
            yield return new WaitForSeconds(.01f);
        }
    }
}
