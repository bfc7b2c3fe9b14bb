/*
 * Shows and hides the game's modal panels and keeps the cloud-boost count label current. Each show
 * method turns on the shared backdrop `dialog` together with one panel, and the matching close
 * method turns both off. The warehouse panel is toggled alone, without the backdrop. The cloud
 * panel is gated on two values: the remaining count held here in CloudSpeedNum, and the cooldown
 * read from TitleControl on the object named TitleView.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// dialog弹框控制
/// </summary>
public class DialogControl : MonoBehaviour {

    //获取金币
    public GameObject dialog, get_coin;

    //获取加速剂
    public GameObject jiasu;

    //解锁地块
    public GameObject jiesuodikuai;

    //金币不足
    public GameObject coin_not_enough;

    //加速水弹框次数已经用完
    public GameObject use_speed_water;

    //云着陆弹框
    public GameObject cloud_speed;

    //云朵视频次数
    private int cloudSpeedNum;

    /// <summary>
    /// Written by TitleControl from the home info and by FarmControl after a successful cloud boost.
    /// </summary>
    public int CloudSpeedNum {
        get {
            return cloudSpeedNum;
        }
        set {
            cloudSpeedNum = value;
        }
    }

    //云朵视频次数tv
    public Text cloudSpeedNumTv;

    //仓库弹窗
    public GameObject homeWare;

    //种子不足
    public GameObject seed_not_enough;

    /// <summary>
    /// OnGUI runs for every GUI event, so the label is rewritten continuously and follows
    /// CloudSpeedNum without any setter having to update it.
    /// </summary>
    private void OnGUI() {
        cloudSpeedNumTv.text = "每天晚上0点重置视频次数(剩余" + cloudSpeedNum + "次)";
    }

    //显示获取金币框
    public void showGetCoin() {
        dialog.SetActive(true);
        get_coin.SetActive(true);
    }

    //关闭获取金币框
    public void closeGetCoin() {
        dialog.SetActive(false);
        get_coin.SetActive(false);
    }

    //显示获取加速剂框
    public void showGetJiasu() {
        dialog.SetActive(true);
        jiasu.SetActive(true);
    }

    //关闭获加速剂框
    public void closeGetJiasu() {
        dialog.SetActive(false);
        jiasu.SetActive(false);
    }

    //显示解锁地块框
    public void showJieSuoDiKuai() {
        dialog.SetActive(true);
        jiesuodikuai.SetActive(true);
    }

    //关闭解锁地块框
    public void closeJieSuoDiKuai() {
        dialog.SetActive(false);
        jiesuodikuai.SetActive(false);
    }

    //显示金币不足
    public void showCoinNotEnough() {
        dialog.SetActive(true);
        coin_not_enough.SetActive(true);
    }

    //关闭金币不足
    public void closeCoinNotEnough() {
        dialog.SetActive(false);
        coin_not_enough.SetActive(false);
    }

    //显示种子不足
    public void showSeedNotEnough() {
        dialog.SetActive(true);
        seed_not_enough.SetActive(true);
    }

    //关闭种子不足
    public void closeSeedNotEnough() {
        dialog.SetActive(false);
        seed_not_enough.SetActive(false);
    }

    //显示加速水次数已满
    public void showUseSpeedWater() {
        dialog.SetActive(true);
        use_speed_water.SetActive(true);
    }

    //关闭加速水次数已满
    public void closeUseSpeedWater() {
        dialog.SetActive(false);
        use_speed_water.SetActive(false);
    }

    //显示云着陆
    public void showCloudSpeedDialog() {
        // The cooldown is read fresh on each call from the TitleControl on the object named
        // TitleView.
        int cloudSpeedTimeNum = GameObject.Find("TitleView").GetComponent<TitleControl>().CloudSpeedTime;
        Debug.Log(cloudSpeedNum + "cloudSpeedNum" + cloudSpeedTimeNum + "time");
        // The panel opens only when the count is above 0 and the cooldown is 0 or less. An
        // exhausted count takes priority over a running cooldown. For example, num 0 with 30
        // seconds left shows the used-up toast, while num 2 with 30 seconds left reaches the last
        // branch and shows the wait toast.
        if (cloudSpeedNum > 0 && cloudSpeedTimeNum <= 0) {
            dialog.SetActive(true);
            cloud_speed.SetActive(true);
        } else if (cloudSpeedNum <= 0) {
            GameObject toast = GameObject.FindGameObjectWithTag("toast");
            toast.GetComponent<ToastManager>().CreatToast("云朵加速已用完，明天再用吧~");
        } else if (cloudSpeedTimeNum > 0) {
            GameObject toast = GameObject.FindGameObjectWithTag("toast");
            toast.GetComponent<ToastManager>().CreatToast("稍等片刻，云朵马上就来~");
        }
    }

    //关闭云着陆
    public void closeCloudSpeedDialog() {
        dialog.SetActive(false);
        cloud_speed.SetActive(false);
    }

    //显示仓库框
    public void showHomeWareDialog() {
        // Unlike the other panels, the warehouse is shown without the backdrop.
        homeWare.SetActive(true);
    }

    //关闭仓库框
    public void closeHomeWareDialog() {
        homeWare.SetActive(false);
    }
}
