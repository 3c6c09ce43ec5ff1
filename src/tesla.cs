/*
 * Builds a stack of repeated segments above a parent and lifts the player along it while the mouse
 * is held in a strip on the left of the screen. Start spawns HowManyTeslas segments 2.5 units
 * apart on the parent's local y axis, caps them with an end piece and resizes this trigger and the
 * parent's box collider to cover them. The trigger tracks whether the player is inside, the
 * inherited click handling sets activeObject, and the inherited slider value steers the player
 * sideways during the lift. The powerBubble object's alpha fades in while lifting and out
 * otherwise.
 */
using System;

[Serializable]

public class tesla : sliderparent
{
    /// <summary>
    /// True from the player's trigger entry until its exit; the lift only moves the player while it
    /// is set.
    /// </summary>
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
    /// <summary>
    /// Loop counter kept as a field: after Start it holds the segment count, which sizes the
    /// colliders and places the end piece.
    /// </summary>
    private int x;
    private UnityEngine.GameObject teslaInstans;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject teslaEnd;

    public tesla()
    {
        HowManyTeslas = 1;
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            transform.parent.audio.Play();
            movePlayer = true;
            // 15 is the middle of the 0 to 30 slider, where the sideways push in FixedUpdate is
            // zero.
            sliderVal = 15;
        }
    }

    public virtual void OnTriggerExit(UnityEngine.Collider other)
    {
        if (other.gameObject.tag == "Player") movePlayer = false;
    }

    public virtual void Start()
    {
        player = UnityEngine.GameObject.FindWithTag("Player");
        playerLightTarget = UnityEngine.GameObject.FindWithTag("LightTarget");
        x = 0;

        // A zero or negative count spawns nothing and leaves x at 0, so the end piece sits at 2.5
        // and the trigger is 2.5 wide.
        for (; x < HowManyTeslas; x++)
        {
            teslaInstans = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(teslaPrefab, transform.parent.position, transform.parent.rotation);
            teslaInstans.transform.parent = transform.parent;
            teslaInstans.transform.rotation = transform.parent.rotation;
            // Set after parenting, so the offset is in the parent's space: segments sit at local y
            // 2.5, 5, 7.5 and so on.
            teslaInstans.transform.localPosition = new UnityEngine.Vector3(0, (x + 1) * 2.5f, 0);
        }

        // With 3 segments this trigger gets size.x 10 and center.x 4.2, and the parent collider
        // gets size.y 12.5 and center.y 4.2.
        // Vector3 is a struct, so size is copied, edited and written back; editing the copy alone
        // leaves the collider unchanged.
        UnityEngine.Vector3 size = ((UnityEngine.BoxCollider) transform.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        size.x = (x + 1) * 2.5f;
        ((UnityEngine.BoxCollider) transform.GetComponent(typeof(UnityEngine.BoxCollider))).size = size;
        UnityEngine.Vector3 center = ((UnityEngine.BoxCollider) transform.GetComponent(typeof(UnityEngine.BoxCollider))).center;
        center.x = x * 1.4f;
        ((UnityEngine.BoxCollider) transform.GetComponent(typeof(UnityEngine.BoxCollider))).center = center;
        UnityEngine.Vector3 parentSize = ((UnityEngine.BoxCollider) transform.parent.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        parentSize.y = (x + 2) * 2.5f;
        ((UnityEngine.BoxCollider) transform.parent.GetComponent(typeof(UnityEngine.BoxCollider))).size = parentSize;
        UnityEngine.Vector3 parentCenter = ((UnityEngine.BoxCollider) transform.parent.GetComponent(typeof(UnityEngine.BoxCollider))).center;
        parentCenter.y = x * 1.4f;
        ((UnityEngine.BoxCollider) transform.parent.GetComponent(typeof(UnityEngine.BoxCollider))).center = parentCenter;
        // The end piece goes one spacing above the last segment, for example local y 10 with 3
        // segments.
        UnityEngine.GameObject go = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(teslaEnd, transform.parent.position, transform.parent.rotation);
        go.transform.parent = transform.parent;
        go.transform.localPosition = new UnityEngine.Vector3(0, (x + 1)*2.5f, 0);
        go.transform.rotation = transform.parent.rotation;
    }

    public virtual void FixedUpdate()
    {
        if (activeObject)
        {
            // The control strip is the left 100 pixels over the full screen height.
            rct = new UnityEngine.Rect(0, 0, 100, UnityEngine.Screen.height);
            v = UnityEngine.Input.mousePosition;
            // Mouse y is bottom-up; the strip's rect is top-down, so it is flipped to match.
            v.y = UnityEngine.Screen.height - v.y;

            // GetMouseButton is true for every step the button is held, so the lift runs
            // continuously while held inside the strip.
            if (rct.Contains(v) && UnityEngine.Input.GetMouseButton(0))
            {
                if (movePlayer)
                {
                    // Restarts the sound that the branch below stops whenever the button is
                    // released or the pointer leaves the strip.
                    if (!transform.parent.audio.isPlaying) transform.parent.audio.Play();
                    // Sideways push per fixed step, not scaled by time: sliderVal 25 gives 0.005 *
                    // (15 - 25) = -0.05 units along the parent's right, that is 0.05 to the left,
                    // and sliderVal 15 gives none.
                    player.transform.localPosition = player.transform.localPosition + 0.005f *
                                                     ((transform.parent.rotation*UnityEngine.Vector3.right)*(15 - sliderVal));
                    // Rise along the parent's up axis at one unit per second.
                    player.transform.localPosition = player.transform.localPosition +
                                                     (transform.parent.rotation*UnityEngine.Vector3.up)*UnityEngine.Time.deltaTime;
                    UnityEngine.Color alpha1 = UnityEngine.GameObject.Find("powerBubble").renderer.material.color;
                    // Moves alpha a fraction deltaTime of the way toward 1; with a 0.02 s step,
                    // alpha 0 becomes 0.02.
                    alpha1.a = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").renderer.material.color.a,
                        1,
                        UnityEngine.Time.deltaTime);
                    UnityEngine.GameObject.Find("powerBubble").renderer.material.color = alpha1;
                    // Zeroing velocity each step keeps physics motion such as falling from adding
                    // to the scripted move.
                    player.rigidbody.velocity = UnityEngine.Vector3.zero;
                }
                else
                {
                    UnityEngine.Color alpha2 = UnityEngine.GameObject.Find("powerBubble").renderer.material.color;
                    // Fades four times faster than the fade-in: with a 0.02 s step, alpha 1
                    // becomes 0.92.
                    alpha2.a = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").renderer.material.color.a,
                        0,
                        UnityEngine.Time.deltaTime*4);
                    UnityEngine.GameObject.Find("powerBubble").renderer.material.color = alpha2;
                }
                // No fade-out while the player is lifted, so the fade-in above shows the bubble.
                UnityEngine.Color alpha3 = UnityEngine.GameObject.Find("powerBubble").renderer.material.color;
                alpha3.a = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").renderer.material.color.a,
                    0,
                    movePlayer ? 0 : UnityEngine.Time.deltaTime*4);
                UnityEngine.GameObject.Find("powerBubble").renderer.material.color = alpha3;
                // Keeps the bubble on the player's light target while the button is held in the
                // strip.
                bubbleGO.transform.position = playerLightTarget.transform.position;
            }
            else
            {
                // Releasing the button or leaving the strip silences the parent's sound and fades
                // the bubble out.
                transform.parent.audio.Stop();
                UnityEngine.Color alpha4 = UnityEngine.GameObject.Find("powerBubble").renderer.material.color;
                alpha4.a = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").renderer.material.color.a,
                    0,
                    UnityEngine.Time.deltaTime*4);
                UnityEngine.GameObject.Find("powerBubble").renderer.material.color = alpha4;
            }
        }
        else
        {
            // While another object is active, the bubble keeps fading out.
            UnityEngine.Color alpha5 = UnityEngine.GameObject.Find("powerBubble").renderer.material.color;
            alpha5.a = UnityEngine.Mathf.Lerp(UnityEngine.GameObject.Find("powerBubble").renderer.material.color.a,
                0,
                UnityEngine.Time.deltaTime*4);
            UnityEngine.GameObject.Find("powerBubble").renderer.material.color = alpha5;
        }
    }
}
