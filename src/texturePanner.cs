/*
 * Scrolls the material's main texture diagonally: offset is elapsed time times 0.1, applied half
 * on x and a third on y, so at 30 seconds it is (1.5, 1).
 */
using System;

[Serializable]

public class texturePanner : UnityEngine.MonoBehaviour
{
    private float scrollSpeed;
    private float offset;

    public texturePanner()
    {
        scrollSpeed = 0.1f;
    }

    public virtual void Start()
    {
        // offset is still 0 here, so the texture starts at (0, 0).
        renderer.material.mainTextureOffset = new UnityEngine.Vector2(offset/120, offset/150);
    }

    public virtual void FixedUpdate()
    {
        offset = UnityEngine.Time.time*scrollSpeed;
        renderer.material.mainTextureOffset = new UnityEngine.Vector2(offset / 2, offset / 3);
    }

    public virtual void Main()
    {
    }
}
