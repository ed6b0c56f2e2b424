/*
 * Animation event handlers that swap the camera-toggle icon: SelfieCamera shows Icon2 and hides
 * Icon, RearCamera does the reverse, and each call looks up Canvas and the child path again.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour
{
    public void SelfieCamera()
    {
        GameObject.Find("Canvas").transform.Find("AnimationHolder/BottomUI/ChangeCamera/Icon2").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("AnimationHolder/BottomUI/ChangeCamera/Icon").gameObject.SetActive(false);
    }

    public void RearCamera()
    {
        GameObject.Find("Canvas").transform.Find("AnimationHolder/BottomUI/ChangeCamera/Icon2").gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.Find("AnimationHolder/BottomUI/ChangeCamera/Icon").gameObject.SetActive(true);
    }
}
