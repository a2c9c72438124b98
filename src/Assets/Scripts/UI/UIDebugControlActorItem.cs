/*
 * Debug list row for one actor config. It shows the name and ID, and a click creates a debug actor
 * from that ID.
 */
using UnityEngine;

public class UIDebugControlActorItem : MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelID;

    private ConfigActor mInfo;

    public void SetProperty(ConfigActor info)
    {
        mInfo = info;
        labelName.text = info.name;
        labelID.text = info.id.ToString();
    }

    private void OnClick()
    {
        // Relies on SetProperty having stored mInfo before any click.
        SingletonObject<DebugActor>.Get().CreateDebugActor(mInfo.id, true);
    }
}
