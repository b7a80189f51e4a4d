// Stand-in for the Unity engine, the host that loads AdmobAds: only the members that src/AdmobAds.cs
// calls. Each message is written as one line to standard output.
using System;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
