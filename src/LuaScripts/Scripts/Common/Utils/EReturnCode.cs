// 客户端检查的结果码
public enum EReturnCode
{
    /// <summary>
    /// First member, value 0, so a default EReturnCode is Success.
    /// </summary>
    Success,                        // 成功
    EquipLevelFull,                 // 装备强化已满
    PlayerLevelShortage,            // 玩家等级不足
    MtrlShortage,                   // 材料不足
    SkillLevelFull,                 // 技能等级已满
    DiamondShortage,                // 钻石不足
    BuyCountReachLimit,             // 购买次数已达上限
    PwdNotEqual,                    // 两次密码不同
    PwdIsEnemy,                     // 密码为空
    AccountIsEmpty,                 // 账号为空
    IDIsEmpty,                      // 身份证号为空
    IDFormatIsWrong,                // 身份证号格式不对
    ValidateCodeIsEmpty,            // 验证码为空
    ValidateCodeFormatIsWrong,      // 验证码格式不对
    RealNameIsEmpty,                // 真实姓名为空
    PhoneNumberIsEmpty,             // 手机号为空
    PhoneNumberFormatIsWrong,       // 手机号格式不对
    NicknameIsEmpty,                // 昵称为空
    NicknameIsInvalid,              // 昵称不可用
    UserAgreementIsNotChecked,      // 未勾选用户协议
    PolicyIsNotChecked,             // 未勾选隐私政策
}

public class EReturnCodeFunc
{
    /// <summary>
    /// Maps each code to a user-facing Chinese message. Each member has its own case; a value
    /// outside the enum, such as one cast from an int, falls through to the failure text at the
    /// end.
    /// </summary>
    public static string EnumToStr(EReturnCode code)
    {
        switch (code)
        {
            case EReturnCode.Success:
                return "成功";
            case EReturnCode.EquipLevelFull:
                return "装备强化完成";
            case EReturnCode.PlayerLevelShortage:
                return "玩家等级不足";
            case EReturnCode.MtrlShortage:
                return "所需材料不足";
            case EReturnCode.SkillLevelFull:
                return "技能等级已满";
            case EReturnCode.DiamondShortage:
                return "钻石不足";
            case EReturnCode.BuyCountReachLimit:
                return "购买次数已达上限";
            case EReturnCode.PwdNotEqual:
                return "两次输入的密码不相同";
            case EReturnCode.PwdIsEnemy:
                return "密码不能为空";
            case EReturnCode.AccountIsEmpty:
                return "账号不能为空";
            case EReturnCode.IDIsEmpty:
                return "身份证号不能为空";
            case EReturnCode.IDFormatIsWrong:
                return "身份证号格式不正确";
            case EReturnCode.ValidateCodeIsEmpty:
                return "验证码不能为空";
            case EReturnCode.ValidateCodeFormatIsWrong:
                return "验证码格式不正确";
            case EReturnCode.RealNameIsEmpty:
                return "真实姓名不能为空";
            case EReturnCode.PhoneNumberIsEmpty:
                return "手机号不能为空";
            case EReturnCode.PhoneNumberFormatIsWrong:
                return "手机号格式不正确";
            case EReturnCode.NicknameIsEmpty:
                return "昵称不能为空";
            case EReturnCode.NicknameIsInvalid:
                return "昵称不可用";
            case EReturnCode.UserAgreementIsNotChecked:
                return "请先阅读并同意用户协议";
            case EReturnCode.PolicyIsNotChecked:
                // This message names both the user agreement and the privacy policy, unlike the
                // one for UserAgreementIsNotChecked.
                return "请先阅读并同意《用户协议》与《隐私政策》";
        }

        // Reached only for values with no case above.
        return "失败";
    }
}
