/*
 * Loads built-in sayings from an embedded resource and user-written sayings from settings, both as
 * Category,ID,Text lines, and counts each saying into its matching Category. Favourites live in
 * settings as one string of IDs wrapped in commas, such as ",3,17,", so every membership test
 * searches for ",ID,". The Fav flag on each Saying mirrors that string. addSaying keeps new user
 * sayings in memory, and they reach settings only when WriteYourSayings runs.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using AskSiri.Helpers;

namespace AskSiri
{
	public class Sayings
	{
		public List<Saying> sayingList = new List<Saying> ();
		public List<Saying> yourList = new List<Saying> ();

		public Sayings (Categories catList)
		{
			string text = string.Empty;

			try
			{
				var assembly = typeof (CategoryList).GetTypeInfo ().Assembly;
				Stream stream = assembly.GetManifestResourceStream(GlobalSettings.DataFilePathSayings);
				using (var reader = new StreamReader(stream))
				{
					text = reader.ReadToEnd();
				}
			}
			catch (Exception ex)
			{
				// If the resource cannot be read, neither list is loaded, not even the user's
				// sayings.
				return;
			}

			LoadSayingsFromString (text, sayingList, catList);

			SetupFavorites (sayingList);

			text = Settings.YourSayings;

			LoadSayingsFromString (text, yourList, catList);

			SetupFavorites (yourList);
		}

		public List<Saying> SayingsForCategory (string cat)
		{
			List<Saying> theSayings = new List<Saying> ();

			if (cat == GlobalSettings.Favourites)
			{
				string favs = Settings.Favourites;

				foreach (Saying s in sayingList)
				{
					if (favs.IndexOf ("," + s.ID.ToString () + ",") >= 0)
					{
						theSayings.Add (s);
					}
				}

				foreach (Saying s in yourList)
				{
					if (favs.IndexOf ("," + s.ID.ToString () + ",") >= 0)
					{
						theSayings.Add (s);
					}
				}
			}
			else
				if (cat == GlobalSettings.YourSayings)
				{
					// yourList itself is returned, so changing the result changes the stored list.
					theSayings = yourList;
				}
				else
				{
					foreach (Saying s in sayingList)
					{
						if (s.Category == cat)
						{
							theSayings.Add (s);
						}
					}
				}

			return theSayings;
		}

		public List<Saying> SayingsForSearch (string text)
		{
			List<Saying> theSayings = new List<Saying> ();

			foreach (Saying s in sayingList)
			{
				if (s.Text.IndexOf (text, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					theSayings.Add (s);
				}
			}

			foreach (Saying s in yourList)
			{
				if (s.Text.IndexOf (text, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					theSayings.Add (s);
				}
			}

			return theSayings;
		}

		protected void SetupFavorites (List<Saying> list)
		{
			string favs = Settings.Favourites;

			foreach (Saying s in list)
			{
				s.Fav = (favs.IndexOf ("," + s.ID.ToString () + ",") >= 0);
			}
		}

		public bool IsFavourite (string s)
		{
			string allFavs = Settings.Favourites;
			int pos = allFavs.IndexOf ("," + s + ",");
			return (pos >= 0);
		}

		/// <summary>
		/// An empty string becomes ",5,". Otherwise the ID and a comma are appended, so ",3,17,"
		/// becomes ",3,17,5,".
		/// </summary>
		public void AddToFavourites (Saying s)
		{
			string allFavs = Settings.Favourites;

			if (allFavs.Length <= 0)
			{
				allFavs = "," + s.ID + ",";
			}
			else
			{
				allFavs += s.ID + ",";
			}

			Settings.Favourites = allFavs;
			s.Fav = true;
		}

		public void RemoveFromFavourites (Saying s)
		{
			string allFavs = Settings.Favourites;
			int pos = allFavs.IndexOf ("," + s.ID.ToString () + ",");

			if (pos >= 0)
			{
				// Drops the leading comma and the ID but keeps the trailing comma. Removing 17
				// from ",3,17,5," finds pos 2 and gives ",3" + ",5," = ",3,5,". Removing the only
				// ID leaves ",", which is cleared to empty.
				allFavs = allFavs.Substring (0, pos) + allFavs.Substring (pos + 1 + s.ID.ToString ().Length);

				if (allFavs.Length <= 2) { allFavs = string.Empty; }

				Settings.Favourites = allFavs;
			}

			s.Fav = false;
		}

		void LoadSayingsFromString (string text, List<Saying> list, Categories catList)
		{
			if (text.Length > 0)
			{
				if (!text.EndsWith ("\r")) { text += "\r"; }

				if (text.StartsWith ("Category"))
				{
					text = text.Substring (text.IndexOf ("\r") + 1);
				}

				int pos = text.IndexOf ("\r");
				string line = text.Substring (0, pos);
				string temp;
				int commaPos, commaPos2;

				Saying s;

				// Uses the same line walk as Categories, ending at an empty line or the end of the
				// text. Text after the second comma may itself contain commas, and one double
				// quote at each end is stripped.
				while ((line.Length > 0) && (pos > 0))
				{
					commaPos = line.IndexOf(",");
					commaPos2 = line.IndexOf (",", commaPos + 1);

					s = new Saying ();

					s.Category = line.Substring (0, commaPos);

					temp = line.Substring (commaPos + 1, commaPos2 - commaPos - 1);

					s.ID = int.Parse (temp);

					s.Text = line.Substring (commaPos2 + 1);

					if (s.Text.StartsWith ("\""))
					{
						s.Text = s.Text.Substring (1);
					}
					if (s.Text.EndsWith ("\""))
					{
						s.Text = s.Text.Substring (0, s.Text.Length - 1);
					}

					list.Add (s);

					// Only the first category with a matching title is counted. A saying whose
					// title matches no category is still kept.
					foreach (Category c in catList.CategoryList)
					{
						if (c.Title == s.Category)
						{
							c.SayingCount += 1;
							break;
						}
					}

					pos += 1;

					if (pos >= text.Length) { break; }

					int pos2 = text.IndexOf ("\r", pos) + 1;

					line = text.Substring (pos, pos2 - pos - 1);

					pos = pos2 - 1;
				}
			}
		}

		/// <summary>
		/// The new saying is not counted into its category and is not saved until WriteYourSayings
		/// runs.
		/// </summary>
		public Saying addSaying (string saying)
		{
			Saying s = new Saying ();

			s.Category = GlobalSettings.YourSayings;

			s.Text = saying;

			s.ID = Settings.YourSayingsNextValue;

			yourList.Add (s);

			return s;
		}

		public void WriteYourSayings ()
		{
			string text;
			StringBuilder sb = new StringBuilder ();

			foreach (Saying s in yourList)
			{
				sb.Append (s.Category);
				sb.Append (",");
				sb.Append (s.ID.ToString ());
				sb.Append (",");
				sb.Append (s.Text);
				sb.Append ("\r");
			}

			text = sb.ToString ();

			Settings.YourSayings = text;
		}

		/// <summary>
		/// Picks only from built-in sayings. The upper bound of Next is exclusive, so the index
		/// stays below Count.
		/// </summary>
		public Saying GetRandomSaying()
		{
			Random r = new Random();

			int randomNumber = r.Next(0, sayingList.Count);

			return sayingList[randomNumber];
		}
	}
}
