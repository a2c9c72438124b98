/*
 * Rotates the hero preview only while a press is held, scaling horizontal drag by frame time. A
 * rightward drag gives a negative rotation step.
 */
using UnityEngine;

public class UIHeroDragPanel : MonoBehaviour
{
    bool mPressed;

    void OnPress(bool f)
    {
        mPressed = f;
    }

    void OnDrag(Vector2 delta)
    {
        if(mPressed && SingletonObject<UIHeroController>.Get() != null)
        {
            SingletonObject<UIHeroController>.Get().IncRotation(-30f * Time.deltaTime * delta.x);
        }
    }

}
