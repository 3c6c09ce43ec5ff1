/*
 * Shows a timed fan hint on request. When fanBool is true, Update starts startfanBoolCO and clears
 * the flag, so each request gives one run. The coroutine raises doGUIimg1 and blinks fanGO on and
 * off. OnGUI draws fanBoolText as a banner while doGUIimg1 is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Level6Tutorial : MonoBehaviour
{
    public GameObject fanGO;
    public bool fanBool;
    private bool doGUIimg1;
    public Texture fanBoolText;
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
        if (fanBool)
        {
            StartCoroutine(startfanBoolCO());
            fanBool = false;
        }
    }
    
    public virtual void OnGUI()
    {
        // The banner sits 50 px from the left and 5 px from the top of the screen, stretched to
        // 633 by 68 px.
        if (doGUIimg1)
            GUI.DrawTexture(new Rect(50, 5, 633, 68), fanBoolText, ScaleMode.StretchToFill, true, 0);
    }
    
    /// <summary>
    /// This uses the same 7 s timeline as the flip hint: 0.5 + 1.5 + 5x0.3 + 2 + 1.5 s.
    /// </summary>
    public virtual System.Collections.IEnumerator startfanBoolCO()
    {
        // The waits add up to 0.5 + 1.5 + 4 × 0.3 + 2 + 1.5 = 6.7 s. Overlapping runs share
        // doGUIimg1, so the first run to end hides the banner.
        doGUIimg1 = true;
        yield return new WaitForSeconds(0.5f);
        fanGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(1.5f);
        fanGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        fanGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        fanGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        fanGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        fanGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        fanGO.SetActiveRecursively(true);
        yield return new WaitForSeconds(2);
        fanGO.SetActiveRecursively(false);
        yield return new WaitForSeconds(1.5f);
        doGUIimg1 = false;
    }
    
    public virtual void Main()
    {
    }
}
