/*
 * Rejects an edit that pushes the input's UTF-8 size over maxByte by restoring the last accepted
 * text. At maxByte 12, four three-byte characters fit and a fifth is undone.
 */
using UnityEngine;

public class UIInputByteLimit : MonoBehaviour
{
    public int maxByte = int.MaxValue;
    public UIInput input;

    string previousText = "";

    public void OnInputChanged()
    {
        if (input != null && previousText != input.value)
        {
            if (System.Text.Encoding.UTF8.GetByteCount(input.value) > maxByte)
            {
                input.Set(previousText, true);
            }
            else
            {
                previousText = input.value;
            }
        }
    }

}
