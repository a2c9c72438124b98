/*
 * Shows wave progress on a slider, with one flag per star wave from battle data. Sync rebuilds
 * every flag and then applies the current wave. SetMonsterProgress fills the slider, lights flags
 * at or below the current index and marks the flag equal to it. mCurActiveStar keeps the passed
 * count between calls, so a sound plays only when that count grows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBattleLevelProgressCtrl : MonoBehaviour
{
    public UISlider slider;
    public UISprite sliderBG;

    public GameObject flagPrefab;

    List<UIBattleLevelProgressMonsterFlag> mMonsterFlags = new List<UIBattleLevelProgressMonsterFlag>();
    int mCurActiveStar;

    void Start()
    {
        Sync();
    }

    public void ClearMonsterFlag()
    {
        foreach(UIBattleLevelProgressMonsterFlag flag in mMonsterFlags)
        {
            ResLoader.DestroyObject(flag.gameObject);
        }

        mMonsterFlags.Clear();
    }

    public void AddMonsterFlag(int monsterCurIndex, int monsterTotal, bool isBig)
    {
        // A flag sits at its share of the total: index 3 of 12 is a quarter of the way along the
        // background width. Big flags keep full scale and small ones use 0.76.
        UIBattleLevelProgressMonsterFlag monsterFlag = ResLoader.LoadInstance<UIBattleLevelProgressMonsterFlag>(flagPrefab, slider.transform);

        if(monsterFlag != null)
        {
            monsterFlag.SetProperty(monsterCurIndex);

            monsterFlag.transform.localPosition = GetFlagLocalPos((float)monsterCurIndex / monsterTotal);
            monsterFlag.transform.localScale = Vector3.one * (isBig?1:0.76f);
            mMonsterFlags.Add(monsterFlag);
        }
    }

    public void SetMonsterProgress(int monsterCurIndex, int monsterTotal)
    {
        // monsterTotal must be non-zero; 6 of 12 fills the slider to 0.5.
        slider.value = (float)monsterCurIndex / monsterTotal;
        int curPassCount = 0;

        foreach (UIBattleLevelProgressMonsterFlag monsterFlag in mMonsterFlags)
        {
            bool open = monsterFlag.GetIndexValue() <= monsterCurIndex;

            if (open==true) 
            {
                curPassCount += 1;
            }

            monsterFlag.spriteFlag.gameObject.SetActive(open);
            
            monsterFlag.flagEffects.gameObject.SetActive(monsterFlag.GetIndexValue() == monsterCurIndex);

            monsterFlag.PlaySoundClip(monsterCurIndex);

        }

        // Passed counts 1 to 4 play the matching sound. Sound 5 plays when every flag has passed
        // or the count reaches 5: 3 of 8 plays GAME_Progress_3, and 6 of 8 plays GAME_Progress_5.
        if (curPassCount > mCurActiveStar)
        {
            if (curPassCount == mMonsterFlags.Count)
            {
                SingletonObject<SoundMgr>.Get().PlaySound("GAME_Progress_5");
            }
            else if (curPassCount < 5)
            {
                SingletonObject<SoundMgr>.Get().PlaySound("GAME_Progress_" + curPassCount);
            }
            else
            {
                SingletonObject<SoundMgr>.Get().PlaySound("GAME_Progress_5");
            }
        }
        
        mCurActiveStar = curPassCount;
    }

    public Vector3 GetFlagLocalPos(float progress)
    {
        return new Vector3(progress * sliderBG.width,0,0);
    }

    public void Sync()
    {
        DataCenterBattle dataBattle = SingletonObject<DataCenterBattle>.Get();

        // Old flags are destroyed first, so repeated syncs don't stack flags.
        ClearMonsterFlag();

        foreach(int i in dataBattle.big_star_list)
        {
            AddMonsterFlag(i, dataBattle.monsterProgressTotal, true);
        }

        foreach(int i in dataBattle.small_star_list)
        {
            AddMonsterFlag(i, dataBattle.monsterProgressTotal, false);
        }

        SetMonsterProgress(dataBattle.monsterProgressCurIndex, dataBattle.monsterProgressTotal);
    }

}
