// Stand-in for Unity's Application, SystemInfo and Handheld: version, data folder, reachability, links, quitting, device id, vibration.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        public static string version { get { return "1.0"; } }

        /// <summary>A folder under the working folder, made on first use.</summary>
        public static string persistentDataPath
        {
            get { var p = Path.Combine(Directory.GetCurrentDirectory(), "persistent"); Directory.CreateDirectory(p); return p; }
        }

        /// <summary>Reachable, unless the environment variable OFFLINE is 1.</summary>
        public static NetworkReachability internetReachability
        {
            get { return offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        internal static bool offline { get { return Environment.GetEnvironmentVariable("OFFLINE") == "1"; } }

        /// <summary>Set by Quit; the player reads it and stops.</summary>
        public static bool quitRequested { get; internal set; }

        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
        public static void Quit() { Console.WriteLine("Quit"); quitRequested = true; }
    }

    public static class SystemInfo
    {
        /// <summary>A stable id made from the machine name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("Vibrate"); }
    }
}
