using Xamarin.Forms;

namespace AskSiri
{
	public partial class App : Application
	{
		public static Page RootPage;

		public App ()
		{
			InitializeComponent();

			// The page is kept in a static field so other code can reach the root page without
			// going through the Application instance.
			RootPage = new MainAppPage();

			MainPage = RootPage;
		}

		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}
	}
}
