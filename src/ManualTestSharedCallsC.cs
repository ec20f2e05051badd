using UnityEngine;

public class ManualTestSharedCallsC : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	[NeverProfileMethod]
	void Update ()
	{
		// Same as B: another caller of A's shared method, wrapped in its own pair.
		Benchy.Benchy.Begin("");
		var a = gameObject.GetComponent<ManualTestSharedCallsA>();
		a.ThisIsASharedMethod();
		Benchy.Benchy.End("");
	}
}
