using System.IO;
using System.Linq;
using AskSiri.Helpers;
using Xunit;

namespace AskSiri.Tests
{
    public class JobTests : PhoneSession
    {
        [Fact]
        public void StartShowsCategoriesWithSayingsTitleAndSayingOfTheDay()
        {
            Start();

            foreach (var title in new[] { "Favorites", "Your Sayings", "Everyday", "Music", "Fun" })
            {
                // Each category with sayings is a row whose icon is an embedded resource, hence
                // the embedded text after its title.
                Assert.Contains($"] {title} (image embedded", Screen);
            }
            Assert.DoesNotContain("Travel", Screen);
            var builtIn = new Sayings(new Categories(GlobalSettings.ResourceImagePrefix)).sayingList;
            // The line under the Saying of the day heading must be the text of a built-in saying.
            Assert.Contains(LineAfter("Saying of the day"), builtIn.Select(s => s.Text));
            Assert.Equal(1, Count("Ad: interstitial cached"));
            Tap("Menu");
            Assert.Contains(GlobalSettings.AppTitleFull, Screen);
        }

        [Fact]
        public void CategoryPageShowsHeaderAndSayingsAndEmptyOnesShowInstructions()
        {
            Start();
            Tap("Music");

            Assert.Contains("=== Music ===", Screen);
            Assert.Contains("(colour #FFBD10E0)", Screen);
            // The line after Back is the category header image, an embedded resource of 68 bytes.
            Assert.Equal("(image embedded, 68 bytes)", LineAfter("Back"));
            Assert.Contains("Play the album, then shuffle my library", Screen);
            foreach (var button in new[] { "] Fav", "] Share", "] Speak" })
            {
                // Each of the three Music rows has its own Fav, Share and Speak buttons; matching
                // the end of the line counts only buttons with exactly these labels.
                Assert.Equal(3, Screen.Split('\n').Count(l => l.EndsWith(button)));
            }
            Tap("Back");
            Tap("Favorites");
            Assert.Contains("click on the star", Screen);
            Tap("Back");
            Tap("Your Sayings");
            Assert.Contains("Click Add top right", Screen);
            Tap("Back");
            Assert.Contains("] Everyday", Screen);
        }

        [Fact]
        public void FavouritesAreStarredListedUnstarredAndKept()
        {
            Settings.YourSayings = "Your Sayings,1001,Ring me\r";
            Start();
            Tap("Music");
            // near makes this the Fav of the row holding this saying, not the first Fav on the
            // page.
            Tap("Fav", near: "Skip this song");
            Assert.Equal("(image FavSet.png)", LineAfter("Skip this song"));
            Tap("Back");
            Tap("Your Sayings");
            Tap("Fav", near: "Ring me");
            Tap("Back");

            // The new App must bring back both favourites from the settings file, one built-in and
            // one own.
            Start();
            Tap("Favorites");
            Assert.Contains("Skip this song", Screen);
            Assert.Equal("(image FavSet.png)", LineAfter("Ring me"));
            Tap("Fav", near: "Skip this song");
            Assert.DoesNotContain("Skip this song", Screen);
            Tap("Fav", near: "Ring me");
            Assert.DoesNotContain("Ring me", Screen);
            Assert.Contains("click on the star", Screen);
        }

        [Fact]
        public void ShareHandsOnTheSayingWithThePlatformsStoreLink()
        {
            Start("iOS");
            Tap("Fun");
            Tap("Share", near: "Flip a coin");

            // The share text is the prompt line, a CRLF, then the wake word, a comma and a space
            // before the saying.
            Assert.Contains($"Share sheet: title \"{GlobalSettings.ShareAppTitle}\", url \"{GlobalSettings.ShareAppLinkiOS}\", text:\n" +
                "Try saying this to your Siri.\r\nSiri, Flip a coin", Output.ToString());
        }

        [Fact]
        public void SpeakSaysTheWakeWordAndSayingWithThePlatformsPitch()
        {
            Start("iOS");
            Tap("Fun");
            Tap("Speak", near: "Flip a coin");

            var spoken = Output.ToString().Split('\n').Single(l => l.StartsWith("Spoke"));
            // -p is 50 times the pitch, capped at 99, and -s is 175 times the rate, both rounded,
            // so 25 and 140 mean about half the normal pitch and 0.8 times the normal rate; the
            // spoken text joins the wake word to the saying with no space.
            Assert.StartsWith("Spoke \"Siri,Flip a coin\" with espeak-ng --stdin -p 25 -s 140 -a 100 -w ", spoken);
            var wav = spoken.Split(' ').Last();
            // The WAV path is the last word of the line; over 20000 bytes shows that espeak-ng
            // really wrote speech, so this test needs espeak-ng installed.
            Assert.True(new FileInfo(wav).Length > 20000);
            File.Delete(wav);
        }

        [Fact]
        public void SearchListsBuiltInThenOwnSayingsIgnoringCase()
        {
            Settings.YourSayings = "Your Sayings,1001,Set a timer for tea\r";
            Start();
            // Input views print as <placeholder: text>, so this taps the search bar, which brings
            // up Cancel and hides the categories.
            Tap("<Search");
            Assert.Contains("] Cancel", Screen);
            Assert.DoesNotContain("] Everyday", Screen);

            Type("<Search", "TIMER");
            // Case is ignored, and the built-in match comes first with the own one right after it,
            // each with its category as the row detail.
            Assert.Contains("] Set a timer for ten minutes (Everyday)\n[6] Set a timer for tea (Your Sayings)", Screen);
            Type("<Search", "");
            Assert.DoesNotContain("(Everyday)", Screen);
            Tap("Cancel");
            Assert.Contains("] Everyday", Screen);
        }

