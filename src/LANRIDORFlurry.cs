/*
 * Singleton, set in Awake, whose pSetEventStr passes an event name to Flurry.LogEvent.
 */
using UnityEngine;

namespace LANRIDOR
{
    public class LANRIDORFlurry : MonoBehaviour
    {
        public static LANRIDORFlurry Instance;

        void Awake()
        {
            Instance = this;
        }

        public void pSetEventStr(string eventName)
        {
            Flurry.LogEvent(eventName);
        }
    }
}
