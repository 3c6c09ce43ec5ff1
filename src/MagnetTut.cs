/*
 * When an object tagged Player enters this trigger, sets magnetBool on the Level8Tutorial
 * component of introTextGO, whose next Update replays its blinking magnet hint once.
 */
using System;
using UnityEngine;

[Serializable]
public class MagnetTut : MonoBehaviour
{
    public GameObject introTextGO;
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
            ((Level8Tutorial)introTextGO.GetComponent(typeof(Level8Tutorial))).magnetBool = true;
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
