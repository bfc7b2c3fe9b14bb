/*
 * One warehouse cell. The setters put a fruit, seed or accelerator sprite on the renderer and the
 * count into the text. Fruit and seed ids are 1-based, so id 1 uses index 0, while setJsjType
 * shows the single jsjSprite whatever its id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仓库里的一格
/// </summary>
public class WareItem : MonoBehaviour {

    //果实和种子图片按id 1-9，加速剂只有一种
    public Sprite[] fruitSprites, seedSprites;
    public Sprite jsjSprite;
    public SpriteRenderer spriteCompent;

    //数量
    public Text wareNumTv;

    public void setFruitType(int id) {
        spriteCompent.sprite = fruitSprites[id - 1];
    }

    public void setSeedType(int id) {
        spriteCompent.sprite = seedSprites[id - 1];
    }

    public void setJsjType(int id) {
        spriteCompent.sprite = jsjSprite;
    }

    public void setWareNum(int num) {
        wareNumTv.text = num.ToString();
    }
}
