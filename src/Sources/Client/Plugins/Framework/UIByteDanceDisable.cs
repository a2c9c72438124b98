/*
 * Deactivates its GameObject in Awake when the ChannelBase singleton's channel check returns true.
 */
using UnityEngine;

public class UIByteDanceDisable : MonoBehaviour
{
    void Awake()
    {
        if(SingletonObject<ChannelBase>.Get().IsByteDance())
        {
            gameObject.SetActive(false);
        }
    }
}
