// Stand-in for Xamarin.Google.Android.Material, Xamarin.Essentials and OxyPlot.Xamarin.Android:
// floating buttons, snackbars printed as one line, preferences kept in memory, and the plot view.
using System.Collections.Concurrent;
using OxyPlot;

namespace Google.Android.Material.FloatingActionButton
{
	public class FloatingActionButton : global::Android.Views.View { }
}

namespace Google.Android.Material.Snackbar
{
	public class Snackbar
	{
		public const int LengthLong = 0;
		readonly string text;

		Snackbar(string text) => this.text = text;

		/// <summary>
		/// This stub ignores view and duration, unlike Material, where Make throws when no suitable
		/// parent is found from the view.
		/// </summary>
		public static Snackbar Make(global::Android.Views.View view, string text, int duration) => new Snackbar(text);

		public void Show() => global::Android.App.AndroidHost.Print("snackbar: " + text);
	}
}

namespace Xamarin.Essentials
{
	public static class Preferences
	{
		static readonly ConcurrentDictionary<string, string> values = new ConcurrentDictionary<string, string>();

		public static string Get(string key, string defaultValue) => values.TryGetValue(key, out string value) ? value : defaultValue;

		public static void Set(string key, string value) => values[key] = value;
	}
}

namespace OxyPlot.Xamarin.Android
{
	public class PlotView : global::Android.Views.View
	{
		public PlotModel Model { get; set; }
	}
}
