/*
 * Unity MonoBehaviour component with empty Start and Update callbacks.
 */
using UnityEngine;

public class DBTableIndex : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
