/*
 * Update and ThisIsASharedMethod wrap their bodies in Benchy Begin/End with an empty label. Update
 * calls the shared method on the 102nd frame and then every 101st.
 */
using UnityEngine;

public class ManualTestSharedCallsA : MonoBehaviour
{
	int counter = 0;

	// Use this for initialization
	void Start ()
	{	
	}

	// Update is called once per frame
	[NeverProfileMethod]
	void Update ()
	{
		Benchy.Benchy.Begin("");
		// The counter reaches 101 on the 102nd frame, resets to 0, then is incremented to 1, so
		// later calls come 101 frames apart.
		if (counter > 100)
		{
			counter = 0;
			this.ThisIsASharedMethod();
		}
		counter = counter + 1;
		Benchy.Benchy.End("");
	}

	[NeverProfileMethod]
	public void ThisIsASharedMethod()
	{
		Benchy.Benchy.Begin("");
		float a1 = 7.181515f;
		double d1 = Mathf.Sqrt(a1);
		d1 = d1 + 0.99f;
		Benchy.Benchy.End("");
	}
}
