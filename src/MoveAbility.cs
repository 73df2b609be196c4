/*
 * Needs a PathFindAbility on the same object. After any delay has counted down, each frame moves
 * straight toward its target by at most speed × speedMultiplyer × deltaTime, for example 3 × 1 ×
 * 0.1 = 0.3 units.
 */
using UnityEngine;

public class MoveAbility : PassiveAbility
{
	public float speed = 3;
	public float speedMultiplyer = 1;
	public float delay;

	protected override void Update()
	{
		if(delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		var target = GetAbility<PathFindAbility>().target;
		if(target != null)
			transform.position = Vector3.MoveTowards(transform.position, target.position, speed * speedMultiplyer * Time.deltaTime);
	}
}
