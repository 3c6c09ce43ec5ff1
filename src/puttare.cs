/*
 * Runs a crusher in an endless cycle and pushes the player while it drops. doCrush sets
 * cursherMode to 1 (rise over UpSpeed), 2 (hold for UpHold), 0 (drop over DropSpeed) and 3 (hold
 * for DownHold), then restarts itself through doCrushCO. Update turns modes 0 and 1 into
 * MoveObject coroutines between pointA and the point three units above it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class puttare : MonoBehaviour {
 public float UpHold = 5;
 public float DownHold = 1.3f;
 public float UpSpeed = 2;
 public float DropSpeed = 0.25f;
 public float StartDelay;
 /// <summary>
 /// Starting in mode 1 makes the first Update begin the rise at once, before StartDelay. When
 /// doCrush later sets mode 1 again, no second move starts because movedMode is already 1.
 /// </summary>
 private int cursherMode = 1;
 private int movedMode = -1;
 
 private float startPos;
 private Vector3 pointA;
 private Vector3 pointB;
 private float i;
 private float rate; 
 
 public void OnTriggerStay (Collider other) {
  // Contact counts only during the drop: it plays the sound unless already playing and pushes the
  // player 1000 units along the parent's down axis.
  if(other.gameObject.tag == "Player" && cursherMode == 0){
		if(!audio.isPlaying){
		audio.Play();
		}
   other.gameObject.rigidbody.velocity = transform.parent.rotation * Vector3.up * -1 * 1000;
  }
}
 
 public IEnumerator Start () {
  pointA = transform.localPosition;
  pointB = pointA;
  // pointA is the lowered start position and pointB lies three units above it.
  pointB.y += 3; 
  
  yield return new WaitForSeconds (StartDelay);
   	
   	doCrushCO();
	}
public void doCrushCO () {
	// Starting the coroutine by name lets StopCoroutine halt it by that name.
	StartCoroutine("doCrush");
	}
 public void Update () {
   // Modes 0 and 1 start their move coroutine once, in the first frame of the mode.
   if(cursherMode == 0 && movedMode != 0){
   StartCoroutine(MoveObject(transform, pointB, pointA, DropSpeed));
   } else if(cursherMode == 1 && movedMode != 1) {
   StartCoroutine(MoveObject(transform, pointA, pointB, UpSpeed));
   }  else if(cursherMode == 2) {
   
   } else if (cursherMode == 3){
   
	}
   movedMode = cursherMode;
}
 
 public IEnumerator doCrush () {
    cursherMode = 1;
   yield return new WaitForSeconds (UpSpeed);
    cursherMode = 2;
   yield return new WaitForSeconds(UpHold);
    cursherMode = 0;
   yield return new WaitForSeconds(DropSpeed);
    cursherMode = 3;
   // Mode 3 moves nothing, so the crusher rests at pointA. With the defaults one cycle lasts 2 + 5
   // + 0.25 + 1.3 = 8.55 seconds.
   yield return new WaitForSeconds(DownHold);
   doCrushCO();
}
 
 public IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
        float i= 0.0f;
        // rate is the fraction covered per second, e.g. UpSpeed 2 gives 0.5, so the rise takes
        // about 2 seconds, matching its wait in doCrush.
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
