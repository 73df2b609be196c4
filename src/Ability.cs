/*
 * Base class for the abilities. Awake stores the Animal on the same object and whether a Player is
 * there, then calls AbilityAwake; Start calls AbilityStart. A Player added after the ability is
 * never seen. Enabling is shared through two sets of owner objects, so several callers can turn
 * the ability on or off without undoing each other.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ability : MonoBehaviour
{
	public Animal animal;
	public bool playerAbility;
	public bool inMenu;
	public int level;

	private HashSet<object> activators = new HashSet<object>();
	private HashSet<object> deactivators = new HashSet<object>();

	void Awake()
	{
		animal = GetComponent<Animal>();
		playerAbility = GetComponent<Player>() != null;
		AbilityAwake();
	}

	void Start()
	{
		AbilityStart();
	}

	public virtual void AbilityAwake()
	{
	}

	public virtual void AbilityStart()
	{
	}

	public virtual void Act()
	{
	}

	public virtual void UpdateLevel()
	{
	}

	public virtual bool CheckItem(GameObject item)
	{
		return true;
	}

	public virtual void UncheckItem(GameObject item)
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public void AddActivator(object activator)
	{
		activators.Add(activator);
		UpdateEnabled();
	}

	public void AddDeactivator(object deactivator)
	{
		deactivators.Add(deactivator);
		UpdateEnabled();
	}

	public void RemoveDeactivator(object deactivator)
	{
		deactivators.Remove(deactivator);
		UpdateEnabled();
	}

	private void UpdateEnabled()
	{
		// Enabled needs at least one activator and no deactivator. Adding the same object twice
		// changes nothing, since both are sets.
		enabled = activators.Count > 0 && deactivators.Count == 0;
	}

	public T GetAbility<T>() where T : Ability
	{
		return animal.GetAbility<T>();
	}
}
