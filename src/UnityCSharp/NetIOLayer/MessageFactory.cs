/*
 * Maps integer message ids to concrete message types across a message's lifetime.
 * AllocateMessageById turns an id into a new instance by calling that type's static
 * AllocateMessage. RecycleMessage reads the id back from msg.msg_id and passes the instance to the
 * same type's static RecycleMessage. The class holds no fields or shared state, so the two methods
 * can be called in any order and from any number of callers; their only link is the id-to-type
 * pairing, which has to be kept identical in both switches. An id missing from the first switch
 * logs a line and yields null, while an id missing from the second switch is skipped without any
 * output.
 */
using Google.Protobuf;

using System;


namespace NetIOLayer {
/// <summary>
/// Holds only two static methods and no instance or static fields, so nothing here has to be
/// created or set up before use. Any new message type needs two edits here: a case in
/// AllocateMessageById and a case with the same id and type in RecycleMessage. If only the first is
/// added, instances of the new type can be created but are passed over silently when recycled.
/// </summary>
public class MessageFactory {

    /// <summary>
    /// Picks the type purely by comparing nMsgId against constant case labels, then returns what
    /// that type's static AllocateMessage gives back, typed as Message. Any int is accepted,
    /// including zero and negative values, but only the listed ids produce an instance. For
    /// example, 4097 selects CG_Login_Request and 4104, which has no case, reaches the default
    /// branch and returns null. Callers therefore have to null-check the result before using it or
    /// passing it to RecycleMessage.
    /// </summary>
    public static Message AllocateMessageById( int nMsgId ) {
        // Starting from null is what makes an unmatched id return null: the default branch only
        // logs and never assigns, so this initial value is the one returned at the end of the
        // method.
        Message msg = null;
        // The ids are not in numeric order, and that has no effect on which branch runs, because
        // every label is a distinct constant and C# rejects duplicate labels at build time. This
        // also means one id can never be mapped to two types. When adding a case, search for the
        // id first, since a clash stops the build rather than picking one of the two.
        switch(nMsgId){
            // Ids 1 to 5 are the lowest listed group. Tracing AllocateMessageById(3): the switch
            // matches case 3, calls CS_ExchangeSecretKey_Cmd.AllocateMessage, stores the result in
            // msg, and the break jumps to the final return, so no other case is examined.
            case 1: {
                // Each case ends with break because C# does not allow control to fall from one
                // non-empty case into the next; the braces around each case only scope the block
                // and hold no local variables.
                msg = CS_HeartBeat_Ping.AllocateMessage();
                break;
            }
            case 2: {
                msg = SC_HeartBeat_Pong.AllocateMessage();
                break;
            }
            case 3: {
                msg = CS_ExchangeSecretKey_Cmd.AllocateMessage();
                break;
            }
            case 4: {
                msg = SC_ExchangeSecretKey_Msg.AllocateMessage();
                break;
            }
            case 5: {
                msg = GC_KickPlayerSession_Cmd.AllocateMessage();
                break;
            }
            // 4352 and 4353 are written ahead of the 4096 group even though they are numerically
            // larger. Moving them anywhere in the switch would not change the result for any id.
            case 4352: {
                msg = CG_DeviceEnter_Msg.AllocateMessage();
                break;
            }
            case 4353: {
                msg = CG_ActionPoint_Msg.AllocateMessage();
                break;
            }
            // 4608 and 4609 form their own pair; ids between 4354 and 4607 that are not listed,
            // such as 4400, fall through to the default branch and come back as null.
            case 4608: {
                msg = CS_VerifyAuth_Cmd.AllocateMessage();
                break;
            }
            case 4609: {
                msg = SC_VerifyAuth_Rst.AllocateMessage();
                break;
            }
            // The 4096 group is the largest block of non-combat ids and it has gaps: 4104, 4113,
            // 4115 and 4143 have no case here, so each of them logs "Invalid msg id:" followed by
            // the number and returns null.
            case 4096: {
                msg = CG_ClearEnterCopyMapToken_Cmd.AllocateMessage();
                break;
            }
            case 4097: {
                msg = CG_Login_Request.AllocateMessage();
                break;
            }
            case 4099: {
                msg = GC_Login_Response.AllocateMessage();
                break;
            }
            // 4111 is placed between 4099 and 4100 rather than after 4110. In RecycleMessage the
            // same id appears after 4110, which is fine because only the id-to-type pairing has to
            // match between the two switches, not the order.
            case 4111: {
                msg = GC_ADTransform_Msg.AllocateMessage();
                break;
            }
            case 4100: {
                msg = CG_PullPlayerFrontData_Cmd.AllocateMessage();
                break;
            }
            case 4101: {
                msg = GC_NoticePlayerFrontData_Msg.AllocateMessage();
                break;
            }
            case 4102: {
                msg = CG_GMCmd_Msg.AllocateMessage();
                break;
            }
            case 4103: {
                msg = CG_PullPassMapList_Cmd.AllocateMessage();
                break;
            }
            // 4098 appears after 4103 here but between 4097 and 4099 in RecycleMessage. Both
            // switches still send 4098 to GC_NoticePassMapList_Msg, which is the property that has
            // to hold.
            case 4098: {
                msg = GC_NoticePassMapList_Msg.AllocateMessage();
                break;
            }
            // 4149 is written in the middle of the 41xx run rather than near 4148 or 4150; its
            // position has no effect on lookup.
            case 4149: {
                msg = GC_NoticeMapArchiveList_Msg.AllocateMessage();
                break;
            }
            case 4105: {
                msg = CG_SetCtrlSkin_Cmd.AllocateMessage();
                break;
            }
            case 4106: {
                msg = GC_SetCtrlSkin_Msg.AllocateMessage();
                break;
            }
            case 4107: {
                msg = CG_PullSkinList_Cmd.AllocateMessage();
                break;
            }
            case 4108: {
                msg = GC_NoticeSkinList_Msg.AllocateMessage();
                break;
            }
            case 4109: {
                msg = CG_PullItemList_Cmd.AllocateMessage();
                break;
            }
            case 4110: {
                msg = GC_NoticeItemList_Msg.AllocateMessage();
                break;
            }
            // 4112 is followed directly by 4114, so AllocateMessageById(4113) finds no label and
            // returns null after logging. The same happens for 4115 between 4114 and 4116.
            case 4112: {
                msg = CG_LevelUpSkill_Cmd.AllocateMessage();
                break;
            }
            case 4114: {
                msg = CG_LevelUpEquip_Cmd.AllocateMessage();
                break;
            }
            case 4116: {
                msg = CG_PullShopList_Cmd.AllocateMessage();
                break;
            }
            case 4117: {
                msg = GC_NoticeShopList_Msg.AllocateMessage();
                break;
            }
            // 4145 sits between 4117 and 4118 in this switch and between 4111 and 4112 in
            // RecycleMessage; both map it to GC_NoticeShopUnit_Msg.
            case 4145: {
                msg = GC_NoticeShopUnit_Msg.AllocateMessage();
                break;
            }
            case 4118: {
                msg = CG_BuyGoods_Cmd.AllocateMessage();
                break;
            }
            case 4119: {
                msg = GC_BuyGoods_Msg.AllocateMessage();
                break;
            }
            case 4120: {
                msg = CG_PassGuidePoint_Msg.AllocateMessage();
                break;
            }
            case 4121: {
                msg = CG_PullMainUIData_Cmd.AllocateMessage();
                break;
            }
            case 4122: {
                msg = CG_PullAvatarList_Cmd.AllocateMessage();
                break;
            }
            case 4123: {
                msg = GC_NoticeAvatarList_Msg.AllocateMessage();
                break;
            }
            case 4124: {
                msg = CG_SetAvatar_Cmd.AllocateMessage();
                break;
            }
            case 4125: {
                msg = GC_SetAvatar_Msg.AllocateMessage();
                break;
            }
            case 4126: {
                msg = CG_PullPlayerDataCard_Cmd.AllocateMessage();
                break;
            }
            case 4127: {
                msg = GC_NoticePlayerDataCard_Msg.AllocateMessage();
                break;
            }
            case 4128: {
                msg = CG_SetNickName_Cmd.AllocateMessage();
                break;
            }
            case 4129: {
                msg = GC_SetNickName_Msg.AllocateMessage();
                break;
            }
            case 4130: {
                msg = GC_NoticeMainUIDataEnd_Msg.AllocateMessage();
                break;
            }
            case 4131: {
                msg = GC_PopupObtainItemList_Msg.AllocateMessage();
                break;
            }
            case 4132: {
                msg = GC_NoticeItemUnit_Msg.AllocateMessage();
                break;
            }
            case 4133: {
                msg = CG_ReportOnline_Msg.AllocateMessage();
                break;
            }
            // 4146 is listed between 4133 and 4134 instead of near 4145 or 4147; placement does
            // not change matching.
            case 4146: {
                msg = GC_NoticeServerUTCTime_Msg.AllocateMessage();
                break;
            }
            case 4134: {
                msg = GC_AddictionPreventionKickPlayer_Msg.AllocateMessage();
                break;
            }
            case 4135: {
                msg = CG_PullPetList_Cmd.AllocateMessage();
                break;
            }
            case 4136: {
                msg = GC_NoticePetList_Msg.AllocateMessage();
                break;
            }
            case 4137: {
                msg = GC_NoticePetData_Msg.AllocateMessage();
                break;
            }
            case 4138: {
                msg = CG_SetCtrlPet_Cmd.AllocateMessage();
                break;
            }
            case 4139: {
                msg = GC_SetCtrlPet_Msg.AllocateMessage();
                break;
            }
            case 4140: {
                msg = CG_SetPetNick_Cmd.AllocateMessage();
                break;
            }
            case 4141: {
                msg = GC_SetPetNick_Msg.AllocateMessage();
                break;
            }
            // 4148 comes after 4141 and before 4142, and 4143 is absent from both switches, so a
            // message with that id can neither be allocated nor recycled through this class.
            case 4148: {
                msg = CG_FeedPetExpItem_Cmd.AllocateMessage();
                break;
            }
            case 4142: {
                msg = CG_DailySign_Cmd.AllocateMessage();
                break;
            }
            case 4144: {
                msg = GC_NoticeRoleInfo_Msg.AllocateMessage();
                break;
            }
            // 4147 is one of the ids whose type name carries a response-code wording; the switch
            // treats it exactly like every other case and applies no special handling.
            case 4147: {
                msg = GC_NoticeResponseCode_Msg.AllocateMessage();
                break;
            }
            case 4150: {
                msg = GC_NoticeRedPointGroup_Msg.AllocateMessage();
                break;
            }
            case 4151: {
                msg = CG_ShopWatchADReward_Cmd.AllocateMessage();
                break;
            }
            case 4152: {
                msg = CG_PullPublicBitset_Cmd.AllocateMessage();
                break;
            }
            case 4153: {
                msg = GC_NoticePublicBitset_Msg.AllocateMessage();
                break;
            }
            // 4154 is the highest id in the 4096 group; anything from 4155 up to 7935 that is not
            // listed below reaches the default branch.
            case 4154: {
                msg = CG_PlayerFeedback_Cmd.AllocateMessage();
                break;
            }
            // The next group starts at 7936 and then jumps to 7954, so 7937 through 7953 and also
            // 7957 return null after the log line.
            case 7936: {
                msg = CG_PlayerEnterMatch_Cmd.AllocateMessage();
                break;
            }
            case 7954: {
                msg = GC_PlayerEnterMatch_Success.AllocateMessage();
                break;
            }
            case 7955: {
                msg = CG_PlayerExitMatch_Cmd.AllocateMessage();
                break;
            }
            case 7956: {
                msg = GC_PlayerExitMatch_Msg.AllocateMessage();
                break;
            }
            // 7958 is the last id of this short group; 7959 up to 8191 have no cases in either
            // switch.
            case 7958: {
                msg = GC_NoticeEnterCopyMapToken_Msg.AllocateMessage();
                break;
            }
            // 8192 opens the largest block, whose listed ids run up to 8357. Within it, 8202 is
            // missing, so AllocateMessageById(8202) logs and returns null while 8201 and 8203 both
            // resolve.
            case 8192: {
                msg = CF_PVP_EnterCopyMap_Cmd.AllocateMessage();
                break;
            }
            case 8193: {
                msg = FC_PVP_EnterCopyMap_Msg.AllocateMessage();
                break;
            }
            case 8194: {
                msg = CF_PVP_ExitCopyMap_Cmd.AllocateMessage();
                break;
            }
            case 8195: {
                msg = FC_PVP_ExitCopyMap_Msg.AllocateMessage();
                break;
            }
            case 8196: {
                msg = CF_PVP_PlayerIsReady_Msg.AllocateMessage();
                break;
            }
            case 8197: {
                msg = FC_PVP_CopyIsReady_Msg.AllocateMessage();
                break;
            }
            case 8198: {
                msg = FC_PVP_NoticeActorData_Msg.AllocateMessage();
                break;
            }
            case 8199: {
                msg = FC_PVP_DestroyActor_Msg.AllocateMessage();
                break;
            }
            case 8200: {
                msg = FC_PVP_ReplaceLogin_Msg.AllocateMessage();
                break;
            }
            case 8201: {
                msg = FC_PVP_EnforceSetActorPosition_Msg.AllocateMessage();
                break;
            }
            // 8203 directly follows 8201 in the listing; 8202 is the gap noted above and has no
            // case in RecycleMessage either.
            case 8203: {
                msg = CF_PVP_SyncActorMove_Cmd.AllocateMessage();
                break;
            }
            case 8204: {
                msg = FC_PVP_SyncActorMove_Msg.AllocateMessage();
                break;
            }
            case 8205: {
                msg = FC_PVP_AddBuffInst_Msg.AllocateMessage();
                break;
            }
            case 8206: {
                msg = FC_PVP_RemoveBuffInst_Msg.AllocateMessage();
                break;
            }
            case 8207: {
                msg = FC_PVP_SyncBuffInstLayer_Msg.AllocateMessage();
                break;
            }
            case 8208: {
                msg = CF_PVP_SyncSkillBegin_Cmd.AllocateMessage();
                break;
            }
            case 8209: {
                msg = FC_PVP_SyncSkillBegin_Msg.AllocateMessage();
                break;
            }
            case 8210: {
                msg = CF_PVP_SyncSkillEnd_Cmd.AllocateMessage();
                break;
            }
            case 8211: {
                msg = FC_PVP_SyncSkillEnd_Msg.AllocateMessage();
                break;
            }
            // 8212 and 8213 both name types ending in _Cmd, and 8214 follows; the suffix plays no
            // part in dispatch, only the numeric label does.
            case 8212: {
                msg = CF_PVP_SyncSkillHitTarget_Cmd.AllocateMessage();
                break;
            }
            case 8213: {
                msg = CF_PVP_SyncActorStop_Cmd.AllocateMessage();
                break;
            }
            case 8214: {
                msg = FC_PVP_SyncActorStop_Msg.AllocateMessage();
                break;
            }
            // After 8214 the next listed id is 8224, leaving 8215 to 8223 without cases. 8224 and
            // 8225 are a consecutive pair.
            case 8224: {
                msg = FC_PVP_ActorCurHP_Msg.AllocateMessage();
                break;
            }
            case 8225: {
                msg = FC_PVP_ActorMaxHP_Msg.AllocateMessage();
                break;
            }
            // 8244 names a type whose name lacks the PVP part that most of its neighbours carry;
            // the switch does not look at names, so it is handled like any other id in this block.
            case 8244: {
                msg = CF_GMCmd_Msg.AllocateMessage();
                break;
            }
            // 8256 to 8260 are consecutive. 8261 is written further down after 8264, and 8263 and
            // 8265 have no case, so those two ids end in the default branch.
            case 8256: {
                msg = FC_PVP_AIAttach_Cmd.AllocateMessage();
                break;
            }
            case 8257: {
                msg = FC_PVP_AIDetach_Cmd.AllocateMessage();
                break;
            }
            case 8258: {
                msg = FC_PVP_AIMoveToPos_Cmd.AllocateMessage();
                break;
            }
            case 8259: {
                msg = FC_PVP_AIStartAlertTarget_Cmd.AllocateMessage();
                break;
            }
            case 8260: {
                msg = FC_PVP_AIStopAlertTarget_Cmd.AllocateMessage();
                break;
            }
            case 8262: {
                msg = FC_PVP_FinalRewardUI_Msg.AllocateMessage();
                break;
            }
            case 8264: {
                msg = FC_PVP_HatchMonsterProgress_Msg.AllocateMessage();
                break;
            }
            // 8261 is listed after 8262 and 8264 instead of in numeric order; RecycleMessage uses
            // the same placement, and the id-to-type pairing matches in both.
            case 8261: {
                msg = FC_PVP_NoticeFullItemList_Msg.AllocateMessage();
                break;
            }
            case 8266: {
                msg = FC_PVP_NoticeItemUnit_Msg.AllocateMessage();
                break;
            }
            // 8267 to 8275 run without gaps in this switch.
            case 8267: {
                msg = FC_PVP_AIStopMove_Cmd.AllocateMessage();
                break;
            }
            case 8268: {
                msg = CF_PVP_RunBuyRelive_Cmd.AllocateMessage();
                break;
            }
            case 8269: {
                msg = FC_PVP_BeakBack_Msg.AllocateMessage();
                break;
            }
            case 8270: {
                msg = CF_PVP_SummonMonster_Cmd.AllocateMessage();
                break;
            }
            case 8271: {
                msg = CF_PVP_ReportVisibilityActor_Msg.AllocateMessage();
                break;
            }
            case 8272: {
                msg = CF_PVP_PauseFight_Cmd.AllocateMessage();
                break;
            }
            case 8273: {
                msg = FC_PVP_PauseFight_Msg.AllocateMessage();
                break;
            }
            case 8274: {
                msg = CF_PVP_ResumeFight_Cmd.AllocateMessage();
                break;
            }
            case 8275: {
                msg = FC_PVP_ResumeFight_Msg.AllocateMessage();
                break;
            }
            // 8288 stands alone; 8289 is not listed, so it logs and returns null, while 8290 to
            // 8293 are consecutive.
            case 8288: {
                msg = FC_PVP_NoticeRewardPlayerExp_Msg.AllocateMessage();
                break;
            }
            case 8290: {
                msg = FC_PVP_GroundItemFlyToActor_Cmd.AllocateMessage();
                break;
            }
            case 8291: {
                msg = FC_PVP_ClearGroundItemList_Msg.AllocateMessage();
                break;
            }
            case 8292: {
                msg = FC_PVP_ActorAddEnemyCamp_Msg.AllocateMessage();
                break;
            }
            case 8293: {
                msg = FC_PVP_NoticeGroundItemSummary_Msg.AllocateMessage();
                break;
            }
            // 8304 and 8305 form a pair; the 8241 to 8243 cases that follow are numerically lower
            // but written after them, which has no effect on lookup.
            case 8304: {
                msg = FC_PVP_NoticeTransferPortInfo_Msg.AllocateMessage();
                break;
            }
            case 8305: {
                msg = CF_PVP_ActorTouchTransferPort_Msg.AllocateMessage();
                break;
            }
            // 8241, 8242 and 8243 are placed after 8305 even though they fall between 8225 and
            // 8244 numerically.
            case 8241: {
                msg = FC_PVP_SwitchMapScene_Msg.AllocateMessage();
                break;
            }
            case 8242: {
                msg = FC_PVP_NoticeSceneRewardBuffList_Msg.AllocateMessage();
                break;
            }
            case 8243: {
                msg = CF_PVP_ChoseSceneRewardBuffId_Msg.AllocateMessage();
                break;
            }
            // 8320 is isolated; ids 8306 to 8319 and 8321 to 8335 have no cases.
            case 8320: {
                msg = FC_PVP_NoticeActorPositionList_Msg.AllocateMessage();
                break;
            }
            // 8336 to 8341 are consecutive, then 8342 is skipped, so AllocateMessageById(8342)
            // returns null after printing "Invalid msg id:8342".
            case 8336: {
                msg = FC_PVP_NoticeFightMaxLeftSeconds_Msg.AllocateMessage();
                break;
            }
            case 8337: {
                msg = FC_PVP_ClearSkillCD_Msg.AllocateMessage();
                break;
            }
            case 8338: {
                msg = FC_PVP_NoticeActorNextRandIndex_Msg.AllocateMessage();
                break;
            }
            case 8339: {
                msg = FC_PVP_PullClose_Msg.AllocateMessage();
                break;
            }
            case 8340: {
                msg = FC_PVP_NoticeResponseCode_Msg.AllocateMessage();
                break;
            }
            case 8341: {
                msg = CF_PVP_ActorTouchJumpPoint_Cmd.AllocateMessage();
                break;
            }
            // From 8343 the run is unbroken up to 8357, the last id of this block.
            case 8343: {
                msg = FC_PVP_NPCActivation_Msg.AllocateMessage();
                break;
            }
            case 8344: {
                msg = CF_PVP_NPCInteractive_Cmd.AllocateMessage();
                break;
            }
            case 8345: {
                msg = FC_PVP_NPCInteractive_Msg.AllocateMessage();
                break;
            }
            case 8346: {
                msg = FC_PVP_DoneSacrificeHouse_Msg.AllocateMessage();
                break;
            }
            case 8347: {
                msg = CF_PVP_PullNPCSellItemList_Msg.AllocateMessage();
                break;
            }
            case 8348: {
                msg = FC_PVP_NoticeNPCSellItemList_Msg.AllocateMessage();
                break;
            }
            case 8349: {
                msg = FC_PVP_NoticeGearState_Msg.AllocateMessage();
                break;
            }
            case 8350: {
                msg = FC_PVP_NoticeNPCInteractiveAttribute_Msg.AllocateMessage();
                break;
            }
            case 8351: {
                msg = FC_PVP_SlowDownPlay_Msg.AllocateMessage();
                break;
            }
            case 8352: {
                msg = FC_PVP_NoticeHighPressWave_Msg.AllocateMessage();
                break;
            }
            case 8353: {
                msg = CF_PVP_PullCopyMapDebugInfo_Cmd.AllocateMessage();
                break;
            }
            case 8354: {
                msg = FC_PVP_NoticeCopyMapDebugInfo_Msg.AllocateMessage();
                break;
            }
            case 8355: {
                msg = CF_PVP_SaveAndExit_Msg.AllocateMessage();
                break;
            }
            case 8356: {
                msg = FC_PVP_NoticeSaveAndExitPoint_Msg.AllocateMessage();
                break;
            }
            // 8357 is the highest id in the 8192 block; the next listed case jumps to 10240.
            case 8357: {
                msg = CF_PVP_StartWatchADWhenDead_Msg.AllocateMessage();
                break;
            }
            // The 10240 group is written before the 8448 group even though it is numerically
            // higher; placement has no effect on matching.
            case 10240: {
                msg = CG_Pay_CreateOrder_Cmd.AllocateMessage();
                break;
            }
            case 10241: {
                msg = GC_Pay_CreateOrder_Msg.AllocateMessage();
                break;
            }
            case 10242: {
                msg = CG_Pay_PollOrder_Cmd.AllocateMessage();
                break;
            }
            case 10243: {
                msg = GC_Pay_PollOrder_Msg.AllocateMessage();
                break;
            }
            // 8448 to 8453 are consecutive, followed by the pair 8464 and 8465; ids 8454 to 8463
            // are unlisted.
            case 8448: {
                msg = CG_SendSMS_Cmd.AllocateMessage();
                break;
            }
            case 8449: {
                msg = GC_SendSMS_Msg.AllocateMessage();
                break;
            }
            case 8450: {
                msg = CG_BindPhoneNumber_Cmd.AllocateMessage();
                break;
            }
            case 8451: {
                msg = GC_BindPhoneNumber_Msg.AllocateMessage();
                break;
            }
            case 8452: {
                msg = CG_GetUserToken_Cmd.AllocateMessage();
                break;
            }
            case 8453: {
                msg = GC_GetUserToken_Msg.AllocateMessage();
                break;
            }
            case 8464: {
                msg = CG_UseGiftCode_Cmd.AllocateMessage();
                break;
            }
            case 8465: {
                msg = GC_UseGiftCode_Msg.AllocateMessage();
                break;
            }
            // 8705 to 8708 run together, 8709 is missing, and 8710 and 8711 follow.
            // AllocateMessageById(8709) therefore takes the default branch.
            case 8705: {
                msg = CG_PullMailSummaryList_Cmd.AllocateMessage();
                break;
            }
            case 8706: {
                msg = GC_NoticeMailSummaryList_Msg.AllocateMessage();
                break;
            }
            case 8707: {
                msg = CG_PullMailData_Cmd.AllocateMessage();
                break;
            }
            case 8708: {
                msg = GC_NoticeMailData_Msg.AllocateMessage();
                break;
            }
            case 8710: {
                msg = CG_PickUpMailAttach_Cmd.AllocateMessage();
                break;
            }
            case 8711: {
                msg = CG_DeleteMail_Cmd.AllocateMessage();
                break;
            }
            // 8961 to 8965 are consecutive with no gaps in either switch.
            case 8961: {
                msg = CG_PullMissionList_Cmd.AllocateMessage();
                break;
            }
            case 8962: {
                msg = GC_NoticeMissionList_Msg.AllocateMessage();
                break;
            }
            case 8963: {
                msg = CG_PickMissionItemReward_Cmd.AllocateMessage();
                break;
            }
            case 8964: {
                msg = CG_PickMissionPointReward_Cmd.AllocateMessage();
                break;
            }
            case 8965: {
                msg = GC_NoticePlayerMissionPoint_Msg.AllocateMessage();
                break;
            }
            // 9217 to 9221 are consecutive; 9222 is skipped, and 9223 to 9225 follow, so 9222
            // returns null.
            case 9217: {
                msg = CG_PullAchievementList_Cmd.AllocateMessage();
                break;
            }
            case 9218: {
                msg = GC_NoticeAchievementList_Msg.AllocateMessage();
                break;
            }
            case 9219: {
                msg = CG_PickAchievementItemReward_Cmd.AllocateMessage();
                break;
            }
            case 9220: {
                msg = CG_PickAchievementPointReward_Cmd.AllocateMessage();
                break;
            }
            case 9221: {
                msg = GC_NoticePlayerAchievementPoint_Msg.AllocateMessage();
                break;
            }
            case 9223: {
                msg = GC_NoticeDoneAchievementItem_Msg.AllocateMessage();
                break;
            }
            case 9224: {
                msg = CG_PullAchievementProgress_Cmd.AllocateMessage();
                break;
            }
            case 9225: {
                msg = GC_NoticeAchievementProgress_Msg.AllocateMessage();
                break;
            }
            // 9344 and 9345 are a pair with no other ids around them in either switch.
            case 9344: {
                msg = CG_PickTowerDailyPrize_Cmd.AllocateMessage();
                break;
            }
            case 9345: {
                msg = CG_SkipTowerLevel_Cmd.AllocateMessage();
                break;
            }
            // 9472 to 9482 form an unbroken run.
            case 9472: {
                msg = CG_QueryPlayerInfo_Cmd.AllocateMessage();
                break;
            }
            case 9473: {
                msg = GC_NoticePlayerInfoCard_Msg.AllocateMessage();
                break;
            }
            case 9474: {
                msg = CG_RaiseFriendApplyRecord_Cmd.AllocateMessage();
                break;
            }
            case 9475: {
                msg = CG_PullFriendApplyList_Cmd.AllocateMessage();
                break;
            }
            case 9476: {
                msg = GC_NoticeFriendApplyList_Msg.AllocateMessage();
                break;
            }
            case 9477: {
                msg = CG_CloseFriendApply_Cmd.AllocateMessage();
                break;
            }
            case 9478: {
                msg = CG_PullFriendList_Cmd.AllocateMessage();
                break;
            }
            case 9479: {
                msg = GC_NoticeFriendInfoPage_Msg.AllocateMessage();
                break;
            }
            case 9480: {
                msg = CG_DeleteFriendRecord_Cmd.AllocateMessage();
                break;
            }
            case 9481: {
                msg = CG_PullRecommendFriendList_Cmd.AllocateMessage();
                break;
            }
            case 9482: {
                msg = GC_NoticeRecommendFriendList_Msg.AllocateMessage();
                break;
            }
            // 9728 is listed and 9730 follows with 9729 missing, so 9729 logs and returns null.
            // The two cases name types with different prefixes, CG_ and CF_, but the switch treats
            // them alike.
            case 9728: {
                msg = CG_ReportIllegalPlayer_Cmd.AllocateMessage();
                break;
            }
            case 9730: {
                msg = CF_ReportIllegalPlayer_Cmd.AllocateMessage();
                break;
            }
            // 9986 to 9991 are consecutive; 9984 and 9985 are not listed. This run mixes CW_, WC_,
            // FC_ and CF_ prefixes, so the prefix of a type name does not tell which group of ids
            // it belongs to.
            case 9986: {
                msg = CW_SendChat_Cmd.AllocateMessage();
                break;
            }
            case 9987: {
                msg = WC_NoticeChat_Msg.AllocateMessage();
                break;
            }
            case 9988: {
                msg = WC_NoticeResponseCode_Msg.AllocateMessage();
                break;
            }
            case 9989: {
                msg = CW_PullChatList_Cmd.AllocateMessage();
                break;
            }
            case 9990: {
                msg = FC_NoticeChat_Msg.AllocateMessage();
                break;
            }
            case 9991: {
                msg = CF_SendChat_Cmd.AllocateMessage();
                break;
            }
            // 10496 starts the last group. It is not in numeric order: 10504 is written before
            // 10499, 10518 sits after 10502, and 10505 and 10506 are swapped, none of which
            // changes which type an id selects.
            case 10496: {
                msg = CG_CreateTeam_Cmd.AllocateMessage();
                break;
            }
            case 10497: {
                msg = GC_CreateTeam_Rst.AllocateMessage();
                break;
            }
            case 10498: {
                msg = CG_JoinTeam_Cmd.AllocateMessage();
                break;
            }
            // 10503 is absent from both switches, so it is the one id between 10496 and 10518 that
            // returns null here.
            case 10504: {
                msg = GC_JoinTeam_Rst.AllocateMessage();
                break;
            }
            case 10499: {
                msg = GC_JoinTeam_Msg.AllocateMessage();
                break;
            }
            case 10500: {
                msg = CG_LeaveTeam_Cmd.AllocateMessage();
                break;
            }
            case 10501: {
                msg = GC_LeaveTeam_Msg.AllocateMessage();
                break;
            }
            case 10502: {
                msg = CG_SetTeamReady_Cmd.AllocateMessage();
                break;
            }
            // 10518 is the highest id in the whole switch; every larger value reaches the default
            // branch.
            case 10518: {
                msg = GC_SetTeamReady_Failed.AllocateMessage();
                break;
            }
            case 10506: {
                msg = CG_PullTeamData_Cmd.AllocateMessage();
                break;
            }
            case 10505: {
                msg = GC_PullTeamData_Rst.AllocateMessage();
                break;
            }
            case 10507: {
                msg = GC_NoticeTeamBaseInfo_Msg.AllocateMessage();
                break;
            }
            case 10508: {
                msg = GC_NoticeTeamMemberState_Msg.AllocateMessage();
                break;
            }
            case 10509: {
                msg = CG_SendTeamChat_Cmd.AllocateMessage();
                break;
            }
            case 10510: {
                msg = GC_NoticeTeamChat_Msg.AllocateMessage();
                break;
            }
            // 10517 is written before 10511; RecycleMessage places these cases the same way and
            // maps them to the same types.
            case 10517: {
                msg = CG_SetTeamMemberSkill_Cmd.AllocateMessage();
                break;
            }
            case 10511: {
                msg = GC_NoticeTeamMemberSkill_Msg.AllocateMessage();
                break;
            }
            case 10512: {
                msg = GC_NoticeTeamMemberSkin_Msg.AllocateMessage();
                break;
            }
            case 10513: {
                msg = CG_SwitchTeamCaptaion_Cmd.AllocateMessage();
                break;
            }
            case 10514: {
                msg = CG_SwitchTeamMapLevelId_Cmd.AllocateMessage();
                break;
            }
            case 10515: {
                msg = CG_KickTeamMember_Cmd.AllocateMessage();
                break;
            }
            // 10516 ends the explicit cases; any id not matched above, whether a gap such as 4104
            // or a value out of range such as 0, -1 or 20000, continues to the default branch.
            case 10516: {
                msg = GC_TeamMemberBeKicked_Cmd.AllocateMessage();
                break;
            }

            // The default branch only logs and leaves msg null, so the caller sees null rather
            // than an exception and decides what to do with it.
            default: {
                // The int is appended to the text by string concatenation, so 4104 prints "Invalid
                // msg id:4104" and -1 prints "Invalid msg id:-1", each on its own line of standard
                // output.
                Console.WriteLine("Invalid msg id:"+nMsgId);
                break;
            }
        }
        // This single return serves every path: a matched case returns the freshly allocated
        // instance, and the default returns the initial null.
        return msg;
    }

