/*
 * Steps the Image material's main texture offset across a sprite sheet. The accumulated counters
 * are truncated, so the offset jumps in whole cells of 1/NumX by 1/NumY.
 */
using UnityEngine;
using UnityEngine.UI;

public class UVAnim : MonoBehaviour
{
	public float NumX;
	public float NumY;
    public float Speed = 0f;

	Material material;
	float deltX;	
	float deltY;
	
	void Start () {

		material = gameObject.GetComponent<Image>().material;

		material.SetTextureOffset ("_MainTex", Vector2.zero);
		
	}

    void Update()
    {
        if (material)
        {
            deltX += Speed;
            // Y advances NumX times slower than X. For example, with NumX 4 and Speed 1, the
            // column steps every frame and the row steps every fourth frame.
            deltY += (Speed / NumX);
            material.SetTextureOffset("_MainTex", new Vector2(((int)deltX) / NumX, ((int)deltY) / NumY));
        }
    }
}
