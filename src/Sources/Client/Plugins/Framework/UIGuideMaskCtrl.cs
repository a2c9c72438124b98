/*
 * Sizes a full-screen mask texture to a 1080-pixel-high reference and pulses the hole size set by
 * SetSize between 1 and 1.2 times, up and back over one second each way. UpdateSize turns the
 * current size into a UV scale. SetTexturePos uses that last size to offset the UVs so the hole
 * centers on a screen position.
 */
using UnityEngine;

public class UIGuideMaskCtrl : MonoBehaviour
{
    public UITexture mask;
    public Texture maskTexture;

    float mWidth = 0f;
    float mHeight = 0f;
    float mWeight = 0f;
    int mFlag = 1;

    float mRuntimeW = 0f;
    float mRuntimeH = 0f;
    void Update()
    {
        if(mFlag > 0)
        {
            mWeight += Time.deltaTime;
            if( mWeight > 1f )
            {
                mWeight = 1f;
                mFlag = -1;
            }
        }
        else
        {
            mWeight -= Time.deltaTime;
            if ( mWeight < 0f )
            {
                mWeight = 0f;
                mFlag = 1;
            }
        }

        float ratio = Mathf.Lerp(1f, 1.2f, mWeight);
        float w = mWidth * ratio;
        float h = mHeight * ratio;
        UpdateSize(w, h);
    }

    Texture GetMaskTexture()
    {
        return mask.mainTexture;
    }

    public void SetSize(float w, float h)
    {
        mWidth = w;
        mHeight = h;
    }

    void UpdateSize(float width, float height)
    {
        // On a 720-pixel-high screen the ratio is 1.5, so a 1280 by 720 screen gives a 1920 by
        // 1080 mask.
        float ratio  = 1080f / Screen.height;
        mask.width = (int)(Screen.width * ratio);
        mask.height = (int)(Screen.height * ratio);

        Rect uvRect = mask.uvRect;
        uvRect.width = mask.width / width;
        uvRect.height = mask.height / height;
        mask.uvRect = uvRect;

        mRuntimeW = width;
        mRuntimeH = height;
    }

    public void SetTexturePos(Vector2 screenPos)
    {
        float ratio = 1080f / Screen.height;
        screenPos.x++;
        screenPos *= ratio;

        Rect uvRect = mask.uvRect;
        uvRect.x = -screenPos.x / mRuntimeW + 0.5f;
        uvRect.y = -screenPos.y / mRuntimeH + 0.5f;
        mask.uvRect = uvRect;
    } 
}
