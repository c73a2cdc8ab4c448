// Stand-in for Firebase Analytics (namespace Firebase.Analytics): each event is logged to the
// console instead of being sent.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => UnityEngine.Debug.Log("Analytics: " + name);

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            UnityEngine.Debug.Log("Analytics: " + name + " " + parameterName + " " + parameterValue);
    }
}
