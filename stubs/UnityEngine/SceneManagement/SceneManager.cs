// Stand-in for UnityEngine.SceneManagement.SceneManager and Scene (Unity engine): loading a scene
// replaces the scene's objects (except those kept by DontDestroyOnLoad) with the root objects its
// loaded scene bundle lists (see AssetBundle.cs) at the start of the next frame.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeName = "";
        private static string pending;
        private static Action finishPending;

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeName };
        }

        /// <summary>The load happens at the start of the next frame; the operation is done
        /// then.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            bool done = false;
            pending = sceneName;
            finishPending = () => done = true;
            return new AsyncOperation(() => done);
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            string name = pending;
            Action finish = finishPending;
            pending = null;
            Engine.DestroySceneRoots();
            activeName = name;
            AssetBundle bundle = AssetBundle.loaded.Find(b => string.Equals(b.name, name, StringComparison.OrdinalIgnoreCase));
            if (bundle != null)
            {
                foreach (GameObject root in bundle.listing.Build())
                {
                    Engine.Place(root);
                }
            }
            finish();
        }
    }
}
