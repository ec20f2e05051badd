using UnityEngine;

public class CallsFromAnotherClassC : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A third caller of A's shared method; needs an A component on this GameObject.
		var a = gameObject.GetComponent<CallsFromAnotherClassA>();
		a.ThisIsASharedMethod();
	}
}
