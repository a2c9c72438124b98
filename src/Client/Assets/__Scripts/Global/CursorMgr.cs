/*
 * After each frame's updates, shows the attack cursor while the mouse is over a monster and the
 * normal cursor otherwise. The hotspot is the texture's top-left corner.
 */
using UnityEngine;

public class CursorMgr : SingletonObject<CursorMgr>
{
    public Texture2D normal;
    public Texture2D attack;

	private void LateUpdate ()
    {
	    if(ActorMgr.Get() != null)
        {
            Actor tmpActor = ActorSelectionMgr.Get().GetMouseOverActor();

            if (tmpActor != null && tmpActor.IsMonster())
            {
                Cursor.SetCursor(attack, Vector2.zero, CursorMode.Auto);
            }
            else
            {
                Cursor.SetCursor(normal, Vector2.zero, CursorMode.Auto);
            }
        }
	}
}
