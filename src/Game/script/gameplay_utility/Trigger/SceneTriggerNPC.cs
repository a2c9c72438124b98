/*
 * Trigger placed on an NPC actor that shows the NPC guide window while the local player is inside
 * and hides it when the player leaves. mIsTriggered is set on enter and cleared on leave. While it
 * is set, Update pushes the NPC into the open guide window every frame.
 */
using UnityEngine;

public class SceneTriggerNPC : SceneTrigger
{
    Actor mActor;
    bool mIsTriggered = false;

    public void SetProperty(Actor actor)
    {
        mActor = actor;
        // Unity's bool conversion is also false for destroyed actors, so a destroyed NPC leaves
        // the position unchanged.
        if (mActor)
        {
            gameObject.transform.position = mActor.transform.position;
        }
    }

    void Update()
    {
        if (mActor == null)
        {
            return;
        }

        UpdateGuide();
    }

    protected override void OnActorEnter(Actor actor)
    {
        if (mActor == null)
        {
            return;
        }

        mIsTriggered = true;

        // The flag is set even when the NPC is not interactable, so UpdateGuide still refreshes a
        // window that is already open.
        if (mActor.IsInteractable())
        {
            ShowGuide();
        }
    }

    protected override void OnActorLeave(Actor actor)
    {
        if (mActor == null)
        {
            return;
        }

        // The guide window is hidden whatever opened it.
        HideGuide();

        mIsTriggered = false;
    }

    public async void ShowGuide()
    {
        if (!mIsTriggered)
            return;

        var win = await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UIBattleNPCGuideWindow);
        if (win)
        {
            win.CallFunc("ShowGuide", mActor);
        }
    }

    public void UpdateGuide()
    {
        if (!mIsTriggered)
            return;

        UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleNPCGuideWindow);
        if (win)
        {
            win.CallFunc("ShowGuide", mActor);
        }
    }

    public void HideGuide()
    {
        UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleNPCGuideWindow);
        if (win)
        {
            win.Hide();
        }
    }
}
