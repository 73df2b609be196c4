// Stand-in for Flurry analytics (not the SDK): prints each event it is handed.
public static class Flurry
{
    public static void LogEvent(string eventName) => System.Console.WriteLine("Flurry event: " + eventName);
}
