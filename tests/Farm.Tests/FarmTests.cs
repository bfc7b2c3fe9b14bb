/*
 * Drives the farm scene end to end through xUnit facts. play builds a JSON reply with home fields
 * and a land list, hands it to a MainActivity set as UnityPlayer.currentActivity, and starts
 * FarmScene. tap sends a message to a named object and advances the engine. shown, text, sprite
 * and items read the scene back through GameObject.Find. The engine state is static, so every fact
 * begins with play or FarmScene.start instead of reusing an earlier scene, and Engine.run moves
 * time forward for countdowns, toasts and effects.
 */
using System.Linq;
using com.unity3d.player;
using com.ym.game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//引擎替身是静态的，测试不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FarmTests {

    //小农场：home 是首页字段，每块地按顺序是 land1、land2……
    private static void play(string home, params string[] lands) {
        // Land i gets id i+1, the crop name at index i of FarmScene.crops, an unlock price of 100,
        // a seed price of 10 and 60 seconds of growth, followed by the caller's fields. For
        // example, "'status':1" as the first land becomes
        // {'id':1,'name':crops[0],...,'second':60,'status':1}.
        string landList = string.Join(",", lands.Select((land, i) => "{'id':" + (i + 1) + ",'name':'" + FarmScene.crops[i] + "','unlockPrice':100,'seedPrice':10,'second':60," + land + "}"));
        // Single quotes are swapped for double quotes only after the whole text is joined, so no
        // field may contain a quote of its own. The home fields follow the empty
        // farmOrderDataList, which is where the order test writes its own list.
        UnityPlayer.currentActivity = new MainActivity(("{'farmOrderDataList':[]," + home + ",'landList':[" + landList + "]}").Replace('\'', '"'));
        FarmScene.start();
    }

    private static void tap(string name, string method, object arg = null) {
        GameObject.Find(name).SendMessage(method, arg);
        // Running 0.1 seconds after each message lets the assertions see what the message set off
        // within that time.
        Engine.run(0.1f);
    }

    private static bool shown(string path) {
        // A null from Find counts as hidden, since in Unity Find only returns active objects.
        return GameObject.Find(path) != null;
    }

    private static string text(string path) {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    private static string sprite(string path) {
        return GameObject.Find(path).GetComponent<SpriteRenderer>().sprite.name;
    }

    //格子里每一项：图片名:数量
    private static string[] items(string grid) {
        Transform t = GameObject.Find(grid).transform;
        // A grid holding one cabbage cell with the count 6 yields "白菜:6".
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).Select(item => item.GetComponent<SpriteRenderer>().sprite.name + ":" + item.GetChild(0).GetComponent<Text>().text).ToArray();
    }

    private static DialogControl dialog() {
        return GameObject.Find("dialog").GetComponent<DialogControl>();
    }

    [Fact]
    public void loadingSceneLoadsTheFarm() {
        play("'coins':0", "'status':4");
        Assert.Null(GameObject.Find("loading"));
        Assert.Equal("解锁白菜", text("land1/paizi/unLock_name"));
    }

    [Fact]
    public void plotsShowTheirStatus() {
        // Land 3 starts at 3725 seconds (1 h 2 min 5 s); after one second it must read 01:02:04.
        play("'coins':0", "'status':0", "'status':1", "'status':2,'countDownSecond':3725", "'status':3", "'status':4");
        Assert.True(shown("land1/greenLand") && !shown("land1/paizi"));
        Assert.True(shown("land2/unPlantLand") && !shown("land2/greenLand"));
        Engine.run(1f);
        Assert.Equal("01:02:04", text("land3/fruit_time"));
        Assert.True(shown("land3/water"));
        Assert.Equal("南瓜种子", sprite("land3/yellowLand/seed"));
        Assert.Equal("南瓜", sprite("land3/pipe_fruit/fruit"));
        Assert.True(shown("land4/coin") && !shown("land4/water"));
        Assert.Equal("100", text("land5/paizi/unLock_price"));
    }

    [Fact]
    public void unlockThenPlantWithOwnOrBoughtSeed() {
        // Unlocking land 1 costs its 100, land 1 then plants its one owned seed, and land 2 buys a
        // seed for 10 before planting, so 150 - 100 - 10 leaves 40.
        play("'coins':150", "'status':4,'seedNum':1", "'status':1");
        tap("land1", "onClickLandType", 1);
        Assert.True(shown("land1/unPlantLand"));
        tap("land1", "onClickLandType", 2);
        tap("land2", "onClickLandType", 3);
        Assert.True(shown("land1/water") && shown("land2/water"));
        tap("TitleView", "getHomeInfo");
        Assert.Equal("40", text("TitleView/coinNum"));
    }

    [Fact]
    public void acceleratorWaterRipensAfterItsEffect() {
        // With one accelerator the watering effect shows first, and the land only shows its coin
        // once the effect is gone 1.5 seconds later.
        play("'coins':0,'accelerators':1", "'status':2,'countDownSecond':600");
        tap("land1", "onClickLandType", 4);
        Assert.True(shown("land1/waterEffect/acceleratedWater") && !shown("land1/coin"));
        Engine.run(1.5f);
        Assert.False(shown("land1/waterEffect/acceleratedWater"));
        Assert.True(shown("land1/coin"));
    }

    [Fact]
    public void cloudBoost() {
        // Using one of two clouds leaves one, starts a 300-second boost shown as 00:05:00, and 2
        // seconds later the timer reads 00:04:58 and the animation has stopped.
        play("'coins':0,'cloudNum':2", "'status':0");
        tap("dialog", "showCloudSpeedDialog");
        Assert.True(shown("dialog/cloud_speed"));
        tap("Form_land", "onClickCloudSpeed");
        Assert.False(shown("dialog/cloud_speed"));
        Assert.Equal("每天晚上0点重置视频次数(剩余1次)", dialog().cloudSpeedNumTv.text);
        Assert.Equal("00:05:00", text("TitleView/cloudSecond"));
        Assert.True(shown("cloudSpeedBtn/cloudSpeedAnim"));
        Engine.run(2f);
        Assert.False(shown("cloudSpeedBtn/cloudSpeedAnim"));
        Assert.Equal("00:04:58", text("TitleView/cloudSecond"));
    }

    [Fact]
    public void buySeedRefreshesTheTitle() {
        // One seed at price 10 out of 15 coins leaves 5, and that seed is then enough for land 1
        // to plant.
        play("'coins':15", "'status':1");
        tap("Form_land", "onBuySeed", 1);
        Assert.Equal("5", text("TitleView/coinNum"));
        tap("land1", "onClickLandType", 2);
        Assert.True(shown("land1/water"));
    }

    [Fact]
    public void titleShowsHomeInfo() {
        // Cents are shown as currency units with two decimals, so 1234 becomes "12.34".
        play("'coins':250,'cents':1234,'subClockNum':3,'cloudNum':2", "'status':0");
        Assert.Equal("250", text("TitleView/coinNum"));
        Assert.Equal("12.34", text("TitleView/moneyNum"));
        Assert.Equal("3", text("TitleView/subClockNum"));
        Assert.Equal(2, dialog().CloudSpeedNum);
    }

    [Fact]
    public void warehouseShowsFruits() {
        play("'coins':0", "'status':1,'ownNum':6", "'status':1,'ownNum':3");
        tap("dialog", "showHomeWareDialog");
        Assert.Equal(new[] { "白菜:6", "番茄:3" }, items("wareGrid"));
        //九格以外的物品接着往下排
        GameObject.Find("wareTab").GetComponent<HomeWareControl>().onHomeWareListResult(Enumerable.Range(1, 10).Select(n => new LandEntity { id = 1, ownNum = n }).ToArray());
        Engine.run(0.1f);
        Transform tenth = GameObject.Find("wareGrid").transform.GetChild(9);
        Assert.Equal("10", tenth.GetChild(0).GetComponent<Text>().text);
        // The tenth item sits at index 9, past the nine visible cells, and must be placed further
        // down at (-70, -160).
        Assert.Equal((-70f, -160f), (tenth.localPosition.x, tenth.localPosition.y));
        tap("dialog", "closeHomeWareDialog");
        Assert.False(shown("homeWare"));
    }

    [Fact]
    public void ordersShowLevelAwardAndProgress() {
        // Order 1 needs 5 and land 1 owns 6, so it counts as done. Order 2 needs 4 and land 2 owns
        // 1, so it stays open.
        play("'coins':0,'orderLevel':2,'awardCash':550,'farmOrderDataList':[{'id':1,'targetNum':5},{'id':2,'targetNum':4}]", "'status':1,'ownNum':6", "'status':1,'ownNum':1");
        Assert.Equal("2", text("order/orderLevel"));
        Assert.Equal("5.50", text("order/awardCash"));
        Transform grid = GameObject.Find("orderGrid").transform;
        Order_item done = grid.GetChild(0).GetComponent<Order_item>(), open = grid.GetChild(1).GetComponent<Order_item>();
        Assert.Equal("白菜", done.spriteCompent.sprite.name);
        Assert.True(done.orderProGreed.gameObject.activeSelf && !done.orderProRed.gameObject.activeSelf);
        // An open order shows the owned count in red beside the target, and its red bar is filled
        // 1/4 = 0.25.
        Assert.Equal("<color=#DB3D3D>1</color><color=#B9622A>/4</color>", open.orderNumTv.text);
        Assert.True(open.orderProRed.gameObject.activeSelf && !open.orderProGreed.gameObject.activeSelf);
        Assert.Equal(0.25f, open.orderProRed.fillAmount);
    }

    [Fact]
    public void dialogsShowAndClose() {
        play("'coins':0,'cloudNum':1", "'status':0");
        Assert.Equal("每天晚上0点重置视频次数(剩余1次)", dialog().cloudSpeedNumTv.text);
        // Each entry pairs the suffix of the show and close methods with the name of the child
        // object they toggle.
        string[] dialogs = { "GetCoin get_coin", "GetJiasu jiasu", "JieSuoDiKuai jiesuodikuai", "CoinNotEnough coin_not_enough", "SeedNotEnough seed_not_enough", "UseSpeedWater use_speed_water", "CloudSpeedDialog cloud_speed", "HomeWareDialog homeWare" };
        foreach (string[] pair in dialogs.Select(d => d.Split(' '))) {
            tap("dialog", "show" + pair[0]);
            Assert.True(shown("dialog/" + pair[1]), pair[1]);
            // Every dialog except the warehouse also shows the shared dialogBg backdrop.
            Assert.Equal(pair[1] != "homeWare", shown("dialog/dialogBg"));
            tap("dialog", "close" + pair[0]);
            Assert.False(shown("dialog/" + pair[1]) || shown("dialog/dialogBg"), pair[1]);
        }
    }

    [Fact]
    public void hostErrorsReachOnError() {
        // One cloud and a land 2 seconds from ripe; the cloud dialog is left open while 3 seconds
        // pass.
        play("'coins':0,'cloudNum':1", "'status':2,'countDownSecond':2,'ownNum':4");
        tap("dialog", "showCloudSpeedDialog");
        Engine.run(3f);
        Assert.True(shown("land1/water"));
        // The unlock handler is called directly with 99 and 1, and afterwards the cloud dialog
        // must be closed and land 1 must show its coin.
        GameObject.Find("Form_land").GetComponent<FarmControl>().onClickUnlockLand(99, 1);
        Assert.False(shown("dialog/cloud_speed"));
        Assert.True(shown("land1/coin"));
        tap("dialog", "showHomeWareDialog");
        // Tab 7 is not one of the tabs 1 to 3 used elsewhere, and the grid must keep the fruit
        // list it already shows.
        tap("wareTab", "setContentList", 7);
        Assert.Equal(new[] { "白菜:4" }, items("wareGrid"));
        //田地列表本身出错时不再反复请求
        ListLandFails host = new ListLandFails();
        UnityPlayer.currentActivity = host;
        FarmScene.start();
        // A failed land list must be requested once and not again; the host throws on a fourth
        // call, so a repeating retry fails the fact.
        Assert.Equal(1, host.calls);
    }

    //田地列表总是回复出错的安卓端，请求太多次就抛出
    public class ListLandFails {
        /// <summary>
        /// Counts getListLand calls across the scene start.
        /// </summary>
        public int calls;

        public void getListLand(AndroidJavaProxy callback) {
            if (++calls > 3) {
                throw new System.Exception("too many getListLand");
            }
            // Replies through the callback's success method with false and an error message
            // instead of a land list.
            callback.Invoke("onFarmLandListSuccess", false, "网络错误");
        }
    }

    //以下是各个任务依赖的规则
    [Fact]
    public void shortRepliesOpenTheirDialogs() {
        // With 5 coins every action fails: unlocking costs 100, land 2 owns no seed, buying one
        // costs 10, and land 3 has no accelerator.
        play("'coins':5", "'status':4", "'status':1", "'status':2,'countDownSecond':60");
        string[] taps = { "land1 1 coin_not_enough", "land2 2 seed_not_enough", "land2 3 coin_not_enough", "land3 4 jiasu" };
        foreach (string[] t in taps.Select(t => t.Split(' '))) {
            tap(t[0], "onClickLandType", int.Parse(t[1]));
            Engine.run(1.5f);
            Assert.True(shown("dialog/" + t[2]), t[1]);
            // Each dialog is hidden before the next tap, so the next assertion sees only the
            // dialog that tap opened.
            GameObject.Find("dialog/" + t[2]).SetActive(false);
        }
        tap("Form_land", "onBuySeed", 2);
        Assert.True(shown("dialog/coin_not_enough"));
        // The failed actions must leave land 2 unplanted and land 3 still waiting for water.
        Assert.True(shown("land2/unPlantLand") && shown("land3/water"));
    }

    [Fact]
    public void cloudDialogToastsWhenUsedUpOrWaiting() {
        // With no clouds left, opening the dialog shows a toast instead, and the toast is gone
        // after 2 seconds.
        play("'coins':0,'cloudNum':0", "'status':0");
        tap("dialog", "showCloudSpeedDialog");
        Assert.False(shown("dialog/cloud_speed"));
        Assert.Equal("云朵加速已用完，明天再用吧~", text("toast/toastItem"));
        Engine.run(2f);
        Assert.False(shown("toast/toastItem"));
        // A second scene with two clouds starts a boost first, so opening the dialog during the
        // boost shows the waiting toast instead.
        play("'coins':0,'cloudNum':2", "'status':0");
        tap("Form_land", "onClickCloudSpeed");
        tap("dialog", "showCloudSpeedDialog");
        Assert.False(shown("dialog/cloud_speed"));
        Assert.Equal("稍等片刻，云朵马上就来~", text("toast/toastItem"));
    }

    [Fact]
    public void warehouseTabsAndToggleOff() {
        play("'coins':0,'accelerators':2", "'status':1,'seedNum':4,'ownNum':6");
        tap("dialog", "showHomeWareDialog");
        tap("wareTab", "setContentList", 2);
        Assert.Equal(new[] { "白菜种子:4" }, items("wareGrid"));
        tap("wareTab", "setContentList", 3);
        Assert.Equal(new[] { "加速剂:2" }, items("wareGrid"));
        // With the toggle off, switching to tab 1 must leave the accelerator list in place.
        GameObject.Find("wareTab").GetComponent<Toggle>().isOn = false;
        tap("wareTab", "setContentList", 1);
        Assert.Equal(new[] { "加速剂:2" }, items("wareGrid"));
    }

    [Fact]
    public void countdownsStopAtZero() {
        play("'coins':0", "'status':2,'countDownSecond':2");
        TitleControl title = GameObject.Find("TitleView").GetComponent<TitleControl>();
        // Both timers are set to 2 seconds: the land countdown and the cloud countdown.
        title.onCloudSecondResult(2);
        Engine.run(2f);
        Assert.Equal("00:00:00", text("land1/fruit_time"));
        Engine.run(2f);
        // After four seconds the land timer is hidden, while the cloud timer stays at zero instead
        // of going negative.
        Assert.False(shown("land1/fruit_time"));
        Assert.Equal("00:00:00", text("TitleView/cloudSecond"));
        Assert.Equal(0, title.CloudSpeedTime);
    }

    [Fact]
    public void withoutHostTheSampleDataIsDrawn() {
        // With no activity set, the scene draws its built-in sample lands and a full nine-cell
        // warehouse.
        UnityPlayer.currentActivity = null;
        FarmScene.start();
        Assert.Equal("解锁番茄", text("land2/paizi/unLock_name"));
        Assert.True(shown("land3/unPlantLand"));
        tap("dialog", "showHomeWareDialog");
        Assert.Equal(9, items("wareGrid").Length);
        Assert.Equal("白菜:1", items("wareGrid")[0]);
    }
}
