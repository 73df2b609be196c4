/// <summary>
/// Subclass of Ability that adds no members of its own.
/// </summary>
public class ActiveAbility : Ability
{
}
