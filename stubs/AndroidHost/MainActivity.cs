// Stand-in for the Android host app and the game's server, not the real ones: the farm is kept in
// memory and each call is answered at once through the scripts' callback proxy. Growing time and
// the cloud cooldown run on the engine stand-in's clock.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace com.ym.game {

    public class MainActivity {
        //云朵加速冷却时间（秒）
        private const int cloudCoolSecond = 300;
        private readonly State state;
        private float cloudReadyTime;

        public class Land {
            public int id;
            public string name;
            public int unlockPrice, seedPrice, profit, second, countDownSecond, status, seedNum, ownNum;
            internal float ripeTime;
        }

        public class Order {
            public int id, targetNum;
        }

        public class State {
            public int coins, cents, subClockNum, cloudNum, accelerators, orderLevel, awardCash;
            public Land[] landList;
            public Order[] farmOrderDataList;
        }

        public MainActivity(string stateJson) {
            state = JsonMapper.ToObject<State>(stateJson);
            foreach (Land land in state.landList) {
                land.ripeTime = Time.realtimeSinceStartup + land.countDownSecond;
            }
        }

        public void getHomeInfo(AndroidJavaProxy callback) {
            callback.Invoke("onHomeSuccess", true, JsonMapper.ToJson(new { coins = state.coins, ore = state.cents, cents = state.cents, subClockNum = state.subClockNum, cloudNum = state.cloudNum, cloudSecond = secondsTo(cloudReadyTime) }));
        }

        //成熟中的地块时间到了就是已成熟
        public void getListLand(AndroidJavaProxy callback) {
            foreach (Land land in state.landList) {
                if (land.status == 2) {
                    land.countDownSecond = secondsTo(land.ripeTime);
                    land.status = land.countDownSecond == 0 ? 3 : 2;
                }
            }
            callback.Invoke("onFarmLandListSuccess", true, JsonMapper.ToJson(new { landList = state.landList }));
        }

        //type 1：金币解锁  2：用种子种植  3：种植，没有种子就花钱买
        public void getUnlockLand(AndroidJavaProxy callback, int id, int type) {
            Land land = findLand(callback, "onLandUnLockSuccess", id);
            if (land == null) {
                return;
            }
            int status = 1;
            if (type == 1) {
                if (pay(land.unlockPrice)) {
                    land.status = 1;
                } else {
                    status = 2;
                }
            } else if (land.seedNum > 0) {
                land.seedNum--;
                plant(land);
            } else if (type == 2) {
                status = 3;
            } else if (pay(land.seedPrice)) {
                plant(land);
            } else {
                status = 2;
            }
            callback.Invoke("onLandUnLockSuccess", true, JsonMapper.ToJson(new { status = status }));
        }

        public void getUseAccelerators(AndroidJavaProxy callback, int id) {
            Land land = findLand(callback, "onUseAcceleratorsSuccess", id);
            if (land == null) {
                return;
            }
            int status = 0;
            if (state.accelerators > 0) {
                state.accelerators--;
                land.status = 3;
                land.countDownSecond = 0;
                status = 1;
            }
            callback.Invoke("onUseAcceleratorsSuccess", true, JsonMapper.ToJson(new { status = status }));
        }

        public void getBuySeed(AndroidJavaProxy callback, int id) {
            Land land = findLand(callback, "onBuySeedSuccess", id);
            if (land == null) {
                return;
            }
            int status = 0;
            if (pay(land.seedPrice)) {
                land.seedNum++;
                status = 1;
            }
            callback.Invoke("onBuySeedSuccess", true, JsonMapper.ToJson(new { status = status }));
        }

        public void getCloudSpeed(AndroidJavaProxy callback) {
            if (state.cloudNum <= 0) {
                callback.Invoke("onCloudSpeedSuccess", false, "云朵加速次数已用完");
                return;
            }
            state.cloudNum--;
            cloudReadyTime = Time.realtimeSinceStartup + cloudCoolSecond;
            callback.Invoke("onCloudSpeedSuccess", true, JsonMapper.ToJson(new { status = 1, num = state.cloudNum, cloudSecond = cloudCoolSecond }));
        }

        //type 1：果实  2：种子  3：加速剂
        public void getWareHouseData(AndroidJavaProxy callback, int type) {
            if (type < 1 || type > 3) {
                callback.Invoke("onHomeWareListSuccess", false, "没有这个仓库分类" + type);
                return;
            }
            List<object> items = new List<object>();
            if (type == 3) {
                items.Add(new { id = 1, ownNum = state.accelerators });
            } else {
                foreach (Land land in state.landList) {
                    items.Add(new { id = land.id, ownNum = type == 1 ? land.ownNum : land.seedNum });
                }
            }
            callback.Invoke("onHomeWareListSuccess", true, JsonMapper.ToJson(new { landList = items }));
        }

        public void getOrderList(AndroidJavaProxy callback) {
            List<object> orders = new List<object>();
            foreach (Order order in state.farmOrderDataList) {
                orders.Add(new { id = order.id, ownNum = Array.Find(state.landList, land => land.id == order.id).ownNum, targetNum = order.targetNum });
            }
            callback.Invoke("onOrderListSuccess", true, JsonMapper.ToJson(new { orderLevel = state.orderLevel, awardCash = state.awardCash, farmOrderDataList = orders }));
        }

        //没有这块地时回复失败
        private Land findLand(AndroidJavaProxy callback, string reply, int id) {
            Land land = Array.Find(state.landList, found => found.id == id);
            if (land == null) {
                callback.Invoke(reply, false, "没有这块地" + id);
            }
            return land;
        }

        private bool pay(int price) {
            if (state.coins < price) {
                return false;
            }
            state.coins -= price;
            return true;
        }

        private void plant(Land land) {
            land.status = 2;
            land.countDownSecond = land.second;
            land.ripeTime = Time.realtimeSinceStartup + land.second;
        }

        //距离某个时刻还剩的整秒数
        private static int secondsTo(float time) {
            return Math.Max(0, (int)Math.Ceiling(time - Time.realtimeSinceStartup - 0.01f));
        }
    }
}
