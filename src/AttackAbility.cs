/*
 * Performs a melee hit on animals reported by a trigger collider and, for the player, pays rewards
 * and briefly shows the target's health bar. Act first requires enough endurance. It then walks
 * the trigger's collided objects, damaging animals of the opposing side and pruning entries that
 * are not animals, are dead or lack Health. Afterwards it plays the attack animation, delays
 * movement and spends endurance. ShowEnemyHealth and its coroutine share
 * showEnemiesHealthCoroutine, which Update reads to decide whether to hide the bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackAbility : ActiveAbility
{
	public float damage = 10;
	public float[] perLevelDamage;
	public float damageMultiplier = 1;

	public float animationDuration = 0.3f;
	public bool singeAnimalPerAttack = true;
	public float enduranceCost = 5;

	public PlayerTriggerCollider trigger;
	private MoveAbility moveAbility;
	private Endurance endurance;
	[HideInInspector]
	public Coroutine showEnemiesHealthCoroutine;
	public StatBar enemyHealthBar;

	public override void AbilityAwake()
	{
		base.AbilityAwake();
		AddActivator(this);
	}

	public override void AbilityStart()
	{
		base.AbilityStart();

		moveAbility = GetAbility<MoveAbility>();
		endurance = GetAbility<Endurance>();

		if(playerAbility && !inMenu)
			enemyHealthBar.gameObject.SetActive(false);
	}

	protected override void Update ()
	{
		base.Update();

		if(inMenu)
			return;

		if(playerAbility && showEnemiesHealthCoroutine == null)
			enemyHealthBar.gameObject.SetActive(false);
	}

	private bool CheckEndurance()
	{
		if(endurance != null)
		{
			if(endurance.Value >= enduranceCost)
				return true;
			else return false;
		}
		return true;
	}
	
	public override void Act()
	{
		base.Act();
		if(!CheckEndurance())
			return;

		// Pruned entries are collected here and removed after the loop, because changing the
		// collection during foreach throws.
		var toRemove = new List<GameObject>();
		foreach(var i in trigger.collidedObjects)
		{
			if(i == null)
				continue;
			var animal = i.GetComponent<Animal>();
			if(animal != null)
			{
				// Animals on the same side are skipped entirely and do not count toward
				// singeAnimalPerAttack.
				if(this.animal.side != animal.side)
				{
					var healthComponent = animal.GetAbility<Health>();
					if(healthComponent != null)
					{
						if(healthComponent.Value <= 0)
						{
							toRemove.Add(i);
							continue;
						}
						// Damage is damage times damageMultiplier, e.g. 10 × 1.5 = 15. Rewards are
						// paid only for player attacks whose ApplyDamage call returns true. A
						// target without AgressiveAbility pays 25, and the boss check is reached
						// only for aggressive targets, so a boss lacking AgressiveAbility pays as
						// a peaceful animal.
						if(healthComponent.ApplyDamage(damage * damageMultiplier, true, "attack", true) && playerAbility)
						{
							if(animal.GetAbility<AgressiveAbility>() == null)
							{
								LANRIDOR.GameManager.Instance.AddMoney(25);
								Mission.Progress(TaskType.KillPeacefulAnimal, 1);
							}
							else if(animal.GetAbility<BossAbility>() != null)
							{
								LANRIDOR.GameManager.Instance.AddMoney(100);
								Mission.Progress(TaskType.KillPredator, 1);
								Mission.Progress(TaskType.KillBoss, 1);
							}
							else 
							{
								LANRIDOR.GameManager.Instance.AddMoney(50);
								Mission.Progress(TaskType.KillPredator, 1);
							}
						}
						if(playerAbility)
							ShowEnemyHealth(healthComponent.Value / healthComponent.maxValue);
					}
					else
					{
						Debug.Log("There is no Health on " + animal.name + ". Make sure everything is fine.");
						toRemove.Add(i);
					}
					// This is reached for opposing-side animals that are alive or lack Health, so
					// with the flag set at most one of them is handled per call. Dead ones earlier
					// in the list are pruned and skipped first.
					if(singeAnimalPerAttack)
						break;
				}
			}
			else
				toRemove.Add(i);
		}

		foreach(var i in toRemove)
			trigger.collidedObjects.Remove(i);

		// The animation, movement delay and endurance cost apply once per call even when no target
		// was hit.
		this.animal.animator.SetTrigger("attack");
		moveAbility.delay += animationDuration;
		if(endurance != null)
			endurance.Change(-enduranceCost);
	}

	public void ShowEnemyHealth(float value)
	{
		enemyHealthBar.fillAmount = value;
		// Stopping the previous coroutine restarts the three-second display window on every hit.
		if(showEnemiesHealthCoroutine != null)
			StopCoroutine(showEnemiesHealthCoroutine);
		showEnemiesHealthCoroutine = StartCoroutine(ShowEnemiesHealthCoroutine());
	}

	IEnumerator ShowEnemiesHealthCoroutine()
	{
		enemyHealthBar.gameObject.SetActive(true);
		var t = Time.time + 3;
		while(t > Time.time)
			yield return 0;
		enemyHealthBar.gameObject.SetActive(false);
	}

	public override void UpdateLevel ()
	{
		base.UpdateLevel ();

		if(playerAbility)
			this.damage = perLevelDamage[level];
	}
}
