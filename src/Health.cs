/// <summary>
/// Value is set to maxValue in Start. ApplyDamage lowers it, and only the hit that takes it to 0 or
/// below returns true; that hit clamps Value to 0 and deactivates the object.
/// </summary>
public class Health : Ability
{
	public float maxValue = 100;
	public float Value;

	public override void AbilityStart()
	{
		base.AbilityStart();
		Value = maxValue;
	}

	public bool ApplyDamage(float damage, bool showDamage, string cause, bool playSound)
	{
		if(Value <= 0)
			return false;
		Value -= damage;
		if(Value > 0)
			return false;
		Value = 0;
		gameObject.SetActive(false);
		return true;
	}
}
