/*
 * Sizes the grid cells once at start so col by row cells fill the rect; 800 wide with 4 columns
 * gives 200.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicGrid : MonoBehaviour {

    public int col;
    public int row;

	// Use this for initialization
	void Start () {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        GridLayoutGroup glg = gameObject.GetComponent<GridLayoutGroup>();
        glg.cellSize = new Vector2(rt.rect.width / col, rt.rect.height / row);
	}
}
