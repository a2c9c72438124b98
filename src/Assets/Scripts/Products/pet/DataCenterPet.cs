/*
 * Holds the player's pet list and the ID and fight power of the controlled pet, and passes
 * single-pet changes to the pet and pet-feed windows when they are open. SetNetPetListData
 * rebuilds the whole list from network data and notifies listeners once at the end.
 * SetOnePetByData, SetCtrlPet and SetOnePetNicknameByID each update one pet and then call
 * SetOnePetOnWindow. SetNetPetData is the shared step that replaces or appends a pet by ID and
 * keeps the cached control power current.
 */
using System.Collections.Generic;
using NetIOLayer;

public class DataCenterPet : SingletonObject<DataCenterPet>
{
    public ValueDelegate<int> ctrlPetID = new ValueDelegate<int>();
    public RefValueDelegate<List<DataPet>> petList = new RefValueDelegate<List<DataPet>>();
    int curCtrlPetFightPower;

    void Start()
    {
        // -1 marks no controlled pet, and GetCtrlPet then returns null unless some pet has that
        // ID.
        ctrlPetID.value = -1;
        petList.value = new List<DataPet>();
    }

    public DataPet GetCtrlPet()
    {
        return FindPet(ctrlPetID.value);
    }

    public DataPet FindPet(int id)
    {
        if (null == petList.value)
            return null;
        foreach (DataPet pet in petList.value)
        {
            if (pet.petData.pet_id == id)
            {
                return pet;
            }
        }
        return null;
    }

    public bool ContainsPet(int id)
    {
        return null != FindPet(id);
    }

    public int GetPetIndex(int id)
    {
        for (int i = 0; i < petList.value.Count; ++i)
        {
            if (petList.value[i].petData.pet_id == id)
            {
                return i;
            }
        }
        return -1;
    }
    public void SetCtrlPet(int id, int fightPower)
    {
        ctrlPetID.value = id;
        // The power passed in is cached as is, and SetNetPetData overwrites it the next time the
        // controlled pet's data arrives.
        curCtrlPetFightPower = fightPower;

        DataPet netPet = FindPet(id);
        // When the ID is not in the list, the windows are handed null.
        SetOnePetOnWindow(netPet);
    }

    public void SetOnePetNicknameByID(int id, string newNickname)
    {
        int index = GetPetIndex(id);
        if (-1 == index)
            return;
        petList.value[index].petData.pet_nick = newNickname;

        SetOnePetOnWindow(petList.value[index]);
    }

    /// <summary>
    /// 另一个函数为：SetNetPetListData，根据宠物列表来设置信息
    /// </summary>
    public void SetOnePetByData(PetData petData)
    {
        DataPet netPet = SetNetPetData(petData);
        // 这个接口可能被其他界面使用到，所以我不想轻易改动他，兼容他之前的功能
        SetOnePetOnWindow(netPet);
    }

    public void SetNetPetListData(List<PetData> pets)
    {
        // The list is cleared in place first, so a null argument returns with an empty list and
        // skips the final reassignment below.
        petList.value.Clear();

        if (null == pets)
            return;

        foreach (PetData petData in pets)
        {
            SetNetPetData(petData);
        }

        petList.value = petList.value;  // 保证收到全部消息之后再通知ui刷新
    }

    public int GetCurCtrlPetFightPower()
    {
        return curCtrlPetFightPower;
    }

    /// <summary>
    /// 处理单个网络数据
    /// </summary>
    public DataPet SetNetPetData(PetData petData)
    {
        DataPet data = new DataPet();
        data.Init(petData);

        // A new DataPet replaces the old one at the same index, so references to the previous
        // object are no longer in the list.
        int index = GetPetIndex(petData.pet_id);
        if (-1 == index)
        {
            petList.value.Add(data);
        }
        else
        {
            petList.value[index] = data;
        }

        // Updates to other pets leave curCtrlPetFightPower unchanged.
        if (data.petData.pet_id == ctrlPetID.value)
        {
            curCtrlPetFightPower = data.GetFightPower();
        }
        return data;
    }

    public int GetMaxPetPower()
    {
        int maxPower = 0;
        int curPower = 0;
        foreach (var pet in petList.value)
        {
            curPower = pet.GetFightPower();
            if (maxPower < curPower)
            {
                maxPower = curPower;
            }
        }
        return maxPower;
    }

    private void SetOnePetOnWindow(DataPet dataPet)
    {
        // Each window is looked up on every call and skipped when it is not found. CallFunc
        // receives the target method name as a string.
        UIWindow petWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainPetWindow);
        if (petWindow)
        {
            petWindow.CallFunc("SetOnePet", dataPet);
        }

        UIWindow petFeedWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainPetFeedWindow);
        if (petFeedWindow)
        {
            petFeedWindow.CallFunc("SetProperty", dataPet);
        }
    }
}
