/*
 * Holds the target that MoveAbility moves toward. When needToLookAtTarget is set, the object turns
 * to face that target every frame.
 */
using UnityEngine;

public class PathFindAbility : PassiveAbility
{
	public Transform target;
	public bool needToLookAtTarget;

	protected override void Update()
	{
		if(needToLookAtTarget && target != null)
			transform.LookAt(target);
	}
}
