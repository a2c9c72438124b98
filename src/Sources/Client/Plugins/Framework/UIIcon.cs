/*
 * Sets a texture widget from config records by loading pictures asynchronously from folders under
 * UI/Icons, and routes pointer events to optional delegates and a shared tip window. Each setter
 * stores its record and starts a load. ShowTip later builds text from the first stored record in a
 * fixed priority order. On desktop, hover shows and hides the tip; on mobile, select does, while
 * the delegates fire on both.
 */
using UnityEngine;

[XLua.LuaCallCSharp]
public class UIIcon : MonoBehaviour
{
    public delegate void OnCB();
    
    public UIWidget widget;
    public UITexture tex;
    /// <summary>
    /// When true, Awake ensures a collider so the icon receives pointer events, and hover or select
    /// opens the tip.
    /// </summary>
    public bool      showTip = true;
    
    /// <summary>
    /// These records feed ShowTip; setters never clear the other fields, so an item set earlier
    /// still outranks a skill set later.
    /// </summary>
    private ConfigBuff          mBuffInfo;
    private ConfigEnvironment   mEnvironmentInfo;
    private ConfigItem          mItemInfo;
    public ConfigAvatar        mConfigAvatar;
    private ConfigActor         mActorInfo;
    private ConfigSkill         mSkillInfo;
    private ConfigEquipmentStat mEquipInfo;
    private ConfigActor         mActor = null;

    public OnCB  onClick;
    public OnCB  onHoverIn;
    public OnCB  onHoverOut;
    public OnCB  onPressedDown;
    public OnCB  onPressedUp;

    protected void Awake()
    {
        if (showTip)
        {
            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            // An existing collider is kept unchanged; a new one takes the texture's width and
            // height with zero depth, or the default size when tex is null.
            if (collider == null)
            {
                collider = gameObject.AddComponent<BoxCollider>();
                if (tex != null)
                {
                    collider.size = new Vector3(tex.width, tex.height);
                }
            }
        }
    }

    void SetIcon(string name)
    {
        SetIcon("UI/Icons", name);
    }

    /// <summary>
    /// Callers don't wait: the texture is applied when loading finishes, a null result keeps the
    /// previous picture, and if loads overlap the last one to finish wins.
    /// </summary>
    protected async void SetIcon(string dir, string name)
    {
        if (tex == null)
        {
            return;
        }
        Texture t = await ResLoader.LoadTextureAsync(dir, name);
        if(t != null)
        {
            tex.mainTexture = t;
        }
    }

    public void SetBuff(ConfigBuff buffInfo)
    {
        mBuffInfo = buffInfo;
        SetIcon("UI/Icons/Buff/", buffInfo.icon);
    }

    public void SetEnvironment(ConfigEnvironment environmentInfo)
    {
        mEnvironmentInfo = environmentInfo;
        SetIcon("UI/Icons/Buff/", environmentInfo.icon);
    }

    public void SetItem(ConfigItem itemInfo)
    {
        mItemInfo = itemInfo;
        SetIcon("UI/Icons/Item/", itemInfo.icon);
    }

    public void SetAvatar(ConfigAvatar avatarInfo)
    {
        mConfigAvatar = avatarInfo;
        SetIcon("UI/Icons/Actor/", avatarInfo.avatarIcon);
    }

    /// <summary>
    /// An ID with no match is ignored, so the current picture and record stay.
    /// </summary>
    public void SetAvatar(int avatarID)
    {
        ConfigAvatar avatar = Config.Get().avatar.FindAvatar(avatarID);
        if(avatar != null)
        {
            SetAvatar(avatar);
        }
    }

    public void SetActor(ConfigActor actorInfo)
    {
        mActorInfo = actorInfo;
        SetIcon("UI/Icons/Actor/", actorInfo.icon);
    }

    public void SetActor(int actorID)
    {
        ConfigActor actor = SingletonObject<Config>.Get().monster_stats.Find(actorID);
        if(actor != null)
        {
            SetActor(actor);
        }
    }

    public void SetSkill(ConfigSkill skillInfo)
    {
        if (skillInfo != null)
        {
            mSkillInfo = skillInfo;
            SetIcon("UI/Icons/Skill/", skillInfo.icon);
        }
        else
        {
            // A null skill only logs, keeping the previous picture and record.
            Debug.Log("");
        }
    }

    public void SetSkill(int skillID)
    {
        ConfigSkill skill = Config.Get().skill.Find(skillID);
        // A null lookup result goes straight to the null branch of SetSkill.
        SetSkill(skill);
    }

    public void SetEquip(ConfigEquipmentStat equipInfo)
    {
        // The record is stored even when null, clearing an earlier one; only a non-null record
        // loads a picture.
        mEquipInfo = equipInfo;
        if(equipInfo != null)
        {
            SetIcon("UI/Icons/Equip/", equipInfo.equipment_icon);
        }
    }

    public void SetWeaponTypeByRole(int roleID)
    {
        ConfigActor configMonsterStats = SingletonObject<Config>.Get().monster_stats.Find(roleID);
        if(configMonsterStats == null)
        {
            return;
        }
        SetWeaponType(configMonsterStats.weaponName);
    }

