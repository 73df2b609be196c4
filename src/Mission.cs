/*
 * Adds count to the saved counter under "Mission" plus the task name, for example
 * MissionKillPredator; a missing counter counts as 0.
 */
using UnityEngine;

public static class Mission
{
    public static void Progress(TaskType task, int count)
    {
        PlayerPrefs.SetInt("Mission" + task, PlayerPrefs.GetInt("Mission" + task) + count);
    }
}
