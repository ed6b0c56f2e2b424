/*
 * Forwards pointer clicks to the attached Button's onClick. Its handlers hide the makeup tutorial
 * and play a sound when a drag ends, or ask MakeUpManager to open the eyes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableMakeUpChoice : MonoBehaviour, IPointerClickHandler
{
    public void OnClick()
    {
        GetComponent<Button>().onClick.Invoke();
    }

    public void EndDrag()
    {
        // Hides each child of Canvas/MakeUpTutorial, not the tutorial object itself.
        foreach(Transform child in GameObject.Find("Canvas").transform.Find("MakeUpTutorial"))
        {
            child.gameObject.SetActive(false);
        }

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_ActionCompleted1Sound();
        }
    }

    public void OpenEyes()
    {
        GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().OpenEyes();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }
}
