/*
 * Holds the pinch and music toggles, both on by default, on an object kept across scene loads; in
 * Awake, when more than one object tagged settingsOBJ exists, this one is destroyed.
 */
using System;

[Serializable]

public class transferSettings : UnityEngine.MonoBehaviour
{
    [UnityEngine.HideInInspector]
    public bool togglePinch;
    [UnityEngine.HideInInspector]
    public bool toggleMusic;

    public transferSettings()
    {
        togglePinch = true;
        toggleMusic = true;
    }

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);

        if (UnityEngine.GameObject.FindGameObjectsWithTag("settingsOBJ").Length > 1) UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
