// Plain stand-ins for the VascoGames cross-promotion library: Singleton<T>.GetInstance gives one T, and
// MoreGamesManager.Show logs (no cross-promotion is shown).
using UnityEngine;

namespace VascoGames.Common
{
    public static class Singleton<T> where T : new()
    {
        static T instance;
        static bool made;
        public static T GetInstance()
        {
            if (!made) { instance = new T(); made = true; }
            return instance;
        }
    }
}

namespace VascoGames.MoreGames
{
    public class MoreGamesManager
    {
        public int shownCount;
        public void Show()
        {
            shownCount++;
            Debug.Log("More games");
        }
    }
}
