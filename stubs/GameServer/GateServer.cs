// Stand-in for the game's gate server: login and the hall's short requests (one connection a request,
// ended by GC_KickPlayerSession_Cmd(ShortSessionEndOfRecvData)), and the long connection (verify-auth, match, team).
// The players' data is kept in memory for as long as the stand-in runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NetIOLayer;

namespace GameServer
{
    public class PlayerData
    {
        public int UserId;
        public string Account;
        public string Password;
        public string Token;
        public string Nick = "";
        public int AvatarId = 1;
        public int Level = 1;
        public int Exp;
        public int Crystal = 1000;
        public int Diamond = 100;
        public int SkinId = 1001;
        public int PetId;
        public int GuideBits;
        public int DailySignTime;
        public int ChatLockEnd;
        public string Phone = "";
        public string RealName = "";
        public string IdCard = "";
        public List<int> CarrySkills = new List<int> { 1, 2, 3 };
        public List<int> Skins = new List<int> { 1001 };
        public List<int> Avatars = new List<int> { 1, 2 };
        public Dictionary<int, RoleInfo> Roles = new Dictionary<int, RoleInfo>();
        public Dictionary<int, int> Items = new Dictionary<int, int>();
        public List<PetData> Pets = new List<PetData>();
        public List<MailData> Mails = new List<MailData>();
        public Dictionary<int, int> ShopBought = new Dictionary<int, int>();
        public List<string> Orders = new List<string>();
        public List<int> Friends = new List<int>();
        public List<int> FriendApplies = new List<int>();
        public IntMap PassedMaps = new IntMap();
        public int SignCount;
        public string SmsPhone = "";
        public string SmsCode = "";
        public List<string> GiftCodes = new List<string>();
        public Dictionary<string, int> Progress = new Dictionary<string, int>();    // mission/achievement target type -> count
        public List<int> PickedMissions = new List<int>();
        public List<int> PickedAchievements = new List<int>();
        public int MissionPoint;
        public int MissionPointBits;
        public int AchievementPoint;
        public int AchievementPointBits;
        public Session GateLong;
        public Session WorldLong;
        public string Device;             // the device of the last login
        public GateServer.Team Team;
        public bool Ready;
    }

    public class GateServer
    {
        public class Team
        {
            public int Id;
            public int MapLevelId;
            public int Captain;
            public List<PlayerData> Members = new List<PlayerData>();
        }

        public const string Host = "127.0.0.1";

        static readonly Dictionary<int, PlayerData> sPlayers = new Dictionary<int, PlayerData>();
        static readonly Dictionary<int, Team> sTeams = new Dictionary<int, Team>();
        // the operator's public gift codes (PubGiftCodeRecord: the code and its items)
        static readonly List<PubGiftCodeRecord> sGiftCodes = new List<PubGiftCodeRecord> { new PubGiftCodeRecord { code_value = "GIFT", item_list = "1-10" } };
        static int sNextUserId = 10001;
        static int sNextTeamId = 1;
        static int sNextOrder = 1;

        public static void Start(int port)
        {
            new LineServer("gate", port, Handle, Closed).Start();
        }

        public static PlayerData Find(int userId)
        {
            PlayerData player;
            sPlayers.TryGetValue(userId, out player);
            return player;
        }

        static void Handle(Session session, Message msg)
        {
            if (msg is CS_VerifyAuth_Cmd)
            {
                VerifyAuth(session, (CS_VerifyAuth_Cmd)msg);
                return;
            }
            if (msg.GetShortFlag())
            {
                HandleShort(session, msg);
                // one request a connection: say the answer is complete and stop sending
                GC_KickPlayerSession_Cmd end = new GC_KickPlayerSession_Cmd();
                end.data = EResponseCode.ShortSessionEndOfRecvData;
                session.Send(end);
                session.EndSending();
                return;
            }
            PlayerData player = Find(session.UserId);
            if (player == null || player.GateLong != session)
            {
                Console.WriteLine("[gate] long message without verify-auth: " + msg.GetType().Name);
                return;
            }
            HandleLong(session, player, msg);
        }

        static void Closed(Session session)
        {
            PlayerData player = Find(session.UserId);
            if (player != null && player.GateLong == session)
            {
                player.GateLong = null;
            }
        }

        // The user id and auth token every hall request carries.
        static PlayerData Authorize(Message msg)
        {
            FieldInfo userId = msg.GetType().GetField("user_id");
            FieldInfo token = msg.GetType().GetField("auth_token");
            if (userId == null || token == null)
            {
                return null;
            }
            PlayerData player = Find((int)userId.GetValue(msg));
            if (player == null || player.Token != (string)token.GetValue(msg))
            {
                return null;
            }
            return player;
        }

