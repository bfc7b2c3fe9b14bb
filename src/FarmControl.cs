/*
 * Connects the farm scene to the Android host. Each player action calls a named method on the
 * current activity and passes an ICallBackListener that wraps this object; the host answers
 * through the IFarmListener methods. Land lists are broadcast from the root as updateLand so each
 * plot can pick its own entry. Status replies open a DialogControl panel and then reload the
 * lands. landListLoading lets onError tell a failed list request apart from other failures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 田地选中控制
/// </summary>
public class FarmControl : MonoBehaviour, GameListenerHelper.IFarmListener {

    //云朵加速
    public GameObject cloudSpeedImgBtn;
    public GameObject cloudSpeedAnim;
    /// <summary>
    /// Holds the current Android activity, fetched once in Awake. Every host request goes through
    /// it, and each calling method catches and logs any exception the call throws.
    /// </summary>
    private AndroidJavaObject mainActivity;
    /// <summary>
    /// Handle of the running cloud animation, kept so a repeated boost success can stop it before
    /// starting a new one.
    /// </summary>
    private Coroutine flyCloudControl;
    private GameObject flyCloud;
    //田地列表请求中
    private bool landListLoading;

    /// <summary>
    /// Awake runs before Start, so the activity is already available when Start calls getLandList.
    /// </summary>
    void Awake() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Start() {
        getLandList();
    }

    //田地的所有列表
    public void getLandList() {
        try {
            // Set before the call so onError can recognise a failure of this request;
            // onInitFarmResult clears it.
            landListLoading = true;
            //调用安卓端方法获取田地的列表数据
            mainActivity.Call("getListLand", new GameListenerHelper.ICallBackListener(this));
        } catch (System.Exception e) {
            Debug.Log("getListLand ERROR" + e.Message);
            // When the host call throws, a fixed JSON list of nine lands is parsed with
            // JsonUtility and rendered through onInitFarmResult, which also clears
            // landListLoading.
            LandListEntity bean = JsonUtility.FromJson<LandListEntity>("{\"landList\":[{\"countDownSecond\":-2,\"id\":1,\"name\":\"白菜\",\"ownNum\":0,\"profit\":6,\"second\":60,\"seedNum\":0,\"seedPrice\":5,\"status\":2,\"unlockPrice\":30},{\"countDownSecond\":0,\"id\":2,\"name\":\"番茄\",\"ownNum\":0,\"profit\":14,\"second\":120,\"seedNum\":0,\"seedPrice\":10,\"status\":4,\"unlockPrice\":50},{\"countDownSecond\":0,\"id\":3,\"name\":\"南瓜\",\"ownNum\":0,\"profit\":30,\"second\":300,\"seedNum\":0,\"seedPrice\":20,\"status\":1,\"unlockPrice\":100},{\"countDownSecond\":0,\"id\":4,\"name\":\"萝卜\",\"ownNum\":0,\"profit\":60,\"second\":600,\"seedNum\":0,\"seedPrice\":40,\"status\":4,\"unlockPrice\":200},{\"countDownSecond\":0,\"id\":5,\"name\":\"玉米\",\"ownNum\":0,\"profit\":110,\"second\":1800,\"seedNum\":0,\"seedPrice\":80,\"status\":4,\"unlockPrice\":300},{\"countDownSecond\":0,\"id\":6,\"name\":\"茄子\",\"ownNum\":0,\"profit\":200,\"second\":3600,\"seedNum\":0,\"seedPrice\":160,\"status\":0,\"unlockPrice\":500},{\"countDownSecond\":0,\"id\":7,\"name\":\"西瓜\",\"ownNum\":0,\"profit\":380,\"second\":7200,\"seedNum\":0,\"seedPrice\":320,\"status\":0,\"unlockPrice\":1000},{\"countDownSecond\":0,\"id\":8,\"name\":\"葡萄\",\"ownNum\":0,\"profit\":712,\"second\":14400,\"seedNum\":0,\"seedPrice\":640,\"status\":0,\"unlockPrice\":2500},{\"countDownSecond\":0,\"id\":9,\"name\":\"草莓\",\"ownNum\":0,\"profit\":1352,\"second\":21600,\"seedNum\":0,\"seedPrice\":1280,\"status\":0,\"unlockPrice\":5000}]}");
            onInitFarmResult(bean.landList);
        }
    }

    //点击云朵加速
    public void onClickCloudSpeed() {
        try {
            //调用安卓端方法获取云朵加速按钮
            mainActivity.Call("getCloudSpeed", new GameListenerHelper.ICallBackListener(this));
        } catch (System.Exception e) {
            Debug.Log("getCloudSpeed ERROR" + e.Message);
        }
    }

    //点击解锁回调  type:解锁的类型 1：金币解锁  2：种子解锁  3：金币/种子解锁  4：使用加速剂
    public void onClickUnlockLand(int id, int type) {
        //使用加速剂 前台调用
        if (type == 4) {
            // Type 4 never reaches getUnlockLand. LandControl passes 4 after its water animation
            // ends, and that request is sent to getUseAccelerators instead.
            onClickAcceleratedWater(id);
            return;
        }
        try {
            //调用安卓端方法获取解锁地块
            mainActivity.Call("getUnlockLand", new GameListenerHelper.ICallBackListener(this), id, type);
        } catch (System.Exception e) {
            Debug.Log("getUnlockLand ERROR" + e.Message);
        }
    }

    //使用加速剂
    private void onClickAcceleratedWater(int id) {
        try {
            //使用加速剂
            mainActivity.Call("getUseAccelerators", new GameListenerHelper.ICallBackListener(this), id);
        } catch (System.Exception e) {
            Debug.Log("getUseAccelerators ERROR" + e.Message);
        }
    }

    //购买种子
    private void onBuySeed(int id) {
        try {
            //购买种子
            mainActivity.Call("getBuySeed", new GameListenerHelper.ICallBackListener(this), id);
        } catch (System.Exception e) {
            Debug.Log("getBuySeed ERROR" + e.Message);
        }
    }

    /////////////////////////////////////////回调–>安卓端插件(GameListenerHelper.IFarmListener	onInitFarmResult)
    //farmland初始化
    public void onInitFarmResult(LandEntity[] landList) {
        Debug.Log("onInitFarmResult" + (landList == null ? 0 : landList.Length));
        landListLoading = false;
        if (landList != null) {
            for (int i = 0; i < landList.Length; i++) {
                //更新地块状态
                transform.root.BroadcastMessage("updateLand", landList[i], SendMessageOptions.RequireReceiver);
            }
        }
    }

    //点击云朵加速成功
    public void onSpeedUpSuccess(StatusEntity status) {
        // The remaining count comes from status.num and the cooldown from status.cloudSecond. The
        // dialog object is looked up by name on each use.
        GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = status.num;
        GameObject.Find("dialog").GetComponent<DialogControl>().closeCloudSpeedDialog();
        GameObject.Find("TitleView").GetComponent<TitleControl>().onCloudSecondResult(status.cloudSecond);
        // Only one animation coroutine runs at a time, and the coroutine itself also destroys any
        // cloud left over from an earlier run.
        if (flyCloudControl != null) {
            StopCoroutine(flyCloudControl);
        }
        flyCloudControl = StartCoroutine(showCloudSpeedAnimation());
    }

    //点击解锁 返回状态:1：正常   2：金币不足  3：种子不足  其他参考通用状态码
    public void onUnLockLandSuccess(StatusEntity bean) {
        // Status 2 opens the coin panel, 3 opens the seed panel, 1 only logs, and other codes open
        // nothing. Every reply then reloads the land list so the plot visuals follow the server.
        if (bean.status == 2) {
            Debug.Log("解锁 金币不足");
            GameObject.Find("dialog").GetComponent<DialogControl>().showCoinNotEnough();
        }
        if (bean.status == 3) {
            Debug.Log("解锁 种子不足");
            GameObject.Find("dialog").GetComponent<DialogControl>().showSeedNotEnough();
        }
        if (bean.status == 1) {
            Debug.Log("解锁 正常");
        }
        getLandList();
    }

    //点击使用加速剂 返回状态:1：正常   0：加速剂不足  其他参考通用状态码
    public void onUseAcceleratorSuccess(StatusEntity bean) {
        // Status 0 opens the get-accelerator panel. As with unlocking, the land list is reloaded
        // afterwards whatever the status.
        if (bean.status == 0) {
            Debug.Log("加速剂 不足");
            GameObject.Find("dialog").GetComponent<DialogControl>().showGetJiasu();
        }
        if (bean.status == 1) {
            Debug.Log("解锁 正常");
        }
        getLandList();
    }

    //点击购买种子 返回状态:1：正常   0：金币不足  其他参考通用状态码
    public void onBuySeedResult(StatusEntity bean) {
        // Buying seeds does not reload the lands. Success only asks TitleControl for fresh home
        // info, and that step is skipped when no object named TitleView exists.
        if (bean.status == 0) {
            Debug.Log("购买种子 金币不足");
            GameObject.Find("dialog").GetComponent<DialogControl>().showCoinNotEnough();
        }
        if (bean.status == 1) {
            Debug.Log("购买种子 正常 刷新title");
            GameObject.Find("TitleView")?.GetComponent<TitleControl>().getHomeInfo();
        }
    }

    //获取数据出错
    public void onError(string message) {
        Debug.Log("Farm Error" + message);
        // Any host error closes the cloud dialog, even for errors unrelated to the cloud boost, and
        // reloads lands, unless it answers the land list request itself, which is not asked again.
        GameObject.Find("dialog").GetComponent<DialogControl>().closeCloudSpeedDialog();
        if (landListLoading) {
            landListLoading = false;
        } else {
            getLandList();
        }
    }

    /// <summary>
    /// Spawns the cloud prefab at the button and parents it there. It destroys the cloud after two
    /// seconds of scaled time.
    /// </summary>
    private IEnumerator showCloudSpeedAnimation() {
        if (flyCloud != null) {
            Destroy(flyCloud);
        }
        flyCloud = Instantiate(cloudSpeedAnim, cloudSpeedImgBtn.transform.position, Quaternion.identity) as GameObject;
        flyCloud.transform.parent = cloudSpeedImgBtn.transform;
        yield return new WaitForSeconds(2f);
        Destroy(flyCloud);
    }
}
