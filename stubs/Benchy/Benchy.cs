// Stand-in written for this project: a small profiler that stands in for the "Benchy"
// profiler library the example scripts call. It times named sections with a Stopwatch and
// keeps per-section calls, total and longest time (overview always, benchmark while recording).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Benchy
{
    public class SectionStats
    {
        public string Name;
        public long Calls;
        public double TotalMs;
        public double LongestMs;

        public double AverageMs
        {
            get { return Calls == 0 ? 0 : TotalMs / Calls; }
        }

        public SectionStats Copy()
        {
            return (SectionStats)MemberwiseClone();
        }
    }

    public static class Benchy
    {
        struct OpenSection
        {
            public string Name;
            public long Start;
        }

        static readonly object gate = new object();
        static readonly Stack<OpenSection> open = new Stack<OpenSection>();
        static readonly Dictionary<string, SectionStats> overview = new Dictionary<string, SectionStats>();
        static readonly List<string> overviewOrder = new List<string>();
        static readonly Dictionary<string, SectionStats> benchmark = new Dictionary<string, SectionStats>();
        static readonly List<string> benchmarkOrder = new List<string>();
        static volatile bool recording;

        // True while benchmark recording runs.
        public static bool Benchmark
        {
            get { return recording; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Begin(string name)
        {
            if (string.IsNullOrEmpty(name)) name = CallerName();
            Push(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void End(string name)
        {
            Pop();
        }

        public static void BeginInjected(string method, string className)
        {
            Push(className + "." + method);
        }

        public static void EndInjected(string method, string className)
        {
            Pop();
        }

        // Name of the method that called Begin: frame 0 is CallerName, 1 is Begin, 2 the caller.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string CallerName()
        {
            MethodBase m = new StackFrame(2, false).GetMethod();
            if (m == null) return "Unknown";
            return m.DeclaringType == null ? m.Name : m.DeclaringType.Name + "." + m.Name;
        }

        static void Push(string name)
        {
            OpenSection s;
            s.Name = name;
            s.Start = Stopwatch.GetTimestamp();
            lock (gate) open.Push(s);
        }

        static void Pop()
        {
            long now = Stopwatch.GetTimestamp();
            lock (gate)
            {
                if (open.Count == 0) return;
                OpenSection s = open.Pop();
                double ms = (now - s.Start) * 1000.0 / Stopwatch.Frequency;
                Add(overview, overviewOrder, s.Name, ms);
                if (recording) Add(benchmark, benchmarkOrder, s.Name, ms);
            }
        }

        static void Add(Dictionary<string, SectionStats> set, List<string> order, string name, double ms)
        {
            SectionStats st;
            if (!set.TryGetValue(name, out st))
            {
                st = new SectionStats();
                st.Name = name;
                set[name] = st;
                order.Add(name);
            }
            st.Calls++;
            st.TotalMs += ms;
            if (ms > st.LongestMs) st.LongestMs = ms;
        }

        internal static void SetRecording(bool on)
        {
            recording = on;
        }

        internal static void ClearBenchmark()
        {
            lock (gate)
            {
                benchmark.Clear();
                benchmarkOrder.Clear();
            }
        }

        // Copies of the figures, in the order sections were first seen.
        public static List<SectionStats> OverviewResults()
        {
            lock (gate) return Snapshot(overview, overviewOrder);
        }

        public static List<SectionStats> BenchmarkResults()
        {
            lock (gate) return Snapshot(benchmark, benchmarkOrder);
        }

        static List<SectionStats> Snapshot(Dictionary<string, SectionStats> set, List<string> order)
        {
            List<SectionStats> list = new List<SectionStats>(order.Count);
            foreach (string name in order) list.Add(set[name].Copy());
            return list;
        }
    }
}
