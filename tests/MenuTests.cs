/*
 * Tests the menu scene, build index 1, as a player drives it. Each test starts from a fresh load
 * for a new player with half a second of frames run, then acts through
 * ButtonClickActions.actionOfButton with a button name, Host.Press for keys, or GameController
 * calls. It reads the outcome from PlayerPrefs, header texts, CanvasGroup alphas and whichever
 * GenericPopUp objects exist, running frames with Host.Run or Host.Frame first wherever an effect
 * takes time. The end-screen tests save a game status and rewards in PlayerPrefs, then reopen the
 * scene without clearing them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    readonly GameController gc;
    readonly ButtonClickActions buttons;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins from this load with cleared
    /// PlayerPrefs.
    /// </summary>
    public MenuTests()
    {
        Game.Open(1);
        Host.Run(0.5f);
        gc = Game.Find<GameController>();
        buttons = Game.Find<ButtonClickActions>();
    }

    /// <summary>
    /// A menu counts as shown at alpha 1 and hidden at 0, looked up by its object name.
    /// </summary>
    static float Alpha(string menu) => GameObject.Find(menu).GetComponent<CanvasGroup>().alpha;
    static GenericPopUp[] PopUps() => UnityEngine.Object.FindObjectsOfType<GenericPopUp>();

    [Fact]
    public void NewPlayerStartsWithDefaultsInTheHeaderAndTheMainMenu()
    {
        // Reopened inside Game.Output so the console text of loading is caught; the AdsManager
        // stub prints each call it gets.
        Assert.Contains("ShowBanner", Game.Output(() => Game.Open(1)));
        Host.Run(0.5f);
        // A new player's defaults: 1500 cash, 100 gold, 10 energy, 0 XP, level 1.
        Assert.Equal((1500, 100, 10, 0, 1), (PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetInt("total_gold"),
            PlayerPrefs.GetInt("curr_energy"), PlayerPrefs.GetInt("curr_xp"), PlayerPrefs.GetInt("curr_lvl")));
        var header = Game.Find<GameController>();
        // XP reads as current over the level's target; a full 10 of 10 energy fills the bar to 1.
        Assert.Equal(new[] { "1500", "100", "0/100", "1" }, new[] { header.cashTxt, header.goldTxt, header.xpText, header.lvlTxt }.Select(t => t.text));
        Assert.Equal(1f, header.energyBar.fillAmount);
        Assert.Equal(10, header.maxLevels);
        Assert.Equal(1f, Alpha("MainMenu"));
    }

    [Fact]
    public void ButtonsOpenMenusAndTasksAndBackReturnsToTheMainMenu()
    {
        buttons.actionOfButton("GunStore");
        Host.Run(0.2f);
        Assert.Equal((1f, 0f), (Alpha("GunStore"), Alpha("MainMenu")));
        buttons.actionOfButton("back");
        Host.Run(0.2f);
        Assert.Equal((0f, 1f), (Alpha("GunStore"), Alpha("MainMenu")));
        buttons.actionOfButton("game_tasks");
        buttons.actionOfButton("achievements");
        Host.Run(0.2f);
        // Opening Tasks and then its achievements page leaves both shown while DailyTasks stays
        // hidden.
        Assert.Equal((1f, 1f, 0f), (Alpha("Tasks"), Alpha("GameAch"), Alpha("DailyTasks")));
    }

    [Fact]
    public void EscapeOrBackOnTheMainMenuOpensOneExitPromptAndYesQuits()
    {
        // Two Escapes and a Back still leave a single Exit popup.
        Host.Press(KeyCode.Escape);
        Host.Press(KeyCode.Escape);
        gc.Back();
        Assert.Equal("Exit", Assert.Single(PopUps()).title.text);
        PopUps()[0].closePopUp();
        Host.Frame();
        gc.Back();
        Host.Press(KeyCode.Escape);
        var exit = Assert.Single(PopUps());
        Assert.Equal(("Exit", "Do you want to Exit"), (exit.gameObject.name, exit.msg.text));
        // Its action quits, which the Application.Quit stub records in Host.quit.
        exit.PopUpAction();
        Assert.True(Host.quit);
    }

    [Fact]
    public void CashAndGoldButtonsCountUpThenSaveAndScoreAdds()
    {
        buttons.actionOfButton("cash");
        buttons.actionOfButton("gold");
        Host.Frame();
        // One frame after the first presses the cash text is cyan while the saved cash is still
        // 1500.
        Assert.Equal((Color.cyan, 1500), (gc.cashTxt.color, PlayerPrefs.GetInt("total_cash")));
        buttons.actionOfButton("cash");
        buttons.actionOfButton("gold");
        Host.Run(21);
        // After the second presses and 21 s of frames the totals settle at 1500 → 1600 cash and
        // 100 → 300 gold.
        Assert.Equal((1600, 300), (PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetInt("total_gold")));
        Assert.Equal(("1600", "300"), (gc.cashTxt.text, gc.goldTxt.text));
        gc.UpdateScore(30);
        Assert.Equal("30", gc.scoreTxt.text);
    }

    [Fact]
    public void XpAtTheTargetRaisesTheLevelCarriesTheRestAndLoadsTheNextTarget()
    {
        buttons.actionOfButton("xp");
        Assert.Equal("10/100", gc.xpText.text);
        // 10 + 120 = 130 XP passes level 1's target of 100: level 2, with 30 carried against a
        // target of 200.
        gc.UpdateXP(120);
        Assert.Equal((2, 30, "30/200", "2"), (PlayerPrefs.GetInt("curr_lvl"), PlayerPrefs.GetInt("curr_xp"), gc.xpText.text, gc.lvlTxt.text));
    }

    [Fact]
    public void PayingTakesTheCostOnlyWhenItIsCovered()
    {
        // 1500 cash covers 1500 and leaves 0, so 1 then fails; 100 gold fails for 101 but covers
        // 100.
        Assert.True(gc.buyFromCash(1500));
        Assert.False(gc.buyFromCash(1));
        Assert.False(gc.buyFromGold(101));
        Assert.True(gc.buyFromGold(100));
        Assert.Equal((0, 0, "0"), (PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetInt("total_gold"), gc.cashTxt.text));
    }

    [Fact]
    public void EnergyIsSpentAndBoughtForCash()
    {
        // At full energy the offer gives an Energy FULL popup, whose action is pressed to close
        // it.
        gc.PurchaseEnergy();
        Assert.Equal("Energy FULL", PopUps()[0].title.text);
        PopUps()[0].PopUpAction();
        buttons.actionOfButton("energy");
        // The energy button spends one: 9 of 10 fills the bar 0.9.
        Assert.Equal((9, 0.9f), (PlayerPrefs.GetInt("curr_energy"), gc.energyBar.fillAmount));
        Host.Frame();
        gc.PurchaseEnergy();
        Assert.Equal("Purchase Energy", PopUps()[0].title.text);
        PopUps()[0].PopUpAction();
        // Below full, the purchase restores 9 → 10 energy for 1500 → 1400 cash.
        Assert.Equal((10, 1400), (PlayerPrefs.GetInt("curr_energy"), PlayerPrefs.GetInt("total_cash")));

        Host.Frame();
        PlayerPrefs.SetInt("total_cash", 99);
        PlayerPrefs.SetInt("curr_energy", 0);
        gc.PurchaseEnergy();
        Assert.Equal("Insufficient Cash", PopUps()[0].title.text);
        buttons.actionOfButton("energy");
        // With 99 cash the purchase gives Insufficient Cash, yet the energy button at 0 energy
        // leaves 10 saved.
        Assert.Equal(10, PlayerPrefs.GetInt("curr_energy"));
    }

    [Fact]
    public void SoundAndMusicTogglesAreKeptAndObeyed()
    {
        var click = buttons.GetComponent<AudioSource>();
        buttons.setSound(false);
        buttons.actionOfButton("store");
        // lastPlayed is a stub property holding the last clip played, so null means no click was
        // played.
        Assert.Null(click.lastPlayed);
        buttons.setSound(true);
        buttons.actionOfButton("store");
        Assert.Equal(buttons.ClickSound, click.lastPlayed);

        buttons.setMusic(false);
        // Music off is saved as the string False, stops MusicSource and labels the toggle OFF.
        Assert.Equal(("False", false, "OFF"), (PlayerPrefs.GetString("Musics"), buttons.MusicSource.isPlaying, buttons.Musics.gameObject.GetComponentInChildren<Text>().text));
        buttons.setMusic(true);
        Assert.True(buttons.MusicSource.isPlaying);
    }

    [Fact]
    public void UnlockAllMarksEveryLevelOfTheSeriesDone()
    {
        PlayerPrefs.SetString("GPSeason", "Winter");
        PlayerPrefs.SetString("GPSeries", "B");
        gc.UnlockAllLevels();
        // Winter and B form the key WinterB_LevelComp, saved as 11 with maxLevels at 10.
        Assert.Equal(11, PlayerPrefs.GetInt("WinterB_LevelComp"));
    }

    [Fact]
    public void LeaderboardIsNotInThisBuildAndRateUsOpensTheStorePage()
    {
        // The leaderboard load only takes effect in the next frame, which logs build index 3 as
        // missing; rate us prints the store URL through the OpenURL stub.
        string said = Game.Output(() => { buttons.actionOfButton("leaderboard"); Host.Frame(); buttons.actionOfButton("rateus"); });
        Assert.Contains("build index 3", said);
        Assert.Contains("details?id=" + Application.identifier, said);
        // A destroyed Unity object converts to false, so this checks the menu scene was not
        // replaced.
        Assert.True(gc);
    }

    [Fact]
    public void FreeCashVideoPaysAndAMissingVideoIsSaid()
    {
        buttons.actionOfButton("PopUpBeforeVideo");
        Assert.Equal("Watch Now", PopUps()[0].buttonText.text);
        PopUps()[0].PopUpAction();
        Host.Run(1);
        // The ad stub completes the video at once: 1500 + 100 = 1600, and no popup remains.
        Assert.Equal(1600, PlayerPrefs.GetInt("total_cash"));
        Assert.Empty(PopUps());
        var ads = Game.Find<AdsManager>();
        ads.videoSkipped = true;
        gc.freeCashButton();
        ads.videoSkipped = false;
        gc.freeCashButton();
        Host.Run(1);
        // The skipped video pays nothing and the completed one 100: 1600 → 1700.
        Assert.Equal(1700, PlayerPrefs.GetInt("total_cash"));

        ads.videoReady = false;
        gc.freeCashButton();
        Assert.Equal("Video Not Available", PopUps()[0].title.text);
    }

    [Fact]
    public void PopUpActionsCloseAndPolicyYesRecordsConsent()
    {
        var popup = UnityEngine.Object.Instantiate(gc.popup).GetComponent<GenericPopUp>();
        popup.setPopUp("Policy", "Agree?", "Yes", "PolicyYes");
        popup.PopUpAction();
        Host.Frame();
        Assert.True(PlayerPrefs.HasKey("PolicyAgreed"));
        Assert.Empty(PopUps());
    }

    [Fact]
    public void TheSingletonIsTheLoadedScenesOne()
    {
        // Reopening builds a new GameControllerSingleton, and Instance moves to it.
        var first = GameControllerSingleton.Instance;
        Assert.Same(gc.GetComponent<GameControllerSingleton>(), first);
        Game.Open(1);
        Assert.Same(Game.Find<GameControllerSingleton>(), GameControllerSingleton.Instance);
        Assert.NotSame(first, GameControllerSingleton.Instance);
    }

    /// <summary>
    /// Reopens keeping PlayerPrefs and runs 7 s of frames before finding the end screen; xp sets
    /// the XP reward.
    /// </summary>
    static GameUp EndScreen(string status, int xp = 10)
    {
        PlayerPrefs.SetString("GameStatus", status);
        PlayerPrefs.SetInt("PlayerGameScore", 100);
        PlayerPrefs.SetInt("LevelBonus", 50);
        PlayerPrefs.SetInt("CashReward", 500);
        PlayerPrefs.SetInt("GoldReward", 20);
        PlayerPrefs.SetInt("XpReward", xp);
        Game.Open(1, newPlayer: false);
        Host.Run(7);
        return Game.Find<GameUp>();
    }

    [Fact]
    public void MissionCompleteRevealsTheRewardsAndCollectCreditsThemDoubledByVideo()
    {
        var screen = EndScreen("GameUp");
        Assert.Equal(("100", "50", "500", "10/100"), (screen.ScoreTxt.text, screen.BonusRewardCash.text, screen.LevelRewardCash.text, screen.XPNeededTxt.text));
        Assert.True(screen.CollectButtton.activeSelf && screen.DoubleRewardBtn.activeSelf);
        Assert.Equal(1f, screen.Title.transform.localScale.x, 3);
        // Two presses double only once: 500 → 1000, 50 → 100, gold 20 → 40.
        screen.doublerewardBtn();
        screen.doublerewardBtn();
        Assert.Equal(("1000", "100", "40"), (screen.LevelRewardCash.text, screen.BonusRewardCash.text, screen.LevelRewardGold.text));
        screen.collectReward();
        Host.Run(5);
        // Collecting credits 1500 + 1000 + 100 = 2600 cash and 100 + 40 = 140 gold.
        Assert.Equal((2600, 140, 200, 10), (PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetInt("total_gold"), PlayerPrefs.GetInt("player_score"), PlayerPrefs.GetInt("curr_xp")));
        Assert.False(PlayerPrefs.HasKey("CashReward") || PlayerPrefs.HasKey("GameStatus"));
        Assert.Null(Game.Find<GameUp>());

        // 360 XP at level 2 leaves level 3 at 160/300: the bar stops full at 300, short of 350.
        PlayerPrefs.SetInt("curr_lvl", 2);
        screen = EndScreen("GameUp", 350);
        Host.Run(150);
        // After 150 s of frames the collect button shows, though the bar never reaches 350.
        Assert.True(screen.CollectButtton.activeSelf);
    }

    [Fact]
    public void GameOverContinueCreditsTheBonusAndScore()
    {
        var screen = EndScreen("GameOver");
        Assert.True(screen.GetComponent<GameOver>() && screen.ContinueBtn.activeSelf);
        Assert.Equal(1f, Alpha("MissionSelection"));
        screen.Continue();
        Host.Run(1);
        // Continue adds the 50 bonus, 1500 + 50 = 1550, and the score of 100, then closes the
        // screen.
        Assert.Equal((1550, 100), (PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetInt("player_score")));
        Assert.Null(Game.Find<GameUp>());
    }
}
