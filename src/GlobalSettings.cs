/*
 * Holds app-wide titles, ad and in-app purchase IDs, the resource names of the bundled category
 * and saying CSV files, store links for sharing, and the category titles that pages compare
 * against. All are mutable static fields read directly by the pages.
 */
namespace AskSiri
{
    public class GlobalSettings
    {
        public GlobalSettings()
        {
        }

        public static string AppTitleFull = "Commands for Siri";
        /// <summary>
        /// MainAppPage adds the CFG drawer entry only when this is non-empty, so with the empty
        /// default the entry is left out.
        /// </summary>
        public static string AppConfigTitle = string.Empty;

        public static string AdMobAndroidInterstitial = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

        public static string AdMobiOS = "YOUR_ADMOB_IOS_APP_ID";
        public static string AdMobiOSInterstitial = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

        public static string ResourceImagePrefix = "AskSiri.Images.";

        public static string RemoveAdvertsIAPProductIDAndroid = "com.dorlatix.asksiri.removeadverts";
        public static string RemoveAdvertsIAPProductIDiOS = "com.dorlatix.asksiri.removeadverts";

        public static string DataFilePathCategory = "AskSiri.DataFiles.DataCategories.csv";
        public static string DataFilePathSayings = "AskSiri.DataFiles.DataSayings.csv";

        public static string ShareAppLinkiOS = "https://store.example/ios/commands-for-siri";
        public static string ShareAppLinkAndroid = "https://store.example/android/commands-for-siri";

        /// <summary>
        /// SayingsList builds shared text as "Try saying this to your Siri.\r\nSiri, " plus the
        /// saying, and spoken text as the wake word, a comma and the saying.
        /// </summary>
        public static string ShareDevicePrompt = "Siri";
        public static string ShareDeviceWakeWord = "Siri";
        public static string ShareAppTitle = "Commands for Siri";

        /// <summary>
        /// SayingsList compares Category.Title against this value and against YourSayings to turn
        /// on special behaviour, so each must match the category titles exactly.
        /// </summary>
        public static string Favourites = "Favorites";
        public static string YourSayings = "Your Sayings";

        public static string ConfigLinkiOS = string.Empty;             // Your other app ID iOS
        public static string ConfigLinkAndroid = string.Empty;         // Your other app ID Android
    }
}
