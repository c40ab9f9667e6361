// Stand-in for the StartApp ad SDK's Unity wrapper: one back-button ad, loaded and shown as a
// printed line. No network, no real ad.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool adLoaded;

        public static void loadAd()
        {
            adLoaded = true;
            Console.WriteLine("StartApp: back-button ad loaded");
        }

        /// <summary>Shows the loaded ad and returns true; false when none is loaded.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (!adLoaded) return false;
            adLoaded = false;
            Console.WriteLine("StartApp: back-button ad shown for " + gameObjectName);
            return true;
        }
    }
}
