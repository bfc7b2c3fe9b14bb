/*
 * Fills the warehouse grid with one WareItem for each entry the host returns for the selected tab.
 * setContentList sends the request only while this object's Toggle is on. It stores the tab in
 * clickType so the later reply knows whether to show fruit, seed or accelerator art. The reply
 * clears the grid and places the new items by their index.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 仓库弹窗
/// </summary>
public class HomeWareControl : MonoBehaviour, GameListenerHelper.IHomeWareListener {
    //仓库列表
    public GameObject wareGrid;
    public GameObject wareItem;
    private int clickType;
    /// <summary>
    /// Fixed slots for a 4-column grid, nine positions in all; from the tenth on, items go on in
    /// rows below the last one, at the spacing of the last two.
    /// </summary>
    private float[] wareItemX={-220, -70, 70, 220, -220, -70, 70, 220, -220 };
    private float[] wareItemY={190, 190, 190, 190, 20, 20, 20, 20, -160 };

    private AndroidJavaObject mainActivity;

    void Awake() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Start() {
        setContentList(1);
    }

    //切换仓库的tab
    public void setContentList(int type) {
        // Only the Toggle on this same object is checked. A tab whose Toggle is off sends no
        // request.
        if (GetComponent<Toggle>().isOn) {
            clickType = type;
            Debug.Log("tab" + type);
            try {
                //调用安卓端方法获取仓库数据
                mainActivity.Call("getWareHouseData", new GameListenerHelper.ICallBackListener(this), type);
            } catch (System.Exception e) {
                Debug.Log("getWareHouseData ERROR" + e.Message);
                // On exception, a fixed nine-entry list is parsed with LitJson and shown as if the
                // host had replied.
                LandListEntity bean = LitJson.JsonMapper.ToObject<LandListEntity>(new JsonReader("{\"landList\":[{\"id\":1,\"ownNum\":1},{\"id\":2,\"ownNum\":33},{\"id\":3,\"ownNum\":33},{\"id\":4,\"ownNum\":33},{\"id\":5,\"ownNum\":33},{\"id\":6,\"ownNum\":33},{\"id\":7,\"ownNum\":33},{\"id\":8,\"ownNum\":33},{\"id\":9,\"ownNum\":33}]}"));
                onHomeWareListResult(bean.landList);
            }
        }
    }
    
    public void onHomeWareListResult(LandEntity[] landList) {
        Debug.Log("onHomeWareListResult" + (landList == null ? 0 : landList.Length));
        // Destroy takes effect at the end of the frame, so childCount stays stable while the loop
        // walks every old child by index.
        for (int i = 0, len = wareGrid.transform.childCount; i < len; i++) {
            Destroy(wareGrid.transform.GetChild(i).gameObject);
        }
        if (landList != null) {
            for (int i = 0; i < landList.Length; i++) {
                GameObject gameObj = Instantiate(wareItem, new Vector2(0, 0), Quaternion.identity) as GameObject;
                gameObj.transform.parent = wareGrid.transform;
                // The column is i % 4. Rows come from the table for i below 9, and beyond that
                // each extra row is 180 lower than -160. For example, i = 5 gives (-70, 20) and i
                // = 12 gives (-220, -340).
                gameObj.transform.localPosition = new Vector2(wareItemX[i % 4], i < wareItemY.Length ? wareItemY[i] : wareItemY[8] + (wareItemY[8] - wareItemY[4]) * (i / 4 - 2));
                // Any other clickType keeps the prefab's default art, but the count is still set.
                switch (clickType) {
                    case 1://果实
                        gameObj.GetComponent<WareItem>().setFruitType(landList[i].id);
                        break;
                    case 2://种子
                        gameObj.GetComponent<WareItem>().setSeedType(landList[i].id);
                        break;
                    case 3://加速剂
                        gameObj.GetComponent<WareItem>().setJsjType(landList[i].id);
                        break;
                }
                gameObj.GetComponent<WareItem>().setWareNum(landList[i].ownNum);
            }
        }
    }

    /// <summary>
    /// Errors are only logged, and the grid keeps its previous items.
    /// </summary>
    public void onError(string message) {
        Debug.Log("tab" + message);
    }
}
