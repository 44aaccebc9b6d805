// Stand-in for the Unity engine's UI, scene and audio modules.
namespace UnityEngine.UI { public class Text : Component { public string text; } }

namespace UnityEngine.Audio { public class AudioMixer { } }

namespace UnityEngine.SceneManagement
{
    // Records the scene asked for, which the host builds.
    public static class SceneManager
    {
        public static string loading;

        public static void LoadScene(string sceneName)
        {
            foreach (var go in Engine.scene.FindAll(g => !g.kept)) Object.Destroy(go);
            loading = sceneName;
        }
    }
}
