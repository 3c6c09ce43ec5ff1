/*
 * Makes the child Point light drift toward a target intensity that changes every two seconds.
 * startFlickerCO picks a whole number from 3 to 8 and restarts itself through startFlicker, and
 * Update eases the light toward that number.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class lightFlickering : MonoBehaviour {
 
  private int myIntensity =  6;
 public void Start () {
 
  StartCoroutine(startFlickerCO());
}

 public void startFlicker () {
 
  StartCoroutine(startFlickerCO());
}

 public void Update () {
     // The Lerp factor deltaTime * 2 closes that fraction of the gap each frame, about 3 percent
     // at 60 fps.
     gameObject.transform.Find("Point light").light.intensity =  Mathf.Lerp(gameObject.transform.Find("Point light").light.intensity, myIntensity, Time.deltaTime * 2);
}

 public IEnumerator startFlickerCO () {
      myIntensity = (int)(Random.value * 5 + 3);
       myIntensity=(int)Mathf.Clamp(myIntensity, 3, 8);
     yield return new WaitForSeconds (2);
  
     startFlicker();
     
}
 
}
