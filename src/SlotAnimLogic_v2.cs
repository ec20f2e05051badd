using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spins the reels: each column steps its symbols down, later columns for longer, and stops with
/// the spin-end sound. isAnimating stays set until the last column stops; DeckScript waits on it.
/// </summary>
public class SlotAnimLogic_v2 : MonoBehaviour
{
    public List<AnimCol> animColumns;
    [Tooltip("Steps of the first column")]
    public int stepCount = 10;
    [Tooltip("Extra steps of each later column")]
    public int stepCountAdd = 5;
    [Range(0.01f, 0.5f)]
    public float stepDelay = 0.05f;

    GameManager gameManager;

    void Start()
    {
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
    }

    public void SlotAnimation()
    {
        gameManager.isAnimating = true;
        gameManager.audioController.Play_SpinLoop();
        gameManager.uiLogicScript.ShowSlotAnimItem();
        StartCoroutine(SpinColumns());
    }

    IEnumerator SpinColumns()
    {
        int lastStep = stepCount + stepCountAdd * (animColumns.Count - 1);
        for (int step = 1; step <= lastStep; step++)
        {
            for (int i = 0; i < animColumns.Count; i++)
            {
                int columnSteps = stepCount + stepCountAdd * i;
                if (step <= columnSteps)
                    animColumns[i].StepMove((int)(stepDelay * 1000));
                if (step == columnSteps)
                {
                    animColumns[i].ForEndSpin();
                    animColumns[i].HideFakeCell();
                }
            }
            yield return new WaitForSeconds(stepDelay);
        }
        gameManager.uiLogicScript.HideSlotAnimItem();
        gameManager.isAnimating = false;
    }
}
