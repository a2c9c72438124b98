/*
 * Base for material item detail windows. It watches item changes only from show finish until
 * disable, and passes each change to an overridable hook.
 */
using UnityEngine;

//物品：材料/材料宝箱/图纸碎片，详情界面
public class UIItemMtrlWindow : UIWindow
{
    protected override void OnShowFinished()
    {
        base.OnShowFinished();

        //每次show之前，DataCenterItem.SetCacheAll接口会导致onItemChanged回调，如果此时当前窗口是active的，就会发送两条同样的协议
        //所以改为onShowFinished回调之后再注册
        DataCenterItem.Get().onItemChanged.value += OnItemChanged;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if(DataCenterItem.Get() != null)
        { 
            DataCenterItem.Get().onItemChanged.value -= OnItemChanged;
        }
    }

    /// <summary>
    /// Does nothing here; subclasses override it to react when items change.
    /// </summary>
    protected virtual void OnItemChanged()
    {

    }

}
