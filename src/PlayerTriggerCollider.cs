/*
 * On entry, appends the object and hands it to each registered checker's CheckItem. On exit,
 * removes one copy and calls UncheckItem. An object that enters twice is listed twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTriggerCollider : MonoBehaviour
{
    public List<GameObject> collidedObjects = new List<GameObject>();
    public List<Ability> itemCheckers = new List<Ability>();

    void OnTriggerEnter(Collider other)
    {
        collidedObjects.Add(other.gameObject);
        foreach (var checker in itemCheckers)
            checker.CheckItem(other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        collidedObjects.Remove(other.gameObject);
        foreach (var checker in itemCheckers)
            checker.UncheckItem(other.gameObject);
    }
}
