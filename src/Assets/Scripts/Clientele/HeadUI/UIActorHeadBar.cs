/*
 * Drives one actor's overhead bar: SetProperty binds the owning window and actor, hands the buff
 * panel to the actor and takes the actor's Name slot so the inherited LateUpdate keeps the bar
 * above it. The Show methods spawn floating number labels asynchronously under the bar,
 * OnHPChanged refreshes the HP text and slider, and SetMsg and ClearMsg toggle a message line.
 * SetProperty must run first, since the other methods read the stored window and actor.
 */
using UnityEngine;

public class UIActorHeadBar : UIHeadBar
{
	/// <summary>
	/// 头顶血条的内容面板
	/// </summary>
	public UIWidget content = null;

	/// <summary>
	/// 头顶血条的滑动条
	/// </summary>
	public UISlider sliderHP = null;

	/// <summary>
	/// 头顶血条的名字标签
	/// </summary>
	public UILabel labelName = null;

	/// <summary>
	/// 头顶血条的血量标签
	/// </summary>
	public UILabel labelHPValue = null;

	/// <summary>
	/// 头顶血条的信息标签
	/// </summary>
	public UILabel labelMsg = null;

    /// <summary>
    /// 头顶血条的等级标签
    /// </summary>
    public UILabel labelLevel = null;

    public UIBuffListPanel buffListPanel;

	private UIHeadBarWindow mWin;

	private Actor mActor;


	/// <summary>
	/// !!批量设置加载数据
	/// </summary>
	/// <param name="win"> 所属的winodw </param>
	/// <param name="actor"> 绑定的Actor </param>
	public void SetProperty(UIHeadBarWindow win, Actor actor)
	{
		mWin = win;
		mActor = actor;
		mActor.nodeUI.SetHPBuffListUI(buffListPanel);
		// The base class's LateUpdate maps this slot's world position into UI space each frame; a
		// null slot leaves the bar where it is.
		mSlot = mActor.nodeModel.GetSlot(EActorSlot.Name);
        if (labelLevel != null)
        {
            // For level 5 this shows Lv5.
            labelLevel.text = "Lv"+actor.actorInfo.level;
        }
		this.SyncName();
	}

	/// <summary>
	/// !!设置头顶血条的信息提示
	/// </summary>
	public void SetMsg(string msg, Color color)
	{
		if(labelMsg != null)
		{
			labelMsg.text = msg;
			labelMsg.color = color;
			labelMsg.gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// !!清除头顶血条的信息提示
	/// </summary>
	public void ClearMsg()
	{
		if(labelMsg != null)
		{
			labelMsg.gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// !!加法（绿血）
	/// </summary>
	/// <param name="number">修改的值</param>
	public void ShowGreen(int number)
	{
		this.CreateHeadLabel(this.mActor, UIHeadLabel.ELabelType.UIHeadLabelGreen, number);
	}


	/// <summary>
	/// !!减法（红血）
	/// </summary>
	/// <param name="number">修改的值</param>
	public void ShowDamage(int number)
	{
		this.CreateHeadLabel(this.mActor, UIHeadLabel.ELabelType.UIHeadLabelNormal, number);
	}


	/// <summary>
	/// !!暴击
	/// </summary>
	/// <param name="number">修改的值</param>
	public void ShowCritical(int number)
	{
		this.CreateHeadLabel(this.mActor, UIHeadLabel.ELabelType.UIHeadLabelCritical2, number);
	}


	/// <summary>
	/// !!闪避
	/// </summary>
	public void ShowMiss()
	{
		// Miss, immunity, kill and absorb labels carry no amount, so 0 is passed.
		this.CreateHeadLabel(this.mActor, UIHeadLabel.ELabelType.UIHeadLabelMiss, 0);
	}

	//免疫
	public void ShowImmunity()
	{
		this.CreateHeadLabel(this.mActor, UIHeadLabel.ELabelType.UIHeadLabelImmunity, 0);
	}


	/// <summary>
	/// !!怪物死亡
	/// </summary>
	public void ShowKill()
	{
		this.CreateHeadLabel(this.mActor, UIHeadLabel.ELabelType.UIHeadLabelKill, 0);
	}

	/// <summary>
	/// !!水晶吸收
	/// </summary>
	public void ShowAbsorb()
	{
		this.CreateHeadLabel(this.mActor, UIHeadLabel.ELabelType.UIHeadLabelAbsorb, 0);
	}



	/// <summary>
	/// 头顶血条信息
	/// </summary>
	/// <param name="prev">修改前数值</param>
	/// <param name="cur">修改后数值</param>
	public void OnHPChanged(int prev, int cur)
	{
		if(this.mActor != null)
		{
			if(this.labelHPValue != null)
			{
				// Reads the actor's current and max HP rather than the prev and cur arguments, and
				// touches the slider only when the HP label exists.
				this.labelHPValue.text = this.mActor.curHP.value.ToString();
	            if (this.sliderHP != null)
	            {
	                // Fill ratio, e.g. 30 of 120 HP gives 0.25.
	                this.sliderHP.value = (float)mActor.curHP.value / (float)mActor.maxHP.value;
	            }
			}
		}
	}


	/// <summary>
	/// 头顶血条名字
	/// </summary>
	public void SyncName()
	{
		if (this.labelName != null)
		{
			this.labelName.text = mActor.IsPlayerOrRobot() ? this.mActor.GetUserName() : this.mActor.actorInfo.name;
            this.labelName.text = mActor.GetUserName();
        }
	}

	private void CreateHeadLabel(Actor actor, UIHeadLabel.ELabelType labelType,int number)
	{
		if (actor != null)
		{
			// The prefab name comes from EnumToStr of the label type and loads from the window's
			// resource path, parented under this bar; the number is applied in the callback once
			// loading finishes.
			ResLoader.LoadFromAllAsync<UIHeadLabel>(mWin.resPath, EnumToStr.ToString(labelType), transform, delegate(UIHeadLabel headLabel)
			{
				headLabel.SetProperty(actor,number);
			});
		}
	}

	public void LoadBuffIcon(int buffID)
	{
		ConfigBuff buffInfo = SingletonObject<Config>.Get().Buff.Find(buffID);
		if (buffInfo != null)
		{
			ResLoader.LoadFromAllAsync<UIIcon>("UI/Controls", "UIHeadBuffIcon", transform, (buffIcon) =>
			{
				buffIcon.SetBuff(buffInfo);
			});
		}
		// Runs whether or not the buff was found, and without waiting for the icon load to finish.
		this.mWin.SortWidgets();
	}
}
