/*
 * Passes the joystick direction to movement on every frame the stick is held.
 */
using UnityEngine;

public class UIBattleJoyStickWindow : UIWindow
{
    public UIBattleJoyStick joyStick;
    private bool mIsPressed;

    protected override void Update()
    {
        base.Update();

        if (joyStick.IsPressed())
        {
            mIsPressed = true;
            SingletonObject<ActorController>.Get().UpdateDirMove(joyStick.GetDirection());
        }
        else if(mIsPressed)
        {
            mIsPressed = false;
            SingletonObject<ActorController>.Get().UpdateDirMove(Vector3.zero);
        }
    }
}
