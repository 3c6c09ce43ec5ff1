/*
 * Drives a menu crusher that waits raised until the player clicks it. It then drops, holds down,
 * and rises again, and it ignores further clicks until the rise has ended. On Start it spawns the
 * player prefab at startGO. When a movingRob-tagged collider hits it, it spawns a sparks object,
 * removes the robot, and spawns a new player two seconds later. Modes and moves work as in a
 * timer-driven crusher: doCrush sets cursherMode, and Update starts one MoveObject lerp on each
 * change of mode.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class menuCrusher : MonoBehaviour
{
	GameObject sparksInstans;
	[HideInInspector]
	public GameObject deathGO;
	[HideInInspector]
	public Transform startGO;
	[HideInInspector]
	public GameObject player;
	public float UpHold = 5;
	public float DownHold = 1.3f;
	public float UpSpeed = 2;
	public float DropSpeed = 0.15f;
	/// <summary>
	/// Starting in mode 2, the raised hold, means no move runs until the first click.
	/// </summary>
	int cursherMode = 2;
	int movedMode = -1;
	float startPos;
	Vector3 pointA;
	Vector3 pointB;
	float i;
	float rate;
	bool doClickEnabled = true;
	RaycastHit hit;
	Ray ray;
	[HideInInspector]
	public LayerMask myLayerMask;

	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so it can wait before the respawn.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "movingRob")
		{
			sparksInstans = (GameObject)UnityEngine.Object.Instantiate(deathGO, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
			UnityEngine.Object.Destroy(sparksInstans, 4);
			// Hides the robot's Root mesh so it vanishes at once, then destroys the robot's parent
			// object.
			other.transform.Find("Root").renderer.enabled = false;
			UnityEngine.Object.Destroy(other.gameObject.transform.parent.gameObject);
			yield return new WaitForSeconds(2);
			UnityEngine.Object.Instantiate(player, startGO.transform.position, startGO.transform.rotation);
		}
	}

	public void Start()
	{
		UnityEngine.Object.Instantiate(player, startGO.transform.position, startGO.transform.rotation);
		pointA = transform.localPosition;
		pointB = pointA;
		pointB.y = pointB.y + 3;
		transform.position = pointB;
	}

	public void doCrushCO()
	{
		StartCoroutine("doCrush");
	}

	public void Update()
	{
		if (doClickEnabled && Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Only a click whose ray hits this object's own collider within 200 units on
			// myLayerMask triggers a crush.
			if (Physics.Raycast(ray, out hit, 200, myLayerMask) && hit.collider.gameObject == gameObject)
			{
				// Stops the running doCrush, including its trailing UpHold wait, so that a new
				// cycle starts cleanly.
				StopAllCoroutines();
				cursherMode = 0;
				doCrushCO();
			}
		}
		// Modes 0 and 1 start their move once, in the first frame of the mode.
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
		doClickEnabled = false;
		cursherMode = 0;
		yield return new WaitForSeconds(DropSpeed);
		cursherMode = 3;
		yield return new WaitForSeconds(DownHold);
		cursherMode = 1;
		yield return new WaitForSeconds(UpSpeed);
		cursherMode = 2;
		// Clicks are allowed again as soon as the rise time has passed.
		doClickEnabled = true;
		yield return new WaitForSeconds(UpHold);
	}

	public IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0f;
		float rate = 1f / time;
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}

	public void Main()
	{
	}
}
