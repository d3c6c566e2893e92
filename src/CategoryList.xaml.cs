/*
 * Main page listing categories, with a search over all sayings. The constructor builds Categories
 * and then Sayings, and only then binds the category list, because the counts that filter it are
 * filled while sayings load. Tapping a category pushes a SayingsList that shares the same Sayings
 * object. Focusing the search box hides the category list and shows matching sayings until Cancel
 * restores it.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using AskSiri.Helpers;

namespace AskSiri
{
	public partial class CategoryList : ContentPage
	{
		static bool firstRun = true;
		private MainAppPage parentMD;
		private Categories categories;
		private Sayings sayings;
		public IAdMobDisplay adverts;

		public CategoryList (MainAppPage p)
		{
			InitializeComponent ();

			NavigationPage.SetHasNavigationBar(this, false);

			parentMD = p;

			categories = new Categories (GlobalSettings.ResourceImagePrefix);
			sayings = new Sayings (categories);

			tblCategories.ItemsSource = categories.CategoriesWithSayings ();
			NavigationPage.SetBackButtonTitle (this, "Back");

			this.Appearing += Handle_Appearing;

			// When adverts are removed, adverts stays null and Handle_Appearing never shows
			// anything.
			if (!Settings.AdvertsRemoved)
			{
				adverts = DependencyService.Get<IAdMobDisplay> ();
				if (adverts != null)
				{
					adverts.CacheInterstitial();
				}
			}

			lblSaying.Text = sayings.GetRandomSaying ().Text;
		}

		/// <summary>
		/// firstRun is static, so every instance shares it. The first appearance only clears it and
		/// the second shows an interstitial, so adverts then appear on every second appearance, for
		/// example on returning from a sayings list.
		/// </summary>
		void Handle_Appearing (object sender, EventArgs e)
		{
			if (firstRun)
			{
				firstRun = false;
			}
			else
			{
				firstRun = true;

				if (adverts != null)
				{
					adverts.ShowInterstitial();
				}
			}
		}

		/// <summary>
		/// Clearing the selection stops the tapped row from staying highlighted. Navigation is
		/// handled by ItemTapped.
		/// </summary>
		void Handle_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			((ListView)sender).SelectedItem = null;
		}

		async void Handle_ItemTapped (object sender, ItemTappedEventArgs e)
		{
			SayingsList sl = new SayingsList ((Category)e.Item, sayings);
			await Navigation.PushAsync (sl);
		}

		void ShowMenu_Clicked (object sender, EventArgs e)
		{
			parentMD.IsPresented = true;
		}

		public async void NavigateToYourSayings ()
		{
			SayingsList sl = new SayingsList (categories.YourSayings, sayings);
			await Navigation.PushAsync (sl);		
		}

		void CloseSayingOfDay_Clicked (object sender, System.EventArgs e)
		{
			panelSayingOfDay.IsVisible = false;
		}

		public void ShowSayingOfDay()
		{
			panelSayingOfDay.IsVisible = true;
		}

		void Handle_Focused (object sender, Xamarin.Forms.FocusEventArgs e)
		{
			btnCancelSearch.IsVisible = true;
			tblCategories.IsVisible = false;
			tblSayings.IsVisible = true;
		}

		/// <summary>
		/// An empty box clears the results instead of matching every saying.
		/// </summary>
		void Handle_TextChanged (object sender, Xamarin.Forms.TextChangedEventArgs e)
		{
			if (txtSearch.Text.Length > 0)
			{
				List<Saying> theSayings = sayings.SayingsForSearch(txtSearch.Text);
				tblSayings.ItemsSource = theSayings;
			}
			else
			{
				tblSayings.ItemsSource = null;
			}
		}

		void HandleCancel_Clicked (object sender, System.EventArgs e)
		{
			txtSearch.Text = string.Empty;
			btnCancelSearch.IsVisible = false;
			tblCategories.IsVisible = true;
			tblSayings.IsVisible = false;
		}
	}
}
