using System;

/// <summary>
/// Lift: stacks HowManyTeslas prefab copies above the parent, sizes both triggers to match, and
/// moves the player while the mouse is held inside the left screen strip.
/// </summary>
[Serializable]

public class tesla : sliderparent
{
    private bool movePlayer;
    private UnityEngine.GameObject player;
    private UnityEngine.GameObject playerLightTarget;
    public int HowManyTeslas;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject teslaPrefab;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject bubbleGO;
    public bool fanActive;
    private UnityEngine.Rect rct;
    private UnityEngine.Vector3 v;
    private int x;
    private UnityEngine.GameObject teslaInstans;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject teslaEnd;

    public tesla()
    {
        // Zero segments still builds the end cap, at 2.5.
        HowManyTeslas = 1;
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameObject.transform.parent.audio.Play();
            movePlayer = true;
            // sliderVal 15 makes the sideways factor (15 - sliderVal) zero, so entry starts with
            // no horizontal push.
            sliderVal = 15;
        }
    }

    public virtual void OnTriggerExit(UnityEngine.Collider other)
    {
        if (other.gameObject.tag == "Player") movePlayer = false;
    }

    public virtual void Start()
    {
        // Objects tagged Player and LightTarget must exist at Start; FixedUpdate uses both without
        // checks.
        player = UnityEngine.GameObject.FindWithTag("Player");
        playerLightTarget = UnityEngine.GameObject.FindWithTag("LightTarget");
        x = 0;

        // x is a field and is left equal to HowManyTeslas for the collider and end-cap maths
        // below.
        for (; x < HowManyTeslas; x++)
        {
            teslaInstans = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(teslaPrefab, gameObject.transform.parent.gameObject.transform.position, gameObject.transform.parent.gameObject.transform.rotation);
            teslaInstans.gameObject.transform.parent = gameObject.transform.parent.gameObject.transform;
            teslaInstans.gameObject.transform.rotation = gameObject.transform.parent.gameObject.transform.rotation;
            // Segments sit 2.5 units apart on local Y, starting at 2.5: with 3 they are at 2.5, 5
            // and 7.5.
            teslaInstans.transform.localPosition = new UnityEngine.Vector3((float) 0, (x + 1) * 2.5f, (float) 0);
        }

        UnityEngine.GameObject go;
        float num1;
        float num2;
        float num3;
        float num4;
        // With 3 segments this trigger gets size.x 10 and center.x 4.2, and the parent collider
        // gets size.y 12.5 and center.y 4.2.
        num1 = (x + 1) * 2.5f;
        // Vector3 is a struct, so size is copied, edited and written back; editing the copy alone
        // leaves the collider unchanged.
        UnityEngine.Vector3 rvalue1 = ((UnityEngine.BoxCollider) transform.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        rvalue1.x = num1;
        ((UnityEngine.BoxCollider) transform.GetComponent(typeof(UnityEngine.BoxCollider))).size = rvalue1;
        num2 = x * 1.4f;
        UnityEngine.Vector3 rvalue2 = ((UnityEngine.BoxCollider) transform.GetComponent(typeof(UnityEngine.BoxCollider))).center;
        rvalue2.x = num2;
        ((UnityEngine.BoxCollider) transform.GetComponent(typeof(UnityEngine.BoxCollider))).center = rvalue2;
        num3 = (x + 2) * 2.5f;
        UnityEngine.Vector3 rvalue3 = ((UnityEngine.BoxCollider) transform.parent.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        rvalue3.y = num3;
        ((UnityEngine.BoxCollider) transform.parent.GetComponent(typeof(UnityEngine.BoxCollider))).size = rvalue3;
        num4 = x * 1.4f;
        UnityEngine.Vector3 rvalue4 = ((UnityEngine.BoxCollider) transform.parent.GetComponent(typeof(UnityEngine.BoxCollider))).center;
        rvalue4.y = num4;
        ((UnityEngine.BoxCollider) transform.parent.GetComponent(typeof(UnityEngine.BoxCollider))).center = rvalue4;
        // The end cap sits one step past the last segment, at 10 for 3 segments.
        go = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(teslaEnd, gameObject.transform.parent.gameObject.transform.position, gameObject.transform.parent.gameObject.transform.rotation);
        go.gameObject.transform.parent = gameObject.transform.parent.gameObject.transform;
        go.transform.localPosition = new UnityEngine.Vector3((float) 0, (x + 1)*2.5f, (float) 0);
        go.gameObject.transform.rotation = gameObject.transform.parent.gameObject.transform.rotation;
    }

    public virtual void FixedUpdate()
    {
        float num1;
        UnityEngine.Color alpha1;
        float num2;
        UnityEngine.Color alpha2;
        float num3;
        UnityEngine.Color alpha3;
        float num4;
        UnityEngine.Color alpha4;
        float num5;
        UnityEngine.Color alphaP5;

        if (activeObject)
        {
            // The control strip is the left 100 pixels at full screen height.
            rct = new UnityEngine.Rect((float) 0, (float) 0, (float) 100, (float) UnityEngine.Screen.height);
            v = UnityEngine.Input.mousePosition;
            // Mouse y is bottom-up; the strip's rect is top-down, so it is flipped to match.
            v.y = UnityEngine.Screen.height - v.y;

            if (rct.Contains(v) && UnityEngine.Input.GetMouseButton(0))
            {
                if (movePlayer)
                {
                    if (gameObject.transform.parent.audio.isPlaying != true) gameObject.transform.parent.audio.Play();
                    // The push runs along the parent's right axis and scales with 15 - sliderVal:
                    // at sliderVal 10 each step moves 0.025 units.
                    player.transform.localPosition = player.transform.localPosition + 0.005f *
                                                     ((transform.parent.rotation*UnityEngine.Vector3.right)*(15 - sliderVal));
                    // Climbs one unit per second along the parent's up axis.
                    player.transform.localPosition = player.transform.localPosition +
                                                     (transform.parent.rotation*UnityEngine.Vector3.up)*UnityEngine.Time.deltaTime;
                    // Fades the bubble toward opaque at rate deltaTime; the fade-outs use four
                    // times that rate. An active object named powerBubble with a renderer must
                    // exist, or this throws.
                    num1 =
                        UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color.a,
                            (float) 1,
                            UnityEngine.Time.deltaTime);
                    alpha1 = UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color;
                    alpha1.a = num1;
                    UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color = alpha1;
                    // Clears the rigidbody velocity so it does not add to the scripted move.
                    player.rigidbody.velocity = UnityEngine.Vector3.zero;
                }
                else
                {
                    num2 = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color.a,
                        (float) 0,
                        UnityEngine.Time.deltaTime*4);
                    alpha2 = UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color;
                    alpha2.a = num2;
                    UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color = alpha2;
                }
                // No fade-out while the player is lifted, so the fade-in above shows the bubble.
                num3 = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color.a,
                    (float) 0,
                    movePlayer ? 0 : UnityEngine.Time.deltaTime*4);
                alpha3 = UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color;
                alpha3.a = num3;
                UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color = alpha3;
                // Keeps the bubble on the player's light target while the control is held.
                bubbleGO.transform.position = playerLightTarget.gameObject.transform.position;
            }
            else
            {
                // Leaving the strip or releasing the button stops the lift sound and fades the
                // bubble.
                gameObject.transform.parent.audio.Stop();
                num4 = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color.a,
                    (float) 0,
                    UnityEngine.Time.deltaTime*4);
                alpha4 = UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color;
                alpha4.a = num4;
                UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color = alpha4;
            }
        }
        else
        {
            // An inactive lift still fades the bubble out.
            num5 = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color.a,
                (float) 0,
                UnityEngine.Time.deltaTime*4);
            alphaP5 = UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color;
            alphaP5.a = num5;
            UnityEngine.GameObject.Find("powerBubble").gameObject.renderer.material.color = alphaP5;
        }
    }
}
