/// <summary>
/// Behaviour-tree action that selects the nearest enemy within 100 units and succeeds, or fails
/// when none is found.
/// </summary>
public class BTActionSelectNearestEnemy : BTNode
{
    public override EResult Do()
    {
        var target = SingletonObject<ActorMgr>.Get().FindNearestEnemy(actor, 100f, false);
        if (target != null)
        {
            SingletonObject<ActorSelectionMgr>.Get().SetSelectecActor(target);
            return EResult.Success;
        }

        return EResult.Failed;
    }
}
