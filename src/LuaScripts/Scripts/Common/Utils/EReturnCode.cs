public class EReturnCodeFunc
{
    public static string EnumToStr(EReturnCode code)
    {
        switch (code)
        {
            case EReturnCode.SUCCESS:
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
                return "请先阅读并同意《用户协议》与《隐私政策》";
        }

        return "失败";
    }
}
