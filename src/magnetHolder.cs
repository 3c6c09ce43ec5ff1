/*
 * Holds the player at this object. Entering stops the player. Each stay event zeroes its velocity
 * again and, while the magnet on the parent's collider child is active, snaps the player to this
 * position.
 */
using UnityEngine;

[System.Serializable]
public class magnetHolder : MonoBehaviour {

	 public void OnTriggerEnter (Collider other) {
    	if(other.gameObject.tag == "Player"){
		 other.rigidbody.velocity = Vector3.zero;
		}
    } 


	 public void OnTriggerStay (Collider other) {
    	if(other.gameObject.tag == "Player"){
    		if(transform.parent.Find("collider").GetComponent<magnet>().magnetActive){
				other.transform.position = transform.position;
			}		
				other.rigidbody.velocity = Vector3.zero;

		}
    }
 
 public void Start () {
   
}

 public void Update () {
}
 
}
