/*
 * Scrolls two containers downward without end: each gets countSpawnObj random children at start,
 * and whenever one descends to parObj's starting height the other is moved back to revObj's
 * starting position. status remembers which jump fired last, so it does not repeat every frame
 * while its condition stays true.
 */
using UnityEngine;

public class ParallaxMoving : MonoBehaviour {
    [Range(10, 100)]
    public int countSpawnObj = 20;
    [Range(0, 1000)]
    public float speed;
    public GameObject[] objMovingCollection;

    private Vector3 parStart;
    private Vector3 revObjStart;
    public GameObject parObj;
    public GameObject revObj;


    int status;

	// Use this for initialization
	void Start () {
        parStart = parObj.transform.position;
        revObjStart = revObj.transform.position;

        FillParentObj(parObj);
        FillParentObj(revObj);
    }
	
	// Update is called once per frame
	void Update () {
        // Translate works in local space and moves speed units per second, e.g. 100 moves 100
        // units down each second.
        parObj.transform.Translate(new Vector2(0, -speed) * Time.deltaTime);
        revObj.transform.Translate(new Vector2(0, -speed) * Time.deltaTime);

        if (revObj.transform.position.y <= parStart.y && status != 1)
        {
            parObj.transform.position = revObjStart;
            status = 1;
        }
        if (parObj.transform.position.y <= parStart.y && status != 2)
        {
            revObj.transform.position = revObjStart;
            status = 2;
        }
    }

    void FillParentObj(GameObject objForFill)
    {
        for (int i = 0; i < countSpawnObj; ++i)
        {
            // The int Range excludes 14, giving indices 0 to 13, so objMovingCollection needs at
            // least 14 entries.
            int index = UnityEngine.Random.Range(0, 14);
            GameObject GO = Instantiate(objMovingCollection[index], Vector3.zero, Quaternion.identity);
            GO.transform.SetParent(objForFill.transform);
            GO.transform.localPosition = Vector3.zero;
            GO.transform.localScale = new Vector3(1, 1, 0);
            GO.name += i.ToString();
        }
    }
}
