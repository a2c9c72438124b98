// 地面材质：名字拼进脚步声 "RunOn<名字>"
public enum EGroundMtrl
{
    /// <summary>
    /// Member names become part of the footstep sound key, so renaming a member changes which sound
    /// plays.
    /// </summary>
    BuShu,          // 布鞋/普通地面（默认）
    Grass,          // 草地
    Water,          // 水面
}
