public class ActorRandGroup
{
    public ConfigRandNumberSubGroup subGroup;

    public int curIndex;

    public int startIndex;

    public bool isCritical;

    public bool isMissing;

    public int damageOffset;

    private int Rand(int nMinValue, int nMaxValue)
    {
        int num = nMaxValue - nMinValue;
        return this.subGroup.GetNumber(this.curIndex++) % num + nMinValue;
    }

    public void Calc(Actor attacker, Actor target)
    {
        this.startIndex = this.curIndex;
        int num = 1000;
        int num2 = (int)((float)num * target.property.GetDodgePercent());
        int num3 = this.Rand(0, num);
        this.isMissing = (num3 <= num2);
        int num4 = 1000;
        int num5 = (int)((float)num4 * attacker.property.GetCriticalPercent());
        int num6 = this.Rand(0, num4);
        this.isCritical = (num6 <= num5);
        this.damageOffset = this.Rand(-5, 5);
    }
}