        static void HandleShort(Session session, Message msg)
        {
            if (msg is CG_Login_Request)
            {
                Login(session, ((CG_Login_Request)msg).data);
                return;
            }
            if (msg is CG_DeviceEnter_Msg || msg is CG_ActionPoint_Msg)
            {
                return;
            }
            PlayerData p = Authorize(msg);
            if (p == null)
            {
                GC_KickPlayerSession_Cmd kick = new GC_KickPlayerSession_Cmd();
                kick.data = EResponseCode.AuthDataBaseError;
                session.Send(kick);
                return;
            }
            switch (msg)
            {
                case CG_ReportOnline_Msg m:
                    GC_NoticeServerUTCTime_Msg time = new GC_NoticeServerUTCTime_Msg();
                    time.data = Now();
                    session.Send(time);
                    break;
                case CG_PullMainUIData_Cmd m:
                    session.Send(FrontData(p));
                    session.Send(SkinList(p));
                    session.Send(ItemList(p));
                    session.Send(AvatarList(p));
                    session.Send(PetList(p));
                    session.Send(PassMapList(p));
                    session.Send(ShopList(p));
                    session.Send(RedPoints(p));
                    GC_NoticeMainUIDataEnd_Msg end = new GC_NoticeMainUIDataEnd_Msg();
                    end.data = p.Team != null ? 1 : 0;    // bit 0: in a team, pull it
                    session.Send(end);
                    break;
                case CG_PullPlayerFrontData_Cmd m:
                    session.Send(FrontData(p));
                    break;
                case CG_PullPassMapList_Cmd m:
                    session.Send(PassMapList(p));
                    break;
                case CG_PullSkinList_Cmd m:
                    session.Send(SkinList(p));
                    break;
                case CG_PullItemList_Cmd m:
                    session.Send(ItemList(p));
                    break;
                case CG_PullAvatarList_Cmd m:
                    session.Send(AvatarList(p));
                    break;
                case CG_PullPetList_Cmd m:
                    session.Send(PetList(p));
                    break;
                case CG_PullShopList_Cmd m:
                    session.Send(ShopList(p));
                    break;
                case CG_SetCtrlSkin_Cmd m:
                    GC_SetCtrlSkin_Msg skin = new GC_SetCtrlSkin_Msg();
                    skin.data.skin_id = m.data;
                    skin.data.response_code = p.Skins.Contains(m.data) ? EResponseCode.Success : EResponseCode.TargetSkinNotExists;
                    if (skin.data.response_code == EResponseCode.Success)
                    {
                        p.SkinId = m.data;
                    }
                    session.Send(skin);
                    break;
                case CG_SetAvatar_Cmd m:
                    GC_SetAvatar_Msg avatar = new GC_SetAvatar_Msg();
                    avatar.data.avatar_id = m.data;
                    avatar.data.response_code = p.Avatars.Contains(m.data) ? EResponseCode.Success : EResponseCode.RequestParamInvalid;
                    if (avatar.data.response_code == EResponseCode.Success)
                    {
                        p.AvatarId = m.data;
                    }
                    session.Send(avatar);
                    break;
                case CG_SetNickName_Cmd m:
                    GC_SetNickName_Msg nick = new GC_SetNickName_Msg();
                    string name = (m.data ?? "").Trim();
                    if (name.Length == 0)
                    {
                        nick.data.response_code = EResponseCode.NickNameInvalid;
                    }
                    else if (sPlayers.Values.Any(o => o != p && o.Nick == name))
                    {
                        nick.data.response_code = EResponseCode.NickNameReduplicate;
                    }
                    else
                    {
                        p.Nick = name;
                        nick.data.response_code = EResponseCode.Success;
                    }
                    nick.data.nick_name = p.Nick;
                    nick.data.magic_diamond = p.Diamond;
                    session.Send(nick);
                    break;
                case CG_PassGuidePoint_Msg m:
                    p.GuideBits = ProtocolHelper.Int32SetBit(p.GuideBits, m.data);
                    break;
                case CG_PullPlayerDataCard_Cmd m:
                    PlayerData who = m.data == 0 ? p : Find(m.data);
                    if (who == null)
                    {
                        session.Send(ResponseCode(EResponseCode.TargetPlayerNotExists));
                        break;
                    }
                    GC_NoticePlayerDataCard_Msg card = new GC_NoticePlayerDataCard_Msg();
                    card.data.user_id = who.UserId;
                    card.data.nick_name = who.Nick;
                    card.data.avatar_id = who.AvatarId;
                    card.data.player_level = who.Level;
                    card.data.player_exp = who.Exp;
                    card.data.role_count = who.Roles.Count;
                    card.data.avatar_count = who.Avatars.Count;
                    card.data.pet_count = who.Pets.Count;
                    session.Send(card);
                    break;
                case CG_LevelUpSkill_Cmd m:
                    LevelUp(session, p, m.data.role_id, m.data.skill_index, false);
                    break;
                case CG_LevelUpEquip_Cmd m:
                    LevelUp(session, p, m.data.role_id, m.data.equip_part, true);
                    break;
                case CG_BuyGoods_Cmd m:
                    // the shop table's goods: <Price> of item <Money> a piece, at most <LimitedBuyTimes> (0: no limit);
                    // recharge goods (RechargeBitIndex) are paid by an order, not here
                    ConfigShop goods = Program.Tables.shop.Find(m.data.goods_id);
                    int times;
                    p.ShopBought.TryGetValue(m.data.goods_id, out times);
                    GC_BuyGoods_Msg buy = new GC_BuyGoods_Msg();
                    buy.data.goods_id = m.data.goods_id;
                    buy.data.goods_num = m.data.goods_num;
                    buy.data.response_code = goods == null || goods.RechargeBitIndex != 0 || m.data.goods_num < 1 ? EResponseCode.GoodsNotExists
                        : goods.LimitedBuyTimes > 0 && times + m.data.goods_num > goods.LimitedBuyTimes ? EResponseCode.GoodsBuyTimesLimited
                        : Lack(p, goods.Money, goods.Price * m.data.goods_num);
                    if (buy.data.response_code == EResponseCode.Success)
                    {
                        session.Send(AddItem(p, goods.Money, -goods.Price * m.data.goods_num));
                        foreach (ConfigMaterial item in goods.Goods.values)
                        {
                            Deliver(session, p, item.itemID, item.itemCount * m.data.goods_num);
                        }
                        foreach (ConfigMaterial item in (times == 0 ? goods.FirstBuyGiveGift : goods.NormalBuyGiveGift).values)
                        {
                            Deliver(session, p, item.itemID, item.itemCount);
                        }
                        p.ShopBought[m.data.goods_id] = times + m.data.goods_num;
                        GC_NoticeShopUnit_Msg unit = new GC_NoticeShopUnit_Msg();
                        unit.data.goods_id = m.data.goods_id;
                        unit.data.already_buy_times = p.ShopBought[m.data.goods_id];
                        session.Send(unit);
                    }
                    session.Send(buy);
                    break;
                case CG_SetCtrlPet_Cmd m:
                    GC_SetCtrlPet_Msg ctrlPet = new GC_SetCtrlPet_Msg();
                    ctrlPet.data.pet_id = m.data;
                    ctrlPet.data.response_code = m.data == 0 || p.Pets.Any(x => x.pet_id == m.data) ? EResponseCode.Success : EResponseCode.PetNotExists;
                    if (ctrlPet.data.response_code == EResponseCode.Success)
                    {
                        p.PetId = m.data;
                    }
                    session.Send(ctrlPet);
                    break;
                case CG_SetPetNick_Cmd m:
                    PetData named = p.Pets.FirstOrDefault(x => x.pet_id == m.data.pet_id);
                    GC_SetPetNick_Msg petNick = new GC_SetPetNick_Msg();
                    petNick.data.pet_id = m.data.pet_id;
                    petNick.data.nick_name = m.data.nick_name;
                    petNick.data.response_code = named != null ? EResponseCode.Success : EResponseCode.PetNotExists;
                    if (named != null)
                    {
                        named.pet_nick = m.data.nick_name;
                    }
                    session.Send(petNick);
                    break;
                case CG_FeedPetExpItem_Cmd m:
                    PetData fed = p.Pets.FirstOrDefault(x => x.pet_id == m.data.pet_id);
                    if (fed == null)
                    {
                        session.Send(ResponseCode(EResponseCode.PetNotExists));
                        break;
                    }
                    foreach (ItemUnit item in m.data.item_list)
                    {
                        fed.pet_exp += 10 * item.item_num;
                        session.Send(AddItem(p, item.item_id, -item.item_num));
                    }
                    GC_NoticePetData_Msg petData = new GC_NoticePetData_Msg();
                    petData.data = fed;
                    session.Send(petData);
                    break;
                case CG_DailySign_Cmd m:
                    if (ProtocolHelper.UTCTimeInTheSameDay((uint)Now(), (uint)p.DailySignTime))
                    {
                        session.Send(ResponseCode(EResponseCode.TodaySignAlready));
                        break;
                    }
                    // the daily_sign table's days in turn, one a day
                    ConfigDailySignList signs = Program.Tables.daily_sign;
                    ConfigDailySign sign = signs.FindDailySign(p.SignCount % signs.count + 1);
                    p.SignCount++;
                    p.DailySignTime = Now();
                    Deliver(session, p, sign.item_id, sign.item_num);
                    session.Send(FrontData(p));
                    break;
                case CG_PullPublicBitset_Cmd m:
                    GC_NoticePublicBitset_Msg bits = new GC_NoticePublicBitset_Msg();
                    session.Send(bits);
                    break;
                case CG_GMCmd_Msg m:
                    GMCmd(session, p, m.data ?? "");
                    break;
                case CG_PlayerFeedback_Cmd m:
                    Console.WriteLine("[gate] feedback from " + p.UserId + ": " + m.data.feedback_content);
                    break;
                case CG_SendSMS_Cmd m:
                    GC_SendSMS_Msg sms = new GC_SendSMS_Msg();
                    string phone = m.data.phone_number ?? "";
                    sms.data = phone.Length == 11 && phone.All(char.IsDigit) ? EResponseCode.Success : EResponseCode.InvalidPhoneNumber;
                    if (sms.data == EResponseCode.Success)
                    {
                        // the text message: its code goes to the server's log
                        p.SmsPhone = phone;
                        p.SmsCode = new Random().Next(100000, 1000000).ToString();
                        Console.WriteLine("[gate] SMS to " + phone + ": verify code " + p.SmsCode);
                    }
                    session.Send(sms);
                    break;
                case CG_BindPhoneNumber_Cmd m:
                    GC_BindPhoneNumber_Msg bind = new GC_BindPhoneNumber_Msg();
                    bind.data = m.data;
                    string code = m.data.verify_code ?? "";
                    bind.data.response_code = p.Phone.Length > 0 ? EResponseCode.AlreadyBindPhoneNumber
                        : code.Length != 6 || !code.All(char.IsDigit) ? EResponseCode.SMSVerifyCodeFormatFailed
                        : code != p.SmsCode || m.data.bind_phone_number != p.SmsPhone ? EResponseCode.SMSVerifyCodeValueFailed
                        : EResponseCode.Success;
                    if (bind.data.response_code == EResponseCode.Success)
                    {
                        p.Phone = m.data.bind_phone_number;
                        p.RealName = m.data.real_name;
                        p.IdCard = m.data.id_card_number;
                        p.SmsCode = "";
                    }
                    session.Send(bind);
                    break;
                case CG_GetUserToken_Cmd m:
                    GC_GetUserToken_Msg userToken = new GC_GetUserToken_Msg();
                    userToken.data.response_code = EResponseCode.Success;
                    userToken.data.user_token = ProtocolHelper.MD5Service(p.Token + p.UserId);
                    session.Send(userToken);
                    break;
                case CG_UseGiftCode_Cmd m:
                    PubGiftCodeRecord record = sGiftCodes.FirstOrDefault(x => x.code_value == m.data);
                    GC_UseGiftCode_Msg gift = new GC_UseGiftCode_Msg();
                    gift.data = record == null ? EResponseCode.PubGiftCodeNotExists
                        : p.GiftCodes.Contains(m.data) ? EResponseCode.PubGiftCodeBeUsed : EResponseCode.Success;
                    if (gift.data == EResponseCode.Success)
                    {
                        p.GiftCodes.Add(m.data);
                        ConfigMaterialList giftItems = new ConfigMaterialList();
                        giftItems.Parse(record.item_list);
                        foreach (ConfigMaterial item in giftItems.values)
                        {
                            Deliver(session, p, item.itemID, item.itemCount);
                        }
                    }
                    session.Send(gift);
                    break;
                case CG_PullMailSummaryList_Cmd m:
                    session.Send(MailSummaries(p));
                    break;
                case CG_PullMailData_Cmd m:
                    MailData read = p.Mails.FirstOrDefault(x => x.mail_uid == m.data);
                    if (read == null)
                    {
                        session.Send(ResponseCode(EResponseCode.MailNotExists));
                        break;
                    }
                    if (read.mail_status == EMailStatus.Invalid)
                    {
                        read.mail_status = read.mail_attach.Count > 0 ? EMailStatus.ReadNotPicked : EMailStatus.ReadAndPicked;
                    }
                    session.Send(Mail(read));
                    break;
                case CG_PickUpMailAttach_Cmd m:
                    MailData picked = p.Mails.FirstOrDefault(x => x.mail_uid == m.data);
                    if (picked == null)
                    {
                        session.Send(ResponseCode(EResponseCode.MailNotExists));
                        break;
                    }
                    if (picked.mail_status == EMailStatus.ReadAndPicked)
                    {
                        session.Send(ResponseCode(EResponseCode.MailAttachAlreadyPicked));
                        break;
                    }
                    foreach (ItemUnit item in picked.mail_attach)
                    {
                        session.Send(AddItem(p, item.item_id, item.item_num));
                    }
                    picked.mail_status = EMailStatus.ReadAndPicked;
                    session.Send(Mail(picked));
                    break;
                case CG_DeleteMail_Cmd m:
                    p.Mails.RemoveAll(x => x.mail_status == EMailStatus.ReadAndPicked);
                    session.Send(MailSummaries(p));
                    break;
                case CG_PullMissionList_Cmd m:
                    session.Send(MissionList(p));
                    break;
                case CG_PickMissionItemReward_Cmd m:
                    Refuse(session, PickGoal(session, p, Missions(), p.PickedMissions, m.data, true, ref p.MissionPoint));
                    session.Send(MissionPoint(p));
                    session.Send(MissionList(p));
                    break;
                case CG_PickMissionPointReward_Cmd m:
                    ConfigMissionPoint missionBox = Program.Tables.mission_point.Find(m.data);
                    Refuse(session, PickBox(session, p, m.data, missionBox == null ? -1 : missionBox.min_mission_point, missionBox?.reward_item_list,
                        p.MissionPoint, ref p.MissionPointBits, true));
                    session.Send(MissionPoint(p));
                    break;
                case CG_PullAchievementList_Cmd m:
                    // the achievements of one first type (its tab), or all for 0
                    GC_NoticeAchievementList_Msg achievements = new GC_NoticeAchievementList_Msg();
                    AchievementList a = achievements.data;
                    FillGoals(p, Achievements().Where(g => m.data == 0 || g.FirstType == m.data), p.PickedAchievements, a.ongoing_normal_list, a.ongoing_zero_list, a.done_list, a.closed_list);
                    session.Send(achievements);
                    break;
                case CG_PickAchievementItemReward_Cmd m:
                    Refuse(session, PickGoal(session, p, Achievements(), p.PickedAchievements, m.data, false, ref p.AchievementPoint));
                    session.Send(AchievementPoint(p));
                    break;
                case CG_PickAchievementPointReward_Cmd m:
                    ConfigAchievementPoint achievementBox = Program.Tables.achievement_point.Find(m.data);
                    Refuse(session, PickBox(session, p, m.data, achievementBox == null ? -1 : achievementBox.min_achieve_point, achievementBox?.reward_item_list,
                        p.AchievementPoint, ref p.AchievementPointBits, false));
                    session.Send(AchievementPoint(p));
                    break;
                case CG_PullAchievementProgress_Cmd m:
                    // done achievements by their second type
                    GC_NoticeAchievementProgress_Msg progress = new GC_NoticeAchievementProgress_Msg();
                    foreach (IGrouping<int, Goal> sub in Achievements().GroupBy(g => g.SubType))
                    {
                        AchievementProgressUnit unit = new AchievementProgressUnit();
                        unit.sub_type = sub.Key;
                        unit.done_count = sub.Count(g => p.PickedAchievements.Contains(g.Id) || Progress(p, g.Type) >= g.Count);
                        progress.data.data_array.Add(unit);
                    }
                    session.Send(progress);
                    break;
                case CG_PickTowerDailyPrize_Cmd _:
                case CG_SkipTowerLevel_Cmd _:
                    session.Send(FrontData(p));
                    break;
                case CG_QueryPlayerInfo_Cmd m:
                    PlayerData found = sPlayers.Values.FirstOrDefault(x => x.Nick == m.data || x.UserId.ToString() == m.data);
                    if (found == null)
                    {
                        session.Send(ResponseCode(EResponseCode.TargetPlayerNotExists));
                        break;
                    }
                    GC_NoticePlayerInfoCard_Msg infoCard = new GC_NoticePlayerInfoCard_Msg();
                    infoCard.data = InfoCard(found);
                    session.Send(infoCard);
                    break;
                case CG_RaiseFriendApplyRecord_Cmd m:
                    PlayerData target = Find(m.data);
                    if (target == null || target == p)
                    {
                        session.Send(ResponseCode(EResponseCode.TargetPlayerNotExists));
                        break;
                    }
                    if (!target.FriendApplies.Contains(p.UserId) && !target.Friends.Contains(p.UserId))
                    {
                        target.FriendApplies.Add(p.UserId);
                    }
                    break;
                case CG_PullFriendApplyList_Cmd m:
                    session.Send(FriendApplies(p));
                    break;
                case CG_CloseFriendApply_Cmd m:
                    List<int> closed = new List<int>(m.data.apply_user_id_list);
                    if (m.data.apply_user_id != 0)
                    {
                        closed.Add(m.data.apply_user_id);
                    }
                    foreach (int applicant in closed)
                    {
                        p.FriendApplies.Remove(applicant);
                        PlayerData other = Find(applicant);
                        if (m.data.close_flag == 1 && other != null && !p.Friends.Contains(applicant))
                        {
                            p.Friends.Add(applicant);
                            other.Friends.Add(p.UserId);
                        }
                    }
                    session.Send(FriendApplies(p));
                    session.Send(FriendPage(p));
                    break;
                case CG_PullFriendList_Cmd m:
                    session.Send(FriendPage(p));
                    break;
                case CG_DeleteFriendRecord_Cmd m:
                    p.Friends.Remove(m.data);
                    Find(m.data)?.Friends.Remove(p.UserId);
                    session.Send(FriendPage(p));
                    break;
                case CG_PullRecommendFriendList_Cmd m:
                    GC_NoticeRecommendFriendList_Msg recommend = new GC_NoticeRecommendFriendList_Msg();
                    foreach (PlayerData other in sPlayers.Values)
                    {
                        if (other != p && !p.Friends.Contains(other.UserId))
                        {
                            recommend.data.data_array.Add(InfoCard(other));
                        }
                    }
                    session.Send(recommend);
                    break;
                case CG_ReportIllegalPlayer_Cmd m:
                    session.Send(ResponseCode(m.data.illegal_user_id == p.UserId ? EResponseCode.ReportSelfIllegal : EResponseCode.ReportIllegalPlayerSuccess));
                    break;
                case CG_Pay_CreateOrder_Cmd m:
                    GC_Pay_CreateOrder_Msg order = new GC_Pay_CreateOrder_Msg();
                    order.data.goods_id = m.data.goods_id;
                    order.data.pay_type = m.data.pay_type;
                    ConfigShop payGoods = Program.Tables.shop.Find(m.data.goods_id);
                    if (payGoods != null && payGoods.RechargeBitIndex != 0)
                    {
                        order.data.response_code = EResponseCode.Success;
                        order.data.game_order_id = "order" + (sNextOrder++);
                        p.Orders.Add(order.data.game_order_id);
                    }
                    else
                    {
                        order.data.response_code = EResponseCode.InvalidPayItemId;
                    }
                    session.Send(order);
                    break;
                case CG_Pay_PollOrder_Cmd m:
                    // no payment centre here: an order stays unpaid
                    GC_Pay_PollOrder_Msg poll = new GC_Pay_PollOrder_Msg();
                    poll.data.game_order_id = m.data.game_order_id;
                    poll.data.response_code = p.Orders.Contains(m.data.game_order_id) ? EResponseCode.PayOrderWaiting : EResponseCode.PayOrderNotExists;
                    session.Send(poll);
                    break;
                case CG_ClearEnterCopyMapToken_Cmd m:
                    FightServer.ClearToken(p.UserId);
                    break;
                default:
                    Console.WriteLine("[gate] no answer for " + msg.GetType().Name);
                    break;
            }
        }

