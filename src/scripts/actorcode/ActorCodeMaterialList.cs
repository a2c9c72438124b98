/*
 * Keeps the actor's mesh materials in step with its visual state. OnInit attaches a material
 * object to each mesh renderer, the setters record the hit, selected, outline and shadow flags and
 * mark them dirty, and LateUpdate pushes the flags to every material object. Alpha is pushed at
 * once, and outline follows the quality setting through a callback that OnInit registers and
 * OnDestroy removes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorCodeMaterialList : ActorCode {

    /// <summary>
    /// Keyed by renderer, this holds only the mesh and skinned mesh renderers found at init, so
    /// renderers added later get no material object.
    /// </summary>
    private Dictionary<Renderer, ActorNodeMaterialObject> mMtrlObjects = new Dictionary<Renderer, ActorNodeMaterialObject>();
    
    private bool mIsHitted = false;
    private bool mIsSelected = false;
    private bool mIsOutline = false;
    private bool mIsProjShadow = true;

    /// <summary>
    /// Acts as a dirty flag, so several setter calls in one frame cause one material update in
    /// LateUpdate.
    /// </summary>
    private bool mUpdateMtrl = false;
    private float mAlpha = 1.0f;
        
	public override void OnInit()
    {
        base.OnInit();

        int effectLayer = LayerMask.NameToLayer("RPG_Effect");
        Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();
        if (renderers != null)
        {
            foreach (Renderer renderer in renderers)
            {
                // Renderers on the RPG_Effect layer are left alone.
                if (renderer.gameObject.layer != effectLayer)
                {
                    if ((renderer is MeshRenderer) || (renderer is SkinnedMeshRenderer))
                    {
                        ActorNodeMaterialObject mtrlObj = renderer.gameObject.AddComponent<ActorNodeMaterialObject>();
                        mMtrlObjects[renderer] = mtrlObj;
                    }
                }
            }
        }
        if (SingletonObject<DataCenterSetting>.Get() != null)
        {
            SingletonObject<DataCenterSetting>.Get().highQuality.AddCB(OnQualityChanged);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (SingletonObject<DataCenterSetting>.Get() != null)
        {
            SingletonObject<DataCenterSetting>.Get().highQuality.RemoveCB(OnQualityChanged);
        }
    }

    private void OnQualityChanged(bool prev, bool cur)
    {
        // Outline follows the new quality value: on in high quality, off otherwise.
        this.SetIsOutline(cur);
    }

    public bool IsHitted()
    {
        return mIsHitted;
    }

    public void SetIsHitted(bool value)
    {
        this.mUpdateMtrl = true;
        mIsHitted = value;
    }

    public bool IsSelected()
    {
        return mIsSelected;
    }

    public void SetIsSelected(bool value)
    {
        this.mUpdateMtrl = true;
        mIsSelected = value;
    }

    public bool IsOutline()
    {
        return mIsOutline;
    }

    public void SetIsOutline(bool value)
    {
        this.mUpdateMtrl = true;
        mIsOutline = value;
    }

    public bool IsProjShadow()
    {
        return mIsProjShadow;
    }

    public void SetIsProjShadow(bool value)
    {
        this.mUpdateMtrl = true;
        mIsProjShadow = value;
    }

    public void LateUpdate()
    {
        if (this.mUpdateMtrl)
        {
            this.mUpdateMtrl = false;
            UpdateMtrl();
        }
    }

    private void UpdateMtrl()
    {
        foreach (KeyValuePair<Renderer, ActorNodeMaterialObject> pair in mMtrlObjects)
        {
            // Outline needs all three of the flag, full opacity and the model's outline option, so
            // an alpha of 0.5 hides it even when the flag is set.
            pair.Value.isOutline = this.mIsOutline && this.mAlpha >= 1.0f && actor.nodeModel.outline;
            pair.Value.isHitted = this.mIsHitted;
            pair.Value.isProjShadow = this.mIsProjShadow;
            pair.Value.isSelected = this.mIsSelected;
            pair.Value.UpdateMtrl();
        }
    }

    public void SetAlpha(float a)
    {
        float prev = this.mAlpha;
        this.mAlpha = a;
        foreach (KeyValuePair<Renderer, ActorNodeMaterialObject> pair in mMtrlObjects)
        {
            pair.Value.SetAlpha(a);
        }
        // Reapplies the flags only when alpha crosses 1.0, as in 1.0 to 0.5 or 0.5 to 1.0, because
        // only then does the outline result change; 0.5 to 0.8 skips it.
        if (prev < 1.0f && this.mAlpha >= 1.0f || prev >= 1.0f && this.mAlpha < 1.0f)
        {
            UpdateMtrl();
        }
    }
}
