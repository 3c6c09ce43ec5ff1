/*
 * Caps the rigidbody's speed each physics step. Any velocity whose squared length exceeds the
 * squared limit keeps its direction and is scaled to maxVelocity.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(Rigidbody))]
public class maxVel : MonoBehaviour {

  public float maxVelocity;
  private Rigidbody rb;
  private float sqrMaxVelocity;

  public void Awake () {
    rb = rigidbody;
    SetMaxVelocity (maxVelocity);
  }

  public void SetMaxVelocity (float maxVelocity) {

    this.maxVelocity = maxVelocity;
    // The cached square lets FixedUpdate compare sqrMagnitude without a square root. Setting the
    // limit through this method keeps both fields in step.
    sqrMaxVelocity = maxVelocity * maxVelocity;
  }

  public void FixedUpdate () {

    Vector3 currentVelocity = rb.velocity;

    if (currentVelocity.sqrMagnitude > sqrMaxVelocity) {
      rb.velocity = currentVelocity.normalized * maxVelocity;
    }
    
  }

}
