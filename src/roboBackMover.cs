/*
 * Walks this object through the waypoint array in order, wrapping back to the first: each fixed
 * step it faces the current waypoint, moves forward at 0.3 units per second and advances once
 * within 0.01 units.
 */
using System;

[Serializable]

public class roboBackMover : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] waypoint;
    private int x;
    private float dist;

    public roboBackMover()
    {
    }

    public virtual void FixedUpdate()
    {
        if (waypoint.Length != 0)
        {
            if (x >= waypoint.Length) x = 0;
            // Distance is measured before this step's move, so the index advances on the step
            // after the object gets within range.
            dist = UnityEngine.Vector3.Distance(waypoint[x].transform.position, transform.position);
            transform.LookAt(waypoint[x]);
            transform.Translate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * 0.3f);
            if (dist < 0.01f) x++;
        }
    }

    public virtual void CreateCylinderBetweenPoints(UnityEngine.Vector3 start, UnityEngine.Vector3 end, float width)
    {
        UnityEngine.Vector3 offset = end - start;
        UnityEngine.Vector3 scale = new UnityEngine.Vector3(width, offset.magnitude / 2.0f, width);
        UnityEngine.Vector3 position = start + (offset / 2.0f);
    }

    public virtual void Main()
    {
    }
}
