/*
 * Sends Unity Analytics custom events for player actions such as spins, level-ups, quests, shop
 * and info opens, promocodes, purchases and ratings. Start looks up the object named "Game
 * Manager" and stores its GameManager in a static field. Every method but _SpinClick reads level,
 * coins or purchase count through that field, so Start must have run first on some instance. Each
 * method builds a fresh parameter dictionary and passes it with a fixed event name to
 * Analytics.CustomEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
public class CustomAnalytics : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share it, and the last Start to run sets it. It stays null until
    /// then, and reading serializableScript through it throws NullReferenceException.
    /// </summary>
    static public GameManager gameManager;
    void Start()
    {
        // GameObject.Find returns null when no active object has this exact name, and the chained
        // GetComponent call then throws.
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
    }
    //Analytics
    public static void _SpinClick()
    {
        // Sends no parameters and never touches gameManager, so it works even before Start has
        // run.
        Analytics.CustomEvent("spin");
    }
    // current_Level, current_Coins
    public static void _LevelUp()
    {
        string _titleEvent = "levelUP";
        Dictionary<string, object> levelUpEvents = new Dictionary<string, object>()
                {
                    { "current_Level", gameManager.serializableScript.Lvl},
                    { "current_Coins", gameManager.serializableScript.money}
                };
        // Level and coins are read at call time, so the event records the state at the moment of
        // the call.
        Analytics.CustomEvent(_titleEvent, levelUpEvents);
    }

    /// <summary>
    /// Unlike the other parameterised events, this one attaches coins but not the current level.
    /// </summary>
    public static void _QuestDone(string _questName)
    {
        string _titleEvent = "questDone";
        Dictionary<string, object> questDoneEvents = new Dictionary<string, object>()
                {
                    { "quest_Name", _questName},
                    { "current_Coins", gameManager.serializableScript.money}
                };
        Analytics.CustomEvent(_titleEvent, questDoneEvents);
    }

    public static void _StatUp(string _statName)
    {
        string _titleEvent = "statUp";
        Dictionary<string, object> statUpEvent = new Dictionary<string, object>()
                {
                    { "stat_Name", _statName},
                    { "current_Level", gameManager.serializableScript.Lvl},
                    { "current_Coins", gameManager.serializableScript.money}
                };
        Analytics.CustomEvent(_titleEvent, statUpEvent);
    }

    public static void _ShopOpen()
    {
        string _titleEvent = "shop_open";
        Dictionary<string, object> shopOpen = new Dictionary<string, object>()
                {
                    { "current_Level", gameManager.serializableScript.Lvl},
                    { "current_Coins", gameManager.serializableScript.money}
                };
        Analytics.CustomEvent(_titleEvent, shopOpen);
    }

    public static void _InfoOpen()
    {
        string _titleEvent = "info_open";
        Dictionary<string, object> infoOpen = new Dictionary<string, object>()
                {
                    { "current_Level", gameManager.serializableScript.Lvl},
                    { "current_Coins", gameManager.serializableScript.money}
                };
        Analytics.CustomEvent(_titleEvent, infoOpen);
    }

    public static void _PromocodeDone(string _promocodeName)
    {
        string _titleEvent = "promocode";
        Dictionary<string, object> promocodeDone = new Dictionary<string, object>()
                {
                    { "promocode_Name", _promocodeName},
                    { "current_Level", gameManager.serializableScript.Lvl},
                    { "current_Coins", gameManager.serializableScript.money}
                };
        Analytics.CustomEvent(_titleEvent, promocodeDone);
    }
    /// <summary>
    /// The count sent is whatever purchases_count holds at call time, so an update made after this
    /// call is not included.
    /// </summary>
    public static void _PurchaseCompleted()
    {
        string _titleEvent = "purchase";
        Dictionary<string, object> purchaseDone = new Dictionary<string, object>()
                {
                    { "purchase_Count", gameManager.serializableScript.purchases_count},
                    { "current_Level", gameManager.serializableScript.Lvl},
                    { "current_Coins", gameManager.serializableScript.money}
                };
        Analytics.CustomEvent(_titleEvent, purchaseDone);
    }
    /// <summary>
    /// The star count is forwarded as given, with no range check.
    /// </summary>
    public static void _StarRating(int _stars)
    {
        string _titleEvent = "rating";
        Dictionary<string, object> ratingDone = new Dictionary<string, object>()
                {
                    { "stars", _stars},
                    { "current_Level", gameManager.serializableScript.Lvl},
                    { "current_Coins", gameManager.serializableScript.money}
                };
        Analytics.CustomEvent(_titleEvent, ratingDone);
    }
}
