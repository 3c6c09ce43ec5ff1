/*
 * While windowed, draws a Fullscreen button near the top centre using the assigned skin with
 * 12-point buttons; pressing it requests fullscreen at 9000 by 6000.
 */
using UnityEngine;

[System.Serializable]
public class knappar : MonoBehaviour {

  [HideInInspector]
  public GUISkin customSkin;
 
 
 public void OnGUI(){
 GUI.skin = customSkin;
  	GUI.skin.button.fontSize = 12;
  	if(!Screen.fullScreen){
  		if(GUI.Button(new Rect(Screen.width/2, 30, 100, 30), "Fullscreen")){
 		Screen.SetResolution(9000, 6000, true);
 	 	}
 	 }
 }

}
