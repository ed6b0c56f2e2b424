/*
 * The photo shoot's part that UIData calls: finishing a rewarded-video unlock in the first
 * (unlock17) or second (unlock18) sticker list. Saved unlocks are loaded when it wakes.
 */
using UnityEngine;

public class PhotoShootingManager : MonoBehaviour
{
    [SerializeField] private StickerData stickersData1;
    [SerializeField] private StickerData stickersData2;
    // The sticker selection list; child i is the row of sticker i
    [SerializeField] private Transform selectionScroll;

    void Awake()
    {
        stickersData1.LoadUnlocked();
        stickersData2.LoadUnlocked();
    }

    public void unlock17()
    {
        UnlockVideoSticker(stickersData1);
    }

    public void unlock18()
    {
        UnlockVideoSticker(stickersData2);
    }

    void UnlockVideoSticker(StickerData stickersData)
    {
        stickersData.stickers[UIData._Instance.unlockindex].locked = false;
        stickersData.SaveUnlocked();
        MakeUpManager.HideLockOverlays(selectionScroll.GetChild(UIData._Instance.unlockindex));
    }
}
