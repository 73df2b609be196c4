/// <summary>
/// Shared reward amount, 100 unless changed; the rewarded-video test expects exactly this much
/// money.
/// </summary>
public static class ValueKeeper
{
    public static int baseReward = 100;
}
