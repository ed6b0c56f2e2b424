/*
 * Drives the dress-up scene through Player commands and checks what the player sees and what is
 * saved. Every test here starts in the DressUp scene. Each category tab shows three items: item 0
 * is open, item 1 costs 150 coins and item 2 needs a video. The tests check how worn items swap
 * and how GlobalVariables counts the worn slots. They also check that unlocks are stored in
 * PlayerPrefs under the category's asset name and still hold after a restart. Dragging the model
 * and holding the list arrows are checked over measured waits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressUpTests : GameTest
{
    /// <summary>
    /// The confirm button of the shared dialog, used both to accept a coin price and to accept a
    /// video offer.
    /// </summary>
    const string Yes = "click Canvas/PopUps/PopUpDialog/AnimationHolder/Body/ButtonYes";
    /// <summary>
    /// Parallel arrays: the tab at index c lists items whose icon names and unlock key start with
    /// Assets[c].
    /// </summary>
    static readonly string[] TabNames = { "DressCategory", "PantsCategory", "SkirtCategory", "ShirtCategory", "ShoesCategory" };
    static readonly string[] Assets = { "Dresses", "Pants", "Skirts", "Shirts", "Shoes" };

    public DressUpTests()
    {
        // Runs after the base constructor has restarted the game; the short wait lets the newly
        // loaded scene finish setting up.
        Do("load DressUp", "wait 0.1");
    }

    /// <summary>
    /// For example, holder Pants and index 1 expect Character/Pants and Character/Pants/Mesh1 to be
    /// active, wearing PantsMaterial1.
    /// </summary>
    static void AssertWorn(string holder, int index)
    {
        Assert.True(Active("Character/" + holder));
        Assert.True(Active("Character/" + holder + "/Mesh" + index));
        Assert.Equal(holder + "Material" + index, Get<SkinnedMeshRenderer>("Character/" + holder + "/Mesh" + index).material.name);
    }

    [Fact]
    public void OpeningACategoryFillsTheListAndMarksItsTab()
    {
        for (int c = 0; c < 5; c++)
        {
            OpenTab(TabNames[c]);
            // Rows ends with a slash for building child paths, so the slash is trimmed to find the
            // list's content object itself.
            Assert.Equal(3, Find(Rows.TrimEnd('/')).transform.childCount);
            for (int i = 0; i < 3; i++) Assert.Equal(Assets[c] + "Icon" + i, Get<Image>(Rows + "#" + i + "/Icon").sprite.name);
            AssertUnlockedRow(Rows + "#0");
            Assert.True(Active(Rows + "#1/LockedCoins"));
            Assert.False(Active(Rows + "#1/LockedVideo"));
            Assert.Equal("150", TextAt(Rows + "#1/LockedCoins/Text"));
            Assert.True(Active(Rows + "#2/LockedVideo"));
            // Only the tab just opened shows its Selected mark.
            foreach (string tab in TabNames) Assert.Equal(tab == TabNames[c], Active(Tabs + tab + "/Selected"));
        }
        Assert.Contains("trigger show", Get<Animator>("Canvas/DressUp/ScrollHolder").history);
    }

    [Fact]
    public void WearingItemsShowsTheirMeshesAddsDefaultsAndCountsWornSlots()
    {
        OpenTab("DressCategory");
        Do("click " + Rows + "#0");
        AssertWorn("Dresses", 0);
        Assert.True(Active(Rows + "#0/Selected"));
        Assert.Equal(OutfitType.Dress, GlobalVariables.currentOutfit.type);
        Assert.Equal(1, GlobalVariables.itemsUsed);
        // [^1] reads the animator's latest request, so this checks that wearing the dress asked
        // for the particle play.
        Assert.Equal("play Particle", Get<Animator>("Particles/Full").history[^1]);

        OpenTab("ShoesCategory");
        Do("click " + Rows + "#0");
        AssertWorn("Shoes", 0);
        Assert.Equal(1, Get<ParticleSystem>("Particles/Shoes").playCount);
        Assert.Equal(2, GlobalVariables.itemsUsed);

        OpenTab("PantsCategory");
        Do("click " + Rows + "#0");
        AssertWorn("Pants", 0);
        AssertWorn("Shirts", 0);
        Assert.False(Active("Character/Dresses"));
        Assert.Equal(OutfitType.PantsAndShirt, GlobalVariables.currentOutfit.type);
        // The shirt put on by default with the pants is not counted: the dress is gone, so pants
        // and shoes make 2.
        Assert.Equal(2, GlobalVariables.itemsUsed);

        OpenTab("SkirtCategory");
        Do("click " + Rows + "#0");
        AssertWorn("Skirts", 0);
        Assert.False(Active("Character/Pants"));
        Assert.Equal(OutfitType.SkirtAndShirt, GlobalVariables.currentOutfit.type);
        // The skirt takes the pants' place and the count stays 2.
        Assert.Equal(2, GlobalVariables.itemsUsed);

        OpenTab("ShirtCategory");
        Do("click " + Rows + "#0");
        Assert.Equal(OutfitType.SkirtAndShirt, GlobalVariables.currentOutfit.type);
        Assert.False(Active("Character/Pants"));
        // Choosing the shirt itself makes it count: skirt, shirt and shoes make 3.
        Assert.Equal(3, GlobalVariables.itemsUsed);

        OpenTab("DressCategory");
        Do("click " + Rows + "#0");
        Assert.False(Active("Character/Skirts"));
        // The dress replaces both the skirt and the shirt, leaving dress and shoes.
        Assert.Equal(2, GlobalVariables.itemsUsed);

        // The shirt worn before the dress comes back with the pants and counts again.
        OpenTab("PantsCategory");
        Do("click " + Rows + "#0");
        AssertWorn("Shirts", 0);
        Assert.Equal(3, GlobalVariables.itemsUsed);
    }

    [Fact]
    public void CoinUnlockSpendsEnoughCoinsOrOffersTheVideoCoins()
    {
        // 200 coins cover the 150 price of item 1 once but not twice, which the shoes step below
        // relies on.
        GameBalance.Instance.AddCoins(200);
        OpenTab("PantsCategory");
        // Declining closes the dialog and spends nothing.
        Do("click " + Rows + "#1", "click Canvas/PopUps/PopUpDialog/AnimationHolder/Body/ButtonNo");
        Assert.False(Active("Canvas/PopUps/PopUpDialog"));
        Assert.Equal(200, Coins);
        Do("click " + Rows + "#1");
        Assert.Equal("Unlock item for 150 coins?", TextAt("Canvas/PopUps/PopUpDialog/AnimationHolder/Body/Message"));
        Do(Yes);
        Assert.False(Active("Canvas/PopUps/PopUpDialog"));
        Assert.False(Active("Canvas/PopUps/PopUpDialogNoCoins"));
        Assert.Equal(50, Coins);
        AssertUnlockedRow(Rows + "#1");
        // Unlocked indices are saved as a comma-terminated list; item 0 is open from the start, so
        // buying item 1 gives "0,1,".
        Assert.Equal("0,1,", PlayerPrefs.GetString("PantsUnlocked"));
        Do("click " + Rows + "#1");
        AssertWorn("Pants", 1);

        OpenTab("ShoesCategory");
        Do("click " + Rows + "#1", Yes);
        // Only 50 coins are left, so confirming opens the no-coins popup and the item stays
        // locked.
        Assert.True(Active("Canvas/PopUps/PopUpDialogNoCoins"));
        Assert.True(Active(Rows + "#1/LockedCoins"));
        Assert.Equal(50, Coins);
        // Accepting that popup adds 200 coins (50 to 250), but no unlock is saved for the shoes.
        Do("click Canvas/PopUps/PopUpDialogNoCoins/AnimationHolder/Body/ButtonYes");
        Assert.Equal(250, Coins);
        Assert.False(PlayerPrefs.HasKey("ShoesUnlocked"));
    }

    [Fact]
    public void VideoUnlockFinishesInTheOpenCategoryAndUnknownRewardsGrantNothing()
    {
        for (int c = 0; c < 5; c++)
        {
            OpenTab(TabNames[c]);
            Do("click " + Rows + "#2", Yes);
            // Each category leaves its own pending view state: 2 for the first tab up to 6 for the
            // last.
            Assert.Equal(c + 2, UIData._Instance.viewstate);
            AssertUnlockedRow(Rows + "#2");
            Assert.Equal("0,2,", PlayerPrefs.GetString(Assets[c] + "Unlocked"));
        }
        // The video unlock asked the activity to show an ad.
        Assert.True(Called("showAdInGame"));

        // States 0 and 19 give no reward, so the balance stays 0 until state 1 grants 200.
        foreach (int state in new[] { 0, 19 })
        {
            UIData._Instance.viewstate = state;
            Do("send UIData viewsuccess");
        }
        Assert.Equal(0, Coins);
        UIData._Instance.viewstate = 1;
        Do("send UIData viewsuccess");
        Assert.Equal(200, Coins);
    }

    [Fact]
    public void UnlocksSurviveARestart()
    {
        // Exactly the price, so the balance ends at 0 and must still be 0 after the restart.
        GameBalance.Instance.AddCoins(150);
        OpenTab("SkirtCategory");
        Do("click " + Rows + "#1", Yes);
        // A restart keeps only PlayerPrefs, so the scene has to be loaded again.
        Restart();
        Do("load DressUp", "wait 0.1");
        OpenTab("SkirtCategory");
        AssertUnlockedRow(Rows + "#1");
        Assert.True(Active(Rows + "#2/LockedVideo"));
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void RotatorTurnsTheModelWhileDraggedAndEasesBack()
    {
        Do("drag Character 100 100 250 100");
        Assert.InRange(Find("Character").transform.eulerAngles.y, 255f, 265f);
        Do("wait 3");
        float y = Find("Character").transform.eulerAngles.y;
        // eulerAngles runs from 0 to 360, so after easing back the angle may sit just under 360
        // rather than just over 0.
        Assert.True(y < 0.5f || y > 359.5f, "turned back to " + y);
    }

    [Fact]
    public void ArrowScrollsWhileHeldAndStopsOnRelease()
    {
        const string scroll = "Canvas/DressUp/ScrollHolder/SelectionScrollView";
        // The position starts at 1 at the top, so half a second of holding Down brings y near the
        // middle.
        Do("press Canvas/DressUp/ScrollHolder/ArrowDown", "wait 0.5");
        float y = Get<ScrollRect>(scroll).normalizedPosition.y;
        Assert.InRange(y, 0.4f, 0.6f);
        Do("release Canvas/DressUp/ScrollHolder/ArrowDown", "wait 0.5");
        // Once released, the list must not move at all.
        Assert.Equal(y, Get<ScrollRect>(scroll).normalizedPosition.y);
        Do("press Canvas/DressUp/ScrollHolder/ArrowUp", "wait 0.2", "release Canvas/DressUp/ScrollHolder/ArrowUp");
        // Up moves the position back toward 1, so y grows.
        Assert.True(Get<ScrollRect>(scroll).normalizedPosition.y > y);
    }
}
