/*
 * Takes each message received from the server, already decoded into its own class, and sends it to
 * a typed handler. DispatchMsg switches on msg.msg_id and casts the message to the class paired
 * with that id. It then calls the matching protected virtual On... method and afterwards passes
 * the same object to that class's static RecycleMessage. Every base handler only writes one
 * notice-level log line and returns false, so subclasses add behaviour by overriding the handlers
 * they need. DispatchMsg returns false for null and true for any other input, including an id that
 * has no case.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace NetIOLayer
{
    /// <summary>
    /// Declares no fields and keeps no state between calls, so one instance can dispatch any number
    /// of messages. DispatchMsg and every handler are protected, so code outside the class and its
    /// subclasses cannot call them. A subclass has to expose dispatching itself. An instance of
    /// this class alone would only log each known message and recycle it.
    /// </summary>
    public class ServerMsgHandler
    {

		/// <summary>
		/// Like every handler here, the base version returns false, and DispatchMsg throws the
		/// result away. So the bool carries no meaning in the shown code, and an override acts only
		/// through its side effects. C# requires an override to keep the protected access, the bool
		/// return type and this exact parameter type.
		/// </summary>
		protected virtual bool OnSC_HeartBeat_Pong(SC_HeartBeat_Pong msg)
		{
			// If msg.ToString() returned "pong", this would log ServerMsgHandler: Recv msg:
			// [pong]. The line appears only when this base version runs, so an override that does
			// not call base.OnSC_HeartBeat_Pong also drops the log line for this type.
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// msg arrives already cast to SC_ExchangeSecretKey_Msg. An override that needs data from
		/// it must read that data before returning, because DispatchMsg passes this same object to
		/// SC_ExchangeSecretKey_Msg.RecycleMessage straight after this call. An override that keeps
		/// a reference keeps that recycled object.
		/// </summary>
		protected virtual bool OnSC_ExchangeSecretKey_Msg(SC_ExchangeSecretKey_Msg msg)
		{
			// The argument is built by string concatenation before LogNotice is called. So the
			// ToString call and the concatenation run for every message of this type, whatever
			// LogNotice then does with the text.
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// When reached through DispatchMsg, msg is never null, because DispatchMsg returns before
		/// the switch on null. A subclass that calls this base method directly with null would get
		/// a NullReferenceException from msg.ToString().
		/// </summary>
		protected virtual bool OnGC_KickPlayerSession_Cmd(GC_KickPlayerSession_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Nothing in DispatchMsg catches exceptions. If an override of this or any other handler
		/// throws, control leaves DispatchMsg before the RecycleMessage call in that case, and the
		/// exception reaches DispatchMsg's caller.
		/// </summary>
		protected virtual bool OnSC_VerifyAuth_Rst(SC_VerifyAuth_Rst msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// DispatchMsg calls this method virtually, so the call runs the most derived override. A
		/// subclass of a subclass can override it again and choose whether to chain to the earlier
		/// version through base.
		/// </summary>
		protected virtual bool OnGC_Login_Response(GC_Login_Response msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The log prefix is the fixed text ServerMsgHandler, not the runtime type name. So a
		/// subclass that calls base still produces lines with this prefix, and the log does not
		/// show which subclass handled the message.
		/// </summary>
		protected virtual bool OnGC_ADTransform_Msg(GC_ADTransform_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// From here down to OnGC_NoticeMainUIDataEnd_Msg, the handlers take GC_ classes whose
		/// cases use E_CMSG_LOGIN_ and E_CMSG_AVATAR_ ids. The wording of the handler name and the
		/// id name differs, for example NoticePlayerFrontData is paired with
		/// E_CMSG_LOGIN_PLAYERFRONTDATA_REQUEST. Only the case in DispatchMsg fixes which id
		/// reaches which handler.
		/// </summary>
		protected virtual bool OnGC_NoticePlayerFrontData_Msg(GC_NoticePlayerFrontData_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// All handler bodies are written out separately rather than sharing a helper. Changing the
		/// log format therefore means editing every handler, and any handler left unchanged keeps
		/// the old format.
		/// </summary>
		protected virtual bool OnGC_NoticePassMapList_Msg(GC_NoticePassMapList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeMapArchiveList_Msg(GC_NoticeMapArchiveList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The parameter type here must be the same class that its case casts to and passes to
		/// RecycleMessage. If one of those three changes, the other two have to follow, or the case
		/// no longer compiles or does not type-match.
		/// </summary>
		protected virtual bool OnGC_SetCtrlSkin_Msg(GC_SetCtrlSkin_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeSkinList_Msg(GC_NoticeSkinList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Overrides are free to skip base entirely. The base's only effect is the notice log, so
		/// skipping it removes nothing else: the recycle step still runs in DispatchMsg whether or
		/// not base is called.
		/// </summary>
		protected virtual bool OnGC_NoticeItemList_Msg(GC_NoticeItemList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeShopList_Msg(GC_NoticeShopList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Known message ids are logged here at notice level, while unknown ids are logged by
		/// DispatchMsg's default case through LogError. Overriding a handler without calling base
		/// removes that type from the notice log but never moves it to the error log.
		/// </summary>
		protected virtual bool OnGC_NoticeShopUnit_Msg(GC_NoticeShopUnit_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_BuyGoods_Msg(GC_BuyGoods_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Each handler receives exactly one message per call, and DispatchMsg waits for it to
		/// return before recycling. Work an override starts for later must therefore copy what it
		/// needs out of msg first, rather than hold on to msg.
		/// </summary>
		protected virtual bool OnGC_NoticeAvatarList_Msg(GC_NoticeAvatarList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_SetAvatar_Msg(GC_SetAvatar_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The text inside the brackets comes entirely from the message class's own ToString. What
		/// this line shows depends on that class, not on anything in this file.
		/// </summary>
		protected virtual bool OnGC_NoticePlayerDataCard_Msg(GC_NoticePlayerDataCard_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_SetNickName_Msg(GC_SetNickName_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// This is the last handler in the group mapped to E_CMSG_AVATAR_ ids that end with
		/// _RESPONSE, before the utility-style messages that follow. Its position in the file has
		/// no effect on dispatch, which depends only on the case label.
		/// </summary>
		protected virtual bool OnGC_NoticeMainUIDataEnd_Msg(GC_NoticeMainUIDataEnd_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Calling base before the override's own work logs the message even if that work later
		/// throws. Calling it afterwards logs only on success. The base has no other effect, so
		/// only the log changes between the two orders.
		/// </summary>
		protected virtual bool OnGC_PopupObtainItemList_Msg(GC_PopupObtainItemList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeItemUnit_Msg(GC_NoticeItemUnit_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// This handler is paired with E_CMSG_SERVER_UTC_TIME. The base version reads nothing from
		/// msg except ToString, so any value in the message reaches the rest of the program only if
		/// a subclass overrides this handler.
		/// </summary>
		protected virtual bool OnGC_NoticeServerUTCTime_Msg(GC_NoticeServerUTCTime_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_AVATAR_ADDICT_PREVENTION_SECOND_KICK_PLAYER_NOTICE. As with
		/// OnGC_KickPlayerSession_Cmd, the base takes no action beyond logging. Whatever should
		/// follow a kick has to be done in an override.
		/// </summary>
		protected virtual bool OnGC_AddictionPreventionKickPlayer_Msg(GC_AddictionPreventionKickPlayer_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The pet handlers, from OnGC_NoticePetList_Msg to OnGC_SetPetNick_Msg, each get their own
		/// id and class. An override for one does not cover the others, so a subclass must override
		/// each one it needs.
		/// </summary>
		protected virtual bool OnGC_NoticePetList_Msg(GC_NoticePetList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticePetData_Msg(GC_NoticePetData_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_SetCtrlPet_Msg(GC_SetCtrlPet_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_SetPetNick_Msg(GC_SetPetNick_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The role-info and response-code handlers that follow are still GC_ types, with
		/// E_CMSG_GC_ ids. A separate FC_PVP_ response-code handler and a WC_ response-code handler
		/// appear further down, so the three response-code classes are handled independently.
		/// </summary>
		protected virtual bool OnGC_NoticeRoleInfo_Msg(GC_NoticeRoleInfo_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeResponseCode_Msg(GC_NoticeResponseCode_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeRedPointGroup_Msg(GC_NoticeRedPointGroup_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_AVATAR_BITSET_PUBLIC_RESPONSE. Like the red-point handler above, the
		/// base only logs. The contents of msg are not decoded in this file.
		/// </summary>
		protected virtual bool OnGC_NoticePublicBitset_Msg(GC_NoticePublicBitset_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// OnGC_PlayerEnterMatch_Success and OnGC_PlayerExitMatch_Msg come through the
		/// E_CMSG_MATCH_ ids, together with OnGC_NoticeEnterCopyMapToken_Msg. These three are
		/// separate virtual methods, so ordering between them is set by the order in which the
		/// server's messages reach DispatchMsg, not by anything here.
		/// </summary>
		protected virtual bool OnGC_PlayerEnterMatch_Success(GC_PlayerEnterMatch_Success msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_PlayerExitMatch_Msg(GC_PlayerExitMatch_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeEnterCopyMapToken_Msg(GC_NoticeEnterCopyMapToken_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// From here to OnFC_PVP_NoticeSaveAndExitPoint_Msg, every handler takes an FC_PVP_ class
		/// reached through an E_CMSG_LITTLE_WARS_PVP_ id. Nothing forwards them to a shared PVP
		/// handler, so a subclass must override each one it wants to act on.
		/// </summary>
		protected virtual bool OnFC_PVP_EnterCopyMap_Msg(FC_PVP_EnterCopyMap_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_ExitCopyMap_Msg(FC_PVP_ExitCopyMap_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The base versions of the copy-map handlers do not depend on each other. Enter, ready and
		/// exit messages are each logged and recycled on their own, so any required sequence
		/// between them must be kept in an override.
		/// </summary>
		protected virtual bool OnFC_PVP_CopyIsReady_Msg(FC_PVP_CopyIsReady_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeActorData_Msg(FC_PVP_NoticeActorData_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_DestroyActor_Msg(FC_PVP_DestroyActor_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_LITTLE_WARS_PVP_REPLACE_LOGIN_RESPONSE. The base only logs; no
		/// connection or session state exists in this class for it to change.
		/// </summary>
		protected virtual bool OnFC_PVP_ReplaceLogin_Msg(FC_PVP_ReplaceLogin_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_EnforceSetActorPosition_Msg(FC_PVP_EnforceSetActorPosition_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// An override that does not call base skips both the ToString call and the LogNotice call
		/// for this type. That is the only way in this class to keep a message type out of the
		/// notice log.
		/// </summary>
		protected virtual bool OnFC_PVP_SyncActorMove_Msg(FC_PVP_SyncActorMove_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Add, remove and layer-sync buff messages come in as three separate classes with their
		/// own ids and handlers. Keeping buff state consistent across them is up to the overriding
		/// subclass.
		/// </summary>
		protected virtual bool OnFC_PVP_AddBuffInst_Msg(FC_PVP_AddBuffInst_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_RemoveBuffInst_Msg(FC_PVP_RemoveBuffInst_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_SyncBuffInstLayer_Msg(FC_PVP_SyncBuffInstLayer_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_SyncSkillBegin_Msg(FC_PVP_SyncSkillBegin_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_SyncSkillEnd_Msg(FC_PVP_SyncSkillEnd_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_SyncActorStop_Msg(FC_PVP_SyncActorStop_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Current HP and max HP come in as separate message classes. An override that works out a
		/// ratio from them has to store the last value from each handler itself, since msg is
		/// recycled after every call.
		/// </summary>
		protected virtual bool OnFC_PVP_ActorCurHP_Msg(FC_PVP_ActorCurHP_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_ActorMaxHP_Msg(FC_PVP_ActorMaxHP_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The handlers from OnFC_PVP_AIAttach_Cmd to OnFC_PVP_AIStopAlertTarget_Cmd, plus
		/// OnFC_PVP_AIStopMove_Cmd further down, use the E_CMSG_LITTLE_WARS_PVP_CLIENTSTUB_AI_ ids.
		/// They share the same log-and-return-false base as every other handler.
		/// </summary>
		protected virtual bool OnFC_PVP_AIAttach_Cmd(FC_PVP_AIAttach_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_AIDetach_Cmd(FC_PVP_AIDetach_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_AIMoveToPos_Cmd(FC_PVP_AIMoveToPos_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_AIStartAlertTarget_Cmd(FC_PVP_AIStartAlertTarget_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_AIStopAlertTarget_Cmd(FC_PVP_AIStopAlertTarget_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_LITTLE_WARS_PVP_FINAL_REWARD_UI_RESPONSE. The base only logs, so
		/// these messages show up in the log even when no subclass overrides this handler.
		/// </summary>
		protected virtual bool OnFC_PVP_FinalRewardUI_Msg(FC_PVP_FinalRewardUI_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_HatchMonsterProgress_Msg(FC_PVP_HatchMonsterProgress_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The full item list and the single item unit arrive as different classes,
		/// FC_PVP_NoticeFullItemList_Msg and FC_PVP_NoticeItemUnit_Msg. An override handling PVP
		/// items usually needs both. They are distinct from the GC_ item list and item unit
		/// handlers above.
		/// </summary>
		protected virtual bool OnFC_PVP_NoticeFullItemList_Msg(FC_PVP_NoticeFullItemList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeItemUnit_Msg(FC_PVP_NoticeItemUnit_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// This AI command sits after the item handlers, apart from the other CLIENTSTUB_AI_
		/// handlers, and its case is placed the same way in the switch. The placement does not
		/// affect dispatch.
		/// </summary>
		protected virtual bool OnFC_PVP_AIStopMove_Cmd(FC_PVP_AIStopMove_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_BeakBack_Msg(FC_PVP_BeakBack_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Pause and resume arrive as two independent messages, and the base class records no
		/// paused flag. An override that needs to know whether play is paused must track that
		/// itself across both handlers.
		/// </summary>
		protected virtual bool OnFC_PVP_PauseFight_Msg(FC_PVP_PauseFight_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_ResumeFight_Msg(FC_PVP_ResumeFight_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeRewardPlayerExp_Msg(FC_PVP_NoticeRewardPlayerExp_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_LITTLE_WARS_PVP_GROUNDITEM_FLY_CMD. It is logged like the _Msg
		/// handlers; the _Cmd suffix makes no difference to how DispatchMsg treats it.
		/// </summary>
		protected virtual bool OnFC_PVP_GroundItemFlyToActor_Cmd(FC_PVP_GroundItemFlyToActor_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_ClearGroundItemList_Msg(FC_PVP_ClearGroundItemList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_ActorAddEnemyCamp_Msg(FC_PVP_ActorAddEnemyCamp_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The ground-item summary, the clear-list message and the fly-to-actor command are three
		/// unrelated handlers as far as this class is concerned. None of them reads or clears state
		/// here.
		/// </summary>
		protected virtual bool OnFC_PVP_NoticeGroundItemSummary_Msg(FC_PVP_NoticeGroundItemSummary_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeTransferPortInfo_Msg(FC_PVP_NoticeTransferPortInfo_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_LITTLE_WARS_PVP_SWITCH_MAP_SCENE_NOTICE. Anything an override starts
		/// here keeps running after DispatchMsg has returned and recycled msg, so scene data must
		/// be copied out before returning.
		/// </summary>
		protected virtual bool OnFC_PVP_SwitchMapScene_Msg(FC_PVP_SwitchMapScene_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeSceneRewardBuffList_Msg(FC_PVP_NoticeSceneRewardBuffList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeActorPositionList_Msg(FC_PVP_NoticeActorPositionList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_LITTLE_WARS_PVP_FIGHTMAX_LEFT_SECONDS_RESPONSE. The base reads no
		/// field from msg, so any value it carries is seen only in the ToString output of the log
		/// line.
		/// </summary>
		protected virtual bool OnFC_PVP_NoticeFightMaxLeftSeconds_Msg(FC_PVP_NoticeFightMaxLeftSeconds_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_ClearSkillCD_Msg(FC_PVP_ClearSkillCD_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeActorNextRandIndex_Msg(FC_PVP_NoticeActorNextRandIndex_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_PullClose_Msg(FC_PVP_PullClose_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// This is the PVP counterpart of OnGC_NoticeResponseCode_Msg, reached through its own
		/// E_CMSG_LITTLE_WARS_PVP_ id. Overriding one of the two does not affect the other.
		/// </summary>
		protected virtual bool OnFC_PVP_NoticeResponseCode_Msg(FC_PVP_NoticeResponseCode_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NPCActivation_Msg(FC_PVP_NPCActivation_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_LITTLE_WARS_PVP_NPC_INTERACTIVE_DONEANIM_SKILL_RESPONSE. Together
		/// with the NPC activation and NPC attribute handlers, it makes up the NPC-related
		/// overrides a subclass may supply.
		/// </summary>
		protected virtual bool OnFC_PVP_NPCInteractive_Msg(FC_PVP_NPCInteractive_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_DoneSacrificeHouse_Msg(FC_PVP_DoneSacrificeHouse_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeNPCSellItemList_Msg(FC_PVP_NoticeNPCSellItemList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeGearState_Msg(FC_PVP_NoticeGearState_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeNPCInteractiveAttribute_Msg(FC_PVP_NoticeNPCInteractiveAttribute_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_SlowDownPlay_Msg(FC_PVP_SlowDownPlay_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_PVP_NoticeHighPressWave_Msg(FC_PVP_NoticeHighPressWave_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_LITTLE_WARS_PVP_NOTICE_COPYMAP_DEBUG_INFO_RESPONSE. It is handled the
		/// same way as every other message; nothing in DispatchMsg filters it out.
		/// </summary>
		protected virtual bool OnFC_PVP_NoticeCopyMapDebugInfo_Msg(FC_PVP_NoticeCopyMapDebugInfo_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// This is the last FC_PVP_ handler. The handlers after it return to GC_ classes, starting
		/// with the E_CMSG_ASSET_GC_PAY_ ids.
		/// </summary>
		protected virtual bool OnFC_PVP_NoticeSaveAndExitPoint_Msg(FC_PVP_NoticeSaveAndExitPoint_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Order creation and order polling are separate messages and separate handlers. Linking a
		/// poll result back to the order it belongs to is left to an override, because this class
		/// stores nothing between calls.
		/// </summary>
		protected virtual bool OnGC_Pay_CreateOrder_Msg(GC_Pay_CreateOrder_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_Pay_PollOrder_Msg(GC_Pay_PollOrder_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The SMS, phone-binding, user-token and gift-code handlers each log and return false
		/// independently. A request sent elsewhere gets no reply handling unless the matching
		/// handler is overridden.
		/// </summary>
		protected virtual bool OnGC_SendSMS_Msg(GC_SendSMS_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_BindPhoneNumber_Msg(GC_BindPhoneNumber_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_GetUserToken_Msg(GC_GetUserToken_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_UseGiftCode_Msg(GC_UseGiftCode_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The mail, mission and achievement handlers from here on each take a list or single-entry
		/// class under their own ids. For example, the summary list and the single mail's data
		/// arrive separately, through E_CMSG_MAIL_SUMMARY_LIST_RESPONSE and
		/// E_CMSG_MAIL_DATA_RESPONSE.
		/// </summary>
		protected virtual bool OnGC_NoticeMailSummaryList_Msg(GC_NoticeMailSummaryList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeMailData_Msg(GC_NoticeMailData_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeMissionList_Msg(GC_NoticeMissionList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticePlayerMissionPoint_Msg(GC_NoticePlayerMissionPoint_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeAchievementList_Msg(GC_NoticeAchievementList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticePlayerAchievementPoint_Msg(GC_NoticePlayerAchievementPoint_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeDoneAchievementItem_Msg(GC_NoticeDoneAchievementItem_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeAchievementProgress_Msg(GC_NoticeAchievementProgress_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The friend-system handlers are reached through E_CMSG_FRIEND_SYSTEM_NOTICE_ ids. The
		/// friend list id, E_CMSG_FRIEND_SYSTEM_NOTICE_FRIEND_LIST_RESPONSE, is paired with
		/// GC_NoticeFriendInfoPage_Msg, a pairing set only by its case.
		/// </summary>
		protected virtual bool OnGC_NoticePlayerInfoCard_Msg(GC_NoticePlayerInfoCard_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeFriendApplyList_Msg(GC_NoticeFriendApplyList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeFriendInfoPage_Msg(GC_NoticeFriendInfoPage_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeRecommendFriendList_Msg(GC_NoticeRecommendFriendList_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// WC_NoticeChat_Msg and FC_NoticeChat_Msg, below, come through separate ids and reach
		/// separate handlers. An override that should treat both chats alike has to override both
		/// handlers. WC_NoticeResponseCode_Msg is a third response-code type, handled apart from
		/// the GC_ and FC_PVP_ ones.
		/// </summary>
		protected virtual bool OnWC_NoticeChat_Msg(WC_NoticeChat_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnWC_NoticeResponseCode_Msg(WC_NoticeResponseCode_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnFC_NoticeChat_Msg(FC_NoticeChat_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// The team handlers from here to the end come through E_CMSG_TEAM_GC_ ids. Both a result
		/// type (_Rst) and a notice type (_Msg) exist for joining, so a join can reach
		/// OnGC_JoinTeam_Rst, OnGC_JoinTeam_Msg, or both, depending on which messages the server
		/// sends.
		/// </summary>
		protected virtual bool OnGC_CreateTeam_Rst(GC_CreateTeam_Rst msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_JoinTeam_Rst(GC_JoinTeam_Rst msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_JoinTeam_Msg(GC_JoinTeam_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_LeaveTeam_Msg(GC_LeaveTeam_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// Paired with E_CMSG_TEAM_GC_SETREADY_FAILED_MSG. No success counterpart is handled in
		/// this class, so any success case is visible only through other team notices.
		/// </summary>
		protected virtual bool OnGC_SetTeamReady_Failed(GC_SetTeamReady_Failed msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_PullTeamData_Rst(GC_PullTeamData_Rst msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeTeamBaseInfo_Msg(GC_NoticeTeamBaseInfo_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeTeamMemberState_Msg(GC_NoticeTeamMemberState_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeTeamChat_Msg(GC_NoticeTeamChat_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeTeamMemberSkill_Msg(GC_NoticeTeamMemberSkill_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		protected virtual bool OnGC_NoticeTeamMemberSkin_Msg(GC_NoticeTeamMemberSkin_Msg msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

		/// <summary>
		/// This is the last handler. Adding a new message type means adding a protected virtual
		/// handler like this one and a matching case in DispatchMsg, with the same class named in
		/// the parameter, the cast and the RecycleMessage call.
		/// </summary>
		protected virtual bool OnGC_TeamMemberBeKicked_Cmd(GC_TeamMemberBeKicked_Cmd msg)
		{
			MyLogger.LogNotice("ServerMsgHandler: Recv msg: [" + msg.ToString() + "]");
			return false;
		}

        /// <summary>
        /// Returns false only for null. For any other message it returns true, whether or not the
        /// id matched a case and whatever the handler returned. Trace: a non-null message whose
        /// msg_id equals (ushort)EE2CMSG.E_CMSG_SC_HEARTBEAT_PONG goes to the first case and is
        /// cast to SC_HeartBeat_Pong. It is then handled by OnSC_HeartBeat_Pong, recycled, and the
        /// call returns true.
        /// </summary>
        protected bool DispatchMsg(Message msg)
        {
            // The null check comes before msg.msg_id is read, since reading it from null would
            // throw a NullReferenceException. Null is not logged, so a caller learns of it only
            // through the false result.
            if (msg == null)
            {
                return false;
            }
            // Each label casts an EE2CMSG member to ushort so it can be compared with msg_id.
            // Labels must be distinct constants, so two members with the same value would stop the
            // switch from compiling. The order of the labels has no effect on which case is taken.
            switch(msg.msg_id)
            {
													// Every case follows the same three steps: cast to
													// the paired class, call its handler, then pass the
													// same object to that class's static RecycleMessage.
													// The cast throws InvalidCastException if the
													// runtime object is not of that class or a class
													// derived from it, so the object must be built as
													// the class that matches its msg_id.
													case ((ushort)EE2CMSG.E_CMSG_SC_HEARTBEAT_PONG):
					// The handler's bool result is dropped here and in every other case. An
					// override's return value therefore has no effect on dispatch or on
					// DispatchMsg's own result.
					OnSC_HeartBeat_Pong((SC_HeartBeat_Pong)msg);
					// Recycling comes after the handler so that the handler still sees an
					// unrecycled message. If the handler throws, this line is skipped along with
					// the break, and the exception leaves DispatchMsg.
					SC_HeartBeat_Pong.RecycleMessage((SC_HeartBeat_Pong)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_SC_EXCHANGE_SECRETKEY_MSG):
					OnSC_ExchangeSecretKey_Msg((SC_ExchangeSecretKey_Msg)msg);
					SC_ExchangeSecretKey_Msg.RecycleMessage((SC_ExchangeSecretKey_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_GC_KICK_PLAYER_CMD):
					OnGC_KickPlayerSession_Cmd((GC_KickPlayerSession_Cmd)msg);
					GC_KickPlayerSession_Cmd.RecycleMessage((GC_KickPlayerSession_Cmd)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_SC_AUTH_RST):
					OnSC_VerifyAuth_Rst((SC_VerifyAuth_Rst)msg);
					SC_VerifyAuth_Rst.RecycleMessage((SC_VerifyAuth_Rst)msg);
						break;
												// Case labels and class names do not follow one
												// naming scheme. Here E_CMSG_LOGIN_LOGIN_RESPONSE
												// selects GC_Login_Response, so the label itself is
												// the only reliable link between an id and its
												// handler.
												case ((ushort)EE2CMSG.E_CMSG_LOGIN_LOGIN_RESPONSE):
					OnGC_Login_Response((GC_Login_Response)msg);
					GC_Login_Response.RecycleMessage((GC_Login_Response)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_GC_ADTRANSFORM_MSG):
					OnGC_ADTransform_Msg((GC_ADTransform_Msg)msg);
					GC_ADTransform_Msg.RecycleMessage((GC_ADTransform_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_LOGIN_PLAYERFRONTDATA_REQUEST):
					OnGC_NoticePlayerFrontData_Msg((GC_NoticePlayerFrontData_Msg)msg);
					GC_NoticePlayerFrontData_Msg.RecycleMessage((GC_NoticePlayerFrontData_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_LOGIN_PASS_COPYMAP_LIST_RESPONSE):
					OnGC_NoticePassMapList_Msg((GC_NoticePassMapList_Msg)msg);
					GC_NoticePassMapList_Msg.RecycleMessage((GC_NoticePassMapList_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_LOGIN_MAP_ARCHIVE_LIST_RESPONSE):
					OnGC_NoticeMapArchiveList_Msg((GC_NoticeMapArchiveList_Msg)msg);
					GC_NoticeMapArchiveList_Msg.RecycleMessage((GC_NoticeMapArchiveList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_SETCTRLSKIN_RESPONSE):
					OnGC_SetCtrlSkin_Msg((GC_SetCtrlSkin_Msg)msg);
					GC_SetCtrlSkin_Msg.RecycleMessage((GC_SetCtrlSkin_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_AVATAR_SKIN_LIST_RESPONSE):
					OnGC_NoticeSkinList_Msg((GC_NoticeSkinList_Msg)msg);
					GC_NoticeSkinList_Msg.RecycleMessage((GC_NoticeSkinList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_ITEMLIST_INFO_RESPONSE):
					OnGC_NoticeItemList_Msg((GC_NoticeItemList_Msg)msg);
					GC_NoticeItemList_Msg.RecycleMessage((GC_NoticeItemList_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_AVATAR_SHOP_LIST_RESPONSE):
					OnGC_NoticeShopList_Msg((GC_NoticeShopList_Msg)msg);
					GC_NoticeShopList_Msg.RecycleMessage((GC_NoticeShopList_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_AVATAR_SHOP_UNIT_RESPONSE):
					OnGC_NoticeShopUnit_Msg((GC_NoticeShopUnit_Msg)msg);
					GC_NoticeShopUnit_Msg.RecycleMessage((GC_NoticeShopUnit_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_BUYGOODS_RESPONSE):
					OnGC_BuyGoods_Msg((GC_BuyGoods_Msg)msg);
					GC_BuyGoods_Msg.RecycleMessage((GC_BuyGoods_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_AVATAR_AVATAR_LIST_RESPONSE):
					OnGC_NoticeAvatarList_Msg((GC_NoticeAvatarList_Msg)msg);
					GC_NoticeAvatarList_Msg.RecycleMessage((GC_NoticeAvatarList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_SETAVATAR_RESPONSE):
					OnGC_SetAvatar_Msg((GC_SetAvatar_Msg)msg);
					GC_SetAvatar_Msg.RecycleMessage((GC_SetAvatar_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_AVATAR_PLAYERDATA_IDCARD_RESPONSE):
					OnGC_NoticePlayerDataCard_Msg((GC_NoticePlayerDataCard_Msg)msg);
					GC_NoticePlayerDataCard_Msg.RecycleMessage((GC_NoticePlayerDataCard_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_SET_NICKNAME_RESPONSE):
					OnGC_SetNickName_Msg((GC_SetNickName_Msg)msg);
					GC_SetNickName_Msg.RecycleMessage((GC_SetNickName_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_AVATAR_MAINUIDATA_END_RESPONSE):
					OnGC_NoticeMainUIDataEnd_Msg((GC_NoticeMainUIDataEnd_Msg)msg);
					GC_NoticeMainUIDataEnd_Msg.RecycleMessage((GC_NoticeMainUIDataEnd_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_AVATAR_POPUP_OBTAIN_ITEM_LIST_RESPONSE):
					OnGC_PopupObtainItemList_Msg((GC_PopupObtainItemList_Msg)msg);
					GC_PopupObtainItemList_Msg.RecycleMessage((GC_PopupObtainItemList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_ITEM_UNIT_RESPONSE):
					OnGC_NoticeItemUnit_Msg((GC_NoticeItemUnit_Msg)msg);
					GC_NoticeItemUnit_Msg.RecycleMessage((GC_NoticeItemUnit_Msg)msg);
						break;
												// Each case calls its own class's RecycleMessage,
												// never a shared one. Copying a case to add a new
												// message means replacing the class name in all
												// three places, otherwise the cast or the recycle
												// targets the wrong type.
												case ((ushort)EE2CMSG.E_CMSG_SERVER_UTC_TIME):
					OnGC_NoticeServerUTCTime_Msg((GC_NoticeServerUTCTime_Msg)msg);
					GC_NoticeServerUTCTime_Msg.RecycleMessage((GC_NoticeServerUTCTime_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_ADDICT_PREVENTION_SECOND_KICK_PLAYER_NOTICE):
					OnGC_AddictionPreventionKickPlayer_Msg((GC_AddictionPreventionKickPlayer_Msg)msg);
					GC_AddictionPreventionKickPlayer_Msg.RecycleMessage((GC_AddictionPreventionKickPlayer_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_AVATAR_PET_LIST_RESPONSE):
					OnGC_NoticePetList_Msg((GC_NoticePetList_Msg)msg);
					GC_NoticePetList_Msg.RecycleMessage((GC_NoticePetList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_PET_DATA_RESPONSE):
					OnGC_NoticePetData_Msg((GC_NoticePetData_Msg)msg);
					GC_NoticePetData_Msg.RecycleMessage((GC_NoticePetData_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_SETCTRLPET_RESPONSE):
					OnGC_SetCtrlPet_Msg((GC_SetCtrlPet_Msg)msg);
					GC_SetCtrlPet_Msg.RecycleMessage((GC_SetCtrlPet_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_SET_PETNICK_RESPONSE):
					OnGC_SetPetNick_Msg((GC_SetPetNick_Msg)msg);
					GC_SetPetNick_Msg.RecycleMessage((GC_SetPetNick_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_GC_ROLEINFO_RESPONSE):
					OnGC_NoticeRoleInfo_Msg((GC_NoticeRoleInfo_Msg)msg);
					GC_NoticeRoleInfo_Msg.RecycleMessage((GC_NoticeRoleInfo_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_GC_RESPONSE_CODE_RESPONSE):
					OnGC_NoticeResponseCode_Msg((GC_NoticeResponseCode_Msg)msg);
					GC_NoticeResponseCode_Msg.RecycleMessage((GC_NoticeResponseCode_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_REDPOINT_GROUP_RESPONSE):
					OnGC_NoticeRedPointGroup_Msg((GC_NoticeRedPointGroup_Msg)msg);
					GC_NoticeRedPointGroup_Msg.RecycleMessage((GC_NoticeRedPointGroup_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_AVATAR_BITSET_PUBLIC_RESPONSE):
					OnGC_NoticePublicBitset_Msg((GC_NoticePublicBitset_Msg)msg);
					GC_NoticePublicBitset_Msg.RecycleMessage((GC_NoticePublicBitset_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_MATCH_PLAYER_ENTER_MATCH_SUCCESS_RESPONSE):
					OnGC_PlayerEnterMatch_Success((GC_PlayerEnterMatch_Success)msg);
					GC_PlayerEnterMatch_Success.RecycleMessage((GC_PlayerEnterMatch_Success)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_MATCH_PLAYER_EXIT_MATCH_RESPONSE):
					OnGC_PlayerExitMatch_Msg((GC_PlayerExitMatch_Msg)msg);
					GC_PlayerExitMatch_Msg.RecycleMessage((GC_PlayerExitMatch_Msg)msg);
						break;
												case ((ushort)EE2CMSG.E_CMSG_MATCH_PLAYER_NOTICE_ENTER_COPYMAP_TOKEN_RESPONSE):
					OnGC_NoticeEnterCopyMapToken_Msg((GC_NoticeEnterCopyMapToken_Msg)msg);
					GC_NoticeEnterCopyMapToken_Msg.RecycleMessage((GC_NoticeEnterCopyMapToken_Msg)msg);
						break;
						// From here the cases map E_CMSG_LITTLE_WARS_PVP_ ids to FC_PVP_ classes.
						// They share nothing beyond the three-step pattern, so adding a PVP
						// message needs both a new virtual handler above and a new case here.
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_ENTER_COPYMAP_RESPONSE):
					OnFC_PVP_EnterCopyMap_Msg((FC_PVP_EnterCopyMap_Msg)msg);
					FC_PVP_EnterCopyMap_Msg.RecycleMessage((FC_PVP_EnterCopyMap_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_EXIT_COPYMAP_RESPONSE):
					OnFC_PVP_ExitCopyMap_Msg((FC_PVP_ExitCopyMap_Msg)msg);
					FC_PVP_ExitCopyMap_Msg.RecycleMessage((FC_PVP_ExitCopyMap_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_COPYMAP_IS_READY_RESPONSE):
					OnFC_PVP_CopyIsReady_Msg((FC_PVP_CopyIsReady_Msg)msg);
					FC_PVP_CopyIsReady_Msg.RecycleMessage((FC_PVP_CopyIsReady_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_RESPONSE_ACTOR_DATA_RESPONSE):
					OnFC_PVP_NoticeActorData_Msg((FC_PVP_NoticeActorData_Msg)msg);
					FC_PVP_NoticeActorData_Msg.RecycleMessage((FC_PVP_NoticeActorData_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_DESTROY_ACTOR_RESPONSE):
					OnFC_PVP_DestroyActor_Msg((FC_PVP_DestroyActor_Msg)msg);
					FC_PVP_DestroyActor_Msg.RecycleMessage((FC_PVP_DestroyActor_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_REPLACE_LOGIN_RESPONSE):
					OnFC_PVP_ReplaceLogin_Msg((FC_PVP_ReplaceLogin_Msg)msg);
					FC_PVP_ReplaceLogin_Msg.RecycleMessage((FC_PVP_ReplaceLogin_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_ENFORCE_SET_ACTOR_POSITION_RESPONSE):
					OnFC_PVP_EnforceSetActorPosition_Msg((FC_PVP_EnforceSetActorPosition_Msg)msg);
					FC_PVP_EnforceSetActorPosition_Msg.RecycleMessage((FC_PVP_EnforceSetActorPosition_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_SYNC_ACTOR_MOVE_RESPONSE):
					OnFC_PVP_SyncActorMove_Msg((FC_PVP_SyncActorMove_Msg)msg);
					FC_PVP_SyncActorMove_Msg.RecycleMessage((FC_PVP_SyncActorMove_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_ADD_BUFF_INST_RESPONSE):
					OnFC_PVP_AddBuffInst_Msg((FC_PVP_AddBuffInst_Msg)msg);
					FC_PVP_AddBuffInst_Msg.RecycleMessage((FC_PVP_AddBuffInst_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_REMOVE_BUFF_INST_RESPONSE):
					OnFC_PVP_RemoveBuffInst_Msg((FC_PVP_RemoveBuffInst_Msg)msg);
					FC_PVP_RemoveBuffInst_Msg.RecycleMessage((FC_PVP_RemoveBuffInst_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_SYNC_BUFF_INST_LAYER_RESPONSE):
					OnFC_PVP_SyncBuffInstLayer_Msg((FC_PVP_SyncBuffInstLayer_Msg)msg);
					FC_PVP_SyncBuffInstLayer_Msg.RecycleMessage((FC_PVP_SyncBuffInstLayer_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_SYNC_SKILL_BEGIN_RESPONSE):
					OnFC_PVP_SyncSkillBegin_Msg((FC_PVP_SyncSkillBegin_Msg)msg);
					FC_PVP_SyncSkillBegin_Msg.RecycleMessage((FC_PVP_SyncSkillBegin_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_SYNC_SKILL_END_RESPONSE):
					OnFC_PVP_SyncSkillEnd_Msg((FC_PVP_SyncSkillEnd_Msg)msg);
					FC_PVP_SyncSkillEnd_Msg.RecycleMessage((FC_PVP_SyncSkillEnd_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_SYNC_ACTOR_STOP_RESPONSE):
					OnFC_PVP_SyncActorStop_Msg((FC_PVP_SyncActorStop_Msg)msg);
					FC_PVP_SyncActorStop_Msg.RecycleMessage((FC_PVP_SyncActorStop_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_ACTOR_CURHP_RESPONSE):
					OnFC_PVP_ActorCurHP_Msg((FC_PVP_ActorCurHP_Msg)msg);
					FC_PVP_ActorCurHP_Msg.RecycleMessage((FC_PVP_ActorCurHP_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_ACTOR_MAXHP_RESPONSE):
					OnFC_PVP_ActorMaxHP_Msg((FC_PVP_ActorMaxHP_Msg)msg);
					FC_PVP_ActorMaxHP_Msg.RecycleMessage((FC_PVP_ActorMaxHP_Msg)msg);
						break;
						// The CLIENTSTUB_AI_ command cases run through
						// OnFC_PVP_AIStopAlertTarget_Cmd. The stop-move command case appears
						// later, after the item cases; this is harmless, since each label is
						// checked on its own value.
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_CLIENTSTUB_AI_ATTACH_CMD):
					OnFC_PVP_AIAttach_Cmd((FC_PVP_AIAttach_Cmd)msg);
					FC_PVP_AIAttach_Cmd.RecycleMessage((FC_PVP_AIAttach_Cmd)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_CLIENTSTUB_AI_DETACH_CMD):
					OnFC_PVP_AIDetach_Cmd((FC_PVP_AIDetach_Cmd)msg);
					FC_PVP_AIDetach_Cmd.RecycleMessage((FC_PVP_AIDetach_Cmd)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_CLIENTSTUB_AI_MOVETO_POS_CMD):
					OnFC_PVP_AIMoveToPos_Cmd((FC_PVP_AIMoveToPos_Cmd)msg);
					FC_PVP_AIMoveToPos_Cmd.RecycleMessage((FC_PVP_AIMoveToPos_Cmd)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_CLIENTSTUB_AI_START_ALERT_TARGET_CMD):
					OnFC_PVP_AIStartAlertTarget_Cmd((FC_PVP_AIStartAlertTarget_Cmd)msg);
					FC_PVP_AIStartAlertTarget_Cmd.RecycleMessage((FC_PVP_AIStartAlertTarget_Cmd)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_CLIENTSTUB_AI_STOP_ALERT_TARGET_CMD):
					OnFC_PVP_AIStopAlertTarget_Cmd((FC_PVP_AIStopAlertTarget_Cmd)msg);
					FC_PVP_AIStopAlertTarget_Cmd.RecycleMessage((FC_PVP_AIStopAlertTarget_Cmd)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_FINAL_REWARD_UI_RESPONSE):
					OnFC_PVP_FinalRewardUI_Msg((FC_PVP_FinalRewardUI_Msg)msg);
					FC_PVP_FinalRewardUI_Msg.RecycleMessage((FC_PVP_FinalRewardUI_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_HATCH_MONSTER_PROGRESS_RESPONSE):
					OnFC_PVP_HatchMonsterProgress_Msg((FC_PVP_HatchMonsterProgress_Msg)msg);
					FC_PVP_HatchMonsterProgress_Msg.RecycleMessage((FC_PVP_HatchMonsterProgress_Msg)msg);
						break;
												// E_CMSG_LITTLE_WARS_PVP_NOTICE_ITEM_LIST_MSG_RESPONSE
												// is paired with FC_PVP_NoticeFullItemList_Msg. As
												// elsewhere, the handler is chosen by this case and
												// not by matching names.
												case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_ITEM_LIST_MSG_RESPONSE):
					OnFC_PVP_NoticeFullItemList_Msg((FC_PVP_NoticeFullItemList_Msg)msg);
					FC_PVP_NoticeFullItemList_Msg.RecycleMessage((FC_PVP_NoticeFullItemList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_ITEM_UNIT_RESPONSE):
					OnFC_PVP_NoticeItemUnit_Msg((FC_PVP_NoticeItemUnit_Msg)msg);
					FC_PVP_NoticeItemUnit_Msg.RecycleMessage((FC_PVP_NoticeItemUnit_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_CLIENTSTUB_AI_STOP_MOVE_CMD):
					OnFC_PVP_AIStopMove_Cmd((FC_PVP_AIStopMove_Cmd)msg);
					FC_PVP_AIStopMove_Cmd.RecycleMessage((FC_PVP_AIStopMove_Cmd)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_BEAK_BACK_RESPONSE):
					OnFC_PVP_BeakBack_Msg((FC_PVP_BeakBack_Msg)msg);
					FC_PVP_BeakBack_Msg.RecycleMessage((FC_PVP_BeakBack_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_PAUSE_FIGHT_RESPONSE):
					OnFC_PVP_PauseFight_Msg((FC_PVP_PauseFight_Msg)msg);
					FC_PVP_PauseFight_Msg.RecycleMessage((FC_PVP_PauseFight_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_RESUME_FIGHT_RESPONSE):
					OnFC_PVP_ResumeFight_Msg((FC_PVP_ResumeFight_Msg)msg);
					FC_PVP_ResumeFight_Msg.RecycleMessage((FC_PVP_ResumeFight_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_REWARD_PLAYER_EXP_RESPONSE):
					OnFC_PVP_NoticeRewardPlayerExp_Msg((FC_PVP_NoticeRewardPlayerExp_Msg)msg);
					FC_PVP_NoticeRewardPlayerExp_Msg.RecycleMessage((FC_PVP_NoticeRewardPlayerExp_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_GROUNDITEM_FLY_CMD):
					OnFC_PVP_GroundItemFlyToActor_Cmd((FC_PVP_GroundItemFlyToActor_Cmd)msg);
					FC_PVP_GroundItemFlyToActor_Cmd.RecycleMessage((FC_PVP_GroundItemFlyToActor_Cmd)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_CLEAR_GROUND_ITEM_LIST_RESPONSE):
					OnFC_PVP_ClearGroundItemList_Msg((FC_PVP_ClearGroundItemList_Msg)msg);
					FC_PVP_ClearGroundItemList_Msg.RecycleMessage((FC_PVP_ClearGroundItemList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_ACTOR_ADD_ENEMY_CAMP_RESPONSE):
					OnFC_PVP_ActorAddEnemyCamp_Msg((FC_PVP_ActorAddEnemyCamp_Msg)msg);
					FC_PVP_ActorAddEnemyCamp_Msg.RecycleMessage((FC_PVP_ActorAddEnemyCamp_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_GROUND_ITEM_SUMMARY_MSG_RESPONSE):
					OnFC_PVP_NoticeGroundItemSummary_Msg((FC_PVP_NoticeGroundItemSummary_Msg)msg);
					FC_PVP_NoticeGroundItemSummary_Msg.RecycleMessage((FC_PVP_NoticeGroundItemSummary_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_TRANSFER_PORT_INFO_RESPONSE):
					OnFC_PVP_NoticeTransferPortInfo_Msg((FC_PVP_NoticeTransferPortInfo_Msg)msg);
					FC_PVP_NoticeTransferPortInfo_Msg.RecycleMessage((FC_PVP_NoticeTransferPortInfo_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_SWITCH_MAP_SCENE_NOTICE):
					OnFC_PVP_SwitchMapScene_Msg((FC_PVP_SwitchMapScene_Msg)msg);
					FC_PVP_SwitchMapScene_Msg.RecycleMessage((FC_PVP_SwitchMapScene_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_SCENE_REWARD_BUFF_LIST_RESPONSE):
					OnFC_PVP_NoticeSceneRewardBuffList_Msg((FC_PVP_NoticeSceneRewardBuffList_Msg)msg);
					FC_PVP_NoticeSceneRewardBuffList_Msg.RecycleMessage((FC_PVP_NoticeSceneRewardBuffList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_ACTOR_POSITION_LIST_RESPONSE):
					OnFC_PVP_NoticeActorPositionList_Msg((FC_PVP_NoticeActorPositionList_Msg)msg);
					FC_PVP_NoticeActorPositionList_Msg.RecycleMessage((FC_PVP_NoticeActorPositionList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_FIGHTMAX_LEFT_SECONDS_RESPONSE):
					OnFC_PVP_NoticeFightMaxLeftSeconds_Msg((FC_PVP_NoticeFightMaxLeftSeconds_Msg)msg);
					FC_PVP_NoticeFightMaxLeftSeconds_Msg.RecycleMessage((FC_PVP_NoticeFightMaxLeftSeconds_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_CLEAR_SKILL_CD_RESPONSE):
					OnFC_PVP_ClearSkillCD_Msg((FC_PVP_ClearSkillCD_Msg)msg);
					FC_PVP_ClearSkillCD_Msg.RecycleMessage((FC_PVP_ClearSkillCD_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_ACTOR_NEXT_RAND_INDEX_RESPONSE):
					OnFC_PVP_NoticeActorNextRandIndex_Msg((FC_PVP_NoticeActorNextRandIndex_Msg)msg);
					FC_PVP_NoticeActorNextRandIndex_Msg.RecycleMessage((FC_PVP_NoticeActorNextRandIndex_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_PULL_CLOSE_RESPONSE):
					OnFC_PVP_PullClose_Msg((FC_PVP_PullClose_Msg)msg);
					FC_PVP_PullClose_Msg.RecycleMessage((FC_PVP_PullClose_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_RESPONSE_REPONSE_RESPONSE):
					OnFC_PVP_NoticeResponseCode_Msg((FC_PVP_NoticeResponseCode_Msg)msg);
					FC_PVP_NoticeResponseCode_Msg.RecycleMessage((FC_PVP_NoticeResponseCode_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NPC_ACTIVATION_RESPONSE):
					OnFC_PVP_NPCActivation_Msg((FC_PVP_NPCActivation_Msg)msg);
					FC_PVP_NPCActivation_Msg.RecycleMessage((FC_PVP_NPCActivation_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NPC_INTERACTIVE_DONEANIM_SKILL_RESPONSE):
					OnFC_PVP_NPCInteractive_Msg((FC_PVP_NPCInteractive_Msg)msg);
					FC_PVP_NPCInteractive_Msg.RecycleMessage((FC_PVP_NPCInteractive_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_DONE_SACRIFICE_HOUSE_RESPONSE):
					OnFC_PVP_DoneSacrificeHouse_Msg((FC_PVP_DoneSacrificeHouse_Msg)msg);
					FC_PVP_DoneSacrificeHouse_Msg.RecycleMessage((FC_PVP_DoneSacrificeHouse_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_NPCSELLITEMLIST_RESPONSE):
					OnFC_PVP_NoticeNPCSellItemList_Msg((FC_PVP_NoticeNPCSellItemList_Msg)msg);
					FC_PVP_NoticeNPCSellItemList_Msg.RecycleMessage((FC_PVP_NoticeNPCSellItemList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_GEAR_STATE_RESPONSE):
					OnFC_PVP_NoticeGearState_Msg((FC_PVP_NoticeGearState_Msg)msg);
					FC_PVP_NoticeGearState_Msg.RecycleMessage((FC_PVP_NoticeGearState_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_NPC_INTERACTIVE_ATTRIBUTE_MSG_RESPONSE):
					OnFC_PVP_NoticeNPCInteractiveAttribute_Msg((FC_PVP_NoticeNPCInteractiveAttribute_Msg)msg);
					FC_PVP_NoticeNPCInteractiveAttribute_Msg.RecycleMessage((FC_PVP_NoticeNPCInteractiveAttribute_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_SLOW_DOWN_PLAY_RESPONSE):
					OnFC_PVP_SlowDownPlay_Msg((FC_PVP_SlowDownPlay_Msg)msg);
					FC_PVP_SlowDownPlay_Msg.RecycleMessage((FC_PVP_SlowDownPlay_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_HIGH_PRESS_WVAE_RESPONSE):
					OnFC_PVP_NoticeHighPressWave_Msg((FC_PVP_NoticeHighPressWave_Msg)msg);
					FC_PVP_NoticeHighPressWave_Msg.RecycleMessage((FC_PVP_NoticeHighPressWave_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_COPYMAP_DEBUG_INFO_RESPONSE):
					OnFC_PVP_NoticeCopyMapDebugInfo_Msg((FC_PVP_NoticeCopyMapDebugInfo_Msg)msg);
					FC_PVP_NoticeCopyMapDebugInfo_Msg.RecycleMessage((FC_PVP_NoticeCopyMapDebugInfo_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_LITTLE_WARS_PVP_NOTICE_SAVE_AND_EXIT_POINT_RESPONSE):
					OnFC_PVP_NoticeSaveAndExitPoint_Msg((FC_PVP_NoticeSaveAndExitPoint_Msg)msg);
					FC_PVP_NoticeSaveAndExitPoint_Msg.RecycleMessage((FC_PVP_NoticeSaveAndExitPoint_Msg)msg);
						break;
						// The pay, SMS, phone, token and gift-code ids that follow select GC_
						// classes again after the PVP block. Each is dispatched, logged and
						// recycled exactly like the earlier cases.
						case ((ushort)EE2CMSG.E_CMSG_ASSET_GC_PAY_CREATEORDER_MSG):
					OnGC_Pay_CreateOrder_Msg((GC_Pay_CreateOrder_Msg)msg);
					GC_Pay_CreateOrder_Msg.RecycleMessage((GC_Pay_CreateOrder_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_ASSET_GC_PAY_POLLORDER_MSG):
					OnGC_Pay_PollOrder_Msg((GC_Pay_PollOrder_Msg)msg);
					GC_Pay_PollOrder_Msg.RecycleMessage((GC_Pay_PollOrder_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_GC_SEND_SMS_RESPONSE):
					OnGC_SendSMS_Msg((GC_SendSMS_Msg)msg);
					GC_SendSMS_Msg.RecycleMessage((GC_SendSMS_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_GC_BIND_PHONE_NUMBER_RESPONSE):
					OnGC_BindPhoneNumber_Msg((GC_BindPhoneNumber_Msg)msg);
					GC_BindPhoneNumber_Msg.RecycleMessage((GC_BindPhoneNumber_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_GC_GET_USER_TOKEN_RESPONSE):
					OnGC_GetUserToken_Msg((GC_GetUserToken_Msg)msg);
					GC_GetUserToken_Msg.RecycleMessage((GC_GetUserToken_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_GC_USE_GIFT_CODE_RESPONSE):
					OnGC_UseGiftCode_Msg((GC_UseGiftCode_Msg)msg);
					GC_UseGiftCode_Msg.RecycleMessage((GC_UseGiftCode_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_MAIL_SUMMARY_LIST_RESPONSE):
					OnGC_NoticeMailSummaryList_Msg((GC_NoticeMailSummaryList_Msg)msg);
					GC_NoticeMailSummaryList_Msg.RecycleMessage((GC_NoticeMailSummaryList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_MAIL_DATA_RESPONSE):
					OnGC_NoticeMailData_Msg((GC_NoticeMailData_Msg)msg);
					GC_NoticeMailData_Msg.RecycleMessage((GC_NoticeMailData_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_MISSION_NOTICE_MISSION_LIST_RESPONSE):
					OnGC_NoticeMissionList_Msg((GC_NoticeMissionList_Msg)msg);
					GC_NoticeMissionList_Msg.RecycleMessage((GC_NoticeMissionList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_MISSION_NOTICE_PLAYER_MISSION_POINT_RESPONSE):
					OnGC_NoticePlayerMissionPoint_Msg((GC_NoticePlayerMissionPoint_Msg)msg);
					GC_NoticePlayerMissionPoint_Msg.RecycleMessage((GC_NoticePlayerMissionPoint_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_ACHIEVEMENT_LIST_RESPONSE):
					OnGC_NoticeAchievementList_Msg((GC_NoticeAchievementList_Msg)msg);
					GC_NoticeAchievementList_Msg.RecycleMessage((GC_NoticeAchievementList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_ACHIEVEMENT_PLAYER_POINT_RESPONSE):
					OnGC_NoticePlayerAchievementPoint_Msg((GC_NoticePlayerAchievementPoint_Msg)msg);
					GC_NoticePlayerAchievementPoint_Msg.RecycleMessage((GC_NoticePlayerAchievementPoint_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_ACHIEVEMENT_NOTICE_DONE_ITEM_RESPONSE):
					OnGC_NoticeDoneAchievementItem_Msg((GC_NoticeDoneAchievementItem_Msg)msg);
					GC_NoticeDoneAchievementItem_Msg.RecycleMessage((GC_NoticeDoneAchievementItem_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_ACHIEVEMENT_NOTICE_PROGRESS_LIST_RESPONSE):
					OnGC_NoticeAchievementProgress_Msg((GC_NoticeAchievementProgress_Msg)msg);
					GC_NoticeAchievementProgress_Msg.RecycleMessage((GC_NoticeAchievementProgress_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_FRIEND_SYSTEM_NOTICE_PLAYER_CARD_RESPONSE):
					OnGC_NoticePlayerInfoCard_Msg((GC_NoticePlayerInfoCard_Msg)msg);
					GC_NoticePlayerInfoCard_Msg.RecycleMessage((GC_NoticePlayerInfoCard_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_FRIEND_SYSTEM_NOTICE_APPLY_LIST_RESPONSE):
					OnGC_NoticeFriendApplyList_Msg((GC_NoticeFriendApplyList_Msg)msg);
					GC_NoticeFriendApplyList_Msg.RecycleMessage((GC_NoticeFriendApplyList_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_FRIEND_SYSTEM_NOTICE_FRIEND_LIST_RESPONSE):
					OnGC_NoticeFriendInfoPage_Msg((GC_NoticeFriendInfoPage_Msg)msg);
					GC_NoticeFriendInfoPage_Msg.RecycleMessage((GC_NoticeFriendInfoPage_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_FRIEND_SYSTEM_NOTICE_RECOMMEND_LIST_RESPONSE):
					OnGC_NoticeRecommendFriendList_Msg((GC_NoticeRecommendFriendList_Msg)msg);
					GC_NoticeRecommendFriendList_Msg.RecycleMessage((GC_NoticeRecommendFriendList_Msg)msg);
						break;
						// The chat and chat response-code ids use the E_CMSG_IM_ prefix. The WC_
						// and FC_ chat notices go to different handlers even though both are chat
						// messages.
						case ((ushort)EE2CMSG.E_CMSG_IM_WC_NOTICE_MSG_RESPONSE):
					OnWC_NoticeChat_Msg((WC_NoticeChat_Msg)msg);
					WC_NoticeChat_Msg.RecycleMessage((WC_NoticeChat_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_IM_WC_RESPONSE_CODE_RESPONSE):
					OnWC_NoticeResponseCode_Msg((WC_NoticeResponseCode_Msg)msg);
					WC_NoticeResponseCode_Msg.RecycleMessage((WC_NoticeResponseCode_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_IM_FC_NOTICE_MSG_RESPONSE):
					OnFC_NoticeChat_Msg((FC_NoticeChat_Msg)msg);
					FC_NoticeChat_Msg.RecycleMessage((FC_NoticeChat_Msg)msg);
						break;
						// The team cases run to the end of the switch. Their ids use the
						// E_CMSG_TEAM_GC_ prefix with varying suffixes, such as _RESULT, _NOTICE
						// and _MSG, and none of these suffixes changes how a case is handled.
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_CREATE_TEAM_RESULT):
					OnGC_CreateTeam_Rst((GC_CreateTeam_Rst)msg);
					GC_CreateTeam_Rst.RecycleMessage((GC_CreateTeam_Rst)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_JOIN_TEAM_RESULT):
					OnGC_JoinTeam_Rst((GC_JoinTeam_Rst)msg);
					GC_JoinTeam_Rst.RecycleMessage((GC_JoinTeam_Rst)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_JOIN_TEAM_NOTICE):
					OnGC_JoinTeam_Msg((GC_JoinTeam_Msg)msg);
					GC_JoinTeam_Msg.RecycleMessage((GC_JoinTeam_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_LEAVE_TEAM_NOTICE):
					OnGC_LeaveTeam_Msg((GC_LeaveTeam_Msg)msg);
					GC_LeaveTeam_Msg.RecycleMessage((GC_LeaveTeam_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_SETREADY_FAILED_MSG):
					OnGC_SetTeamReady_Failed((GC_SetTeamReady_Failed)msg);
					GC_SetTeamReady_Failed.RecycleMessage((GC_SetTeamReady_Failed)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_PULLTEAM_RESULT):
					OnGC_PullTeamData_Rst((GC_PullTeamData_Rst)msg);
					GC_PullTeamData_Rst.RecycleMessage((GC_PullTeamData_Rst)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_NOTICE_TEAM_BASEINFO_NOTICE):
					OnGC_NoticeTeamBaseInfo_Msg((GC_NoticeTeamBaseInfo_Msg)msg);
					GC_NoticeTeamBaseInfo_Msg.RecycleMessage((GC_NoticeTeamBaseInfo_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_NOTICE_MEMBER_STATE_NOTICE):
					OnGC_NoticeTeamMemberState_Msg((GC_NoticeTeamMemberState_Msg)msg);
					GC_NoticeTeamMemberState_Msg.RecycleMessage((GC_NoticeTeamMemberState_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_NOTICE_TEAM_CHAT):
					OnGC_NoticeTeamChat_Msg((GC_NoticeTeamChat_Msg)msg);
					GC_NoticeTeamChat_Msg.RecycleMessage((GC_NoticeTeamChat_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_NOTICE_MEMBER_SKILL):
					OnGC_NoticeTeamMemberSkill_Msg((GC_NoticeTeamMemberSkill_Msg)msg);
					GC_NoticeTeamMemberSkill_Msg.RecycleMessage((GC_NoticeTeamMemberSkill_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_NOTICE_MEMBER_SKIN):
					OnGC_NoticeTeamMemberSkin_Msg((GC_NoticeTeamMemberSkin_Msg)msg);
					GC_NoticeTeamMemberSkin_Msg.RecycleMessage((GC_NoticeTeamMemberSkin_Msg)msg);
						break;
						case ((ushort)EE2CMSG.E_CMSG_TEAM_GC_TEAM_MEMBER_BE_KICKED):
					OnGC_TeamMemberBeKicked_Cmd((GC_TeamMemberBeKicked_Cmd)msg);
					GC_TeamMemberBeKicked_Cmd.RecycleMessage((GC_TeamMemberBeKicked_Cmd)msg);
						break;
				// An id with no case is logged as an error with its numeric value. For example, if
				// no label had the value 9, msg_id 9 would log Recv invalid msg id from server: 9.
				// Such a message reaches no handler and no RecycleMessage call, and the method
				// still returns true.
				default:
                    MyLogger.LogError("Recv invalid msg id from server: " + msg.msg_id);
					break;
            }

            // Reached after every case and after the default alike. So true tells the caller only
            // that msg was non-null, not that a handler existed or succeeded.
            return true;
        }
    }
}
