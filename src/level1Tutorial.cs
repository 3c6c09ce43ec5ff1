/*
 * Runs a sequence of timed banners and object blinks. Start launches startCOSlider once. It raises
 * the intro banner, blinks beltGO and then sliderGO, and finally clears the banner. Each public
 * flag (goodBool, newBeltBool, crusherBool, endingBool) is a one-shot request. Update starts that
 * flag's banner coroutine and clears the flag. The coroutines only switch doGUIimg flags on and
 * off, and OnGUI reads those flags every GUI call to draw the matching texture. All banners share
 * one screen rectangle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class level1Tutorial : MonoBehaviour
{
    public GameObject sliderGO;
    public GameObject beltGO;
    public bool goodBool;
    public bool newBeltBool;
    public bool crusherBool;
    public bool endingBool;
    public Texture introStoryText;
    public Texture goodStoryText;
    public Texture newBeltStoryText;
    public Texture crusherBoolText;
    public Texture endingBoolText;
    private bool doGUIimg1;
    private bool doGUIimg2;
    private bool doGUIimg3;
    private bool doGUIimg4;
    private bool doGUIimg5;
    public virtual void Start()
    {
        StartCoroutine(startCOSlider());
    }
    
    public virtual void Update()
    {
        // Each flag is cleared right after its coroutine starts. Leaving it set would start a new
        // coroutine on every frame.
        if (goodBool)
        {
            StartCoroutine(startGoodCO());
            goodBool = false;
        }
        if (newBeltBool)
        {
            StartCoroutine(startnewBeltBoolCO());
            newBeltBool = false;
        }
        if (crusherBool)
        {
            StartCoroutine(startcrusherBoolCO());
            crusherBool = false;
        }
        if (endingBool)
        {
            StartCoroutine(startendingBoolCO());
            endingBool = false;
        }
    }
    
    public virtual void OnGUI()
    {
        if (doGUIimg1)
            GUI.DrawTexture(new Rect(50, 5, 633, 68), introStoryText, ScaleMode.StretchToFill, true, 0);
        // This block runs on every OnGUI call while the good banner is up. It clears the intro
        // banner and disables the renderers of beltGO, sliderGO and each one's child named arrow.
        // Each must have such a child, because Find returns null otherwise. Disabling a Renderer
        // is separate from the active state, so later SetActiveRecursively(true) calls in
        // startCOSlider activate these objects without making them visible again.
        if (doGUIimg2)
        {
            GUI.DrawTexture(new Rect(50, 5, 633, 68), goodStoryText, ScaleMode.StretchToFill, true, 0);
            doGUIimg1 = false;
            beltGO.renderer.enabled = false;
            beltGO.transform.Find("arrow").transform.renderer.enabled = false;
            sliderGO.renderer.enabled = false;
            sliderGO.transform.Find("arrow").transform.renderer.enabled = false;
        }
        // Banners are drawn in order 1 to 5 in the same rectangle. When several flags are up, the
        // later texture covers the earlier ones.
        if (doGUIimg3)
            GUI.DrawTexture(new Rect(50, 5, 633, 68), newBeltStoryText, ScaleMode.StretchToFill, true, 0);
        if (doGUIimg4)
            GUI.DrawTexture(new Rect(50, 5, 633, 68), crusherBoolText, ScaleMode.StretchToFill, true, 0);
        if (doGUIimg5)
            GUI.DrawTexture(new Rect(50, 5, 633, 68), endingBoolText, ScaleMode.StretchToFill, true, 0);
    }
    
    /// <summary>
    /// The timings add up to 15.9 s. The belt is shown for 1.5 s, then toggles every 0.3 s
    /// and ends with a 1 s show. The slider follows the same pattern and ends with a 2 s show.
    /// </summary>
    public virtual System.Collections.IEnumerator startCOSlider()
    {
        // Trace: 2 s, then the intro banner is raised. The belt starts after 1.9 s and takes 1.5 +
        // 4 × 0.3 + 1 = 3.7 s. There is a 1.5 s gap. The slider takes 1.5 + 4 × 0.3 + 2 = 4.7 s.
        // The banner is cleared 1.5 s later. Total 2 + 1.9 + 3.7 + 1.5 + 4.7 + 1.5 = 15.3 s.
        yield return new WaitForSeconds(2);
        doGUIimg1 = true;
        yield return new WaitForSeconds(1.9f);
        beltGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(1.5f);
        beltGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        beltGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        beltGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        beltGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        beltGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        beltGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(1);
        beltGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(1.5f);
        // The slider blink repeats the belt pattern, but its last show lasts 2 s instead of 1 s.
        sliderGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(1.5f);
        sliderGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        sliderGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        sliderGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        sliderGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        sliderGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        sliderGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(2);
        sliderGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(1.5f);
        // If the good banner has already cleared doGUIimg1, this second clear changes nothing.
        doGUIimg1 = false;
    }
    
    public virtual System.Collections.IEnumerator startGoodCO()
    {
        // The good banner stays up for 3 s. During those 3 s, OnGUI keeps hiding the intro banner,
        // belt, slider and arrows.
        doGUIimg2 = true;
        yield return new WaitForSeconds(3);
        doGUIimg2 = false;
    }
    
    public virtual System.Collections.IEnumerator startnewBeltBoolCO()
    {
        // The two waits keep the new-belt banner up for 2.5 + 3.5 = 6 s.
        doGUIimg3 = true;
        yield return new WaitForSeconds(2.5f);
        yield return new WaitForSeconds(3.5f);
        doGUIimg3 = false;
    }
    
    public virtual System.Collections.IEnumerator startcrusherBoolCO()
    {
        // The crusher banner shows for 2.5 s. A repeat request overlaps it, and the first run to
        // end clears it.
        doGUIimg4 = true;
        yield return new WaitForSeconds(2.5f);
        doGUIimg4 = false;
    }
    
    public virtual System.Collections.IEnumerator startendingBoolCO()
    {
        // The ending banner shows for 2.5 s, the same as the crusher banner.
        doGUIimg5 = true;
        yield return new WaitForSeconds(2.5f);
        doGUIimg5 = false;
    }
    
    public virtual void Main()
    {
    }
}