    /// <summary>
    /// Follows skin to monster_id to actor to weaponName; either failed lookup stops without
    /// change.
    /// </summary>
    public void SetWeaponTypeBySkin(int skinID)
    {
        ConfigSkin skin = Config.Get().skin.FindSkinBySkinID(skinID);
        if(skin == null)
        {
            return;
        }
        ConfigActor configMonsterStats = SingletonObject<Config>.Get().monster_stats.Find(skin.monster_id);
        if(configMonsterStats == null)
        {
            return;
        }
        SetWeaponType(configMonsterStats.weaponName);
    }

    public void SetWeaponType(string info)
    {
        SetIcon("UI/Icons/WeaponType/", info);
    }

    public void SetRoleCircle(int id)
    {
        // For id 3 the name is "Role3Circle".
        SetIcon("UI/Icons/Actor/", "Role" + id + "Circle");
    }

    public void SetShop(ConfigShop info)
    {
        SetIcon("UI/Icons/Shop/", info.Picture);
    }

    public void SetMapIcon(ConfigChapter info)
    {
        SetIcon("UI/Icons/MapBG/", info.bgIcon);
    }

    public void SetChapter(ConfigChapter info)
    {
        // For chapter_id 2 the name is "chapter(2)".
        SetIcon("UI/Icons/Chapter/", "chapter(" + info.chapter_id + ")");
    }

    public void SetAchievementIcon(string info)
    {
        SetIcon("UI/Icons/Item/", info);
    }

    public void SetMissionIcon(string info)
    {
        SetIcon("UI/Icons/Item/", info);
    }

    public void SetBox(int boxLevel, bool isOpen)
    {
        // Level 2 gives "Box2Open" when open and "Box2" when closed.
        string isOpenState = isOpen ? "Open" : "";
        SetIcon("UI/Icons/Item/", "Box" + boxLevel + isOpenState);
    }

    public void SetActorBG(ConfigActor actor)
    {
        if(actor != null)
        {
            mActor = actor;
            SetIcon("UI/Icons/ActorBG/", actor.name);
        }
    }

    /// <summary>
    /// Sets width only: size 80 with border 4 gives widget 80 and texture 72; the texture is
    /// resized only when a widget exists.
    /// </summary>
    public void SetSize(int size, int border)
    {
        if (widget != null)
        {
            widget.width = size;
        }
        if (tex != null && widget != null)
        {
            tex.width = size - border * 2;
        }
    }

    public void FitSize()
    {
        // Needs tex to be assigned.
        Texture t = tex.mainTexture;
        if (t != null)
        {
            tex.width = t.width;
            tex.height = t.height;
        }
    }

    /// <summary>
    /// Called by name by the UI event system; a null delegate means no handler.
    /// </summary>
    void OnClick()
    {
        if(onClick != null)
        {
            onClick();
        }
    }

    void OnHover(bool state)
    {
        if(state)
        {
            if(onHoverIn != null)
            {
                onHoverIn();
            }
        }
        else
        {
            if (onHoverOut != null)
            {
                onHoverOut();
            }            
        }

        // The delegates above fire on every platform; the tip follows hover only off mobile.
        if (Util.IsMobile())
            return;

        if (state)
        {
            if(showTip)
            {
                ShowTip();
            }
        }
        else
        {
            // Hiding ignores showTip, so the tip window is always asked to hide.
            HideTip();
        }
    }

    /// <summary>
    /// On mobile, select acts as press-and-hold for the tip.
    /// </summary>
    void OnSelect(bool state)
    {
        if(state)
        {
            if(onPressedDown != null)
            {
                onPressedDown();
            }
        }
        else
        {
            if(onPressedUp != null)
            {
                onPressedUp();
            }
        }

        if (!Util.IsMobile())
            return;

        if (state)
        {
            if(showTip)
            {
                ShowTip();
            }
        }
        else
        {
            HideTip();
        }
    }
    
    /// <summary>
    /// Priority is item, skill, actor, buff, environment; equipment, avatar and actor background
    /// records produce no tip.
    /// </summary>
    void ShowTip()
    {
        if (mItemInfo != null)
        {
            ShowTip("[b]" + mItemInfo.name + "[/b]\n[i]" + mItemInfo.desc + "[/i]");
        }
        else if(mSkillInfo != null)
        {
            ShowTip("[b]" + mSkillInfo.skillName + "[/b]");
        }
        else if(mActorInfo != null)
        {
            ShowTip("[b]" + mActorInfo.name + "[/b]");
        }
        else if(mBuffInfo != null)
        {
            ShowTip("[b]" + mBuffInfo.name + "[/b]\n[i]" + mBuffInfo.tip + "[/i]");
        }
        else if(mEnvironmentInfo != null)
        {
            ShowTip("[b]" + mEnvironmentInfo.name + "[/b]\n[i]" + mEnvironmentInfo.desc + "[/i]");
        }
    }

    async void ShowTip(string msg)
    {
        // The tips window is fetched on each call; tex is passed by name-based CallFunc along with
        // the text.
        UIWindow win = await UI.Get().GetWindowAsync(EWindow.UIIconTipsWindow);
        if(win != null)
        {
            win.CallFunc("ShowTip", tex, msg);
            win.Show();
        }
    }

    async void HideTip()
    {
        UIWindow win = await UI.Get().GetWindowAsync(EWindow.UIIconTipsWindow);
        if(win != null)
        {
            // Passes tex so the window knows which icon's tip to hide.
            win.CallFunc("HideTip", tex);
            win.Hide();
        }
    }
}
