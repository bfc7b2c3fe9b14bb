using UnityEngine;

/// <summary>
/// ///////////////HomeInit首页参数
/// </summary>
 [System.Serializable]
    public class HomeInfoEntity {
        //金币数
        public int coins;
        //出售果实获得的现金（默认单位：分，货币名称，后期需要显示为元）
        public int ore;
        //cents==ore
        public int cents;
        //"距离下次徽章挑战次数",
        public int subClockNum;
        //倒计时
        public int cloudSecond;
        //视频剩余次数
        public int cloudNum;
    }

/// <summary>
/// //////////////////////////农场参数
/// </summary>
    [System.Serializable]
    public class LandEntity {
        //地块ID
        public int id;
        //名称
        public string name;
        //解锁金额
        public int unlockPrice;
        //种子购买价格
        public int seedPrice;
        //产量
        public int profit;
        //成熟时间，单位：秒
        public int second;
        //成熟剩余时间，单位：秒 倒计时
        public int countDownSecond;
        //地块状态  0：未开垦   1：没种植   2：成熟中(水滴)   3：已成熟(金币)   4：解锁
        public int status;
        //种子剩余数量
        public int seedNum;
        //拥有数量
        public int ownNum;
        //任务目标数量
        public int targetNum;
        //图片地址
        public int imgUrl;
    }

/// <summary>
/// One shape is shared by land, warehouse and order replies; each reply fills only the fields it
/// uses.
/// </summary>
[System.Serializable]
    public class LandListEntity {
        //订单等级
        public int orderLevel;
        //订单奖励现金（单位：分
        public int awardCash;
        //订单列表
        public LandEntity[] farmOrderDataList;
        //地块列表
        public LandEntity[] landList;
    }

[System.Serializable]
    public class OrderEntity {
        //果实ID
        public int id;
        //果实拥有的数量
        public int ownNum;
        //订单目标数量
        public int targetNum;
        //订单图片地址
        public string imgUrl;
    }

/// <summary>
/// Status codes differ by call: accelerator and seed purchase use 0 for failure, unlock uses 2 and
/// 3.
/// </summary>
[System.Serializable]
    public class StatusEntity {
        //1正常   2金币不足3种子不足
        public int status;
        //加速次数
        public int num;
        //云朵加速时间
        public int cloudSecond;
    }