        [Fact]
        public void AddedSayingsAreSavedWithoutQuotesAndKept()
        {
            Start();
            Tap("Your Sayings");
            Tap("Add");
            Assert.Contains("New Saying", Screen);
            Assert.DoesNotContain("Delete", Screen);
            Tap("Done");
            Assert.Contains("Please add some text", Screen);
            Tap("OK");
            // The editor's text box has an empty placeholder, so it prints as <: text>.
            Type("<:", "Say \"hello\", friend");
            Tap("Done");
            Tap("Add");
            Type("<:", "Ring me");
            Tap("Done");

            // Each own saying is stored as category, id and text ending in a carriage return; ids
            // count up from 1001, and double quotes are dropped while the comma stays.
            Assert.Equal("Your Sayings,1001,Say hello, friend\rYour Sayings,1002,Ring me\r", Settings.YourSayings);
            Start();
            Tap("Your Sayings");
            Assert.Contains("Say hello, friend", Screen);
            Assert.Contains("Ring me", Screen);
        }

        [Fact]
        public void EditedSayingIsKept()
        {
            Settings.YourSayings = "Your Sayings,1001,Ring me\r";
            Start();
            Tap("Your Sayings");
            // A row that is not a TextCell prints as row, and tapping it opens the editor with the
            // saying filled in.
            Tap("row", near: "Ring me");
            Assert.Contains("Edit Saying", Screen);
            Assert.Contains("<: Ring me>", Screen);
            Type("<:", "Ring me later");
            Tap("Done");

            Start();
            Tap("Your Sayings");
            Assert.Contains("Ring me later", Screen);
        }

        [Fact]
        public void SayingsDeletedInTheEditorOrTheRowStayGone()
        {
            Settings.YourSayings = "Your Sayings,1001,Ring me\rYour Sayings,1002,Call home\r";
            Start();
            Tap("Your Sayings");
            Tap("row", near: "Ring me");
            Tap("Delete");
            Assert.DoesNotContain("Ring me", Screen);

            Start();
            Tap("Your Sayings");
            Assert.DoesNotContain("Ring me", Screen);
            Tap("Delete", near: "Call home");
            Assert.DoesNotContain("Call home", Screen);

            Start();
            Tap("Your Sayings");
            Assert.Contains("Click Add top right", Screen);
        }

        [Fact]
        public void SideMenuShowsTodaysSayingAndOpensYourSayings()
        {
            Start();
            Tap("Close");
            Assert.DoesNotContain("Saying of the day", Screen);
            Tap("Menu");
            Assert.Contains(GlobalSettings.AppTitleFull + "\n[1] Remove Adverts", Screen);
            Assert.Contains("[5] Add Saying (image SideMenuAdd.png)\n[6] Close menu", Screen);
            Tap("Todays Saying");
            Assert.Contains("Saying of the day", Screen);
            Tap("Menu");
            Tap("Add Saying");
            Assert.Contains("=== Your Sayings ===", Screen);
        }

        [Fact]
        public void UnpaidAdvertsStayUntilThePurchaseFlagIsSet()
        {
            Start();
            // Clearing Output makes the counts below start from here.
            Output.GetStringBuilder().Clear();
            Tap("Menu");
            Tap("Remove Adverts");
            Assert.Contains("Action sheet: Remove Adverts\n[1] Remove Adverts (store stand-in)\n[2] Restore Previous Purchase", Screen);
            Tap("Remove Adverts (store stand-in)");
            Tap("Menu");
            Tap("Remove Adverts");
            Tap("Restore Previous Purchase");
            Assert.Equal(1, Count("Store: purchase not paid"));
            Assert.Equal(1, Count("Store: no previous purchase to restore"));
            ReturnFourTimes();
            // While adverts are not removed, four trips into a category and back show two
            // interstitials.
            Assert.Equal(2, Count("Ad: interstitial shown"));

            Settings.AdvertsRemoved = true;
            Tap("Menu");
            Tap("Remove Adverts");
            Tap("Restore Previous Purchase");
            ReturnFourTimes();
            Assert.Equal(2, Count("Ad: interstitial shown"));
        }

        void ReturnFourTimes()
        {
            for (int i = 0; i < 4; i++)
            {
                Tap("Fun");
                Tap("Back");
            }
        }

        [Fact]
        public void SocialEntriesReachTheSocialService()
        {
            // These static settings add the other-app entry to the menu; finally sets them back to
            // empty because the static values outlive this test.
            GlobalSettings.AppConfigTitle = "Our other app";
            GlobalSettings.ConfigLinkAndroid = "https://store.example/android/other";
            try
            {
                Start();
                foreach (var entry in new[] { "Like us on Facebook", "See all our Apps", "Our other app (image SideMenuPlayStore.png)" })
                {
                    Tap("Menu");
                    Tap(entry);
                }
            }
            finally
            {
                GlobalSettings.AppConfigTitle = GlobalSettings.ConfigLinkAndroid = string.Empty;
            }
            Assert.Contains("Social: open the Facebook page\nSocial: open the list of all our apps\n" +
                "Social: open the other app https://store.example/android/other", Output.ToString());
        }
    }
}
