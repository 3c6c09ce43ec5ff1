/*
 * Copies target's world position onto this object every frame, and does nothing while target is
 * unset.
 */
using UnityEngine;

[System.Serializable]
public class parentConstrain : MonoBehaviour {
public GameObject target;

public void Update () {
if(target != null){
    gameObject.transform.position =target.transform.position;
    }
}
 
 
}
