// Stand-ins for the services a phone's platform code registers for the app: adverts, the app store
// (it answers unpaid and never sets the purchase flag) and the social links. Each prints what it is asked.
using System;
using AskSiri;

namespace StandIns
{
    class AdStandIn : IAdMobDisplay
    {
        public void CacheInterstitial() => Console.WriteLine("Ad: interstitial cached");
        public void ShowInterstitial() => Console.WriteLine("Ad: interstitial shown");
    }

    class StoreStandIn : IInAppPurchases
    {
        MainAppPage page;

        public void SetupCallBack(MainAppPage m) => page = m;
        public string GetPurchasePrompt() => "Remove Adverts (store stand-in)";

        public void BuyRemoveAdverts()
        {
            Console.WriteLine("Store: purchase not paid");
            page.IAPCallBack();
        }

        public void RestoreRemoveAdverts()
        {
            Console.WriteLine("Store: no previous purchase to restore");
            page.IAPCallBack();
        }
    }

    class SocialStandIn : IRTASocialFollow
    {
        public void ShowFacebookPage() => Console.WriteLine("Social: open the Facebook page");
        public void ShowAllRTAApps() => Console.WriteLine("Social: open the list of all our apps");
        public void ShowTwitterPage() => Console.WriteLine("Social: open the Twitter page");
        public void LaunchOtherApp(string url) => Console.WriteLine("Social: open the other app " + url);
    }
}
