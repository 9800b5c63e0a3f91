// Stand-in for the Android system that runs the app: one UI thread with its looper, the activity
// stack, the app's resources looked up by name, and what a person would see or hear printed as a line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Content;
using Android.Content.Res;

namespace Android.App
{
	public static class AndroidHost
	{
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		static readonly List<Activity> stack = new List<Activity>();
		static readonly List<AlertDialog.Builder> dialogs = new List<AlertDialog.Builder>();
		static System.Threading.Thread uiThread;
		static Assembly app;

		public static TextWriter Output { get; set; } = Console.Out;

		public static Activity Top => stack.LastOrDefault();

		// Starts the app's launcher (the activity with MainLauncher) on a fresh activity stack.
		public static void Start(Assembly application)
		{
			app = application;
			if (uiThread == null)
			{
				uiThread = new System.Threading.Thread(Loop) { IsBackground = true, Name = "main" };
				uiThread.Start();
			}
			Invoke(() =>
			{
				foreach (var activity in stack)
					activity.IsFinishing = activity.IsDestroyed = true;
				stack.Clear();
				dialogs.Clear();
				var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
				StartActivity(new Intent(null, launcher));
			});
		}

		// Runs the action on the UI thread and waits for it, as a touch would.
		public static void Invoke(Action action)
		{
			ExceptionDispatchInfo error = null;
			using (var done = new ManualResetEventSlim())
			{
				queue.Add(() =>
				{
					try { action(); }
					catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
					finally { done.Set(); }
				});
				done.Wait();
			}
			error?.Throw();
		}

		// Presses the positive button of the dialog on top; false when none is open.
		public static bool PressDialog()
		{
			var dialog = dialogs.LastOrDefault();
			if (dialog == null)
				return false;
			dialogs.Remove(dialog);
			dialog.PressPositive();
			return true;
		}

		internal static void Post(Action action) => queue.Add(action);

		internal static void Print(string line)
		{
			lock (Output)
				Output.WriteLine(line);
		}

		internal static void ShowDialog(AlertDialog.Builder dialog) => dialogs.Add(dialog);

		internal static void StartActivity(Intent intent)
		{
			var activity = (Activity)Activator.CreateInstance(intent.Type);
			activity.Intent = intent;
			stack.Add(activity);
			activity.Launch();
		}

		internal static void Finish(Activity activity)
		{
			activity.IsFinishing = activity.IsDestroyed = true;
			activity.Pause();
			stack.Remove(activity);
			Top?.Resume();
		}

		// The name of a constant in the app's Resource.KIND, as aapt generated it.
		internal static string ResourceName(string kind, int id)
		{
			var field = ResourceClass(kind).GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id);
			return field?.Name ?? throw new Resources.NotFoundException($"Resource ID #0x{id:x}");
		}

		internal static int ResourceId(string kind, string name)
		{
			var field = ResourceClass(kind).GetField(name);
			return field != null ? (int)field.GetRawConstantValue() : throw new Resources.NotFoundException($"Resource.{kind}.{name}");
		}

		// The file of a resource under Resources/FOLDER in the app's output, by its name.
		internal static string ResourceFile(string folder, string kind, int id)
		{
			string name = ResourceName(kind, id);
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", folder);
			return (Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null)
				?? throw new Resources.NotFoundException($"Resources/{folder}/{name}");
		}

		static Type ResourceClass(string kind) =>
			app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null).GetNestedType(kind);

		class Looper : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
		}

		static void Loop()
		{
			SynchronizationContext.SetSynchronizationContext(new Looper());
			foreach (var action in queue.GetConsumingEnumerable())
			{
				try { action(); }
				catch (Exception e) { Print("crash: " + e.Message); }
			}
		}
	}
}
