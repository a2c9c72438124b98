/*
 * Holds one table row's cell strings. ToString gives "[line]" plus each value with a trailing
 * comma, so a, b becomes "[line]a,b,".
 */
using System.Collections.Generic;
using UnityEngine;

internal class Row
{
    public List<string> values = new List<string>();//读取到的表格里的一行的信息

    public override string ToString()
    {
        string str = "[line]";

        for (int i = 0; i < values.Count; i++)
        {
            str += values[i] + ",";
        }

        return str;
    }
}
