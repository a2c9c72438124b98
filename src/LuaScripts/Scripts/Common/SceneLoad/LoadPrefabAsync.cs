/*
 * A yield instruction that never waits and loads nothing; the constructor ignores its arguments.
 */
using UnityEngine;

public class LoadPrefabAsync : CustomYieldInstruction
{
    public LoadPrefabAsync(string streamName, string assetName)
    {
        
    }

    public override bool keepWaiting
    {
        get { return false; }
    }
}
