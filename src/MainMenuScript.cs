/*
 * Runs a main menu where clicks on 3D objects open IMGUI windows. Update raycasts on a mouse
 * press, matches the hit object's name, highlights it through its material and sets the static
 * doWindow. OnGUI reads doWindow each pass, draws the matching window and clears doRayTrace so
 * clicks stop raycasting until Back or Escape sets doWindow to 0 and doRayTrace to true again.
 * Level progress, high scores and the slider setting live in PlayerPrefs under keys built as
 * "RRFLevelName"+n, "RRFHighscore"+n and "RRFSliderValue".
 */
using System;
using System.Linq;
using UnityEngine;

[System.Serializable]
	public class MainMenuScript : MonoBehaviour{
    [System.NonSerializedAttribute] [HideInInspector]
	public static bool doStaticMusic=true;
    [System.NonSerializedAttribute] [HideInInspector]
	public static  bool toggleVertical=true;
	[HideInInspector]
	public GUISkin smallHorSliderSkin;
	[HideInInspector]
	public GUISkin noSliderSkin;
    [System.NonSerializedAttribute] [HideInInspector]
	public static float slidercover=1;
	Vector2 scrollViewVector=Vector2.zero;
	Vector2 scrollPlayVector=Vector2.zero;
	public Texture[] nuffror;
	int antalLevelCounter;
	Rect windowRect0;
	Rect windowRect1;
	Rect windowRect2;
	Rect windowRect3;
	Rect windowRect4;
	Rect windowRect5;

	/// <summary>
	/// Content height of the high-score scroll view. Each pass sets it from the last stored level,
	/// so the value used is the one from the previous pass.
	/// </summary>
	float highScoreHight=600;

	/// <summary>
	/// First step of the reset confirmation. "Yes" sets it, and "OK - do it!" clears it again
	/// before deleting.
	/// </summary>
	bool doResetForSure;
	/// <summary>
	/// Loop counters kept as fields and reused by doHighScoreWindow and doPlayWindow.
	/// </summary>
	int x;
	int y;

	/// <summary>
	/// Running level number for the play grid, incremented once per cell across both loops.
	/// </summary>
	int antalLevels;
	/// <summary>
	/// Highest level number whose button is drawn. Higher cells show the lock texture.
	/// </summary>
	int levelCap=14;

    [System.NonSerializedAttribute] [HideInInspector]
    public static int doWindow;
    [System.NonSerializedAttribute] [HideInInspector]
    public static  float musicVolume;

    [System.NonSerializedAttribute]
    static bool doStartScreen=true;
	public GameObject tutObj;

    public Texture goldStarTexture;
    [HideInInspector]
    public Texture goldStarBackgroundTexture;
    public Texture startScreenTexture;
    public Texture lockTexture;

    /// <summary>
    /// Window rects set here are overwritten by Update every frame. For example, window 2 becomes
    /// 350 high instead of 265.
    /// </summary>
    public virtual void Start (){
		if(PlayerPrefs.HasKey ("RRFSliderValue"))
			slidercover=PlayerPrefs.GetFloat ("RRFSliderValue");
        Time.timeScale = 1;
        windowRect0 = new Rect(Screen.width - 300, Screen.height / 2 - 128, 258, 399);
        windowRect1 = new Rect(Screen.width / 2 - 350, Screen.height / 2 - 225, 700, 450);
        windowRect2 = new Rect(Screen.width / 2 - 128, Screen.height / 2 - 128, 258, 265);
        windowRect3 = new Rect(Screen.width / 2 - 128, Screen.height / 2 - 128, 258, 265);
        windowRect4 = new Rect(Screen.width - 300, Screen.height / 2 - 128, 258, 329);
        musicVolume = .7f;
		
		// levelCap already starts at 14, so this first check cannot change it. A key for 14 raises
		// the cap to 15, and a key for 15 raises it to 100 whatever the earlier keys are, which
		// unlocks all 30 grid cells.
		if(PlayerPrefs.HasKey("RRFLevelName"+1) &&PlayerPrefs.HasKey("RRFLevelName"+2) &&PlayerPrefs.HasKey("RRFLevelName"+3) &&PlayerPrefs.HasKey("RRFLevelName"+4) &&PlayerPrefs.HasKey("RRFLevelName"+5) &&
			PlayerPrefs.HasKey("RRFLevelName"+6) &&PlayerPrefs.HasKey("RRFLevelName"+7) &&PlayerPrefs.HasKey("RRFLevelName"+8) &&PlayerPrefs.HasKey("RRFLevelName"+9) &&PlayerPrefs.HasKey("RRFLevelName"+10) &&
			PlayerPrefs.HasKey("RRFLevelName"+11) &&PlayerPrefs.HasKey("RRFLevelName"+12) &&PlayerPrefs.HasKey("RRFLevelName"+13))levelCap=14;
		if(PlayerPrefs.HasKey("RRFLevelName"+14))levelCap=15;
		if(PlayerPrefs.HasKey("RRFLevelName"+15))levelCap=100;
		
	}
	bool doRayTrace=true;
	GameObject activeObject;
    public virtual void Update()
    {
		// Rebuilt every frame so the windows follow changes to the screen size.
		windowRect0 = new Rect(Screen.width - 300, Screen.height / 2 - 128, 258, 399);
		windowRect1 = new Rect(Screen.width / 2 - 350, Screen.height / 2 - 225, 700, 450);
		windowRect2 = new Rect(Screen.width / 2 - 128, Screen.height / 2 - 175, 258, 350);
        windowRect3 = new Rect(Screen.width / 2 - 128, Screen.height / 2 - 128, 258, 265);
        windowRect4 = new Rect(Screen.width - 300, Screen.height / 2 - 128, 258, 329);
		windowRect5 = new Rect(Screen.width / 2 - 128, Screen.height / 2 - 128, 240, 160);
		// Clicks inside the high-score window rect do not raycast, so scrolling the list does not
		// pick scene objects, and no click raycasts while a window is open (doRayTrace), so a miss
		// does not close it before its buttons see the click. v is set in OnGUI with y flipped to
		// GUI space, so this test uses the position from the previous GUI pass.
		if(!windowRect2.Contains(v) && Input.GetMouseButtonDown(0) && GUIUtility.hotControl==0 && doRayTrace)
		{
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// Only colliders in myLayerMask within 200 units count.
		if(Physics.Raycast (ray, out hit, 200,myLayerMask)){
			// The previous highlight goes back to grey with no emission before the new one is
			// applied. A hit on an object with another name only does this un-highlighting, and
			// doWindow and activeObject keep their values.
			if(activeObject!=null){
				activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
			}
			if(hit.collider.gameObject.name=="Play"){
				doWindow=1;
				activeObject=hit.collider.gameObject;
				activeObject.gameObject.renderer.material.color =  new Vector4(0.9f,0.9f,0.9f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0.2f,0.2f,0.2f,1));
			}
			if(hit.collider.gameObject.name=="HowToPlay"){
				doWindow=4;
				activeObject=hit.collider.gameObject;
				activeObject.gameObject.renderer.material.color =  new Vector4(0.9f,0.9f,0.9f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0.2f,0.2f,0.2f,1));
			}
			if(hit.collider.gameObject.name=="Settings"){
				doWindow=3;
				activeObject=hit.collider.gameObject;
				activeObject.gameObject.renderer.material.color =  new Vector4(0.9f,0.9f,0.9f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0.2f,0.2f,0.2f,1));
			}
			if(hit.collider.gameObject.name=="Highscore"){
				doWindow=2;
				activeObject=hit.collider.gameObject;
				activeObject.gameObject.renderer.material.color =  new Vector4(0.9f,0.9f,0.9f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0.2f,0.2f,0.2f,1));
			}
		}else{
			if(activeObject!=null){
				activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
			}
			// A click that hits nothing on myLayerMask clears the highlight. No window is open
			// here, because a click raycasts only while doRayTrace is set.
			doWindow=0;
			activeObject=null;
			}
		}
    }
    public virtual void OnGUI()
    {
		// Reset to 1 on every pass. The tutorial branch below then lowers it to .2 for as long as
		// doWindow is 4.
		Time.timeScale=1;
		GUI.skin.button.fontSize=12;
		GUI.skin=smallHorSliderSkin;
		if(doStartScreen){
				tutObj.gameObject.SetActiveRecursively(true);
			// An invisible full-screen button, so a click anywhere dismisses the start screen.
			if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
			{
				tutObj.gameObject.SetActiveRecursively(false);
				doStartScreen=false;
			}
			if (Input.GetKeyDown(KeyCode.Escape)){
				tutObj.gameObject.SetActiveRecursively(false);
				doStartScreen=false;
				}
		}
		// Stored for Update's window test, with y flipped to GUI space where the origin is
		// top-left.
		v = Input.mousePosition;
		v.y = Screen.height - v.y;
		if (doWindow == 1)
        {
            GUI.Window(1, windowRect1, doPlayWindow, "");
			doRayTrace=false;
        }
        else if (doWindow == 2)
        {
            GUI.Window(2, windowRect2, doHighScoreWindow, "");
			doRayTrace=false;
        }
        else if (doWindow == 3)
        {
            GUI.Window(3, windowRect3, doSettingsWindow, "");
			doRayTrace=false;
        }
        else if (doWindow == 4)
        {
			// No window is drawn here. The tutObj scene object is shown, and a full-screen button
			// closes it and restores the menu state.
			tutObj.gameObject.SetActiveRecursively(true);
			doRayTrace=false;
			Time.timeScale = .2f;
			if(GUI.Button(new Rect(0, 0, Screen.width,Screen.height),string.Empty))
			{
				tutObj.gameObject.SetActiveRecursively(false);
				doStartScreen=false;
				doWindow=0;
				doRayTrace=true;
				activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
			}
		}
		else if (doWindow == 5)
            GUI.Window(4, windowRect5, doResetWindow, "");
        // Escape closes whatever is open from OnGUI too, so it also works when no window function
        // runs.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			if(activeObject!=null){
				activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
			}
            doWindow = 0;
            doRayTrace=true;
			doStartScreen=false;
			tutObj.gameObject.SetActiveRecursively(false);
        }

    }
    /// <summary>
    /// Lists stored level names and best scores in a scroll view 340 pixels high. A touch drag adds
    /// its y delta to the scroll offset.
    /// </summary>
    public virtual void doHighScoreWindow(int windowID)
    {
		GUI.skin=noSliderSkin;
		GUIStyle slimHorizontalScrollbar= new GUIStyle(GUI.skin.horizontalScrollbar);
		slimHorizontalScrollbar.fixedHeight=0;
		slimHorizontalScrollbar.fixedWidth=0;
		scrollViewVector  = GUI.BeginScrollView(new Rect (0,10,258,340),scrollViewVector, new Rect(0, 10, 258,highScoreHight));
		if(Input.touchCount>=1)
			scrollViewVector.y+=Input.GetTouch(0).deltaPosition.y;
		// Levels 1 to 30 are checked. Gaps are skipped but keep their row, because the y position
		// depends on x.
		for(x=1; x<=30;x++)
			if(PlayerPrefs.HasKey("RRFLevelName"+x)){
				// Rows sit at x*30+50. For example, if level 12 is the highest stored, its row is
				// at y 410 and the content height becomes 12*30+140 = 500.
				GUI.Label(new Rect(30,x*30+50,200,30),""+PlayerPrefs.GetString("RRFLevelName"+x));
				GUI.Label(new Rect(150,x*30+50,200,30),""+PlayerPrefs.GetFloat("RRFHighscore"+x));
				highScoreHight=x*30+140;
			}

		// Drawn inside the scroll view, so it scrolls away with the list.
		if(GUI.Button(new Rect(1,15,256,64),"Back")){
			activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
			activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
			doWindow=0;
			doRayTrace=true;
		}
		
		GUI.EndScrollView();
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
			activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
            doWindow = 0;
            doRayTrace=true;
        }
    }
    /// <summary>
    /// Draws a 6-row by 5-column grid of level cells. Levels up to levelCap get a numbered button,
    /// plus a star if the level has a stored name key. Later levels get a lock.
    /// </summary>
    public virtual void doPlayWindow(int windowID)
    {
		GUI.skin=noSliderSkin;
		scrollPlayVector  = GUI.BeginScrollView(new Rect (0,10,700,440),scrollPlayVector, new Rect(0, 10, 700,680));
		if(Input.touchCount>=1)
			scrollPlayVector.y+=Input.GetTouch(0).deltaPosition.y;
		for(y=1; y<7;y++)
        for (x = 1; x < 6; x++)
        {
            // Cell (x, y) gets level (y-1)*5+x. For example, row 2, column 3 is level 8, drawn at
            // (300, 148).
            antalLevels++;
			GUI.DrawTexture(new Rect(x * 100, y*100-40-12, 100, 100), goldStarBackgroundTexture,ScaleMode.StretchToFill,true,0);
			if(antalLevels<=levelCap){
				if(PlayerPrefs.HasKey("RRFLevelName"+antalLevels))
					GUI.DrawTexture(new Rect(x * 100, y*100-52, 45, 45), goldStarTexture, ScaleMode.StretchToFill, true, 0);
                
            if (GUI.Button(new Rect(x * 100, y * 100 - 50, 100, 100), "" + antalLevels))
            {
                Time.timeScale = 1;
                musicVolume = 0.2f;
                // Loads the scene whose build index equals the level number, after lowering the
                // static music volume.
                Application.LoadLevel(antalLevels);
            }
			}else{
				GUI.DrawTexture(new Rect(x * 100, y*100-40-12, 100, 100), lockTexture,ScaleMode.StretchToFill,true,0);
			}
        }
		// After a full pass the counter is 30, so it resets to 0 and the next pass again numbers
		// the cells 1 to 30.
		if(antalLevels>5)
		antalLevels=0;

        if (GUI.Button(new Rect(286, 12, 128, 32), "Back"))
        {
			if(activeObject!=null){
				activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
				activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
			}
            doWindow = 0;
            doRayTrace=true;
        }
		// A full-screen button with no action, drawn after the level and Back buttons, so it takes
		// only the clicks those leave.
		if(GUI.Button(new Rect(0,0,Screen.width,Screen.height),string.Empty)){
			
		}
		GUI.EndScrollView();
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			if(activeObject!=null){
			activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
			activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
			}
            doWindow = 0;
            doRayTrace=true;
        }

    }
    public virtual void doSettingsWindow(int windowID)
    {
        GUI.Label(new Rect(40, 50, 200, 30), "Volume");
        // The slider reads the current AudioSource volume and limits it to 0 to .5. The result is
        // kept in both the static musicVolume and the source.
        musicVolume = GUI.HorizontalSlider(new Rect(30, 80, 200, 20), audio.volume, 0, .5f);
        audio.volume = musicVolume;
		
		doStaticMusic = GUI.Toggle(new Rect(60, 110, 257, 30), doStaticMusic, "Sound / Music");
		if (doStaticMusic == false)
        {
            audio.Stop();
            doStaticMusic = false;
        }
        if (doStaticMusic && !audio.isPlaying)
        {
            audio.Play();
            doStaticMusic = true;
        }
		
	    // Switches OnGUI to the confirmation window. doRayTrace stays false.
	    if (GUI.Button(new Rect(54, 125, 150, 64), "Reset progress")){
            doWindow = 5;
        }
		GUI.Label(new Rect(40, 180, 200, 30), "Slider cover");
		slidercover = GUI.HorizontalSlider(new Rect(30, 205, 200, 20), slidercover, .5f, 1);
		// Saved on every GUI pass, not only when the value changes.
		PlayerPrefs.SetFloat ("RRFSliderValue", slidercover);
		if (GUI.Button(new Rect(1, 15, 256, 30), "Back"))
        {
			activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
			activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
            doWindow = 0;
            doRayTrace=true;
        }


		if (Input.GetKeyDown(KeyCode.Escape))
        {
			activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
			activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
            doWindow = 0;
            doRayTrace=true;
        }
    }

    /// <summary>
    /// A two-step confirmation. "No" returns to the menu, and the second button wipes all
    /// PlayerPrefs, including the slider value and all level and score keys, then reloads the
    /// "menu" scene.
    /// </summary>
    public virtual void doResetWindow(int windowID)
    {
        if (doResetForSure == false)
        {
            GUI.Label(new Rect(90, 10, 100, 30), "Really?");
            if (GUI.Button(new Rect(30, 50, 90, 30), "Yes"))
            {
                doResetForSure = true;
            }
            if (GUI.Button(new Rect(120, 50, 90, 30), "No"))
            {
                doWindow = 0;
                doRayTrace=true;
            }
        }
        else if (doResetForSure == true)
        {
            if (GUI.Button(new Rect(75, 50, 90, 30), "OK - do it!"))
            {
                doResetForSure = false;
                doWindow = 0;
                PlayerPrefs.DeleteAll();
                Application.LoadLevel("menu");
            }
        }
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			activeObject.gameObject.renderer.material.color =  new Vector4(.8f,.8f,.8f,1); 
			activeObject.gameObject.renderer.material.SetColor ("_Emission",  new Vector4(0,0,0,1));
            doWindow = 0;
            doRayTrace=true;
        }
    }

    /// <summary>
    /// Sets doWindow with the same codes the raycast uses for the named objects. It does not touch
    /// the highlight or doRayTrace.
    /// </summary>
    public virtual void doMasterWindow(int windowID)
    {
        if (GUI.Button(new Rect(1, 70, 256, 64), "Play"))
        {
			doWindow = 1;
		}
        if (GUI.Button(new Rect(1, 134, 256, 64), "How to play"))
        {
			doWindow = 4;
		}
		if (GUI.Button(new Rect(1, 198, 256, 64), "Highscore"))
        {
			doWindow = 2;
		}
		if (GUI.Button(new Rect(1, 268, 256, 64), "Settings"))
        {
			doWindow = 3;
		}
    }

	Rect rct;
    /// <summary>
    /// Mouse position in GUI coordinates, written in OnGUI and read by Update.
    /// </summary>
    Vector3 v;
	RaycastHit hit;
	[HideInInspector]
	public LayerMask myLayerMask;
	Ray ray;
}
