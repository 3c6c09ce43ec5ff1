/*
 * Pairs two 2D vectors, min and max, both zero until assigned.
 */
using System;

[Serializable]

public class Boundary
{
    public UnityEngine.Vector2 min;
    public UnityEngine.Vector2 max;

    public Boundary()
    {
        min = UnityEngine.Vector2.zero;
        max = UnityEngine.Vector2.zero;
    }
}
