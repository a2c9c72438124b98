/*
 * Shows equipment: the base class loads the picture, and the quality sprite takes a name prefix
 * chosen in Awake.
 */
using UnityEngine;

public class UIEquipIcon : UIIcon
{
    public UISprite qualitySprite;
    public UILabel levelLabel;

    private DataEquip mEquipData;
    private string mQualityPrefix;

    void Awake()
    {
        // Runs the base collider setup, which this Awake hides.
        base.Awake();
        mQualityPrefix = "pic_forge_belt_";
        if(qualitySprite.spriteName.Contains("pic_forge_frame_"))
        {
            mQualityPrefix = "pic_forge_frame_";
        }
    }

    public void SetProperty(DataEquip data)
    {
        mEquipData = data;

        SetEquip(mEquipData.equipInfo);

        qualitySprite.spriteName = data.equipInfo.GetQualitySprite(mQualityPrefix);
    }
}
