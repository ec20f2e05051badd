/*
 * Polls Unity Ads every checkWaitingTime seconds. While OnRewardedShowtime has subscribers, it
 * raises that event when the "rewardedVideo" placement is ready and calls Advertisement.Initialize
 * when it is not. ShowRewardedAd plays that placement with HandleShowResult as callback, which
 * credits reward coins only for a finished view and then asks to resume. Muting audio and freezing
 * Time.timeScale happen only when usePauseOverride is set.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdShowtime : MonoBehaviour
{
    [Range(1f, 600f)]
    public float waitingTime;
    [Range(1f, 100f)]
    public float checkWaitingTime;
    public bool usePauseOverride = false;
    public decimal reward = 500;
    /// <summary>
    /// Static, so every AdShowtime instance shares it; it records the state PauseOverride last
    /// applied, and OnApplicationPause compares against it to skip repeated requests.
    /// </summary>
    private static bool _isPaused = false;
    private GameManager gameManager;
         
    public delegate void RewardedAdsReadyAction();

    public static event RewardedAdsReadyAction OnRewardedShowtime;

    void Start()
    {
        // Assigned in Start, after Awake has already begun the polling coroutine; only the reward
        // path reads it, and the chained GetComponent throws if no object named "Game Manager"
        // exists.
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        AdsManager.isRewardedVideoAdReady = false;
    }

    void Awake()
    {
        StartCoroutine("ShowtimeChecker");
    }

    public void ShowAd() // make simple ads
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log("revardedAd is ready");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void HandleShowResult(ShowResult result)
    {
        switch(result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                GiveRewardToUser();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown.");
                break;
        }
        // The ad has closed, so the game resumes if the override paused it.
        OnApplicationPause(false);
    }

    void OnApplicationPause(bool isPaused)
    {
        // Returns unless the override is on and the requested state differs from _isPaused, so the
        // resume call in HandleShowResult does nothing when nothing was paused.
        if (!usePauseOverride || isPaused == _isPaused)
        { 
            return;
        }
        if (isPaused)
        {
            Debug.Log("App was paused."); 
        }
        else
        {
            Debug.Log("App was resumed.");
        }
        if (usePauseOverride)
        {
            PauseOverride(isPaused);
        }
    }

    public static void PauseOverride(bool pause)
    {
        if (pause)
        {
            Debug.Log("Pause game while ad is shown.");
        }
        else
        {
            Debug.Log("Resume game after ad is closed.");
        }
        AudioListener.volume = pause ? 0f : 1f;        
        Time.timeScale = pause ? 0f : 1f;
        _isPaused = pause;
    }

    IEnumerator ShowtimeChecker() //делегирование энумератора чтоб проверить готовность рекламы в реал тайм режиме.
    {
        while (true)
        {
            if (OnRewardedShowtime != null)
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    OnRewardedShowtime();
                }
                else
                {
                    Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
                }
            }            
            yield return new WaitForSeconds(checkWaitingTime);
        }
    }

    void GiveRewardToUser()
    {
        gameManager.uiLogicScript.ShowCustomMessageUI("Reward", "You got " + reward + " coins!");
        // Parses the displayed balance with the current culture, adds reward and reformats it with
        // two decimals; with en-US, "1,000.00" plus 500 becomes "1,500.00", and that text is what
        // gets saved.
        gameManager.UI_Text_Balance.text = string.Format("{0:N}", Convert.ToDecimal(gameManager.UI_Text_Balance.text) + reward); 
        gameManager.serializableScript.Save(gameManager.UI_Text_Balance.text); 
    }
}
