/*
 * On start, fires the Show trigger on gameOverMenuAnimator and logs it, but only when one is
 * assigned.
 */
using UnityEngine;

public class SampleControl : MonoBehaviour {

    public Animator gameOverMenuAnimator;

    void Start()
    {
        if (gameOverMenuAnimator)
        {
            gameOverMenuAnimator.SetTrigger("Show");
            Debug.Log("Game Over Menu Show");
        }
    }
}
