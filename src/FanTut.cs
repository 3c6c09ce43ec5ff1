/*
 * When an object tagged Player enters this trigger, sets fanBool on the Level6Tutorial component
 * of introTextGO, whose next Update turns the flag into one run of its blinking fan hint.
 */
using System;
using UnityEngine;

[Serializable]
public class FanTut : MonoBehaviour
{
    public GameObject introTextGO;
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
            ((Level6Tutorial)introTextGO.GetComponent(typeof(Level6Tutorial))).fanBool = true;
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
