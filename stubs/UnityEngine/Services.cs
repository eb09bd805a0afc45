// Stand-in for the Unity engine's small services (UnityEngine): input, time, random numbers, log,
// resources, PlayerPrefs in a file, application, audio volume and the Social API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
    public static class Input {
        // Set by the host before each pointer event.
        public static Vector3 mousePosition;
    }

    public static class Time {
        public static float deltaTime = 1f / 60;
    }

    public static class Random {
        static System.Random random = new System.Random();
        // Excludes max.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    // Assets the host handed in; they are not in the scene.
    public static class Resources {
        public static T Load<T>(string path) where T : Object => Host.assets.GetValueOrDefault(path) as T;
    }

    // Read on each Get and written on each Set, so a value holds on the next launch.
    public static class PlayerPrefs {
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

        public static void SetInt(string key, int value) {
            var prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application {
        // The device the game runs on; read-only in Unity, set here by a test.
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    public static class Social {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore {
        int rank { get; }
    }
}
