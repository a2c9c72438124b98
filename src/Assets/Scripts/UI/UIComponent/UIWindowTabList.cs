/*
 * On Tab release, moves input focus to the next entry of widgets, wrapping to the first; Start
 * focuses the first.
 */
using UnityEngine;

public class UIWindowTabList : MonoBehaviour 
{
    public UIInput[] widgets;

    private int mIndex;
    private UIWindow mWindow;

    void Start()
    {
        mWindow = this.GetComponent<UIWindow>();
        SelectInput(0);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Tab))
        {
            // Ignored when the host window is not the UI focus window; with no UIWindow component,
            // Tab always acts.
            if(mWindow != null && SingletonObject<UI>.Get().GetFocusWindow() != mWindow)
            {
                return;
            }

            int index = FindCurrentIndex();
            if (index < 0)
            {
                // Focus outside the list, or no focus at all, jumps to the first input.
                SelectInput(0);
                return;
            }
            else
            {
                // Example: with 3 inputs and index 2, (2 + 1) % 3 gives 0.
                mIndex = (index + 1) % widgets.Length;
                SelectInput(mIndex);
            }
        }
    }

    void SelectInput(int i)
    {
        mIndex = i;
        // Skips out-of-range indices, such as 0 on an empty array.
        if (i < widgets.Length)
        {
            widgets[i].isSelected = true;
        }
    }

    int FindCurrentIndex()
    {
        if (UIInput.selection != null)
        {
            for (int i = 0; i < widgets.Length; ++i)
            {
                if (widgets[i] == UIInput.selection)
                    return i;
            }
        }
        return -1;
    }
}
