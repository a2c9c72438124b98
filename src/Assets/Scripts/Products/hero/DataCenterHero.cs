/*
 * Keeps the client's roster of heroes, built from network role info, and tracks which hero is
 * selected. SetHero creates or updates a DataHero from a RoleInfo and copies into it the player's
 * level and the skill and equip slot levels. SelectHero points selectedHero at a roster entry or
 * at a fresh one. It then pushes that hero's skills, fight power and actor info to other
 * singletons and the UI. Both methods fire onHeroChangedAction only after their changes, so
 * listeners see the updated state.
 */
using System.Collections.Generic;
using NetIOLayer;

public class DataCenterHero : SingletonObject<DataCenterHero>
{
    /// <summary>
    /// Starts as an uninitialised DataHero until SelectHero replaces it.
    /// </summary>
    public DataHero selectedHero = new DataHero();
    public int selectedHeroID = 1;
    public int selectedHeroIDFromNet = -1;

    public List<DataHero> heroList = new List<DataHero>();
    public ActionWraper onHeroChangedAction = new ActionWraper();

    public void SetHero(RoleInfo netInfo)
    {
        // A hero whose Init fails is neither added nor announced, because the method returns
        // before onHeroChangedAction fires.
        DataHero hero = FindHero(netInfo.role_id);
        if (null == hero)
        {
            hero = new DataHero();
            if (hero.Init(netInfo.role_id))
            {
                heroList.Add(hero);
            }
            else
            {
                return;
            }
        }

        if (null != hero && null != hero.actorInfo)
        {
            hero.SetActorLevel(SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.value);
            for (int i = 0; i < netInfo.skill_slot_list.Count; ++i)
            {
                // Skill slots are numbered from 1, so list entry 0 sets slot 1, while equip slots
                // below start at 0.
                hero.SetSkillLevel(i + 1, netInfo.skill_slot_list[i]);
            }
            for (int i = 0; i < netInfo.equip_slot_list.Count; ++i)
            {
                hero.SetEquipLevel(i, netInfo.equip_slot_list[i]);
            }
        }
        onHeroChangedAction.Do();
    }

    public DataHero FindHero(int id)
    {
        foreach (DataHero hero in heroList)
        {
            if (hero.actorInfo.id == id)
            {
                return hero;
            }
        }
        return null;
    }

    public void SelectHero(int heroID)
    {
        selectedHeroID = heroID;
        // If the ID is not in heroList, a standalone DataHero is built for it but never added to
        // the roster.
        selectedHero = FindHero(selectedHeroID);
        if (null == selectedHero)
        {
            selectedHero = new DataHero();
            selectedHero.Init(heroID);
        }

        SingletonObject<DataCenterSelectedSkills>.Get().SelectSkills(selectedHeroID);
        // Power here includes the pet, unlike the comparison in GetMaxHeroPower.
        SingletonObject<DataCenterPlayerInfo>.Get().power.SetDirect(selectedHero.GetFightPower(bIncludePet: true));

        UIInterface.SetMainPlayerHeroInfo(selectedHero.actorInfo);

        onHeroChangedAction.Do();
    }

    public void RefreshPower()
    {
        if (null != selectedHero)
        {
            SingletonObject<DataCenterPlayerInfo>.Get().power.value = selectedHero.GetFightPower(bIncludePet: true);
        }
    }

    public bool IsAvatarFuncOpened()
    {
        return heroList.Count > 1 || SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.value >= 0;
    }

    public int GetMaxHeroPower()
    {
        int maxPower = 0;
        int curPower = 0;
        // Pet power is left out, and the result is 0 for an empty roster or when no hero's power
        // exceeds 0.
        foreach (var it in heroList)
        {
            curPower = it.GetFightPower(bIncludePet: false);
            if (maxPower < curPower)
            {
                maxPower = curPower;
            }
        }
        return maxPower;
    }
}
