/*
 * Shows the fruit sprite for a 1-based crop id, so id 3 uses fruitSprites[2].
 */
using UnityEngine;

/// <summary>
/// 地块上的果实图片
/// </summary>
public class RipeFruit : MonoBehaviour {

    //九种作物的果实图片，按id 1-9
    public Sprite[] fruitSprites;
    public SpriteRenderer spriteCompent;

    public void setFruitType(int id) {
        spriteCompent.sprite = fruitSprites[id - 1];
    }
}