        static void Login(Session session, LoginRequest req)
        {
            GC_Login_Response reply = new GC_Login_Response();
            LoginResponse r = reply.data;
            r.account_key = req.account_key;
            r.server_utc_time = Now();
            PlayerData p = sPlayers.Values.FirstOrDefault(x => x.Account == req.account_key);
            if (req.protocol_version != Message.AQUARIUS_PROTOCOL_VERSION)
            {
                r.response_code = EResponseCode.ProtocolVersionInvalid;
            }
            else if (string.IsNullOrEmpty(req.account_key))
            {
                r.response_code = EResponseCode.InvalidUserName;
            }
            else if (p != null && p.Password != (req.login_password ?? ""))
            {
                r.response_code = EResponseCode.InvalidPassword;
            }
            else
            {
                if (p == null)
                {
                    p = NewPlayer(req.account_key, req.login_password ?? "");
                }
                // the account's session logged in on another device is told so on its long connections (the same device
                // logging in again keeps its connections until it replaces them)
                GC_KickPlayerSession_Cmd kick = new GC_KickPlayerSession_Cmd();
                kick.data = EResponseCode.LoginAnotherPlace;
                foreach (Session earlier in new[] { p.GateLong, p.WorldLong })
                {
                    if (p.Device != req.device_id)
                    {
                        earlier?.Send(kick);
                    }
                }
                p.Device = req.device_id;
                p.Progress["Login"] = Progress(p, "Login") + 1;
                p.Token = ProtocolHelper.GenerateRandStr(16);    // the auth token's longest (auth_token_max_len)
                r.response_code = EResponseCode.Success;
                r.auth_token = p.Token;
                r.user_id = p.UserId;
                r.guide_bitset = p.GuideBits;
                r.nick_name = p.Nick;
                r.bind_phone_number = p.Phone;
                r.real_name = p.RealName;
                r.id_card_number = p.IdCard;
                r.world_ip = Host;
                r.world_port = Program.WorldPort;
            }
            Console.WriteLine("[gate] login " + req.account_key + ": " + r.response_code + (r.user_id != 0 ? ", user " + r.user_id : ""));
            session.Send(reply);
        }

