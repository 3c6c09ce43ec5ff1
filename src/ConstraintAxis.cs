/*
 * Names the three coordinate axes X, Y and Z as serializable values 0, 1 and 2.
 */
using System;

[Serializable]
public enum ConstraintAxis
{
    X = 0,
    Y = 1,
    Z = 2,
}
