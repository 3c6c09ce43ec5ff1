using System;

/// <summary>
/// Base for slider-driven objects; both fields are hidden in the Inspector and are set from code.
/// </summary>
[Serializable]

public class sliderparent : UnityEngine.MonoBehaviour
{
    [UnityEngine.HideInInspector]
    public float sliderVal;
    [UnityEngine.HideInInspector]
    public bool activeObject;

    public sliderparent()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
