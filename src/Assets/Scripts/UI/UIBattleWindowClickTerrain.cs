/*
 * Passes press and release on this object to the actor controller; Awake disables the component on
 * mobile.
 */
using UnityEngine;

public class UIBattleWindowClickTerrain : MonoBehaviour
{
    private void Awake()
    {
        this.enabled = !Util.IsMobile();
    }

    private void OnPress(bool isPress)
    {
        if (SingletonObject<ActorController>.Get() != null)
        {
            SingletonObject<ActorController>.Get().OnPress(isPress);
        }
    }
}
