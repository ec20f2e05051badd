/*
 * On each OnGUI pass, asks BenchyRuntime to draw the ExportPath widget at Location with
 * DetailStyle; Start does nothing.
 */
using UnityEngine;

public class BenchyExportPathWidget : MonoBehaviour
{
	public BenchyRuntime.Location Location;
	public GUIStyle DetailStyle;

	[NeverProfileMethod]
    void Start ()
	{
	}

	[NeverProfileMethod]
    void OnGUI ()
	{
		BenchyRuntime.RenderWidget(Location, BenchyRuntime.WidgetType.ExportPath, null, DetailStyle);
	}
}
