// Stand-in for the Android app that hosts the game, not the real app: the activity that Unity's
// player hands to the scripts. It stays null until the start sets it, which means "no host".
namespace com.unity3d.player {

    public class UnityPlayer {
        public static object currentActivity;
    }
}
