// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement). Scenes are not files
// here: loading one destroys the objects of the one before, then raises sceneLoaded, on which the
// host builds the new scene's objects as the scene file would.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static int active;
        static AsyncOperation loading;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex).step = 1;

        // The progress rises by a quarter each frame; the scene loads on the frame it reaches 1.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => loading = new AsyncOperation { scene = sceneBuildIndex, step = 0.25f };

        internal static void Progress()
        {
            if (loading == null || (loading.progress = Math.Min(1, loading.progress + loading.step)) < 1) return;
            active = loading.scene;
            loading = null;
            EngineHost.objects.ToList().ForEach(g => g.Remove());
            EngineHost.destroys.Clear();
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = 0;
            loading = null;
            sceneLoaded = null;
        }
    }
}
