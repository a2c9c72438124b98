/*
 * A plain pair of a skin id and a Transform slot, with no behaviour.
 */
using UnityEngine;

public class ConfigCallActor
{
    public int skinID;
    public Transform slot;
}
