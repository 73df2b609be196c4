/*
 * Singleton whose Instance is set in Awake. AddMoney adds to the saved money preference, counting
 * from 0 when none is saved. Resurrect needs Player.Instance with a Health: it refills Health to
 * maxValue and reactivates the player's object.
 */
using UnityEngine;

namespace LANRIDOR
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        void Awake()
        {
            Instance = this;
        }

        public void AddMoney(int value)
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + value);
        }

        public void Resurrect()
        {
            var health = Player.Instance.GetComponent<Health>();
            health.Value = health.maxValue;
            Player.Instance.gameObject.SetActive(true);
        }
    }
}
