/*
 * Scrolls the renderer's main texture offset by speed times frame time, adding it up each frame;
 * it also runs in edit mode.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class UVChainLightning : MonoBehaviour {
	public float UVSpeedX;
	public float UVSpeedY;
	public float UVDirection;
	private Material material;
	float deltX= 0;
	float deltY= 0;

	// Use this for initialization
	void Start () {
		material = GetComponent<Renderer> ().material;
	}

	void Update() {
		if (material) {
			deltX +=  UVSpeedX * Time.deltaTime;
			deltY +=  UVSpeedY * Time.deltaTime;
			// The sums are cast to int, so the offset moves in whole steps; for example, deltX 2.7
			// gives 2 × UVDirection.
			material.SetTextureOffset("_MainTex", new Vector2((int)deltX * UVDirection, (int)deltY * UVDirection));
		}
	}
}
