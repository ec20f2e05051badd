/*
 * Holds the slot game's bet settings and toolbar state. Lines and Bet_Key wrap within 1 to their
 * maximum, Bets turns the key into a per-line stake, and every change rewrites the line, bet and
 * total texts. Awake loads saved money, shows it and applies the starting bet, then finds the
 * buttons by scene name so InteractibleON and InteractibleOFF can switch them as a group. Line
 * changes also light the first Lines highlight images for a second through a counted coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{

    public int Game_Width;//This two param not used
    public int Geme_Height;//now

    public int max_line;
    public int max_bet_key;

    public SerializableScript serializableScript;
    public UILogic uiLogicScript;
    public SlotAnimLogic_v2 slotAnimLogic_v2;
    public AudioController audioController;

    public List<PlayElement> playElements;
    public List<Image> LineHighlight;

    private Dictionary<int, float> Bets;

    /// <summary>
    /// Unity applies values serialized in the scene after this constructor runs, so public fields
    /// set here, such as max_line, can be replaced from the inspector; the private Bets table keeps
    /// these entries.
    /// </summary>
    public GameManager()
    {
        Game_Width = 800;
        Geme_Height = 600;

        max_line = 16;
        max_bet_key = 10;
        playElements = new List<PlayElement>();
        LineHighlight = new List<Image>();
        Bets = new Dictionary<int, float>();
        // Keys 1 to 10 hold the stake per line; Bet_Key indexes this table, so max_bet_key must
        // not exceed 10 or the lookup throws KeyNotFoundException.
        Bets.Add(1, 0.10f);
        Bets.Add(2, 0.25f);
        Bets.Add(3, 0.50f);
        Bets.Add(4, 1.00f);
        Bets.Add(5, 2.00f);
        Bets.Add(6, 5.00f);
        Bets.Add(7, 10.0f);
        Bets.Add(8, 15.0f);
        Bets.Add(9, 30.0f);
        Bets.Add(10, 50.0f);

        text_Bet = "Bets: ";
        text_Lines = "Lines: ";
        text_TotalBet = "Total Bet: ";
        text_Win = "Win:";
        lines = 1;
        bet_key = 1;
    }

    private int lines;
    private int bet_key;

    /// <summary>
    /// Number of ChangeLineCount runs still waiting; the highlights are hidden only when it drops
    /// to 0.
    /// </summary>
    private int ShowLineCheck = 0;

    public bool isAnimating = false;
    public bool isAutoSpin = false;
    public bool isFreeSpin = false;

    public int TotalStake { get; set; }
    public int Win { get; set; }
    public int Balance { get; set; }

    void Awake()
    {
        serializableScript.Load();
        // Money is shown with the N format, e.g. 1234 as 1,234.00 in an English culture; PromoCode
        // later parses this text back to add rewards.
        UI_Text_Balance.text = string.Format("{0:N}", serializableScript.money);
        UI_Text_Win.text = string.Format("{0:N}", 0);
        // Needs the UI_Text fields already set in the inspector, since it writes to them before
        // any lookup here.
        BetAndLine_AtStart();

        // GameObject.Find only sees active objects, so each named button must be active when Awake
        // runs, or GetComponent is called on null and throws.
        btn_Line_Minus = GameObject.Find("Line_Minus_btn").GetComponent<Button>();
        btn_Line_Plus = GameObject.Find("Line_Plus_btn").GetComponent<Button>();
        btn_Bet_Minus = GameObject.Find("Bet_Minus_btn").GetComponent<Button>();
        btn_Bet_Plus = GameObject.Find("Bet_Plus_btn").GetComponent<Button>();
        btn_Max_bet = GameObject.Find("MAX_btn").GetComponent<Button>();
        btn_AutoSpin = GameObject.Find("DropDown").GetComponent<Button>();
        btn_Shop = GameObject.Find("Shop_btn").GetComponent<Button>();
        btn_PromoCode = GameObject.Find("PromoCode_btn").GetComponent<Button>();
        btn_Info = GameObject.Find("Info_btn").GetComponent<Button>();
        btn_Back = GameObject.Find("Back_btn").GetComponent<Button>();
        btn_Spin = GameObject.Find("Spin_btn").GetComponent<Button>();
        btn_AutoSpin_30_btn = GameObject.Find("AutoSpin_30_btn").GetComponent<Button>();
        btn_AutoSpin_20_btn = GameObject.Find("AutoSpin_20_btn").GetComponent<Button>();
        btn_AutoSpin_10_btn = GameObject.Find("AutoSpin_10_btn").GetComponent<Button>();
        btn_AutoSpin_5_btn = GameObject.Find("AutoSpin_5_btn").GetComponent<Button>();
    }

    public int Lines
    {
        get
        {
            return lines;
        }
        set
        {
            // Wraps around: with max_line 16, Lines++ at 16 gives 17 and lands on 1, and Lines--
            // at 1 gives 0 and lands on 16.
            if (value > max_line)
                lines = 1;
            else if (value <= 0)
                lines = max_line;
            else
                lines = value;
        }
    }

    public int Bet_Key
    {
        get
        {
            return bet_key;
        }
        set
        {
            // Same wrap as Lines: Bet_Plus at key 10 moves to key 1 (0.10), and Bet_Minus at key 1
            // moves to key 10 (50.0).
            if (value > max_bet_key)
                bet_key = 1;
            else if (value <= 0)
                bet_key = max_bet_key;
            else
                bet_key = value;
        }
    }

    public PlayElement GetPlayElement()
    {
        // The int overload excludes the upper bound, so any index from 0 to Count - 1 can come
        // back; an empty list makes the indexer throw.
        int rand = UnityEngine.Random.Range(0, playElements.Count);
        return playElements[rand];
    }

    public void HideLine()
    {
        foreach (Image l in LineHighlight)
        {
            l.gameObject.SetActive(false);
        }
    }

    public void HideLine(int id)
    {
        // Ids at or past Count only log an error; a negative id reaches the indexer, which throws.
        if (id < LineHighlight.Count)
        {
            LineHighlight[id].gameObject.SetActive(false);
        }
        else
            Debug.Log("HideLine(int id) ERROR");
    }

    public void ShowLine()
    {
        foreach (Image l in LineHighlight)
        {
            l.gameObject.SetActive(true);
        }
    }

    public void ShowLine(int id)
    {
        if (id < LineHighlight.Count)
        {
            LineHighlight[id].gameObject.SetActive(true);
        }
        else
            Debug.Log("ShowLine(int id) ERROR");
    }

    private string text_Bet;
    private string text_Lines;
    public string text_TotalBet;
    public string text_Win;
    public Text UI_Text_Lines;
    public Text UI_Text_Bet;
    public Text UI_Text_Total_Bet;
    public Text UI_Text_Win;
    public Text UI_Text_Balance;
    public Text UI_Text_AutoSpin;
    public GameObject Panel_Autospin;
    public void Line_Plus()
    {
        audioController.Play_Click_LeftRight();
        Lines++;
        UI_Text_Lines.text = text_Lines + Lines.ToString();
        // Total bet is Lines times the per-line stake, e.g. 16 lines at key 7 shows 160.
        UI_Text_Total_Bet.text = text_TotalBet + (Lines * Bets[Bet_Key]).ToString();
        StartCoroutine("ChangeLineCount", Lines);
    }

    public void Line_Minus()
    {
        audioController.Play_Click_LeftRight();
        Lines--;
        UI_Text_Lines.text = text_Lines + Lines.ToString();
        UI_Text_Total_Bet.text = text_TotalBet + (Lines * Bets[Bet_Key]).ToString();
        StartCoroutine("ChangeLineCount", Lines);
    }

    /// <summary>
    /// Clicks at 0 s and 0.5 s raise the counter to 2; the first wait ends at 1 s and leaves 1, so
    /// the lines stay lit, and the second at 1.5 s brings it to 0 and hides them.
    /// </summary>
    IEnumerator ChangeLineCount(int new_count)
    {
        // Clears the previous count first, so lowering the line count leaves no higher lines lit.
        HideLine();
        ShowLineCheck++;
        Debug.Log("ChangeLineCount(" + new_count + ")");
        for (int i = 0; i < new_count; ++i)
            ShowLine(i);
        yield return new WaitForSeconds(1);
        ShowLineCheck--;
        if (ShowLineCheck <= 0)
        {
            HideLine();
        }
    }

    public void Bet_Plus()
    {
        audioController.Play_Click_LeftRight();
        Bet_Key++;
        UI_Text_Bet.text = text_Bet + Bets[Bet_Key].ToString();
        UI_Text_Total_Bet.text = text_TotalBet + (Lines * Bets[Bet_Key]).ToString();
    }

    public void Bet_Minus()
    {
        audioController.Play_Click_LeftRight();
        Bet_Key--;
        UI_Text_Bet.text = text_Bet + Bets[Bet_Key].ToString();
        UI_Text_Total_Bet.text = text_TotalBet + (Lines * Bets[Bet_Key]).ToString();
    }

    public void BetAndLine_AtStart()
    {
        Lines = max_line;
        // Key 7 is 10.0 per line, so the start shows 16 lines and a total of 160.
        Bet_Key = 7;
        UI_Text_Lines.text = text_Lines + Lines.ToString();
        UI_Text_Bet.text = text_Bet + Bets[Bet_Key].ToString();
        UI_Text_Total_Bet.text = text_TotalBet + (Lines * Bets[Bet_Key]).ToString();
    }

    public void BetAndLine_Max()
    {
        Lines = max_line;
        // Sets both to their maxima, e.g. 16 lines at key 10 (50.0) for a total of 800.
        Bet_Key = max_bet_key;
        UI_Text_Lines.text = text_Lines + Lines.ToString();
        UI_Text_Bet.text = text_Bet + Bets[Bet_Key].ToString();
        UI_Text_Total_Bet.text = text_TotalBet + (Lines * Bets[Bet_Key]).ToString();
    }

    #region выпадающий список

    private Button btn_Line_Minus;
    private Button btn_Line_Plus;
    private Button btn_Bet_Minus;
    private Button btn_Bet_Plus;
    private Button btn_Max_bet;
    private Button btn_Shop;
    private Button btn_PromoCode;
    private Button btn_Info;
    private Button btn_Back;
    private Button btn_Bonus;
    private Button btn_Spin;
    private Button btn_AutoSpin_30_btn;
    private Button btn_AutoSpin_20_btn;
    private Button btn_AutoSpin_10_btn;
    private Button btn_AutoSpin_5_btn;
    public Button btn_AutoSpin;
    public void Cancel_Autospin()
    {
        isAutoSpin = false;
    }

    /// <summary>
    /// Calls made before Awake has filled the button fields throw on a null reference.
    /// </summary>
    public void InteractibleON()
    {
        btn_Line_Minus.interactable = true;
        btn_Line_Plus.interactable = true;
        btn_Bet_Minus.interactable = true;
        btn_Bet_Plus.interactable = true;
        btn_Max_bet.interactable = true;
        btn_AutoSpin.interactable = true;
        btn_Shop.interactable = true;
        btn_PromoCode.interactable = true;
        btn_Info.interactable = true;
        btn_Back.interactable = true;
        btn_Spin.interactable = true;
        btn_AutoSpin_30_btn.interactable = true;
        btn_AutoSpin_20_btn.interactable = true;
        btn_AutoSpin_10_btn.interactable = true;
        btn_AutoSpin_5_btn.interactable = true;
    }

    /// <summary>
    /// Mirror of InteractibleON, switching the same fifteen buttons off together.
    /// </summary>
    public void InteractibleOFF()
    {
        btn_Line_Minus.interactable = false;
        btn_Line_Plus.interactable = false;
        btn_Bet_Minus.interactable = false;
        btn_Bet_Plus.interactable = false;
        btn_Max_bet.interactable = false;
        btn_AutoSpin.interactable = false;
        btn_Shop.interactable = false;
        btn_PromoCode.interactable = false;
        btn_Info.interactable = false;
        btn_Back.interactable = false;
        btn_Spin.interactable = false;
        btn_AutoSpin_30_btn.interactable = false;
        btn_AutoSpin_20_btn.interactable = false;
        btn_AutoSpin_10_btn.interactable = false;
        btn_AutoSpin_5_btn.interactable = false;
    }

    #endregion
}
