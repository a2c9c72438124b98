/*
 * Pairs each direction between client and gate, fight, server or world.
 */
namespace NetIOLayer
{
	public enum MessageCategory
	{
		ClientToGate,
		GateToClient,
		ClientToFight,
		FightToClient,
		ClientToServer,
		ServerToClient,
		ClientToWorld,
		WorldToClient,
	}
}
