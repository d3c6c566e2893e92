/*
 * Builds the app's root master-detail page, with a side drawer of MasterPageItem entries and a
 * CategoryList, wrapped in a NavigationPage, as the detail. The constructor asks the dependency
 * service for a platform purchase service and registers this page with it, so the service can
 * later call IAPCallBack. That callback clears the category list's adverts once settings record
 * the remove-adverts purchase. Tapping a drawer entry runs its action, either through a platform
 * service or through the CategoryList, and then closes the drawer. The interfaces at the end are
 * what platform code implements for those services.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AskSiri
{
    public partial class MainAppPage : MasterDetailPage
    {
        /// <summary>
        /// Null when no platform implementation is registered, which is why the constructor and
        /// HandleIAP check it.
        /// </summary>
        IInAppPurchases iap;
        /// <summary>
        /// The home page. The ADD and TOD drawer actions and IAPCallBack all reach it through this
        /// field.
        /// </summary>
        CategoryList catHome;

        public List<MasterPageItem> menuList { get; set; }

        public MainAppPage()
        {
            InitializeComponent();

            // In app purchase
            iap = DependencyService.Get<IInAppPurchases>();

            if (iap != null)
            {
                iap.SetupCallBack(this);    // IAP callback to remove ads if RemoveAdverts has been purchased previously
            }

            // Side menu setup
            this.menuList = new List<MasterPageItem>();

            lblApptitle.Text = GlobalSettings.AppTitleFull;

            // Side menu image lookup
            menuList.Add(new MasterPageItem("Remove Adverts", "SideMenuIAP.png",MasterPageItemAction.IAP));
            menuList.Add(new MasterPageItem("Like us on Facebook", "SideMenuFacebook.png", MasterPageItemAction.FB));
            menuList.Add(new MasterPageItem("See all our Apps", "SideMenuRTA.png", MasterPageItemAction.RTA));
            menuList.Add(new MasterPageItem("Todays Saying", "SideMenuToday.png", MasterPageItemAction.TOD));
            menuList.Add(new MasterPageItem("Add Saying", "SideMenuAdd.png", MasterPageItemAction.ADD));
            // The optional entry's icon depends on the platform. With AppConfigTitle empty, the
            // drawer has five entries.
            if (GlobalSettings.AppConfigTitle.Length>0)
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    menuList.Add(new MasterPageItem(GlobalSettings.AppConfigTitle, "SideMenuAppStore.png", MasterPageItemAction.CFG));
                }
                else
                {
                    menuList.Add(new MasterPageItem(GlobalSettings.AppConfigTitle, "SideMenuPlayStore.png", MasterPageItemAction.CFG));
                }
            }

            navigationDrawerList.ItemsSource = menuList;

            // The NavigationPage wrapper lets pages pushed from the category list navigate inside
            // the detail area.
            catHome = new CategoryList(this);

            NavigationPage p = new NavigationPage(catHome);
            p.BarTextColor = Color.White;

            Detail = p;
        }

        /// <summary>
        /// Clearing the selection stops the entry staying highlighted; the action itself runs from
        /// ItemTapped.
        /// </summary>
        void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            MasterPageItem item = (MasterPageItem)e.Item;

            if (catHome != null)
            {
                switch (item.Action)
                {
                    case MasterPageItemAction.FB:
                        DependencyService.Get<IRTASocialFollow>().ShowFacebookPage();
                        IsPresented = false;
                        break;
                    case MasterPageItemAction.RTA:
                        DependencyService.Get<IRTASocialFollow>().ShowAllRTAApps();
                        IsPresented = false;
                        break;

                    case MasterPageItemAction.IAP:
                        HandleIAP();
                        IsPresented = false;
                        break;

                    case MasterPageItemAction.CFG:
                        LaunchConfigure();
                        IsPresented = false;
                        break;

                    case MasterPageItemAction.ADD:
                        catHome.NavigateToYourSayings();
                        IsPresented = false;
                        break;

                    case MasterPageItemAction.TOD:
                        catHome.ShowSayingOfDay();
                        IsPresented = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Called by platform purchase code. It reads the stored purchase flag rather than taking a
        /// result as a parameter.
        /// </summary>
        public void IAPCallBack()
        {
            if (Helpers.Settings.AdvertsRemoved == true)
            {
                catHome.adverts = null;
            }
        }

        async void HandleIAP()
        {
            if (iap != null)
            {
                // The sheet returns the text of the chosen button, so the result is compared by
                // text. Cancel or dismissing the sheet matches neither branch and does nothing.
                string selectResult = await DisplayActionSheet("Remove Adverts", "Cancel", null, iap.GetPurchasePrompt(), "Restore Previous Purchase");
                if (selectResult == iap.GetPurchasePrompt())
                {
                    iap.BuyRemoveAdverts();
                }
                else if (selectResult == "Restore Previous Purchase")
                {
					iap.RestoreRemoveAdverts();
                }
			}
		}

        /// <summary>
        /// Platforms other than iOS and Android pass an empty string.
        /// </summary>
        void LaunchConfigure()
        {
            string platformLink = string.Empty;

            if (Device.OS == TargetPlatform.iOS)
            {
                platformLink = GlobalSettings.ConfigLinkiOS;
            }
            else if (Device.OS == TargetPlatform.Android)
            {
                platformLink = GlobalSettings.ConfigLinkAndroid;
            }

            DependencyService.Get<IRTASocialFollow>().LaunchOtherApp(platformLink);
        }
    }

    /// <summary>
    /// Implemented by platform code and resolved each time through DependencyService.Get.
    /// </summary>
    public interface IRTASocialFollow
    {
        void ShowFacebookPage();
        void ShowAllRTAApps();
        void ShowTwitterPage();
        void LaunchOtherApp(string url);
    }


    public interface IAdMobDisplay
    {
        void CacheInterstitial();
        void ShowInterstitial();
    }

    public interface IInAppPurchases
    {
        /// <summary>
        /// Receives the page so the implementation can call IAPCallBack back on it.
        /// </summary>
        void SetupCallBack(MainAppPage m);
        void BuyRemoveAdverts();
        void RestoreRemoveAdverts();
        string GetPurchasePrompt();
    }
}
