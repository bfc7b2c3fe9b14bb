/*
 * Drives one farm plot's visuals from the LandEntity updates broadcast by FarmControl and sends
 * the plot's taps back to it. updateLand ignores entries whose name differs from this object's
 * tag. For a matching entry it stores the id, resets all overlays, then enables the set that fits
 * the status. Ripening plots run a per-second countdown coroutine. Accelerator taps play a 1.5 s
 * animation before the request is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地块控制
/// </summary>
public class LandControl : MonoBehaviour {
    public GameObject greenLand, yellowLand, unPlantLand;
    public GameObject paiziView, pipe_fruit, waterView, coinView;
    public Text unLock_priceTv, unLock_nameTv, fruit_timeTv;
    /// <summary>
    /// Land id from the last matching updateLand. It stays 0 until one arrives, and every request
    /// from this plot sends it.
    /// </summary>
    private int fruit_id;
    private Coroutine fruitTimeControl;
    private Coroutine acceleratedWaterControl;
    private GameObject acceleratedWater;
    public GameObject acceleratedWaterObj, acceleratedWaterParentObj;

    //解锁地块类型 1：金币解锁  2：种子解锁  3：金币/种子解锁  4：使用加速剂
    public void onClickLandType(int type) {
        // The accelerator request waits until the water animation ends, and the drop icon is
        // hidden at once.
        if (type == 4) {
            if (acceleratedWaterControl != null) {
                StopCoroutine(acceleratedWaterControl);
            }
            waterView.SetActive(false);
            acceleratedWaterControl = StartCoroutine(showAcceleratedWaterAnimation());
        } else {
            GameObject.Find("Form_land").GetComponent<FarmControl>().onClickUnlockLand(fruit_id, type);
        }
    }

    //普通果实信息
    public void updateLand(LandEntity land) {
        //广播给当前收到的tag，如果land和tag相同的。
        if (land.name.Equals(transform.tag)) {
            fruit_id = land.id;
            // Each try keeps an exception from one component call from stopping the rest of the
            // update.
            try {
                GetComponent<seed>().setSeedType(fruit_id);
            } catch (System.Exception e) {
                Debug.Log("Seed ERROR" + e.Message);
            }
            try {
                GetComponent<RipeFruit>().setFruitType(fruit_id);
            } catch (System.Exception e) {
                Debug.Log("RipeFruit ERROR" + e.Message);
            }
            // Every overlay is switched off first, so nothing from the previous status carries
            // over into the new one.
            greenLand.SetActive(false);
            yellowLand.SetActive(false);
            unPlantLand.SetActive(false);
            paiziView.SetActive(false);
            pipe_fruit.SetActive(false);
            waterView.SetActive(false);
            coinView.SetActive(false);
            fruit_timeTv.gameObject.SetActive(false);
            switch (land.status) {
                case 0: //0:未开垦
                    greenLand.SetActive(true);
                    break;
                case 1: //1：没种植
                    unPlantLand.SetActive(true);
                    break;
                case 2: //2：成熟中(小水滴加速剂显示)
                    yellowLand.SetActive(true);
                    pipe_fruit.SetActive(true);
                    waterView.SetActive(true);
                    // Only the ripening status starts a countdown, using the remaining seconds
                    // sent by the server.
                    setFruitTime(land.countDownSecond);
                    break;
                case 3: //3：已成熟(小金币活动时间显示)
                    yellowLand.SetActive(true);
                    coinView.SetActive(true);
                    pipe_fruit.SetActive(true);
                    break;
                case 4: //4：解锁(显示解锁框)
                    unLock_nameTv.text = "解锁" + land.name;
                    unLock_priceTv.text = land.unlockPrice.ToString();
                    greenLand.SetActive(true);
                    paiziView.SetActive(true);
                    break;
                default: //0:未开垦
                    greenLand.SetActive(true);
                    break;
            }
        }
    }

    //显示时间倒计时
    private void setFruitTime(int second) {
        Debug.Log("second" + second);
        if (fruitTimeControl != null) {
            StopCoroutine(fruitTimeControl);
        }
        fruit_timeTv.gameObject.SetActive(true);
        fruitTimeControl = StartCoroutine(fruitCountDown(second));
    }

    //果实倒计时开始
    private IEnumerator fruitCountDown(int second) {
        // Ticks once per real-time second, so the time scale does not slow it. With second = 3 the
        // label reads 2, 1, 0 over three ticks, and the fourth tick hides it and stops the
        // coroutine through its stored handle. A negative start never enters the loop, so the
        // label stays shown with its old text.
        int coinTime = second;
        while (coinTime >= 0) {
            yield return new WaitForSecondsRealtime(1f);
            if (coinTime <= 0) {
                fruit_timeTv.gameObject.SetActive(false);
                StopCoroutine(fruitTimeControl);
            } else {
                coinTime--;
            }
            fruit_timeTv.text = UnityUtil.getCountdown(coinTime);
        }
    }

    /// <summary>
    /// Replaces any earlier drop animation and waits 1.5 s of scaled time. It then removes the drop
    /// and only afterwards sends type 4 for this plot, which FarmControl turns into a
    /// use-accelerator request.
    /// </summary>
    private IEnumerator showAcceleratedWaterAnimation() {
        if (acceleratedWater != null) {
            Destroy(acceleratedWater);
        }
        acceleratedWater = Instantiate(acceleratedWaterObj, acceleratedWaterParentObj.transform.position, Quaternion.identity) as GameObject;
        acceleratedWater.transform.parent = acceleratedWaterParentObj.transform;
        yield return new WaitForSeconds(1.5f);
        Destroy(acceleratedWater);
        GameObject.Find("Form_land").GetComponent<FarmControl>().onClickUnlockLand(fruit_id, 4);
    }
}
