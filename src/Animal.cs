/*
 * Root component of a creature. GetAbility finds sibling abilities on the same object, and once
 * per second of game time Update calls Act on each enabled PassiveAbility there.
 */
using UnityEngine;

public class Animal : MonoBehaviour
{
    public int side;
    public Animator animator;

    private float nextActTime;

    public T GetAbility<T>() where T : Ability
    {
        return GetComponent<T>();
    }

    void Update()
    {
        if (Time.time < nextActTime)
            return;
        nextActTime = Time.time + 1;
        foreach (var ability in GetComponents<PassiveAbility>())
        {
            if (ability.enabled)
                ability.Act();
        }
    }
}
