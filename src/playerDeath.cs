/*
 * Runs the player's death. doDeath detaches LightTarget, spawns deathGO half a unit above, then
 * hides, disables and freezes the player. It stops the effect's emission after half a second and
 * reloads the current level two seconds in. Once doDeathBool is set, Update keeps the velocity at
 * zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerDeath : MonoBehaviour {
[HideInInspector]
         public GameObject deathGO;
 private GameObject sparksInstans;
 private bool pauseMenu;
 private GameObject player;
     [HideInInspector]
   public bool doDeathBool = false;
  public void OnGUI(){
 
  }
 
 public void Start () {
     
  player = GameObject.FindWithTag ("Player");
}

 public void Update () {
   if(doDeathBool == true) rigidbody.velocity = Vector3.zero;
}


public IEnumerator doDeath(){

     // LightTarget is looked up under the object tagged Player found in Start.
     player.gameObject.transform.Find("LightTarget").gameObject.transform.parent = null;
    doDeathBool = true;
    sparksInstans = (GameObject)Instantiate (deathGO, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
     // The effect would outlive the reload at two seconds, and reloading the scene removes it.
     Destroy(sparksInstans, 4 );
    transform.collider.enabled = false;
    rigidbody.useGravity = false;
    rigidbody.velocity = Vector3.zero;
    
    transform.Find("Root").renderer.enabled = false;
    yield return new WaitForSeconds (0.5f);
    // Zero emission stops new particles while existing ones play out.
    sparksInstans.particleEmitter.minEmission = 0;
    sparksInstans.particleEmitter.maxEmission = 0;
    yield return new WaitForSeconds (1.5f);
    // Reloading loadedLevel restarts the same scene, so all state here resets.
    Application.LoadLevel(Application.loadedLevel);
    
}
 
}
