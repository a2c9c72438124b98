/*
 * Scrolls a UITexture's UVs vertically, starting on a random segment: with heightSegment 4, start
 * y is 0, 0.25, 0.5 or 0.75, and speed 1 moves one segment per second.
 */
using UnityEngine;

public class UIImageScroll : MonoBehaviour
{
    public UITexture uiTex;
    public int heightSegment;
    public float speed;

    void OnEnable()
    {
        Rect uvRect = uiTex.uvRect;
        uvRect.y = (float)Random.Range(0, heightSegment) / (float)heightSegment;
        uiTex.uvRect = uvRect;
    }

    void Update()
    {
        float normalizedHeight = 1.0f / heightSegment;

        Rect uvRect = uiTex.uvRect;
        uvRect.y += Time.deltaTime * normalizedHeight * speed;
        uiTex.uvRect = uvRect;
    }


}
