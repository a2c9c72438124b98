/// <summary>
/// Five integer combat stats; Clear sets all of them to zero.
/// </summary>
public class DataBaseProperty
{
    public int atk;
    public int hp;
    public int def;
    public int critical;
    public int dodge;

    public void Clear()
    {
        atk = hp = def = critical = dodge = 0;
    }
}
