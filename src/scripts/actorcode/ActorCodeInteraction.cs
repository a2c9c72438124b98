/*
 * Counts the actor's interaction and transport cooldowns down by frame time on each Update.
 */
using NetIOLayer;
using ProtoBuf;
using UnityEngine;

public class ActorCodeInteraction : ActorCode {
    
	public void Update()
    {
		// cd
        if (actor.interactiveCDSeconds.value > 0)
        {
            // A value can dip just below zero for one frame, for example 0.01 minus 0.016, before
            // the else clamps it to 0.
            actor.interactiveCDSeconds.value = actor.interactiveCDSeconds.value - Time.deltaTime;
        }
        else
        {
            actor.interactiveCDSeconds.value = 0;
        }

        if (actor.transportCDSeconds.value > 0)
        {
            actor.transportCDSeconds.value = actor.transportCDSeconds.value - Time.deltaTime;
        }
        else
        {
            actor.transportCDSeconds.value = 0;
        }
        
    }
}
