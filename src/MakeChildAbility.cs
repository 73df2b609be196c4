/*
 * Start replaces childsCount with the saved childsCount preference and keeps the current value
 * when none is saved. AllDie applies full damage to every active ChildAbility whose parent is this
 * one, then destroys it.
 */
using UnityEngine;

public class MakeChildAbility : PassiveAbility
{
	public int childsCount;
	public StatBar childsTimerBar;

	public override void AbilityStart()
	{
		base.AbilityStart();
		childsCount = PlayerPrefs.GetInt("childsCount", childsCount);
	}

	public void AllDie()
	{
		foreach(var child in FindObjectsOfType<ChildAbility>())
		{
			if(child.parent != this)
				continue;
			var health = child.GetAbility<Health>();
			health.ApplyDamage(health.Value, false, "childsTime", false);
			Destroy(child.gameObject);
		}
	}
}
