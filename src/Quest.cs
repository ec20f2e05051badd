using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// A single quest keeps its progress count, its goal, its reward and the slider and button that
/// show it. It saves its progress under questName each time the count changes.
/// </summary>
public class Quest
{
    //-------------------------------------------------
    // PUBLIC FIELDS
    //-------------------------------------------------
    public decimal reward;          // Quest reward value
    public string questName;        // Quest name
    public Button rewardedBtn;      // Quest completeness button rewarding
    public int current;             // Quest progress
    public int goal;                // Quest goals to complete
    public Slider progress;         // Progress bar UI indication
    bool isShowNotification;        // Listener has been changed?
    //--------- L----e---n----d--------------//



    //------------------------------------------------
    // CONSTRUCTOR
    //------------------------------------------------
    public Quest(decimal _reward, string _questName, Button _rewardedBtn, int _current, int _goal, Slider _progress)
    {
        reward = _reward;
        questName = _questName;
        rewardedBtn = _rewardedBtn;
        current = _current;
        goal = _goal;
        progress = _progress;
        isShowNotification = false;

        // The claim handler pays out before RestartQuest sets current back to 0, so the full
        // reward is always given. The CheckQuest that follows then locks the button again.
        rewardedBtn.onClick.AddListener(() => { // Adds event on button to claim the reward
            GiveQuestRewardToUser(reward); // Gives a reward
            CustomAnalytics._QuestDone(questName); // Quest done analytics
            RestartQuest(); // Restarts quest
            CheckQuest(); // Call the complete quest indication
        });

        // Running this in the constructor restores the UI from saved progress, so a quest
        // completed in an earlier session shows as claimable straight away.
        CheckQuest();
    }
    //--------- L----e---n----d--------------//


    //-------------------------------------------------
    // VALIDATE CHECK : CHECK STATUS OF THE QUEST
    //-------------------------------------------------
    public bool CheckQuest()
    {
        if(current >= goal)
        {
            QuestCompleted();
            return true;
        }
        else
        {
            // Both values are converted to float so the ratio is not cut down by integer division;
            // for example, 45 of 90 gives 0.5. CheckQuest only reaches this line when current is
            // below goal, so the slider shows less than 1 here.
            float currProgressStatus = System.Convert.ToSingle(current) / System.Convert.ToSingle(goal);
            progress.value = currProgressStatus;     // Progress bar indication

            rewardedBtn.interactable = false;        // Swithcing of button interactivity
        }
        
        return false;
    }
    //--------- L----e---n----d--------------//


    //-------------------------------------------------
    // QUEST PROGRESS COUNTER
    //-------------------------------------------------
    public void CountQuestProggres()
    {
        // The count is clamped at goal, so repeated events after completion leave it at goal. For
        // example, with goal 3 a count of 2 becomes 3, and a count of 3 stays 3.
        current = (current >= goal) ? current = goal : current = current + 1;

        // After the clamp this condition always holds, so progress is saved and checked on every
        // call.
        if(current <= goal)
        {
            // Saving status process
            QuestManagerHelper.gameManager.serializableScript.SaveIntVariable(questName, current);

            // Checking status for save accuracy -- needs to be here
            this.CheckQuest();
        }
    }
    //--------- L----e---n----d--------------//

    //-------------------------------------------------
    // AWARD THE USER
    //-------------------------------------------------
    void GiveQuestRewardToUser(decimal _reward)
    {
        // The balance lives as formatted text, so it is parsed, increased and written back in N
        // format. Parsing depends on the current culture reading back what N wrote.
        QuestManagerHelper.gameManager.UI_Text_Balance.text = string.Format("{0:N}", (System.Convert.ToDecimal(QuestManagerHelper.gameManager.UI_Text_Balance.text) + _reward));
        QuestManagerHelper.gameManager.serializableScript.Save(QuestManagerHelper.gameManager.UI_Text_Balance.text);
    }
    //--------- L----e---n----d--------------//


    //-------------------------------------------------
    // QUEST COMPLETION BEHAVIOUR
    //-------------------------------------------------
    public void QuestCompleted()
    {
        // Show notification
        if(!isShowNotification)
        {
            // The flag makes sure each quest adds at most one to the shared listener count,
            // however often CheckQuest runs while the quest is complete. RestartQuest takes that
            // one back off.
            isShowNotification = true;
            QuestManagerHelper.questReadyCompleteListeners = QuestManagerHelper.questReadyCompleteListeners + 1;
        }

        // Show Icon in Menu
        if (!QuestManagerHelper.questComletedNotification.activeInHierarchy)
        {
            QuestManagerHelper.questComletedNotification.SetActive(true);
        }

        // Progress bar indication
        progress.value = 1f;

        // Swithcing of button interactivity
        rewardedBtn.interactable = true;

        // Completes the QuestDone Quest
        if (questName != "QuestDone_100")
        {
            // Complets Done Quest
            QuestsLogic.QuestStatusChange("QuestDone_100");
        }
    }
    //--------- L----e---n----d--------------//

    //-------------------------------------------------
    // QUEST RESTART
    //-------------------------------------------------
    private void RestartQuest()
    {
        // Restarts quest
        current = 0;

        // No-listening status 
        isShowNotification = false;

        // Overall listener >> Minus 1
        QuestManagerHelper.questReadyCompleteListeners = (QuestManagerHelper.questReadyCompleteListeners > 0) ? QuestManagerHelper.questReadyCompleteListeners = QuestManagerHelper.questReadyCompleteListeners - 1 : QuestManagerHelper.questReadyCompleteListeners = 0;

        // Hides at zero point of total listeners in questsLogic.cs
        if (QuestManagerHelper.questReadyCompleteListeners == 0)
        {
            QuestManagerHelper.questComletedNotification.SetActive(false);
        }

        // Cleaning process for this fresh quest
        QuestManagerHelper.gameManager.serializableScript.SaveIntVariable(questName, current);
    }
    //--------- L----e---n----d--------------//
}
