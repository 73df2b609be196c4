/// <summary>
/// Subclass of Ability with no members of its own; it differs from Ability only by its type.
/// </summary>
public class BossAbility : Ability
{
}
