// Stand-in for the Unity engine's UI and ads service (not the real ones): only the members that the
// game's scripts use. Ads are ready once initialized, never showing, and a shown reward ad finishes.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isShowing => false;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string zone = null) => initialized;

        public static void Show() => Console.WriteLine("ad shown");

        public static void Show(string zone, ShowOptions options)
        {
            Console.WriteLine("ad shown: " + zone);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
