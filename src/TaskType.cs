/// <summary>
/// Mission kinds; Mission.Progress saves a counter under "Mission" plus each name.
/// </summary>
public enum TaskType
{
    KillPeacefulAnimal,
    KillPredator,
    KillBoss
}
