/// <summary>
/// Exposes the base have/need label for levels and passes the prefix through unchanged.
/// </summary>
public class UILabelRequirementLevel : UILabelRequirement
{
	public void SetLevel(int curLevel, int needLevel, string prefix)
	{
		SetValue (curLevel, needLevel, prefix);
	}
}
