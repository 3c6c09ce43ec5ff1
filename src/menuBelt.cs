/*
 * Slides the object along world +x at 0.6 units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class menuBelt : MonoBehaviour
{
	public void FixedUpdate()
	{
		transform.Translate(Vector3.right * Time.deltaTime * 0.6f, Space.World);
	}

	public void Main()
	{
	}
}
