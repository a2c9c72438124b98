/*
 * Shows a buff's icon texture on a renderer and moves the object to the player's own actor
 * position every frame.
 */
using UnityEngine;

public class BuffIconEffect : MonoBehaviour
{
    public Renderer iconRender;

    public async void SetProperty(int buffID)
    {
        var buffCfg = SingletonObject<Config>.Get().Buff.Find(buffID);
        if (buffCfg != null)
        {
            var tx = await ResLoader.LoadTextureAsync("UI/Icons/Buff/", buffCfg.icon);
            if (tx != null)
            {
                iconRender.material.SetTexture("_MainTex", tx);
            }
        }
        
        // Runs even when the config entry or texture is missing, detaching the icon from its
        // parent and resetting its rotation.
        transform.parent = null;
        transform.localRotation = Quaternion.identity;
    }

    private void Update()
    {
        Actor mainActor = SingletonObject<ActorMgr>.Get().selfActor;
        if (mainActor != null)
        {
            this.transform.position = mainActor.GetPos();
        }
    }
}
