/*
 * Builds the category list from an embedded text resource, one category per line, and keeps the
 * category whose title matches the your-sayings title in YourSayings. SayingCount stays zero here.
 * Sayings increments it while loading, so CategoriesWithSayings filters usefully only after a
 * Sayings object has been built from this instance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace AskSiri
{
	public class Categories
	{
		public Category YourSayings;
		public List<Category> CategoryList = new List<Category>();

		public Categories (string imgResourcePrefix)
		{
			string catText = string.Empty;

			try
			{
				var assembly = typeof (CategoryList).GetTypeInfo ().Assembly;
				Stream stream = assembly.GetManifestResourceStream (GlobalSettings.DataFilePathCategory);
				using (var reader = new StreamReader (stream))
				{
					catText = reader.ReadToEnd ();
				}
			}
			catch (Exception ex)
			{
			}

			// Lines end in \r, and a header line starting with "Category" is skipped. Each line is
			// Title,hex colour,image base name: "Food,#FF0000,food" gives Title "Food", colour
			// FF0000 and ImageName prefix + "food.png". pos is the \r ending the current line, and
			// the appended trailing \r means the next one is always found. An empty line stops
			// parsing.
			if (catText.Length > 0)
			{
				if (!catText.EndsWith ("\r")) { catText += "\r"; }

				if (catText.StartsWith ("Category"))
				{
					catText = catText.Substring (catText.IndexOf ("\r") + 1);
				}

				int pos = catText.IndexOf ("\r");
				string line = catText.Substring (0, pos);
				string temp;
				int commaPos, commaPos2;

				while ((line.Length > 0) && (pos > 0))
				{
					commaPos = line.IndexOf (",");
					commaPos2 = line.IndexOf (",", commaPos + 1);

					Category cat = new Category ();

					cat.Title = line.Substring (0, commaPos);

					temp = line.Substring (commaPos + 1, commaPos2 - commaPos - 1);

					cat.BackgroundColor = Xamarin.Forms.Color.FromHex(temp);

					cat.ImageName = imgResourcePrefix + line.Substring (commaPos2 + 1) + ".png";

					if (cat.Title == GlobalSettings.YourSayings)
					{
						YourSayings = cat;
					}

					CategoryList.Add(cat);

					pos += 1;

					if (pos >= catText.Length) { break; }

					int pos2 = catText.IndexOf ("\r", pos) + 1;

					line = catText.Substring (pos, pos2 - pos - 1);

					pos = pos2 - 1;
				}
			}
		}

		/// <summary>
		/// Favourites and your-sayings categories stay listed even with no sayings, so they remain
		/// reachable while empty.
		/// </summary>
		public List<Category> CategoriesWithSayings ()
		{
			List<Category> cats = new List<Category> ();

			foreach (Category c in CategoryList)
			{
				if ((c.SayingCount > 0) || (c.Title == GlobalSettings.Favourites) || (c.Title == GlobalSettings.YourSayings))
				{
					cats.Add (c);
				}
			}

			return cats;
		}
	}
}
