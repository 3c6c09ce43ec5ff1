/*
 * Flashes the child "Lightning Emitter" on and off at random intervals, then destroys this object
 * 2.65 seconds after Start, which also ends the flicker loop.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MenuShow : MonoBehaviour
{
    public virtual IEnumerator Start()
    {
        startFlicker();
        yield return new WaitForSeconds(2.65f);
        startDisableCO();
    }

    public virtual void startFlicker()
    {
        StartCoroutine_Auto(startFlickerCO());
    }

    public virtual IEnumerator startFlickerCO()
    {
        gameObject.transform.Find("Lightning Emitter").gameObject.SetActiveRecursively(true);
        // Dividing by 0.5 gives an on-time of 0 to 2 seconds; the off-wait below gives 0 to about
        // 1.43 seconds.
        yield return new WaitForSeconds(Random.value / 0.5f);
        gameObject.transform.Find("Lightning Emitter").gameObject.SetActiveRecursively(false);
        yield return new WaitForSeconds(Random.value / 0.7f);
        startFlicker();
    }

    public virtual void startDisableCO()
    {
        Object.Destroy(gameObject);
    }
}
