/*
 * Draws a health bar with an optional shield overlay and a row of tick marks. UpdateHp sets both
 * sliders from hp and shield as fractions of hpmax, and hides the shield bar when shield is zero
 * or less. UpdataTile rebuilds the ticks from hpmax and runs once in Start, so hpmax must be set
 * before the item starts, or the method must be called again after hpmax changes.
 */
using UnityEngine;
using UnityEngine.UI;


namespace WELRINOR
{
/// <summary>
/// Hp条
/// </summary>
public class HpBarItem : BaseUIItem
{
    public int Id;
    public int hp;
    public int shield;
    public int hpmax;
    public Slider HpBarSlider;
    public Slider ShieldBarSlider;
    public Transform TilePanle;
    public Transform TilePrefab;

    // Use this for initialization
    void Start () {
        UpdataTile();
    }

    public void UpdateHp()
    {
        HpBarSlider.gameObject.SetActive(true);
        TilePanle.gameObject.SetActive(true);
        HpBarSlider.value = (float)hp / (float)hpmax;
        if (shield > 0)
        {
            ShieldBarSlider.gameObject.SetActive(true);
            ShieldBarSlider.value = (float)shield / (float)hpmax;
        }
        else
        {
            ShieldBarSlider.gameObject.SetActive(false);
        }
    }

    public void UpdataTile()
    {
        // Unity's Destroy only takes effect at the end of the frame, so childCount does not shrink
        // during this loop and each old tick is visited.
        for (int i =0;i< TilePanle.transform.childCount; i++)
        {
            GameObject child = TilePanle.transform.GetChild(i).gameObject;
            Destroy(child);
        }
        // There is one tick per 100 hp, or one per 1000 hp when hpmax is above 1000. So 500 gives
        // 5 ticks, exactly 1000 still gives 10, 2500 gives 2, and anything under 100 gives none.
        int num = hpmax / 100;
        if (hpmax>1000)
        {
            num = hpmax / 1000;
        }
        if (num >= 1)
        {
            for (int i=1;i<= num; i++)
            {
                Transform Tile = Instantiate(TilePrefab);
                Tile.SetParent(TilePanle);
                Tile.localScale = Vector3.one;
                Tile.eulerAngles = new Vector3(45, 0, 0);
                Tile.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)(i *100 )/ (float)hpmax * 90 - 45, 1.5f, 0);
                // Ticks on the 1000-hp scale are white.
                if (hpmax > 1000)
                {
                    Tile.GetComponent<Image>().color = Color.white;
                    // X maps the tick's share of hpmax onto -45..45. With hpmax 2500 the ticks
                    // land at 1000/2500*90-45 = -9 and 27; with hpmax 500 they run from -27 to 45
                    // in steps of 18.
                    Tile.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)(i * 1000) / (float)hpmax * 90 - 45, 1.5f, 0);
                }
                else
                {
                    Tile.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)(i * 100) / (float)hpmax * 90 - 45, 1.5f, 0);
                }
            }
        }
        
    }
}
}
