/*
 * Plain class with empty Start and Update methods and no state.
 */
using UnityEngine;

public class StreamableWebRequest
{
    void Start()
    {
    }

    void Update()
    {
    }
}
