/*
 * Makes an animal hostile toward the player. Each Act measures distance: a chase starts when the
 * player comes within agressiveRadius and ends once the player is farther than letItGoRadius from
 * where the chase began. While hostile, the ability registers with the player trigger collider and
 * keeps a list of the animals it reports. As long as that list is non-empty, it holds movement
 * still and runs the attack ability. AbilityStart must run before Act, since it caches the player
 * transform and the sibling abilities.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgressiveAbility : PassiveAbility
{
	public float agressiveRadius = 20;
	public float letItGoRadius = 30;

	private float agressiveRadiusSquared;
	private float letItGoRadiusSquared;
	private Transform player;
	private PeacefulAbility peaceful;
	private PathFindAbility pathFinder;
	private AttackAbility attackAbility;
	private MoveAbility move;
	public bool activated;
	private Vector3 agressiveStartPos;

	private List<Animal> otherAnimals;

	public PlayerTriggerCollider triggerCollider;

	public override void AbilityStart()
	{
		base.AbilityStart();
		// Squared radii let Act compare against sqrMagnitude without a square root; with the
		// defaults 20 and 30 these are 400 and 900.
		this.agressiveRadiusSquared = agressiveRadius * agressiveRadius;
		this.letItGoRadiusSquared = letItGoRadius * letItGoRadius;
		otherAnimals = new List<Animal>();
		player = Player.Instance.transform;
		peaceful = GetAbility<PeacefulAbility>();
		pathFinder = GetAbility<PathFindAbility>();
		attackAbility = GetAbility<AttackAbility>();
		move = GetAbility<MoveAbility>();
		pathFinder.needToLookAtTarget = true;
	}

	public override void Act()
	{
		base.Act();

		if(!activated)
		{
			var sqrMag = (animal.transform.position - player.position).sqrMagnitude;
			if(sqrMag < agressiveRadiusSquared)
			{
				activated = true;
				agressiveStartPos = animal.transform.position;
				if(peaceful != null)
					peaceful.AddDeactivator(this);
				pathFinder.target = player;

				triggerCollider.itemCheckers.Add(this);
			}
		}
		else
		{
			// The release check measures from the chase start point, not from the animal, and uses
			// the larger radius. This gives hysteresis: with the defaults, a player 25 units from
			// that point keeps a chase going that would not have started at that distance.
			var sqrMag = (agressiveStartPos - player.position).sqrMagnitude;
			if(sqrMag > letItGoRadiusSquared)
			{
				activated = false;
				if(peaceful != null)
					peaceful.RemoveDeactivator(this);
				// Pointing the path finder at the animal's own transform ends the pursuit.
				pathFinder.target = animal.transform;

				triggerCollider.itemCheckers.Remove(this);
				otherAnimals.Clear();
			}
		}
		if(activated && otherAnimals.Count > 0)
		{
			// Dead animals are collected first and removed afterwards, because removing from a
			// List while enumerating it with foreach throws.
			var animalsToRemove = new List<Animal>();
			foreach(var ai in otherAnimals)
			{
				if(ai.GetAbility<Health>() != null && ai.GetAbility<Health>().Value <= 0)
					animalsToRemove.Add(ai);
			}
			foreach(var ai in animalsToRemove)
				otherAnimals.Remove(ai);

			move.AddDeactivator(this);
			attackAbility.Act();
		}
		else
			move.RemoveDeactivator(this);
	}

	public override bool CheckItem(GameObject item)
	{
		// Lists allow duplicates, so an animal reported twice is added twice and UncheckItem
		// removes only one occurrence.
		var animalAttacker = item.GetComponent<Animal>();
		if(animalAttacker != null)
			otherAnimals.Add(animalAttacker);
		return base.CheckItem (item);
	}
	
	public override void UncheckItem(GameObject item)
	{
		var animalAttacker = item.GetComponent<Animal>();
		if(animalAttacker != null)
			otherAnimals.Remove(animalAttacker);
		base.UncheckItem (item);
	}
}
