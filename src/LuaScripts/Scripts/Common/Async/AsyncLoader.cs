/*
 * Wraps asynchronous loads from ResLoader in Unity custom yield instructions so a coroutine can
 * yield on them. Each constructor starts the load at once, and keepWaiting stays true until the
 * awaited task completes, after which the result is in obj. Load is async void and is not awaited
 * by the constructor, so if the awaited task faults, the flag is never set and keepWaiting stays
 * true.
 */
using UnityEngine;
using System;
using System.Threading.Tasks;
using StarkMini;
using UnityEngine.ResourceManagement.AsyncOperations;

public class AsyncPrefabLoader : CustomYieldInstruction
{
    /// <summary>
    /// Null until the load finishes; read it only once keepWaiting is false.
    /// </summary>
    public GameObject obj;

    bool mLoadFinished = false;

    /// <summary>
    /// Uses the slot from ResLoader.DefaultSlot() when none is given.
    /// </summary>
    public AsyncPrefabLoader(string streamName, string assetName)
    {
        Load(streamName, assetName, ResLoader.DefaultSlot());
    }

    public AsyncPrefabLoader(string streamName, string assetName, Transform slot)
    {
        Load(streamName, assetName, slot);
    }

    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    /// <summary>
    /// Runs synchronously up to the first await, so an already completed task can set the flag
    /// before the constructor returns.
    /// </summary>
    protected async void Load(string streamName, string assetName, Transform slot)
    {
        obj = await ResLoader.LoadFromAllAsync(streamName, assetName, slot);
        mLoadFinished = true;
    }
}

/// <summary>
/// Generic form; the typed loaders below differ only in the fixed asset type they request.
/// </summary>
public class AsyncAssetLoader<T> : CustomYieldInstruction where T : UnityEngine.Object
{
    public T obj;

    bool mLoadFinished = false;

    public AsyncAssetLoader(string streamName, string assetName)
    {
        Load(streamName, assetName);
    }

    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    protected async void Load(string streamName, string assetName)
    {
        obj = await ResLoader.LoadAssetAsync<T>(streamName, assetName);
        mLoadFinished = true;
    }
}

public class AsyncTextLoader : CustomYieldInstruction
{
    public TextAsset obj;

    bool mLoadFinished = false;

    public AsyncTextLoader(string streamName, string assetName)
    {
        Load(streamName, assetName);
    }

    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    protected async void Load(string streamName, string assetName)
    {
        obj = await ResLoader.LoadAssetAsync<TextAsset>(streamName, assetName);
        mLoadFinished = true;
    }
}

public class AsyncFontLoader : CustomYieldInstruction
{
    public Font obj;

    bool mLoadFinished = false;

    public AsyncFontLoader(string streamName, string assetName)
    {
        Load(streamName, assetName);
    }

    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    protected async void Load(string streamName, string assetName)
    {
        obj = await ResLoader.LoadAssetAsync<Font>(streamName, assetName);
        mLoadFinished = true;
    }
}

public class AsyncMaterialLoader : CustomYieldInstruction
{
    public Material obj;

    bool mLoadFinished = false;

    public AsyncMaterialLoader(string streamName, string assetName)
    {
        Load(streamName, assetName);
    }

    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    protected async void Load(string streamName, string assetName)
    {
        obj = await ResLoader.LoadAssetAsync<Material>(streamName, assetName);
        mLoadFinished = true;
    }
}

public class AsyncTextureLoader : CustomYieldInstruction
{
    public Texture obj;

    bool mLoadFinished = false;

    public AsyncTextureLoader(string streamName, string assetName)
    {
        Load(streamName, assetName);
    }

    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    protected async void Load(string streamName, string assetName)
    {
        obj = await ResLoader.LoadAssetAsync<Texture>(streamName, assetName);
        mLoadFinished = true;
    }
}

/// <summary>
/// Loads every asset matching key without keeping the results; only progress and completion are
/// exposed.
/// </summary>
public class AsyncAssetListLoader : CustomYieldInstruction
{
    AsyncOperationHandle mHandle;

    bool mLoadFinished = false;

    public AsyncAssetListLoader(string key)
    {
        Load(key);
    }

    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    /// <summary>
    /// The handle is assigned synchronously in the constructor, before the first await, so percent
    /// is readable right away.
    /// </summary>
    public float percent
    {
        get
        {
            return mHandle.PercentComplete;
        }
    }

    protected async void Load(string key)
    {
        mHandle = StarkMini.ResLoader.LoadAssetsAsync<UnityEngine.Object>(key, null, null, true);
        await mHandle.Task;
        mLoadFinished = true;
    }
}

/// <summary>
/// Lets a coroutine wait on any Task.
/// </summary>
public class AsyncWaitTaskFinished : CustomYieldInstruction
{
    bool mLoadFinished = false;

    public AsyncWaitTaskFinished(Task task)
    {
        Load(task);
    }

    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    protected async void Load(Task task)
    {
        await task;
        mLoadFinished = true;
    }
}
