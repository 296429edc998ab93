// Plain stand-in for the WelbeVel Rateme rating prompt: CompleteLevel shows no prompt and calls its callback.
using System;

namespace WelbeVel.Rateme
{
    public class RatemeLevelHandler
    {
        static RatemeLevelHandler instance;
        public static RatemeLevelHandler GetInstance() { return instance ?? (instance = new RatemeLevelHandler()); }
        public void CompleteLevel(string level, Action callback) { callback?.Invoke(); }
    }
}
