/*
 * Copies the target transform's position onto this object every frame, and its forward direction
 * too when faceForward is set; Start caches this object's transform for Update to use.
 */
using System;

[Serializable]

public class FollowTransform : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform targetTransform;
    public bool faceForward;
    private UnityEngine.Transform thisTransform;

    public FollowTransform()
    {
    }

    public virtual void Start()
    {
        thisTransform = transform;
    }

    public virtual void Update()
    {
        thisTransform.position = targetTransform.position;

        if (faceForward)
            thisTransform.forward = targetTransform.forward;
    }

    public virtual void Main()
    {
    }
}
