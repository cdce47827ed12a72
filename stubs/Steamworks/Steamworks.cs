// Stand-in for the Steamworks.NET platform service, not the real library: always initialized,
// and an achievement that is set is printed.
namespace Steamworks
{
    public static class SteamUserStats
    {
        public static bool SetAchievement(string pchName)
        {
            UnityEngine.World.Print("achievement " + pchName);
            return true;
        }

        public static bool StoreStats() => true;
    }
}

/// <summary>Stand-in for the Steam manager script, not the real one: Steam is always up here.</summary>
public static class SteamManager
{
    public static bool Initialized => true;
}
