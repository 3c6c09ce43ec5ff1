/*
 * Sets the parent's audio volume to 0.7, then spins the object about its local z axis at -150
 * degrees per second.
 */
using System;

[Serializable]

public class sawRotate : UnityEngine.MonoBehaviour
{
    public sawRotate()
    {
    }

    public virtual void Start()
    {
        transform.parent.audio.volume = 0.7f;
    }

    public virtual void FixedUpdate()
    {
        transform.Rotate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * (-150));
    }

    public virtual void Main()
    {
    }
}
