/*
 * Asset that holds one category's dress-up items and stores which of them are unlocked in
 * PlayerPrefs, under the asset name plus "Unlocked". SaveUnlocked writes the unlocked indices as
 * text such as "0,3,". LoadUnlocked reads every run of digits back as an index and clears Locked
 * on that item.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

[CreateAssetMenu(fileName = "Category", menuName = "DressUpData/Category")]
public class Category : ScriptableObject
{
    public List<DressUpItem> items;

    public void LoadUnlocked()
    {
        if (PlayerPrefs.HasKey(name + "Unlocked"))
        {
            string input = PlayerPrefs.GetString(name + "Unlocked");
            MatchCollection matches = Regex.Matches(input, @"\d+");
            foreach (Match match in matches)
            {
                // This only clears locks; items whose index is absent keep the Locked value set on
                // the asset.
                items[int.Parse(match.Value)].Locked = false;
            }
        }
    }

    public void SaveUnlocked()
    {
        string output = "";

        for (int i = 0; i < items.Count; i++)
        {
            if (!items[i].Locked)
            {
                output += i + ",";
            }
        }

        PlayerPrefs.SetString(name + "Unlocked", output);
        PlayerPrefs.Save();
    }
}
