// Stand-in for the Unity engine, not Unity's code: the Android bridge. A Java class is the
// stand-in class of the same full name in this assembly, and calls go by method name.
using System;
using System.Reflection;

namespace UnityEngine {

    public class AndroidJavaObject {
        private readonly object instance;

        internal AndroidJavaObject(object instance) {
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args) {
            MethodInfo method = instance.GetType().GetMethod(methodName);
            if (method == null) {
                throw new Exception("no method " + methodName);
            }
            method.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class AndroidJavaClass {
        private readonly Type type;

        public AndroidJavaClass(string className) {
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        //静态字段没有赋值时返回 null
        public T GetStatic<T>(string fieldName) {
            object value = type.GetField(fieldName).GetValue(null);
            return value == null ? default(T) : (T)(object)new AndroidJavaObject(value);
        }
    }

    public class AndroidJavaProxy {
        public AndroidJavaProxy(string javaInterface) {
        }

        //宿主按名字回调代理自己的方法（包括私有方法）
        public void Invoke(string methodName, params object[] args) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
