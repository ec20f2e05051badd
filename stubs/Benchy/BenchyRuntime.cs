// Stand-in written for this project: runtime controls and on-screen widgets of the "Benchy"
// profiler stand-in (recording on/off, CSV export of benchmark results, GUI.Label widgets).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class BenchyRuntime
{
    public enum Location { TopLeft, TopRight, BottomLeft, BottomRight }

    public enum WidgetType { Overview, Benchmark, OnDevice, ExportPath }

    const float WidgetWidth = 420f;
    const float LineHeight = 20f;
    static readonly object gate = new object();

    // Full path of BenchyBenchmark.csv in the current working folder.
    public static string ExportPath
    {
        get { return Path.Combine(Directory.GetCurrentDirectory(), "BenchyBenchmark.csv"); }
    }

    public static void ToggleRuntime()
    {
        Toggle();
    }

    public static void ToggleBenchmark()
    {
        Toggle();
    }

    public static void ResetBenchmark()
    {
        Benchy.Benchy.ClearBenchmark();
    }

    static void Toggle()
    {
        lock (gate)
        {
            bool wasOn = Benchy.Benchy.Benchmark;
            Benchy.Benchy.SetRecording(!wasOn);
            if (wasOn) Export(ExportPath);
        }
    }

    // Writes the benchmark results as CSV with a header line.
    public static void Export(string path)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("Name,Calls,TotalMs,AverageMs,LongestMs\n");
        foreach (Benchy.SectionStats s in Benchy.Benchy.BenchmarkResults())
        {
            sb.Append(Csv(s.Name)).Append(',')
              .Append(s.Calls.ToString(CultureInfo.InvariantCulture)).Append(',')
              .Append(Num(s.TotalMs)).Append(',')
              .Append(Num(s.AverageMs)).Append(',')
              .Append(Num(s.LongestMs)).Append('\n');
        }
        File.WriteAllText(path, sb.ToString());
    }

    public static void RenderWidget(Location location, WidgetType type, GUIStyle heading, GUIStyle detail)
    {
        List<string> lines = new List<string>();
        bool hasHeading = false;
        switch (type)
        {
            case WidgetType.Overview:
                hasHeading = true;
                lines.Add("Benchy overview");
                AddSections(lines, Benchy.Benchy.OverviewResults());
                break;
            case WidgetType.Benchmark:
                hasHeading = true;
                lines.Add("Benchmark");
                List<Benchy.SectionStats> results = Benchy.Benchy.BenchmarkResults();
                if (results.Count == 0) lines.Add("no results");
                else AddSections(lines, results);
                break;
            case WidgetType.OnDevice:
                lines.Add("Recording: " + (Benchy.Benchy.Benchmark ? "on" : "off"));
                float dt = Time.deltaTime;
                int fps = dt > 0 ? (int)Math.Round(1.0 / dt) : 0;
                lines.Add("FPS: " + fps.ToString(CultureInfo.InvariantCulture));
                break;
            case WidgetType.ExportPath:
                lines.Add("Export: " + ExportPath);
                break;
        }

        float height = lines.Count * LineHeight;
        bool right = location == Location.TopRight || location == Location.BottomRight;
        bool bottom = location == Location.BottomLeft || location == Location.BottomRight;
        float x = right ? Screen.width - WidgetWidth : 0f;
        float y = bottom ? Screen.height - height : 0f;
        for (int i = 0; i < lines.Count; i++)
        {
            GUIStyle style = hasHeading && i == 0 ? heading : detail;
            GUI.Label(new Rect(x, y + i * LineHeight, WidgetWidth, LineHeight), lines[i], style);
        }
    }

    static void AddSections(List<string> lines, List<Benchy.SectionStats> sections)
    {
        foreach (Benchy.SectionStats s in sections)
        {
            lines.Add(s.Name + ": calls " + s.Calls.ToString(CultureInfo.InvariantCulture) +
                ", total " + Num(s.TotalMs) + " ms, avg " + Num(s.AverageMs) +
                " ms, max " + Num(s.LongestMs) + " ms");
        }
    }

    static string Num(double v)
    {
        return v.ToString("0.###", CultureInfo.InvariantCulture);
    }

    static string Csv(string s)
    {
        if (s.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0) return s;
        return "\"" + s.Replace("\"", "\"\"") + "\"";
    }
}
