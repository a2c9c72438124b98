/// <summary>
/// Sequence: runs active, non-cooling children from the remembered index. A Running child is
/// resumed next call, any failure resets the index and fails, and skipped children count as passed,
/// so it succeeds and enters cooldown once all are passed.
/// </summary>
public class BTNodeContainerSequence : BTNodeContainer
{
    public override EResult Do()
    {
        for (var i = mRunningNodeIndex; i < mChildren.Count; ++i)
        {
            var node = mChildren[i];
            if (node.isActive && !node.IsCooling())
            {
                var result = node.Do();
                if (result == EResult.Success)
                {
                    OpenNode();
                }
                else if(result == EResult.Running)
                {
                    OnReturnRunning(i);
                    return result;
                }
                else
                {
                    OnReturnFailed();
                    return EResult.Failed;
                }
            }
        }

        OnReturnSuccess();

        return EResult.Success;
    }
}
