/*
 * Spawns overhead bars as children of this window: actors get a prefab picked by who they are
 * relative to the local player, and transport doors get a bar loaded asynchronously by name.
 */
using UnityEngine;

/// <summary>
/// 头顶血条窗口，用于批量分配用于头顶血条的预置物
/// </summary>
public class UIHeadBarWindow : UIWindow
{
	/// <summary>
	/// 本客户端玩家的头顶血条预置物
	/// </summary>
	public GameObject prefabHeadBarSelf = null;

	/// <summary>
	/// 队友的头顶血条预置物
	/// </summary>
	public GameObject prefabHeadBarFriend = null;

	/// <summary>
	/// 怪物的头顶血条预置物
	/// </summary>
	public GameObject prefabHeadBarMonster = null;


	/// <summary>
	/// !!为角色分配头顶血条
	/// </summary>
	/// <param name="actor"> 角色 </param>
	public UIActorHeadBar CreateHeadBar(Actor actor)
	{
		if(actor != null)
		{
			Actor selfActor = SingletonObject<ActorMgr>.Get().selfActor;
			if (selfActor == null)
			{
				Debug.Log("");
			}
			UIActorHeadBar ah = null;
			// Order matters: the local player is checked first, then players and robots, then
			// enemies of the local player; anything else uses the friend prefab.
			if (actor.isSelf == true)
			{
				// 本客户端玩家
				ah = ResLoader.LoadInstance<UIActorHeadBar>(this.prefabHeadBarSelf, transform);
			}
			else if (actor.IsPlayerOrRobot() == true)
			{
				// 队友玩家
                ah = ResLoader.LoadInstance<UIActorHeadBar>(this.prefabHeadBarFriend, transform);
			}
			else if(actor.IsEnemy(selfActor) == true )
			{
				// 怪物或敌对玩家
				ah = ResLoader.LoadInstance<UIActorHeadBar>(this.prefabHeadBarMonster, transform);
			}
			else
			{
				ah = ResLoader.LoadInstance<UIActorHeadBar>(this.prefabHeadBarFriend, transform);
			}
			if(ah != null)
			{
				ah.SetProperty(this, actor);
			}
			// Null when the instance could not be created; SetProperty is skipped in that case.
			return ah;
		}
		return null;
	}

	public void CreateHeadBar(SceneTriggerTransportDoor door)
	{
		if(door != null)
		{
			ResLoader.LoadFromAllAsync<UITransportDoorHeadBar>(this.resPath,"UIHeadBarTransportDoor", transform, delegate(UITransportDoorHeadBar uiDoor)
			{
				uiDoor.SetProperty(door);
			});
		}
	}
}
