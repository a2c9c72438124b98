/*
 * Switches a set of widgets between a normal look and a grey look, for example for a disabled
 * button. Labels are greyed by color: Awake records each label's text and effect colors so that
 * turning grey off can put them back. Other widgets are greyed by swapping materials, either to
 * one shared grey material or to a grey variant named after the current material.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGraySpriteList : MonoBehaviour
{
    private Dictionary<UILabel, Color> mLabelTextColor = new Dictionary<UILabel, Color>();
    private Dictionary<UILabel, Color> mLabelTextBorderColor = new Dictionary<UILabel, Color>();

    public UIWidget[] sprites;

    void Awake()
    {
        foreach (UIWidget s in sprites)
        {
            if (s != null)
            {
                UILabel label = s as UILabel;
                if (label != null)
                {
                    mLabelTextColor[label] = label.color;
                    mLabelTextBorderColor[label] = label.effectColor;
                }
            }
        }
    }

    public async void SetGray(bool f)
    {
        if(sprites.Length > 0)
        {
            // If no label colors were recorded, as when the array was filled after Awake, they are
            // captured now before greying; a list with no labels is captured again on each call.
            if(mLabelTextColor.Count <= 0 && mLabelTextBorderColor.Count <= 0)
            {
                if(f)
                {
                    Awake();
                }
            }            
        }        

        foreach (UIWidget s in sprites)
        {
            if (s != null)
            {
                UILabel label = s as UILabel;
                if (label != null)
                {
                    if(mLabelTextColor.ContainsKey(label))
                    {
                        // Color.white * 0.8f scales every channel, alpha included, so greyed text
                        // is (0.8, 0.8, 0.8, 0.8).
                        label.color = f ? Color.white * 0.8f : mLabelTextColor[label];
                    }

                    if (mLabelTextBorderColor.ContainsKey(label))
                    {
                        label.effectColor = f ? Color.gray : mLabelTextBorderColor[label];
                    }
                }
                else
                {
                    // Ungreying sets the material to null, the widget's default. Because the
                    // method is async void, it returns to the caller at the first pending load,
                    // and the remaining widgets are updated as the loads finish.
                    Material m = f? (await ResLoader.LoadMaterialAsync("Materials", "UIGrayTexture")) : null;
                    s.material = m;
                }
            }
        }
    }

    public async void SetGrayWithMaterial(bool f)
    {
        if(sprites.Length > 0)
        {
            if(mLabelTextColor.Count <= 0 && mLabelTextBorderColor.Count <= 0)
            {
                if(f)
                {
                    Awake();
                }
            }            
        }        

        foreach (UIWidget s in sprites)
        {
            if (s != null)
            {
                UILabel label = s as UILabel;
                if (label != null)
                {
                    if(mLabelTextColor.ContainsKey(label))
                    {
                        label.color = f ? Color.white * 0.8f : mLabelTextColor[label];
                    }

                    if (mLabelTextBorderColor.ContainsKey(label))
                    {
                        label.effectColor = f ? Color.gray : mLabelTextBorderColor[label];
                    }
                }
                else if(s.material != null)
                {
                    string materialName = s.material.name;
                    // The grey variant is the base name plus Gray: a material named Button becomes
                    // ButtonGray, and ButtonGray maps back to Button. Widgets without a material
                    // are left alone.
                    materialName = materialName.Replace("Gray", "");
                    Material m = null;
                    if (f)
                    {
                        m = (await ResLoader.LoadMaterialAsync("Materials", (materialName + "Gray")));
                    }
                    else
                    {
                        m = (await ResLoader.LoadMaterialAsync("Materials", (materialName)));
                    }

                    
                    s.material = m;
                }
            }
        }
    }
}
