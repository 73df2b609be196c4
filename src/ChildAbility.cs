/*
 * Drives a newly born child animal that wanders near home at quarter speed. AbilityStart
 * suppresses the child's own peaceful and ally abilities and, when a mother is set, hers too,
 * pointing her path finder at the child. GrowUp lifts the child's suppressions, restores full
 * speed, enlarges it and removes the mother. Update drains the parent's timer bar over ninety
 * seconds and then calls the parent's AllDie. OnDestroy keeps the parent's stored child count in
 * step.
 */
using UnityEngine;

public class ChildAbility : PassiveAbility
{
	public Transform home;
	public Animal parentFemale;
	public MakeChildAbility parent;
	public float eatFoodRadius = 0.5f;
	public LayerMask foodLayerMask;

	private EatAbility eatAbility;
	private PathFindAbility pathFindAbility;
	private PeacefulAbility peacefulAbility;
	private AllyAbility allyAbility;
	private MoveAbility moveAbility;
	private Transform runTargetTransform;
	private PeacefulAbility parentPeacefulAbility;
	private AllyAbility parentAllyAbility;
	private PathFindAbility parentPathFindAbility;
	private Health healthAbility;
	public float childsBirthTime;

	public override void AbilityStart()
	{
		base.AbilityStart();
		pathFindAbility = GetAbility<PathFindAbility>();
		peacefulAbility = GetAbility<PeacefulAbility>();
		allyAbility = GetAbility<AllyAbility>();
		moveAbility = GetAbility<MoveAbility>();
		healthAbility = GetAbility<Health>();
		if(this.parentFemale != null)
		{
			// Suppressing the mother's ally and peaceful abilities while retargeting her path
			// finder makes her follow the child instead of acting on her own.
			this.parentAllyAbility = this.parentFemale.GetAbility<AllyAbility>();
			this.parentAllyAbility.AddDeactivator(this);
			this.parentPeacefulAbility = this.parentFemale.GetAbility<PeacefulAbility>();
			this.parentPeacefulAbility.AddDeactivator(this);
			this.parentPathFindAbility = parentFemale.GetAbility<PathFindAbility>();
			this.parentPathFindAbility.target = transform;
		}
		peacefulAbility.AddDeactivator(this);
		allyAbility.AddDeactivator(this);
		if(home != null)
		{
			// The run target is a separate scene object whose position Act moves freely; OnDestroy
			// destroys it together with the child.
			runTargetTransform = new GameObject("childRunTarget").transform;
			runTargetTransform.position = home.position;
		}
		moveAbility.speedMultiplyer = 0.25f;
		childsBirthTime = Time.time;
	}

	public void ForceStart()
	{
		AbilityStart();
	}
	
	public override void Act()
	{
		base.Act();
		// Each Act picks a fresh random point in a square around home; with eatFoodRadius 0.5,
		// both offsets fall in [-0.5, 0.5].
		var deltaX = Random.Range(-1f, 1f) * eatFoodRadius;
		var deltaZ = Random.Range(-1f, 1f) * eatFoodRadius;
		if(runTargetTransform == null)
			runTargetTransform = new GameObject("childRunTarget").transform;
		runTargetTransform.position = home.position + new Vector3(deltaX, 0, deltaZ);
		pathFindAbility.target = runTargetTransform;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The count is decremented and saved to PlayerPrefs only when the object is already
		// inactive in the hierarchy and health is exactly zero.
		if(!gameObject.activeInHierarchy && this.healthAbility.Value == 0)
		{
			parent.childsCount--;
			PlayerPrefs.SetInt("childsCount", parent.childsCount);
		}
		if(runTargetTransform != null)
			Destroy(runTargetTransform.gameObject);
	}

	public void GrowUp()
	{
		peacefulAbility.RemoveDeactivator(this);
		allyAbility.RemoveDeactivator(this);
		AddDeactivator(this);
		this.moveAbility.speedMultiplyer = 1;
		this.animal.transform.localScale = Vector3.one * 1.75f;
		// The growth particles and the mother's removal, delayed by 0.1 seconds, happen only when
		// a mother was assigned.
		if(this.parentFemale != null)
		{
			Instantiate(GamePrefabs.Instance.childGrowUpParticles, animal.transform.position, Quaternion.identity);
			Destroy(parentFemale.gameObject, 0.1f);
		}
	}

	void Update()
	{
		// The bar drains linearly over 90 seconds from birth, so 45 seconds in gives 0.5. Once
		// past 90 seconds, parent.AllDie runs on every Update call.
		parent.childsTimerBar.fillAmount = 1 - ((Time.time - childsBirthTime) / 90);
		if(childsBirthTime + 90 < Time.time)
			parent.AllDie();
	}
}
