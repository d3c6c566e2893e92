/*
 * Holds one category's display data. ImageResource loads the image named by ImageName as an
 * embedded resource.
 */
using Xamarin.Forms;

namespace AskSiri
{
	public class Category
	{
		public Category ()
		{
		}

		public string Title { get; set; }
		public Color BackgroundColor { get; set; }
		public string ImageName { get; set; }
		public int SayingCount { get; set; }

		public ImageSource ImageResource
		{
			get
			{
				return ImageSource.FromResource (ImageName);
			}
		}
	}
}
