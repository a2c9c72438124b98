/*
 * Replays a stored actor-data message after the actor's birth wait minus 0.5 seconds. For example,
 * a wait of 2 gives 1.5 seconds. SetProperty must run before the coroutine reads mActorInfo.
 */
using UnityEngine;
using System.Collections;


public class MonsterLoader : TimeDestroy
{
	NetIOLayer.FC_PVP_NoticeActorData_Msg	mMsg;
	ConfigActor				mActorInfo;


	protected override void OnEnable()
	{
		base.OnEnable();

		StartCoroutine(CoRun());
	}


	IEnumerator CoRun()
	{
		yield return new WaitForEndOfFrame();

		yield return new WaitForSeconds(mActorInfo.birthWaitingTime - 0.5f);

		Net.Get()._OnFC_PVP_NoticeActorData_Msg(mMsg);
	}


	public void SetProperty(NetIOLayer.FC_PVP_NoticeActorData_Msg msg, ConfigActor actorInfo)
	{
		mActorInfo = actorInfo;
		mMsg       = msg;
		transform.position = Util.NetToLocal(msg.data.position);
	}
}
