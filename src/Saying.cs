/*
 * Holds one saying's data plus read-only values for binding. FavImageName picks the set or unset
 * favourite image from Fav, and IsYourSaying compares the category with the your-sayings title.
 */
namespace AskSiri
{
	public class Saying
	{
		public Saying ()
		{
		}

		public string Category { get; set; }

		public int ID { get; set; }

		public string Text { get; set; }

		public bool Fav { get ; set ; }

		static string favImageSelected = "FavSet.png";

		static string favImageNotSelected = "FavUnSet.png";

		public string FavImageName
		{
			get
			{
				if (Fav)
				{
					return favImageSelected;
				}
				else
				{
					return favImageNotSelected;
				}
			}
		}

		public bool IsYourSaying
		{
			get
			{
				return (Category == GlobalSettings.YourSayings);
			}
		}

	}
}
