/*
 * Runs a five-column, three-row slot machine. Each spin takes the bet from the balance text,
 * starts the reel animation, waits for it to stop, scores up to seventeen fixed paylines and pays
 * the result back into the balance text and the save. Spin, the Auto_Spin_* entry points and
 * FreeSpinLogic all start the same animation and then run CoroutineCheckEndAnimation, which polls
 * gameManager.isAnimating and calls CheckWinAfterAnimation. Scoring runs CheckWinCombination,
 * which fills winInfoCollection with one WayPointEquals pass per payline. HowManyWinMoney then
 * turns those entries into money, highlights lines, reports quests and may call BonusWin, which
 * can start free spins through freeSpinCount and gameManager.isFreeSpin. The balance exists only
 * as formatted UI text, so every step parses it, changes it and writes it back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
// ReSharper disable All


public class DeckScript : MonoBehaviour
{
    //Element Id = 11, 12
    private const int id_bonus = 11;
    /// <summary>
    /// Element ids that WayPointEquals treats specially. A wild can stand in for the element beside
    /// it, but the checks never let a wild start or extend a run of id_bonus. The values match the
    /// case 11 and case 12 branches of HowManyWinMoney.
    /// </summary>
    private const int id_wild = 12;

    /// <summary>
    /// Found by object name in Start. Every other method reads and writes the shared spin state
    /// (balance text, isAnimating, isAutoSpin, isFreeSpin) through it, so nothing here may run
    /// before Start.
    /// </summary>
    private GameManager gameManager;
    /// <summary>
    /// Reel columns, indexed by the Way.Column values 0 to 4. WayPointEquals reads
    /// cellCollection[row].playElement from each one, so the list needs at least five entries in
    /// column order.
    /// </summary>
    public List<ColumnScript> columnCollection = new List<ColumnScript>();
    /// <summary>
    /// Paylines built in Start. Entry i holds the five cells of line i, and CheckWinCombination
    /// scans the first N entries in table order.
    /// </summary>
    private List<List<Way>> wayCollecion = new List<List<Way>>();
    /// <summary>
    /// Per-line wins for the spin being scored. WayPointEquals appends to it and HowManyWinMoney
    /// reads it. Scoring paths replace it with a new list first, so wins from earlier spins are not
    /// paid again.
    /// </summary>
    private List<WinInfo> winInfoCollection = new List<WinInfo>();
    /// <summary>
    /// Free spins still owed. BonusWin adds to it and FreeSpinLogic takes one off after each scored
    /// spin, so spins won during a free-spin run lengthen that same run.
    /// </summary>
    private int freeSpinCount;
    /// <summary>
    /// Counts big wins since Start. CheckWinAfterAnimation shows the rating popup only when this
    /// count modulo 5 equals 2, that is on the 2nd, 7th, 12th big win and so on.
    /// </summary>
    private int bigWinCount;    // for Rate Us UI Popup

    /// <summary>
    /// When set, Generate fills the reels with fixed arguments and scores only payline 0. Spin then
    /// calls Generate without charging the bet.
    /// </summary>
    public bool test_mode;              //Деактивировать в инспекторе после тестирования
    /// <summary>
    /// When set, WayPointEquals logs each winning line's element, payline and stack.
    /// </summary>
    public bool test_HowManyStack;      //Деактивировать в инспекторе после тестирования

    /// <summary>
    /// Builds the payline table once. Each Way is (column, row, payline id), rows are indexes 0 to
    /// 2 into a column's cells, and the payline id equals the list index that ShowLine and
    /// WinLine1To16 later receive.
    /// </summary>
    public void Start()
    {
        // GameObject.Find returns null when no active object has exactly this name, and
        // GetComponent on that null would throw. The scene must therefore hold an active object
        // called "Game Manager".
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        // The rating-popup counter starts again from zero each time the component starts.
        bigWinCount = 0;

        //                                  ( column , index_cell , idCombination )
        //Column = col = 0, 1, 2, 3, 4
        //Cell = cel = 0, 1, 2
        wayCollecion.Add(new List<Way>{new Way(0,1, 0), new Way(1,1, 0), new Way(2,1, 0), new Way(3,1, 0), new Way(4,1, 0) });
        wayCollecion.Add(new List<Way>{new Way(0,0, 1), new Way(1,0, 1), new Way(2,0, 1), new Way(3,0, 1), new Way(4,0, 1) });
        wayCollecion.Add(new List<Way>{new Way(0,2, 2), new Way(1,2, 2), new Way(2,2, 2), new Way(3,2, 2), new Way(4,2, 2) });
        wayCollecion.Add(new List<Way>{new Way(0,0, 3), new Way(1,1, 3), new Way(2,2, 3), new Way(3,1, 3), new Way(4,0, 3) });
        wayCollecion.Add(new List<Way>{new Way(0,2, 4), new Way(1,1, 4), new Way(2,0, 4), new Way(3,1, 4), new Way(4,2, 4) });
        wayCollecion.Add(new List<Way>{new Way(0,1, 5), new Way(1,0, 5), new Way(2,0, 5), new Way(3,0, 5), new Way(4,1, 5) });
        wayCollecion.Add(new List<Way>{new Way(0,1, 6), new Way(1,2, 6), new Way(2,2, 6), new Way(3,2, 6), new Way(4,1, 6) });
        wayCollecion.Add(new List<Way>{new Way(0,0, 7), new Way(1,0, 7), new Way(2,1, 7), new Way(3,2, 7), new Way(4,2, 7) });
        wayCollecion.Add(new List<Way>{new Way(0,2, 8), new Way(1,2, 8), new Way(2,1, 8), new Way(3,0, 8), new Way(4,0, 8) });
        wayCollecion.Add(new List<Way>{new Way(0,1, 9), new Way(1,2, 9), new Way(2,1, 9), new Way(3,0, 9), new Way(4,1, 9) });
        wayCollecion.Add(new List<Way>{new Way(0,1,10), new Way(1,0,10), new Way(2,1,10), new Way(3,2,10), new Way(4,1,10) });
        
        wayCollecion.Add(new List<Way>{new Way(0,0,11), new Way(1,1,11), new Way(2,1,11), new Way(3,1,11), new Way(4,0,11) });
        wayCollecion.Add(new List<Way>{new Way(0,2,12), new Way(1,1,12), new Way(2,1,12), new Way(3,1,12), new Way(4,2,12) });

        wayCollecion.Add(new List<Way>{new Way(0,0,13), new Way(1,1,13), new Way(2,0,13), new Way(3,1,13), new Way(4,0,13) });
        wayCollecion.Add(new List<Way>{new Way(0,2,14), new Way(1,1,14), new Way(2,2,14), new Way(3,1,14), new Way(4,2,14) });
        wayCollecion.Add(new List<Way>{new Way(0,1,15), new Way(1,1,15), new Way(2,0,15), new Way(3,1,15), new Way(4,1,15) });
        wayCollecion.Add(new List<Way>{new Way(0,1,16), new Way(1,1,16), new Way(2,2,16), new Way(3,1,16), new Way(4,1,16) });
    }

    //Генерация поля для тестов
    public void Generate()
    {
        // Clears the highlighted lines of the previous result before the reels are redrawn.
        gameManager.HideLine();
        if (test_mode)
        {
            Debug.Log("TEST MODE == TRUE");
            //Задаем вручную элементы для проверки
            for (int i = 0; i < columnCollection.Count; i++)
            {
                // Gives each reel fixed arguments so a known layout can be scored. Only indexes 0
                // to 4 have a case; any further column only logs.
                switch (i)
                {
                    case 0:     //0 column
                        columnCollection[i].Generate(0, 11, 0);
                        break;
                    case 1:     //1 column
                        columnCollection[i].Generate(0, 11, 0);
                        break;
                    case 2:     //2 column
                        columnCollection[i].Generate(0, 10, 0);
                        break;
                    case 3:     //3 column
                        columnCollection[i].Generate(0, 8, 0);
                        break;
                    case 4:     //4 column
                        columnCollection[i].Generate(0, 7, 0);
                        break;
                    default:
                        Debug.Log("TEST PART 4 : out of range exception ERROR!");
                        break;
                }
            }

            Debug.Log("TEST Part 4_0:");
            // Scores only payline 0. The payout is not applied to the balance, but ShowLine, the
            // quest calls and any BonusWin inside HowManyWinMoney still run.
            CheckWinCombination(1); //формируем this.WinInfo
            HowManyWinMoney(winInfoCollection);
            Debug.Log("--------------");
        }
        else
        {
            // Here the whole total-bet text is parsed as a number. Spin, by contrast, first drops
            // a 10-character prefix.
            decimal balanceAfterSpin = Convert.ToDecimal(gameManager.UI_Text_Balance.text) - Convert.ToDecimal(gameManager.UI_Text_Total_Bet.text);
            // A balance that would drop below zero blocks the spin. A balance of exactly zero
            // after the bet is allowed.
            if (balanceAfterSpin < 0)
            {
                Debug.Log("No Have Money!");
                // Show msg no have money in store
                gameManager.uiLogicScript.ShowCustomMessageUI("Not Have Money", "You can get money for bonus or buy it in the store");
            }
            else
            {
                // The bet is charged before the reels are generated. It is saved only at the end,
                // together with the win.
                gameManager.UI_Text_Balance.text = $"{balanceAfterSpin:N}";

                winInfoCollection = new List<WinInfo>();     //сброс(обнуление) данных о выигрыше
                Debug.Log("Deck.Generate");
                foreach (ColumnScript column in columnCollection)
                {
                    // Each column draws new cells. Scoring reads them straight away because no
                    // animation runs on this path.
                    column.Generate();
                }

                // Each WayPointEquals coroutine runs to its end inside StartCoroutine, because its
                // only yield is its last statement. winInfoCollection is therefore complete before
                // HowManyWinMoney reads it.
                CheckWinCombination(gameManager.Lines); //формируем this.WinInfo
                decimal total_winmoney = HowManyWinMoney(winInfoCollection);
                gameManager.UI_Text_Win.text = $"{total_winmoney:N}";

                // Re-reads the already charged balance and adds the win. Example: a balance of
                // 100.00 and a bet of 10 leave 90.00, and a win of 25 then shows 115.00.
                gameManager.UI_Text_Balance.text = $"{(Convert.ToDecimal(gameManager.UI_Text_Balance.text) + total_winmoney):N}";
                gameManager.serializableScript.Save(gameManager.UI_Text_Balance.text);
            }
        }
    }

    /// <summary>
    /// Charges one bet and starts one animated spin. Scoring is left to CoroutineCheckEndAnimation,
    /// so the reels are read only after the animation has stopped.
    /// </summary>
    public void Spin()
    {
        if (test_mode)
        {
            Generate();
        }
        else
        {
            // The first 10 characters of the total-bet text are skipped as a fixed prefix and only
            // the rest is parsed. AutoSpinLogic does the same, while CheckWinAfterAnimation strips
            // gameManager.text_TotalBet, so all three assume a prefix of that length.
            decimal balanceAfterSpin = Convert.ToDecimal(gameManager.UI_Text_Balance.text) - Convert.ToDecimal(gameManager.UI_Text_Total_Bet.text.Substring(10));
            if (balanceAfterSpin < 0)
            {
                // The lose path changes no balance, flag or button state.
                gameManager.audioController.Play_Lose();
                Debug.Log("No Have Money!");
                // Show msg no have money in store
                gameManager.uiLogicScript.ShowCustomMessageUI("Not Have Money", "You can get money for bonus or buy it in the store");
            }
            else
            {
                gameManager.audioController.Play_Spin();
                // The charged balance is shown but not saved here. It is saved in
                // CheckWinAfterAnimation once the win has been added.
                gameManager.UI_Text_Balance.text = $"{balanceAfterSpin:N}";
                gameManager.UI_Text_Win.text = $"{0:N}";                                                       //обнуление текста о выигрыше
                // Experience grows by the total bet, parsed from the same text but as a float.
                gameManager.serializableScript.AddExp(Convert.ToSingle(gameManager.UI_Text_Total_Bet.text.Substring(10)));//сохраняем +exp за ставку
                gameManager.HideLine();
                // The buttons stay off until CoroutineCheckEndAnimation turns them back on after a
                // manual spin.
                gameManager.InteractibleOFF();
                gameManager.slotAnimLogic_v2.SlotAnimation();

                // This is not awaited. Spin returns at once while the coroutine polls for the end
                // of the animation.
                StartCoroutine(CoroutineCheckEndAnimation());

                // Quest progress is counted only for spins that were actually charged.
                QuestsLogic.QuestStatusChange("SpinClick_100");
            }
        }
    }

    /// <summary>
    /// Scores the settled reels, pays the win into the balance text and the save, then gives sound
    /// and popup feedback. Free spins score gameManager.max_line paylines; other spins score
    /// gameManager.Lines.
    /// </summary>
    private void CheckWinAfterAnimation()
    {
        //check Win
        winInfoCollection = new List<WinInfo>();     //сброс(обнуление) данных о выигрыше
        // Read before scoring: a bonus in this spin may start free spins.
        bool isFreeSpin = gameManager.isFreeSpin;
        if (isFreeSpin)
        {
            CheckWinCombination(gameManager.max_line);
        }
        else
        {
            CheckWinCombination(gameManager.Lines);      //формируем this.WinInfo
        }

        // The amount already includes the bet or x16 multiplier. HowManyWinMoney may also have
        // written bonus money to the balance before returning.
        decimal total_winmoney = HowManyWinMoney(winInfoCollection);

        // During scoring the win text carries the gameManager.text_Win prefix. When a spin starts,
        // only a bare number is written.
        gameManager.UI_Text_Win.text = $"{gameManager.text_Win} {total_winmoney:N}";
        // Adds the win to the balance text as it stands after any bonus money, then saves it.
        gameManager.UI_Text_Balance.text = $"{(Convert.ToDecimal(gameManager.UI_Text_Balance.text) + total_winmoney):N}";
        gameManager.serializableScript.Save(gameManager.UI_Text_Balance.text);

        // Win Feedback
        if (total_winmoney > 0)
        {
            // Strips the text_TotalBet prefix to get the numeric bet. Decimal division by a bet of
            // zero throws DivideByZeroException.
            decimal totalBetDigits = Convert.ToDecimal(gameManager.UI_Text_Total_Bet.text.Remove(0, gameManager.text_TotalBet.Length));
            // The win as a multiple of the total bet. Example: a win of 60 on a bet of 10 gives 6,
            // which meets the big-win threshold of 5.
            decimal mult_crit = total_winmoney / totalBetDigits;

            gameManager.audioController.Play_WinCoins();
            // Big-win effects and the rating check use the free-spin flag read before scoring, so
            // a free spin never triggers them.
            if (!isFreeSpin && mult_crit >= 5)
            {
                bigWinCount++;
                gameManager.audioController.Play_Crowd();
                gameManager.uiLogicScript.ShowtimeBigWinUI();

                // LoadIntVariable reads a stored session count. The popup needs 10 to 99999
                // sessions together with a big-win count of 2, 7, 12 and so on.
                int playSessionsCount = gameManager.serializableScript.LoadIntVariable("PlaySessionsCount");
                if (playSessionsCount >= 10 && playSessionsCount <= 99999 && bigWinCount % 5 == 2)
                {
                    gameManager.uiLogicScript.ShowRateUsUI();
                }
            }
        }
    }

    //Ожидание конца анимации, затем CheckWinAfterAnimation
    private IEnumerator CoroutineCheckEndAnimation()        
    {
        // Polls twice a second rather than being signalled. The reels are scored only once
        // gameManager.isAnimating is false, so the loop runs as long as that flag stays set.
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!gameManager.isAnimating)
            {
                CheckWinAfterAnimation();   // Add lines and win text

                // During auto or free spins the buttons stay off. The extra second passes before
                // control returns to AutoSpinLogic or FreeSpinLogic, which then start their next
                // spin.
                if (gameManager.isAutoSpin || gameManager.isFreeSpin)
                {
                    yield return new WaitForSeconds(1f);
                }
                else
                {
                    // Only a manual spin gets its buttons back here.
                    gameManager.InteractibleON();
                }
                
                break;
            }
        }
    }

    /// <summary>
    /// Each Auto_Spin_* button starts an AutoSpinLogic run with a fixed count. The quest is
    /// credited once per click, however many spins then happen.
    /// </summary>
    public void Auto_Spin_5()
    {
        StartCoroutine(AutoSpinLogic(5));
        QuestsLogic.QuestStatusChange("AutospinClick_100");
    }

    /// <summary>
    /// Same as Auto_Spin_5, with a run of 10 spins.
    /// </summary>
    public void Auto_Spin_10()
    {
        StartCoroutine(AutoSpinLogic(10));
        QuestsLogic.QuestStatusChange("AutospinClick_100");
    }

    public void Auto_Spin_20()
    {
        StartCoroutine(AutoSpinLogic(20));
        QuestsLogic.QuestStatusChange("AutospinClick_100");
    }

    public void Auto_Spin_30()
    {
        StartCoroutine(AutoSpinLogic(30));
        QuestsLogic.QuestStatusChange("AutospinClick_100");
    }

    /// <summary>
    /// Runs up to howManySpins paid spins one after another and waits for each to be scored before
    /// starting the next. A run ends early when the balance cannot cover the bet, when isAutoSpin
    /// is cleared elsewhere, or when it hands over to free spins.
    /// </summary>
    private IEnumerator AutoSpinLogic(int howManySpins)
    {
        // Counts down from howManySpins to 1. A count of zero or less skips the loop and goes
        // straight to the cleanup.
        for (int counter = howManySpins; 0 < counter; counter--)
        {
            // If autospin has just started we should check next spin or not
            decimal balanceAfterSpin = Convert.ToDecimal(gameManager.UI_Text_Balance.text) - Convert.ToDecimal(gameManager.UI_Text_Total_Bet.text.Substring(10));
            // Checked before every spin, so a run stops as soon as the balance can no longer cover
            // the bet.
            if (balanceAfterSpin < 0)
            {
                gameManager.audioController.Play_Lose();
                Debug.Log("No Have Money!");
                // Show msg no have money in store
                gameManager.uiLogicScript.ShowCustomMessageUI("Not Have Money", "You can get money for bonus or buy it in the store");
                gameManager.isAutoSpin = false;
                gameManager.InteractibleON();
                // The break leads to the shared cleanup after the loop.
                break;

            }
            gameManager.audioController.Play_Spin();
            gameManager.Panel_Autospin.SetActive(true);
            // Shows the spins left after this one. Example: a run of 5 shows 4, 3, 2, 1 and then 0
            // Autospin Left.
            gameManager.UI_Text_AutoSpin.text = $"{counter - 1} Autospin Left";
            // Set on each pass. BonusWin clears it when free spins are won, and the check after
            // the spin reads it.
            gameManager.isAutoSpin = true;
            gameManager.UI_Text_Balance.text = $"{balanceAfterSpin:N}";
            gameManager.UI_Text_Win.text = $"{0:N}";                                                       //обнуление текста о выигрыше
            gameManager.serializableScript.AddExp(Convert.ToSingle(gameManager.UI_Text_Total_Bet.text.Substring(10)));//сохраняем +exp за ставку
            gameManager.HideLine();
            gameManager.InteractibleOFF();
            // After InteractibleOFF, the autospin button is switched back on, so it stays usable
            // while the run continues.
            gameManager.btn_AutoSpin.interactable = true;
            gameManager.slotAnimLogic_v2.SlotAnimation();

            // Unlike Spin, this waits for the whole check coroutine, including its one-second
            // pause, so spins never overlap.
            yield return StartCoroutine(CoroutineCheckEndAnimation());
            
            // Free spins won by a bonus now hold the panel and the buttons, and give them back
            // when they end.
            if (gameManager.isFreeSpin)
            {
                // Leaves without resetting isAutoSpin, the panel or the buttons. Any autospins
                // still left in the count are dropped.
                yield break;
            }

            // isAutoSpin being false here means code outside this loop cleared it during the spin,
            // so the run stops after the current spin.
            if (!gameManager.isAutoSpin)
            {
                gameManager.UI_Text_AutoSpin.text = string.Empty;
                gameManager.Panel_Autospin.SetActive(false);
                gameManager.InteractibleON();
                break;
            }
        }

        // This cleanup runs on every exit path but the hand-over to free spins, including a normal
        // finish after the last spin.
        gameManager.UI_Text_AutoSpin.text = string.Empty;
        // Also reached when the countdown finishes normally. That makes isAutoSpin false and the
        // buttons usable again.
        gameManager.Panel_Autospin.SetActive(false);
        gameManager.isAutoSpin = false;
        gameManager.InteractibleON();
    }



    /// <summary>
    /// Turns a bonus stack into rewards. Each of the stack's rolls picks, with equal odds, either
    /// 10 free spins or 1000 money, because Random.Range(0, 2) returns only 0 or 1. Example: a
    /// stack of 3 rolling 0, 1, 0 gives 20 free spins and 1000 money.
    /// </summary>
    private void BonusWin(int stack)            //Две колонки с бонус элементами и со знаками вопросов
    {
        int totalFreeSpin = 0;
        int totalMoney = 0;
        string bonusInfo = string.Empty;
        for (int counter = stack; 0 < counter; counter--)
        {
            int bonusId = UnityEngine.Random.Range(0, 2);  //rnd -> Free Spin   Random Money
            switch (bonusId)
            {
                case 0:
                    totalFreeSpin += 10;
                    break;
                case 1:
                    totalMoney += 1000;
                    break;
                default:
                    Debug.Log("Bonus Win switch Error");
                    break;
            }
        }

        // Bonus money is added to the balance text and saved at once, before the caller adds the
        // line win.
        if (totalMoney != 0)
        {
            gameManager.UI_Text_Balance.text = $"{(Convert.ToDecimal(gameManager.UI_Text_Balance.text) + totalMoney):N}";
            gameManager.serializableScript.Save(gameManager.UI_Text_Balance.text);
            bonusInfo += " " + totalMoney + " Free Money";
        }
        if (totalFreeSpin != 0)
        {
            gameManager.isAutoSpin = false;                           //If was auto spin logic we have to stop it
            // Adds to the owed count even in the middle of a run, so an active FreeSpinLogic
            // simply loops longer.
            freeSpinCount += totalFreeSpin;
            //Если не идет Free Spin Logic - Стартуем
            if (!gameManager.isFreeSpin)
            {
                // StartCoroutine runs FreeSpinLogic up to its first yield straight away. That sets
                // gameManager.isFreeSpin and starts the next animation before this method returns.
                StartCoroutine(FreeSpinLogic());
            }
            bonusInfo += " " + totalFreeSpin + " Free Spin";
        }

        // One message covers both kinds of reward. Example: "You got: 1000 Free Money 20 Free
        // Spin".
        gameManager.uiLogicScript.ShowCustomMessageUI("Bonus", "You got:" + bonusInfo);
    }

    /// <summary>
    /// Plays the owed free spins one at a time without charging the bet or adding experience. Each
    /// spin is scored through CoroutineCheckEndAnimation with the free-spin line count and the x16
    /// multiplier.
    /// </summary>
    private IEnumerator FreeSpinLogic()
    {
        while (0 < freeSpinCount)
        {
            gameManager.audioController.Play_Spin();
            gameManager.Panel_Autospin.SetActive(true);
            // Shows the count left after this spin. Example: 10 owed shows 9.
            gameManager.UI_Text_AutoSpin.text = $"{freeSpinCount - 1} Free Spin Left";
            // Set before SlotAnimation so that scoring sees this spin as a free spin.
            gameManager.isFreeSpin = true;
            gameManager.UI_Text_Win.text = $"{0:N}";        // clear win text
            gameManager.HideLine();
            gameManager.InteractibleOFF();
            gameManager.btn_AutoSpin.interactable = true;
            gameManager.slotAnimLogic_v2.SlotAnimation();

            yield return StartCoroutine(CoroutineCheckEndAnimation());
            
            // Decremented only after scoring. A bonus won on the last free spin therefore adds to
            // a count that is still above zero, and the loop continues.
            freeSpinCount--;
        }
        // Reached once the count hits zero. Only this point clears isFreeSpin and gives the
        // buttons back.
        gameManager.UI_Text_AutoSpin.text = string.Empty;
        gameManager.Panel_Autospin.SetActive(false);
        gameManager.isFreeSpin = false;
        gameManager.InteractibleON();
    }

    private void CheckWinCombination(int howMany)     // Формирование WinInfo{} ->метод вызывающий WayPointEquals(), для ее начала сравнения всех путей.
    {
        for (int i = 0; i <= wayCollecion.Count && howMany > i; i++)
        {
            StartCoroutine(WayPointEquals(wayCollecion[i]));
        }
    }

    /// <summary>
    /// Turns winInfoCollection into money. Each winning line adds a base payout for its element and
    /// stack, times that element's StatsLogic multiplier, and the sum is then multiplied by the bet
    /// or by 16. Bonus lines add to bonusStack instead of money and are resolved through BonusWin.
    /// Paying lines are also highlighted and reported to the quests.
    /// </summary>
    private decimal HowManyWinMoney(List<WinInfo> wininfocollection)
    {
        decimal total_winmoney = 0;
        // Bonus lines of stack 2, 3 and 4 add 1, 2 and 3 here. Several bonus lines in one spin add
        // up into a single BonusWin call.
        int bonusStack = 0;

        // With no winning lines it returns 0 directly: no multiplier, no bonus and no line
        // display.
        if (winInfoCollection.Count > 0)
        {
            foreach (WinInfo item in winInfoCollection)
            {
                //Размер выигрыша от ставки, указанный в табличке с описанием,
                //необходимо перемножить с mult_panel
                switch (item.winId)
                {
                    // Element 0 pays nothing at any stack. winStack 1 to 4 means 2 to 5 matching
                    // cells from the left, and among the fruits only apple and cherry pay at stack
                    // 1.
                    case 0:
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x ...
                                break;
                            case 3:
                                // win x ...
                                break;
                            case 4:
                                // win x ...
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    // Each fruit reads its own fixed StatsLogic.statColl entry, which does not
                    // follow the element id: apple uses 6, banana 4, pineapple 3, watermelon 2,
                    // orange 1, cherry 0, strawberry 5, grape 7, kiwi 8 and pear 9.
                    case 1:     // apple
                        switch (item.winStack)
                        {
                            case 1:
                                // win x 5
                                total_winmoney += 5 * Convert.ToDecimal(StatsLogic.statColl[6].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Apple_40");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            // Example: apple across three cells (stack 2) with currMultipler 1.5
                            // adds 10 × 1.5 = 15 before the final multiplier.
                            case 2:
                                // win x 10
                                total_winmoney += 10 * Convert.ToDecimal(StatsLogic.statColl[6].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Apple_40");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 15
                                total_winmoney += 15 * Convert.ToDecimal(StatsLogic.statColl[6].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Apple_40");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 100
                                total_winmoney += 100 * Convert.ToDecimal(StatsLogic.statColl[6].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Apple_40");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 2:     // banana
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x 15
                                total_winmoney += 15 * Convert.ToDecimal(StatsLogic.statColl[4].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Banana_60");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 25
                                total_winmoney += 25 * Convert.ToDecimal(StatsLogic.statColl[4].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Banana_60");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 150
                                total_winmoney += 150 * Convert.ToDecimal(StatsLogic.statColl[4].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Banana_60");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 3:     // pineapple
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x 20
                                total_winmoney += 20 * Convert.ToDecimal(StatsLogic.statColl[3].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Pineapple_70");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 30
                                total_winmoney += 30 * Convert.ToDecimal(StatsLogic.statColl[3].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Pineapple_70");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 200
                                total_winmoney += 200 * Convert.ToDecimal(StatsLogic.statColl[3].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Pineapple_70");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 4:     // watermelon
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x 20
                                total_winmoney += 20 * Convert.ToDecimal(StatsLogic.statColl[2].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Watermelon_80");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 35
                                total_winmoney += 35 * Convert.ToDecimal(StatsLogic.statColl[2].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Watermelon_80");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 250
                                total_winmoney += 250 * Convert.ToDecimal(StatsLogic.statColl[2].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Watermelon_80");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 5:     // orange
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x 25
                                total_winmoney += 25 * Convert.ToDecimal(StatsLogic.statColl[1].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Orange_90");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 40
                                total_winmoney += 40 * Convert.ToDecimal(StatsLogic.statColl[1].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Orange_90");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 300
                                total_winmoney += 300 * Convert.ToDecimal(StatsLogic.statColl[1].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Orange_90");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 6:     // cherry
                        switch (item.winStack)
                        {
                            case 1:
                                // win x 5
                                total_winmoney += 5 * Convert.ToDecimal(StatsLogic.statColl[0].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Cherry_100");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 2:
                                // win x 10
                                total_winmoney += 10 * Convert.ToDecimal(StatsLogic.statColl[0].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Cherry_100");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 50
                                total_winmoney += 50 * Convert.ToDecimal(StatsLogic.statColl[0].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Cherry_100");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            // Cherry across all five cells has the largest fruit base, 500 times
                            // its multiplier.
                            case 4:
                                // win x 500
                                total_winmoney += 500 * Convert.ToDecimal(StatsLogic.statColl[0].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Cherry_100");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 7:     // strawberry
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x 15
                                total_winmoney += 15 * Convert.ToDecimal(StatsLogic.statColl[5].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Strawberry_50");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 25
                                total_winmoney += 25 * Convert.ToDecimal(StatsLogic.statColl[5].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Strawberry_50");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 100
                                total_winmoney += 100 * Convert.ToDecimal(StatsLogic.statColl[5].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Strawberry_50");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 8:     // grape
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x 15
                                total_winmoney += 15 * Convert.ToDecimal(StatsLogic.statColl[7].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Grape_30");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 20
                                total_winmoney += 20 * Convert.ToDecimal(StatsLogic.statColl[7].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Grape_30");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 90
                                total_winmoney += 90 * Convert.ToDecimal(StatsLogic.statColl[7].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Grape_30");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 9:     // kiwi
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x 10
                                total_winmoney += 10 * Convert.ToDecimal(StatsLogic.statColl[8].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Kiwi_20");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 15
                                total_winmoney += 15 * Convert.ToDecimal(StatsLogic.statColl[8].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Kiwi_20");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 80
                                total_winmoney += 80 * Convert.ToDecimal(StatsLogic.statColl[8].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Kiwi_20");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 10:    // pear
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            case 2:
                                // win x 10
                                total_winmoney += 10 * Convert.ToDecimal(StatsLogic.statColl[9].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Pear_10");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                // win x 15
                                total_winmoney += 15 * Convert.ToDecimal(StatsLogic.statColl[9].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Pear_10");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                // win x 70
                                total_winmoney += 70 * Convert.ToDecimal(StatsLogic.statColl[9].currMultipler);
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.QuestStatusChange("Pear_10");
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 11:    // bonus x ... 
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            // Bonus lines are highlighted and reported to WinLine1To16, but they
                            // add no money here and report no fruit quest.
                            case 2:
                                bonusStack++;
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 3:
                                bonusStack += 2;
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            case 4:
                                bonusStack += 3;
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    case 12:    // wild x ...
                        switch (item.winStack)
                        {
                            case 1:
                                // win x ...
                                break;
                            // Wild amounts are flat, with no StatsLogic multiplier, but they still
                            // pass through the final bet or x16 multiplier. Only the five-cell
                            // case reports WinLine1To16.
                            case 2:
                                // win x 5
                                total_winmoney += 5;
                                gameManager.ShowLine(item.winCombination);
                                break;
                            case 3:
                                // win x 20
                                total_winmoney += 20;
                                gameManager.ShowLine(item.winCombination);
                                break;
                            case 4:
                                // win x 500
                                total_winmoney += 500;
                                gameManager.ShowLine(item.winCombination);
                                QuestsLogic.WinLine1To16(item.winCombination);
                                break;
                            default:
                                Debug.Log("HowManyWinMoney item.winStack:ERROR!");
                                break;
                        }
                        break;
                    default:
                        Debug.Log("<color=red>HowManyWinMoney item.winId:ERROR!</color>");
                        break;
                }
            }
            // The bonus is resolved inside the payout count, before the line money is multiplied
            // and added to the balance. Bonus money is written to the balance and saved first, and
            // the line win is added on top by the caller. Free spins that the bonus starts set
            // isFreeSpin at once, so this spin's kind is read before it.
            bool isFreeSpin = gameManager.isFreeSpin;
            // BonusWin runs before the multiplier is applied, so bonus money is never multiplied
            // by the bet.
            if (bonusStack != 0)
            {
                BonusWin(bonusStack);
                bonusStack = 0;
            }
            // Multipler Free Spin x16(4x4)
            if (isFreeSpin)
            {
                // Example: a line total of 35 during a free spin returns 560.
                return total_winmoney * 16;
            }
            else
            {
                // The bet text loses a fixed 5-character prefix before parsing. Example: a total
                // of 35 with a bet of 2 returns 70.
                return total_winmoney * Convert.ToDecimal(gameManager.UI_Text_Bet.text.Substring(5));
            }
        }

        // Reached only when no line won.
        return total_winmoney;
    }

    /// <summary>
    /// Records the current run as the line's best once it covers at least two cells and is no
    /// shorter than the best so far. A tie replaces the earlier result. A wild id never overwrites
    /// winId, so a run carried by wilds keeps the last non-wild element recorded. Called with stack
    /// 0 it changes nothing.
    /// </summary>
    private void StackMoreThenWinStack(ref WinInfo winInfo, int idElement, int idCombination)
    {
        if (winInfo.stack >= 1 && winInfo.stack >= winInfo.winStack)
        {
            winInfo.isWin = true;
            if (idElement != id_wild)
            {
                winInfo.winId = idElement;
            }
            winInfo.winStack = winInfo.stack;
            winInfo.winCombination = idCombination;
        }
    }
        
    // Метод сравнения всех 5 путей
    private IEnumerator WayPointEquals(List<Way> waypoint)
    {
        // Scans one payline left to right, pair by pair, counting in stack how many neighbours
        // extend the run from column 0. A wild may stand in for the element on either side unless
        // that element is a bonus. The first mismatch ends the scan, so only runs that start in
        // the leftmost column count.
        WinInfo winInfo = new WinInfo();    // winInfo.id       = leftmost coincidence
        Way current = null;                 // winInfo.winID    = highest element winstack
        Way next = null;                    // winInfo.winStack = HowManyStack

        // counter is the index of the right-hand cell of each pair, 1 to 4. After a wild the inner
        // loops below take over the rest of the scan, and this loop then stops.
        for (int counter = 1; counter < waypoint.Count; counter++)
        {
            if (waypoint.Count > counter)
            {
                current = waypoint[counter-1];
                next = waypoint[counter];

                // Элементы (column,cell) равны от левого к правому  || winInfo.winId(элемент с наибольшим стаком)==elem(следующая колонка) || wild(winInfo.id==12) развертка всех 12 id элементов
                if ((columnCollection[current.Column].cellCollection[current.Cell].playElement)
                    .Equals(columnCollection[next.Column].cellCollection[next.Cell].playElement) ||
                    winInfo.winId == columnCollection[next.Column].cellCollection[next.Cell].playElement.id ||
                    winInfo.id == id_wild && columnCollection[next.Column].cellCollection[next.Cell].playElement.id != id_bonus)
                {
                    // The run grows by one on a plain match, a match with the recorded winning
                    // element, or a previous cell matched as wild. Example: A A A B X gives stack
                    // 1, then 2, then stops at A B, leaving winStack 2 for three cells.
                    winInfo.stack++;
                    // If the element just matched is wild, the third condition lets the next pair
                    // match any non-bonus element.
                    winInfo.id = columnCollection[next.Column].cellCollection[next.Cell].playElement.id;
                    StackMoreThenWinStack(ref winInfo, columnCollection[next.Column].cellCollection[next.Cell].playElement.id, current.IdCombination);
                }
                else
                {
                    //Если current = wild и winfo.winId<>bonus и next.id <> bonus
                    if (columnCollection[current.Column].cellCollection[current.Cell].playElement.id == id_wild
                        && winInfo.winId != id_bonus && columnCollection[next.Column].cellCollection[next.Cell].playElement.id != id_bonus)
                    {
                        // The current cell is wild and the next one differs from the run so far. A
                        // run not itself carried by a wild restarts at 0, and then the wild and
                        // the next cell count as one step.
                        if (winInfo.winId != columnCollection[next.Column].cellCollection[next.Cell].playElement.id || winInfo.winId == 0)
                        {
                            if (winInfo.id != id_wild)//Если текущий (и только текущий) знак вопроса и следующий нету(+0), winid = 0
                            {
                                winInfo.stack = 0;     //Если текущий знак вопроса и следующий не равен текущему (0+0)
                                StackMoreThenWinStack(ref winInfo, columnCollection[next.Column].cellCollection[next.Cell].playElement.id, current.IdCombination);
                            }
                        }
                        // Example: W A A A X counts W A as stack 1 with winId A. The inner loop
                        // then reaches 2 and 3 and stops at X, giving winStack 3 for four cells.
                        winInfo.stack++;
                        StackMoreThenWinStack(ref winInfo, columnCollection[next.Column].cellCollection[next.Cell].playElement.id, current.IdCombination);
                        // Steps past the pair just counted. The inner loop continues from the
                        // following pair, and the outer loop is left afterwards.
                        counter++;                                                  //Для пропуска одного цикл
                        for (int i = counter; i < waypoint.Count; i++)
                        {
                            if (waypoint.Count > i)
                            {
                                current = waypoint[i - 1];
                                next = waypoint[i];

                                //Если след. колонка - знак вопроса и winId<>bonus
                                if (columnCollection[next.Column].cellCollection[next.Cell].playElement.id == id_wild
                                    && winInfo.winId != id_bonus)
                                {
                                    winInfo.stack += 1;
                                    StackMoreThenWinStack(ref winInfo, columnCollection[next.Column].cellCollection[next.Cell].playElement.id, next.IdCombination);
                                }
                                else if (winInfo.winId == columnCollection[next.Column].cellCollection[next.Cell].playElement.id)
                                {
                                    winInfo.stack += 1;
                                    StackMoreThenWinStack(ref winInfo, columnCollection[current.Column].cellCollection[current.Cell].playElement.id, current.IdCombination);
                                }
                                else
                                {
                                    // Any other element ends the run. With stack at 0, this
                                    // StackMoreThenWinStack call records nothing.
                                    winInfo.stack = 0;
                                    StackMoreThenWinStack(ref winInfo, columnCollection[next.Column].cellCollection[next.Cell].playElement.id, next.IdCombination);
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        break;//for
                    }
                    //Если next = wild и current.id <> bonus
                    else if (columnCollection[next.Column].cellCollection[next.Cell].playElement.id == id_wild
                        && columnCollection[current.Column].cellCollection[current.Cell].playElement.id != id_bonus)
                    {
                        winInfo.stack++;
                        StackMoreThenWinStack(ref winInfo, columnCollection[current.Column].cellCollection[current.Cell].playElement.id, current.IdCombination);
                        counter++;
                        for (int i = counter; i < waypoint.Count; i++)
                        {
                            if (waypoint.Count > i)
                            {
                                current = waypoint[i - 1];
                                next = waypoint[i];
                                if (columnCollection[next.Column].cellCollection[next.Cell].playElement.id == id_wild
                                    && winInfo.winId != id_bonus)
                                {
                                    winInfo.stack += 1;
                                    StackMoreThenWinStack(ref winInfo, columnCollection[next.Column].cellCollection[next.Cell].playElement.id, next.IdCombination);
                                }
                                else if (winInfo.winId == columnCollection[next.Column].cellCollection[next.Cell].playElement.id)
                                {
                                    winInfo.stack += 1;
                                    StackMoreThenWinStack(ref winInfo, columnCollection[current.Column].cellCollection[current.Cell].playElement.id, current.IdCombination);
                                }
                                else
                                {
                                    winInfo.stack = 0;
                                    StackMoreThenWinStack(ref winInfo, columnCollection[next.Column].cellCollection[next.Cell].playElement.id, next.IdCombination);
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        break;//for
                    }
                    else
                    {
                        // Two different elements with no wild between them end the line. On the
                        // first pair nothing is recorded, because stack is 0.
                        winInfo.stack = 0;                              //Если состовляющие слева направо не равны и for завершен (0+0); 
                        winInfo.id = columnCollection[next.Column].cellCollection[next.Cell].playElement.id;
                        StackMoreThenWinStack(ref winInfo, columnCollection[current.Column].cellCollection[current.Cell].playElement.id, current.IdCombination);
                        break;//for
                    }
                }
            }
            else
            {
                break;//for
            }
        }
        // Only lines with a run of at least two cells are added. Each entry carries the best run's
        // element, length and payline id.
        if (winInfo.isWin)
        {
            winInfoCollection.Add(winInfo);
            if (test_HowManyStack)
                Debug.Log("Play Element id:" + winInfo.winId + " with combination:" + winInfo.winCombination + " how many Stack:" + winInfo.winStack);
        }
        // The only yield comes after all the work, so StartCoroutine runs the whole check before
        // control returns to CheckWinCombination.
        yield return null;
    }

    //Для формирования нумерованного пути
    private class Way
    {
        /// <summary>
        /// Unset arguments default to column 0, row 0 and payline 0.
        /// </summary>
        public Way(int col = 0, int cel = 0, int idComb = 0)
        {
            Column = col;
            Cell = cel;
            IdCombination = idComb;
        }

        /// <summary>
        /// Index into columnCollection, 0 to 4 in the table.
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// Row index into that column's cellCollection, 0 to 2 in the table.
        /// </summary>
        public int Cell { get; set; }
        /// <summary>
        /// Payline id, also the index of its list in wayCollecion.
        /// </summary>
        public int IdCombination { get; set; }
    }

    /// <summary>
    /// Result of scanning one payline. id and stack follow the run in progress, while winId,
    /// winStack and winCombination hold the best run found, which HowManyWinMoney pays.
    /// </summary>
    private class WinInfo
    {
        public WinInfo()
        {
            isWin = false;
            id = 0;
            stack = 0;
            winId = 0;
            winCombination = 0;
        }

        /// <summary>
        /// Becomes true once any run of two or more cells is recorded, and is never reset.
        /// </summary>
        public bool isWin { get; set; }
        public int id { get; set; }             //id элемента строящего линию
        /// <summary>
        /// Matched pairs in the current run, which is the number of cells in the run minus one. It
        /// is reset to 0 when the run breaks.
        /// </summary>
        public int stack { get; set; }
        /// <summary>
        /// Element id of the best run. StackMoreThenWinStack never writes a wild id here.
        /// </summary>
        public int winId { get; set; }
        /// <summary>
        /// 1 to 4 for a recorded win; this is the value HowManyWinMoney switches on.
        /// </summary>
        public int winStack { get; set; }
        public int winCombination { get; set; }
    }
}
