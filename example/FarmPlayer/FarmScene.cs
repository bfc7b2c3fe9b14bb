/*
 * Builds in code the objects the game scripts expect, then runs the engine. start empties the
 * engine, registers buildFarm with SceneManager under the name FramGame, creates the loading
 * object and runs one simulated second. buildFarm makes the Canvas with the title bar, nine lands,
 * dialogs, warehouse, orders and toast holder. It sets each script's public fields to newly made
 * children or components before any frame runs. Templates for copying hang under the inactive
 * prefabs object, and every land and template shares the placeholder sprite arrays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 搭建场景（代替Unity编辑器里的加载页和 FramGame 场景），图片都是空白占位图
/// </summary>
public static class FarmScene {

    //九种作物，地块 land1-land9 的 tag
    public static readonly string[] crops = { "白菜", "番茄", "南瓜", "萝卜", "玉米", "茄子", "西瓜", "葡萄", "草莓" };

    //从加载页开始，运行到农场出现（加载约0.5秒）
    public static void start() {
        // Removes every object, pending destroy, coroutine and scene load, so a repeated start
        // cannot find the previous farm's objects by name.
        Engine.clear();
        SceneManager.register("FramGame", buildFarm);
        GameObject loading = new GameObject("loading");
        // The field is assigned before any frame runs: AddComponent does not wake the script here,
        // so its Awake and Start come later and find the field already set.
        loading.AddComponent<LoadIngGame>().loading_index = child(loading, "loading_index").AddComponent<Image>();
        // One second is Math.Round(1 * 10) = 10 frames of 0.1 s.
        Engine.run(1f);
    }

    private static void buildFarm() {
        GameObject canvas = new GameObject("Canvas");
        //预制体放在未激活的物体下，不会被唤醒，也找不到
        GameObject prefabs = new GameObject("prefabs");
        // Children keep their own active flag, so a copy made by Instantiate becomes an active
        // root object that is woken at once.
        prefabs.SetActive(false);
        // Index i is crop i, named crops[i] or crops[i] plus 种子. Scripts read it as id - 1, so id
        // 1 is 白菜.
        Sprite[] fruitSprites = sprites(""), seedSprites = sprites("种子");

        //顶部信息栏
        TitleControl title = child(canvas, "TitleView").AddComponent<TitleControl>();
        title.coinNumTv = text(title.gameObject, "coinNum");
        title.moneyNumTv = text(title.gameObject, "moneyNum");
        title.subClockNumTv = text(title.gameObject, "subClockNum");
        title.cloudSecondTv = text(title.gameObject, "cloudSecond");

        //田地
        GameObject formLand = child(canvas, "Form_land");
        FarmControl farm = formLand.AddComponent<FarmControl>();
        farm.cloudSpeedImgBtn = child(formLand, "cloudSpeedBtn");
        farm.cloudSpeedAnim = child(prefabs, "cloudSpeedAnim");
        GameObject acceleratedWater = child(prefabs, "acceleratedWater");
        for (int i = 0; i < crops.Length; i++) {
            GameObject landObj = child(formLand, "land" + (i + 1));
            landObj.tag = crops[i];
            LandControl land = landObj.AddComponent<LandControl>();
            land.greenLand = child(landObj, "greenLand");
            land.yellowLand = child(landObj, "yellowLand");
            land.unPlantLand = child(landObj, "unPlantLand");
            land.paiziView = child(landObj, "paizi");
            land.unLock_nameTv = text(land.paiziView, "unLock_name");
            land.unLock_priceTv = text(land.paiziView, "unLock_price");
            land.pipe_fruit = child(landObj, "pipe_fruit");
            land.waterView = child(landObj, "water");
            land.coinView = child(landObj, "coin");
            land.fruit_timeTv = text(landObj, "fruit_time");
            land.acceleratedWaterObj = acceleratedWater;
            land.acceleratedWaterParentObj = child(landObj, "waterEffect");
            seed seedView = landObj.AddComponent<seed>();
            seedView.seedSprites = seedSprites;
            // The seed renderer sits under yellowLand and the fruit renderer under pipe_fruit, so
            // show prints each one only while that parent is active.
            seedView.spriteCompent = child(land.yellowLand, "seed").AddComponent<SpriteRenderer>();
            RipeFruit fruit = landObj.AddComponent<RipeFruit>();
            fruit.fruitSprites = fruitSprites;
            fruit.spriteCompent = child(land.pipe_fruit, "fruit").AddComponent<SpriteRenderer>();
        }

        //弹框，背景和每个弹框都先隐藏
        GameObject dialogObj = child(canvas, "dialog");
        DialogControl dialog = dialogObj.AddComponent<DialogControl>();
        // Each popup is deactivated right after it is created, so it is neither woken nor found by
        // name until something activates it. dialogObj itself stays active, so it can still be
        // looked up by name.
        dialog.dialog = hidden(dialogObj, "dialogBg");
        dialog.get_coin = hidden(dialogObj, "get_coin");
        dialog.jiasu = hidden(dialogObj, "jiasu");
        dialog.jiesuodikuai = hidden(dialogObj, "jiesuodikuai");
        dialog.coin_not_enough = hidden(dialogObj, "coin_not_enough");
        dialog.use_speed_water = hidden(dialogObj, "use_speed_water");
        dialog.seed_not_enough = hidden(dialogObj, "seed_not_enough");
        dialog.cloud_speed = hidden(dialogObj, "cloud_speed");
        // GameObject.Find cannot reach this text inside the hidden cloud_speed popup, so it is
        // handed over as a reference.
        dialog.cloudSpeedNumTv = text(dialog.cloud_speed, "cloudSpeedNum");
        dialog.homeWare = hidden(dialogObj, "homeWare");

        //仓库
        GameObject wareTab = child(dialog.homeWare, "wareTab");
        wareTab.AddComponent<Toggle>().isOn = true;
        HomeWareControl homeWare = wareTab.AddComponent<HomeWareControl>();
        homeWare.wareGrid = child(dialog.homeWare, "wareGrid");
        homeWare.wareItem = child(prefabs, "wareItem");
        // Instantiate points each copy's spriteCompent and wareNumTv at the copy's own components,
        // while the sprite arrays and jsjSprite stay shared with the template.
        WareItem wareItem = homeWare.wareItem.AddComponent<WareItem>();
        wareItem.fruitSprites = fruitSprites;
        wareItem.seedSprites = seedSprites;
        wareItem.jsjSprite = new Sprite { name = "加速剂" };
        wareItem.spriteCompent = homeWare.wareItem.AddComponent<SpriteRenderer>();
        wareItem.wareNumTv = text(homeWare.wareItem, "wareNum");

        //订单
        GameObject orderObj = child(canvas, "order");
        OrderControl order = orderObj.AddComponent<OrderControl>();
        order.orderLevelTv = text(orderObj, "orderLevel");
        order.awardCashTv = text(orderObj, "awardCash");
        order.orderGrid = child(orderObj, "orderGrid");
        order.orderItem = child(prefabs, "orderItem");
        Order_item orderItem = order.orderItem.AddComponent<Order_item>();
        // Order items use fruit images: entry i pairs the enum value numbered i with
        // fruitSprites[i].
        orderItem.Sprites = new Order_item.SeedSprite[crops.Length];
        for (int i = 0; i < crops.Length; i++) {
            orderItem.Sprites[i].seedType = (Order_item.SeedType)i;
            orderItem.Sprites[i].seedsprite = fruitSprites[i];
        }
        orderItem.spriteCompent = order.orderItem.AddComponent<SpriteRenderer>();
        orderItem.orderNumTv = text(order.orderItem, "orderNum");
        orderItem.orderProGreed = child(order.orderItem, "orderProGreed").AddComponent<Image>();
        orderItem.orderProRed = child(order.orderItem, "orderProRed").AddComponent<Image>();

        //提示
        GameObject toastObj = child(canvas, "toast");
        toastObj.tag = "toast";
        ToastManager toast = toastObj.AddComponent<ToastManager>();
        toast.toastItem = child(prefabs, "toastItem");
        toast.toastItem.AddComponent<Text>();
    }

    private static GameObject child(GameObject parent, string name) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    private static GameObject hidden(GameObject parent, string name) {
        GameObject go = child(parent, name);
        go.SetActive(false);
        return go;
    }

    private static Text text(GameObject parent, string name) {
        return child(parent, name).AddComponent<Text>();
    }

    private static Sprite[] sprites(string suffix) {
        Sprite[] sprites = new Sprite[crops.Length];
        for (int i = 0; i < crops.Length; i++) {
            sprites[i] = new Sprite { name = crops[i] + suffix };
        }
        return sprites;
    }
}
