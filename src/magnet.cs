/*
 * Slides the parent along local x from the slider and pulls the player while the left mouse button
 * is held over a 100-pixel strip at the screen's left edge. Trigger callbacks keep doMagnet set
 * while the player is inside and, once magnetActive is set, pull it toward this object. While
 * activeObject is set, FixedUpdate sets magnetActive from the mouse, turns the parent white, shows
 * the five lasers only when the button is held and the player is inside, and eases the parent
 * toward its slider position.
 */
using UnityEngine;

[System.Serializable]
public class magnet : sliderparent{

private float tempStartPos;
private Rect rct;
private Vector3 v;
private Vector3 rotToVec;
     [HideInInspector]
     public bool magnetActive = false;
     [HideInInspector]
     public bool doMagnet = false;
     
     
	[HideInInspector] 
	public GameObject laserEnabled1;
	[HideInInspector]  
	public GameObject laserEnabled2;
	[HideInInspector]  
	public GameObject laserEnabled3;
	[HideInInspector]  
	public GameObject laserEnabled4;
	[HideInInspector]  
	public GameObject laserEnabled5;

	private int x;
	private bool holdingBool = false;
 
 
  public void Start(){
		tempStartPos = transform.parent.transform.localPosition.x;
		sliderVal = 0;
		Vector3 startPos = transform.parent.transform.localPosition;
		// Parent x is its starting x plus sliderVal / 5. With sliderVal 0 it stays put; sliderVal
		// 10 would shift it 2 units.
		startPos.x = tempStartPos + sliderVal / 5;
		transform.parent.transform.localPosition = startPos;
		
  }

 
 
 public void OnTriggerStay (Collider other) {
 if(other.gameObject.tag == "Player" && activeObject){
   doMagnet = true;
   // The force is 20 times the offset from player to magnet, so it grows with distance: an offset
   // of 0.5 gives 10.
   rotToVec = transform.position - other.transform.position;
 		if(magnetActive){
 		other.rigidbody.AddForce(new Vector3(rotToVec.x * 20, rotToVec.y * 20, rotToVec.z * 20));
 		}
  }
}
 
 public void OnTriggerExit (Collider other) {
 	// Leaving clears doMagnet whatever activeObject is.
 	if(other.gameObject.tag == "Player"){
    doMagnet = false;
    }
 }
 
 
 public void FixedUpdate () {
 if(activeObject == true){
 rct = new Rect(0, 0, 100, Screen.height);
 		
 		v = Input.mousePosition;
  		// Input.mousePosition counts y from the bottom, but the Rect is tested in top-down GUI
  		// coordinates, hence the flip.
  		v.y = Screen.height - v.y;

		if(rct.Contains(v) && Input.GetMouseButton(0)){
			magnetActive = true;
			transform.parent.renderer.material.color = new Vector4(1, 1, 1, 1);
			if(doMagnet == true){
				laserEnabled1.gameObject.SetActiveRecursively (true);
				laserEnabled2.gameObject.SetActiveRecursively (true);
				laserEnabled3.gameObject.SetActiveRecursively (true);
				laserEnabled4.gameObject.SetActiveRecursively (true);
				laserEnabled5.gameObject.SetActiveRecursively (true);
			} else {
				laserEnabled1.gameObject.SetActiveRecursively (false);
				laserEnabled2.gameObject.SetActiveRecursively (false);
				laserEnabled3.gameObject.SetActiveRecursively (false);
				laserEnabled4.gameObject.SetActiveRecursively (false);
				laserEnabled5.gameObject.SetActiveRecursively (false);
			}
		} else {
			magnetActive = false;
			laserEnabled1.gameObject.SetActiveRecursively (false);
			laserEnabled2.gameObject.SetActiveRecursively (false);
			laserEnabled3.gameObject.SetActiveRecursively (false);
			laserEnabled4.gameObject.SetActiveRecursively (false);
			laserEnabled5.gameObject.SetActiveRecursively (false);
		}
		Vector3 parentPos = transform.parent.transform.localPosition;
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so each step closes step * 5 of
		// the gap, a tenth at 0.02 seconds.
		parentPos.x = Mathf.Lerp(transform.parent.transform.localPosition.x, tempStartPos + sliderVal / 5, Time.deltaTime * 5);
		transform.parent.transform.localPosition = parentPos;
		
	}
		
		
	 
	
}

 
 
}
