/*
 * Stores, per other actor, whether that actor can see this one. From this actor it reports
 * line-of-sight changes for every living monster to the server. UpdateVisibility writes each
 * result into the monster's own table, keyed by this actor. That stored value is what the next
 * update compares against.
 */
using System.Collections.Generic;

public class ActorCodeVisibility : ActorCode
{
	/// <summary>记录其他实体的视野状态Item: Key-其他实体  Value-其他实体在本实体的视野内 </summary>
	private Dictionary<Actor, bool> mVisibilityFromActor = new Dictionary<Actor, bool>();

	/// <summary>是否允许某个实体的视野列表</summary>
	public bool IsActorInVisibilityList(Actor other)
	{
		return mVisibilityFromActor.ContainsKey(other);
	}

	/// <summary>获取某个实体的实体状态</summary>
	public bool GetActorVisibilityState(Actor other)
	{
		return mVisibilityFromActor.ContainsKey(other) && mVisibilityFromActor[other];
	}

	/// <summary>设置某个实体在本实体的视野状态</summary>
	public void SetActorVisibilityState(Actor other, bool s)
	{
		mVisibilityFromActor[other] = s;
	}

	/// <summary>更新所有实体的视野</summary>
	public void UpdateVisibility()
	{
		// 玩家不参与计算, 玩家的视野始终存在
		foreach (var node in SingletonObject<ActorMgr>.Get().GetActorList())
		{
			/*
			 * 主角的视野列表报告: 遍历场上的所有怪物, 查看他们的视野内是否包含主角
			 * 如果包含, 则向C&S报告他们在视野列表内, 他们的视野状态
			 * 否则, 向C&S报告他们不在视野列表内
			 */

			// 向C&S报告实体视野
			if (node != actor && !node.isDied && node.IsMonster())
			{
				// 这里默认认为目标进入倾听者, 是看见了倾听者的
				bool visibility = !UtilPhy.IsCollideWall(actor.GetPos(), node.GetPos());

				bool bReport = false;
				// A report goes out the first time a monster is checked, then only when its state
				// flips. For example, visible, visible, hidden sends two messages.
				if (node.IsActorInVisibilityList(actor))
				{
					// 如果目标在倾听者视野内, 判断状态是否改变
					if (node.GetActorVisibilityState(actor) != visibility)
					{
						bReport = true;
					}
				}
				else
				{
					// 如果目标不在倾听者视野内, 报告真实的状态
					bReport = true;
				}

				// 发送视野状态改变
				if (bReport)
				{
					Net.Get().SendCF_PVP_ReportVisibilityActor_Msg(actor.GetGlobalID(), node.GetGlobalID(), visibility);
				}

				// 记录本次状态
				node.SetActorVisibilityState(actor, visibility);
			}
		}
	}
}
