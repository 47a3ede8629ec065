// Stand-in for the GameAnalytics SDK: prints the design events it would send.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName, float eventValue) =>
            System.Console.WriteLine("GameAnalytics design event: " + eventName + " " + eventValue);
    }
}
