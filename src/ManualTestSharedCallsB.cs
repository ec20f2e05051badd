using UnityEngine;

public class ManualTestSharedCallsB : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	[NeverProfileMethod]
	void Update ()
	{
		// Bracketed by Begin/End; needs ManualTestSharedCallsA on this GameObject or GetComponent
		// returns null.
		Benchy.Benchy.Begin("");
		var a = gameObject.GetComponent<ManualTestSharedCallsA>();
		a.ThisIsASharedMethod();
		Benchy.Benchy.End("");
	}
}
