using UnityEngine;
using System.Diagnostics;

public class OverviewExample : MonoBehaviour
{
	Stopwatch sw;

	// Use this for initialization
	[NeverProfileMethod]
	void Start ()
	{
		// Restarted only by the 35 s branch; the 2 s branch leaves it running.
		sw = new Stopwatch();
		sw.Start();
	}
	
	// Update is called once per frame
	[NeverProfileMethod]
	void Update()
	{
		// automatically turn runtime off and on
		if (sw.Elapsed.TotalSeconds > 2 && sw.IsRunning && !Benchy.Benchy.Benchmark)
		{
			BenchyRuntime.ToggleRuntime();
		}

		if (sw.Elapsed.TotalSeconds > 35 && Benchy.Benchy.Benchmark)
		{
			BenchyRuntime.ToggleRuntime();
			sw.Reset();
			sw.Start();
		}
	}
}
