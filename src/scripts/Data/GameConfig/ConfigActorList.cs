/*
 * Fills the caller's list with actors whose monster_type column equals the given type; a null
 * table leaves the list untouched.
 */
using System.Collections.Generic;

public class ConfigActorList : TConfigList<ConfigActor>
{
    public void CollectActorByMonsterType(int type, List<ConfigActor> actorList)
    {
        if (mTable != null)
        {
            mTable.CollectByColumn("monster_type", type, actorList);
        }
    }
}
