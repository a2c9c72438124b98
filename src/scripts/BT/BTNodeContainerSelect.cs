/// <summary>
/// Selector: tries active, non-cooling children from the remembered index and stops at the first
/// Success or Running; failing or skipped children fall through, and if none succeeds the index
/// resets and it fails.
/// </summary>
public class BTNodeContainerSelect : BTNodeContainer
{
    public override EResult Do()
    {
        // Starting at mRunningNodeIndex skips earlier children while one is still running.
        for (int i = mRunningNodeIndex; i < mChildren.Count; ++i)
        {
            var node = mChildren[i];
            if (node.isActive && !node.IsCooling())
            {
                var result = node.Do();
                if (result == EResult.Success)
                {
                    OnReturnSuccess();
                    return EResult.Success;
                }

                if (result == EResult.Running)
                {
                    OnReturnRunning(i);
                    return result;
                }
            }
        }

        OnReturnFailed();
        return EResult.Failed;
    }
}
