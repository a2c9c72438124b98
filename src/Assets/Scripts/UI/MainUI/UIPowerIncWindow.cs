/*
 * Pop-up that rolls the power label from one value to another and shows the running total increase
 * beside it. It hides itself after the label has been idle for over 3 seconds.
 */
using UnityEngine;

public class UIPowerIncWindow : UIWindow
{
    public UITigerMachineLabel powerLabel;
    public UILabel incLabel;

    private int mTotalInc;

    public void SetProperty(int from, int to)
    {
        powerLabel.SetProperty(from, to);
        mTotalInc = to - from;
        incLabel.text = mTotalInc.ToString();
    }

    public void SetToNumber(int to)
    {
        // Adds only the new step. Example: SetProperty(100, 150) shows 50, then SetToNumber(180)
        // adds 180 - 150 and shows 80.
        mTotalInc += to - powerLabel.toNumber;
        incLabel.text = mTotalInc.ToString();
        powerLabel.SetToNumber(to);
    }

    protected override void Update()
    {
        base.Update();
        if (powerLabel.idleTime > 3.0f)
        {
            Hide();
        }
    }
}
