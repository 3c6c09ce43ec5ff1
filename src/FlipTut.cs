/*
 * When an object tagged Player enters this trigger, sets flipBool on the Level4Tutorial component
 * of introTextGO, whose next Update turns the flag into one run of its blinking flip hint.
 */
using System;
using UnityEngine;

[Serializable]
public class FlipTut : MonoBehaviour
{
    public GameObject introTextGO;
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
            ((Level4Tutorial)introTextGO.GetComponent(typeof(Level4Tutorial))).flipBool = true;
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
