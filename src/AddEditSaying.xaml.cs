/*
 * A page for adding a new saying of the user's own or editing one, chosen by which constructor is
 * called. The edit constructor keeps the Saying it was given and fills the editor with its text.
 * Both constructors then call SetupUI to set the title and the delete controls. Done checks the
 * text and stores it through the shared Sayings object, and Delete removes the edited Saying.
 * Either way the list is written with WriteYourSayings and the page pops back.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.TextToSpeech;
using Plugin.TextToSpeech.Abstractions;

namespace AskSiri
{
    public partial class AddEditSaying : ContentPage
    {
        /// <summary>
        /// Set only by the constructors. It decides whether Done adds or edits, and whether SetupUI
        /// hides Delete.
        /// </summary>
        bool newSaying;
        /// <summary>
        /// Assigned only by the edit constructor, so it stays null on a new-saying page, where the
        /// delete controls are hidden.
        /// </summary>
        Saying saying;
        Sayings sayings;

        public AddEditSaying(Sayings s)
        {
            InitializeComponent();

            sayings = s;
            newSaying = true;

            SetupUI();
        }

        public AddEditSaying(Sayings s, Saying edit)
        {
            InitializeComponent();

            sayings = s;
            newSaying = false;
            saying = edit;

            editorSaying.Text = saying.Text;

            SetupUI();
        }

        void SetupUI()
        {
            NavigationPage.SetHasNavigationBar(this, false);        // Xamarin bar

            if (newSaying)
            {
                btnDelete.IsVisible = false;
                imgDeleteBtn.IsVisible = false;
            }

            lblTitle.Text = newSaying ? "New Saying" : "Edit Saying";
        }

        void HandleBack_Clicked(object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void HandleDonePress(object sender, System.EventArgs e)
        {
            // Null or empty text shows an alert and leaves the page open. Text made only of spaces
            // still passes.
            if (string.IsNullOrEmpty(editorSaying.Text))
            {
                DisplayAlert(GlobalSettings.ShareAppTitle, "Please add some text", "OK");
                return;
            }

            // Double quotes are removed before saving, and the editor shows the result too: Say
            // "hi" is stored as Say hi.
            editorSaying.Text = editorSaying.Text.Replace("\"", string.Empty);

            if (newSaying)
            {
                sayings.addSaying(editorSaying.Text);
                sayings.WriteYourSayings();
                Navigation.PopAsync();
            }
            else
            {
                // Changes the Saying that was passed in instead of adding a new entry, then writes
                // the list as it stands.
                saying.Text = editorSaying.Text;
                sayings.WriteYourSayings();
                Navigation.PopAsync();
            }

        }

        void HandleDeletePress(object sender, System.EventArgs e)
        {
            // Like the row's Delete action, this writes the list to settings.
            sayings.yourList.Remove(saying);
            sayings.WriteYourSayings();
            Navigation.PopAsync();
        }

        void Handle_Completed(object sender, System.EventArgs e)
        {
        }

    }
}
