// Stand-in for Debug (writes to standard output), Time (advanced by StandIn.Step), Gizmos (no
// renderer: draws nothing) and the ExecuteInEditMode attribute.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly bool isDebugBuild = false;

        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; } = 0.02f;
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute { }
}
