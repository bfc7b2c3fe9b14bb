/*
 * Turns Android host callbacks into calls on C# listener interfaces. ICallBackListener is an
 * AndroidJavaProxy for the Java interface named in basePack, and the host calls its methods by
 * name with a success flag and a result string. Each constructor fills only one of the four
 * listener fields, so an instance may only be passed with host requests whose reply methods use
 * that listener. On success the string is parsed as JSON into an entity and forwarded; on failure
 * the raw string goes to that listener's onError.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 回馈给unity的接口封装
/// </summary>
public class GameListenerHelper {
    /// <summary>
    /// Fully qualified name of the Java interface that every proxy instance implements.
    /// </summary>
    private static string basePack = "com.ym.game.IUnitySendMessageCallback";
    /// <summary>
    /// 安卓端通知的回调监听
    /// </summary>
    public class ICallBackListener : AndroidJavaProxy {
        /// <summary>
        /// Exactly one of these four fields is set per instance, chosen by the constructor overload
        /// that matches the caller's type.
        /// </summary>
        private readonly IHomeListener titleListener;
        private readonly IFarmListener farmListener;
        private readonly IHomeWareListener wareListener;
        private readonly IOrderListener orderListener;

        public ICallBackListener(IHomeListener listener) : base(basePack) {
            titleListener = listener;
        }

        public ICallBackListener(IFarmListener listener) : base(basePack) {
            farmListener = listener;
        }

        public ICallBackListener(IHomeWareListener listener) : base(basePack) {
            wareListener = listener;
        }

        public ICallBackListener(IOrderListener listener) : base(basePack) {
            orderListener = listener;
        }

        //getHomeInfo
        void onHomeSuccess(bool isSuccess, string result) {
            if (isSuccess) {
                // Home info is parsed with JsonUtility. cents, not ore, is passed on as the money
                // value, and the cloud cooldown follows in a second call.
                HomeInfoEntity bean = JsonUtility.FromJson<HomeInfoEntity>(result);
                titleListener.onCoinNumResult(bean.coins, bean.cents, bean.subClockNum, bean.cloudNum);
                titleListener.onCloudSecondResult(bean.cloudSecond);
            } else {
                titleListener.onError(result);
            }
        }

        //云朵加速 
        void onCloudSpeedSuccess(bool isSuccess, string result) {
            // The boost reply carries num and cloudSecond, which FarmControl.onSpeedUpSuccess
            // passes on to the dialog and the title.
            if (isSuccess) {
                StatusEntity bean = JsonUtility.FromJson<StatusEntity>(result);
                farmListener.onSpeedUpSuccess(bean);
            } else {
                farmListener.onError(result);
            }
        }

        //getListLand 
        void onFarmLandListSuccess(bool isSuccess, string result) {
            if (isSuccess) {
                // LitJson maps the reply. landList stays null when the key is absent, and
                // onInitFarmResult accepts a null list.
                LandListEntity landListBean = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
                farmListener.onInitFarmResult(landListBean.landList);
            } else {
                farmListener.onError(result);
            }
        }

        //getUnlockLand 
        void onLandUnLockSuccess(bool isSuccess, string result) {
            if (isSuccess) {
                StatusEntity bean = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                farmListener.onUnLockLandSuccess(bean);
            } else {
                farmListener.onError(result);
            }
        }

        //getUseAccelerators
        void onUseAcceleratorsSuccess(bool isSuccess, string result) {
            if (isSuccess) {
                StatusEntity bean = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                farmListener.onUseAcceleratorSuccess(bean);
            } else {
                farmListener.onError(result);
            }
        }

        //getBuySeed 
        void onBuySeedSuccess(bool isSuccess, string result) {
            if (isSuccess) {
                StatusEntity bean = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                farmListener.onBuySeedResult(bean);
            } else {
                farmListener.onError(result);
            }
        }

        //getWareHouseData 
        void onHomeWareListSuccess(bool isSuccess, string result) {
            if (isSuccess) {
                // Warehouse replies reuse LandListEntity and read only its landList.
                LandListEntity landListBean = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
                wareListener.onHomeWareListResult(landListBean.landList);
            } else {
                wareListener.onError(result);
            }
        }

        //getOrderList 
        void onOrderListSuccess(bool isSuccess, string result) {
            if (isSuccess) {
                // Orders pass the whole entity, so orderLevel, awardCash and farmOrderDataList all
                // reach the listener.
                LandListEntity landListBean = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
                orderListener.onGetOrderListResult(landListBean);
            } else {
                orderListener.onError(result);
            }
        }
    }
    /// <summary>
    /// 通讯回调接口 ->
    /// </summary>
    public interface IHomeListener {
        //金币
        void onCoinNumResult(int coinNum, int moneyNum, int subClockNum, int cloudNum);
        //云朵加速时间
        void onCloudSecondResult(int cloudSecondNum);
        //接口错误
        void onError(string message);
    }

    /// <summary>
    /// 通讯回调接口 ->
    /// </summary>
    public interface IFarmListener {
        //land列表
        void onInitFarmResult(LandEntity[] landList);
        //云朵加速
        void onSpeedUpSuccess(StatusEntity status);
        //解锁地块
        void onUnLockLandSuccess(StatusEntity status);
        //使用加速剂地块
        void onUseAcceleratorSuccess(StatusEntity status);
        //购买种子
        void onBuySeedResult(StatusEntity status);
        //接口错误
        void onError(string message);
    }

    /// <summary>
    /// 通讯回调接口 ->
    /// </summary>
    public interface IHomeWareListener {
        //仓库列表
        void onHomeWareListResult(LandEntity[] landList);
        //接口错误
        void onError(string message);
    }
    /// <summary>
    /// 通讯回调接口 ->
    /// </summary>
    public interface IOrderListener {
        //订单列表
        void onGetOrderListResult(LandListEntity order);
        //接口错误
        void onError(string message);
    }
}
