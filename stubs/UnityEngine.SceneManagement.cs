// Stand-in for Unity's SceneManager. Scenes are not files here: at the swap, every root object not
// kept by DontDestroyOnLoad goes and the host's sceneBuilder makes the named scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Set by the host: makes the objects of the named scene.
        /// </summary>
        public static Action<string> sceneBuilder;

        /// <summary>
        /// The swap comes at the end of this frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.LoadScene(sceneName, null);
        }

        /// <summary>
        /// Reports progress 0.9 on the next frame, then swaps at the end of the one after and is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            PlayerLoop.Later(() =>
            {
                operation.progress = 0.9f;
                PlayerLoop.Later(() => PlayerLoop.LoadScene(sceneName, operation));
            });
            return operation;
        }
    }
}
