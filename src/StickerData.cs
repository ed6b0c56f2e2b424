/*
 * Holds one list of stickers with their lock state, price and sprite, and stores which stickers
 * are unlocked in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

[System.Serializable]
public class StickerItem
{
    public bool locked;
    public LockType lockType;
    public int price;
    public Sprite sticker;
}
[CreateAssetMenu(fileName = "StickersData", menuName = "StickersData")]
public class StickerData : ScriptableObject
{
    public List<StickerItem> stickers;

    public void LoadUnlocked()
    {
        // The key is the asset's name plus "Unlocked", so each StickersData asset keeps its own
        // record.
        if(PlayerPrefs.HasKey(name + "Unlocked"))
        {
            string loadedString = PlayerPrefs.GetString(name + "Unlocked");
            
            // Each run of digits is read as a list index, so the trailing comma is ignored.
            // Loading only unlocks stickers and never locks one again.
            foreach (Match match in Regex.Matches(loadedString, @"\d+"))
            {
                stickers[int.Parse(match.Value)].locked=false;
            }
        }
    }

    public void SaveUnlocked()
    {
        string unlockedStickersString = "";
        for (int i = 0; i < stickers.Count; i++)
        {
            if (!stickers[i].locked)
            {
                // Builds something like "0,2,5," from the indexes of the unlocked entries.
                unlockedStickersString += i + ",";
            }
        }

        PlayerPrefs.SetString(name + "Unlocked", unlockedStickersString);
        PlayerPrefs.Save();
    }
}
