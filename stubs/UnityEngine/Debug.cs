// Stand-in for Unity's Debug: log lines go to EngineHost.Log with "[Log] ", "[Warning] " or "[Error] " before them.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Log.WriteLine("[Log] " + Text(message));
        }

        public static void LogWarning(object message)
        {
            EngineHost.Log.WriteLine("[Warning] " + Text(message));
        }

        public static void LogError(object message)
        {
            EngineHost.Log.WriteLine("[Error] " + Text(message));
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
