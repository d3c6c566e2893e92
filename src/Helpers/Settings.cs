using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace AskSiri.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Every property goes through the plugin's current settings store, so values persist
        /// across app launches.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        #region Setting Constants

        private const string FavKey = "FavKey";
        private static readonly string FavDefault = string.Empty;

        /// <summary>
        /// This key string is the persisted store name for the purchase flag; changing it loses the
        /// remembered purchase on existing installs.
        /// </summary>
        private const string RemovedAdverts = "com.dorlatix.askalexaapp.removeadvertsstate";
        private static readonly bool RemovedDefault = false;

        private const string YourSayingsKey = "YourSayings";
        private static readonly string YourSayingsDefault = string.Empty;

        private const string YourSayingsNextValueKey = "YourSayingsValue";
        private static readonly int YourSayingsNextValueDefault = 0;

        #endregion



        /// <summary>
        /// Favourites are held as one string value; an empty string means none have been saved yet.
        /// </summary>
        public static string Favourites
        {
            get
            {
                return AppSettings.GetValueOrDefault<string>(FavKey, FavDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue<string>(FavKey, value);
            }

        }

        public static bool AdvertsRemoved
        {
            get
            {
                return AppSettings.GetValueOrDefault<bool>(RemovedAdverts, RemovedDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue<bool>(RemovedAdverts, value);
            }
        }

        public static string YourSayings
        {
            get
            {
                return AppSettings.GetValueOrDefault<string>(YourSayingsKey, YourSayingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue<string>(YourSayingsKey, value);
            }
        }

        public static int YourSayingsNextValue
        {
            get
            {
                // IDs start above 1000 so they don't clash with the toggle switches for the loaded data

                int start = AppSettings.GetValueOrDefault<int>(YourSayingsNextValueKey, YourSayingsNextValueDefault);
                // Reading this property has a side effect: each read bumps and stores the counter,
                // so two reads give two different IDs. Never read it just to inspect the value.
                start++;
                YourSayingsNextValue = start;       // Increment so new value next time
                // Stored counter 0 gives 1001 on the first read, then 1002, and so on; the counter
                // is persisted before the value is returned.
                return 1000 + start;        // Start at 1000 to not clash with loaded data
            }
            set
            {
                AppSettings.AddOrUpdateValue<int>(YourSayingsNextValueKey, value);
            }
        }
    }
}
