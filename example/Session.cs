// The host's part of a run: the person at the screen (type, tap, seek, item, ok, back, show) and
// the paired target (send), against the app running in the Android stand-in.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Xamarin.Android;

namespace ElectroTarget.Example
{
	/// <summary>
	/// Acts as both the person at the screen and the paired target. The listener stands in for the
	/// target's end of the link, and each command line becomes one action run on the app's UI
	/// thread.
	/// </summary>
	public class Session
	{
		const int Timeout = 5000;
		/// <summary>
		/// Port 0 lets the system pick a free port. The constructor reads the chosen port back from
		/// LocalEndpoint.
		/// </summary>
		readonly TcpListener target = new TcpListener(IPAddress.Loopback, 0);
		readonly TextWriter output;

		// The app's connection, as the target accepted it.
		public TcpClient Link { get; private set; }

		public Session(TextWriter output)
		{
			this.output = output;
			AndroidHost.Output = output;
			target.Start();
			// This must come before the launcher starts, so that the launcher's paired-device
			// lookup finds this listener's port.
			Environment.SetEnvironmentVariable("BLUETOOTH_TARGET", "127.0.0.1:" + ((IPEndPoint)target.LocalEndpoint).Port);
			AndroidHost.Start(typeof(MainActivity).Assembly);
		}

		public void Run(string line)
		{
			// Splitting into at most 3 parts keeps spaces in typed text. For example, "type name
			// hello world" gives ["type", "name", "hello world"].
			string[] words = line.Trim().Split(' ', 3);
			try
			{
				// A missing id or number throws inside the lambda on the UI thread. Invoke
				// rethrows it here, so it is printed as "error: ..." instead of ending the loop.
				switch (words[0])
				{
					case "type": AndroidHost.Invoke(() => View<TextView>(words[1]).Text = words.Length > 2 ? words[2] : ""); break;
					case "tap": AndroidHost.Invoke(() => View<View>(words[1]).PerformClick()); break;
					case "seek": AndroidHost.Invoke(() => View<SeekBar>(words[1]).Progress = int.Parse(words[2])); break;
					case "item": AndroidHost.Invoke(() => View<ListView>(words[1]).PerformItemClick(int.Parse(words[2]))); break;
					case "ok": Ok(); break;
					case "back": AndroidHost.Invoke(() => AndroidHost.Top.OnBackPressed()); break;
					// Substring(5) drops "send ", so "send D" writes "D". A bare "send" is too
					// short and ends up as an error line.
					case "send": Send(line.Trim().Substring(5)); break;
					case "show": AndroidHost.Invoke(Show); break;
					case "": break;
					default: Print("unknown command: " + words[0]); break;
				}
			}
			catch (Exception e)
			{
				Print("error: " + e.Message);
			}
		}

		void Print(string line)
		{
			lock (output)
				output.WriteLine(line);
		}

		/// <summary>
		/// Turns a view name into its Resource.Id constant by reflection. An unknown name and a
		/// view missing from the top activity both throw ArgumentException.
		/// </summary>
		static T View<T>(string id) where T : View
		{
			var field = typeof(Resource.Id).GetField(id) ?? throw new ArgumentException("no view " + id);
			return AndroidHost.Top.FindViewById<T>((int)field.GetRawConstantValue()) ?? throw new ArgumentException("no view " + id);
		}

		// Presses the open dialog's positive button, waiting for one to open.
		void Ok()
		{
			bool pressed = false;
			// Polls every 50 ms, up to 100 tries in Timeout, running each check on the UI thread.
			// A dialog opened a little after the command still gets pressed.
			for (int waited = 0; !pressed && waited < Timeout; waited += 50)
			{
				AndroidHost.Invoke(() => pressed = AndroidHost.PressDialog());
				if (!pressed)
					Thread.Sleep(50);
			}
			if (!pressed)
				Print("no dialog");
		}

		// The target writes TEXT once the app's reader waits, then lets the app take it in.
		void Send(string text)
		{
			// Waits until the app's reader sits in Read, so the bytes arrive while it is waiting.
			// The returned count is the baseline for the second wait below.
			var input = MainActivity.MySocket?.InputStream as InputStreamInvoker;
			int reads = input?.AwaitReader(0, Timeout) ?? 0;
			// Each match launch opens a new connection. Only the newest pending one is kept as
			// Link, and older ones are disposed.
			while (target.Pending())
			{
				Link?.Dispose();
				Link = target.AcceptTcpClient();
			}
			if (Link == null)
			{
				Print("no link");
				return;
			}
			Link.GetStream().Write(Encoding.UTF8.GetBytes(text));
			// Waits for the read that took these bytes to finish and the reader to return. For
			// example, with reads at 4 it waits for at least 5 reads and the reader waiting again.
			input?.AwaitReader(reads + 1, Timeout);
			// The UI queue runs in order, so this empty action returns only after the updates the
			// reader posted have run.
			AndroidHost.Invoke(() => { });
		}

		void Show()
		{
			var activity = AndroidHost.Top;
			Print(activity.GetType().Name);
			// Only views with an id are listed. Each id is mapped back to its name by value, and
			// First throws if no Resource.Id constant matches.
			foreach (var view in Views(activity.ContentView).Where(v => v.Id != 0))
			{
				string id = typeof(Resource.Id).GetFields().First(f => (int)f.GetRawConstantValue() == view.Id).Name;
				switch (view)
				{
					case TextView text: Print($"{id}: {text.Text}"); break;
					case SeekBar seekBar: Print($"{id}: {seekBar.Progress}"); break;
					case ListView list:
						Print($"{id}: {list.Adapter?.Count ?? 0} rows");
						for (int i = 0; i < (list.Adapter?.Count ?? 0); i++)
							Print("  " + string.Join(" ", Views(list.Adapter.GetView(i, null, null)).OfType<TextView>().Select(t => t.Text)));
						break;
					case PlotView plot: ShowPlot(id, plot); break;
					default: Print(id); break;
				}
			}
		}

		void ShowPlot(string id, PlotView plot)
		{
			var model = plot.Model;
			// With no model the view shows only its background, which is printed as the face.
			if (model == null)
			{
				Print($"{id}: {plot.Background}");
				return;
			}
			var x = model.Axes.First(a => a.IsHorizontal());
			var y = model.Axes.First(a => a.IsVertical());
			Print($"{id}: {plot.Background}, x {N(x.Minimum)}..{N(x.Maximum)}, y {N(y.Minimum)}..{N(y.Maximum)}");
			foreach (var series in model.Series.OfType<LineSeries>())
				Print($"  {series.Points.Count} points" + (series.Points.Count > 0 ? $", last ({N(series.Points.Last().X)}, {N(series.Points.Last().Y)})" : ""));
			foreach (var annotation in model.Annotations.OfType<TextAnnotation>())
				Print("  " + annotation.Text);
			// Overwrites ID.svg in the working folder on every show of a plot with a model.
			using (var file = File.Create(id + ".svg"))
				new SvgExporter { Width = 600, Height = 600 }.Export(model, file);
		}

		/// <summary>
		/// Prints up to two decimals with a dot, so 19.254 gives "19.25" and 40.0 gives "40".
		/// </summary>
		static string N(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);

		/// <summary>
		/// Lists the view tree depth first, each parent before its children.
		/// </summary>
		static System.Collections.Generic.IEnumerable<View> Views(View view) =>
			new[] { view }.Concat(view is ViewGroup group ? group.Children.SelectMany(Views) : Enumerable.Empty<View>());
	}
}
