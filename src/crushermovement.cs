/*
 * Runs an endless crusher cycle: rise for UpSpeed seconds, hold for UpHold, drop for DropSpeed,
 * then hold for DownHold. Any Player-tagged collider entering the trigger starts playerDeath's
 * doDeath. doCrush sets cursherMode on a timer. Update sees each change of mode and starts one
 * MoveObject lerp between pointA, the resting spot, and pointB, three units above it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class crushermovement : MonoBehaviour
{
	public float UpHold = 5;
	public float DownHold = 1.3f;
	public float UpSpeed = 2;
	public float DropSpeed = 0.15f;
	/// <summary>
	/// Mode 1 rises, 2 holds up, 0 drops, and 3 holds down.
	/// </summary>
	int cursherMode = 1;
	/// <summary>
	/// Holds the mode from the last frame, so Update starts each move only once.
	/// </summary>
	int movedMode = -1;
	float startPos;
	Vector3 pointA;
	Vector3 pointB;
	float i;
	float rate;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
			((playerDeath)other.gameObject.GetComponent(typeof(playerDeath))).StartCoroutine(((playerDeath)other.gameObject.GetComponent(typeof(playerDeath))).doDeath());
	}

	public void Start()
	{
		pointA = transform.localPosition;
		pointB = pointA;
		pointB.y = pointB.y + 3;
		transform.position = pointB;
		doCrushCO();
	}

	public void doCrushCO()
	{
		StartCoroutine("doCrush");
	}

	public void Update()
	{
		// Modes 2 and 3 are the holds, so no move is started. Modes 0 and 1 start their move once,
		// in the first frame of the mode.
		if (cursherMode == 0 && movedMode != 0)
		{
			StartCoroutine(MoveObject(transform, pointB, pointA, DropSpeed));
		}
		else if (cursherMode == 1 && movedMode != 1)
		{
			StartCoroutine(MoveObject(transform, pointA, pointB, UpSpeed));
		}
		movedMode = cursherMode;
	}

	public IEnumerator doCrush()
	{
		cursherMode = 1;
		yield return new WaitForSeconds(UpSpeed);
		cursherMode = 2;
		yield return new WaitForSeconds(UpHold);
		cursherMode = 0;
		yield return new WaitForSeconds(DropSpeed);
		cursherMode = 3;
		yield return new WaitForSeconds(DownHold);
		// Restarts the cycle as a new coroutine.
		doCrushCO();
	}

	public IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0f;
		// The time argument is the move's length in seconds: a DropSpeed of 0.15 gives a rate of
		// about 6.67, so i reaches 1 in about 0.15 s.
		float rate = 1f / time;
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			// Lerp clamps i at 1, so an overshoot in the last frame still ends exactly at endPos.
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}

	public void Main()
	{
	}
}
