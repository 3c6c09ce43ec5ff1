/*
 * Chooses the character's animation from its rigidbody motion. Start plays birth, and Update
 * replays it until it passes 0.8 seconds unless idle, win or wave is playing. After that, rising
 * faster than 0.2 blends in win and freezes it past 0.8 seconds, and any other motion crossfades
 * to idle. About ten seconds of curTime start DoWaveAnimation, which blocks this logic while wave
 * plays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class idleWave : MonoBehaviour {


private float curTime;
private bool doWaveBool = false;
  private bool doStartAnim = true;
 
    public void Start(){
    animation.Play("birth");
    }


    public void Update () {
 if (animation["birth"].time < 0.8f && !animation.IsPlaying("idle") && !animation.IsPlaying("win") && !animation.IsPlaying("wave")){  
        animation.Play("birth");
 } else if(doWaveBool == false){
 
    if(transform.rigidbody.velocity == Vector3.zero){
    
    } else {
		// A nonzero velocity whose components are all under 0.1, including negative ones, resets
		// the wave timer. An exact zero lets it keep counting.
		if(transform.rigidbody.velocity.x < 0.1f){
			if(transform.rigidbody.velocity.y < 0.1f){
				if(transform.rigidbody.velocity.z < 0.1f){
					curTime = 0;
				}
			}
		}
    }

     
    if(transform.rigidbody.velocity.y > 0.2f){
    if(animation["win"].time > 0.8f){
       animation["win"].speed = 0;
       } else {

       transform.animation.Blend("win", 2, 0);
       }
    } else {
    animation["idle"].speed = 1;
       animation.CrossFade("idle", 0.5f);
       if(animation.IsPlaying("win")){
       
       } else {
       animation["win"].speed = 1;
       }
    }

  // DoWaveAnimation sets doWaveBool and resets curTime at once, so one count starts only one wave.
  if(curTime >= 10){
     StartCoroutine(DoWaveAnimation());
    } else {
    curTime += 1 * Time.deltaTime;
    }
 }
    
}
    


public IEnumerator DoWaveAnimation(){
     doWaveBool = true;
     animation.CrossFade("wave", 0.2f);

     curTime = 0;
     // Waits for the wave clip's length.
     yield return new WaitForSeconds(animation["wave"].length);
    doWaveBool = false;
   
}
 
 
}
