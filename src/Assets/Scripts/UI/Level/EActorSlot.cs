// 角色挂点（ActorNodeModel.GetSlot，也按名字解析）
public enum EActorSlot
{
	/// <summary>
	/// Implicit values run 0 to 7 in declaration order.
	/// </summary>
	Body,
	HandLeft,
	HandRight,
	FootLeft,
	FootRight,
	Name,
	Weapon,
	TargetLand,
}