        static PlayerData NewPlayer(string account, string password)
        {
            PlayerData p = new PlayerData();
            p.UserId = sNextUserId++;
            p.Account = account;
            p.Password = password;
            RoleInfo role = new RoleInfo();
            role.role_id = 1;
            role.skill_slot_list.AddRange(new[] { 1, 1, 1, 1 });
            role.equip_slot_list.AddRange(new[] { 1, 1, 1, 1 });
            p.Roles[1] = role;
            p.Items[0] = p.Crystal;
            p.Items[1] = p.Diamond;
            p.Items[20] = 5;
            MailData mail = new MailData();
            mail.mail_uid = 1;
            mail.mail_type = 1;
            mail.mail_title = "欢迎";
            mail.mail_content = "欢迎来到游戏";
            mail.mail_attach.Add(Unit(20, 5));
            mail.expired_time = Now() + 30 * 86400;
            p.Mails.Add(mail);
            sPlayers[p.UserId] = p;
            return p;
        }

        // ---- long connection: verify-auth, match and team ----

        static void VerifyAuth(Session session, CS_VerifyAuth_Cmd cmd)
        {
            SC_VerifyAuth_Rst rst = new SC_VerifyAuth_Rst();
            rst.data.type = cmd.data;
            PlayerData p = Authorize(cmd);
            rst.data.response_code = p != null ? EResponseCode.Success : EResponseCode.AuthDataBaseError;
            if (p != null)
            {
                p.GateLong = session;
                session.UserId = p.UserId;
            }
            session.Send(rst);
        }

