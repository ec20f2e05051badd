using UnityEngine;

public class CallsFromAnotherClassA : MonoBehaviour
{
	int counter = 0;

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Fires once every 101 frames; the very first call comes on frame 102.
		if (counter > 100)
		{
			counter = 0;
			this.ThisIsASharedMethod();
		}
		counter = counter + 1;
	}

	public void ThisIsASharedMethod()
	{
		float a1 = 7.181515f;
		double d1 = Mathf.Sqrt(a1);
		d1 = d1 + 0.99f;
	}
}
