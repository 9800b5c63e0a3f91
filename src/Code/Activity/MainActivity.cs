/*
 * Launcher that starts one of the four shooting screens, depending on the button. Each start
 * passes the same checks in order: all three settings must parse as integers, a paired device must
 * exist, and a serial socket to it must connect. Any failure shows a toast and leaves the launcher
 * open. On success the connected socket stays in the static MySocket for the new screen. A time
 * key for the match's database goes into preferences, and the settings travel as int extras.
 */
using System;
using System.Linq;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.Util;
using Xamarin.Essentials;

namespace ElectroTarget
{
	[Activity(Label = "ElectroTarget", MainLauncher = true)]
	public class MainActivity : Activity
	{
		// The serial link to the target, read by the shooting screens.
		public static BluetoothSocket MySocket;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.activity_main);
			FindViewById<Button>(Resource.Id.btnRifle).Click += (s, e) => StartMatch(typeof(SendActivity));
			FindViewById<Button>(Resource.Id.btnPistol).Click += (s, e) => StartMatch(typeof(SendActivity1));
			FindViewById<Button>(Resource.Id.btnPistolV).Click += (s, e) => StartMatch(typeof(SendActivity1_V));
			FindViewById<Button>(Resource.Id.btnRifleV).Click += (s, e) => StartMatch(typeof(SendActivity_V));
		}

		private void StartMatch(Type screen)
		{
			// The checks short-circuit, so the first field that is not an integer, an empty one
			// included, stops the start.
			if (!int.TryParse(FindViewById<EditText>(Resource.Id.shotLimit).Text, out int shotLimit)
				|| !int.TryParse(FindViewById<EditText>(Resource.Id.timeLimitMinutes).Text, out int timeLimitMinutes)
				|| !int.TryParse(FindViewById<EditText>(Resource.Id.warmupTimeMinutes).Text, out int warmupTimeMinutes))
			{
				Toast.MakeText(this, "تنظیمات باید عدد صحیح باشند", ToastLength.Short).Show();
				return;
			}
			// Only the first paired device is tried.
			var target = BluetoothAdapter.DefaultAdapter.BondedDevices.FirstOrDefault();
			if (target == null)
			{
				Toast.MakeText(this, "هدف جفت‌شده‌ای پیدا نشد", ToastLength.Short).Show();
				return;
			}
			try
			{
				// This is the well-known Serial Port Profile UUID.
				MySocket = target.CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"));
				MySocket.Connect();
			}
			catch (Java.IO.IOException)
			{
				// Closes the socket that failed to connect before giving up.
				MySocket?.Close();
				Toast.MakeText(this, "اتصال به هدف برقرار نشد", ToastLength.Short).Show();
				return;
			}
			// Each match gets a database of its own, named by its start time.
			Preferences.Set("my_time", DateTime.Now.ToString("yyyyMMdd_HHmmssfff"));
			var intent = new Intent(this, screen);
			intent.PutExtra("shotLimit", shotLimit);
			intent.PutExtra("timeLimitMinutes", timeLimitMinutes);
			intent.PutExtra("warmupTimeMinutes", warmupTimeMinutes);
			StartActivity(intent);
		}
	}
}
