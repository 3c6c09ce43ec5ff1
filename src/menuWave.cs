/*
 * Animates a menu robot. A click on it plays the "wave" clip. For a staticRob-tagged object that
 * is not waving, it blends "win" while the robot moves upward and otherwise crossfades to "idle".
 * Once an idle timer passes a random limit, it plays "wave" and picks a new limit.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class menuWave : MonoBehaviour
{
	float curTime;
	bool doWaveBool;
	bool doMovingWaveBool;
	bool doStartAnim = true;
	RaycastHit hit;
	Ray ray;
	[HideInInspector]
	public LayerMask myLayerMask;
	float waveTimer;

	public void Start()
	{
		// Random.value lies in 0 to 1, so waveTimer falls between 5 and 25 seconds.
		waveTimer = 20 * UnityEngine.Random.value;
		waveTimer += 5;
	}

	public void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 200, myLayerMask) && hit.collider.gameObject == gameObject)
				doMovingWaveBool = true;
		}
		if (doMovingWaveBool)
			StartCoroutine(DoMovingWaveAnimation());
		if (gameObject.tag == "staticRob" && !doWaveBool && !doMovingWaveBool)
		{
			// A velocity with all components below 0.1, negative ones included but not exactly
			// zero, resets the idle timer.
			if (transform.rigidbody.velocity == Vector3.zero)
			{
			}
			else if (transform.rigidbody.velocity.x < 0.1f)
				if (transform.rigidbody.velocity.y < 0.1f)
					if (transform.rigidbody.velocity.z < 0.1f)
						curTime = 0;
			// While rising faster than 0.2, "win" blends in and is frozen once it has played past
			// 0.8 seconds.
			if (transform.rigidbody.velocity.y > 0.2f)
				if (animation["win"].time > 0.8f)
					animation["win"].speed = 0;
				else
					transform.animation.Blend("win", 2, 0);
			else
			{
				animation["idle"].speed = 1;
				animation.CrossFade("idle", 0.5f);
				// Once "win" has stopped playing, its speed is restored so it can play again.
				if (!animation.IsPlaying("win"))
					animation["win"].speed = 1;
			}
			// curTime counts the seconds until the next wave.
			if (curTime < waveTimer)
				curTime += 1 * Time.deltaTime;
			else
				StartCoroutine(DoWaveAnimation());
		}
	}

	public IEnumerator DoMovingWaveAnimation()
	{
		doMovingWaveBool = true;
		animation.CrossFade("wave", 0.2f);
		curTime = 0;
		// Waits the length of the "wave" clip.
		yield return new WaitForSeconds(animation["wave"].length);
		doMovingWaveBool = false;
	}

	public IEnumerator DoWaveAnimation()
	{
		waveTimer = 20 * UnityEngine.Random.value;
		waveTimer += 5;
		doWaveBool = true;
		animation.CrossFade("wave", 0.2f);
		curTime = 0;
		yield return new WaitForSeconds(animation["wave"].length);
		doWaveBool = false;
	}

	public void Main()
	{
	}
}
