// Stand-in for the Unity engine, not Unity's code: the frame loop on a simulated clock of 0.1 s
// frames, coroutines, the log and JsonUtility (handed on to LitJson).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    /// <summary>
    /// The engine's player loop; the example and the tests drive it frame by frame.
    /// </summary>
    public static class Engine {
        internal static int frameCount;
        public static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static AsyncOperation loading;
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();

        //运行这么多秒的帧
        public static void run(float seconds) {
            for (int i = 0, frames = (int)Math.Round(seconds * 10); i < frames; i++) {
                frame();
            }
        }

        //一帧：加载场景、Awake、Start、Update、协程、OnGUI，最后销毁
        private static void frame() {
            frameCount++;
            loading?.step();
            foreach (GameObject go in all.FindAll(go => go.transform.parent == null)) {
                wake(go);
            }
            foreach (MonoBehaviour behaviour in activeBehaviours()) {
                if (behaviour.awoken && !behaviour.started) {
                    behaviour.started = true;
                    call(behaviour, "Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in activeBehaviours()) {
                if (behaviour.started) {
                    call(behaviour, "Update", null);
                }
            }
            // Coroutines keep stepping while their object is inactive, and only Destroy or
            // StopCoroutine ends them. Unity, by contrast, stops a behaviour's coroutines when its
            // object is deactivated.
            foreach (Coroutine coroutine in coroutines.ToArray()) {
                if (!coroutine.stopped && coroutine.resumeFrame <= frameCount) {
                    step(coroutine);
                }
            }
            foreach (MonoBehaviour behaviour in activeBehaviours()) {
                if (behaviour.started) {
                    call(behaviour, "OnGUI", null);
                }
            }
            foreach (GameObject go in destroyed.ToArray()) {
                go.transform.parent = null;
                remove(go);
            }
            destroyed.Clear();
            coroutines.RemoveAll(coroutine => coroutine.stopped);
        }

        //清空场景
        public static void clear() {
            all.Clear();
            destroyed.Clear();
            coroutines.Clear();
            loading = null;
        }

        internal static void wake(GameObject go) {
            if (!go.activeInHierarchy) {
                return;
            }
            foreach (Component component in go.components.ToArray()) {
                if (component is MonoBehaviour behaviour && !behaviour.awoken) {
                    behaviour.awoken = true;
                    call(behaviour, "Awake", null);
                }
            }
            for (int i = 0; i < go.transform.childCount; i++) {
                wake(go.transform.GetChild(i).gameObject);
            }
        }

        internal static bool send(GameObject go, string methodName, object value) {
            bool taken = false;
            foreach (Component component in go.components.ToArray()) {
                taken |= component is MonoBehaviour && call(component, methodName, value);
            }
            return taken;
        }

        internal static bool broadcast(GameObject go, string methodName, object value) {
            bool taken = send(go, methodName, value);
            for (int i = 0; i < go.transform.childCount; i++) {
                GameObject child = go.transform.GetChild(i).gameObject;
                taken |= child.activeSelf && broadcast(child, methodName, value);
            }
            return taken;
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine) {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            step(coroutine);
            return coroutine;
        }

        //脚本里的异常像Unity一样记入日志，不打断引擎
        private static bool call(object target, string methodName, object value) {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) {
                return false;
            }
            try {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { value }, null);
            } catch (Exception e) {
                Debug.Log(e);
            }
            return true;
        }

        private static List<MonoBehaviour> activeBehaviours() {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in all.FindAll(go => go.activeInHierarchy)) {
                foreach (Component component in go.components) {
                    if (component is MonoBehaviour behaviour) {
                        behaviours.Add(behaviour);
                    }
                }
            }
            return behaviours;
        }

        private static void step(Coroutine coroutine) {
            try {
                coroutine.stopped |= !coroutine.routine.MoveNext();
            } catch (Exception e) {
                Debug.Log(e);
                coroutine.stopped = true;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // A WaitForSeconds resumes after its time rounded to whole 0.1 s frames, with a
            // minimum of one frame, so 2 s waits 20 frames. Unity instead resumes on the first
            // frame after the scaled time has passed.
            coroutine.resumeFrame = frameCount + (wait == null ? 1 : Math.Max(1, (int)Math.Round(wait.seconds * 10)));
        }

        private static void remove(GameObject go) {
            all.Remove(go);
            coroutines.ForEach(coroutine => coroutine.stopped |= coroutine.owner.gameObject == go);
            for (int i = 0; i < go.transform.childCount; i++) {
                remove(go.transform.GetChild(i).gameObject);
            }
        }
    }

    public class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal bool stopped;
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : WaitForSeconds {
        public WaitForSecondsRealtime(float time) : base(time) {
        }
    }

    public static class Time {
        public static float realtimeSinceStartup {
            get {
                // This counts simulated frames at 0.1 s each, so it only advances while Engine.run
                // steps frames. Unity's value is real time since startup.
                return Engine.frameCount * 0.1f;
            }
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class JsonUtility {
        public static T FromJson<T>(string json) {
            return LitJson.JsonMapper.ToObject<T>(json);
        }
    }
}
