// Stand-in for the Unity engine, not Unity's code: scene objects, their components and the
// messages between them, only as far as the game scripts and the example call them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;

        //复制物体及其子物体和组件，组件里指向原物体内部的引用改指向副本，然后唤醒副本
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            // Only game objects can be copied here, and a component passed in fails the cast.
            // Unity instead clones the component's whole object and returns the matching
            // component.
            GameObject copy = copyObject((GameObject)original, copies);
            copy.transform.position = position;
            foreach (Object inner in copies.Values) {
                if (inner is Component component) {
                    pointInside(component, copies);
                }
            }
            Engine.wake(copy);
            return copy;
        }

        //帧结束时销毁
        public static void Destroy(Object obj) {
            Engine.destroyed.Add((GameObject)obj);
        }

        private static GameObject copyObject(GameObject original, Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.active = original.active;
            copy.transform.localPosition = original.transform.localPosition;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components) {
                // Fields are copied as they are, so arrays such as the sprite arrays stay shared
                // with the original. Unity gives each clone its own copy of serialized arrays.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
                copies[component] = clone;
            }
            for (int i = 0; i < original.transform.childCount; i++) {
                copyObject(original.transform.GetChild(i).gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        private static void pointInside(Component component, Dictionary<Object, Object> copies) {
            for (System.Type type = component.GetType(); type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object copy)) {
                        field.SetValue(component, copy);
                    }
                }
            }
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        //新建的物体加入场景
        public GameObject(string name) {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.all.Add(this);
        }

        public bool activeSelf {
            get {
                return active;
            }
        }

        public bool activeInHierarchy {
            get {
                return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value) {
            active = value;
            if (value) {
                Engine.wake(this);
            }
        }

        /// <summary>
        /// Awake is not called here; it waits for the next frame, SetActive(true) or Instantiate.
        /// Unity calls it inside AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return default(T);
        }

        //按名字或 "a/b" 路径查找激活的物体
        public static GameObject Find(string name) {
            string[] path = name.Split('/');
            return Engine.all.Find(go => go.activeInHierarchy && endsWith(go.transform, path, path.Length - 1));
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            // A tag that is not defined just gives null here, unlike Unity, which throws for a tag
            // missing from the tag list.
            return Engine.all.Find(go => go.activeInHierarchy && go.tag == tag);
        }

        //调用物体上所有脚本的同名方法（包括私有方法）
        public void SendMessage(string methodName, object value = null) {
            if (!Engine.send(this, methodName, value)) {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        private static bool endsWith(Transform transform, string[] path, int index) {
            if (transform == null || transform.gameObject.name != path[index]) {
                return false;
            }
            return index == 0 || endsWith(transform.parent, path, index - 1);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get {
                return gameObject.transform;
            }
        }

        public string tag {
            get {
                return gameObject.tag;
            }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        //发给本物体和所有激活的子物体
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
            if (!Engine.broadcast(gameObject, methodName, parameter) && options == SendMessageOptions.RequireReceiver) {
                Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Transform : Component {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 position, localPosition;

        public Transform parent {
            get {
                return parentTransform;
            }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root {
            get {
                return parentTransform == null ? this : parentTransform.root;
            }
        }

        public int childCount {
            get {
                return children.Count;
            }
        }

        public Transform GetChild(int index) {
            return children[index];
        }
    }

    public class MonoBehaviour : Component {
        internal bool awoken, started;

        //运行到第一个 yield 为止
        public Coroutine StartCoroutine(IEnumerator routine) {
            return Engine.startCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine) {
            routine.stopped = true;
        }
    }
}
