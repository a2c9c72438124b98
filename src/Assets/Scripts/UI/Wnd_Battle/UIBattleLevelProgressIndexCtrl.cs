/*
 * Shows scene progress as "current/total" from battle data each time it is enabled, for example
 * 2/5.
 */
using UnityEngine;

public class UIBattleLevelProgressIndexCtrl : MonoBehaviour
{
    public UILabel label;

    private void SetSceneProgress(int index, int count)
    {
        label.text = string.Format("{0}/{1}", index, count);
    }

    void OnEnable()
    {
        SetSceneProgress(SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex, SingletonObject<DataCenterBattle>.Get().sceneProgressTotal);
    }
}
