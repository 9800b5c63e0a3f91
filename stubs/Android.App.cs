// Stand-in for Mono.Android's Android.App, Android.Content, Android.OS, Android.Runtime and
// Android.Media: activities on the host's stack, intents, dialogs and sounds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public class Activity : Context
	{
		public Intent Intent { get; set; }
		public Window Window { get; } = new Window();
		public bool IsFinishing { get; internal set; }
		public bool IsDestroyed { get; internal set; }
		public LayoutInflater LayoutInflater => new LayoutInflater();
		public View ContentView { get; private set; }

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		public virtual void OnBackPressed() => AndroidHost.Finish(this);
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
		public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

		public void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(layoutResID, null);
		public T FindViewById<T>(int id) where T : View => ContentView.FindViewById<T>(id);
		public void RunOnUiThread(Action action) => AndroidHost.Post(action);
		public void StartActivity(Intent intent) => AndroidHost.StartActivity(intent);

		internal void Launch()
		{
			// Android calls OnStart between OnCreate and OnResume. Launching here runs only these
			// two.
			OnCreate(null);
			OnResume();
		}
		internal void Pause() => OnPause();
		internal void Resume() => OnResume();
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
	}

	public class AlertDialog
	{
		public class Builder
		{
			readonly Context context;
			string title, message;
			EventHandler positive;

			public Builder(Context context) => this.context = context;
			public Builder SetTitle(string title) { this.title = title; return this; }
			public Builder SetMessage(string message) { this.message = message; return this; }
			/// <summary>
			/// The button text is dropped here, whereas Android shows it as the button's label.
			/// </summary>
			public Builder SetPositiveButton(string text, EventHandler handler) { positive = handler; return this; }
			/// <summary>
			/// Ignored in this stub. On Android a dialog set not cancelable stays open when back is
			/// pressed.
			/// </summary>
			public Builder SetCancelable(bool cancelable) => this;

			public void Show()
			{
				if ((context as Activity)?.IsDestroyed == true)
					throw new InvalidOperationException("Unable to add window -- is your activity running?");
				AndroidHost.Print($"dialog: {title}: {message}");
				AndroidHost.ShowDialog(this);
			}

			internal void PressPositive() => positive?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace Android.Content
{
	public class Context { }

	public class Intent
	{
		readonly Dictionary<string, int> extras = new Dictionary<string, int>();

		public Intent(Context packageContext, Type type) => Type = type;

		internal Type Type { get; }

		public Intent PutExtra(string name, int value)
		{
			extras[name] = value;
			return this;
		}

		public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out int value) ? value : defaultValue;
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Landscape = 0, Portrait = 1 }
}

namespace Android.Content.Res
{
	public class Resources
	{
		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message) { }
		}
	}
}

namespace Android.OS
{
	public class Bundle { }
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}
}

namespace Android.Media
{
	public class MediaPlayer
	{
		readonly string name;

		MediaPlayer(string file) => name = Path.GetFileNameWithoutExtension(file);

		public static MediaPlayer Create(Context context, int resid) => new MediaPlayer(App.AndroidHost.ResourceFile("raw", "Raw", resid));

		/// <summary>
		/// Prints the sound's name instead of playing it as Android would.
		/// </summary>
		public void Start() => App.AndroidHost.Print("sound: " + name);

		public void Release() { }
	}
}
