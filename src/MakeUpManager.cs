/*
 * The make-up salon's part that other scripts call: finishing a rewarded-video unlock in one of
 * the eight make-up categories (unlock7 for the first up to unlock14 for the eighth), and opening
 * the character's eyes. Saved unlocks are loaded when it wakes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakeUpManager : MonoBehaviour
{
    [SerializeField] private List<Category> makeUpCategoriesData;
    // The salon's selection list; child i is the row of item i
    [SerializeField] private Transform selectionScroll;
    [SerializeField] private Animator characterAnimator;

    void Awake()
    {
        foreach (Category category in makeUpCategoriesData)
        {
            category.LoadUnlocked();
        }
    }

    public void unlock7()
    {
        UnlockVideoItem(makeUpCategoriesData[0]);
    }

    public void unlock8()
    {
        UnlockVideoItem(makeUpCategoriesData[1]);
    }

    public void unlock9()
    {
        UnlockVideoItem(makeUpCategoriesData[2]);
    }

    public void unlock10()
    {
        UnlockVideoItem(makeUpCategoriesData[3]);
    }

    public void unlock11()
    {
        UnlockVideoItem(makeUpCategoriesData[4]);
    }

    public void unlock12()
    {
        UnlockVideoItem(makeUpCategoriesData[5]);
    }

    public void unlock13()
    {
        UnlockVideoItem(makeUpCategoriesData[6]);
    }

    public void unlock14()
    {
        UnlockVideoItem(makeUpCategoriesData[7]);
    }

    /// <summary>
    /// Unlocks and saves the item at UIData's unlockindex, and hides the overlays of its row.
    /// </summary>
    void UnlockVideoItem(Category category)
    {
        category.items[UIData._Instance.unlockindex].Locked = false;
        category.SaveUnlocked();
        HideLockOverlays(selectionScroll.GetChild(UIData._Instance.unlockindex));
    }

    public static void HideLockOverlays(Transform row)
    {
        row.Find("LockedVideo").gameObject.SetActive(false);
        row.Find("LockedCoins").gameObject.SetActive(false);
    }

    public void OpenEyes()
    {
        characterAnimator.Play("OpenEyes");
    }
}
