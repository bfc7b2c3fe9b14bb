/*
 * Shows one order entry: picks the crop sprite for a numeric id and renders the owned and target
 * counts with a progress bar. Awake builds SpriteDic from the Inspector pairs, and setSeedType
 * needs it, so it must run later. The count text and the choice between the two bar objects depend
 * on whether the owned count has reached the target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 种子信息
/// </summary>
public class Order_item : MonoBehaviour {
    public enum SeedType {
        BAI_CAI, //白菜
        FAN_QIE, //番茄
        NAN_GUA, //南瓜
        LUO_BO, //萝卜
        YU_MI, //玉米
        QIE_ZI, //茄子
        XI_GUA, //西瓜
        PU_TAO, //葡萄
        CAO_MEI, //草莓
    }

    //对植物设置单独图片
    [System.Serializable]
    public struct SeedSprite {
        // 当第一个变量是枚举 代表显示下拉框， 枚举每个条目的意义我们自己定，在最后取值的部分统一定义 方便我们管理
        public SeedType seedType;
        public Sprite seedsprite;
    }

    /// <summary>
    /// Inspector list of enum and sprite pairs; Awake copies it into SpriteDic.
    /// </summary>
    public SeedSprite[] Sprites; // 把弹出条目 与 图片 组成一个结构体去设置

    //种子的种类
    public Dictionary<SeedType, Sprite> SpriteDic;

    public SeedType Spriteflower;

    public SpriteRenderer spriteCompent;

    //seed种子数
    public Text orderNumTv;
    //种子完成的进度
    public Image orderProGreed, orderProRed;

    void Awake() {
        SpriteDic = new Dictionary<SeedType, Sprite>();
        for (int i = 0, len = Sprites.Length; i < len; i++) {
            // When an enum value appears more than once, the first sprite is kept.
            if (!SpriteDic.ContainsKey(Sprites[i].seedType)) {
                SpriteDic.Add(Sprites[i].seedType, Sprites[i].seedsprite);
            }
        }
    }

    /// <summary>
    /// Ids 1 to 9 map to the enum in declaration order. Any other id, including 0, falls back to
    /// BAI_CAI.
    /// </summary>
    public void setSeedType(int id) {
        switch (id) {
            case 1:
                Spriteflower = SeedType.BAI_CAI;
                break;
            case 2:
                Spriteflower = SeedType.FAN_QIE;
                break;
            case 3:
                Spriteflower = SeedType.NAN_GUA;
                break;
            case 4:
                Spriteflower = SeedType.LUO_BO;
                break;
            case 5:
                Spriteflower = SeedType.YU_MI;
                break;
            case 6:
                Spriteflower = SeedType.QIE_ZI;
                break;
            case 7:
                Spriteflower = SeedType.XI_GUA;
                break;
            case 8:
                Spriteflower = SeedType.PU_TAO;
                break;
            case 9:
                Spriteflower = SeedType.CAO_MEI;
                break;
            default:
                Spriteflower = SeedType.BAI_CAI;
                break;
        }
        // If no sprite is registered for the type, the current sprite is left unchanged.
        if (SpriteDic.ContainsKey(Spriteflower)) {
            spriteCompent.sprite = SpriteDic[Spriteflower];
        }
    }

    //设置果实数量
    public void setOrderNum(int ownNum, int targetNum) {
        // A count at or above the target shows only the green bar. Otherwise the red bar fills by
        // ratio, so 3 of 12 gives 0.25. A target of 0 with a non-negative count takes this branch,
        // so the division never sees a zero target there.
        if (ownNum >= targetNum) {
            orderNumTv.text = "<color=#46CD81>" + ownNum + "</color><color=#B9622A>/" + targetNum + "</color>";
            orderProGreed.gameObject.SetActive(true);
            orderProRed.gameObject.SetActive(false);
        } else {
            orderNumTv.text = "<color=#DB3D3D>" + ownNum + "</color><color=#B9622A>/" + targetNum + "</color>";
            orderProGreed.gameObject.SetActive(false);
            orderProRed.gameObject.SetActive(true);
            orderProRed.fillAmount = (ownNum * 1.0f) / (targetNum * 1.0f);
        }
    }
}
