using UnityEngine;
using System.Diagnostics;

public class BenchmarkExample : MonoBehaviour
{
	Stopwatch sw;

	// Use this for initialization
	[NeverProfileMethod]
	void Start ()
	{
		sw = new Stopwatch();
		sw.Start();
	}
	
	// Update is called once per frame
	[NeverProfileMethod]
	void Update()
	{
		// automatically turn benchmark off and on
		if (sw.Elapsed.TotalSeconds > 3 && sw.IsRunning && !Benchy.Benchy.Benchmark)
		{
			// Phases alternate: off for just over 3 s, then on for just over 15 s. Each switch
			// restarts the stopwatch.
			BenchyRuntime.ResetBenchmark();
			BenchyRuntime.ToggleBenchmark();
			sw.Reset();
			sw.Start();
		}

		if (sw.Elapsed.TotalSeconds > 15 && Benchy.Benchy.Benchmark)
		{
			BenchyRuntime.ToggleBenchmark();
			sw.Reset();
			sw.Start();
		}
	}
}
