/*
 * Edits battle movement and skill shortcut keys. Current bindings are loaded from
 * DataCenterSetting into UIInput fields, and Update captures key presses while a field is focused.
 * Choosing a key already held by another field swaps the two, and everything is written back on
 * OK. Mouse-button toggles are saved to DataCenterSetting and PlayerPrefs at once, while keyboard
 * bindings are committed only by OnOK. mPrevValues holds each field's last accepted key and is
 * filled by ReadFromSetting in OnShowFinished, so the change and Update handlers act only on
 * fields loaded there.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIBattleSettingShortKeyWindow : UIWindow
{
    public Color colorEnable;
    public Color colorDisable;
    public UIToggle toggleMouseCtrl;
    public UIToggle toggleKeyCtrl;
    public UILabel[] labelMoveList;
    public UIInput[] inputKeys;

    public UIToggle toggleMouseCtrlMoveLeftKey;
    public UIToggle toggleMouseCtrlMoveRightKey;
    public UIToggle toggleMouseCtrlSelectLeftKey;
    public UIToggle toggleMouseCtrlSelectRightKey;
    public GameObject nodeMouseMove;
    public GameObject nodeKeyMove;
    /// <summary>
    /// Last accepted text per input. Only inputs loaded by ReadFromSetting are keys, which is how
    /// Update and ReplaceInputValue tell tracked fields apart.
    /// </summary>
    Dictionary<UIInput, string> mPrevValues = new Dictionary<UIInput, string>();

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        toggleMouseCtrl.startsActive = SingletonObject<DataCenterSetting>.Get().GetMoveMouseCtrl();
        toggleKeyCtrl.startsActive = !SingletonObject<DataCenterSetting>.Get().GetMoveMouseCtrl();
        // In mouse mode, OnToggleMouseChanged hides the movement inputs and dims their labels on
        // open.
        if (SingletonObject<DataCenterSetting>.Get().GetMoveMouseCtrl())
        {
            OnToggleMouseChanged();
        }
        nodeMouseMove.SetActive(toggleMouseCtrl.value);
        nodeKeyMove.SetActive(toggleKeyCtrl.value);

        toggleMouseCtrlMoveLeftKey.startsActive = SingletonObject<DataCenterSetting>.Get().mouseCtrlMoveLeftKey.value;
        toggleMouseCtrlMoveRightKey.startsActive = SingletonObject<DataCenterSetting>.Get().mouseCtrlMoveRightKey.value;
        toggleMouseCtrlSelectLeftKey.startsActive = SingletonObject<DataCenterSetting>.Get().mouseCtrlSelectLeftKey.value;
        toggleMouseCtrlSelectRightKey.startsActive = SingletonObject<DataCenterSetting>.Get().mouseCtrlSelectRightKey.value;

        ReadFromSetting(EShortKey.MoveU);
        ReadFromSetting(EShortKey.MoveD);
        ReadFromSetting(EShortKey.MoveL);
        ReadFromSetting(EShortKey.MoveR);
        ReadFromSetting(EShortKey.Skill1);
        ReadFromSetting(EShortKey.Skill2);
        ReadFromSetting(EShortKey.Skill3);
    }
    /// <summary>
    /// Each mouse-button toggle writes the setting and a PlayerPrefs entry of 1 or 0 at once,
    /// without waiting for OnOK.
    /// </summary>
    public void OnMouseCtrlMoveLeftKey()
    {
        SingletonObject<DataCenterSetting>.Get().mouseCtrlMoveLeftKey.value = toggleMouseCtrlMoveLeftKey.value;
        PlayerPrefs.SetInt("mouseCtrlMoveLeftKey", SingletonObject<DataCenterSetting>.Get().mouseCtrlMoveLeftKey.value ? 1 : 0);
        // Both PlayerPrefs entries are reread so the check sees the other button's stored state.
        // If both move buttons end up off, this one is forced back on and saved as 1, so at least
        // this button can still move.
        if (PlayerPrefs.GetInt("mouseCtrlMoveLeftKey") == 0 && PlayerPrefs.GetInt("mouseCtrlMoveRightKey") == 0)
        {
            UIInterface.ShowMsgError("同时关闭鼠标左右键将无法控制移动");
            toggleMouseCtrlMoveLeftKey.value = true;
            SingletonObject<DataCenterSetting>.Get().mouseCtrlMoveLeftKey.value = toggleMouseCtrlMoveLeftKey.value;
            PlayerPrefs.SetInt("mouseCtrlMoveLeftKey", 1);
        }
    }
    public void OnMouseCtrlMoveRightKey()
    {
        SingletonObject<DataCenterSetting>.Get().mouseCtrlMoveRightKey.value = toggleMouseCtrlMoveRightKey.value;
        PlayerPrefs.SetInt("mouseCtrlMoveRightKey", SingletonObject<DataCenterSetting>.Get().mouseCtrlMoveRightKey.value ? 1 : 0);
        if (PlayerPrefs.GetInt("mouseCtrlMoveLeftKey") == 0 && PlayerPrefs.GetInt("mouseCtrlMoveRightKey") == 0)
        {
            UIInterface.ShowMsgError("同时关闭鼠标左右键将无法控制移动");
            toggleMouseCtrlMoveRightKey.value = true;
            SingletonObject<DataCenterSetting>.Get().mouseCtrlMoveRightKey.value = toggleMouseCtrlMoveRightKey.value;
            PlayerPrefs.SetInt("mouseCtrlMoveRightKey", 1);
        }
    }
    public void OnMouseCtrlSelectLeftKey()
    {
        SingletonObject<DataCenterSetting>.Get().mouseCtrlSelectLeftKey.value = toggleMouseCtrlSelectLeftKey.value;
        PlayerPrefs.SetInt("mouseCtrlSelectLeftKey", SingletonObject<DataCenterSetting>.Get().mouseCtrlSelectLeftKey.value ? 1 : 0);
    }
    public void OnMouseCtrlSelectRightKey()
    {
        SingletonObject<DataCenterSetting>.Get().mouseCtrlSelectRightKey.value = toggleMouseCtrlSelectRightKey.value;
        PlayerPrefs.SetInt("mouseCtrlSelectRightKey", SingletonObject<DataCenterSetting>.Get().mouseCtrlSelectRightKey.value ? 1 : 0);
    }
    void ReadFromSetting(EShortKey key)
    {
        // inputKeys is indexed by the EShortKey value, so the array order in the scene must match
        // the enum.
        UIInput input = inputKeys[(int)key];
        string code = SingletonObject<DataCenterSetting>.Get().GetShortKey(key);
        input.Set(code, false);
        // Recording the loaded code gives ReplaceInputValue and Update a value to fall back on.
        mPrevValues[input] = code;
    }
    void WriteToSetting(EShortKey key)
    {
        int index = (int)key;
        // Nothing is stored until OnOK calls this for each key.
        SingletonObject<DataCenterSetting>.Get().SetShortKey(key, Util.StringToKeyCode(inputKeys[index].value));
    }
    public void OnToggleMouseChanged()
    {
        SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(true);
        // Only the first four inputs are hidden; later entries stay visible in either mode.
        for (int i = 0; i <= 3; ++i)
        {
            inputKeys[i].gameObject.SetActive(false);
        }
        foreach (UILabel label in labelMoveList)
        {
            label.color = colorDisable;
        }
        nodeMouseMove.SetActive(toggleMouseCtrl.value);
        nodeKeyMove.SetActive(toggleKeyCtrl.value);
    }
    public void OnToggleKeyChanged()
    {
        SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(false);
        for (int i = 0; i <= 3; ++i)
        {
            inputKeys[i].gameObject.SetActive(true);
        }
        foreach (UILabel label in labelMoveList)
        {
            label.color = colorEnable;
        }
        nodeMouseMove.SetActive(toggleMouseCtrl.value);
        nodeKeyMove.SetActive(toggleKeyCtrl.value);
    }
    public void OnMoveInputChanged(UIInput input)
    {
        // An empty value is ignored, so clearing the field doesn't trigger a swap. Otherwise the
        // text is replaced by the key pressed this frame or by the last accepted key, falling back
        // to defaultText for an untracked input.
        if (input.value.Length > 0)
        {
            string value = input.defaultText;
            if (mPrevValues.ContainsKey(input))
            {
                value = mPrevValues[input];
            }
            input.value = TidyUpKeyCodeText(input.value, value);
            ReplaceInputValue(input);
        }
    }
    /// <summary>
    /// Skill fields use the same tidy-and-swap path as movement fields, and swaps can cross between
    /// them because ReplaceInputValue scans every input.
    /// </summary>
    public void OnSkillInputChanged(UIInput input)
    {
        if (input.value.Length > 0)
        {
            string value = input.defaultText;
            if (mPrevValues.ContainsKey(input))
            {
                value = mPrevValues[input];
            }
            input.value = TidyUpKeyCodeText(input.value, value);
            ReplaceInputValue(input);
        }
    }
    void ReplaceInputValue(UIInput curInput)
    {
        // Untracked inputs are left alone. Example: MoveU held W and MoveD held S; entering S into
        // MoveU gives MoveD the W, then MoveU records S. Only the first other field with the same
        // value is swapped.
        if (mPrevValues.ContainsKey(curInput))
        {
            string previousValue = mPrevValues[curInput];
            string curValue = curInput.value;

            foreach (UIInput input in inputKeys)
            {
                if (input != curInput && input.value == curValue)
                {
                    input.value = previousValue;
                    mPrevValues[input] = previousValue;
                    break;
                }
            }
            mPrevValues[curInput] = curValue;
        }
    }
    public async void OnOK()
    {
        WriteToSetting(EShortKey.MoveU);
        WriteToSetting(EShortKey.MoveD);
        WriteToSetting(EShortKey.MoveL);
        WriteToSetting(EShortKey.MoveR);

        WriteToSetting(EShortKey.Skill1);
        WriteToSetting(EShortKey.Skill2);
        WriteToSetting(EShortKey.Skill3);
        SingletonObject<DataCenterSetting>.Get().SaveShortKeys();

        // Bindings are saved before the skill bar window is fetched, so SyncShortKey sees the new
        // keys. Hide runs only after the await completes.
        UIBattleSkillBarWindow skillBarWin = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleSkillBarWindow>();
        if (skillBarWin != null)
        {
            skillBarWin.SyncShortKey();
        }
        Hide();
    }
    string TidyUpKeyCodeText(string value, string preVal)
    {
        // Only letters, the four arrow keys, F1 to F15 and top-row digits are accepted, checked in
        // that order; any other key keeps preVal.
        for (KeyCode i = KeyCode.A; i <= KeyCode.Z; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                return Util.KeyCodeToString(i);
            }
        }
        for (KeyCode i = KeyCode.UpArrow; i <= KeyCode.LeftArrow; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                return Util.KeyCodeToString(i);
            }
        }
        for (KeyCode i = KeyCode.F1; i <= KeyCode.F15; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                return Util.KeyCodeToString(i);
            }
        }
        for (KeyCode i = KeyCode.Alpha0; i <= KeyCode.Alpha9; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                return Util.KeyCodeToString(i);
            }
        }
        return preVal;
    }
    protected override void Update()
    {
        base.Update();
        if (!Input.anyKeyDown)
        {
            return;
        }
        // Mouse clicks return early, so clicking a field to focus it doesn't overwrite its
        // binding.
        for (KeyCode i = KeyCode.Mouse0; i <= KeyCode.Mouse6; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                return;
            }
        }

        // Only a focused input that ReadFromSetting registered is rewritten.
        if (null == UIInput.selection || !mPrevValues.ContainsKey(UIInput.selection))
        {
            return;
        }
        UIInput input = UIInput.selection;
        // Uses the same accepted key groups, in the same order, as TidyUpKeyCodeText.
        for (KeyCode i = KeyCode.A; i <= KeyCode.Z; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                input.value = Util.KeyCodeToString(i);
                return;
            }
        }
        for (KeyCode i = KeyCode.UpArrow; i <= KeyCode.LeftArrow; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                input.value = Util.KeyCodeToString(i);
                return;
            }
        }
        for (KeyCode i = KeyCode.F1; i <= KeyCode.F15; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                input.value = Util.KeyCodeToString(i);
                return;
            }
        }
        for (KeyCode i = KeyCode.Alpha0; i <= KeyCode.Alpha9; ++i)
        {
            if (Input.GetKeyDown(i))
            {
                input.value = Util.KeyCodeToString(i);
                return;
            }
        }
        // Any other non-mouse key restores the last accepted binding, undoing whatever text the
        // keystroke typed.
        input.value = mPrevValues[input];
    }
}
