/*
 * Each physics step stores whether the "rewardedVideo" placement is ready in the shared static
 * flag. Only when that differs from changeStatus does it switch every object in adsContainerUI on
 * or off and set every listed button's interactable to match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{    
    /// <summary>
    /// Static and shared; AdShowtime.Start resets it to false, and the next FixedUpdate of any
    /// AdsManager overwrites it.
    /// </summary>
    public static bool isRewardedVideoAdReady;
    /// <summary>
    /// The state this instance last applied to its own buttons.
    /// </summary>
    public bool changeStatus;
    [Header("Watch rewarded video object with button")]
    [Tooltip("collection setActive")]
    public List<GameObject> adsContainerUI;
    [Tooltip("collection Interactable")]
    public List<Button> adsContainerInteractableUI;

    private void FixedUpdate()
    {
        isRewardedVideoAdReady = Advertisement.IsReady("rewardedVideo");
        if (isRewardedVideoAdReady)
        {
            // Edge-triggered: starting from changeStatus false, the first ready step enables
            // everything, and later ready steps do nothing until a not-ready step reverses it.
            if (!changeStatus)
            {
                changeStatus = true;
                foreach (var object_ in adsContainerUI)
                {
                    object_.SetActive(true);
                }
                foreach (var object_ in adsContainerInteractableUI)
                {
                    object_.interactable = true;
                }
            }
        }
        else
        {
            if (changeStatus)
            {
                changeStatus = false;
                foreach (var object_ in adsContainerUI)
                {
                    object_.SetActive(false);
                }
                foreach (var object_ in adsContainerInteractableUI)
                {
                    object_.interactable = false;
                }
            }

        }
    }
}
