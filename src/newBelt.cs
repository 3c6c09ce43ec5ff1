/*
 * When an object tagged Player enters this trigger, sets newBeltBool on the level1Tutorial
 * component of introTextGO, which then shows the new-belt banner for 6 s.
 */
using System;
using UnityEngine;

[Serializable]
public class newBelt : MonoBehaviour
{
    public GameObject introTextGO;
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
            ((level1Tutorial)introTextGO.GetComponent(typeof(level1Tutorial))).newBeltBool = true;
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
