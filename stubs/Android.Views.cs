// Stand-in for Mono.Android's Android.Views and Android.Widget: the views that the app's layouts
// hold, inflated from Resources/layout/NAME.xml, and toasts printed as one line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
	public class View
	{
		public int Id { get; internal set; }
		public string Background { get; private set; }
		public event EventHandler Click;

		public void SetBackgroundResource(int resid) =>
			Background = System.IO.Path.GetFileNameWithoutExtension(AndroidHost.ResourceFile("drawable", "Drawable", resid));

		public T FindViewById<T>(int id) where T : View => (T)Find(id);

		public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

		internal virtual View Find(int id) => Id == id ? this : null;
	}

	public class ViewGroup : View
	{
		public List<View> Children { get; } = new List<View>();

		internal override View Find(int id) => base.Find(id) ?? Children.Select(child => child.Find(id)).FirstOrDefault(found => found != null);
	}

	public class Window
	{
		/// <summary>
		/// This stub has an empty body and applies no flags, unlike Android, where KeepScreenOn
		/// keeps the display awake while the window is visible.
		/// </summary>
		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
	}

	[Flags]
	public enum WindowManagerFlags { KeepScreenOn = 128 }

	public interface IMenu { }

	public interface IMenuItem { }

	public class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		/// <summary>
		/// This stub ignores root, unlike Android, where a non-null root gets the inflated view
		/// attached and is itself returned.
		/// </summary>
		public View Inflate(int resource, ViewGroup root) => Build(XDocument.Load(AndroidHost.ResourceFile("layout", "Layout", resource)).Root);

		// Each element becomes the stand-in view of its name's last part; any other element, a ViewGroup.
		static View Build(XElement element)
		{
			string name = element.Name.LocalName.Split('.').Last();
			var type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(View).IsAssignableFrom(t)) ?? typeof(ViewGroup);
			var view = (View)Activator.CreateInstance(type);
			string id = (string)element.Attribute(android + "id");
			if (id != null)
				view.Id = AndroidHost.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
			if (view is TextView text)
				text.Text = (string)element.Attribute(android + "text") ?? "";
			if (view is SeekBar seekBar)
				seekBar.Max = (int?)element.Attribute(android + "max") ?? 100;
			if (view is ViewGroup group)
				group.Children.AddRange(element.Elements().Select(Build));
			return view;
		}
	}
}

namespace Android.Widget
{
	using Android.Views;

	public class TextView : View
	{
		public string Text { get; set; } = "";
	}

	public class EditText : TextView { }

	public class Button : TextView { }

	public class SeekBar : View
	{
		int progress;

		public int Max { get; set; } = 100;

		public int Progress
		{
			get => progress;
			set
			{
				progress = Math.Clamp(value, 0, Max);
				// This stub raises the event on every set, even when the value is unchanged,
				// unlike Android, which notifies only when the progress actually changes.
				ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progress));
			}
		}

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(int progress) => Progress = progress;
			public int Progress { get; }
		}
	}

	public class AdapterView : View
	{
		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(int position) => Position = position;
			public int Position { get; }
		}
	}

	public class ListView : AdapterView
	{
		public BaseAdapter Adapter { get; set; }
		public event EventHandler<ItemClickEventArgs> ItemClick;

		public void PerformItemClick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(position));
	}

	public abstract class BaseAdapter
	{
		public abstract int Count { get; }
		public abstract View GetView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	public enum ToastLength { Short }

	public class Toast
	{
		readonly string text;

		Toast(string text) => this.text = text;

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

		public void Show() => AndroidHost.Print("toast: " + text);
	}
}
