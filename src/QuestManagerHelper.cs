using UnityEngine;

/// <summary>
/// Quest state shared by every Quest: the game manager, how many finished quests wait for their
/// reward, and the menu icon that tells of them. QuestsLogic sets all three in Awake.
/// </summary>
public static class QuestManagerHelper
{
    public static GameManager gameManager;
    public static int questReadyCompleteListeners;
    public static GameObject questComletedNotification;
}
