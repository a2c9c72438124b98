/*
 * UIWindow subclass whose OK and Cancel handlers have empty bodies, so calling either changes
 * nothing.
 */
using UnityEngine;

public class UIResErrorWindow : UIWindow
{
    public void OnOK()
    {

    }

    public void OnCancel()
    {

    }
}
