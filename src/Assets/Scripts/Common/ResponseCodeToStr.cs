/*
 * Maps each server response code to a message for the player. A single static switch returns a
 * fixed text for each listed code, an empty string for a group of codes that get no text, and a
 * generic text with the numeric value for anything unlisted. Several of the returned texts hold a
 * {0} composite-format placeholder that still needs a value. Nothing is cached or stored, so every
 * call just runs the switch, and adding a message means adding one case label and its return.
 */
using NetIOLayer;
public class ResponseCodeToStr
    {
        /// <summary>
        /// Cases can be listed in any order because the switch matches by value. Each enum member
        /// may appear under only one case label, and C# rejects a duplicate label at compile time,
        /// so search for a code before adding it. Codes that share a message can be stacked as
        /// labels on one return, as the first group does.
        /// </summary>
        public static string Invoke(EResponseCode code)
        {
            switch (code)
            {
                // These ten labels fall through to one empty-string return. They cover
                // keep-silence, end of received data for short and long sessions, and the
                // night-login, online-time and age-based payment limits. Every other branch
                // returns non-empty text, so a caller that tests for an empty result can tell
                // these codes apart.
                case EResponseCode.KeepSilence:
                case EResponseCode.ShortSessionEndOfRecvData:
                case EResponseCode.LongSessionEndOfRecvData:
                case EResponseCode.BanMinorLoginAtNight:
                case EResponseCode.MinorOnlineSecondsLimit:
                case EResponseCode.BanAge8PayMoney:
                case EResponseCode.Age16SinglePayLimit:
                case EResponseCode.Age16MonthPayLimit:
                case EResponseCode.Age18SinglePayLimit:
                case EResponseCode.Age18MonthPayLimit:
                    return "";
                // System, parameter and protocol-version errors map to short texts. The
                // protocol-version text tells the player to upgrade the client rather than retry.
                case EResponseCode.SystemError:
                    return "系统错误";                              
                // Reconnecting to a fight is not a failure, yet it still gets its own message
                // here. This method serves informational codes as well as errors.
                case EResponseCode.ReConnectFight:
                    return "重新进入战斗";
                case EResponseCode.RequestParamInvalid:
                    return "参数非法";
                case EResponseCode.ProtocolVersionInvalid:
                    return "协议版本不匹配，请升级客户端";
                case EResponseCode.FightServerIsBusy:
                    return "战斗服务器负载已满，请稍后重试";
                // Matchmaking outcomes each have their own text: timeout, switching queue, failure
                // to enter, cancellation by the player, and a successful group match. Success
                // codes go through the same switch as failures.
                case EResponseCode.MatchQueueTimeout:
                    return "匹配队列超时";
                case EResponseCode.EnterAnotherMatchQueue:
                    return "跳转匹配队列";
                case EResponseCode.EnterMatchQueueFailed:
                    return "进入匹配队列失败";
                case EResponseCode.PlayerCancelMatch:
                    return "玩家取消匹配";
                // Hall and balance service outages. The hall text asks for a later retry, while
                // the balance text only says that matching is unavailable.
                case EResponseCode.HallIsDown:
                    return "大厅服务器无法连接，请稍后重试";
                case EResponseCode.BalanceIsDown:
                    return "匹配服务不可用";
                case EResponseCode.MatchGroupSuccess:
                    return "匹配成功";
                case EResponseCode.HallPlayerOffline:
                    return "大厅玩家下线";
                case EResponseCode.UnSupportMapId:
                    return "当前关卡暂未开放";
                case EResponseCode.LowCombatValue:
                    return "战斗力过低";
                case EResponseCode.ServerIsShutDown:
                    return "服务器即将关闭";
                // Session problems. A login from another place and an expired login each get a
                // text, and the expired one asks the player to log in again. Data that is still
                // loading asks the player to wait.
                case EResponseCode.LoginAnotherPlace:
                    return "玩家在别处登陆";
                case EResponseCode.PlayerNotLogin:
                    return "玩家登陆失效，请重新登陆";
                case EResponseCode.PlayerDataNotReady:
                    return "玩家数据载入中，请稍候";
                // A missing skin and an expired skin are reported separately.
                case EResponseCode.TargetSkinNotExists:
                    return "皮肤不存在";
                case EResponseCode.TargetSkinExpired:
                    return "皮肤已经过期";

                // Skill and equipment upgrade refusals: a bad skill index, missing material, a
                // missing role or equipment part, maximum level reached, and a player level that
                // is too low.
                case EResponseCode.InvalidSkillIndex:
                    return "技能索引非法";
                case EResponseCode.LackOfMaterial:
                    return "缺少材料";
                case EResponseCode.RoleNotExists:
                    return "角色不存在";
                case EResponseCode.InvalidEquipPart:
                    return "装备不存在";
                case EResponseCode.SkillReachMaxLevel:
                    return "技能到达最大等级";
                case EResponseCode.EquipReachMaxLevel:
                    return "装备到达最大等级";
                case EResponseCode.PlayerLevelTooLow:
                    return "玩家等级太低";
                // Shop purchases: missing goods, a currency shortage and a reached purchase-count
                // limit each have a text.
                case EResponseCode.GoodsNotExists:
                    return "商品不存在";
                case EResponseCode.LackOfMagicCrystal:
                    return "银币不足";
                case EResponseCode.GoodsBuyTimesLimited:
                    return "商品达到购买次数上限";
                // Login and account setup: guest sign-in, hall-player creation and data-loading
                // failures, an unregistered account, a wrong password, and an auth database error
                // whose text asks for a later retry.
                case EResponseCode.GuestSignFailed:
                    return "游客登陆失败";
                case EResponseCode.HallPlayerExpired:
                    return "玩家数据超时";
                case EResponseCode.CreateHallPlayerFailed:
                    return "创建大厅玩家失败";
                case EResponseCode.LoadDataTaskEqueueFailed:
                    return "载入数据任务队列失败";
                case EResponseCode.HallPlayerUnavailable:
                    return "大厅玩家不可用";
                case EResponseCode.LoadPlayerDataBaseError:
                    return "载入玩家数据失败";
                case EResponseCode.AccountNotRegister:
                    return "账号未注册";
                case EResponseCode.InvalidPassword:
                    return "密码错误";
                case EResponseCode.AuthDataBaseError:
                    return "数据库连接错误，请稍后重试";
                // Avatar, user-name and test-account checks each return one short text.
                case EResponseCode.AvatarLocked:
                    return "头像未解锁";
                case EResponseCode.InvalidUserName:
                    return "用户名非法";
                case EResponseCode.TestUserDisabled:
                    return "禁止测试账号登陆";
                // Payment flow: a rate limit on order creation, an invalid item or pay type,
                // pay-center and pay-database errors, and the three order states of completed,
                // missing and awaiting payment.
                case EResponseCode.CreatePayOrderTooFast:
                    return "订单创建太频繁";
                case EResponseCode.InvalidPayItemId:
                    return "充值条目非法";
                case EResponseCode.PayCenterError:
                    return "充值服务错误";
                case EResponseCode.PayDataBaseError:
                    return "充值数据库错误";
                case EResponseCode.PayOrderCompleted:
                    return "订单已完成";
                case EResponseCode.PayOrderNotExists:
                    return "订单不存在";
                case EResponseCode.PayOrderWaiting:
                    return "订单待付费";
                case EResponseCode.InvalidPayTypeId:
                    return "付费方式非法";
                // Nickname changes: busy, too frequent, already taken, containing sensitive words,
                // and the daily limit, whose text asks the player to try again tomorrow.
                case EResponseCode.SetNickNameBusy:
                    return "正在设置昵称，请稍后";
                case EResponseCode.SetNickNameFrequently:
                    return "设置昵称太频繁，请稍后";
                case EResponseCode.LackOfMagicDiamond:
                    return "魔钻不足";
                case EResponseCode.HallServerIsBusy:
                    return "大厅服务器忙，请稍后";
                case EResponseCode.NickNameReduplicate:
                    return "昵称已经被使用";
                case EResponseCode.NickNameInvalid:
                    return "昵称包含敏感词";
                case EResponseCode.SetNickTimesLimitedToday:
                    return "当日设置昵称次数已达到上限，请明天再试";
                // Buying an avatar or skin the player already owns is refused with a text saying
                // it cannot be bought twice.
                case EResponseCode.AlreadyHoldThisAvatar:
                    return "已经持有该头像，不可重复购买";
                case EResponseCode.AlreadyHoldThisSkin:
                    return "已经持有该皮肤，不可重复购买";
                // An invalid phone number and the SMS sending limits. The too-frequent text asks
                // for a retry later.
                case EResponseCode.InvalidPhoneNumber:
                    return "手机号码非法";

                case EResponseCode.SendSMSTimesLimited:
                    return "短信下发次数限制";
                case EResponseCode.SendSMSTooFrequently:
                    return "短信请求过于频繁，请稍后重试";
                // The maintenance text holds {0} for the approximate wait, so it is meant to go
                // through string.Format. Formatting it with a wait text such as "10 min" puts that
                // text where {0} stands. If the string is returned as is, the braces stay in the
                // message.
                case EResponseCode.ServerInMaintain:
                    return "服务器正在维护中，请于大概{0}后重试";
                // Failures inside a copy: the fight has already ended, revives are used up, or the
                // items needed to revive are missing.
                case EResponseCode.CopyIsFinished:
                    return "本场战斗已经结束";
                case EResponseCode.ReliveReachMaxTimes:
                    return "复活达到最大次数";
                case EResponseCode.ReliveLackOfMoney:
                    return "复活材料缺少必要道具";
                // The three login-failure lockouts, by user name, IP and device, each keep a {0}
                // slot for the remaining lock time. Like the maintenance text, they need
                // formatting before display.
                case EResponseCode.UserNameLoginFailedCountOverflow:
                    return "当前用户名因失败次数过多已锁定，剩余时间: {0}";
                case EResponseCode.LoginIPLoginFailedCountOverflow:
                    return "当前IP因失败次数过多已锁定，剩余时间：{0}";
                case EResponseCode.DeviceIdLoginFailedCountOverflow:
                    return "当前设备因失败次数过多已锁定，剩余时间：{0}";
                // A closed payment system has its own text, separate from pay-center errors.
                case EResponseCode.PaySystemClosed:
                    return "充值系统已经关闭";

                // NPC interaction: cooldown, used-up count, too far away, not enough currency,
                // sold-out item, not yet active, and a locked sell slot. The plain LackOfMoney
                // code sits among these but returns the generic currency-shortage text.
                case EResponseCode.NPCInteractiveInCD:
                    return "交互太频繁，请稍后重试";
                case EResponseCode.NPCInteractiveCountLimited:
                    return "交互次数耗尽";
                case EResponseCode.NPCInteractiveTooFar:
                    return "与NPC交互距离太远";
                case EResponseCode.NPCInteractiveLackOfMoney:
                    return "货币不足无法与NPC交互";
                case EResponseCode.NPCItemSoldOut:
                    return "NPC商品已经售罄";
                case EResponseCode.NPCNotActivation:
                    return "NPC暂未激活，清稍后重试";
                case EResponseCode.LackOfMoney:
                    return "货币不足";
                case EResponseCode.NPCSellGridLocked:
                    return "售卖货物已锁定";

                // Sensitive content in player input. The nickname check above uses its own
                // sensitive-word text.
                case EResponseCode.ContainIllegalContent:
                    return "输入内容包含敏感内容";

                // Public and private gift codes have separate not-found and already-used texts.
                // The public already-used text says the code was used once in the current period.
                // Rate limiting, expiry and a repeated batch follow.
                case EResponseCode.PubGiftCodeNotExists:
                    return "公共兑换码不存在";
                case EResponseCode.PriGiftCodeNotExists:
                    return "兑换码不存在";
                case EResponseCode.PriGiftCodeBeUsed:
                    return "兑换码已经被使用";
                case EResponseCode.PubGiftCodeBeUsed:
                    return "兑换码本周期内已经被使用过一次";
                case EResponseCode.UseGiftCodeTooFast:
                    return "兑换太快，请稍后再试";
                case EResponseCode.PriGiftCodeExpired:
                    return "兑换码已过期";
                case EResponseCode.PriGiftCodeUseSameBatch:
                    return "已使用过同批次兑换码";
                case EResponseCode.TodaySignAlready:
                    return "今日已经签到";

                    // Pets: level too low, pet missing, or a skill not yet unlocked. Goods that
                    // cannot be bought today follow.
                    case EResponseCode.PetLevelTooLow:
                        return "宠物等级太低";
                    case EResponseCode.PetNotExists:
                        return "宠物不存在";
                    case EResponseCode.SkillNotUnlock:
                        return "技能未解锁";

                    case EResponseCode.ShopClosedToday:
                        return "该项商品今天不可购买";

                    // Transfer ports: the port is missing or too far away. Binding a phone to an
                    // account that already has one is refused after that.
                    case EResponseCode.TransferPortNotExists:
                        return "传送门不存在";
                    case EResponseCode.TransferPortFarAway:
                        return "距离传送门太远";
                    
                    case EResponseCode.AlreadyBindPhoneNumber:
                        return "该账号已经绑定了手机号不可重复绑定";

                    // A general per-player command cooldown, separate from the feature-specific
                    // cooldown codes elsewhere in this switch.
                    case EResponseCode.PlayerCmdInCD:
                        return "玩家请求太频繁，请稍后重试";

                    // Mail: missing mail and attachments already collected. Pet experience items
                    // and the pet level cap follow.
                    case EResponseCode.MailNotExists:
                        return "邮件不存在";
                    case EResponseCode.MailAttachAlreadyPicked:
                        return "附件已经提取";

                    case EResponseCode.LackOfPetExpItem:
                        return "缺少宠物经验卷轴";
                    case EResponseCode.PetReachMaxLevel:
                        return "宠物已满级";

                    // A missing hunting permission and a map level that is closed today.
                    case EResponseCode.LackOfHuntingPermission:
                        return "缺少狩猎许可";
                    case EResponseCode.MapLevelNotOpenToday:
                        return "关卡今天不开放";

                    // Missions, mission activity points, achievements and achievement points all
                    // follow the same pattern: not found, not complete or not enough, and reward
                    // already collected.
                    case EResponseCode.MissionNotExists:
                        return "任务不存在";
                    case EResponseCode.MissionNotComplete:
                        return "任务未完成";
                    case EResponseCode.MissionAlreadyPicked:
                        return "任务已领奖";

                    case EResponseCode.MissionPointIdNotExists:
                        return "活跃点数奖励Id不存在";
                    case EResponseCode.MissionPointNotEnough:
                        return "活跃点数不足";
                    case EResponseCode.MissionPointAlreadyPicked:
                        return "活跃点数奖励已经领取";

                    case EResponseCode.AchievementNotExists:
                        return "成就不存在";
                    case EResponseCode.AchievementNotComplete:
                        return "成就未完成";
                    case EResponseCode.AchievementAlreadyPicked:
                        return "成就已经领奖";

                    case EResponseCode.AchievementPointIdNotExists:
                        return "成就点数奖励不存在";
                    case EResponseCode.AchievementPointNotEnough:
                        return "成就点数不足";
                    case EResponseCode.AchievementPointAlreadyPicked:
                        return "成就点数奖励已经领取";

                    // The copy has not started. The save-and-exit point checks follow: the point
                    // is missing, the player is too far from it, or the player is dead.
                    case EResponseCode.CopyIsNotBegin:
                        return "副本未开始";

                    case EResponseCode.NoSaveAndExitPoint:
                        return "存档点不存在";
                    case EResponseCode.FarAwayToSaveAndExitPoint:
                        return "距离存档点太远";
                    case EResponseCode.PlayerIsDead:
                        return "玩家已经死亡";

                    // Tower layers: going back a layer, skipping layers, the daily prize already
                    // taken or not yet earned by clearing a layer, too little power to skip
                    // further, and the top layer reached.
                    case EResponseCode.BackPreTowerLayer:
                        return "不可重复挑战上一层矿脉";
                    case EResponseCode.SkipTowerLevelId:
                        return "不可跳跃矿脉层数";

                    case EResponseCode.TowerDailyPrizeAlreadyPicked:
                        return "矿脉每日奖励已领取";

                    case EResponseCode.CanNotSkipMoreTowerLevel:
                        return "战力不足，不可跳过更多的层级";
                    case EResponseCode.ReachMaxBattleLevel:
                        return "已经到达最高层级";
                    case EResponseCode.NoMoreDoneMission:
                        return "暂无更多已完成任务";
                    case EResponseCode.NoInputPetExpItem:
                        return "请选择宠物经验道具";
                    case EResponseCode.PassTowerLevelBeforeDailyPrize:
                        return "通关任意矿脉探索关卡方可领取每日奖励";
                    // A wrong SMS verification code and a badly formatted one have separate texts.
                    case EResponseCode.SMSVerifyCodeValueFailed:
                        return "短信验证码错误";
                    case EResponseCode.SMSVerifyCodeFormatFailed:
                        return "请填写正确的验证码";
                    // Friends: missing target player, full friend list, applying to oneself,
                    // already a friend, and a batch approval that would pass the cap. The batch
                    // text asks the player to handle requests one by one.
                    case EResponseCode.TargetPlayerNotExists:
                        return "玩家不存在";

                    case EResponseCode.SelfFriendCountLimited:
                        return "好友数量已满，请删除部分好友再操作";
                    case EResponseCode.CanNotApplySelfAsFriend:
                        return "不可以申请自己为好友";

                    case EResponseCode.AlreadyInFriendList:
                        return "已经在好友列表中";
                    case EResponseCode.ApproveFriendApplyOneByOne:
                        return "好友数量将会超出上限，请逐条处理好友申请";

                    // Reporting players: reporting oneself, a repeated report, reports sent too
                    // often, and a target not in the copy. A successful report is handled further
                    // down with the other success codes.
                    case EResponseCode.ReportSelfIllegal:
                        return "不可以举报自己";
                    case EResponseCode.AlreadyReportThisPlayer:
                        return "已经举报过该玩家";
                    case EResponseCode.ReportIllegalTooFrequently:
                        return "举报操作太频繁，请稍后重试";
                    case EResponseCode.IllegalPlayerNotInCopy:
                        return "举报玩家没有在副本中";

                    // Chat service: authentication, a missing chat player, world and private chat
                    // cooldowns, a switch to another chat server, a cache error, no older
                    // messages, and a muted player.
                    case EResponseCode.WorldAuthPlayerFailed:
                        return "聊天服务认证失败";
                    case EResponseCode.WorldPlayerNotExists:
                        return "聊天玩家不存在";
                    case EResponseCode.WorldChatChannelInCD:
                        return "世界聊天太频繁，清稍后再试";
                    case EResponseCode.PrivateChatChannelInCD:
                        return "私聊操作太频繁";
                    case EResponseCode.LoginAnotherWorldServer:
                        return "已经切换聊天服务";
                    case EResponseCode.CacheDataBaseFailed:
                        return "缓存数据错误";
                    case EResponseCode.NoMoreChatMsg:
                        return "已无更多聊天记录";
                    case EResponseCode.ChatBeLocked:
                        return "当前玩家已经被禁言";

                    // Teams: missing team, full, locked, teammate in a fight, player not in a
                    // team, and team service down. A short ad-watch time and a locked map level
                    // follow.
                    case EResponseCode.TeamNotExists:
                        return "队伍不存在";
                    case EResponseCode.TeamMemberIsFull:
                        return "队伍成员已满";
                    case EResponseCode.TeamIsLocked:
                        return "队伍已经锁定";
                    case EResponseCode.TeamMemberInFighting:
                        return "队友正在战斗中";
                    case EResponseCode.PlayerNotInTeam:
                        return "玩家没有做队伍中";
                    case EResponseCode.TeamServerIsDown:
                        return "组队服务暂时不可用";
                    case EResponseCode.TimeLackOfAdvertisement:
                        return "观看广告时间不足";
                    case EResponseCode.MapLevelNotUnlock:
                        return "关卡未解锁";
                // Account and device locks carry a {0} slot for the remaining time. The player
                // lock has none, so only the first two need formatting.
                case EResponseCode.UserIsLocked:
                    return "当前账号已经被锁定，剩余时间: {0}";
                case EResponseCode.DeviceIsLocked:
                    return "当前设备已经被锁定，剩余时间: {0}";
                case EResponseCode.PlayerIsLocked:
                    return "当前玩家已经被锁定";
                // The word filter is still starting, or chat has been muted automatically after
                // repeated sensitive words.
                case EResponseCode.WordFilterUnAvailable:
                    return "输入词库启动中，请稍后重试";
                case EResponseCode.AutoLockChatService:
                    return "因多次触发敏感词，您已被系统临时禁言";
                // Success notices for a received report and for skill and equipment upgrades share
                // this switch with the errors.
                case EResponseCode.ReportIllegalPlayerSuccess:
                    return "系统已收到您的举报信息，后台将会核实处理";
                case EResponseCode.LevelUpSkillSuccess:
                    return "技能升级成功";
                case EResponseCode.LevelUpEquipSuccess:
                    return "装备升级成功";
                // Any value without a case falls here, including integers cast to the enum that
                // name no member. The numeric value is appended to a fixed prefix that ends in a
                // dash, so a value of 9999 gives that prefix followed by 9999.
                default:
                    return "异常错误码-" + ((int)code).ToString();
            }
        }

    }
