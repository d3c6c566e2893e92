/*
 * XAML markup extension that turns its Source text into an image loaded from an embedded resource,
 * giving null when Source is unset.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AskSiri
{
	[ContentProperty ("Source")]
	public class ImageResourceExtension: IMarkupExtension
	{
		public ImageResourceExtension ()
		{
		}

		public string Source { get; set; }

		public object ProvideValue (IServiceProvider serviceProvider)
		{
			if (Source == null)
			{
				return null;
			}

			ImageSource imgSource = ImageSource.FromResource (Source, (System.Reflection.Assembly)null);

			return imgSource;
		}
	}
}
