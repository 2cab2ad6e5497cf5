// Stand-in for Unity's Time, Application, Debug and Random (no Unity here): deterministic frame time, an Android player (the game's platform), logs to standard error, a generator seeded differently at each launch (a test may seed it).
namespace UnityEngine
{
    public static class Time
    {
        internal static int frameCount;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime => Engine.Step;
        public static float unscaledTime => frameCount * Engine.Step;
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale { get; set; } = 1;
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static string persistentDataPath { get; internal set; } = "save";
        public static void Quit() => Host.Quit = true;
    }

    public static class Debug
    {
        // Logs go to standard error, so standard output stays the host's screen.
        public static void Log(object message) => System.Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        // max is exclusive, as in Unity; an empty range gives min.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }
}
