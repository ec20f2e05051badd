/*
 * On each OnGUI pass, asks BenchyRuntime to draw the Overview widget at Location, using both
 * HeadingStyle and DetailStyle.
 */
using UnityEngine;

public class BenchyOverviewWidget : MonoBehaviour
{
	public BenchyRuntime.Location Location;
	public GUIStyle HeadingStyle;
	public GUIStyle DetailStyle;

	[NeverProfileMethod]
	void OnGUI ()
	{
		BenchyRuntime.RenderWidget(Location, BenchyRuntime.WidgetType.Overview, HeadingStyle, DetailStyle);
	}
}
