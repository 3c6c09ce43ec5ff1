/*
 * Shows a timed magnet hint. Start plays it once as soon as the component starts, with no trigger
 * needed. After that, each time magnetBool is set, Update replays it. The coroutine raises
 * doGUIimg1 and blinks magnetGO, and OnGUI draws magnetBoolText as a banner while doGUIimg1 is
 * true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Level8Tutorial : MonoBehaviour
{
    public GameObject magnetGO;
    public bool magnetBool;
    private bool doGUIimg1;
    public Texture magnetBoolText;
    public virtual void Start()
    {
        StartCoroutine(startmagnetBoolCO());
    }
    
    public virtual void Update()
    {
        // A MagnetTut trigger replays the hint; the flag is cleared so one trigger gives one run.
        if (magnetBool)
        {
            StartCoroutine(startmagnetBoolCO());
            magnetBool = false;
        }
    }
    
    public virtual void OnGUI()
    {
        // The banner is drawn 50 px from the left and 5 px from the top, at 633 by 68 px.
        if (doGUIimg1)
            GUI.DrawTexture(new Rect(50, 5, 633, 68), magnetBoolText, ScaleMode.StretchToFill, true, 0);
    }
    
    /// <summary>
    /// The 7 s blink timeline is the same as the fan and flip hints.
    /// </summary>
    public virtual System.Collections.IEnumerator startmagnetBoolCO()
    {
        // The waits add up to 0.5 + 1.5 + 4 × 0.3 + 2 + 1.5 = 6.7 s. A trigger within 6.7 s of
        // start runs alongside the Start run, and the earlier run clears doGUIimg1 for both.
        doGUIimg1 = true;
        yield return new WaitForSeconds(0.5f);
        magnetGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(1.5f);
        magnetGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        magnetGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        magnetGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        magnetGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        magnetGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        magnetGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(2);
        magnetGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(1.5f);
        doGUIimg1 = false;
    }
    
    public virtual void Main()
    {
    }
}
