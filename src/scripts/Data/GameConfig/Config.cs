/*
 * Holds each game config table as a public field of one persistent MonoBehaviour and drives the
 * tables through reflection. LoadAll, BinaryWrite, EditorLoadAllConfig and OnDestroy each walk
 * GetFields() and cast each field to IConfigList, passing the field name as the table's file name.
 * At runtime, Create makes the instance and Start keeps it across scenes. The LoadAll coroutine
 * then loads text in the editor and binary otherwise, patches in the channel gate list and reloads
 * rand_sequence before setting mLoadFinished. In the editor, BinaryExport builds a throwaway
 * instance, reads the .txt sources from disk and writes binaries.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

public class Config : SingletonObject<Config>
{
    /// <summary>
    /// Set only at the very end of LoadAll. It turns later LoadAll calls into no-ops and decides
    /// whether OnDestroy unloads the tables.
    /// </summary>
    bool mLoadFinished = false;

    public bool IsLoadFinished()
    {
        return mLoadFinished;
    }

    public static void Create()
    {
        if (Config.Get() == null)
        {
            GameObject config = new GameObject("Config");
            config.AddComponent<Config>();
        }
    }

    // 导出二进制文件
    public static void BinaryExport()
    {
        // Export runs only when no Config exists yet; with a live instance the call returns
        // without writing anything. The temporary object is loaded, exported and then destroyed
        // immediately, so it is not left in the scene.
        if (Config.Get() == null)
        {
            GameObject go = new GameObject("Config");
            Config config = go.AddComponent<Config>();
            config.EditorLoadAllConfig();
            config.BinaryWrite();
            UnityEngine.Object.DestroyImmediate(go);
        }
    }

    public void BinaryWrite()
    {
        try
        {
            // Each table writes under its own field name, so the skill field is exported as
            // "skill". One try covers the whole loop, so an exception in any table stops the
            // remaining exports and skips the success log.
            System.Reflection.FieldInfo[] fieldInfos = this.GetType().GetFields();

            foreach (System.Reflection.FieldInfo field in fieldInfos)
            {
                if (field.IsPublic)
                {
                    IConfigList config = field.GetValue(this) as IConfigList;
                    if (config != null)
                        config.BinaryWrite(field.Name);
                }
            }

            Debug.Log("config export success");
        }
        catch (System.Exception except)
        {
            Debug.LogError(except);
        }
    }

    // 读取config目录下的所有config
    public IEnumerator LoadAll(System.Action<float> percentCB)
    {
        // After a completed load this coroutine returns at once without yielding.
        if (!mLoadFinished)
        {
            System.Reflection.FieldInfo[] fieldInfos = this.GetType().GetFields();

            for (int i = 0; i < fieldInfos.Length; i++)
            {
                System.Reflection.FieldInfo field = fieldInfos[i];
                // Assumes every public field holds a non-null IConfigList; a public field of any
                // other type would leave config null here.
                IConfigList config = field.GetValue(this) as IConfigList;
                if (Util.IsEditor())
                {
                    config.LoadText(field.Name);
                }
                else
                {
                    config.LoadBinary(field.Name);
                }
                // Yields once per table, so loading is spread over frames instead of blocking one
                // frame.
                yield return new WaitForEndOfFrame();
                if (percentCB != null)
                {
                    // Progress is reported after each table as i/count. With 4 tables the callback
                    // gets 0, 0.25, 0.5 and 0.75 but not 1.0, so completion has to be read from
                    // IsLoadFinished or the end of the coroutine.
                    percentCB(i / (float)fieldInfos.Length);
                }
            }

            // 再加载渠道专用gate_list
            LoadGateList();

            // rand_sequence is read again from text in every build, after the loop has already
            // loaded it as text or binary.
            rand_sequence.LoadText("rand_sequence");

            mLoadFinished = true;
        }
    }

    void EditorLoadAllConfig()
    {
        System.Reflection.FieldInfo[] fieldInfos = this.GetType().GetFields();
        foreach (System.Reflection.FieldInfo field in fieldInfos)
        {
            if (field.IsPublic)
            {
                try
                {
                    // Reads straight from Application.dataPath, so the skill field maps to
                    // .../FrameWork/ResourcesAsset/Configs/skill.txt. A missing or unparsable file
                    // is logged and only that table is skipped; the rest still load.
                    string fileContent = File.ReadAllText(Application.dataPath +
                        "/FrameWork/ResourcesAsset/Configs/" + field.Name + ".txt");
                    IConfigList config = field.GetValue(this) as IConfigList;
                    config.LoadContent(field.Name, fileContent);
                }
                catch (System.Exception except)
                {
                    Debug.LogError(except);
                }
            }
        }
    }

    void LoadGateList()
    {
        // If the channel asset is absent, gate_list keeps whatever the generic loop loaded under
        // its field name.
        TextAsset textAssetGateList = ResLoader.LoadText("ConfigGateList", Constant.GetChannelName());
        if (textAssetGateList != null)
        {
            gate_list.LoadContent(Constant.GetChannelName(), textAssetGateList.text);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Tables are unloaded only when the object is destroyed before LoadAll finished; after a
        // completed load they are left as they are.
        if (!this.mLoadFinished)
        {
            System.Reflection.FieldInfo[] fieldInfos = this.GetType().GetFields();
            foreach (System.Reflection.FieldInfo field in fieldInfos)
            {
                IConfigList config = field.GetValue(this) as IConfigList;
                config.Unload();
            }
        }
    }

    void Start()
    {
        // Keeps the config object, and with it the loaded tables, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Each public field below is a table found by reflection, and its name is the file name used
    /// for loading and export. Renaming a field changes which file it reads, and any new public
    /// field must be an IConfigList.
    /// </summary>
    public ConfigWordParamList world_param = new ConfigWordParamList();
    public ConfigWordParamList public_param = new ConfigWordParamList();
    public ConfigWordParamList local_param = new ConfigWordParamList();
    public ConfigActorList monster_stats = new ConfigActorList();
    public ConfigBuffList Buff = new ConfigBuffList();
    public ConfigLevelSceneList level_scene = new ConfigLevelSceneList();
    public ConfigCharacterStatList character_stats = new ConfigCharacterStatList();
    public ConfigSkillList skill = new ConfigSkillList();
    public ConfigSkillCharacterStatList skill_character_stats = new ConfigSkillCharacterStatList();
    public ConfigEquipmentStatList equipment_stats = new ConfigEquipmentStatList();
    public ConfigSkinList skin = new ConfigSkinList();
    public ConfigItemList Item = new ConfigItemList();
    public ConfigSoundFeedbackList sound_feedback = new ConfigSoundFeedbackList();
    public ConfigLevelReliveList level_relive = new ConfigLevelReliveList();
    public ConfigLevelList level = new ConfigLevelList();
    public ConfigServerList gate_list = new ConfigServerList();
    public ConfigActorSentenceList actor_sentence = new ConfigActorSentenceList();
    public TConfigList<ConfigHitEffectFeedBack> hiteffect_feedback = new TConfigList<ConfigHitEffectFeedBack>();

    public ConfigSkillLevelUpList skill_levelup = new ConfigSkillLevelUpList();
    public ConfigEquipmentLevelUpList equipment_levelup = new ConfigEquipmentLevelUpList();

    public TConfigList<ConfigChapter> chapter = new TConfigList<ConfigChapter>();
    public TConfigList<ConfigChapter> chapter_activity = new TConfigList<ConfigChapter>();

    public ConfigShopList shop = new ConfigShopList();
    public ConfigRandNumber rand_sequence = new ConfigRandNumber();
    public ConfigGuideTextList guide_text = new ConfigGuideTextList();
    public ConfigTipTextList tip_text = new ConfigTipTextList();
    public ConfigAvatarList avatar = new ConfigAvatarList();
    public ConfigRandNicknameList rand_nickname_last = new ConfigRandNicknameList();
    public ConfigRandNicknameList rand_nickname_first = new ConfigRandNicknameList();
    public ConfigAddictionPreventionTipList addiction_prevention_tips = new ConfigAddictionPreventionTipList();
    public ConfigLevelNPCList level_npc_list = new ConfigLevelNPCList();
    public ConfigPetStatsList pet_stats = new ConfigPetStatsList();
    public ConfigDailySignList daily_sign = new ConfigDailySignList();
    public ConfigAchievementList achievement = new ConfigAchievementList();
    public ConfigAchievementPointList achievement_point = new ConfigAchievementPointList();
    public ConfigMissionList mission = new ConfigMissionList();
    public ConfigMissionPointList mission_point = new ConfigMissionPointList();
    public ConfigEnvironmentList environment = new ConfigEnvironmentList();
    public ConfigBattleTowerList battle_tower = new ConfigBattleTowerList();
    public ConfigMailList mail = new ConfigMailList();
}
