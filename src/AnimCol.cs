/*
 * Shifts a column's cell contents down one slot per step, like a spinning reel. Start gathers the
 * column's extra cell and its first three cells into a four-slot list. StepMove passes element and
 * sprite from each slot to the next and refills the top. The fake cell is shown on the first step
 * after start or after HideFakeCell.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class AnimCol : MonoBehaviour {

	public GameObject ColumnObj;
	public Image fake_cell;

	private List<CellScript> columnCollectObjects;
	private GameManager gameManager;
	private bool isFirst = true;

	void Start()
	{
		gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        columnCollectObjects = new List<CellScript>();
        // Slot 0 is the extra cell that feeds new content down into slots 1 to 3.
        columnCollectObjects.Add(ColumnObj.GetComponent<ColumnScript>().additionalCell);
        columnCollectObjects.Add(ColumnObj.GetComponent<ColumnScript>().cellCollection[0]);
        columnCollectObjects.Add(ColumnObj.GetComponent<ColumnScript>().cellCollection[1]);
        columnCollectObjects.Add(ColumnObj.GetComponent<ColumnScript>().cellCollection[2]);
    }


    public void StepMove (int milisecond) 
	{
		if (isFirst) {
			ShowFakeCell ();
			isFirst = false;
		}
		// Copies run bottom-up so each slot reads its neighbour before that neighbour is
		// overwritten; slot 3 gets slot 2's old value.
		columnCollectObjects [3].playElement = columnCollectObjects [2].playElement;
		columnCollectObjects [3].image.sprite = columnCollectObjects [2].image.sprite;

		columnCollectObjects [2].playElement = columnCollectObjects [1].playElement;
		columnCollectObjects [2].image.sprite = columnCollectObjects [1].image.sprite;

		columnCollectObjects [1].playElement = columnCollectObjects [0].playElement;
		columnCollectObjects [1].image.sprite = columnCollectObjects [0].image.sprite;

        // Slot 0 is refilled only after its old value has moved to slot 1.
        columnCollectObjects[0].Generate();
    }

	public void ForEndSpin()
	{
		gameManager.audioController.Play_SpinEnd ();
	}

	public void HideFakeCell()
	{
		fake_cell.enabled = false;
		// Re-arms the flag so the next StepMove shows the fake cell again.
		isFirst = true;
	}

	public void ShowFakeCell()
	{
		fake_cell.enabled = true;
	}
}
