/*
 * Kills the player on entry: plays this object's sound and starts doDeath on the player's own
 * playerDeath component, so the coroutine runs there.
 */
using UnityEngine;

[System.Serializable]
public class plummet : MonoBehaviour {
public void OnTriggerEnter (Collider other) {
   if(other.gameObject.tag == "Player"){
   audio.Play();
   other.gameObject.GetComponent<playerDeath>().StartCoroutine(other.gameObject.GetComponent<playerDeath>().doDeath());
  }
 }
 
 public void Start () {
   
}

 public void Update () {
}
 
}
