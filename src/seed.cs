/*
 * Shows the seed sprite for a 1-based crop id, so id 9 uses seedSprites[8].
 */
using UnityEngine;

/// <summary>
/// 地块上的种子图片
/// </summary>
public class seed : MonoBehaviour {

    //九种作物的种子图片，按id 1-9
    public Sprite[] seedSprites;
    public SpriteRenderer spriteCompent;

    public void setSeedType(int id) {
        spriteCompent.sprite = seedSprites[id - 1];
    }
}
