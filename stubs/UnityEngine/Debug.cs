// Stand-in for Unity's Debug: log lines go to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Every exception logged so far (the player and tests read it).</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { exceptions.Add(exception); Console.WriteLine("Exception: " + exception); }
    }
}