    /// <summary>
    /// The route is chosen from msg.msg_id, not from the runtime type of msg, so an instance whose
    /// msg_id does not match the id it was allocated with is handed to another type's
    /// RecycleMessage. Reading msg_id requires a non-null argument: a null msg, for example an
    /// unchecked result from AllocateMessageById, throws NullReferenceException on the switch line
    /// before any case runs. There is no return value and no error report.
    /// </summary>
    public static void RecycleMessage(Message msg) {
        // The value read here has to be one of the case ids below for anything to happen. Every id
        // that AllocateMessageById accepts also has a case here with the same type, and new
        // entries need to keep that pairing.
        switch(msg.msg_id){
            // Ids 1 to 5 come first, in the same order as in AllocateMessageById. A message with
            // msg_id 2 is passed to SC_HeartBeat_Pong.RecycleMessage and the break ends the
            // method.
            case 1: {
                // The message is passed as the base Message type; what the type-specific
                // RecycleMessage does with it happens outside this class.
                CS_HeartBeat_Ping.RecycleMessage(msg);
                break;
            }
            case 2: {
                SC_HeartBeat_Pong.RecycleMessage(msg);
                break;
            }
            case 3: {
                CS_ExchangeSecretKey_Cmd.RecycleMessage(msg);
                break;
            }
            case 4: {
                SC_ExchangeSecretKey_Msg.RecycleMessage(msg);
                break;
            }
            case 5: {
                GC_KickPlayerSession_Cmd.RecycleMessage(msg);
                break;
            }
            // 4352 and 4353 are again written ahead of the 4096 group; order here need not match
            // AllocateMessageById.
            case 4352: {
                CG_DeviceEnter_Msg.RecycleMessage(msg);
                break;
            }
            case 4353: {
                CG_ActionPoint_Msg.RecycleMessage(msg);
                break;
            }
            case 4608: {
                CS_VerifyAuth_Cmd.RecycleMessage(msg);
                break;
            }
            case 4609: {
                SC_VerifyAuth_Rst.RecycleMessage(msg);
                break;
            }
            // In this switch 4096 through 4099 appear in numeric order, unlike in
            // AllocateMessageById, where 4098 is written further down.
            case 4096: {
                CG_ClearEnterCopyMapToken_Cmd.RecycleMessage(msg);
                break;
            }
            case 4097: {
                CG_Login_Request.RecycleMessage(msg);
                break;
            }
            case 4098: {
                GC_NoticePassMapList_Msg.RecycleMessage(msg);
                break;
            }
            case 4099: {
                GC_Login_Response.RecycleMessage(msg);
                break;
            }
            // 4149 sits right after 4099 here; its neighbours differ between the two switches, and
            // only its type has to match.
            case 4149: {
                GC_NoticeMapArchiveList_Msg.RecycleMessage(msg);
                break;
            }
            case 4100: {
                CG_PullPlayerFrontData_Cmd.RecycleMessage(msg);
                break;
            }
            case 4101: {
                GC_NoticePlayerFrontData_Msg.RecycleMessage(msg);
                break;
            }
            case 4102: {
                CG_GMCmd_Msg.RecycleMessage(msg);
                break;
            }
            case 4103: {
                CG_PullPassMapList_Cmd.RecycleMessage(msg);
                break;
            }
            // 4104 is absent here too, so a message whose msg_id is 4104 falls through the switch
            // without any action and without a log line.
            case 4105: {
                CG_SetCtrlSkin_Cmd.RecycleMessage(msg);
                break;
            }
            case 4106: {
                GC_SetCtrlSkin_Msg.RecycleMessage(msg);
                break;
            }
            case 4107: {
                CG_PullSkinList_Cmd.RecycleMessage(msg);
                break;
            }
            case 4108: {
                GC_NoticeSkinList_Msg.RecycleMessage(msg);
                break;
            }
            case 4109: {
                CG_PullItemList_Cmd.RecycleMessage(msg);
                break;
            }
            case 4110: {
                GC_NoticeItemList_Msg.RecycleMessage(msg);
                break;
            }
            // 4111 is placed after 4110 here and 4145 straight after it, both in different spots
            // than in AllocateMessageById.
            case 4111: {
                GC_ADTransform_Msg.RecycleMessage(msg);
                break;
            }
            case 4145: {
                GC_NoticeShopUnit_Msg.RecycleMessage(msg);
                break;
            }
            // 4113 and 4115 are skipped, as in the allocation switch; messages carrying those ids
            // pass through untouched.
            case 4112: {
                CG_LevelUpSkill_Cmd.RecycleMessage(msg);
                break;
            }
            case 4114: {
                CG_LevelUpEquip_Cmd.RecycleMessage(msg);
                break;
            }
            case 4116: {
                CG_PullShopList_Cmd.RecycleMessage(msg);
                break;
            }
            case 4117: {
                GC_NoticeShopList_Msg.RecycleMessage(msg);
                break;
            }
            case 4118: {
                CG_BuyGoods_Cmd.RecycleMessage(msg);
                break;
            }
            case 4119: {
                GC_BuyGoods_Msg.RecycleMessage(msg);
                break;
            }
            case 4120: {
                CG_PassGuidePoint_Msg.RecycleMessage(msg);
                break;
            }
            case 4121: {
                CG_PullMainUIData_Cmd.RecycleMessage(msg);
                break;
            }
            case 4122: {
                CG_PullAvatarList_Cmd.RecycleMessage(msg);
                break;
            }
            case 4123: {
                GC_NoticeAvatarList_Msg.RecycleMessage(msg);
                break;
            }
            case 4124: {
                CG_SetAvatar_Cmd.RecycleMessage(msg);
                break;
            }
            case 4125: {
                GC_SetAvatar_Msg.RecycleMessage(msg);
                break;
            }
            case 4126: {
                CG_PullPlayerDataCard_Cmd.RecycleMessage(msg);
                break;
            }
            case 4127: {
                GC_NoticePlayerDataCard_Msg.RecycleMessage(msg);
                break;
            }
            case 4128: {
                CG_SetNickName_Cmd.RecycleMessage(msg);
                break;
            }
            case 4129: {
                GC_SetNickName_Msg.RecycleMessage(msg);
                break;
            }
            case 4130: {
                GC_NoticeMainUIDataEnd_Msg.RecycleMessage(msg);
                break;
            }
            case 4131: {
                GC_PopupObtainItemList_Msg.RecycleMessage(msg);
                break;
            }
            case 4132: {
                GC_NoticeItemUnit_Msg.RecycleMessage(msg);
                break;
            }
            case 4133: {
                CG_ReportOnline_Msg.RecycleMessage(msg);
                break;
            }
            // 4146 is listed between 4133 and 4134, matching its position in AllocateMessageById.
            case 4146: {
                GC_NoticeServerUTCTime_Msg.RecycleMessage(msg);
                break;
            }
            case 4134: {
                GC_AddictionPreventionKickPlayer_Msg.RecycleMessage(msg);
                break;
            }
            case 4135: {
                CG_PullPetList_Cmd.RecycleMessage(msg);
                break;
            }
            case 4136: {
                GC_NoticePetList_Msg.RecycleMessage(msg);
                break;
            }
            case 4137: {
                GC_NoticePetData_Msg.RecycleMessage(msg);
                break;
            }
            case 4138: {
                CG_SetCtrlPet_Cmd.RecycleMessage(msg);
                break;
            }
            case 4139: {
                GC_SetCtrlPet_Msg.RecycleMessage(msg);
                break;
            }
            case 4140: {
                CG_SetPetNick_Cmd.RecycleMessage(msg);
                break;
            }
            case 4141: {
                GC_SetPetNick_Msg.RecycleMessage(msg);
                break;
            }
            // 4148 precedes 4142 and 4143 has no case, keeping the same gaps as the allocation
            // switch.
            case 4148: {
                CG_FeedPetExpItem_Cmd.RecycleMessage(msg);
                break;
            }
            case 4142: {
                CG_DailySign_Cmd.RecycleMessage(msg);
                break;
            }
            case 4144: {
                GC_NoticeRoleInfo_Msg.RecycleMessage(msg);
                break;
            }
            case 4147: {
                GC_NoticeResponseCode_Msg.RecycleMessage(msg);
                break;
            }
            case 4150: {
                GC_NoticeRedPointGroup_Msg.RecycleMessage(msg);
                break;
            }
            case 4151: {
                CG_ShopWatchADReward_Cmd.RecycleMessage(msg);
                break;
            }
            case 4152: {
                CG_PullPublicBitset_Cmd.RecycleMessage(msg);
                break;
            }
            case 4153: {
                GC_NoticePublicBitset_Msg.RecycleMessage(msg);
                break;
            }
            // 4154 closes the 4096 group; the next case jumps to 7936.
            case 4154: {
                CG_PlayerFeedback_Cmd.RecycleMessage(msg);
                break;
            }
            // 7936, 7954, 7955, 7956 and 7958 mirror the allocation switch exactly, including the
            // missing 7957.
            case 7936: {
                CG_PlayerEnterMatch_Cmd.RecycleMessage(msg);
                break;
            }
            case 7954: {
                GC_PlayerEnterMatch_Success.RecycleMessage(msg);
                break;
            }
            case 7955: {
                CG_PlayerExitMatch_Cmd.RecycleMessage(msg);
                break;
            }
            case 7956: {
                GC_PlayerExitMatch_Msg.RecycleMessage(msg);
                break;
            }
            case 7958: {
                GC_NoticeEnterCopyMapToken_Msg.RecycleMessage(msg);
                break;
            }
            // The 8192 block starts here and keeps the same gaps as above, such as 8202, 8215 to
            // 8223, 8263, 8265 and 8342.
            case 8192: {
                CF_PVP_EnterCopyMap_Cmd.RecycleMessage(msg);
                break;
            }
            case 8193: {
                FC_PVP_EnterCopyMap_Msg.RecycleMessage(msg);
                break;
            }
            case 8194: {
                CF_PVP_ExitCopyMap_Cmd.RecycleMessage(msg);
                break;
            }
            case 8195: {
                FC_PVP_ExitCopyMap_Msg.RecycleMessage(msg);
                break;
            }
            case 8196: {
                CF_PVP_PlayerIsReady_Msg.RecycleMessage(msg);
                break;
            }
            case 8197: {
                FC_PVP_CopyIsReady_Msg.RecycleMessage(msg);
                break;
            }
            case 8198: {
                FC_PVP_NoticeActorData_Msg.RecycleMessage(msg);
                break;
            }
            case 8199: {
                FC_PVP_DestroyActor_Msg.RecycleMessage(msg);
                break;
            }
            case 8200: {
                FC_PVP_ReplaceLogin_Msg.RecycleMessage(msg);
                break;
            }
            case 8201: {
                FC_PVP_EnforceSetActorPosition_Msg.RecycleMessage(msg);
                break;
            }
            case 8203: {
                CF_PVP_SyncActorMove_Cmd.RecycleMessage(msg);
                break;
            }
            case 8204: {
                FC_PVP_SyncActorMove_Msg.RecycleMessage(msg);
                break;
            }
            case 8205: {
                FC_PVP_AddBuffInst_Msg.RecycleMessage(msg);
                break;
            }
            case 8206: {
                FC_PVP_RemoveBuffInst_Msg.RecycleMessage(msg);
                break;
            }
            case 8207: {
                FC_PVP_SyncBuffInstLayer_Msg.RecycleMessage(msg);
                break;
            }
            case 8208: {
                CF_PVP_SyncSkillBegin_Cmd.RecycleMessage(msg);
                break;
            }
            case 8209: {
                FC_PVP_SyncSkillBegin_Msg.RecycleMessage(msg);
                break;
            }
            case 8210: {
                CF_PVP_SyncSkillEnd_Cmd.RecycleMessage(msg);
                break;
            }
            case 8211: {
                FC_PVP_SyncSkillEnd_Msg.RecycleMessage(msg);
                break;
            }
            case 8212: {
                CF_PVP_SyncSkillHitTarget_Cmd.RecycleMessage(msg);
                break;
            }
            case 8213: {
                CF_PVP_SyncActorStop_Cmd.RecycleMessage(msg);
                break;
            }
            case 8214: {
                FC_PVP_SyncActorStop_Msg.RecycleMessage(msg);
                break;
            }
            case 8224: {
                FC_PVP_ActorCurHP_Msg.RecycleMessage(msg);
                break;
            }
            case 8225: {
                FC_PVP_ActorMaxHP_Msg.RecycleMessage(msg);
                break;
            }
            // 8244 is recycled through the same type it is allocated with, even though its name
            // differs in pattern from its neighbours.
            case 8244: {
                CF_GMCmd_Msg.RecycleMessage(msg);
                break;
            }
            case 8256: {
                FC_PVP_AIAttach_Cmd.RecycleMessage(msg);
                break;
            }
            case 8257: {
                FC_PVP_AIDetach_Cmd.RecycleMessage(msg);
                break;
            }
            case 8258: {
                FC_PVP_AIMoveToPos_Cmd.RecycleMessage(msg);
                break;
            }
            case 8259: {
                FC_PVP_AIStartAlertTarget_Cmd.RecycleMessage(msg);
                break;
            }
            case 8260: {
                FC_PVP_AIStopAlertTarget_Cmd.RecycleMessage(msg);
                break;
            }
            case 8262: {
                FC_PVP_FinalRewardUI_Msg.RecycleMessage(msg);
                break;
            }
            case 8264: {
                FC_PVP_HatchMonsterProgress_Msg.RecycleMessage(msg);
                break;
            }
            // 8261 is again written after 8264; the placement mirrors AllocateMessageById.
            case 8261: {
                FC_PVP_NoticeFullItemList_Msg.RecycleMessage(msg);
                break;
            }
            case 8266: {
                FC_PVP_NoticeItemUnit_Msg.RecycleMessage(msg);
                break;
            }
            case 8267: {
                FC_PVP_AIStopMove_Cmd.RecycleMessage(msg);
                break;
            }
            case 8268: {
                CF_PVP_RunBuyRelive_Cmd.RecycleMessage(msg);
                break;
            }
            case 8269: {
                FC_PVP_BeakBack_Msg.RecycleMessage(msg);
                break;
            }
            case 8270: {
                CF_PVP_SummonMonster_Cmd.RecycleMessage(msg);
                break;
            }
            case 8271: {
                CF_PVP_ReportVisibilityActor_Msg.RecycleMessage(msg);
                break;
            }
            case 8272: {
                CF_PVP_PauseFight_Cmd.RecycleMessage(msg);
                break;
            }
            case 8273: {
                FC_PVP_PauseFight_Msg.RecycleMessage(msg);
                break;
            }
            case 8274: {
                CF_PVP_ResumeFight_Cmd.RecycleMessage(msg);
                break;
            }
            case 8275: {
                FC_PVP_ResumeFight_Msg.RecycleMessage(msg);
                break;
            }
            case 8288: {
                FC_PVP_NoticeRewardPlayerExp_Msg.RecycleMessage(msg);
                break;
            }
            case 8290: {
                FC_PVP_GroundItemFlyToActor_Cmd.RecycleMessage(msg);
                break;
            }
            case 8291: {
                FC_PVP_ClearGroundItemList_Msg.RecycleMessage(msg);
                break;
            }
            case 8292: {
                FC_PVP_ActorAddEnemyCamp_Msg.RecycleMessage(msg);
                break;
            }
            case 8293: {
                FC_PVP_NoticeGroundItemSummary_Msg.RecycleMessage(msg);
                break;
            }
            case 8304: {
                FC_PVP_NoticeTransferPortInfo_Msg.RecycleMessage(msg);
                break;
            }
            case 8305: {
                CF_PVP_ActorTouchTransferPort_Msg.RecycleMessage(msg);
                break;
            }
            // 8241 to 8243 follow 8305 here as well.
            case 8241: {
                FC_PVP_SwitchMapScene_Msg.RecycleMessage(msg);
                break;
            }
            case 8242: {
                FC_PVP_NoticeSceneRewardBuffList_Msg.RecycleMessage(msg);
                break;
            }
            case 8243: {
                CF_PVP_ChoseSceneRewardBuffId_Msg.RecycleMessage(msg);
                break;
            }
            case 8320: {
                FC_PVP_NoticeActorPositionList_Msg.RecycleMessage(msg);
                break;
            }
            case 8336: {
                FC_PVP_NoticeFightMaxLeftSeconds_Msg.RecycleMessage(msg);
                break;
            }
            case 8337: {
                FC_PVP_ClearSkillCD_Msg.RecycleMessage(msg);
                break;
            }
            case 8338: {
                FC_PVP_NoticeActorNextRandIndex_Msg.RecycleMessage(msg);
                break;
            }
            case 8339: {
                FC_PVP_PullClose_Msg.RecycleMessage(msg);
                break;
            }
            case 8340: {
                FC_PVP_NoticeResponseCode_Msg.RecycleMessage(msg);
                break;
            }
            // 8341 is followed by 8343, so 8342 has no case in this switch either.
            case 8341: {
                CF_PVP_ActorTouchJumpPoint_Cmd.RecycleMessage(msg);
                break;
            }
            case 8343: {
                FC_PVP_NPCActivation_Msg.RecycleMessage(msg);
                break;
            }
            case 8344: {
                CF_PVP_NPCInteractive_Cmd.RecycleMessage(msg);
                break;
            }
            case 8345: {
                FC_PVP_NPCInteractive_Msg.RecycleMessage(msg);
                break;
            }
            case 8346: {
                FC_PVP_DoneSacrificeHouse_Msg.RecycleMessage(msg);
                break;
            }
            case 8347: {
                CF_PVP_PullNPCSellItemList_Msg.RecycleMessage(msg);
                break;
            }
            case 8348: {
                FC_PVP_NoticeNPCSellItemList_Msg.RecycleMessage(msg);
                break;
            }
            case 8349: {
                FC_PVP_NoticeGearState_Msg.RecycleMessage(msg);
                break;
            }
            case 8350: {
                FC_PVP_NoticeNPCInteractiveAttribute_Msg.RecycleMessage(msg);
                break;
            }
            case 8351: {
                FC_PVP_SlowDownPlay_Msg.RecycleMessage(msg);
                break;
            }
            case 8352: {
                FC_PVP_NoticeHighPressWave_Msg.RecycleMessage(msg);
                break;
            }
            case 8353: {
                CF_PVP_PullCopyMapDebugInfo_Cmd.RecycleMessage(msg);
                break;
            }
            case 8354: {
                FC_PVP_NoticeCopyMapDebugInfo_Msg.RecycleMessage(msg);
                break;
            }
            case 8355: {
                CF_PVP_SaveAndExit_Msg.RecycleMessage(msg);
                break;
            }
            case 8356: {
                FC_PVP_NoticeSaveAndExitPoint_Msg.RecycleMessage(msg);
                break;
            }
            // 8357 is the last id of the 8192 block; a message with msg_id 8358 matches nothing
            // and the method returns without effect.
            case 8357: {
                CF_PVP_StartWatchADWhenDead_Msg.RecycleMessage(msg);
                break;
            }
            // The 10240 group again comes before the 8448 group in the listing.
            case 10240: {
                CG_Pay_CreateOrder_Cmd.RecycleMessage(msg);
                break;
            }
            case 10241: {
                GC_Pay_CreateOrder_Msg.RecycleMessage(msg);
                break;
            }
            case 10242: {
                CG_Pay_PollOrder_Cmd.RecycleMessage(msg);
                break;
            }
            case 10243: {
                GC_Pay_PollOrder_Msg.RecycleMessage(msg);
                break;
            }
            // 8448 to 8453 and the pair 8464 and 8465 match the allocation switch one for one.
            case 8448: {
                CG_SendSMS_Cmd.RecycleMessage(msg);
                break;
            }
            case 8449: {
                GC_SendSMS_Msg.RecycleMessage(msg);
                break;
            }
            case 8450: {
                CG_BindPhoneNumber_Cmd.RecycleMessage(msg);
                break;
            }
            case 8451: {
                GC_BindPhoneNumber_Msg.RecycleMessage(msg);
                break;
            }
            case 8452: {
                CG_GetUserToken_Cmd.RecycleMessage(msg);
                break;
            }
            case 8453: {
                GC_GetUserToken_Msg.RecycleMessage(msg);
                break;
            }
            case 8464: {
                CG_UseGiftCode_Cmd.RecycleMessage(msg);
                break;
            }
            case 8465: {
                GC_UseGiftCode_Msg.RecycleMessage(msg);
                break;
            }
            // 8709 is missing here too, so the mail group has the same hole in both switches.
            case 8705: {
                CG_PullMailSummaryList_Cmd.RecycleMessage(msg);
                break;
            }
            case 8706: {
                GC_NoticeMailSummaryList_Msg.RecycleMessage(msg);
                break;
            }
            case 8707: {
                CG_PullMailData_Cmd.RecycleMessage(msg);
                break;
            }
            case 8708: {
                GC_NoticeMailData_Msg.RecycleMessage(msg);
                break;
            }
            case 8710: {
                CG_PickUpMailAttach_Cmd.RecycleMessage(msg);
                break;
            }
            case 8711: {
                CG_DeleteMail_Cmd.RecycleMessage(msg);
                break;
            }
            // 8961 to 8965 match the allocation cases with no gaps.
            case 8961: {
                CG_PullMissionList_Cmd.RecycleMessage(msg);
                break;
            }
            case 8962: {
                GC_NoticeMissionList_Msg.RecycleMessage(msg);
                break;
            }
            case 8963: {
                CG_PickMissionItemReward_Cmd.RecycleMessage(msg);
                break;
            }
            case 8964: {
                CG_PickMissionPointReward_Cmd.RecycleMessage(msg);
                break;
            }
            case 8965: {
                GC_NoticePlayerMissionPoint_Msg.RecycleMessage(msg);
                break;
            }
            // 9222 has no case in either switch, so 9217 to 9221 and 9223 to 9225 are the only ids
            // of this group that get recycled.
            case 9217: {
                CG_PullAchievementList_Cmd.RecycleMessage(msg);
                break;
            }
            case 9218: {
                GC_NoticeAchievementList_Msg.RecycleMessage(msg);
                break;
            }
            case 9219: {
                CG_PickAchievementItemReward_Cmd.RecycleMessage(msg);
                break;
            }
            case 9220: {
                CG_PickAchievementPointReward_Cmd.RecycleMessage(msg);
                break;
            }
            case 9221: {
                GC_NoticePlayerAchievementPoint_Msg.RecycleMessage(msg);
                break;
            }
            case 9223: {
                GC_NoticeDoneAchievementItem_Msg.RecycleMessage(msg);
                break;
            }
            case 9224: {
                CG_PullAchievementProgress_Cmd.RecycleMessage(msg);
                break;
            }
            case 9225: {
                GC_NoticeAchievementProgress_Msg.RecycleMessage(msg);
                break;
            }
            // 9344 and 9345 form the same isolated pair as in the allocation switch.
            case 9344: {
                CG_PickTowerDailyPrize_Cmd.RecycleMessage(msg);
                break;
            }
            case 9345: {
                CG_SkipTowerLevel_Cmd.RecycleMessage(msg);
                break;
            }
            // 9472 to 9482 are an unbroken run here as well.
            case 9472: {
                CG_QueryPlayerInfo_Cmd.RecycleMessage(msg);
                break;
            }
            case 9473: {
                GC_NoticePlayerInfoCard_Msg.RecycleMessage(msg);
                break;
            }
            case 9474: {
                CG_RaiseFriendApplyRecord_Cmd.RecycleMessage(msg);
                break;
            }
            case 9475: {
                CG_PullFriendApplyList_Cmd.RecycleMessage(msg);
                break;
            }
            case 9476: {
                GC_NoticeFriendApplyList_Msg.RecycleMessage(msg);
                break;
            }
            case 9477: {
                CG_CloseFriendApply_Cmd.RecycleMessage(msg);
                break;
            }
            case 9478: {
                CG_PullFriendList_Cmd.RecycleMessage(msg);
                break;
            }
            case 9479: {
                GC_NoticeFriendInfoPage_Msg.RecycleMessage(msg);
                break;
            }
            case 9480: {
                CG_DeleteFriendRecord_Cmd.RecycleMessage(msg);
                break;
            }
            case 9481: {
                CG_PullRecommendFriendList_Cmd.RecycleMessage(msg);
                break;
            }
            case 9482: {
                GC_NoticeRecommendFriendList_Msg.RecycleMessage(msg);
                break;
            }
            // 9729 is skipped in both switches; only 9728 and 9730 are handled.
            case 9728: {
                CG_ReportIllegalPlayer_Cmd.RecycleMessage(msg);
                break;
            }
            case 9730: {
                CF_ReportIllegalPlayer_Cmd.RecycleMessage(msg);
                break;
            }
            // 9986 to 9991 keep their mixed name prefixes; as in the allocation switch, only the
            // numeric label chooses the branch.
            case 9986: {
                CW_SendChat_Cmd.RecycleMessage(msg);
                break;
            }
            case 9987: {
                WC_NoticeChat_Msg.RecycleMessage(msg);
                break;
            }
            case 9988: {
                WC_NoticeResponseCode_Msg.RecycleMessage(msg);
                break;
            }
            case 9989: {
                CW_PullChatList_Cmd.RecycleMessage(msg);
                break;
            }
            case 9990: {
                FC_NoticeChat_Msg.RecycleMessage(msg);
                break;
            }
            case 9991: {
                CF_SendChat_Cmd.RecycleMessage(msg);
                break;
            }
            // The last group reproduces the allocation switch's order, with 10504 before 10499,
            // 10518 after 10502 and 10506 before 10505, and it leaves out 10503.
            case 10496: {
                CG_CreateTeam_Cmd.RecycleMessage(msg);
                break;
            }
            case 10497: {
                GC_CreateTeam_Rst.RecycleMessage(msg);
                break;
            }
            case 10498: {
                CG_JoinTeam_Cmd.RecycleMessage(msg);
                break;
            }
            case 10504: {
                GC_JoinTeam_Rst.RecycleMessage(msg);
                break;
            }
            case 10499: {
                GC_JoinTeam_Msg.RecycleMessage(msg);
                break;
            }
            case 10500: {
                CG_LeaveTeam_Cmd.RecycleMessage(msg);
                break;
            }
            case 10501: {
                GC_LeaveTeam_Msg.RecycleMessage(msg);
                break;
            }
            case 10502: {
                CG_SetTeamReady_Cmd.RecycleMessage(msg);
                break;
            }
            case 10518: {
                GC_SetTeamReady_Failed.RecycleMessage(msg);
                break;
            }
            case 10506: {
                CG_PullTeamData_Cmd.RecycleMessage(msg);
                break;
            }
            case 10505: {
                GC_PullTeamData_Rst.RecycleMessage(msg);
                break;
            }
            case 10507: {
                GC_NoticeTeamBaseInfo_Msg.RecycleMessage(msg);
                break;
            }
            case 10508: {
                GC_NoticeTeamMemberState_Msg.RecycleMessage(msg);
                break;
            }
            case 10509: {
                CG_SendTeamChat_Cmd.RecycleMessage(msg);
                break;
            }
            case 10510: {
                GC_NoticeTeamChat_Msg.RecycleMessage(msg);
                break;
            }
            case 10517: {
                CG_SetTeamMemberSkill_Cmd.RecycleMessage(msg);
                break;
            }
            case 10511: {
                GC_NoticeTeamMemberSkill_Msg.RecycleMessage(msg);
                break;
            }
            case 10512: {
                GC_NoticeTeamMemberSkin_Msg.RecycleMessage(msg);
                break;
            }
            case 10513: {
                CG_SwitchTeamCaptaion_Cmd.RecycleMessage(msg);
                break;
            }
            case 10514: {
                CG_SwitchTeamMapLevelId_Cmd.RecycleMessage(msg);
                break;
            }
            case 10515: {
                CG_KickTeamMember_Cmd.RecycleMessage(msg);
                break;
            }
            // 10516 is the last case. With no default label, any msg_id that matches none of the
            // cases, such as 0, 10503 or 20000, leaves the switch without effect: nothing is
            // logged and the message is not handed to any type.
            case 10516: {
                GC_TeamMemberBeKicked_Cmd.RecycleMessage(msg);
                break;
            }

        }
    }

}

}
