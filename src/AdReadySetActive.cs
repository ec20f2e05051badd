/*
 * Shows objForShow on each rewarded-ad readiness event while this component is enabled and hides
 * it on those events while it is disabled; OnDestroy removes the hiding handler.
 */
using UnityEngine;

public class AdReadySetActive : MonoBehaviour
{
    public GameObject objForShow;

    private void OnEnable()
    {
        AdShowtime.OnRewardedShowtime += ShowButton;
        AdShowtime.OnRewardedShowtime -= HideButton;
    }

    private void OnDisable()
    {
        AdShowtime.OnRewardedShowtime -= ShowButton;
        AdShowtime.OnRewardedShowtime += HideButton;
    }

    private void OnDestroy()
    {
        AdShowtime.OnRewardedShowtime -= HideButton;
    }

    private void ShowButton() { objForShow.SetActive(true); }

    private void HideButton() { objForShow.SetActive(false); }
}
