/*
 * The hair salon's part that UIData calls: finishing a rewarded-video unlock in the first
 * (unlock15) or second (unlock16) hair category. Saved unlocks are loaded when it wakes.
 */
using UnityEngine;

public class HairSalonManager : MonoBehaviour
{
    [SerializeField] private Category hairCategoryData1;
    [SerializeField] private Category hairCategoryData2;
    // The salon's selection list; child i is the row of item i
    [SerializeField] private Transform selectionScroll;

    void Awake()
    {
        hairCategoryData1.LoadUnlocked();
        hairCategoryData2.LoadUnlocked();
    }

    public void unlock15()
    {
        UnlockVideoItem(hairCategoryData1);
    }

    public void unlock16()
    {
        UnlockVideoItem(hairCategoryData2);
    }

    void UnlockVideoItem(Category category)
    {
        category.items[UIData._Instance.unlockindex].Locked = false;
        category.SaveUnlocked();
        MakeUpManager.HideLockOverlays(selectionScroll.GetChild(UIData._Instance.unlockindex));
    }
}
