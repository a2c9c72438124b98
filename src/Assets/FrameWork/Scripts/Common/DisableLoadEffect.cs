/*
 * When this object is disabled, spawns the assigned prefab through ResLoader, resetting its
 * transform before placing it here.
 */
using UnityEngine;

public class DisableLoadEffect : MonoBehaviour
{
    public GameObject prefab;
	void OnDisable()
    {
        GameObject effect = ResLoader.LoadInstance(prefab, ResLoader.DefaultSlot());
        if (effect != null)
        {
            effect.transform.Reset();
            effect.transform.position = transform.position;
        }
    }
}