        static void HandleLong(Session session, PlayerData p, Message msg)
        {
            switch (msg)
            {
                case CG_PlayerEnterMatch_Cmd m:
                    p.CarrySkills = m.data.skill_list;
                    GC_PlayerEnterMatch_Success ok = new GC_PlayerEnterMatch_Success();
                    ok.data = m.data.map_level_id;
                    session.Send(ok);
                    // the match is made at once: this player alone
                    EnterCopyMap(new List<PlayerData> { p }, m.data.map_level_id);
                    break;
                case CG_PlayerExitMatch_Cmd m:
                    GC_PlayerExitMatch_Msg exit = new GC_PlayerExitMatch_Msg();
                    exit.data = EResponseCode.Success;
                    session.Send(exit);
                    break;
                case CG_CreateTeam_Cmd m:
                    p.CarrySkills = m.data.master.skill_list;
                    LeaveTeam(p);
                    Team team = new Team();
                    team.Id = sNextTeamId++;
                    team.MapLevelId = m.data.map_level_id;
                    team.Captain = p.UserId;
                    team.Members.Add(p);
                    sTeams[team.Id] = team;
                    p.Team = team;
                    p.Ready = false;
                    GC_CreateTeam_Rst created = new GC_CreateTeam_Rst();
                    created.data.master = Member(p);
                    created.data.map_level_id = team.MapLevelId;
                    created.data.team_id = team.Id;
                    created.data.response_code = EResponseCode.Success;
                    session.Send(created);
                    session.Send(BaseInfo(team));
                    session.Send(Joined(p));
                    break;
                case CG_JoinTeam_Cmd m:
                    p.CarrySkills = m.data.member.skill_list;
                    Team joined;
                    GC_JoinTeam_Rst join = new GC_JoinTeam_Rst();
                    join.data.member = Member(p);
                    join.data.team_id = m.data.team_id;
                    if (!sTeams.TryGetValue(m.data.team_id, out joined))
                    {
                        join.data.response_code = EResponseCode.TeamNotExists;
                        session.Send(join);
                        break;
                    }
                    if (joined.Members.Count >= 3 && !joined.Members.Contains(p))
                    {
                        join.data.response_code = EResponseCode.TeamMemberIsFull;
                        session.Send(join);
                        break;
                    }
                    if (p.Team != joined)
                    {
                        LeaveTeam(p);
                        joined.Members.Add(p);
                        p.Team = joined;
                        p.Ready = false;
                    }
                    join.data.map_level_id = joined.MapLevelId;
                    join.data.response_code = EResponseCode.Success;
                    session.Send(join);
                    session.Send(BaseInfo(joined));
                    foreach (PlayerData member in joined.Members)
                    {
                        if (member != p)
                        {
                            session.Send(Joined(member));
                        }
                    }
                    ToTeam(joined, Joined(p));
                    break;
                case CG_PullTeamData_Cmd m:
                    GC_PullTeamData_Rst pulled = new GC_PullTeamData_Rst();
                    pulled.data = p.Team != null ? EResponseCode.Success : EResponseCode.PlayerNotInTeam;
                    session.Send(pulled);
                    if (p.Team != null)
                    {
                        session.Send(BaseInfo(p.Team));
                        foreach (PlayerData member in p.Team.Members)
                        {
                            session.Send(Joined(member));
                        }
                    }
                    break;
                case CG_LeaveTeam_Cmd m:
                    LeaveTeam(p);
                    GC_KickPlayerSession_Cmd end = new GC_KickPlayerSession_Cmd();
                    end.data = EResponseCode.LongSessionEndOfRecvData;
                    session.Send(end);
                    break;
                case CG_SetTeamReady_Cmd m:
                    if (p.Team == null)
                    {
                        GC_SetTeamReady_Failed failed = new GC_SetTeamReady_Failed();
                        failed.data = EResponseCode.PlayerNotInTeam;
                        session.Send(failed);
                        break;
                    }
                    p.Ready = m.data != 0;
                    GC_NoticeTeamMemberState_Msg state = new GC_NoticeTeamMemberState_Msg();
                    state.data.user_id = p.UserId;
                    state.data.state = p.Ready ? (ETeamMemberState)2 : ETeamMemberState.Standby;    // 2: ready (the client names only Standby)
                    ToTeam(p.Team, state);
                    // the captain starts the team's battle once every member is ready
                    if (p.UserId == p.Team.Captain && p.Team.Members.All(x => x.Ready))
                    {
                        EnterCopyMap(p.Team.Members, p.Team.MapLevelId);
                    }
                    break;
                case CG_SendTeamChat_Cmd m:
                    if (p.Team != null)
                    {
                        GC_NoticeTeamChat_Msg chat = new GC_NoticeTeamChat_Msg();
                        chat.data = WorldServer.Chat(p, m.data);
                        ToTeam(p.Team, chat);
                    }
                    break;
                case CG_SwitchTeamCaptaion_Cmd m:
                    if (p.Team != null && p.Team.Captain == p.UserId && p.Team.Members.Any(x => x.UserId == m.data))
                    {
                        p.Team.Captain = m.data;
                        ToTeam(p.Team, BaseInfo(p.Team));
                    }
                    break;
                case CG_SwitchTeamMapLevelId_Cmd m:
                    if (p.Team != null && p.Team.Captain == p.UserId)
                    {
                        p.Team.MapLevelId = m.data.map_level_id;
                        ToTeam(p.Team, BaseInfo(p.Team));
                    }
                    break;
                case CG_KickTeamMember_Cmd m:
                    PlayerData kicked = Find(m.data);
                    if (p.Team != null && p.Team.Captain == p.UserId && kicked != null && kicked.Team == p.Team && kicked != p)
                    {
                        GC_TeamMemberBeKicked_Cmd beKicked = new GC_TeamMemberBeKicked_Cmd();
                        beKicked.data = kicked.UserId;
                        if (kicked.GateLong != null)
                        {
                            kicked.GateLong.Send(beKicked);
                        }
                        LeaveTeam(kicked);
                    }
                    break;
                case CG_SetTeamMemberSkill_Cmd m:
                    p.CarrySkills = m.data.skill_list;
                    if (p.Team != null)
                    {
                        GC_NoticeTeamMemberSkill_Msg skill = new GC_NoticeTeamMemberSkill_Msg();
                        skill.data.user_id = p.UserId;
                        skill.data.skill_list = m.data.skill_list;
                        ToTeam(p.Team, skill);
                    }
                    break;
                default:
                    Console.WriteLine("[gate] no answer for " + msg.GetType().Name);
                    break;
            }
        }

        static void LeaveTeam(PlayerData p)
        {
            Team team = p.Team;
            if (team == null)
            {
                return;
            }
            GC_LeaveTeam_Msg left = new GC_LeaveTeam_Msg();
            left.data = p.UserId;
            ToTeam(team, left);
            team.Members.Remove(p);
            p.Team = null;
            p.Ready = false;
            if (team.Members.Count == 0)
            {
                sTeams.Remove(team.Id);
            }
            else if (team.Captain == p.UserId)
            {
                team.Captain = team.Members[0].UserId;
                ToTeam(team, BaseInfo(team));
            }
        }

        static void ToTeam(Team team, Message msg)
        {
            foreach (PlayerData member in team.Members)
            {
                if (member.GateLong != null)
                {
                    member.GateLong.Send(msg);
                }
            }
        }

        // Each player gets his own token for the same fight on the fight server.
        static void EnterCopyMap(List<PlayerData> players, int mapLevelId)
        {
            int fightId = FightServer.NewFight(mapLevelId);
            foreach (PlayerData p in players)
            {
                GC_NoticeEnterCopyMapToken_Msg notice = new GC_NoticeEnterCopyMapToken_Msg();
                EnterCopyMapToken t = notice.data;
                foreach (PlayerData member in players)
                {
                    FightTeamMember fm = new FightTeamMember();
                    fm.user_id = member.UserId;
                    fm.nick_name = member.Nick;
                    fm.avatar_id = member.AvatarId;
                    t.team_member_list.Add(fm);
                }
                t.user_id = p.UserId;
                t.map_level_id = mapLevelId;
                t.map_scene_id = FightServer.Scene(mapLevelId, 1);
                t.fight_id = fightId;
                t.fight_public_ip = Host;
                t.fight_private_ip = Host;
                t.fight_port = Program.FightPort;
                t.sign = ProtocolHelper.GenerateRandStr(16);
                FightServer.IssueToken(t);
                p.Ready = false;
                if (p.GateLong != null)
                {
                    p.GateLong.Send(notice);
                }
            }
        }

