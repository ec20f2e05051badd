using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps the player's progress in PlayerPrefs: balance, level, experience, the stat-point pool,
/// purchases, quest and stat counters and the promo codes already used. Sits on the Game Manager.
/// </summary>
public class SerializableScript : MonoBehaviour
{
    public decimal money;
    public int Lvl;
    public float exp;
    public int statPointPool;
    public int purchases_count;

    GameManager gameManager { get { return GetComponent<GameManager>(); } }

    public void Load()
    {
        // A new player starts at level 1 with 5,000 coins, no experience and no stat points.
        money = Convert.ToDecimal(PlayerPrefs.GetString("money", "5000"), CultureInfo.InvariantCulture);
        Lvl = PlayerPrefs.GetInt("Lvl", 1);
        exp = PlayerPrefs.GetFloat("exp", 0f);
        statPointPool = PlayerPrefs.GetInt("StatPointPool", 0);
        purchases_count = PlayerPrefs.GetInt("purchases_count", 0);
    }

    /// <summary>
    /// Takes the balance as the N-formatted label text, read back in the current culture.
    /// </summary>
    public void Save(string balanceText)
    {
        money = Convert.ToDecimal(balanceText);
        PlayerPrefs.SetString("money", money.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
    }

    public int LoadIntVariable(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public void SaveIntVariable(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public int CheckStatPointPool()
    {
        gameManager.uiLogicScript.AvailableStatPt_txt.text = statPointPool.ToString();
        return statPointPool;
    }

    public void RemoveStatPoint()
    {
        if (statPointPool > 0)
            statPointPool--;
        SaveIntVariable("StatPointPool", statPointPool);
        CheckStatPointPool();
    }

    /// <summary>
    /// New points can make every stat upgradable, so all stat rows are redrawn.
    /// </summary>
    public void AddStatPoints(int points)
    {
        statPointPool += points;
        SaveIntVariable("StatPointPool", statPointPool);
        CheckStatPointPool();
        foreach (Stat stat in StatsLogic.statColl)
        {
            stat.CheckStat();
        }
    }

    /// <summary>
    /// The bet adds experience; each level needs 1,000 times its number, and the rest carries over.
    /// A level up gives a stat point and 500 times the new level in coins.
    /// </summary>
    public void AddExp(float bet)
    {
        exp += bet;
        while (exp >= 1000 * Lvl)
        {
            exp -= 1000 * Lvl;
            Lvl++;
            PlayerPrefs.SetInt("Lvl", Lvl);
            AddStatPoints(1);
            gameManager.UI_Text_Balance.text = string.Format("{0:N}", Convert.ToDecimal(gameManager.UI_Text_Balance.text) + 500 * Lvl);
            Save(gameManager.UI_Text_Balance.text);
            gameManager.uiLogicScript.ShowMessageUI(5);
            CustomAnalytics._LevelUp();
            QuestsLogic.QuestStatusChange("LevelUp_3");
        }
        PlayerPrefs.SetFloat("exp", exp);
        PlayerPrefs.Save();
    }

    public void PurchaseSuccesful()
    {
        purchases_count++;
        SaveIntVariable("purchases_count", purchases_count);
        CustomAnalytics._PurchaseCompleted();
    }

    /// <summary>
    /// True the first time a code is used; after that message 4 and false.
    /// </summary>
    public bool SaveUsedPromoCode(string code)
    {
        if (PlayerPrefs.HasKey("UsedPromoCode_" + code))
        {
            gameManager.uiLogicScript.ShowMessageUI(4);
            return false;
        }
        SaveIntVariable("UsedPromoCode_" + code, 1);
        return true;
    }
}
