// 角色技能槽：Skill0..Skill6 即技能数组下标（也是服务器的 skill_index），名字即 Animator 参数名
public enum EActorSkill
{
	Null = -1,
	Skill0 = 0,
	Skill1,
	Skill2,
	Skill3,
	Skill4,
	Skill5,
	Skill6,
}