        // ---- replies built from the player's data ----

        static GC_NoticePlayerFrontData_Msg FrontData(PlayerData p)
        {
            GC_NoticePlayerFrontData_Msg msg = new GC_NoticePlayerFrontData_Msg();
            PlayerFrontData d = msg.data;
            d.user_id = p.UserId;
            d.nick_name = p.Nick;
            d.avatar_id = p.AvatarId;
            d.player_level = p.Level;
            d.player_exp = p.Exp;
            d.magic_crystal = p.Crystal;
            d.magic_diamond = p.Diamond;
            d.ctrl_skin_id = p.SkinId;
            d.ctrl_pet_id = p.PetId;
            d.guide_bitset = p.GuideBits;
            d.daily_sign_time = p.DailySignTime;
            d.chat_lock_end_time = p.ChatLockEnd;
            d.global_sign_count = p.SignCount;
            d.total_mission_point = p.MissionPoint;
            d.prize_mission_bitset = p.MissionPointBits;
            d.total_achievement_point = p.AchievementPoint;
            d.prize_achievement_bitset = p.AchievementPointBits;
            return msg;
        }

        static GC_NoticeSkinList_Msg SkinList(PlayerData p)
        {
            GC_NoticeSkinList_Msg msg = new GC_NoticeSkinList_Msg();
            foreach (RoleInfo role in p.Roles.Values)
            {
                PlayerSkinFullData full = new PlayerSkinFullData();
                full.role_info = role;
                foreach (int skinId in p.Skins)
                {
                    if (skinId / 1000 == role.role_id)
                    {
                        SkinInfo skin = new SkinInfo();
                        skin.skin_id = skinId;
                        full.skin_list.Add(skin);
                    }
                }
                msg.data.skin_list.Add(full);
            }
            return msg;
        }

        static GC_NoticeItemList_Msg ItemList(PlayerData p)
        {
            GC_NoticeItemList_Msg msg = new GC_NoticeItemList_Msg();
            msg.data.page_count = 1;
            foreach (KeyValuePair<int, int> item in p.Items)
            {
                msg.data.data_array.Add(Unit(item.Key, item.Value));
            }
            return msg;
        }

        static GC_NoticeAvatarList_Msg AvatarList(PlayerData p)
        {
            GC_NoticeAvatarList_Msg msg = new GC_NoticeAvatarList_Msg();
            msg.data.data.AddRange(p.Avatars);
            return msg;
        }

        static GC_NoticePetList_Msg PetList(PlayerData p)
        {
            GC_NoticePetList_Msg msg = new GC_NoticePetList_Msg();
            msg.data.data_array.AddRange(p.Pets);
            return msg;
        }

        static GC_NoticePassMapList_Msg PassMapList(PlayerData p)
        {
            GC_NoticePassMapList_Msg msg = new GC_NoticePassMapList_Msg();
            msg.data = p.PassedMaps;
            return msg;
        }

        static GC_NoticeShopList_Msg ShopList(PlayerData p)
        {
            GC_NoticeShopList_Msg msg = new GC_NoticeShopList_Msg();
            Program.Tables.shop.Foreach(goods =>
            {
                ShopUnit unit = new ShopUnit();
                unit.goods_id = goods.GoodsId;
                int times;
                p.ShopBought.TryGetValue(goods.GoodsId, out times);
                unit.already_buy_times = times;
                msg.data.data.Add(unit);
            });
            return msg;
        }

        static GC_NoticeRedPointGroup_Msg RedPoints(PlayerData p)
        {
            GC_NoticeRedPointGroup_Msg msg = new GC_NoticeRedPointGroup_Msg();
            int bits = 0;
            if (p.Mails.Any(x => x.mail_status != EMailStatus.ReadAndPicked))
            {
                bits = ProtocolHelper.Int32SetBit(bits, 1);
            }
            if (p.FriendApplies.Count > 0)
            {
                bits = ProtocolHelper.Int32SetBit(bits, 4);
            }
            msg.data.bitset0031 = bits;
            return msg;
        }

        // A skill (index 1..: the role's skill<index>ID) or an equipment part (1..) one level up, for what skill_levelup or
        // equipment_levelup ask at its level; slot <index - 1> of the role's list holds that level (DataCenterHero.SetHero).
        static void LevelUp(Session session, PlayerData p, int roleId, int index, bool equip)
        {
            RoleInfo role;
            if (!p.Roles.TryGetValue(roleId, out role))
            {
                session.Send(ResponseCode(EResponseCode.RoleNotExists));
                return;
            }
            List<int> levels = equip ? role.equip_slot_list : role.skill_slot_list;
            if (index < 1 || index > levels.Count)
            {
                session.Send(ResponseCode(equip ? EResponseCode.InvalidEquipPart : EResponseCode.InvalidSkillIndex));
                return;
            }
            int level = levels[index - 1];
            ConfigEquipmentLevelUp equipUp = equip ? Program.Tables.equipment_levelup.FindEquip(roleId, index, level) : null;
            ConfigSkill skill = equip ? null : Program.Tables.monster_stats.Find(roleId).GetSkillInfo(index);
            ConfigSkillLevelUp skillUp = skill == null ? null : Program.Tables.skill_levelup.FindLevelUp(skill.skillID, level);
            ConfigMaterialList material = equip ? equipUp?.material : skillUp?.material;
            EResponseCode code = material == null ? (equip ? EResponseCode.EquipReachMaxLevel : EResponseCode.SkillReachMaxLevel)
                : p.Level < (equip ? equipUp.require_character_level : skillUp.require_character_level) ? EResponseCode.PlayerLevelTooLow
                : material.values.Any(x => Lack(p, x.itemID, x.itemCount) != EResponseCode.Success) ? EResponseCode.LackOfMaterial
                : equip ? EResponseCode.LevelUpEquipSuccess : EResponseCode.LevelUpSkillSuccess;
            if (code == EResponseCode.LevelUpEquipSuccess || code == EResponseCode.LevelUpSkillSuccess)
            {
                foreach (ConfigMaterial x in material.values)
                {
                    session.Send(AddItem(p, x.itemID, -x.itemCount));
                }
                levels[index - 1]++;
                GC_NoticeRoleInfo_Msg msg = new GC_NoticeRoleInfo_Msg();
                msg.data = role;
                session.Send(msg);
            }
            session.Send(ResponseCode(code));
        }

        // Success when the player holds <num> of the item, else the code for its lack (as DataCenterItem.HasEnoughItem).
        static EResponseCode Lack(PlayerData p, int itemId, int num)
        {
            int have;
            p.Items.TryGetValue(itemId, out have);
            return have >= num ? EResponseCode.Success
                : itemId == 0 ? EResponseCode.LackOfMagicCrystal : itemId == 1 ? EResponseCode.LackOfMagicDiamond : EResponseCode.LackOfMaterial;
        }

