/*
 * Enter and exit hooks that report a method's start and end to Benchy. Each one reads the stack
 * frame one level up to find the calling method and names the owner from that. Exit resolves the
 * owner the same way as Enter, so a pair of calls from one method gives matching names. Any
 * exception is swallowed, so a reporting failure never reaches the caller.
 */
using Benchy;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;

namespace BenchyInject
{
    public class Profiler
    {
        public static void Enter(string methodName, object caller)
        {
            try
            {
                StackFrame stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();
                string callerClassName = methodInfo.DeclaringType.Name;
                // A null caller is named by the frame's short type name. Otherwise the name comes
                // from caller.GetType(), whose string form is the full name including namespace,
                // so one class can appear under both forms.
                if(caller == null)
                    Benchy.Benchy.BeginInjected(methodName, callerClassName);
                else
                    Benchy.Benchy.BeginInjected(methodName, string.Format("{0}", caller.GetType()));
            }
            catch { }
        }

        public static void Exit(string methodName, object caller)
        {
            try
            {
                StackFrame stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();
                string callerClassName = methodInfo.DeclaringType.Name;
                if (caller == null)
                    Benchy.Benchy.EndInjected(methodName, callerClassName);
                else
                    Benchy.Benchy.EndInjected(methodName, string.Format("{0}", caller.GetType()));
            }
            catch { }
        }
    }
}
