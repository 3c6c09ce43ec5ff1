using UnityEngine;

[System.Serializable]
public class levelEnd : MonoBehaviour {
public void OnTriggerEnter (Collider other) {
   if(other.gameObject.tag == "Player"){
   // Saves what the menu reads: the level's name for its star and cap, and its best time.
   PlayerPrefs.SetString("RRFLevelName"+Application.loadedLevel, Application.loadedLevelName);
   if(!PlayerPrefs.HasKey("RRFHighscore"+Application.loadedLevel) || Time.timeSinceLevelLoad < PlayerPrefs.GetFloat("RRFHighscore"+Application.loadedLevel))
   PlayerPrefs.SetFloat("RRFHighscore"+Application.loadedLevel, Time.timeSinceLevelLoad);
   Application.LoadLevel("menu");
  }
 }
}
