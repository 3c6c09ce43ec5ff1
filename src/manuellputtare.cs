/*
 * Drops a crusher and raises it again when the player stays in its trigger, and flings the player
 * along the parent's down axis. cursherMode is the shared state: doCrush steps it through 0
 * (drop), 1 (rise) and 3 (reset). Update turns each new mode into a MoveObject coroutine between
 * pointA and the point three units below it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class manuellputtare : MonoBehaviour {
 public float UpHold = 5;
 public float DownHold = 1.3f;
 public float UpSpeed = 2;
 public float DropSpeed = 0.25f;
 public float StartDelay;
 /// <summary>
 /// Mode 2, the starting mode, moves nothing until the player sets off a crush.
 /// </summary>
 private int cursherMode = 2;
 private int movedMode = -1;
 
 private float startPos;
 private Vector3 pointA;
 private Vector3 pointB;
 private float i;
 private float rate; 

 /// <summary>
 /// As a coroutine, every stay event waits 0.1 seconds, then starts a crush unless one is running.
 /// </summary>
 public IEnumerator OnTriggerStay (Collider other) {
  if(other.gameObject.tag == "Player"){
  yield return new WaitForSeconds(0.1f);
  if(cursherMode == 2 || cursherMode == 3)
  StartCoroutine(doCrush());
   // After the wait this push runs on every stay event, whether or not a crush started.
   other.gameObject.rigidbody.velocity = transform.parent.rotation * Vector3.up * -1 * 1000;
  }
}
 
 public void Start () {

  pointA = transform.localPosition;
  pointB = pointA;
  pointB.y -= 3; 
}

 /// <summary>
 /// Modes 0 and 1 start their move coroutine once, in the first frame of the mode.
 /// </summary>
 public void Update () {
   if(cursherMode == 0 && movedMode != 0){
   StartCoroutine(MoveObject(transform, pointA, pointB, DropSpeed));
   } else if(cursherMode == 1 && movedMode != 1) {
   StartCoroutine(MoveObject(transform, pointB, pointA, UpSpeed));
   }  else if(cursherMode == 2) {
   
   } else if (cursherMode == 3){
		// Mode 3 pins the crusher at pointA every frame until the next crush.
		transform.localPosition = pointA;
   }
   movedMode = cursherMode;
}
 
 
 public IEnumerator doCrush () {
   cursherMode = 0;
  // Each wait matches its MoveObject duration, e.g. 0.25 seconds down and 2 seconds up.
  yield return new WaitForSeconds(DropSpeed);
   cursherMode = 1;
  yield return new WaitForSeconds(UpSpeed);
   cursherMode = 3;
}
 
 public IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
        float i= 0.0f;
        // rate is the fraction covered per second, e.g. time 0.25 gives 4, so i reaches 1 after
        // about 0.25 seconds.
        float rate= 1.0f/time;
        while (i < 1.0f) {
            i += Time.deltaTime * rate;
            thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
            // Lerp clamps i past 1, so the last step lands on endPos and the loop ends without
            // another frame.
            if(i < 1) yield return null;
        }
}
 

 
 
 
 
}
