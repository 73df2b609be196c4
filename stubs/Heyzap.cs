// Stand-in for the Heyzap ad SDK: Fetch makes an ad available; Show plays it at once and uses it up.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static AdDisplayListener listener;
        private static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Fetch() => available = true;

        public static bool IsAvailable() => available;

        public static void Show()
        {
            if (!available)
                return;
            available = false;
            listener?.Invoke("show", "default");
            listener?.Invoke("hide", "default");
        }
    }
}
