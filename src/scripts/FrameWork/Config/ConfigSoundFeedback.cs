/// <summary>
/// Holds per-monster sound names for each hit material, keyed by monster_id. GetSound returns the
/// field whose name matches the material string exactly, or an empty string for an unknown
/// material.
/// </summary>
public class ConfigSoundFeedback : ConfigRowAutoParse
{
    public int monster_id;

    public string men;
    public string stone;
    public string wood;
    public string water;
    public string soul;

    public override int GetKeyID()
    {
        return monster_id;
    }

    /// <summary>
    /// Matching is case sensitive, so "Stone" gets the empty string.
    /// </summary>
    public string GetSound(string mtrl)
    {
        if (mtrl == "men")
        {
            return men;
        }
        else if (mtrl == "stone")
        {
            return stone;
        }
        else if (mtrl == "wood")
        {
            return wood;
        }
        else if (mtrl == "water")
        {
            return water;
        }
        else if (mtrl == "soul")
        {
            return soul;
        }
        else
        {
            return "";
        }
    }
}

public class ConfigSoundFeedbackList : TConfigList<ConfigSoundFeedback>
{
}
