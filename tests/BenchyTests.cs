/*
 * Plays the benchy scene through Game and checks the Benchy profiler: manual and injected sections
 * with their counts and times, the overview widget, and the example scripts that switch recording,
 * export the CSV and reset the figures on a timeline. Frames last 0.02 s, the 50 FPS the widget
 * reports, and the counts and times below rely on that frame length.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BenchyTests
{
    // Recording and the figures are the profiler's own, kept over scene loads: start with it off.
    static void LoadBenchy()
    {
        if (Benchy.Benchy.Benchmark)
            BenchyRuntime.ToggleBenchmark();
        File.Delete(BenchyRuntime.ExportPath);
        Game.Load("benchy");
    }

    static Benchy.SectionStats Section(string name)
    {
        return Benchy.Benchy.OverviewResults().Single(s => s.Name == name);
    }

    [Fact]
    public void ManualSections_NestAndAreTimed_AndTheWidgetsShowThem()
    {
        LoadBenchy();
        Game.Wait(2.1f);

        var a = Section("ManualTestSharedCallsA.Update");
        var b = Section("ManualTestSharedCallsB.Update");
        var c = Section("ManualTestSharedCallsC.Update");
        var shared = Section("ManualTestSharedCallsA.ThisIsASharedMethod");
        // The load's first frame plus 2.1 s come to about 105 frames, so more than 100 calls shows
        // A's Update runs every frame, and equal counts show B and C do too.
        Assert.True(a.Calls > 100 && b.Calls == a.Calls && c.Calls == a.Calls);
        // B and C call it each frame, A every 101st: always inside one of the Update sections.
        Assert.True(shared.Calls > b.Calls + c.Calls);
        // Each shared call is timed inside one of the Update sections, so its total can be no more
        // than their three totals together.
        Assert.True(shared.TotalMs > 0 && shared.TotalMs <= a.TotalMs + b.TotalMs + c.TotalMs);

        string shown = Game.Command("show");
        Assert.Contains("Benchy overview", shown);
        // The exact call count in the printed overview ties the widget to the figures
        // OverviewResults gives.
        Assert.Contains("ManualTestSharedCallsA.ThisIsASharedMethod: calls " + shared.Calls, shown);
        Assert.Contains("FPS: 50", shown);
        Assert.Contains("Export: " + BenchyRuntime.ExportPath, shown);
    }

    [Fact]
    public void InjectedSections_AreNamedAfterTheCallersClass()
    {
        LoadBenchy();
        var caller = Game.Get<MonoBasedClass>("MonoBasedClass");

        // A null caller names the section after the test class and a component names it after its
        // own class; the two calls nest, and the inner one exits first.
        BenchyInject.Profiler.Enter("Injected", null);
        BenchyInject.Profiler.Enter("Injected", caller);
        BenchyInject.Profiler.Exit("Injected", caller);
        BenchyInject.Profiler.Exit("Injected", null);

        var outer = Section("BenchyTests.Injected");
        var inner = Section("MonoBasedClass.Injected");
        Assert.True(outer.Calls > 0 && inner.Calls > 0);
        // The inner section runs inside the outer one, so its longest run cannot be longer than
        // the outer's.
        Assert.True(inner.LongestMs <= outer.LongestMs);
    }

    [Fact]
    public void Examples_TurnRecordingOnAt2s_AndOffAt15sWritingTheBenchmark()
    {
        LoadBenchy();
        // At 1.5 s recording is still off, by about 2.2 s it is on with no export yet, and by
        // about 15.2 s the CSV has been written.
        PlayerLoop.Run(1.5f, true);
        Assert.False(Benchy.Benchy.Benchmark);
        PlayerLoop.Run(0.7f, true);
        Assert.True(Benchy.Benchy.Benchmark);
        Assert.Contains("Recording: on", Game.Command("show"));
        Assert.False(File.Exists(BenchyRuntime.ExportPath));

        PlayerLoop.Run(13f, true);

        string[] csv = File.ReadAllLines(BenchyRuntime.ExportPath);
        Assert.Equal("Name,Calls,TotalMs,AverageMs,LongestMs", csv[0]);
        Assert.Contains(csv, l => l.StartsWith("ManualTestSharedCallsA.Update,"));
        Assert.Contains(csv, l => l.StartsWith("ManualTestSharedCallsA.ThisIsASharedMethod,"));
        // OverviewExample turns it back on the frame after.
        Assert.True(Benchy.Benchy.Benchmark);
    }

    [Fact]
    public void BenchmarkExample_ResetsAndRecordsAfter3s()
    {
        LoadBenchy();
        // Alone, as OverviewExample would have turned recording on already.
        Game.Find("OverviewExample").SetActive(false);
        BenchyRuntime.ToggleBenchmark();
        // The empty name is recorded under the calling method's name, which puts an entry in the
        // results that the example's reset at 3 s must clear.
        Benchy.Benchy.Begin("");
        Benchy.Benchy.End("");
        BenchyRuntime.ToggleBenchmark();
        Assert.Contains(Benchy.Benchy.BenchmarkResults(), s => s.Name.EndsWith("ResetsAndRecordsAfter3s"));

        PlayerLoop.Run(2.5f, true);
        Assert.False(Benchy.Benchy.Benchmark);
        PlayerLoop.Run(1f, true);

        Assert.True(Benchy.Benchy.Benchmark);
        var results = Benchy.Benchy.BenchmarkResults();
        Assert.DoesNotContain(results, s => s.Name.EndsWith("ResetsAndRecordsAfter3s"));
        // Fewer than 50 calls means B's count began at the reset, about 25 frames before 3.5 s.
        Assert.Contains(results, s => s.Name == "ManualTestSharedCallsB.Update" && s.Calls < 50);
    }
}
