namespace NetIOLayer
{
    // 角色类型 (None 与 Invalid 同为未设置的默认值, DataHero.Init 据此按怪物类型推断)
    public enum EActorType
    {
        Invalid = 0,
        None = 0,
        Hero = 1,
        Monster = 2,
        NPC = 3,
        Pet = 4,
        Robot = 5,
    }
}
