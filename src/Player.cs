/*
 * Marks the player's object; Instance is the Player that woke last.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player Instance;

    void Awake()
    {
        Instance = this;
    }
}
