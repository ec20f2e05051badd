/*
 * On each OnGUI pass, asks BenchyRuntime to draw its Benchmark widget at Location with DetailStyle
 * and no heading style.
 */
using UnityEngine;

public class BenchyBenchmarkWidget : MonoBehaviour
{
	public BenchyRuntime.Location Location;
    public GUIStyle DetailStyle;

	[NeverProfileMethod]
	void OnGUI ()
	{
		BenchyRuntime.RenderWidget(Location, BenchyRuntime.WidgetType.Benchmark, null, DetailStyle);
	}
}
