/*
 * Tags an effect object with a quality level; Null is zero.
 */
using UnityEngine;

public class EffectLOD : MonoBehaviour 
{
    public enum Level
    {
        Null = 0,
        High = 1,
        Medium = 2,
        Low = 3,
    }
    public Level level;
}