        // An item given to the player; one the Item table marks auto_use unlocks its pet, avatar or skin at once.
        static void Deliver(Session session, PlayerData p, int itemId, int num)
        {
            ConfigItem item = Program.Tables.Item.Find(itemId);
            if (item == null || item.auto_use == 0 || item.unlock_pet + item.unlock_head_avatar + item.unlock_skin == 0)
            {
                session.Send(AddItem(p, itemId, num));
            }
            else if (item.unlock_pet != 0)
            {
                PetData pet = p.Pets.FirstOrDefault(x => x.pet_id == item.unlock_pet);
                if (pet == null)
                {
                    pet = new PetData();
                    pet.pet_id = item.unlock_pet;
                    pet.pet_level = 1;
                    p.Pets.Add(pet);
                }
                session.Send(Pet(pet));
            }
            else if (item.unlock_head_avatar != 0)
            {
                p.Avatars = p.Avatars.Union(new[] { item.unlock_head_avatar }).ToList();
                session.Send(AvatarList(p));
            }
            else
            {
                p.Skins = p.Skins.Union(new[] { item.unlock_skin }).ToList();
                session.Send(SkinList(p));
            }
        }

        static GC_NoticePetData_Msg Pet(PetData pet)
        {
            GC_NoticePetData_Msg msg = new GC_NoticePetData_Msg();
            msg.data = pet;
            return msg;
        }

        // The GM window's commands (UIGMCmdWindow): "AddItem <id> <num>", "SetLevel <n>", "SetPetLevel <n>" (the pet in use),
        // "SetIdCard <id>", "PassAllMap"; also "chatlock <seconds>".
        static void GMCmd(Session session, PlayerData p, string cmd)
        {
            string[] words = cmd.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int n = 0, num;
            bool number = words.Length > 1 && int.TryParse(words[1], out n);
            string name = words.Length > 0 ? words[0] : "";
            PetData pet = p.Pets.FirstOrDefault(x => x.pet_id == p.PetId);
            if (name == "AddItem" && number && words.Length == 3 && int.TryParse(words[2], out num))
            {
                session.Send(AddItem(p, n, num));
            }
            else if (name == "SetLevel" && number && Program.Tables.character_stats.Find(n) != null)
            {
                p.Level = n;
                p.Exp = 0;
                session.Send(FrontData(p));
            }
            else if (name == "SetPetLevel" && number && pet != null && Program.Tables.pet_stats.Find(pet.pet_id * 1000 + n) != null)
            {
                pet.pet_level = n;
                pet.pet_exp = 0;
                session.Send(Pet(pet));
            }
            else if (name == "SetIdCard" && words.Length == 2)
            {
                // the notice that carries the ID card to the lobby
                p.IdCard = words[1];
                GC_BindPhoneNumber_Msg card = new GC_BindPhoneNumber_Msg();
                card.data.response_code = EResponseCode.Success;
                card.data.bind_phone_number = p.Phone;
                card.data.real_name = p.RealName;
                card.data.id_card_number = p.IdCard;
                session.Send(card);
            }
            else if (name == "PassAllMap")
            {
                Program.Tables.level.Foreach(level => PassMap(p, level.id));
                session.Send(PassMapList(p));
            }
            else if (name == "chatlock" && number)
            {
                p.ChatLockEnd = Now() + n;
            }
            else
            {
                session.Send(ResponseCode(name == "SetPetLevel" && pet == null ? EResponseCode.PetNotExists : EResponseCode.RequestParamInvalid));
            }
        }

        // Each player's long connection, at the gate or else the world (the console's GC_/WC_ notices).
        public static List<Session> Sessions()
        {
            return sPlayers.Values.Select(x => x.GateLong ?? x.WorldLong).Where(x => x != null).ToList();
        }

        // A passed map: bit <id % 32> of the pair keyed <id / 32> (as NetHallPassMapList reads it).
        public static void PassMap(PlayerData p, int mapLevelId)
        {
            IntKeyValuePair pair = p.PassedMaps.data.FirstOrDefault(x => x.key == mapLevelId / 32);
            if (pair == null)
            {
                pair = Pair(mapLevelId / 32, 0);
                p.PassedMaps.data.Add(pair);
            }
            pair.value = ProtocolHelper.Int32SetBit(pair.value, mapLevelId % 32);
        }

        // A fight's exp: past a level's need the player levels up, and each level reached gives its rewards (character_stats).
        public static void GiveExp(PlayerData p, int exp)
        {
            int level = p.Level;
            p.Exp += exp;
            p.Level = LevelUp(p.Level, ref p.Exp);
            for (int next = level + 1; next <= p.Level; next++)
            {
                foreach (KeyValuePair<string, StringVariable> item in Program.Tables.character_stats.Find(next).rewards.values)
                {
                    AddItem(p, int.Parse(item.Key), item.Value.intValue);
                }
            }
        }

        // Exp past the level's need (character_stats exp) is the next level's, up to the table's last level.
        public static int LevelUp(int level, ref int exp)
        {
            while (Program.Tables.character_stats.Find(level + 1) != null && exp >= Program.Tables.character_stats.Find(level).exp)
            {
                exp -= Program.Tables.character_stats.Find(level).exp;
                level++;
            }
            return level;
        }

        // ---- missions and achievements: the tables' goals against the progress kept for the player ----

        class Goal
        {
            public int Id;
            public string Type;
            public int Count;
            public int Point;
            public ConfigMaterialList Reward;
            public int FirstType;
            public int SubType;
        }

        static List<Goal> Missions()
        {
            List<Goal> goals = new List<Goal>();
            Program.Tables.mission.Foreach(x => goals.Add(new Goal { Id = x.mission_id, Type = x.target_type, Count = x.target_count, Point = x.mission_point, Reward = x.mission_reward_items }));
            return goals;
        }

        static List<Goal> Achievements()
        {
            List<Goal> goals = new List<Goal>();
            Program.Tables.achievement.Foreach(x => goals.Add(new Goal { Id = x.achievement_id, Type = x.target_type, Count = x.target_count,
                Point = x.achievement_point, Reward = x.achievement_reward_items, FirstType = x.first_type_id, SubType = x.secondary_type_id }));
            return goals;
        }

        // The player's count of a goal's target type (the level is the player's own).
        static int Progress(PlayerData p, string type)
        {
            int count;
            p.Progress.TryGetValue(type, out count);
            return type == "PlayerLevel" ? p.Level : count;
        }

        static void FillGoals(PlayerData p, IEnumerable<Goal> goals, List<int> picked, List<IntKeyValuePair> ongoing, List<int> zero, List<int> done, List<int> closed)
        {
            foreach (Goal g in goals)
            {
                int count = Progress(p, g.Type);
                if (picked.Contains(g.Id))
                {
                    closed.Add(g.Id);
                }
                else if (count >= g.Count)
                {
                    done.Add(g.Id);
                }
                else if (count > 0)
                {
                    ongoing.Add(Pair(g.Id, count));
                }
                else
                {
                    zero.Add(g.Id);
                }
            }
        }

        static GC_NoticeMissionList_Msg MissionList(PlayerData p)
        {
            GC_NoticeMissionList_Msg msg = new GC_NoticeMissionList_Msg();
            MissionList m = msg.data;
            FillGoals(p, Missions(), p.PickedMissions, m.ongoing_normal_list, m.ongoing_zero_list, m.done_list, m.closed_list);
            return msg;
        }

