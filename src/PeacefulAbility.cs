/// <summary>
/// Passive ability with no members of its own; it is enabled from Awake like any PassiveAbility.
/// </summary>
public class PeacefulAbility : PassiveAbility
{
}
