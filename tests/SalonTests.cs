/*
 * Drives the stylist, location-picker, contest and leaderboard scenes and checks effects that
 * cross scenes: the outfit the stylist builds, which scene each button returns to, coins charged
 * or paid, and ranking scores. State between scenes lives in statics such as GlobalVariables and
 * StylistManager.scenecameFrom, which tests also set directly to reach a case. Timed behaviour is
 * stepped with wait, Until and Engine.Run so it can be checked both before and after it happens.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SalonTests : GameTest
{
    const string Stylist = "Canvas/HireStylist/Text";

    /// <summary>Wears a dress and shoes in the dress-up salon.</summary>
    static void WearDressAndShoes()
    {
        // Clicking the first row under each tab leaves a dress and shoes worn, the starting point
        // for the stylist tests.
        Do("load DressUp", "wait 0.1");
        OpenTab("DressCategory");
        Do("click " + Rows + "#0");
        OpenTab("ShoesCategory");
        Do("click " + Rows + "#0");
    }

    [Fact]
    public void HiredStylistShowsTheOutfitMakesOneAndLeadsBack()
    {
        WearDressAndShoes();
        // Hair is set directly in GlobalVariables, so the stylist scene must show mesh 1 with this
        // material beside the worn dress and shoes.
        GlobalVariables.chosenHair = new DressUpItem { indexOfMesh = 1, material = new Material("HairMaterial1") };
        Do("click Canvas/DressUp/HireStylistButton", "wait 0.1");
        Assert.Equal("HireStylist", Scene);
        Assert.Equal("DressesMaterial0", Get<SkinnedMeshRenderer>("Character/Dresses/Mesh0").material.name);
        Assert.True(Active("Character/Shoes/Mesh0"));
        Assert.Equal("HairMaterial1", Get<SkinnedMeshRenderer>("Character/Hair/Mesh1").material.name);
        Assert.NotNull(GlobalVariables.stylistOutfit.shoes);
        Assert.Equal("Go back to dress up salon", Get<TextMeshProUGUI>(Stylist).text);

        // After the choice scene, reloading HireStylist still shows the dress-up wording, so the
        // origin survives the round trip and the button leads back to DressUp.
        Do("click Canvas/Bag", "wait 0.1");
        Assert.Equal("LikeDislikeFashionStylistChoice", Scene);
        Do("load HireStylist", "wait 0.1");
        Assert.Equal("Go back to dress up salon", Get<TextMeshProUGUI>(Stylist).text);
        Do("click Canvas/HireStylist");
        Assert.Equal("DressUp", Scene);

        // The button text names whichever salon the stylist was hired from.
        Do("load MakeUpSalon", "click Canvas/HireStylistButton", "wait 0.1");
        Assert.Equal("Go back to makeup salon", Get<TextMeshProUGUI>(Stylist).text);
        Do("load HairSalon", "click Canvas/HireStylistButton", "wait 0.1");
        Assert.Equal("Go back to hair salon", Get<TextMeshProUGUI>(Stylist).text);

        AssertOnlyTheOutfitsLowerHolderShows("HireStylist", outfit => GlobalVariables.currentOutfit = outfit);
    }

    /// <summary>Loads the scene with pants and then a skirt outfit; the other lower holder must be hidden.</summary>
    static void AssertOnlyTheOutfitsLowerHolderShows(string scene, System.Action<Outfit> wear)
    {
        // One item fills pants, skirt, shirt and shoes, so only the outfit type can decide which
        // lower holder is shown.
        DressUpItem item = new DressUpItem { indexOfMesh = 1, material = new Material("Item") };
        foreach (OutfitType type in new[] { OutfitType.PantsAndShirt, OutfitType.SkirtAndShirt })
        {
            wear(new Outfit(type) { pants = item, skirt = item, shirt = item, shoes = item });
            Do("load " + scene, "wait 0.1");
            Assert.Equal(type == OutfitType.PantsAndShirt, Active("Character/Pants"));
            Assert.Equal(type == OutfitType.SkirtAndShirt, Active("Character/Skirts"));
        }
    }

    [Fact]
    public void LikeChargesAndAdoptsTheStylistOutfitDislikeChangesNothing()
    {
        WearDressAndShoes();
        GameBalance.Instance.AddCoins(200);
        Do("click Canvas/DressUp/HireStylistButton", "wait 0.1", "click Canvas/Bag", "wait 0.1");
        Outfit worn = GlobalVariables.currentOutfit;
        // Dislike keeps the same outfit object and the 200 coins. Like then charges 150, leaving
        // 50, and makes the stylist outfit the worn one.
        Do("click Canvas/Dislike", "wait 0.1");
        Assert.Equal("LikeDislikeFashionStylistChoice", Scene);
        Assert.Same(worn, GlobalVariables.currentOutfit);
        Assert.Equal(200, Coins);

        Do("click Canvas/Like", "wait 0.1");
        Assert.Equal("MakeUpSalon", Scene);
        Assert.Same(GlobalVariables.stylistOutfit, GlobalVariables.currentOutfit);
        Assert.Equal(50, Coins);
        Assert.Equal(50, GlobalVariables.itemsUsed);

        // With the origin set by hand, Like returns to HairSalon. Coming from DressUp, it went on
        // to MakeUpSalon instead.
        StylistManager.scenecameFrom = "HairSalon";
        Do("load LikeDislikeFashionStylistChoice", "wait 0.1", "click Canvas/Like", "wait 0.1");
        Assert.Equal("HairSalon", Scene);

        AssertOnlyTheOutfitsLowerHolderShows("LikeDislikeFashionStylistChoice", outfit => GlobalVariables.stylistOutfit = outfit);
    }

    [Fact]
    public void LocationPickerWrapsAndChoosesWithCoinsOrOffersTheVideo()
    {
        Do("load ChoosePhotoshootingLocation", "wait 0.1");
        // The price text changes with each location. Stepping back twice from the second location
        // wraps round to the last one (Runway, 500 coins), and Next from there wraps to the first,
        // Beach.
        Assert.Equal("免费", TextAt("Canvas/Price"));
        Do("click Canvas/Next");
        Assert.Equal("花费: 100 金币.", TextAt("Canvas/Price"));
        Do("click Canvas/Previous", "click Canvas/Previous");
        Assert.Equal("Runway", Get<Image>("Canvas/Location").sprite.name);
        Assert.Equal("花费: 500 金币.", TextAt("Canvas/Price"));
        Do("click Canvas/Next");
        Assert.Equal("Beach", Get<Image>("Canvas/Location").sprite.name);

        // Park costs 100 and the player has no coins, so Choose stays in the scene and opens the
        // no-coins popup. Its Yes button adds 200 coins, after which Choose pays 100 and opens the
        // photo shoot at Park.
        Do("click Canvas/Next", "click Canvas/Choose");
        Assert.Equal("ChoosePhotoshootingLocation", Scene);
        Assert.True(Active("Canvas/PopUps/PopUpDialogNoCoins"));
        Do("click Canvas/PopUps/PopUpDialogNoCoins/AnimationHolder/Body/ButtonYes");
        Assert.Equal(200, Coins);
        Do("click Canvas/Choose", "wait 0.1");
        Assert.Equal("PhotoShootingScene", Scene);
        Assert.Equal(100, Coins);
        Assert.Equal("Park", GlobalVariables.shootingLocation.name);
    }

    [Fact]
    public void ContestPlacesByItemsUsedAndPaysTwoSecondsLater()
    {
        NamePlayer("Kate");
        int coins = 0, score = 0, round = 0;
        // Each tuple is items used, expected place, the picture whose upscale plays, and the
        // reward: 2 items give 3rd place and 100 coins, and 5 items give 1st place and 300.
        foreach (var (items, place, pic, reward) in new[] { (2, 3, "Pic1", 100), (4, 2, "Pic3", 200), (5, 1, "Pic2", 300) })
        {
            GlobalVariables.itemsUsed = items;
            Do("load Contest");
            Animator animator = Get<Animator>("Canvas/Contest");
            Until(() => animator.history.Contains("play " + pic + "Upscale"));
            Assert.Equal(coins, Coins);
            // Coins are still unchanged 1.9 seconds after the upscale starts and have been paid by
            // 2.1 seconds.
            Engine.Run(1.9f);
            Assert.Equal(coins, Coins);
            Engine.Run(0.2f);
            Assert.Equal(coins += reward, Coins);
            Until(() => Active("Canvas/PopUps/PopUpMessage"));
            Assert.Equal("你赢了" + place + ". 地方", TextAt("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/Title"));
            Assert.Equal("你挣了 " + reward + " 金币", TextAt("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/Message"));
            // Indexed by place, with an empty entry at 0 so that place 1 reads "1st Place".
            Assert.Equal(new[] { "", "1st Place", "2nd Place", "3rd Place" }[place], TextAt("Canvas/Contest/Pic2/PlaceText"));
            int votes = Field<int>(Get<ContestManager>("ContestManager"), "pointsToAddToPlayer");
            // Votes fall in a band 200 wide that drops with place: place 1 allows 500 to 699 and
            // place 3 allows 100 to 299. They add up in Kate's score.
            Assert.InRange(votes, 700 - 200 * place, 899 - 200 * place);
            Assert.Equal(score += votes, GlobalRanking.entries.Find(e => e.name == "Kate").score);
            // Ava's score rises by exactly one per contest, reaching 2401 after the first.
            Assert.Equal(2400 + ++round, GlobalRanking.entries.Find(e => e.name == "Ava").score);
        }
        Do("click Canvas/PopUps/PopUpMessage/AnimationHolder/Body/ButtonOk");
        Assert.False(Active("Canvas/PopUps/PopUpMessage"));
        Assert.True(Active("Canvas/PopUps/PopUpLeaderboard"));
    }

    [Fact]
    public void LeaderboardSortsHighlightsThePlayerAndMovesItRowByRow()
    {
        const string content = "Canvas/PopUps/PopUpLeaderboard/AnimationHolder/Scroll/Content";
        const string board = "Canvas/PopUps/PopUpLeaderboard";
        NamePlayer("Kate");
        GlobalRanking.Instance.AddPointsToPlayer(950);
        Do("load Contest");
        Until(() => Active("Canvas/PopUps/PopUpMessage"));
        // Left unassigned, the content is found by its path before the popup first scrolls to the player.
        typeof(PopUpLeaderboard).GetField("contentTransform", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Get<PopUpLeaderboard>(board), null);
        Do("click Canvas/PopUps/PopUpMessage/AnimationHolder/Body/ButtonOk", "wait 3");
        // With six rows and Kate at index 2, the scroll is expected at 0.99 - 2/6, about 0.657.
        Assert.Equal(0.99f - 2 / 6f, Get<ScrollRect>(board + "/AnimationHolder/Scroll").normalizedPosition.y, 3);
        Do("wait 1");
        Assert.Equal(new[] { "Ava", "Mia", "Kate", "Zoe", "Lily", "Emma" }, Names(content));
        Assert.Equal("3", TextAt(content + "/#2/Place"));
        // The player's row has its own background while the other rows keep variant ones, and the
        // Place text is the row index plus one.
        Assert.Equal("PlayerVariantBackground", Get<Image>(content + "/#2").sprite.name);
        Assert.Equal("Variant2Background", Get<Image>(content + "/#3").sprite.name);

        // The points put Kate on top, but after 3.55 seconds she has passed only Mia. The row
        // climbs one place at a time and reaches row 0 a second later.
        GlobalRanking.Instance.AddPointsToPlayer(2000);
        Do("send " + board + " UpdatePlayerRanking", "wait 3.55");
        Assert.Equal(new[] { "Ava", "Kate", "Mia" }, Names(content)[..3]);
        Assert.True(SoundManager.Instance.ActionCompletedSound3.isPlaying);
        Do("wait 1");
        Assert.Equal(new[] { "Kate", "Ava", "Mia", "Zoe", "Lily", "Emma" }, Names(content));
        Assert.Equal("PlayerVariantBackground", Get<Image>(content + "/#0").sprite.name);
        Assert.Equal("Variant1Background", Get<Image>(content + "/#1").sprite.name);
        Assert.Equal("1", TextAt(content + "/#0/Place"));

        // The loss moves Kate down to index 4, above only Emma, and plays the fail sound.
        GlobalRanking.Instance.AddPointsToPlayer(-2900);
        Do("send " + board + " UpdatePlayerRanking", "wait 6.5");
        Assert.Equal(new[] { "Ava", "Mia", "Zoe", "Lily", "Kate", "Emma" }, Names(content));
        Assert.Equal("PlayerVariantBackground", Get<Image>(content + "/#4").sprite.name);
        Assert.True(SoundManager.Instance.failSound.isPlaying);

        float y = Get<ScrollRect>(board + "/AnimationHolder/Scroll").normalizedPosition.y;
        // Holding scroll-down for 1.1 seconds lowers the scroll position by about 0.05.
        Do("send " + board + " ScrollDownPointerDown", "wait 1.1", "send " + board + " ScrollDownPointerUp", "wait 1");
        Assert.InRange(y - Get<ScrollRect>(board + "/AnimationHolder/Scroll").normalizedPosition.y, 0.045f, 0.055f);
    }
}
