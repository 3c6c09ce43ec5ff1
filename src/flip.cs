/*
 * Turns the slider value into a target angle for the parent's hinge spring and slows the player on
 * contact. Start seeds sliderVal from the parent's starting z angle. A player entering the trigger
 * keeps a tenth of its velocity, and further entries are ignored for about four seconds.
 */
using UnityEngine;

[System.Serializable]
public class flip : sliderparent{

private float tempStartRot;
private bool doStopBool = true;
private float curTime = 5;

 
 
 public void OnTriggerEnter (Collider other) {
	if(other.gameObject.tag == "Player" && doStopBool){
	other.rigidbody.velocity = other.rigidbody.velocity / 10;
	curTime = 0;
	}
}


 
  public void Start(){
  tempStartRot = transform.parent.transform.eulerAngles.z;
 sliderVal = (30 + tempStartRot)/2;
  }


	 
public void FixedUpdate () {
    	if(activeObject == true){

   		 // Example: sliderVal 5 gives (15 - 5) * 3 = 30 degrees, and sliderVal 15 gives 0.
   		 float targetAngle = (15 - sliderVal) * 3;
   		 
   		    JointSpring spring = transform.parent.rigidbody.hingeJoint.spring;
   		  spring.targetPosition = targetAngle;
   		  transform.parent.rigidbody.hingeJoint.spring = spring;
   		  
   		 
    	}
 if(curTime < 4){
	curTime += 1 * Time.deltaTime;
	doStopBool = false;
 } else {
	doStopBool = true;
 }

}

 
}
