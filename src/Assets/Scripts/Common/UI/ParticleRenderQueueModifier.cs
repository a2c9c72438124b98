/*
 * Puts every child particle renderer one sorting order above the given UI panel. It does this on
 * enable and again on start.
 */
using UnityEngine;

public class ParticleRenderQueueModifier : MonoBehaviour
{
    public UIPanel uipanel;
    private ParticleSystem[] _particles;

    private ParticleSystem[] allParticles
    {
        get
        {
            // The child list is cached and refilled only when it is missing or empty. Particle
            // systems added later are not picked up while the cache holds any entries.
            if (_particles == null || _particles.Length == 0)
            {
                _particles = GetComponentsInChildren<ParticleSystem>();
            }
            return _particles;
        }
    }

    private void OnEnable()
    {
        OnDepthChanged(uipanel.sortingOrder);
    }

    private void Start()
    {
        OnDepthChanged(uipanel.sortingOrder);
    }

    private void OnDisable()
    {
    }

    private void OnDepthChanged(int value)
    {
        for (int i = 0; i < allParticles.Length; ++i)
        {
            // The value +1 draws the particles above the panel's own content. For example, a panel
            // order of 5 gives 6.
            allParticles[i].GetComponent<Renderer>().sortingOrder = value + 1;
        }
    }
}
