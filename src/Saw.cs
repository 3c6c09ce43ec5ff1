/*
 * Moves this object along a closed loop of waypoints after a start delay, draws a cylinder along
 * each loop segment, and starts the playerDeath doDeath coroutine on any Player-tagged collider
 * that enters its trigger. Start builds the cylinders using the shared index x as its loop
 * counter, which leaves x equal to the waypoint count. FixedUpdate wraps x back to 0 before using
 * it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Saw : MonoBehaviour
{
	public Transform[] waypoint;
	int x;
	float dist;
	public float StartDelay;
	bool startDelayBool;
	[HideInInspector]
	public GameObject cylinderPrefab;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
			((playerDeath)other.gameObject.GetComponent(typeof(playerDeath))).StartCoroutine(((playerDeath)other.gameObject.GetComponent(typeof(playerDeath))).doDeath());
	}

	public IEnumerator Start()
	{
		x = 0;
		for (; x < waypoint.Length; x++)
		{
			// The last waypoint joins back to the first, so three waypoints give three segments:
			// 0-1, 1-2 and 2-0.
			if (x + 1 < waypoint.Length)
				CreateCylinderBetweenPoints(waypoint[x].transform.position, waypoint[x + 1].transform.position, 0.06f);
			else
				CreateCylinderBetweenPoints(waypoint[x].transform.position, waypoint[0].transform.position, 0.06f);
		}
		yield return new WaitForSeconds(StartDelay);
		startDelayBool = true;
	}

	public void FixedUpdate()
	{
		if (startDelayBool && waypoint.Length != 0)
		{
			if (x >= waypoint.Length)
				x = 0;
			dist = Vector3.Distance(waypoint[x].transform.position, transform.position);
			transform.LookAt(waypoint[x]);
			// After LookAt the local forward axis points at the target, so this moves about one
			// unit per second toward it.
			transform.Translate(Vector3.forward * Time.deltaTime);
			if (dist < 0.01f)
				x++;
		}
	}

	public void CreateCylinderBetweenPoints(Vector3 start, Vector3 end, float width)
	{
		Vector3 offset = end - start;
		// The y scale is half the segment length, which fits a mesh two units tall along its local
		// up axis.
		Vector3 scale = new Vector3(width, offset.magnitude / 2, width);
		Vector3 position = start + (offset / 2);
		GameObject cylinder = (GameObject)UnityEngine.Object.Instantiate(cylinderPrefab, position, Quaternion.identity);
		// Turns the cylinder's local up axis along the segment.
		cylinder.transform.up = offset;
		cylinder.transform.localScale = scale;
		// The texture repeats once for every 1.5 units of y scale.
		cylinder.renderer.material.SetTextureScale("_MainTex", new Vector2(1, cylinder.transform.localScale.y / 1.5f));
	}

	public void Main()
	{
	}
}
