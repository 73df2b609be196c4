/// <summary>
/// Keeps a Value that starts at 100 and that Change shifts by any delta. There is no clamping, so
/// Value can go below zero or above 100.
/// </summary>
public class Endurance : Ability
{
	public float Value = 100;

	public void Change(float delta)
	{
		Value += delta;
	}
}