        // A done goal's reward (id 0: every done one's): its items and points, once.
        static EResponseCode PickGoal(Session session, PlayerData p, List<Goal> goals, List<int> picked, int id, bool mission, ref int points)
        {
            List<Goal> pick = goals.Where(g => id == 0 ? !picked.Contains(g.Id) && Progress(p, g.Type) >= g.Count : g.Id == id).ToList();
            if (pick.Count == 0)
            {
                return id == 0 ? EResponseCode.NoMoreDoneMission : mission ? EResponseCode.MissionNotExists : EResponseCode.AchievementNotExists;
            }
            if (picked.Contains(pick[0].Id))
            {
                return mission ? EResponseCode.MissionAlreadyPicked : EResponseCode.AchievementAlreadyPicked;
            }
            if (Progress(p, pick[0].Type) < pick[0].Count)
            {
                return mission ? EResponseCode.MissionNotComplete : EResponseCode.AchievementNotComplete;
            }
            foreach (Goal g in pick)
            {
                picked.Add(g.Id);
                points += g.Point;
                foreach (ConfigMaterial item in g.Reward.values)
                {
                    Deliver(session, p, item.itemID, item.itemCount);
                }
            }
            return EResponseCode.Success;
        }

        // A point box (mission_point / achievement_point <id>, needing <min> points): its reward once, its bit set.
        static EResponseCode PickBox(Session session, PlayerData p, int id, int min, ConfigMaterialList reward, int points, ref int bits, bool mission)
        {
            if (reward == null)
            {
                return mission ? EResponseCode.MissionPointIdNotExists : EResponseCode.AchievementPointIdNotExists;
            }
            if (ProtocolHelper.Int32TestBit(bits, id))
            {
                return mission ? EResponseCode.MissionPointAlreadyPicked : EResponseCode.AchievementPointAlreadyPicked;
            }
            if (points < min)
            {
                return mission ? EResponseCode.MissionPointNotEnough : EResponseCode.AchievementPointNotEnough;
            }
            bits = ProtocolHelper.Int32SetBit(bits, id);
            foreach (ConfigMaterial item in reward.values)
            {
                Deliver(session, p, item.itemID, item.itemCount);
            }
            return EResponseCode.Success;
        }

        static GC_NoticePlayerMissionPoint_Msg MissionPoint(PlayerData p)
        {
            GC_NoticePlayerMissionPoint_Msg msg = new GC_NoticePlayerMissionPoint_Msg();
            msg.data.total_mission_point = p.MissionPoint;
            msg.data.prize_mission_bitset = p.MissionPointBits;
            return msg;
        }

        static GC_NoticePlayerAchievementPoint_Msg AchievementPoint(PlayerData p)
        {
            GC_NoticePlayerAchievementPoint_Msg msg = new GC_NoticePlayerAchievementPoint_Msg();
            msg.data.total_achievement_point = p.AchievementPoint;
            msg.data.prize_achievement_bitset = p.AchievementPointBits;
            return msg;
        }

        // A refusal's code, to be shown by the client.
        static void Refuse(Session session, EResponseCode code)
        {
            if (code != EResponseCode.Success)
            {
                session.Send(ResponseCode(code));
            }
        }

        // Items given or taken (also by a fight: drops, a level's reward, an NPC's goods), as the lobby pulls them.
        public static GC_NoticeItemUnit_Msg AddItem(PlayerData p, int itemId, int count)
        {
            int have;
            p.Items.TryGetValue(itemId, out have);
            p.Items[itemId] = Math.Max(0, have + count);
            if (itemId == 0)
            {
                p.Crystal = p.Items[itemId];
            }
            else if (itemId == 1)
            {
                p.Diamond = p.Items[itemId];
            }
            GC_NoticeItemUnit_Msg msg = new GC_NoticeItemUnit_Msg();
            msg.data = Unit(itemId, p.Items[itemId]);
            return msg;
        }

        static GC_NoticeMailSummaryList_Msg MailSummaries(PlayerData p)
        {
            GC_NoticeMailSummaryList_Msg msg = new GC_NoticeMailSummaryList_Msg();
            foreach (MailData mail in p.Mails)
            {
                MailSummary summary = new MailSummary();
                summary.mail_uid = mail.mail_uid;
                summary.mail_type = mail.mail_type;
                summary.mail_status = mail.mail_status;
                summary.mail_title = mail.mail_title;
                summary.expired_time = mail.expired_time;
                summary.have_attach = mail.mail_attach.Count > 0 ? 1 : 0;
                msg.data.data_array.Add(summary);
            }
            return msg;
        }

        static GC_NoticeMailData_Msg Mail(MailData mail)
        {
            GC_NoticeMailData_Msg msg = new GC_NoticeMailData_Msg();
            msg.data.mail_uid = mail.mail_uid;
            msg.data.mail_type = mail.mail_type;
            msg.data.mail_status = mail.mail_status;
            msg.data.mail_title = mail.mail_title;
            msg.data.mail_content = mail.mail_content;
            msg.data.mail_attach.AddRange(mail.mail_attach);
            msg.data.expired_time = mail.expired_time;
            return msg;
        }

        static GC_NoticeFriendApplyList_Msg FriendApplies(PlayerData p)
        {
            GC_NoticeFriendApplyList_Msg msg = new GC_NoticeFriendApplyList_Msg();
            foreach (int id in p.FriendApplies)
            {
                FriendApplyRecord record = new FriendApplyRecord();
                record.player_info = InfoCard(Find(id));
                msg.data.data_array.Add(record);
            }
            return msg;
        }

        static GC_NoticeFriendInfoPage_Msg FriendPage(PlayerData p)
        {
            GC_NoticeFriendInfoPage_Msg msg = new GC_NoticeFriendInfoPage_Msg();
            msg.data.page_count = 1;
            foreach (int id in p.Friends)
            {
                PlayerData friend = Find(id);
                FriendInfo info = new FriendInfo();
                info.user_id = friend.UserId;
                info.nick_name = friend.Nick;
                info.avatar_id = friend.AvatarId;
                info.player_level = friend.Level;
                msg.data.data_array.Add(info);
            }
            return msg;
        }

        static PlayerInfoCard InfoCard(PlayerData p)
        {
            PlayerInfoCard card = new PlayerInfoCard();
            card.user_id = p.UserId;
            card.nick_name = p.Nick;
            card.avatar_id = p.AvatarId;
            card.player_level = p.Level;
            return card;
        }

        static TeamMemberData Member(PlayerData p)
        {
            TeamMemberData member = new TeamMemberData();
            member.user_id = p.UserId;
            member.nick_name = p.Nick;
            member.avatar_id = p.AvatarId;
            member.player_level = p.Level;
            member.skin_id = p.SkinId;
            member.team_member_state = ETeamMemberState.Standby;
            return member;
        }

        static GC_NoticeTeamBaseInfo_Msg BaseInfo(Team team)
        {
            GC_NoticeTeamBaseInfo_Msg msg = new GC_NoticeTeamBaseInfo_Msg();
            msg.data.team_id = team.Id;
            msg.data.map_level_id = team.MapLevelId;
            msg.data.captain_user_id = team.Captain;
            return msg;
        }

        static GC_JoinTeam_Msg Joined(PlayerData p)
        {
            GC_JoinTeam_Msg msg = new GC_JoinTeam_Msg();
            msg.data = Member(p);
            return msg;
        }

        static GC_NoticeResponseCode_Msg ResponseCode(EResponseCode code)
        {
            GC_NoticeResponseCode_Msg msg = new GC_NoticeResponseCode_Msg();
            msg.data = code;
            return msg;
        }

        static ItemUnit Unit(int id, int num)
        {
            ItemUnit unit = new ItemUnit();
            unit.item_id = id;
            unit.item_num = num;
            return unit;
        }

        static IntKeyValuePair Pair(int key, int value)
        {
            IntKeyValuePair pair = new IntKeyValuePair();
            pair.key = key;
            pair.value = value;
            return pair;
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
