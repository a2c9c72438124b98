/// <summary>
/// Draws hit rolls from a preset number sequence, so curIndex fully decides the outcome, and
/// startIndex marks where the last Calc began. Calc makes three draws: a miss when a roll on 0..999
/// is at or below dodge percent × 1000 (a 25% dodge misses on rolls up to 250), a critical by the
/// same rule using the attacker's percent, and a damage offset.
/// </summary>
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
        int range = nMaxValue - nMinValue;
        return this.subGroup.GetNumber(this.curIndex++) % range + nMinValue;
    }

    public void Calc(Actor attacker, Actor target)
    {
        this.startIndex = this.curIndex;
        int dodgeScale = 1000;
        int dodgeLine = (int)(dodgeScale * target.property.GetDodgePercent());
        int dodgeRoll = this.Rand(0, dodgeScale);
        this.isMissing = (dodgeRoll <= dodgeLine);
        int criticalScale = 1000;
        int criticalLine = (int)(criticalScale * attacker.property.GetCriticalPercent());
        int criticalRoll = this.Rand(0, criticalScale);
        this.isCritical = (criticalRoll <= criticalLine);
        this.damageOffset = this.Rand(-5, 5);
    }
}
