/// <summary>
/// Read-only record of an id, a point value and a box level, set once by the constructor and read
/// back through getters.
/// </summary>
public class DataProgressItem
{
    private int id;
    private int point;
    private int boxLevel;

    public DataProgressItem(int itemId, int itemPoint, int itemBoxLevel)
    {
        id = itemId;
        point = itemPoint;
        boxLevel = itemBoxLevel;
    }
    
    public int GetID()
    {
        return id;
    }
    public int GetPoint()
    {
        return point;
    }
    public int GetBoxLevel()
    {
        return boxLevel;
    }
}
