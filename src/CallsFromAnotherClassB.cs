using UnityEngine;

public class CallsFromAnotherClassB : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Needs CallsFromAnotherClassA on this GameObject; otherwise GetComponent returns null and
		// the next line throws.
		var a = gameObject.GetComponent<CallsFromAnotherClassA>();
		a.ThisIsASharedMethod();
	}
}
