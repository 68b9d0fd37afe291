// Stand-in for Unity's Resources, SceneManager and the scene part of Application (engine not rebuilt): prefabs
// registered by the start, and scenes loaded by index through EngineLoop.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        public static void Register(string path, GameObject prefab)
        {
            prefab.name = path.Substring(path.LastIndexOf('/') + 1);
            EngineLoop.RegisterAsset(prefab);
            s_Assets[path] = prefab;
        }
        public static Object Load(string path) { return s_Assets.TryGetValue(path, out Object o) ? o : null; }
        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return o as T;
        }
        /// <summary>
        /// The type is ignored here; Unity returns only an asset of that type.
        /// </summary>
        public static Object Load(string path, System.Type type) { return Load(path); }
    }

    public static partial class Application
    {
        public static int loadedLevel { get { return EngineLoop.LoadedLevel; } }
        public static string loadedLevelName { get { return EngineLoop.LoadedLevelName; } }
        public static void LoadLevel(int index) { EngineLoop.RequestLoad(index); }
        public static void LoadLevel(string name) { EngineLoop.RequestLoad(EngineLoop.SceneIndex(name)); }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Starts at 30 here, where Unity's default is -1.
        /// </summary>
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static void Quit() { EngineLoop.Quit(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = EngineLoop.LoadedLevel, name = EngineLoop.LoadedLevelName }; }
        public static void LoadScene(int index) { EngineLoop.RequestLoad(index); }
        public static void LoadScene(string name) { EngineLoop.RequestLoad(EngineLoop.SceneIndex(name)); }
        /// <summary>
        /// The mode is ignored, so Additive replaces the scene as Single does, unlike Unity, which
        /// keeps the loaded scenes.
        /// </summary>
        public static void LoadScene(int index, LoadSceneMode mode) { LoadScene(index); }
    }
}

namespace UnityEngine.Experimental
{
    // Stand-in: src imports this namespace and uses nothing from it.
    internal static class ExperimentalNamespace { }
}
