/*
 * Shows a timed flip hint on request. Update is the only place a run starts: when flipBool is true
 * it starts startflipBoolCO and clears the flag, so each request gives one run. The coroutine
 * raises doGUIimg1 and blinks flipGO on and off. OnGUI draws flipBoolText as a banner while
 * doGUIimg1 is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Level4Tutorial : MonoBehaviour
{
    public GameObject flipGO;
    public bool flipBool;
    public Texture flipBoolText;
    private bool doGUIimg1;
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
        if (flipBool)
        {
            StartCoroutine(startflipBoolCO());
            flipBool = false;
        }
    }
    
    public virtual void OnGUI()
    {
        // The banner is drawn in GUI pixels from the top-left corner: 50 px in, 5 px down, and
        // stretched to 633 by 68 px with alpha blending on.
        if (doGUIimg1)
            GUI.DrawTexture(new Rect(50, 5, 633, 68), flipBoolText, ScaleMode.StretchToFill, true, 0);
    }
    
    /// <summary>
    /// Total 7 s. 0.5 s passes before the first show, then 1.5 s on, then toggles every 0.3 s,
    /// then 2 s on. The banner stays up 1.5 s after the target is hidden.
    /// </summary>
    public virtual System.Collections.IEnumerator startflipBoolCO()
    {
        // The waits add up to 0.5 + 1.5 + 4 × 0.3 + 2 + 1.5 = 6.7 s. A second request during a run
        // starts an overlapping timeline, and whichever run ends first clears doGUIimg1 for both.
        doGUIimg1 = true;
        yield return new WaitForSeconds(0.5f);
        flipGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(1.5f);
        flipGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        flipGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        flipGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        flipGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        flipGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        flipGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(2);
        flipGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(1.5f);
        doGUIimg1 = false;
    }
    
    public virtual void Main()
    {
    }
}
