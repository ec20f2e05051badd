/*
 * Drives the slot scene end to end through the Game helper. Each test seeds PlayerPrefs, loads the
 * scene, clicks buttons by object name and advances time with Game.Wait, then checks on-screen
 * texts, active panels, audio sources, the balance and saved keys. Game.FixReels pins the reels to
 * the grids below, so payouts can be checked as exact numbers. With prefs cleared, the scene
 * starts at a balance of 5,000, 16 lines and a bet of 10 per line, and most expected values are
 * traced from these.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlotTests
{
    // Symbol ids: 0 seven, 1 apple, 2 banana, 3 pineapple, 4 watermelon, 5 orange, 6 cherry,
    // 7 strawberry, 8 grape, 9 kiwi, 10 pear, 11 bonus, 12 wild. Columns are top, middle, bottom.
    static readonly int[][] CherryLine = { new[] { 1, 6, 2 }, new[] { 10, 6, 9 }, new[] { 8, 6, 7 }, new[] { 3, 6, 4 }, new[] { 5, 6, 0 } };
    /// <summary>
    /// Same as CherryLine except that the second column's middle is a wild (12), so the middle row
    /// still reads as five cherries.
    /// </summary>
    static readonly int[][] WildCherryLine = { new[] { 1, 6, 2 }, new[] { 10, 12, 9 }, new[] { 8, 6, 7 }, new[] { 3, 6, 4 }, new[] { 5, 6, 0 } };
    /// <summary>
    /// Bonus symbols (11) sit in the middle of the first three columns only; the last two middle
    /// cells are an apple and a banana.
    /// </summary>
    static readonly int[][] BonusLine = { new[] { 1, 11, 2 }, new[] { 10, 11, 9 }, new[] { 8, 11, 7 }, new[] { 3, 1, 4 }, new[] { 5, 2, 0 } };
    /// <summary>
    /// The top row is all cherries and the middle row starts with three bonus symbols, so one spin
    /// both pays a cherry line and awards the bonus.
    /// </summary>
    static readonly int[][] BonusAndCherryLines = { new[] { 6, 11, 2 }, new[] { 6, 11, 9 }, new[] { 6, 11, 7 }, new[] { 6, 1, 4 }, new[] { 6, 2, 0 } };
    /// <summary>
    /// The first three columns share no symbol and no wild or bonus appears, so the tests expect
    /// these spins to pay nothing and cost only the bet.
    /// </summary>
    static readonly int[][] NoLine = { new[] { 1, 2, 3 }, new[] { 4, 5, 7 }, new[] { 8, 9, 10 }, new[] { 1, 2, 3 }, new[] { 4, 5, 7 } };

    /// <summary>
    /// Starts a test from a clean save. Only int keys can be seeded this way, so tests that need
    /// the string money or the float exp write PlayerPrefs themselves and repeat the load and the
    /// Play click.
    /// </summary>
    static void Play(params (string key, int value)[] saved)
    {
        // Clearing first keeps values saved by an earlier test, such as money or quest counters,
        // out of this one.
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Game.Load("slot", false);
        Game.Click("Play_btn");
    }

    [Fact]
    public void Start_ShowsTheSavedGameAndFillsTheReels()
    {
        PlayerPrefs.DeleteAll();
        // Money is stored as a string and shown with thousands separators and two decimals, so
        // 1234.5 becomes 1,234.50.
        PlayerPrefs.SetString("money", "1234.5");
        PlayerPrefs.SetInt("StatPointPool", 2);
        // The expected 0.5 is 50 over a goal of 100.
        PlayerPrefs.SetInt("Cherry_100", 50);
        // Each stat point adds 0.05 to that symbol's multiplier: 4 points give 1 + 4 × 0.05 =
        // 1.20.
        PlayerPrefs.SetInt("Cherry_stat", 4);
        Game.Load("slot", false);

        Assert.Equal("1,234.50", Game.Text("UI_Text_Balance"));
        Assert.Equal("2", Game.Text("AvailableStatPt_txt"));
        Assert.Equal(0.5f, Game.Get<Slider>("cherryQuest_progress").value);
        Assert.Equal("x1.20 multiplier", Game.Text("cherryBonus_text"));
        // Every object whose name starts with Cell must have a symbol assigned before any spin.
        Assert.All(PlayerLoop.Objects.Where(o => o.name.StartsWith("Cell")), cell => Assert.NotNull(cell.GetComponent<CellScript>().playElement));
        Assert.True(Game.Get<AudioSource>("Opening_Sound").isPlaying);
        // The scene opens on the main menu, and the game UI stays hidden until Play_btn is
        // clicked.
        Assert.True(Game.Find("MainMenuUI").activeSelf);
        Assert.False(Game.Find("UI").activeSelf);
    }

    [Fact]
    public void LinesAndBets_WrapAroundAndTheTotalFollows()
    {
        Play();
        // Defaults: 16 lines × bet 10 = 160.
        Assert.Equal("Total Bet: 160", Game.Text("UI_Text_Total_Bet"));
        // Lines wrap, so one step past 16 goes to 1. The chosen line is highlighted only briefly
        // and is gone after about a second.
        Game.Click("Line_Plus_btn");
        Assert.Equal("Lines: 1", Game.Text("UI_Text_Lines"));
        Assert.True(Game.Find("Line1").activeSelf);
        Assert.False(Game.Find("Line2").activeSelf);
        Game.Wait(1.1f);
        Assert.False(Game.Find("Line1").activeSelf);
        // Minus from 1 wraps back to 16.
        Game.Click("Line_Minus_btn");
        Assert.Equal("Lines: 16", Game.Text("UI_Text_Lines"));
        Assert.True(Game.Find("Line16").activeSelf);
        // Three steps from the default 10 reach 50, the top bet. The next step wraps to the lowest
        // bet, 0.1, giving 16 × 0.1 = 1.6.
        for (int i = 0; i < 3; i++)
            Game.Click("Bet_Plus_btn");
        Assert.Equal("Bets: 50", Game.Text("UI_Text_Bet"));
        Game.Click("Bet_Plus_btn");
        Assert.Equal("Bets: 0.1", Game.Text("UI_Text_Bet"));
        Assert.Equal("Total Bet: 1.6", Game.Text("UI_Text_Total_Bet"));
        // Minus from the lowest bet wraps to the highest.
        Game.Click("Bet_Minus_btn");
        Assert.Equal("Bets: 50", Game.Text("UI_Text_Bet"));
        // With lines back at 1, MAX still yields 800, which is 16 lines × the 50 bet.
        Game.Click("Line_Plus_btn");
        Game.Click("MAX_btn");
        Assert.Equal("Total Bet: 800", Game.Text("UI_Text_Total_Bet"));
        Assert.True(Game.Get<AudioSource>("MaxBet_Sound").isPlaying);
    }

    [Fact]
    public void Spin_TakesTheBetPaysTheLineAndSaves()
    {
        Play();
        Game.Click("Line_Plus_btn");
        Game.FixReels(CherryLine);
        // The bet leaves at once (5,000 − 10 = 4,990), and Spin stays disabled until the reels
        // stop.
        Game.Click("Spin_btn");
        Assert.Equal(4990m, Game.Balance());
        Assert.False(Game.Get<Button>("Spin_btn").interactable);
        Game.Wait(0.6f);
        // Five cherries on the one played line pay 500 × bet 10 = 5,000, so the balance becomes
        // 4,990 + 5,000 = 9,990.
        Assert.Equal("Win: 5,000.00", Game.Text("UI_Text_Win"));
        Assert.Equal(9990m, Game.Balance());
        Assert.True(Game.Find("Line1").activeSelf);
        Assert.True(Game.Find("BigWinUI").activeSelf);
        Assert.True(Game.Get<Button>("Spin_btn").interactable);
        // The new balance is saved right away. Exp grows by the 10 bet, and the cherry, line-win
        // and spin-click quest counters each move by one.
        Assert.Equal(9990m, decimal.Parse(PlayerPrefs.GetString("money")));
        Assert.Equal(10f, PlayerPrefs.GetFloat("exp"));
        Assert.Equal(1, PlayerPrefs.GetInt("Cherry_100"));
        Assert.Equal(1, PlayerPrefs.GetInt("WinLine1To4_100"));
        Assert.Equal(1, PlayerPrefs.GetInt("SpinClick_100"));
        // BigWinUI hides itself a few seconds later.
        Game.Wait(4f);
        Assert.False(Game.Find("BigWinUI").activeSelf);

        // The balance is there again after a restart.
        Game.Load("slot", false);
        Assert.Equal(9990m, Game.Balance());
    }

    [Fact]
    public void Spin_WithoutEnoughMoneyTakesNothing()
    {
        PlayerPrefs.DeleteAll();
        // 100 is below the 160 total bet, so the spin is refused: no money is taken and the
        // spin-click quest does not count it.
        PlayerPrefs.SetString("money", "100");
        Game.Load("slot", false);
        Game.Click("Play_btn");
        Game.Click("Spin_btn");
        Assert.Equal("Not Have Money", Game.Text("HeadMessageUI"));
        Assert.Equal(100m, Game.Balance());
        Assert.Equal(0, PlayerPrefs.GetInt("SpinClick_100"));
    }

    [Fact]
    public void Payout_CountsWildsStatMultipliersAndBonusSymbols()
    {
        Play(("Cherry_stat", 4));
        Game.Click("Line_Plus_btn");
        Game.FixReels(WildCherryLine);
        Game.Click("Spin_btn");
        Game.Wait(0.6f);
        // Five cherries with a wild: 500 x 1.20 for four stat points x bet 10.
        Assert.Equal("Win: 6,000.00", Game.Text("UI_Text_Win"));

        decimal before = Game.Balance();
        // Reading the balance before this spin lets the money prize be checked net of its bet of
        // 10.
        Game.FixReels(BonusLine);
        Game.Click("Spin_btn");
        Game.Wait(0.6f);
        Assert.Equal("Bonus", Game.Text("HeadMessageUI"));
        string prize = Game.Text("BodyMessageUI");
        // The bonus prize is one of two, so the test accepts either 1,000 coins added to the
        // balance or 10 free spins.
        if (prize == "You got: 1000 Free Money")
            Assert.Equal(before - 10 + 1000, Game.Balance());
        else
            Assert.Equal("You got: 10 Free Spin", prize);
    }

    [Fact]
    public void FreeSpins_PayAllLinesTimesSixteenWithoutABet()
    {
        Play();
        // Two presses take the lines from 16 through 1 to 2, so two lines play at bet 10.
        Game.Click("Line_Plus_btn");
        Game.Click("Line_Plus_btn");
        Game.FixReels(BonusAndCherryLines);
        Game.Click("Spin_btn");
        Game.Wait(0.6f);
        Assert.Equal("You got: 10 Free Spin", Game.Text("BodyMessageUI"));
        Assert.Equal("9 Free Spin Left", Game.Text("UI_Text_AutoSpin"));
        // The paid spin that won them pays its cherry line by the bet, not x16, and counts as a big win.
        Assert.Equal("Win: 5,000.00", Game.Text("UI_Text_Win"));
        Assert.True(Game.Find("BigWinUI").activeSelf);
        decimal before = Game.Balance();
        // No click follows, because the free spin plays by itself. The balance rises by the whole
        // win, (500 + 5) × 16 = 8,080, since no bet is taken.
        Game.FixReels(CherryLine);
        Game.Wait(0.5f);
        // All 16 lines: the middle row's five cherries (500) and line 16's two (5), x16.
        Assert.Equal("Win: 8,080.00", Game.Text("UI_Text_Win"));
        Assert.Equal(before + 8080, Game.Balance());
    }

    [Fact]
    public void AutoSpin_RunsItsSpinsAndTheDropDownStopsIt()
    {
        Play();
        // The drop-down opens the auto-spin choices. Choosing 5 starts the first spin at once, so
        // 4 remain, and Spin is locked while they run.
        Game.Click("DropDown");
        Game.Click("AutoSpin_5_btn");
        Assert.Equal("4 Autospin Left", Game.Text("UI_Text_AutoSpin"));
        Assert.False(Game.Get<Button>("Spin_btn").interactable);
        // Twenty seconds is enough for all five spins to finish, after which the panel closes and
        // Spin is usable again.
        Game.Wait(20);
        // Five bets of 160, each counted as experience.
        Assert.Equal(800f, PlayerPrefs.GetFloat("exp"));
        // The auto-spin quest counts the run once, not once per spin.
        Assert.Equal(1, PlayerPrefs.GetInt("AutospinClick_100"));
        Assert.False(Game.Find("Panel_Autospin").activeSelf);
        Assert.True(Game.Get<Button>("Spin_btn").interactable);

        // A second run, stopped through the drop-down after one second, adds only its first spin:
        // 800 + 160 = 960.
        Game.Click("AutoSpin_5_btn");
        Game.Wait(1);
        Game.Click("DropDown");
        Game.Wait(10);
        Assert.Equal(960f, PlayerPrefs.GetFloat("exp"));
        Assert.True(Game.Get<Button>("Spin_btn").interactable);

        // Free spins won on the way end the run but keep its panel and the buttons off.
        Play();
        Game.Click("Line_Plus_btn");
        // With one line and the bonus grid, the first auto spin wins free spins.
        Game.FixReels(BonusLine);
        Game.Click("AutoSpin_5_btn");
        Game.Wait(1.7f);
        Assert.EndsWith("Free Spin Left", Game.Text("UI_Text_AutoSpin"));
        Assert.True(Game.Find("Panel_Autospin").activeSelf);
        Assert.False(Game.Get<Button>("Spin_btn").interactable);
    }

    [Fact]
    public void AutoSpin_StopsWhenTheMoneyRunsOut()
    {
        PlayerPrefs.DeleteAll();
        // 300 covers one 160 bet. After it, 140 is left and the second spin is refused; only that
        // one bet counts as exp, and Spin is enabled again.
        PlayerPrefs.SetString("money", "300");
        Game.Load("slot", false);
        Game.Click("Play_btn");
        Game.FixReels(NoLine);
        Game.Click("AutoSpin_5_btn");
        Game.Wait(10);
        Assert.Equal("Not Have Money", Game.Text("HeadMessageUI"));
        Assert.Equal(140m, Game.Balance());
        Assert.Equal(160f, PlayerPrefs.GetFloat("exp"));
        Assert.True(Game.Get<Button>("Spin_btn").interactable);
    }

    [Fact]
    public void LevelUp_GivesBonusCoinsAndAStatPointThatAStatButtonSpends()
    {
        PlayerPrefs.DeleteAll();
        // Level 1 ends at 1,000 exp here: 900 plus the 160 bet is 1,060, which leaves 60 after
        // moving to level 2.
        PlayerPrefs.SetFloat("exp", 900);
        // LevelUp_3 starts at 2, so this level up is its third.
        PlayerPrefs.SetInt("LevelUp_3", 2);
        Game.Load("slot", false);
        Game.Click("Play_btn");
        Game.FixReels(NoLine);
        Game.Click("Spin_btn");
        Assert.Equal("LEVEL UP!", Game.Text("HeadMessageUI"));
        // 5,000 less the bet of 160, plus 500 for level 2.
        Assert.Equal(5840m, Game.Balance());
        Assert.Equal(2, PlayerPrefs.GetInt("Lvl"));
        Assert.Equal(60f, PlayerPrefs.GetFloat("exp"));
        // Analytics events reach the log with their parameters in braces.
        Assert.Contains("Analytics: levelUP {current_Level=2", Game.Log.ToString());

        // The third level up finishes the LevelUp_3 quest: its button pays 1,000 once.
        Assert.True(Game.Find("questReadyComplete").activeSelf);
        // Finishing a quest also counts toward QuestDone_100.
        Assert.Equal(1, PlayerPrefs.GetInt("QuestDone_100"));
        Game.Wait(1);
        Game.Click("Quest_btn");
        Game.Click("lvlUp3Quest_btn");
        // Claiming pays 1,000 (5,840 → 6,840), resets the counter and disables the button, so the
        // quest pays only once.
        Assert.Equal(6840m, Game.Balance());
        Assert.Equal(0, PlayerPrefs.GetInt("LevelUp_3"));
        Assert.False(Game.Get<Button>("lvlUp3Quest_btn").interactable);
        Assert.False(Game.Find("questReadyComplete").activeSelf);
        Assert.Contains("Analytics: questDone {quest_Name=LevelUp_3", Game.Log.ToString());

        // The level up granted one stat point. Spending it on cherry gives 1 + 0.05 = 1.05.
        Game.Click("Stats_btn");
        Assert.Equal("1", Game.Text("AvailableStatPt_txt"));
        Game.Click("cherryUp_btn");
        Assert.Equal("0", Game.Text("AvailableStatPt_txt"));
        Assert.Equal("x1.05 multiplier", Game.Text("cherryBonus_text"));
    }

    [Fact]
    public void Quests_StopAtTheirGoalAndEachCompletionCountsQuestDone()
    {
        // The scene's second load counts on its own quests.
        Game.Load("slot");
        // SpinClick_100 starts one short of 100, and after two spins it must still stop at 100.
        Play(("SpinClick_100", 99));
        Game.FixReels(NoLine);
        Game.Click("Spin_btn");
        Game.Wait(2);
        Game.Click("Spin_btn");
        Game.Wait(2);
        Assert.Equal(100, PlayerPrefs.GetInt("SpinClick_100"));
        Assert.Equal(2, PlayerPrefs.GetInt("QuestDone_100"));
        Assert.Equal(1f, Game.Get<Slider>("spinClickQuest_progress").value);
        Assert.True(Game.Get<Button>("spinClickQuest_btn").interactable);
        // Two finished quests show as 2 over 100, which is 0.02.
        Assert.Equal(0.02f, Game.Get<Slider>("questDone_progress").value);

        // Called directly, the purchase quest counts one purchase, enables its button and logs the
        // purchase event.
        QuestsLogic.QuestPurchaseCount();
        Assert.Equal(1, PlayerPrefs.GetInt("purchases_count"));
        Assert.True(Game.Get<Button>("questPurchase_btn").interactable);
        Assert.Contains("Analytics: purchase {purchase_Count=1", Game.Log.ToString());
    }

    [Fact]
    public void Stats_SpendPointsUntilThePoolIsEmptyAndResetRefundsThem()
    {
        Play(("StatPointPool", 2));
        Game.Click("Stats_btn");
        // Two pear points give 1 + 2 × 0.05 = 1.10 and empty the pool of 2, so up buttons such as
        // apple's are disabled.
        Game.Click("pearUp_btn");
        Game.Click("pearUp_btn");
        Assert.Equal("2", Game.Text("pearStat_text"));
        Assert.Equal("x1.10 multiplier", Game.Text("pearBonus_text"));
        Assert.Equal("0", Game.Text("AvailableStatPt_txt"));
        Assert.False(Game.Get<Button>("appleUp_btn").interactable);
        Assert.Contains("Analytics: statUp {stat_Name=Pear_stat", Game.Log.ToString());

        // Reset returns both points to the pool and puts pear back at x1.00.
        Game.Click("ResetStats_btn");
        Assert.Equal("2", Game.Text("AvailableStatPt_txt"));
        Assert.Equal("0", Game.Text("pearStat_text"));
        Assert.Equal("x1.00 multiplier", Game.Text("pearBonus_text"));
        Assert.True(Game.Get<Button>("appleUp_btn").interactable);
    }

    [Fact]
    public void Analytics_SendsAnEventForEachPlayerAction()
    {
        Play();
        // One spin of 160 from 5,000 leaves 4,840, the coin count the shop-open event carries.
        Game.Click("Spin_btn");
        Game.Wait(2);
        Game.Click("Shop_btn");
        Game.Click("ShopClose_btn");
        Game.Click("Info_btn");
        Game.Click("RateUs_btn");
        Game.Click("Star3_btn");
        string log = Game.Log.ToString();
        Assert.Contains("Analytics: spin", log);
        Assert.Contains("Analytics: shop_open {current_Level=1, current_Coins=4840", log);
        Assert.Contains("Analytics: info_open", log);
        Assert.Contains("Analytics: rating {stars=3", log);
    }

    [Fact]
    public void Sound_PlaysEffectsAndMusicAndMutes()
    {
        Game.Load("slot");
        Game.Click("Play_btn");
        // Play stops the opening tune and starts one of the two background tracks.
        Assert.False(Game.Get<AudioSource>("Opening_Sound").isPlaying);
        Assert.True(Game.Get<AudioSource>("PlayBack0").isPlaying || Game.Get<AudioSource>("PlayBack1").isPlaying);
        Game.Click("Spin_btn");
        Assert.True(Game.Get<AudioSource>("Spin_Sound").isPlaying);

        Game.Wait(2);
        Game.Click("Back_btn");
        Game.Click("Options_btn");
        // Muting music silences the background tracks and swaps the icon sprite to SoundOff.
        Game.Click("MuteMusic_btn");
        Assert.True(Game.Get<AudioSource>("PlayBack0").mute);
        Assert.False(Game.Get<AudioSource>("PlayBack0").isPlaying || Game.Get<AudioSource>("PlayBack1").isPlaying);
        Assert.Equal("SoundOff", Game.Get<Image>("MuteMusic_icon").sprite.name);
        // The effects mute toggles, so two presses leave Spin_Sound audible with the SoundOn icon.
        Game.Click("MuteEffects_btn");
        Assert.True(Game.Get<AudioSource>("Spin_Sound").mute);
        Game.Click("MuteEffects_btn");
        Assert.False(Game.Get<AudioSource>("Spin_Sound").mute);
        Assert.Equal("SoundOn", Game.Get<Image>("MuteEffects_icon").sprite.name);
        // Mute all reaches effects such as Click_Sound as well as the menu's Opening_Sound.
        Game.Click("MuteAll_btn");
        Assert.True(Game.Get<AudioSource>("Click_Sound").mute);
        Assert.True(Game.Get<AudioSource>("Opening_Sound").mute);
    }

    [Fact]
    public void Panels_OpenAndCloseAndMessagesHide()
    {
        Game.Load("slot");
        // Each close button's name is the panel's name with UI replaced by Close_btn, as OptionsUI
        // becomes OptionsClose_btn.
        foreach (var (open, panel) in new[] { ("Options_btn", "OptionsUI"), ("About_btn", "AboutUI") })
        {
            Game.Click(open);
            Assert.True(Game.Find(panel).activeSelf);
            Game.Click(panel.Replace("UI", "Close_btn"));
            Assert.False(Game.Find(panel).activeSelf);
        }
        Game.Click("Play_btn");
        Assert.False(Game.Find("MainMenuUI").activeSelf);
        foreach (var (open, panel) in new[] { ("Info_btn", "InfoUI"), ("Shop_btn", "ShopUI"), ("PromoCode_btn", "PromoCodeUI"), ("Quest_btn", "QuestUI"), ("Stats_btn", "StatsUI"), ("AboutStats_btn", "AboutStatsUI"), ("RateUs_btn", "RateUsUI") })
        {
            Game.Click(open);
            Assert.True(Game.Find(panel).activeSelf);
            Game.Click(panel.Replace("UI", "Close_btn"));
            Assert.False(Game.Find(panel).activeSelf);
        }
        // The promo panel's first opening showed the welcome code; OK hides the message.
        Assert.Equal("Enter this promo code to get your bonus :\nWELCOME", Game.Text("BodyMessageUI"));
        Game.Click("MessageOK_btn");
        Assert.False(Game.Find("MessageUI").activeSelf);
        Game.Click("Stats_btn");
        // GetMoreStats jumps to the shop, and Back leaves the game for the main menu.
        Game.Click("GetMoreStats_btn");
        Assert.True(Game.Find("ShopUI").activeSelf);
        Game.Click("Back_btn");
        Assert.True(Game.Find("MainMenuUI").activeSelf);
        Assert.False(Game.Find("UI").activeSelf);
    }
}
