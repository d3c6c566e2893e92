/*
 * Shows the sayings of one category in a list, with favourite, share and speak buttons on each row
 * whose CommandParameter carries that row's Saying. The constructor fills the list from
 * Sayings.SayingsForCategory and shows instructions when it is empty. The Your Sayings and
 * Favourites categories are matched by title against GlobalSettings and get extra behaviour. Your
 * Sayings rows open AddEditSaying when tapped and have a Delete context action. Returning to this
 * page fires Appearing, which reloads the list through Refresh.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;								//listview

using Plugin.Share;
using Plugin.Share.Abstractions;

using Plugin.TextToSpeech;
using Plugin.TextToSpeech.Abstractions;

namespace AskSiri
{
    public partial class SayingsList : ContentPage
    {
        public Category currentCategory;
        public Sayings sayings;

        /// <summary>
        /// Static, so it is shared by every SayingsList. Only the first Appearing in the process
        /// skips Refresh; every later page refreshes even on its own first appearance.
        /// </summary>
        private static bool firstRun = true;

        public SayingsList(Category c, Sayings say)
        {
            NavigationPage.SetHasNavigationBar(this, false);        // Xamarin bar

            currentCategory = c;
            sayings = say;

            InitializeComponent();

            this.Title = c.Title;

            NavigationPage.SetBackButtonTitle(this, "Cancel");

            Appearing += Handle_Appearing;          // Refresh

            List<Saying> s = sayings.SayingsForCategory(currentCategory.Title);
            tblSayings.ItemsSource = s;

            lblCategory.Text = c.Title;
            imgCategory.Source = c.ImageResource;
            this.hdrColour.BackgroundColor = c.BackgroundColor;

            // Instructions show only when the category has no sayings; Refresh and Fav_Clicked
            // repeat this check.
            lblInstructions.IsVisible = s.Count == 0;

            // Only the Your Sayings category shows the Add button.
            if (c.Title == GlobalSettings.YourSayings)
            {
                lblInstructions.Text = "Here you can add your own Sayings and share them with your friends. Click Add top right to add a Saying.";

                btnAdd.IsVisible = true;
                imgAddBtn.IsVisible = true;
            }
            else if (c.Title == GlobalSettings.Favourites)
            {
                lblInstructions.Text = "Add or share your favourite sayings here. Simply select one of the saying categories, and then click on the star next to a favourite saying. Your favourite sayings will then be stored here for quick reference.";
            }
        }

        async void Add_Clicked(object sender, System.EventArgs e)
        {
            AddEditSaying page = new AddEditSaying(sayings);
            await Navigation.PushAsync(page);
        }

        /// <summary>
        /// Flips the favourite flag and updates the favourites held by Sayings, then swaps the star
        /// image in place without reloading the list.
        /// </summary>
        void Fav_Clicked(object sender, System.EventArgs e)
        {
            Button btn = (Button)sender;
            Saying s = (Saying)btn.CommandParameter;

            if (s.Fav)
            {
                s.Fav = false;
                sayings.RemoveFromFavourites(s);
            }
            else
            {
                s.Fav = true;
                sayings.AddToFavourites(s);
            }

            // Replace button image
            Grid root = (Grid)btn.Parent;
            // Expects the button's parent to be a Grid whose first child is the star Image; any
            // other row layout makes this cast fail.
            Image img = (Image)root.Children[0];
            img.Source = s.FavImageName;

            // Refresh favourites if needed
            if (this.currentCategory.Title == GlobalSettings.Favourites)
            {
                tblSayings.ItemsSource = null;
                List<Saying> f = sayings.SayingsForCategory(currentCategory.Title);
                tblSayings.ItemsSource = f;
                lblInstructions.IsVisible = f.Count == 0;
            }
        }

        void Share_Clicked(object sender, System.EventArgs e)
        {
            Button btn = (Button)sender;
            Saying s = (Saying)btn.CommandParameter;
            string platformLink = string.Empty;
            string toShare = string.Empty;

            // For a saying "what time is it", the message reads "Try saying this to your Siri.", a
            // line break, then "Siri, what time is it".
            toShare = "Try saying this to your " + GlobalSettings.ShareDevicePrompt + ".\r\n" + GlobalSettings.ShareDeviceWakeWord + ", " + s.Text;

            // Platforms other than iOS and Android share with an empty URL.
            if (Device.OS == TargetPlatform.iOS)
            {
                platformLink = GlobalSettings.ShareAppLinkiOS;
            }
            else if (Device.OS == TargetPlatform.Android)
            {
                platformLink = GlobalSettings.ShareAppLinkAndroid;
            }

            CrossShare.Current.Share(new ShareMessage
            {
                Title = GlobalSettings.ShareAppTitle,
                Text = toShare,
                Url = platformLink
            });
        }

        void Handle_Appearing(object sender, System.EventArgs e)
        {
            if (firstRun)
            {
                firstRun = false;
                // Doing nothing, first run
            }
            else
            {
                Refresh();
            }
        }

        void HandleAddAction()
        {
        }

        void Refresh()
        {
            tblSayings.ItemsSource = null;
            List<Saying> s = sayings.SayingsForCategory(currentCategory.Title);
            tblSayings.ItemsSource = s;

            lblInstructions.IsVisible = s.Count == 0;
        }


        /// <summary>
        /// In Your Sayings a tap opens the editor for that Saying; elsewhere the selection is
        /// cleared so the row does not stay highlighted.
        /// </summary>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (currentCategory.Title == GlobalSettings.YourSayings)
            {
                Saying s = (Saying)e.Item;

                AddEditSaying page = new AddEditSaying(sayings, s);
                await Navigation.PushAsync(page);
            }
            else
            {
                this.tblSayings.SelectedItem = null;		// Force unselect item
            }
        }

        /// <summary>
        /// Runs for each cell as it is bound, and adds the Delete context action only in the Your
        /// Sayings category.
        /// </summary>
        void Handle_BindingContextChanged(object sender, System.EventArgs e)
        {
            if (currentCategory.Title == GlobalSettings.YourSayings)
            {
                var delete = new MenuItem { Text = "Delete", IsDestructive = true };
                // The "." path binds CommandParameter to the row's whole Saying, which the Clicked
                // handler casts back.
                delete.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
                delete.Clicked += async (sender2, e2) =>
                {
                    MenuItem selected = (MenuItem)sender2;
                    Saying s = (Saying)selected.CommandParameter;
                    // Like the editor's delete button, this path writes the list to settings
                    // before refreshing.
                    sayings.yourList.Remove(s);
                    sayings.WriteYourSayings();

                    Refresh();
                };

                // Cell
                var cell = (ViewCell)sender;
                cell.ContextActions.Add(delete);
            }

        }

        void Handle_BackClicked(object sender, System.EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        void Handle_SpeakClicked(object sender, System.EventArgs e)
        {
            Button btn = (Button)sender;
            Saying s = (Saying)btn.CommandParameter;
            // There is no space after the comma: "what time is it" is spoken as "Siri,what time is
            // it".
            string toSpeak = GlobalSettings.ShareDeviceWakeWord + "," + s.Text;

            // Pitch is 1.0 unless the platform is iOS (0.5) or Android (0.8). The call then passes
            // a fixed rate of 0.8 and volume of 1 with no queueing.
            float pitch = 1.0f;

            if (Device.OS == TargetPlatform.iOS)
            {
                pitch = 0.5f;
            }
            else if (Device.OS == TargetPlatform.Android)
            {
                pitch = 0.8f;
            }

            CrossTextToSpeech.Current.Speak(toSpeak, false, null, pitch, 0.8f, 1f);
        }
    }
}
