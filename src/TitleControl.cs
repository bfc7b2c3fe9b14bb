/*
 * Keeps the top bar in step with the host. Start requests home info through the callback wrapper.
 * onCoinNumResult writes the counts and hands the cloud count to the dialog's DialogControl.
 * onCloudSecondResult restarts a coroutine that counts the cloud cooldown down, and CloudSpeedTime
 * exposes what is left.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶部信息栏
/// </summary>
public class TitleControl : MonoBehaviour, GameListenerHelper.IHomeListener {

    //金币数，现金（元），徽章挑战次数，云朵加速倒计时
    public Text coinNumTv, moneyNumTv, subClockNumTv, cloudSecondTv;
    private AndroidJavaObject mainActivity;
    private Coroutine cloudTimeControl;

    //云朵加速剩余冷却时间
    private int cloudSpeedTime;

    public int CloudSpeedTime {
        get {
            return cloudSpeedTime;
        }
    }

    void Awake() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Start() {
        getHomeInfo();
    }

    //首页信息
    public void getHomeInfo() {
        try {
            //调用安卓端方法获取首页信息
            mainActivity.Call("getHomeInfo", new GameListenerHelper.ICallBackListener(this));
        } catch (System.Exception e) {
            Debug.Log("getHomeInfo ERROR" + e.Message);
        }
    }

    //金币 现金单位是分，显示为元
    public void onCoinNumResult(int coinNum, int moneyNum, int subClockNum, int cloudNum) {
        coinNumTv.text = coinNum.ToString();
        moneyNumTv.text = (moneyNum / 100f).ToString("0.00");
        subClockNumTv.text = subClockNum.ToString();
        // The dialog is found by name on every call. This works because the dialog object stays
        // active while its popups are hidden.
        GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = cloudNum;
    }

    //云朵加速冷却倒计时
    public void onCloudSecondResult(int cloudSecondNum) {
        // Stopping the old countdown keeps two coroutines from decrementing the same counter.
        if (cloudTimeControl != null) {
            StopCoroutine(cloudTimeControl);
        }
        cloudSpeedTime = cloudSecondNum;
        cloudTimeControl = StartCoroutine(cloudCountDown());
    }

    public void onError(string message) {
        Debug.Log("Title Error" + message);
    }

    //每秒减一，到0停止
    private IEnumerator cloudCountDown() {
        // The text is written before the first wait, since StartCoroutine runs to the first yield.
        // 300 shows 00:05:00 at once, and 0 ends the loop right away.
        cloudSecondTv.text = UnityUtil.getCountdown(cloudSpeedTime);
        while (cloudSpeedTime > 0) {
            yield return new WaitForSeconds(1f);
            cloudSpeedTime--;
            cloudSecondTv.text = UnityUtil.getCountdown(cloudSpeedTime);
        }
    }
}
