/*
 * Door trigger that asks the local player to confirm saving progress and leaving the level. The
 * save-and-exit message is sent only if the player accepts.
 */
using UnityEngine;

public class SceneTriggerTransportDoorSaveProgress : SceneTrigger
{
    public void SetProperty(Vector3 pos)
    {
        transform.position = pos;
    }

    protected override void OnActorEnter(Actor actor)
    {
        base.OnActorEnter(actor);
        SingletonObject<UI>.Get().ShowConfirmWindow("是否保存进度暂时退出关卡？", () =>
        {
            Net.Get().SendCF_PVP_SaveAndExit_Msg();
        });
    }
}
