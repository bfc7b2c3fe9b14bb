// Stand-in for the Unity engine, not Unity's code: the value types, sprites and UI components
// that the game scripts use; nothing is drawn.
namespace UnityEngine {

    public struct Vector3 {
        public float x, y, z;
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3 { x = v.x, y = v.y };
        }
    }

    public struct Quaternion {
        public static Quaternion identity {
            get {
                return new Quaternion();
            }
        }
    }

    public enum SendMessageOptions {
        RequireReceiver
    }

    //空白占位图，只有名字
    public class Sprite : Object {
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text = "";
    }

    public class Image : Component {
        public float fillAmount = 1;
    }

    public class Toggle : Component {
        public bool isOn;
    }
}
