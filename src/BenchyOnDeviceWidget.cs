/*
 * On each OnGUI pass, asks BenchyRuntime to draw the OnDevice widget at Location with DetailStyle
 * and no heading.
 */
using UnityEngine;

public class BenchyOnDeviceWidget : MonoBehaviour
{
	public BenchyRuntime.Location Location;
	public GUIStyle DetailStyle;

	[NeverProfileMethod]
	void OnGUI ()
	{
		BenchyRuntime.RenderWidget(Location, BenchyRuntime.WidgetType.OnDevice, null, DetailStyle);
	}
}
