/*
 * Singleton, set in Awake, that holds the childGrowUpParticles object.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    public static GamePrefabs Instance;
    public GameObject childGrowUpParticles;

    void Awake()
    {
        Instance = this;
    }
}
