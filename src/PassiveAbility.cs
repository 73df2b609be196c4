/// <summary>
/// Registers itself as its own activator in Awake, so it starts enabled until a deactivator is
/// added.
/// </summary>
public class PassiveAbility : Ability
{
	public override void AbilityAwake()
	{
		base.AbilityAwake();
		AddActivator(this);
	}
}
