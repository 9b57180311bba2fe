/*
 * Scrolls the main texture by time × speed, so 0.1 per second reaches an offset of 0.5 at five
 * seconds; with AutoUvScroll off, the speeds serve as a fixed offset.
 */
using UnityEngine;

public class UvScroll : MonoBehaviour
{
    public float scrollSpeedX = 0.1f;
    public float scrollSpeedY = 0.1f;
    public bool AutoUvScroll = true;

    Renderer rend;

    // Use this for initialization
    void Start()
    {

        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (AutoUvScroll)
        {
            float offsetX = Time.time * scrollSpeedX;
            float offsetY = Time.time * scrollSpeedY;
            rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
        }
        else
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(scrollSpeedX, scrollSpeedY));
        }
    }
}
