/*
 * Builds the ten fruit stats in Awake from its inspector fields and keeps them in the static
 * statColl. For each fruit, Awake passes the stat's name, five UI references, 0 and maxStat to a
 * new Stat. The five references are the value text, multiplier text, up button, button text and
 * arrow object. Other code reaches the stats through the static list, as
 * SerializableScript.AddStatPoints does to redraw them. ResetStats hands the reset to each Stat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the static stat list: one Stat per fruit, in the order DeckScript reads the multipliers
/// (0 Cherry, 1 Orange, 2 Watermelon, 3 Pineapple, 4 Banana, 5 Strawberry, 6 Apple, 7 Grape,
/// 8 Kiwi, 9 Pear). Each stat is named as the PlayerPrefs key that keeps its value.
/// </summary>
public class StatsLogic : MonoBehaviour
{
    /// <summary>
    /// Static, so every StatsLogic shares it. Each Awake clears it before adding ten entries, so a
    /// second instance's Awake would replace the first one's stats.
    /// </summary>
    public static List<Stat> statColl = new List<Stat>();

    /// <summary>
    /// Passed to each of the ten stats, so this one inspector value caps them all.
    /// </summary>
    [Tooltip("Highest value of each stat")]
    public int maxStat = 20;

    /// <summary>
    /// Each of the five groups lists the fruits in statColl order, and every tooltip names the
    /// stat, and so the PlayerPrefs key, that the field belongs to.
    /// </summary>
    [Header("Stat value texts")]
    [Tooltip("Cherry_stat")] public Text cherryStat_text;
    [Tooltip("Orange_stat")] public Text orangeStat_text;
    [Tooltip("Watermelon_stat")] public Text watermelonStat_text;
    [Tooltip("Pineapple_stat")] public Text pineappleStat_text;
    [Tooltip("Banana_stat")] public Text bananaStat_text;
    [Tooltip("Strawberry_stat")] public Text strawberryStat_text;
    [Tooltip("Apple_stat")] public Text appleStat_text;
    [Tooltip("Grape_stat")] public Text grapeStat_text;
    [Tooltip("Kiwi_stat")] public Text kiwiStat_text;
    [Tooltip("Pear_stat")] public Text pearStat_text;

    [Header("Stat multiplier texts")]
    [Tooltip("Cherry_stat")] public Text cherryBonus_text;
    [Tooltip("Orange_stat")] public Text orangeBonus_text;
    [Tooltip("Watermelon_stat")] public Text watermelonBonus_text;
    [Tooltip("Pineapple_stat")] public Text pineappleBonus_text;
    [Tooltip("Banana_stat")] public Text bananaBonus_text;
    [Tooltip("Strawberry_stat")] public Text strawberryBonus_text;
    [Tooltip("Apple_stat")] public Text appleBonus_text;
    [Tooltip("Grape_stat")] public Text grapeBonus_text;
    [Tooltip("Kiwi_stat")] public Text kiwiBonus_text;
    [Tooltip("Pear_stat")] public Text pearBonus_text;

    /// <summary>
    /// In the slot scene, SceneBuilder.FillFields creates these as buttons with a sprite and no
    /// listeners.
    /// </summary>
    [Header("Stat up buttons")]
    [Tooltip("Cherry_stat")] public Button cherryUp_btn;
    [Tooltip("Orange_stat")] public Button orangeUp_btn;
    [Tooltip("Watermelon_stat")] public Button watermelonUp_btn;
    [Tooltip("Pineapple_stat")] public Button pineappleUp_btn;
    [Tooltip("Banana_stat")] public Button bananaUp_btn;
    [Tooltip("Strawberry_stat")] public Button strawberryUp_btn;
    [Tooltip("Apple_stat")] public Button appleUp_btn;
    [Tooltip("Grape_stat")] public Button grapeUp_btn;
    [Tooltip("Kiwi_stat")] public Button kiwiUp_btn;
    [Tooltip("Pear_stat")] public Button pearUp_btn;

    [Header("Stat up button texts")]
    [Tooltip("Cherry_stat")] public Text cherryUp_btn_text;
    [Tooltip("Orange_stat")] public Text orangeUp_btn_text;
    [Tooltip("Watermelon_stat")] public Text watermelonUp_btn_text;
    [Tooltip("Pineapple_stat")] public Text pineappleUp_btn_text;
    [Tooltip("Banana_stat")] public Text bananaUp_btn_text;
    [Tooltip("Strawberry_stat")] public Text strawberryUp_btn_text;
    [Tooltip("Apple_stat")] public Text appleUp_btn_text;
    [Tooltip("Grape_stat")] public Text grapeUp_btn_text;
    [Tooltip("Kiwi_stat")] public Text kiwiUp_btn_text;
    [Tooltip("Pear_stat")] public Text pearUp_btn_text;

    [Header("Stat up arrows")]
    [Tooltip("Cherry_stat")] public GameObject cherryArrow_obj;
    [Tooltip("Orange_stat")] public GameObject orangeArrow_obj;
    [Tooltip("Watermelon_stat")] public GameObject watermelonArrow_obj;
    [Tooltip("Pineapple_stat")] public GameObject pineappleArrow_obj;
    [Tooltip("Banana_stat")] public GameObject bananaArrow_obj;
    [Tooltip("Strawberry_stat")] public GameObject strawberryArrow_obj;
    [Tooltip("Apple_stat")] public GameObject appleArrow_obj;
    [Tooltip("Grape_stat")] public GameObject grapeArrow_obj;
    [Tooltip("Kiwi_stat")] public GameObject kiwiArrow_obj;
    [Tooltip("Pear_stat")] public GameObject pearArrow_obj;

    void Awake()
    {
        // Every Stat constructor reads its saved value and the point pool through the manager, so
        // it is set first. The list is static, so a new scene load starts it afresh.
        StatsManager.gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        statColl.Clear();

        // Appending in this order gives Cherry index 0 and Pear index 9. A stat inserted anywhere
        // but the end shifts every later index that DeckScript reads.
        statColl.Add(new Stat("Cherry_stat", cherryStat_text, cherryBonus_text, cherryUp_btn, cherryUp_btn_text, cherryArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Orange_stat", orangeStat_text, orangeBonus_text, orangeUp_btn, orangeUp_btn_text, orangeArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Watermelon_stat", watermelonStat_text, watermelonBonus_text, watermelonUp_btn, watermelonUp_btn_text, watermelonArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Pineapple_stat", pineappleStat_text, pineappleBonus_text, pineappleUp_btn, pineappleUp_btn_text, pineappleArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Banana_stat", bananaStat_text, bananaBonus_text, bananaUp_btn, bananaUp_btn_text, bananaArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Strawberry_stat", strawberryStat_text, strawberryBonus_text, strawberryUp_btn, strawberryUp_btn_text, strawberryArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Apple_stat", appleStat_text, appleBonus_text, appleUp_btn, appleUp_btn_text, appleArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Grape_stat", grapeStat_text, grapeBonus_text, grapeUp_btn, grapeUp_btn_text, grapeArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Kiwi_stat", kiwiStat_text, kiwiBonus_text, kiwiUp_btn, kiwiUp_btn_text, kiwiArrow_obj, 0, maxStat));
        statColl.Add(new Stat("Pear_stat", pearStat_text, pearBonus_text, pearUp_btn, pearUp_btn_text, pearArrow_obj, 0, maxStat));
    }

    // Stats panel reset button: every point goes back to the pool.
    public void ResetStats()
    {
        // Goes through the stats in list order, and on an empty list nothing happens.
        foreach (Stat stat in statColl)
        {
            stat.ResetStat();
        }
    }
}
