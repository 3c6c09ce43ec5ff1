/*
 * When a movingRob-tagged collider enters this trigger, spawns a new player prefab at startGO and
 * destroys the entering object.
 */
using System;
using UnityEngine;

[Serializable]
public class respawnRobo : MonoBehaviour
{
	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public Transform startGO;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "movingRob")
		{
			UnityEngine.Object.Instantiate(player, startGO.transform.position, startGO.transform.rotation);
			UnityEngine.Object.Destroy(other.gameObject);
		}
	}

	public void Main()
	{
	}
}
