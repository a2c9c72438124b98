/*
 * Tracks whether the player's own actor stands on water and uses that to drive a water-surface
 * particle effect and the actor's ground material. Every frame, Update casts down for solid ground
 * and for water and writes the result into landingOnWater. OnWaterLandingChanged, registered on
 * that value in Awake, loads the effect the first time water is entered. It then plays or stops
 * the effect's particles and sets curGroundMtrl to Water or Grass.
 */
using UnityEngine;

public class ActorNodeWaterWave : ActorSubNode
{
    private GameObject mWaterEffect;
    private ValueDelegate<bool> landingOnWater = new ValueDelegate<bool>();

    private void Awake()
    {
        landingOnWater.AddCB(OnWaterLandingChanged);
    }

    private void Update()
    {
        UpdateLandingWater();
    }

    /// <summary>
    /// This is async void: the first switch to water awaits the effect load before playing it, and
    /// later calls reuse mWaterEffect.
    /// </summary>
    private async void OnWaterLandingChanged(bool prev, bool cur)
    {
        if (mWaterEffect == null && cur)
            mWaterEffect = await ResLoader.LoadFromAllAsync("EffectPublic", "eff_r_move_shuimian", ResLoader.DefaultSlot());

        if (mWaterEffect != null)
        {
            var partiles = mWaterEffect.GetComponentsInChildren<ParticleSystem>();
            foreach (var p in partiles)
            {
                if (cur)
                {
                    p.Play();
                }
                else
                {
                    p.Stop();
                }
            }
        }

        if (cur)
        {
            actor.curGroundMtrl = EGroundMtrl.Water;
        }
        else
        {
            actor.curGroundMtrl = EGroundMtrl.Grass;
        }
    }

    void UpdateLandingWater()
    {
        if (actor.isSelf)
        {
            Vector3 cur = default(Vector3);
            bool landingCollider = false;
            // The ground ray runs from 1 unit above to 5 below the feet, and the water ray from 5
            // above to 5 below, so water slightly above the feet is still found.
            if (UtilPhy.RayCastGround(actor.GetPos() + Vector3.up, actor.GetPos() - Vector3.up * 5, ref cur))
            {
                landingCollider = true;
            }

            Vector3 next = default(Vector3);
            bool landingWater = false;
            if (UtilPhy.RayCastWater(actor.GetPos() + Vector3.up * 5, actor.GetPos() - Vector3.up * 5, ref next))
            {
                landingWater = true;

                if (mWaterEffect != null)
                {
                    // The effect follows the water hit point, but only once it has loaded.
                    mWaterEffect.transform.position = next;
                }
            }

            if (landingWater)
            {
                if (landingCollider)
                {
                    // Water wins when the ground hit lies below the surface, for example ground at
                    // y -1 under water at y 0. Ground at or above the water level counts as dry
                    // land.
                    if (cur.y < next.y)
                    {
                        landingOnWater.value = true;
                    }
                    else
                    {
                        landingOnWater.value = false;
                    }
                }
                else
                {
                    landingOnWater.value = true;
                }
            }
            else
            {
                landingOnWater.value = false;
            }
        }
    }
}
