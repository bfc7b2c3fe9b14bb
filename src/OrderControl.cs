/*
 * Fills the order panel from the host. Start asks for the order list through the callback wrapper.
 * The result sets the level and the reward, and adds one copy of the orderItem template per order
 * under orderGrid.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 订单
/// </summary>
public class OrderControl : MonoBehaviour, GameListenerHelper.IOrderListener {

    //订单等级，订单奖励（元）
    public Text orderLevelTv, awardCashTv;

    //订单列表
    public GameObject orderGrid;
    public GameObject orderItem;
    private AndroidJavaObject mainActivity;

    void Awake() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // This is null when no host activity is set. The Call in Start then throws, and the only
        // result is a log line.
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Start() {
        try {
            //调用安卓端方法获取订单列表
            mainActivity.Call("getOrderList", new GameListenerHelper.ICallBackListener(this));
        } catch (System.Exception e) {
            Debug.Log("getOrderList ERROR" + e.Message);
        }
    }

    //订单奖励单位是分，显示为元
    public void onGetOrderListResult(LandListEntity order) {
        orderLevelTv.text = order.orderLevel.ToString();
        // For example, awardCash 1250 shows 12.50.
        awardCashTv.text = (order.awardCash / 100f).ToString("0.00");
        if (order.farmOrderDataList != null) {
            for (int i = 0; i < order.farmOrderDataList.Length; i++) {
                GameObject gameObj = Instantiate(orderItem, new Vector2(0, 0), Quaternion.identity) as GameObject;
                // Each copy starts as a root object already woken by Instantiate and is then moved
                // under the grid, with its own Order_item.
                gameObj.transform.parent = orderGrid.transform;
                gameObj.GetComponent<Order_item>().setSeedType(order.farmOrderDataList[i].id);
                gameObj.GetComponent<Order_item>().setOrderNum(order.farmOrderDataList[i].ownNum, order.farmOrderDataList[i].targetNum);
            }
        }
    }

    public void onError(string message) {
        Debug.Log("order" + message);
    }
}
