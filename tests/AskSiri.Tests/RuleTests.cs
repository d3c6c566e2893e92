/*
 * Checks the sayings and categories helpers directly, without a Phone; each test still gets
 * PhoneSession's empty settings file, so favourites and own sayings start empty.
 */
using System.Linq;
using AskSiri.Helpers;
using Xunit;

namespace AskSiri.Tests
{
    public class RuleTests : PhoneSession
    {
        [Fact]
        public void FavouritesStringKeepsWholeIdsBetweenCommas()
        {
            var sayings = new Sayings(new Categories(GlobalSettings.ResourceImagePrefix));
            Saying three = sayings.sayingList.Single(s => s.ID == 3), thirteen = sayings.sayingList.Single(s => s.ID == 13);

            sayings.AddToFavourites(thirteen);
            // Ids are matched whole between commas, so 3 is not found inside 13.
            Assert.False(sayings.IsFavourite("3"));
            sayings.AddToFavourites(three);
            // Favourites are kept in the order added, with each id wrapped in commas.
            Assert.Equal(",13,3,", Settings.Favourites);
            sayings.RemoveFromFavourites(thirteen);
            Assert.Equal(new[] { three }, sayings.SayingsForCategory(GlobalSettings.Favourites));
            sayings.RemoveFromFavourites(three);
            // Removing the last favourite leaves an empty string, not a lone comma.
            Assert.Equal(string.Empty, Settings.Favourites);
        }

        [Fact]
        public void CsvParsingSkipsHeaderAndKeepsCommasInSayings()
        {
            // The own saying's text holds a comma, which parsing must keep.
            Settings.YourSayings = "Your Sayings,1001,Call mum, then dad\r";
            var categories = new Categories(GlobalSettings.ResourceImagePrefix);
            var sayings = new Sayings(categories);

            // Categories keep their listed order, including Travel, which has no sayings and so is
            // dropped from CategoriesWithSayings.
            Assert.Equal(new[] { "Favorites", "Your Sayings", "Everyday", "Music", "Fun", "Travel" }, categories.CategoryList.Select(c => c.Title));
            Assert.DoesNotContain(categories.CategoriesWithSayings(), c => c.Title == "Travel");
            Assert.Equal(3, categories.CategoryList.Single(c => c.Title == "Music").SayingCount);
            Assert.Equal("Play the album, then shuffle my library", sayings.sayingList.Single(s => s.ID == 13).Text);
            Assert.Equal("Call mum, then dad", sayings.yourList.Single().Text);
        }
    }
}
