/*
 * Makes the object and its children blink at random: Start launches a coroutine that shows them,
 * waits 0 to 2 seconds, hides them, waits 0 to about 1.43 seconds, then calls startFlicker to
 * launch another cycle. OnEnable forces the object and its children active.
 */
using System;

[Serializable]

public class randomizeFlicker : UnityEngine.MonoBehaviour
{
    public randomizeFlicker()
    {
    }

    public virtual void OnEnable()
    {
        gameObject.active = true;
        gameObject.SetActiveRecursively(true);
    }

    public virtual void OnDisable()
    {
    }

    public virtual void Start()
    {
        startFlicker();
    }

    public virtual void Update()
    {
    }

    public virtual void startFlicker()
    {
        StartCoroutine_Auto(startFlickerCO());
    }

    public virtual System.Collections.IEnumerator startFlickerCO()
    {
        gameObject.SetActiveRecursively(true);
        yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.value / 0.5f);
        gameObject.SetActiveRecursively(false);
        yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.value / 0.7f);
        startFlicker();
    }

    public virtual void Main()
    {
    }
}
