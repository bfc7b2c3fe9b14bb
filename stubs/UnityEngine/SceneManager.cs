// Stand-in for the Unity engine, not Unity's code: loading a scene, which here is built by the
// code that the example registers under the scene's name.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public class AsyncOperation {
        public bool allowSceneActivation = true;
        public float progress;
        public bool isDone;
        internal Action build;

        //每帧加载一点，到0.9后等待允许激活，再换成新场景
        internal void step() {
            if (progress < 0.9f) {
                progress = Math.Min(0.9f, progress + 0.3f);
            } else if (allowSceneActivation) {
                Engine.clear();
                build();
                progress = 1;
                isDone = true;
            }
        }
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        //登记场景的搭建方法（代替编辑器里保存的场景）
        public static void register(string sceneName, Action build) {
            scenes[sceneName] = build;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) {
            Engine.loading = new AsyncOperation { build = scenes[sceneName] };
            return Engine.loading;
        }
    }
}
