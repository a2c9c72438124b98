/// <summary>
/// Death-state animator behaviour for bosses. On entering the state it calls OnDyingStart on the
/// ActorNodeBoss component of the actor's model, and on leaving it calls OnDyingEnd. Actors that
/// are not bosses, and bosses whose model lacks that component, get only the base AnimatorState
/// handling. The update override adds nothing beyond the base call.
/// </summary>
public class AnimatorStateDeath : AnimatorState
{
    public override void OnStateEnter(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        if (actor.IsBoss())
        {
            var bossNode = actor.nodeModel.GetComponent<ActorNodeBoss>();
            if (bossNode != null)
            {
                bossNode.OnDyingStart();
            }
        }
    }

    public override void OnStateUpdate(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateExit(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);

        if (actor.IsBoss())
        {
            var bossNode = actor.nodeModel.GetComponent<ActorNodeBoss>();
            if (bossNode != null)
            {
                bossNode.OnDyingEnd();
            }
        }
    }

    public AnimatorStateDeath()
    {
    }
}
