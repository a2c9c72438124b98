/*
 * Minimap window that loads a background for the current chapter and takes its region from it. It
 * then creates actor markers, which place themselves with WorldPosToLocalPos. CreatePoint returns
 * null until the background load has set region.
 */
using System;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using UnityEngine;

public class UIBattleMiniMapWindow : UIWindow
{
    public UILabel labelSceneName;
    public Transform mapParent;
    [HideInInspector]
    public UIIcon mapIcon;
    [HideInInspector]
    public Transform slotPointList;
    [HideInInspector]
    public UIWidget region;

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        // With no map level info, the default background loads and the scene name label keeps its
        // text. A level whose chapter is not found loads no background.
        ConfigLevel info = SingletonObject<DataCenterLevel>.Get().mapLevelInfo;
        if(info != null)
        {
            int chapterId = info.chapter;
            ConfigChapter chapter = SingletonObject<DataCenterLevel>.Get()
                .GetSelectedChapterList().Find(chapterId);
            if(chapter != null)
            {
                LoadMinimapBG(chapter.minimapName);
                labelSceneName.text = chapter.name + "-" + info.level_name;
            }
        }
        else
        {
            LoadMinimapBG("UIBattleMiniMapBG_01");
        }
    }

    private void LoadMinimapBG(string minimapName)
    {

        // The callback copies the loaded background's slot list and region into this window;
        // region stays null until it runs.
        ResLoader.LoadFromAllAsync<UIBattleMiniMapBG>(this.resPath, minimapName, mapParent, bg =>
        {
            slotPointList = bg.slotPointList;
            region = bg.region;


        });
    }

    public async Task<UIBattleMiniMapPoint> CreatePoint(Actor actor)
    {
        if (region == null)
        {
            return null;
        }
        Actor selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        UIBattleMiniMapPoint point = null;
        // The marker prefab depends on the actor's relation to the local actor: self, enemy of
        // self, or anything else as a friend.
        if (actor.isSelf)
        {
            point = await ResLoader.LoadFromAllAsync<UIBattleMiniMapPoint>(this.resPath, "UIBattleMinimapPointSelf",region.transform);
        }
        else if (actor.IsEnemy(selfActor))
        {
            point = await ResLoader.LoadFromAllAsync<UIBattleMiniMapPoint>(this.resPath, "UIBattleMinimapPointMonster", region.transform);
        }
        else
        {
            point = await ResLoader.LoadFromAllAsync<UIBattleMiniMapPoint>(this.resPath, "UIBattleMinimapPointFriend", region.transform);
        }
        if (point != null)
        {
            point.SetProperty(this, actor);
        }
        return point;
    }

    /// <summary>
    /// Stretches the world x range -15.7 to 17 and the z range -10 to 7 across the region's width
    /// and height around its center, then negates both axes. With a 200-wide region, x = 0.65 gives
    /// 0, and x = 17 gives 100, which is returned as -100. Positions outside these ranges map
    /// outside the region.
    /// </summary>
    public Vector3 WorldPosToLocalPos(Vector3 worldPos)
    {
        float minX = -15.7f;
        float maxX = 17f;
        float minZ = -10f;
        float maxZ = 7f;
        float minL = -region.width * 0.5f;
        float maxL = region.width * 0.5f;
        float minV = -region.height * 0.5f;
        float maxV = region.height * 0.5f;
        float x = (worldPos.x - minX) / (maxX - minX);
        float y = (worldPos.z - minZ) / (maxZ - minZ);
        float resultX = x * (maxL - minL) + minL;
        float resultY = y * (maxV - minV) + minV;
        return new Vector3(-resultX, -resultY, 0f);
    }
}
