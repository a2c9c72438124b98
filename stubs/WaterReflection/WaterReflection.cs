// Stand-in for the WaterReflection scene component (global namespace): a reflection renderer that draws nothing; only enabled matters.
using UnityEngine;

public class WaterReflection : MonoBehaviour
{
}
