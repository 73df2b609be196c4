/// <summary>
/// Passive ability with no members of its own; like every PassiveAbility, it enables itself in
/// Awake.
/// </summary>
public class AllyAbility : PassiveAbility
{
}
