/*
 * Scrolls the main texture of this renderer by uvAnimationRate per second, resetting the offset
 * once either component passes 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollingTexture : MonoBehaviour
{
	public Vector2 uvAnimationRate = new Vector2(1, 0.0f);
	[HideInInspector]
	public Vector2 uvOffset = Vector2.zero;

	public void Start()
	{
	}

	public void FixedUpdate()
	{
		uvOffset += uvAnimationRate * Time.deltaTime;
		renderer.material.SetTextureOffset("_MainTex", -uvOffset);
		if (uvOffset.x > 1 || uvOffset.y > 1)
			uvOffset = Vector2.zero;
	}

	public void Main()
	{
	}
}
