// Stands in for Unity's scene manager: a load clears what is not kept, builds the scene through the host's loader and raises sceneLoaded.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        /// <summary>Builds a scene by name; set by the host.</summary>
        public static Action<string> loader;

        public static void LoadScene(string name)
        {
            Engine.UnloadScene();
            loader?.Invoke(name);
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }
    }
}
