// Stand-in for the Firebase Analytics SDK: an event logged is printed.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { UnityEngine.Debug.Log("analytics " + name); }
    }
}
