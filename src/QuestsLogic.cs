/*
 * Creates every quest at scene start and sends named progress events to them. Awake fills the
 * static QuestManagerHelper fields, then InitializeAllQuests builds each Quest with its saved
 * progress, so those fields must be set first. The Quest constructor runs CheckQuest, and for a
 * quest already at its goal that reaches the notification object, the listener counter and
 * QuestStatusChange. QuestStatusChange finds a quest by a fixed list index, so its switch and the
 * order of the Add calls act as one table and must change together. WinLine1To16 and
 * QuestPurchaseCount turn game events into quest names and pass them on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestsLogic : MonoBehaviour
{
    //-------------------------------------------------
    // ON QUEST REWARD EVENT LOGIC
    //-------------------------------------------------
    public static List<Quest> questColl = new List<Quest>();          // Collection of all quests

    /// <summary>
    /// Subscribers are called through QuestRewardisReady; nothing else in this class raises the
    /// event.
    /// </summary>
    public delegate void QuestsAction();            // Event on reward quest logic
    public static event QuestsAction OnQuestReward_isReady;
    // END on quest reward event logic

    //-------------------------------------------------
    // BUTTONS LINKING AND HEADER
    //-------------------------------------------------
    [Header("Quest completed notification")]
    [Tooltip("Notification object")]
    public GameObject questReadyComplete;

    /// <summary>
    /// Each button is paired with the slider of the same quest below, and both are passed to one
    /// Quest. The Quest constructor adds a click listener to the button, so an unassigned button
    /// throws there and stops the remaining quests from being built.
    /// </summary>
    [Header("Fruit quests buttons")]
    [Tooltip("Cherry_100")]          public Button cherryQuest_btn;          // 100->1
    [Tooltip("Orange_90")]           public Button orangeQuest_btn;          // 90->2
    [Tooltip("Watermelon_80")]       public Button watermelonQuest_btn;      // 80->3
    [Tooltip("Pineapple_70")]        public Button pineAppleQuest_btn;       // 70->4
    [Tooltip("Banana_60")]           public Button bananaQuest_btn;          // 60->5
    [Tooltip("Strawberry_50")]       public Button strawberryQuest_btn;      // 50->6
    [Tooltip("Apple_40")]            public Button appleQuest_btn;           // 40->7
    [Tooltip("Grape_30")]            public Button grapeQuest_btn;           // 30->8
    [Tooltip("Kiwi_20")]             public Button kiwiQuest_btn;            // 20->9
    [Tooltip("Pear_10")]             public Button pearQuest_btn;            // 10->10

    [Header("Fruit quests progress slider")]
    [Tooltip("Cherry_100")]          public Slider cherryQuest_progress;     // 100->1
    [Tooltip("Orange_90")]           public Slider orangeQuest_progress;     // 90->2
    [Tooltip("Watermelon_80")]       public Slider watermelonQuest_progress; // 80->3
    [Tooltip("Pineapple_70")]        public Slider pineAppleQuest_progress;  // 70->4
    [Tooltip("Banana_60")]           public Slider bananaQuest_progress;     // 60->5
    [Tooltip("Strawberry_50")]       public Slider strawberryQuest_progress; // 50->6
    [Tooltip("Apple_40")]            public Slider appleQuest_progress;      // 40->7
    [Tooltip("Grape_30")]            public Slider grapeQuest_progress;      // 30->8
    [Tooltip("Kiwi_20")]             public Slider kiwiQuest_progress;       // 20->9
    [Tooltip("Pear_10")]             public Slider pearQuest_progress;       // 10->10

    /// <summary>
    /// QuestDone_100 is listed among the special quests, but it is the first quest built and sits
    /// at list index 0.
    /// </summary>
    [Header("Special quests buttons")]
    [Tooltip("SpinClick_100")]       public Button spinClickQuest_btn;       // 100->11
    [Tooltip("QuestDone_100")]       public Button questDone_btn;            // 100->12
    [Tooltip("PurchaseQuest_1")]     public Button questPurchase_btn;        // 1->13
    [Tooltip("AutospinClick_100")]   public Button autospinClickQuest_btn;   // 100->14
    [Tooltip("LevelUp_3")]           public Button lvlUp3Quest_btn;          // 3->15
    [Tooltip("WinLine1To4_100")]     public Button line1To4WinQuest_btn;     // 100->16
    [Tooltip("WinLine5To8_100")]     public Button line5To8WinQuest_btn;     // 100->17
    [Tooltip("WinLine9To12_100")]    public Button line9To12WinQuest_btn;    // 100->18
    [Tooltip("WinLine13To16_100")]   public Button line13To16WinQuest_btn;   // 100->19

    [Header("Special quests progress slider")]
    [Tooltip("SpinClick_100")]       public Slider spinClickQuest_progress;   // 100->11
    [Tooltip("QuestDone_100")]       public Slider questDone_progress;        // 100->12
    [Tooltip("PurchaseQuest_1")]     public Slider questPurchase_progress;    // 1->13
    [Tooltip("AutospinClick_100")]   public Slider autospinClickQuest_progress;// 100->14
    [Tooltip("LevelUp_3")]           public Slider lvlUp3Quest_progress;      // 3->15
    [Tooltip("WinLine1To4_100")]     public Slider line1To4WinQuest_progress; // 100->16
    [Tooltip("WinLine5To8_100")]     public Slider line5To8WinQuest_progress; // 100->17
    [Tooltip("WinLine9To12_100")]    public Slider line9To12WinQuest_progress;// 100->18
    [Tooltip("WinLine13To16_100")]   public Slider line13To16WinQuest_progress;// 100->19


    //##################### ! ! ! Start of main logic ! ! ! ######################
    void Awake()
    {
        // This must run before InitializeAllQuests, because checkQuestStatus reads saved progress
        // through this game manager. Find returns null when no object has exactly this name, and
        // the GetComponent call then fails.
        QuestManagerHelper.gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        // The counter is static, so it is reset here rather than carrying counts from an earlier
        // scene load. Each quest already at its goal adds one while it is constructed. For
        // example, if saved progress completes Pear_10 and Kiwi_20 and nothing else, the count is
        // 2 and the notification stays visible until both are claimed.
        QuestManagerHelper.questReadyCompleteListeners = 0;
        // Set before the quests are built, since QuestCompleted reads activeInHierarchy on this
        // object for any quest loaded at its goal.
        QuestManagerHelper.questComletedNotification = questReadyComplete;
        // The quest list is static too, so a new scene load builds it afresh.
        questColl.Clear();

        // Initializing all Quests Logic
        InitializeAllQuests();
    }
    //##################### ! ! ! End of main logic ! ! ! ######################


    // Quest is Ready event on Completed on User side
    public static void QuestRewardisReady()
    {
        // Invoking an event with no subscribers would throw a NullReferenceException.
        if(OnQuestReward_isReady != null)
        {
            OnQuestReward_isReady();
        }
    }

    public bool InitializeAllQuests()
    {
        // QuestDone_100 must be added first. Any later quest loaded at its goal calls
        // QuestStatusChange("QuestDone_100") from its constructor, and that reads questColl[0].
        // The arguments are reward, name (also the save key), button, saved progress, goal and
        // slider.
        questColl.Add(new Quest(1000M, "QuestDone_100", questDone_btn, checkQuestStatus("QuestDone_100"), 100, questDone_progress));

        // These fruit quests take indices 1 to 10 in this order, matching the fruit cases in
        // QuestStatusChange.
        questColl.Add(new Quest(1000M, "Cherry_100", cherryQuest_btn, checkQuestStatus("Cherry_100"), 100, cherryQuest_progress));
        questColl.Add(new Quest(900M, "Orange_90", orangeQuest_btn, checkQuestStatus("Orange_90"), 90, orangeQuest_progress));
        questColl.Add(new Quest(800M, "Watermelon_80", watermelonQuest_btn, checkQuestStatus("Watermelon_80"), 80, watermelonQuest_progress));
        questColl.Add(new Quest(700M, "Pineapple_70", pineAppleQuest_btn, checkQuestStatus("Pineapple_70"), 70, pineAppleQuest_progress));
        questColl.Add(new Quest(600M, "Banana_60", bananaQuest_btn, checkQuestStatus("Banana_60"), 60, bananaQuest_progress));
        questColl.Add(new Quest(500M, "Strawberry_50", strawberryQuest_btn, checkQuestStatus("Strawberry_50"), 50, strawberryQuest_progress));
        questColl.Add(new Quest(400M, "Apple_40", appleQuest_btn, checkQuestStatus("Apple_40"), 40, appleQuest_progress));
        questColl.Add(new Quest(300M, "Grape_30", grapeQuest_btn, checkQuestStatus("Grape_30"), 30, grapeQuest_progress));
        questColl.Add(new Quest(200M, "Kiwi_20", kiwiQuest_btn, checkQuestStatus("Kiwi_20"), 20, kiwiQuest_progress));
        questColl.Add(new Quest(100M, "Pear_10", pearQuest_btn, checkQuestStatus("Pear_10"), 10, pearQuest_progress));

        // The special quests continue at indices 11 to 18. Reorder these lines only together with
        // the switch in QuestStatusChange.
        questColl.Add(new Quest(100M, "SpinClick_100", spinClickQuest_btn, checkQuestStatus("SpinClick_100"), 100, spinClickQuest_progress));
        // With a goal of 1, a single QuestPurchaseCount completes this quest.
        questColl.Add(new Quest(2500M, "PurchaseQuest_1", questPurchase_btn, checkQuestStatus("PurchaseQuest_1"), 1, questPurchase_progress));
        questColl.Add(new Quest(100M, "AutospinClick_100", autospinClickQuest_btn, checkQuestStatus("AutospinClick_100"), 100, autospinClickQuest_progress));
        questColl.Add(new Quest(1000M, "LevelUp_3", lvlUp3Quest_btn, checkQuestStatus("LevelUp_3"), 3, lvlUp3Quest_progress));
        questColl.Add(new Quest(100M, "WinLine1To4_100", line1To4WinQuest_btn, checkQuestStatus("WinLine1To4_100"), 100, line1To4WinQuest_progress));
        questColl.Add(new Quest(150M, "WinLine5To8_100", line5To8WinQuest_btn, checkQuestStatus("WinLine5To8_100"), 100, line5To8WinQuest_progress));
        questColl.Add(new Quest(250M, "WinLine9To12_100", line9To12WinQuest_btn, checkQuestStatus("WinLine9To12_100"), 100, line9To12WinQuest_progress));
        questColl.Add(new Quest(500M, "WinLine13To16_100", line13To16WinQuest_btn, checkQuestStatus("WinLine13To16_100"), 100, line13To16WinQuest_progress));

        // Always returns true; nothing in this file reads the result.
        return true;
    }
    
    // Static method for quest status changing variable
    public static void QuestStatusChange(string _questName)
    {
        // Each name maps to the index fixed by the Add order, so "Orange_90", the third Add, is
        // index 2. QuestDone_100 is reached from QuestCompleted each time CheckQuest finds another
        // quest at its goal, which includes loading and extra progress past a goal. Its guard
        // stops counting once index 0 reaches its goal, so a finished QuestDone is not saved and
        // completed again on every such call.
        switch(_questName)
        {
            //############################################### TOTAL NUMBER OF QUESTS #######################################################
            case "QuestDone_100": // Done quests is done. Set it up after any quest.
                // Check for self-listen
                if(questColl[0].current < questColl[0].goal)
                    questColl[0].CountQuestProggres();
                break;
            // Fruits quests
            case "Cherry_100":
                // CountQuestProggres keeps current at or below goal, saves it under the quest name
                // and refreshes the slider and the button.
                questColl[1].CountQuestProggres();
                break;
            case "Orange_90":
                questColl[2].CountQuestProggres();
                break;
            case "Watermelon_80":
                questColl[3].CountQuestProggres();
                break;
            case "Pineapple_70":
                questColl[4].CountQuestProggres();
                break;
            case "Banana_60":
                questColl[5].CountQuestProggres();
                break;
            case "Strawberry_50":
                questColl[6].CountQuestProggres();
                break;
            case "Apple_40":
                questColl[7].CountQuestProggres();
                break;
            case "Grape_30":
                questColl[8].CountQuestProggres();
                break;
            case "Kiwi_20":
                questColl[9].CountQuestProggres();
                break;
            case "Pear_10":
                questColl[10].CountQuestProggres();
                break;
            // Special quests
            case "SpinClick_100":
                // Special quests start at index 11 because QuestDone_100 already took index 0.
                questColl[11].CountQuestProggres();
                break;
            case "PurchaseQuest_1":
                questColl[12].CountQuestProggres();
                break;
            case "AutospinClick_100":
                questColl[13].CountQuestProggres();
                break;
            case "LevelUp_3":
                questColl[14].CountQuestProggres();
                break;
            case "WinLine1To4_100":
                questColl[15].CountQuestProggres();
                break;
            case "WinLine5To8_100":
                questColl[16].CountQuestProggres();
                break;
            case "WinLine9To12_100":
                questColl[17].CountQuestProggres();
                break;
            case "WinLine13To16_100":
                questColl[18].CountQuestProggres();
                break;
            // A name with no case is only logged, so a misspelled name changes no progress.
            default:
                Debug.Log("Quest is not found");
                break;
        }
    }

    // For UI-once event change
    public static void QuestPurchaseCount()
    {
        // Purchase bookkeeping runs first, then the one-step purchase quest counts up.
        QuestManagerHelper.gameManager.serializableScript.PurchaseSuccesful();
        QuestStatusChange("PurchaseQuest_1");
    }
    // For special UI button inspector event change
    public void ClickQuestStatusChange(string _questName)
    {
        // Calls function of quest challenge handling
        QuestStatusChange(_questName);
    }
    // For checking quest status from serializeclass - not for changing
    public int checkQuestStatus(string _questName)
    {
        // Reads saved progress under the quest name, the same key that CountQuestProggres and
        // RestartQuest write.
        return QuestManagerHelper.gameManager.serializableScript.LoadIntVariable(_questName);
    }


    // Call in UILogic ! ! !
    public static void WinLine1To16(int lineIndex)
    {
        /* Check the case of all lines 1 to 16 and their reward + save it in serialize slot */
        if (lineIndex >= 0)
        {
            // lineIndex is zero-based: indices 0 to 3 count for WinLine1To4_100, so a win on index
            // 5 counts for WinLine5To8_100. Indices of 16 and above fall to default and are
            // ignored without a log, unlike negative ones.
            switch (lineIndex)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    QuestStatusChange("WinLine1To4_100");
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    QuestStatusChange("WinLine5To8_100");
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    QuestStatusChange("WinLine9To12_100");
                    break;
                case 12:
                case 13:
                case 14:
                case 15:
                    QuestStatusChange("WinLine13To16_100");
                    break;
                default:
                    break;
            }
        }
        else
            Debug.Log("WinLine1To16(): Line id is not supported");
    }
}
