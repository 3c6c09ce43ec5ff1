using System;

/// <summary>
/// Base for slider-driven objects; both fields are hidden in the Inspector and are set from code.
/// </summary>
[Serializable]

public class sliderparent : UnityEngine.MonoBehaviour
{
    [UnityEngine.HideInInspector]
    public float sliderVal;
    [UnityEngine.HideInInspector]
    public bool activeObject;

    public sliderparent()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // A click that hits a slider object makes it the active one, and every other one inactive.
        UnityEngine.RaycastHit hit;
        if (UnityEngine.Input.GetMouseButtonDown(0) && UnityEngine.GUIUtility.hotControl == 0 && UnityEngine.Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition), out hit, 200) && hit.collider.GetComponent(typeof(sliderparent)) != null)
            activeObject = hit.collider.GetComponent(typeof(sliderparent)) == this;
    }

    public virtual void OnGUI()
    {
        // The active object's slider runs down the right edge, as far as the Slider cover setting.
        if (activeObject)
            sliderVal = UnityEngine.GUI.VerticalSlider(new UnityEngine.Rect(UnityEngine.Screen.width - 50, 0, 50, UnityEngine.Screen.height * MainMenuScript.slidercover), sliderVal, 30, 0);
    }
}
