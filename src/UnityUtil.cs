/// <summary>
/// 工具类
/// </summary>
public class UnityUtil {

    //秒数显示为 时:分:秒
    public static string getCountdown(int second) {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second % 3600 / 60, second % 60);
    }
}
