/*
 * Shows a flickering lightning effect at the start point and removes itself soon after. Start
 * finds the Player, begins the flicker loop and destroys this object after 3.5 seconds. Update
 * destroys it sooner once the player is more than 4 units away.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerStart : MonoBehaviour {
private GameObject player;
    public IEnumerator Start () {
player = GameObject.FindGameObjectWithTag ("Player");
startFlicker();
 yield return new WaitForSeconds (3.5f);
 startDisableCO();
}


public void Update () {
 if(Vector3.Distance(transform.position, player.transform.position) <= 4){
 } else {
 startDisableCO();
 }
}

public void startFlicker () {
  StartCoroutine(startFlickerCO());
}

 public IEnumerator startFlickerCO () {
 
     gameObject.transform.Find("Lightning Emitter").gameObject.SetActiveRecursively(true);
   // Each cycle stays on for 0 to 2 seconds and off for 0 to about 1.43 seconds, then startFlicker
   // begins the next one.
   yield return new WaitForSeconds (Random.value / 0.5f);
     gameObject.transform.Find("Lightning Emitter").gameObject.SetActiveRecursively(false);
    yield return new WaitForSeconds (Random.value / 0.7f);
    
    
    startFlicker();
     
}

public void startDisableCO () {
Destroy(gameObject);
}
}
