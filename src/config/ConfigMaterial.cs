/*
 * Holds an item id and count pair, and a list of such pairs. The list parses from text, checks the
 * player's stock in DataCenterItem, and round-trips through a count-prefixed binary form.
 */
using System;
using System.IO;
using System.Collections.Generic;


public class ConfigMaterial : ConfigRowAutoParse
{
    public int itemID;
    public int itemCount;
}

/// <summary>
/// 货品清单
/// </summary>
public class ConfigMaterialList
{
    public List<ConfigMaterial> values = new List<ConfigMaterial>();

    /// <summary>
    /// Parse From Configure File.
    /// </summary>
    public void Parse(string content)
    {
        // Entries split on ';' or '|' and take the form id-count, so "101-2;102-5" yields two
        // materials. Entries without exactly one '-' are skipped. A non-numeric part leaves that
        // field at 0 but still adds the entry. New entries are appended to any already present.
        string[] args = content.Split(';','|');
        foreach (string s in args)
        {
            string[] arg = s.Split('-');
            if (arg.Length != 2)
            {
                continue;
            }

            ConfigMaterial material = new ConfigMaterial();
            int.TryParse(arg[0], out material.itemID);
            int.TryParse(arg[1], out material.itemCount);

            this.values.Add(material);
        }
    }

    public bool IsMaterialReady()
    {
        return FindMaterialUnReady() == null;
    }

    public ConfigMaterial FindMaterialUnReady()
    {
        foreach (ConfigMaterial mat in this.values)
        {
            // Returns the first material whose owned count is below the required count. Null means
            // every material is covered, which is also the result for an empty list.
            if (SingletonObject<DataCenterItem>.Get().GetItemCount(mat.itemID) < mat.itemCount)
            {
                return mat;
            }
        }

        return null;
    }

    public void BinaryWrite(BinaryWriter writer)
    {
        // The count is written first so BinaryRead knows how many items follow.
        writer.Write(this.values.Count);

        foreach (ConfigMaterial material in this.values)
        {
            material.BinaryWrite(writer);
        }
    }

    public void BinaryRead(BinaryReader reader)
    {
        // Appends to values rather than replacing them. A zero or negative count reads nothing
        // more.
        int count = reader.ReadInt32();
        if (count > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                ConfigMaterial material = new ConfigMaterial();
                material.BinaryRead(reader);

                this.values.Add(material);
            }
        }
    }
}
