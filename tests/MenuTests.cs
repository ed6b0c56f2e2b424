/*
 * Checks the splash and home scenes and the services the game shares across scenes. These are the
 * name popup and saved ranking, ad and purchase calls to the activity stub, the coin balance,
 * sound flags and Timer. Each test starts from the clean game that GameTest builds. Some tests
 * call the game's singletons directly instead of using Player commands.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashOpensHomeAfterTwoSeconds()
    {
        // 1.9 s falls before the two-second switch, and 0.2 s more passes it.
        Engine.Run(1.9f);
        Assert.Equal("SplashScene", Scene);
        Engine.Run(0.2f);
        Assert.Equal("HomeScene", Scene);
        Assert.NotNull(Find("Canvas/PlayButton"));
    }

    [Fact]
    public void HomeAsksForAdAndOpensNamePopupOnlyWithoutName()
    {
        // By 0.2 s the ad request has been sent but the name popup is still closed; it opens by
        // 0.4 s.
        Do("load HomeScene", "wait 0.2");
        Assert.True(Called("showAdInGame"));
        Assert.False(Active("Canvas/PopUps/PopUpEnterYourName"));
        Do("wait 0.2");
        Assert.True(Active("Canvas/PopUps/PopUpEnterYourName"));

        // With a saved name, the popup stays closed when the home scene loads again.
        PlayerPrefs.SetString("PlayerName", "Kate");
        Do("load HomeScene", "wait 0.5");
        Assert.False(Active("Canvas/PopUps/PopUpEnterYourName"));
    }

    [Fact]
    public void SavingNameStoresItAndAddsPlayerWithNoPoints()
    {
        NamePlayer("Kate");
        Assert.False(Active("Canvas/PopUps/PopUpEnterYourName"));
        Assert.Equal("Kate", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal("Kate", GlobalRanking.playerName);
        Assert.Equal(0, GlobalRanking.entries.Find(e => e.name == "Kate").score);
        // The ranking is saved with the new player among its 6 entries.
        Assert.Equal(6, PlayerPrefs.GetInt("RankingCount"));
    }

    [Fact]
    public void RemoveAdsOnlyAfterThePurchaseSucceeds()
    {
        Do("load HomeScene", "click Canvas/adsBtn");
        Assert.True(Called("startbuy removeads"));
        // A successful purchase of another item changes nothing.
        Find("UIData").SendMessage("buysuccess", "coins");
        Assert.True(Active("Canvas/adsBtn"));
        Assert.False(PlayerPrefs.HasKey("showads"));

        Do("send UIData buysuccess removeads");
        Assert.True(Active("Canvas/adsBtn"));
        Find("UIData").SendMessage("buysuccess", "removeads");
        Assert.False(Active("Canvas/adsBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("showads"));
        Assert.True(Called("hideBannerInGame"));
    }

    [Fact]
    public void UIDataReachesTheActivity()
    {
        UIData ui = UIData._Instance;
        ui.ShowAdXX();
        ui.ShowAdZS();
        ui.ShowAdBN();
        ui.UnityStar();
        ui.QuitGame();
        // The call list is cleared on every restart, so it holds just these five calls, in order.
        Assert.Equal(new[] { "showVideoInGame", "exitGame 2", "showBannerInGame", "JavaStar", "QuitGame" }, AndroidJavaObject.calls);

        Do("send UIData SwitchPay 1");
        Assert.Equal(1, ui.Switch);
        // The first check counts as a new day and the second, on the same day, does not.
        Assert.True(UIData.isNewDay());
        Assert.False(UIData.isNewDay());
        // With the fixed seed, Probability(1) never succeeds in 50 tries and Probability(101)
        // always does.
        for (int i = 0; i < 50; i++)
        {
            Assert.False(ui.Probability(1));
            Assert.True(ui.Probability(101));
        }
    }

    [Fact]
    public void CoinsAreSpentOnlyWhenThereAreEnoughAndShownCountingUp()
    {
        Do("load HomeScene", "wait 0.1");
        // Spending more than the balance fails and leaves it at 0.
        Assert.False(GameBalance.Instance.SpendCoins(50));
        Assert.Equal(0, Coins);
        Assert.Equal("0", TextAt("Canvas/Coins"));

        GameBalance.Instance.AddCoins(120);
        Assert.True(Get<AudioSource>("SoundManager/coinsSound").isPlaying);
        Do("wait 0.5");
        // The label counts up over time, so half a second in it shows a value between the old and
        // new balance.
        int shown = int.Parse(TextAt("Canvas/Coins"));
        Assert.InRange(shown, 1, 119);
        Do("wait 2");
        Assert.Equal("120", TextAt("Canvas/Coins"));

        Assert.True(GameBalance.Instance.SpendCoins(50));
        // The new balance is saved under Coins as soon as the coins are spent.
        Assert.Equal(70, PlayerPrefs.GetInt("Coins"));
        Do("wait 2");
        Assert.Equal("70", TextAt("Canvas/Coins"));
    }

    [Fact]
    public void RankingSurvivesRestartWithAnyName()
    {
        // A comma and a slash in the name must come back unchanged after the ranking is reloaded
        // from PlayerPrefs.
        NamePlayer("Mary, Ann/2");
        GlobalRanking.Instance.AddPointsToAllContest(5);
        GlobalRanking.Instance.AddPointsToPlayer(10);
        Restart();
        Assert.Equal("Mary, Ann/2", GlobalRanking.playerName);
        // 5 given to all contestants plus 10 given to the player makes 15.
        Assert.Equal(15, GlobalRanking.entries.Find(e => e.name == "Mary, Ann/2").score);
        Assert.Equal(2405, GlobalRanking.entries[0].score);
        Assert.Equal(6, GlobalRanking.entries.Count);
    }

    [Fact]
    public void SoundsPlayOnlyWhileTheirFlagIsOn()
    {
        SoundManager sounds = SoundManager.Instance;
        sounds.Play_ButtonClick();
        Assert.True(sounds.buttonClick.isPlaying);
        // The coin sound goes silent when the music flag alone is off.
        SoundManager.musicOn = 0;
        sounds.Play_CoinsSound();
        Assert.False(sounds.coinsSound.isPlaying);
        SoundManager.soundOn = 0;
        // Stopping first makes sure only the flag decides whether the click plays again.
        sounds.buttonClick.Stop();
        sounds.Play_ButtonClick();
        Assert.False(sounds.buttonClick.isPlaying);

        PlayerPrefs.SetInt("SoundOn", 0);
        PlayerPrefs.SetInt("MusicOn", 1);
        Restart();
        Do("wait 0.1");
        // Every child source starts muted with these saved flags.
        foreach (Transform child in Find("SoundManager").transform) Assert.True(child.GetComponent<AudioSource>().mute);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        Do("load SplashScene", "wait 0.1");
        // Loading another scene keeps a single SoundManager and does not add a second one.
        Assert.Single(Engine.Walk(), g => g.name == "SoundManager");
    }

    [Fact]
    public void TimerRunsTasksAfterTheirDelayOnlyWhileTheBehaviourLives()
    {
        GameObject holder = new GameObject("TimerHolder");
        MonoBehaviour behaviour = holder.AddComponent<NameInput>();
        int ran = 0, got = 0;
        // Both tasks are due after 1 s: neither has run at 0.9 s, both have run by 1.1 s, and the
        // second gets the 7.
        Timer.Schedule(behaviour, 1f, () => ran++);
        Timer.Schedule<int>(behaviour, 1f, x => got = x, 7);
        Engine.Run(0.9f);
        Assert.Equal(0, ran + got);
        Engine.Run(0.2f);
        Assert.Equal(1, ran);
        Assert.Equal(7, got);

        Timer.Schedule(behaviour, 1f, () => ran++);
        // Destroying the holder drops its pending task, so ran stays at 1.
        Object.Destroy(holder);
        Engine.Run(2f);
        Assert.Equal(1, ran);
    }
}
