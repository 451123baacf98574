// Stand-in for Unity's engine: scene loading from the start's build settings, and the UI image.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> buildSettings = new();

        /// <summary>Puts a scene in the build settings: the code that builds it.</summary>
        public static void Register(string sceneName, Action build) => buildSettings[sceneName] = build;

        /// <summary>Clears the scene and builds the named one; like Unity, fails on a scene not in the build settings.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!buildSettings.TryGetValue(sceneName, out var build))
            {
                throw new ArgumentException($"Scene '{sceneName}' is not in the build settings.");
            }
            Engine.Clear();
            build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}
