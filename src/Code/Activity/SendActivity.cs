/*
 * Runs a landscape screen that turns comma-separated packets from MainActivity.MySocket's input
 * stream into scored shots on an OxyPlot target, saves each shot with a 100-point trace of earlier
 * positions through Database, and lists the saved rows with running totals. A one-second timer
 * counts down a warmup period and then a match period; the phase decides whether a new shot is
 * saved as a warmup row (ShotType 1) or a match row (ShotType 0), and reaching the shot limit or
 * the end of match time sets isMatchFinished, which stops recording. Reading_StreamRead, the
 * timer, the two floating buttons and the list's replay all do their work on the UI thread and
 * share the class fields: the trace buffers LinX/LinY, the last-shot values finTT/XgT/YgT, and
 * blockPlotUpdate, which stops live redraws while a summary or replay owns the plot. The zoom seek
 * bar only changes the axis bounds and marker sizes that every plot-model builder reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using OxyPlot.Annotations;
using Android.Bluetooth;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using OxyPlot.Xamarin.Android;
using Android.Media;

namespace ElectroTarget
{
	/// <summary>
	/// Fixed to landscape orientation.
	/// </summary>
	[Activity(ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Landscape)]
	public class SendActivity : Activity
	{
		/// <summary>
		/// Shot sound picked in OnCreate from the "Shot" preference, started on every recorded shot
		/// and released in OnBackPressed.
		/// </summary>
		MediaPlayer _player;
		ListView lstViewData;
		/// <summary>
		/// Rows last read from db by LoadData; they back the list adapter, and the totals are
		/// summed from them.
		/// </summary>
		private List<Zaldator> listSource = new List<Zaldator>();
		/// <summary>
		/// Raw text of the latest packet's fields: a0..d0 are two x/y coordinate pairs, e0 is the
		/// counter whose change marks a shot, f0 and g0 are offsets shown as V and H, and v0 is a
		/// battery reading. They keep their old text when a packet has too few fields.
		/// </summary>
		string a0 = ""; string b0 = ""; string c0 = ""; string d0 = "";
		string e0 = ""; string f0 = ""; string v0 = ""; string g0 = "";
		/// <summary>
		/// Text of the replayed row's FinTT0, XGT0 and YGT0, parsed back into finTT, XgT and YgT by
		/// the list replay; the values carry over from one replay to the next.
		/// </summary>
		string tr0a = ""; string tr0b = ""; string tr0c = "";
		/// <summary>
		/// Shot store used by LoadData, the summary buttons and Reading_StreamRead.
		/// </summary>
		Database db;
		/// <summary>
		/// X0, Y0 (510, 360 in the packet's coordinate units) is the reference point that the
		/// midpoint of the two readings is measured from; X1/Y1 and X2/Y2 hold the two readings
		/// sorted so that X1 is the smaller x.
		/// </summary>
		private int X0 = 510; private int X1; private int X2;
		private int Y0 = 360; private int Y1; private int Y2;
		/// <summary>
		/// TrN is the last seen shot counter, and a packet with a different counter is a new shot.
		/// volt0 is the battery percent shown, and index is the next write slot in LinX/LinY
		/// (0..99).
		/// </summary>
		private int TrN; private int volt0 = 1; private int index;
		/// <summary>
		/// chek stays 0 until the first packet seeds TrN, so the counter value present when reading
		/// starts is never taken for a shot.
		/// </summary>
		private int chek; private int chektime; private int offstrim;
		/// <summary>
		/// Ten summary slots, each holding the Id, x and y of one recent shot. Fab1 fills slots
		/// 1..5 and Fab2 fills 1..10, and slot 1 holds the oldest of the shots taken.
		/// </summary>
		private double FTXT_Id1; private double XGT0_Id1; private double YGT0_Id1;
		private double FTXT_Id2; private double XGT0_Id2; private double YGT0_Id2;
		private double FTXT_Id3; private double XGT0_Id3; private double YGT0_Id3;
		private double FTXT_Id4; private double XGT0_Id4; private double YGT0_Id4;
		private double FTXT_Id5; private double XGT0_Id5; private double YGT0_Id5;
		private double FTXT_Id6; private double XGT0_Id6; private double YGT0_Id6;
		private double FTXT_Id7; private double XGT0_Id7; private double YGT0_Id7;
		private double FTXT_Id8; private double XGT0_Id8; private double YGT0_Id8;
		private double FTXT_Id9; private double XGT0_Id9; private double YGT0_Id9;
		private double FTXT_Id10; private double XGT0_Id10; private double YGT0_Id10;
		/// <summary>
		/// Q scales packet units to target units: it is 200 divided by the x spread Z of the two
		/// readings, and it is updated only when Z is non-zero.
		/// </summary>
		private float Q;private float Qq; private float Z;
		/// <summary>
		/// Xa, Ya is the offset-corrected midpoint of the two readings; Ax, Ay is its distance from
		/// X0, Y0 on each axis.
		/// </summary>
		private float Xa; private float Ya; private float Ax;
		/// <summary>
		/// R is that distance scaled by Q; Amtyaz is the score derived from it, clamped to 0 or to
		/// 1..10.9.
		/// </summary>
		private float Ay; private double Amtyaz; private double R; private double Apow;
		/// <summary>
		/// Gnomber is the unclamped score; Xg, Yg is the midpoint in plot units, with the reference
		/// point at 25.
		/// </summary>
		private double Gnomber; private double Axy; private double Xg;
		/// <summary>
		/// XgT, YgT is the latest shot's plotted position: Xg, Yg plus 15, so the reference lands
		/// at 40, the middle of every zoom range. It is 0,0 when the shot's x readings were
		/// missing.
		/// </summary>
		private double Yg; private double XgT; private double YgT;
		/// <summary>
		/// finTT is the latest shot's score, shown as the plot label. Xll (with Yll) remembers X1,
		/// Y1 of the last trace point, so unchanged readings add nothing.
		/// </summary>
		private double finTT; private double Xll; private double redX99;
		/// <summary>
		/// The two red markers: redX99, redY99 is the last trace point before the shot, and redXgT,
		/// redYgT is the shot itself.
		/// </summary>
		private double redY99; private double redXgT; private double redYgT; private double Yll;
		/// <summary>
		/// While this is true, Reading_StreamRead still records shots and trace points but does not
		/// replace the plot model, so a summary or a replay keeps the view.
		/// </summary>
		private bool blockPlotUpdate;
		/// <summary>
		/// Guards both summary buttons, so a tap during a running summary is ignored.
		/// </summary>
		private bool isShowingSummary = false;
		/// <summary>
		/// When true, packets are dropped before any parsing, including shot detection.
		/// </summary>
		private bool pauseBluetoothProcessing = false;
		/// <summary>
		/// Once shotsFired reaches this many match shots, OnShotFired ends the match.
		/// </summary>
		private int shotLimit;
		private int timeLimitMinutes;
		/// <summary>
		/// Count of match (ShotType 0) shots. It is seeded from the database, so reopening the
		/// screen continues the count.
		/// </summary>
		private int shotsFired = 0;
		/// <summary>
		/// Match seconds remaining; counted down only after warmup ends.
		/// </summary>
		private int secondsLeft;
		/// <summary>
		/// Fires every second on a thread-pool thread; Timer_Elapsed moves its work to the UI
		/// thread.
		/// </summary>
		private System.Timers.Timer timer;
		private TextView settime;
		private TextView setshot;
		/// <summary>
		/// Set by the shot-limit and time-up dialogs. From then on, packets are still parsed and
		/// the battery shown, but no shot is saved, the trace stops and the plot is not redrawn.
		/// </summary>
		private bool isMatchFinished = false;
		private int warmupTimeMinutes;
		/// <summary>
		/// Warmup seconds remaining; reaching 0 clears isWarmup.
		/// </summary>
		private int warmupSecondsLeft;
		/// <summary>
		/// Warmup shots in this session. It is not read from the database, so it restarts at 0.
		/// </summary>
		private int warmupShots;
		private TextView setWarmupTime;
		private TextView setWarmupShots;
		/// <summary>
		/// True from the start until the warmup countdown ends; it decides whether a shot is saved
		/// as ShotType 1 (warmup) or ShotType 0 (match).
		/// </summary>
		private bool isWarmup = true;

		/// <summary>
		/// Zoom state set by the seek bar: clandr is the shot marker size and fontsize the label
		/// size. The defaults match zoom level 1.
		/// </summary>
		private double zoom0 = 1; private double clandr = 14.5; private double fontsize = 14;
		/// <summary>
		/// Axis bounds: Minimum is Xaxel1/yaxel1 and Maximum is Xaxel0/yaxel0. Every zoom level
		/// keeps them centred on 40; level 1, for example, spans 14.5..65.5.
		/// </summary>
		private double Xaxel1 = 14.5; private double yaxel1 = 14.5; private double Xaxel0 = 65.5; private double yaxel0 = 65.5;
		/// <summary>
		/// Trace marker size and stroke thickness. Each plot builder recomputes them from clandr;
		/// 14.5 gives ser2 ≈ 3.45 and ser3 7.25.
		/// </summary>
		private double ser2 = 4; private double ser3 = 7.25;
		/// <summary>
		/// Rolling trace of recent positions in plot units, with slot 99 newest once the buffer is
		/// full. It is saved with every shot and drawn by CreatePlotModel.
		/// </summary>
		private double[] LinX = new double[100];
		private double[] LinY = new double[100];
		private static readonly object syncLock = new object();
		/// <summary>
		/// Reads the limits from the intent, starts the timer, wires the buttons, the zoom bar and
		/// the list replay, and loads the saved shots. The read thread, whose packets drive
		/// Reading_StreamRead, is started last, after db, _player and the views it uses exist.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.sendactivity);
			// Keeps the display awake for the whole session so the countdown and the shot feed
			// stay visible.
			Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
			// Intent extras with defaults of 60 shots and 75 minutes, which is 4500 seconds.
			shotLimit = Intent.GetIntExtra("shotLimit", 60);
			timeLimitMinutes = Intent.GetIntExtra("timeLimitMinutes", 75);
			secondsLeft = timeLimitMinutes * 60;
			setshot = FindViewById<TextView>(Resource.Id.setshot);
			settime = FindViewById<TextView>(Resource.Id.settime);

			// Get warmup settings from intent
			warmupTimeMinutes = Intent.GetIntExtra("warmupTimeMinutes", 5);
			// The default of 5 minutes gives a 300-second warmup.
			warmupSecondsLeft = warmupTimeMinutes * 60;
			// These look up the same ids as settime and setshot, so warmup and match text go into
			// the same two TextViews and the last update wins.
			setWarmupTime = FindViewById<TextView>(Resource.Id.settime);
			setWarmupShots = FindViewById<TextView>(Resource.Id.setshot);

			// Initialize counters from database if needed
			shotsFired = GetShotsCountFromDatabase();
			// db is still null at this point, so GetShotsCountFromDatabase builds its own
			// Database; db is replaced by a new instance further down.
			UpdateShotsDisplay();
			UpdateTimerDisplay();
			// UpdateWarmupDisplay runs last, so the shared TextViews start out showing the warmup
			// time and warmup shots.
			UpdateWarmupDisplay();

			// Start timer
			timer = new System.Timers.Timer(1000);
			// Timer_Elapsed drives both countdowns and is attached before Start, so no tick goes
			// unhandled.
			timer.Elapsed += Timer_Elapsed;
			timer.Start();

			var view = FindViewById<PlotView>(Resource.Id.plotViewswitch2);
			// Round2 is the background for zoom level 1, matching the seek bar's starting
			// progress.
			view.SetBackgroundResource(Resource.Drawable.Round2);
			var fab = FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.fab00);
			// Shows the last five saved shots; the second button shows the last ten.
			fab.Click += Fab1OnClick;
			var fab2 = FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.fab11);
			fab2.Click += Fab2OnClick;

			SeekBar seekBar = FindViewById<SeekBar>(Resource.Id.seekzoom);
			// Set before the handler is attached, so it does not fire it; progress 1 matches the
			// field defaults already in use.
			seekBar.Progress = 1;
			// Each level swaps the background drawable and sets the axis bounds, label size and
			// marker size. Level 0 is the widest (0..80) and level 4 the narrowest (29.75..50.25).
			seekBar.ProgressChanged += (sender, e) =>
			{

				zoom0 = e.Progress;
				// Level 0 shows the full 0..80 square with the smallest marker (9) and font (8.5).
				if (zoom0 == 0)
				{
					view.SetBackgroundResource(Resource.Drawable.Round1);
					Xaxel0 = 80; yaxel0 = 80;
					Xaxel1 = 0; yaxel1 = 0;
					fontsize = 8.5;
					clandr = 9;
					// Every plot builder overwrites ser2 with clandr / 4.2, so for this level it
					// becomes 9 / 4.2 ≈ 2.14.
					ser2 = 2.5;
					view.Model = CreatePlotModel();
				}
				if (zoom0 == 1)
				{
					view.SetBackgroundResource(Resource.Drawable.Round2);
					Xaxel0 = 65.5; yaxel0 = 65.5;
					Xaxel1 = 14.5; yaxel1 = 14.5;
					fontsize = 14;
					clandr = 14.5;
					ser2 = 4;
					view.Model = CreatePlotModel();
				}
				if (zoom0 == 2)
				{
					// Level 2 spans 22.5..57.5, a width of 35 around the same centre of 40.
					view.SetBackgroundResource(Resource.Drawable.Round3);
					Xaxel0 = 57.5; yaxel0 = 57.5;
					Xaxel1 = 22.5; yaxel1 = 22.5;
					fontsize = 20.25;
					clandr = 21;
					ser2 = 5;
					view.Model = CreatePlotModel();
				}
				if (zoom0 == 3)
				{
					view.SetBackgroundResource(Resource.Drawable.Round4);
					Xaxel0 = 54.5; yaxel0 = 54.5;
					Xaxel1 = 25.5; yaxel1 = 25.5;
					fontsize = 25.25;
					clandr = 26;
					ser2 = 6;
					view.Model = CreatePlotModel();
				}
				if (zoom0 == 4)
				{
					view.SetBackgroundResource(Resource.Drawable.Round5);
					Xaxel0 = 50.25; yaxel0 = 50.25;
					Xaxel1 = 29.75; yaxel1 = 29.75;
					fontsize = 34.25;
					clandr = 35;
					ser2 = 7;
					view.Model = CreatePlotModel();
				}
				// The model is rebuilt once more for any progress value, including values outside
				// 0..4, which leave the settings unchanged.
				view.Model = CreatePlotModel();
			};
			db = new Database();
			// Runs before LoadData, which reads from db.
			db.createDatabase();
			lstViewData = FindViewById<ListView>(Resource.Id.data_list_view);
			// The sound is chosen by the ending of the stored value; a value with none of the four
			// endings leaves _player unassigned.
			string shotvalue = Xamarin.Essentials.Preferences.Get("Shot", "sound1");
			if (shotvalue.EndsWith("sound1"))
				_player = MediaPlayer.Create(this, Resource.Raw.shot1);
			if (shotvalue.EndsWith("sound2"))
				_player = MediaPlayer.Create(this, Resource.Raw.shot2);
			if (shotvalue.EndsWith("sound3"))
				_player = MediaPlayer.Create(this, Resource.Raw.shot3);
			if (shotvalue.EndsWith("sound4"))
				_player = MediaPlayer.Create(this, Resource.Raw.shot4);
			// Fills the list and the totals before any packet arrives.
			LoadData();
			// Replays the tapped shot: loads its row, redraws its stored trace point by point,
			// then returns the plot to live updates.
			lstViewData.ItemClick += async (s, e) =>
			{
				// The replay draws its shot's trace from a copy of its own; the live trace stays for the next shot.
				var LinX = new double[100];
				var LinY = new double[100];
				// Set flag to prevent other plot updates
				blockPlotUpdate = true;

				// The replay opens its own SQLite connection to Globals.adr/Rifle/<my_time>.Rifle,
				// where my_time is a stored preference. The using declaration closes it when the
				// handler ends.
				string rifleFolderPath = System.IO.Path.Combine(Globals.adr, "Rifle");
				string dbname = Xamarin.Essentials.Preferences.Get("my_time", "default_value") + ".Rifle";
				string dbpath = System.IO.Path.Combine(rifleFolderPath, dbname);
				using var conn = new SQLite.SQLiteConnection(dbpath);
				var myTable = conn.Table<Zaldator>();
				// Rows are looked up by position: the third list item (Position 2) loads the row
				// with Id 3.
				int idvalue = e.Position + 1;
				// Projects the score, the shot position and the 200 trace coordinates of the
				// matching row into new Zaldator objects.
				var selectColumns = myTable.Where(values => values.Id == idvalue).Select(values => new Zaldator
				{
					FinTT0 = values.FinTT0,
					FinTT1 = values.FinTT1,
					XGT0 = values.XGT0,
					YGT0 = values.YGT0,
					Linx0 = values.Linx0,
					Linx1 = values.Linx1,
					Linx2 = values.Linx2,
					Linx3 = values.Linx3,
					Linx4 = values.Linx4,
					Linx5 = values.Linx5,
					Linx6 = values.Linx6,
					Linx7 = values.Linx7,
					Linx8 = values.Linx8,
					Linx9 = values.Linx9,
					Linx10 = values.Linx10,
					Linx11 = values.Linx11,
					Linx12 = values.Linx12,
					Linx13 = values.Linx13,
					Linx14 = values.Linx14,
					Linx15 = values.Linx15,
					Linx16 = values.Linx16,
					Linx17 = values.Linx17,
					Linx18 = values.Linx18,
					Linx19 = values.Linx19,
					Linx20 = values.Linx20,
					Linx21 = values.Linx21,
					Linx22 = values.Linx22,
					Linx23 = values.Linx23,
					Linx24 = values.Linx24,
					Linx25 = values.Linx25,
					Linx26 = values.Linx26,
					Linx27 = values.Linx27,
					Linx28 = values.Linx28,
					Linx29 = values.Linx29,
					Linx30 = values.Linx30,
					Linx31 = values.Linx31,
					Linx32 = values.Linx32,
					Linx33 = values.Linx33,
					Linx34 = values.Linx34,
					Linx35 = values.Linx35,
					Linx36 = values.Linx36,
					Linx37 = values.Linx37,
					Linx38 = values.Linx38,
					Linx39 = values.Linx39,
					Linx40 = values.Linx40,
					Linx41 = values.Linx41,
					Linx42 = values.Linx42,
					Linx43 = values.Linx43,
					Linx44 = values.Linx44,
					Linx45 = values.Linx45,
					Linx46 = values.Linx46,
					Linx47 = values.Linx47,
					Linx48 = values.Linx48,
					Linx49 = values.Linx49,
					Linx50 = values.Linx50,
					Linx51 = values.Linx51,
					Linx52 = values.Linx52,
					Linx53 = values.Linx53,
					Linx54 = values.Linx54,
					Linx55 = values.Linx55,
					Linx56 = values.Linx56,
					Linx57 = values.Linx57,
					Linx58 = values.Linx58,
					Linx59 = values.Linx59,
					Linx60 = values.Linx60,
					Linx61 = values.Linx61,
					Linx62 = values.Linx62,
					Linx63 = values.Linx63,
					Linx64 = values.Linx64,
					Linx65 = values.Linx65,
					Linx66 = values.Linx66,
					Linx67 = values.Linx67,
					Linx68 = values.Linx68,
					Linx69 = values.Linx69,
					Linx70 = values.Linx70,
					Linx71 = values.Linx71,
					Linx72 = values.Linx72,
					Linx73 = values.Linx73,
					Linx74 = values.Linx74,
					Linx75 = values.Linx75,
					Linx76 = values.Linx76,
					Linx77 = values.Linx77,
					Linx78 = values.Linx78,
					Linx79 = values.Linx79,
					Linx80 = values.Linx80,
					Linx81 = values.Linx81,
					Linx82 = values.Linx82,
					Linx83 = values.Linx83,
					Linx84 = values.Linx84,
					Linx85 = values.Linx85,
					Linx86 = values.Linx86,
					Linx87 = values.Linx87,
					Linx88 = values.Linx88,
					Linx89 = values.Linx89,
					Linx90 = values.Linx90,
					Linx91 = values.Linx91,
					Linx92 = values.Linx92,
					Linx93 = values.Linx93,
					Linx94 = values.Linx94,
					Linx95 = values.Linx95,
					Linx96 = values.Linx96,
					Linx97 = values.Linx97,
					Linx98 = values.Linx98,
					Linx99 = values.Linx99,
					Liny0 = values.Liny0,
					Liny1 = values.Liny1,
					Liny2 = values.Liny2,
					Liny3 = values.Liny3,
					Liny4 = values.Liny4,
					Liny5 = values.Liny5,
					Liny6 = values.Liny6,
					Liny7 = values.Liny7,
					Liny8 = values.Liny8,
					Liny9 = values.Liny9,
					Liny10 = values.Liny10,
					Liny11 = values.Liny11,
					Liny12 = values.Liny12,
					Liny13 = values.Liny13,
					Liny14 = values.Liny14,
					Liny15 = values.Liny15,
					Liny16 = values.Liny16,
					Liny17 = values.Liny17,
					Liny18 = values.Liny18,
					Liny19 = values.Liny19,
					Liny20 = values.Liny20,
					Liny21 = values.Liny21,
					Liny22 = values.Liny22,
					Liny23 = values.Liny23,
					Liny24 = values.Liny24,
					Liny25 = values.Liny25,
					Liny26 = values.Liny26,
					Liny27 = values.Liny27,
					Liny28 = values.Liny28,
					Liny29 = values.Liny29,
					Liny30 = values.Liny30,
					Liny31 = values.Liny31,
					Liny32 = values.Liny32,
					Liny33 = values.Liny33,
					Liny34 = values.Liny34,
					Liny35 = values.Liny35,
					Liny36 = values.Liny36,
					Liny37 = values.Liny37,
					Liny38 = values.Liny38,
					Liny39 = values.Liny39,
					Liny40 = values.Liny40,
					Liny41 = values.Liny41,
					Liny42 = values.Liny42,
					Liny43 = values.Liny43,
					Liny44 = values.Liny44,
					Liny45 = values.Liny45,
					Liny46 = values.Liny46,
					Liny47 = values.Liny47,
					Liny48 = values.Liny48,
					Liny49 = values.Liny49,
					Liny50 = values.Liny50,
					Liny51 = values.Liny51,
					Liny52 = values.Liny52,
					Liny53 = values.Liny53,
					Liny54 = values.Liny54,
					Liny55 = values.Liny55,
					Liny56 = values.Liny56,
					Liny57 = values.Liny57,
					Liny58 = values.Liny58,
					Liny59 = values.Liny59,
					Liny60 = values.Liny60,
					Liny61 = values.Liny61,
					Liny62 = values.Liny62,
					Liny63 = values.Liny63,
					Liny64 = values.Liny64,
					Liny65 = values.Liny65,
					Liny66 = values.Liny66,
					Liny67 = values.Liny67,
					Liny68 = values.Liny68,
					Liny69 = values.Liny69,
					Liny70 = values.Liny70,
					Liny71 = values.Liny71,
					Liny72 = values.Liny72,
					Liny73 = values.Liny73,
					Liny74 = values.Liny74,
					Liny75 = values.Liny75,
					Liny76 = values.Liny76,
					Liny77 = values.Liny77,
					Liny78 = values.Liny78,
					Liny79 = values.Liny79,
					Liny80 = values.Liny80,
					Liny81 = values.Liny81,
					Liny82 = values.Liny82,
					Liny83 = values.Liny83,
					Liny84 = values.Liny84,
					Liny85 = values.Liny85,
					Liny86 = values.Liny86,
					Liny87 = values.Liny87,
					Liny88 = values.Liny88,
					Liny89 = values.Liny89,
					Liny90 = values.Liny90,
					Liny91 = values.Liny91,
					Liny92 = values.Liny92,
					Liny93 = values.Liny93,
					Liny94 = values.Liny94,
					Liny95 = values.Liny95,
					Liny96 = values.Liny96,
					Liny97 = values.Liny97,
					Liny98 = values.Liny98,
					Liny99 = values.Liny99
				});

				// ToList runs the query; a position with no matching Id gives an empty list.
				List<Zaldator> values = selectColumns.ToList();
				if (values.Count > 0)
				{
					// If several rows matched, the last one's values would remain.
					foreach (Zaldator _Values in values)
					{
						// The values pass through strings and are parsed below into finTT, XgT and
						// YgT.
						tr0a = _Values.FinTT0.ToString(); //TT0
						tr0b = _Values.XGT0.ToString();   //XGT0
						tr0c = _Values.YGT0.ToString();   //YGT0

						// Copies the stored trace into the handler's local arrays, leaving the
						// live LinX/LinY fields untouched.
						LinX[0] = _Values.Linx0; LinX[1] = _Values.Linx1; LinX[2] = _Values.Linx2; LinX[3] = _Values.Linx3; LinX[4] = _Values.Linx4;
						LinX[5] = _Values.Linx5; LinX[6] = _Values.Linx6; LinX[7] = _Values.Linx7; LinX[8] = _Values.Linx8; LinX[9] = _Values.Linx9;
						LinX[10] = _Values.Linx10; LinX[11] = _Values.Linx11; LinX[12] = _Values.Linx12; LinX[13] = _Values.Linx13; LinX[14] = _Values.Linx14;
						LinX[15] = _Values.Linx15; LinX[16] = _Values.Linx16; LinX[17] = _Values.Linx17; LinX[18] = _Values.Linx18; LinX[19] = _Values.Linx19;
						LinX[20] = _Values.Linx20; LinX[21] = _Values.Linx21; LinX[22] = _Values.Linx22; LinX[23] = _Values.Linx23; LinX[24] = _Values.Linx24;
						LinX[25] = _Values.Linx25; LinX[26] = _Values.Linx26; LinX[27] = _Values.Linx27; LinX[28] = _Values.Linx28; LinX[29] = _Values.Linx29;
						LinX[30] = _Values.Linx30; LinX[31] = _Values.Linx31; LinX[32] = _Values.Linx32; LinX[33] = _Values.Linx33; LinX[34] = _Values.Linx34;
						LinX[35] = _Values.Linx35; LinX[36] = _Values.Linx36; LinX[37] = _Values.Linx37; LinX[38] = _Values.Linx38; LinX[39] = _Values.Linx39;
						LinX[40] = _Values.Linx40; LinX[41] = _Values.Linx41; LinX[42] = _Values.Linx42; LinX[43] = _Values.Linx43; LinX[44] = _Values.Linx44;
						LinX[45] = _Values.Linx45; LinX[46] = _Values.Linx46; LinX[47] = _Values.Linx47; LinX[48] = _Values.Linx48; LinX[49] = _Values.Linx49;
						LinX[50] = _Values.Linx50; LinX[51] = _Values.Linx51; LinX[52] = _Values.Linx52; LinX[53] = _Values.Linx53; LinX[54] = _Values.Linx54;
						LinX[55] = _Values.Linx55; LinX[56] = _Values.Linx56; LinX[57] = _Values.Linx57; LinX[58] = _Values.Linx58; LinX[59] = _Values.Linx59;
						LinX[60] = _Values.Linx60; LinX[61] = _Values.Linx61; LinX[62] = _Values.Linx62; LinX[63] = _Values.Linx63; LinX[64] = _Values.Linx64;
						LinX[65] = _Values.Linx65; LinX[66] = _Values.Linx66; LinX[67] = _Values.Linx67; LinX[68] = _Values.Linx68; LinX[69] = _Values.Linx69;
						LinX[70] = _Values.Linx70; LinX[71] = _Values.Linx71; LinX[72] = _Values.Linx72; LinX[73] = _Values.Linx73; LinX[74] = _Values.Linx74;
						LinX[75] = _Values.Linx75; LinX[76] = _Values.Linx76; LinX[77] = _Values.Linx77; LinX[78] = _Values.Linx78; LinX[79] = _Values.Linx79;
						LinX[80] = _Values.Linx80; LinX[81] = _Values.Linx81; LinX[82] = _Values.Linx82; LinX[83] = _Values.Linx83; LinX[84] = _Values.Linx84;
						LinX[85] = _Values.Linx85; LinX[86] = _Values.Linx86; LinX[87] = _Values.Linx87; LinX[88] = _Values.Linx88; LinX[89] = _Values.Linx89;
						LinX[90] = _Values.Linx90; LinX[91] = _Values.Linx91; LinX[92] = _Values.Linx92; LinX[93] = _Values.Linx93; LinX[94] = _Values.Linx94;
						LinX[95] = _Values.Linx95; LinX[96] = _Values.Linx96; LinX[97] = _Values.Linx97; LinX[98] = _Values.Linx98; LinX[99] = _Values.Linx99;

						LinY[0] = _Values.Liny0; LinY[1] = _Values.Liny1; LinY[2] = _Values.Liny2; LinY[3] = _Values.Liny3; LinY[4] = _Values.Liny4;
						LinY[5] = _Values.Liny5; LinY[6] = _Values.Liny6; LinY[7] = _Values.Liny7; LinY[8] = _Values.Liny8; LinY[9] = _Values.Liny9;
						LinY[10] = _Values.Liny10; LinY[11] = _Values.Liny11; LinY[12] = _Values.Liny12; LinY[13] = _Values.Liny13; LinY[14] = _Values.Liny14;
						LinY[15] = _Values.Liny15; LinY[16] = _Values.Liny16; LinY[17] = _Values.Liny17; LinY[18] = _Values.Liny18; LinY[19] = _Values.Liny19;
						LinY[20] = _Values.Liny20; LinY[21] = _Values.Liny21; LinY[22] = _Values.Liny22; LinY[23] = _Values.Liny23; LinY[24] = _Values.Liny24;
						LinY[25] = _Values.Liny25; LinY[26] = _Values.Liny26; LinY[27] = _Values.Liny27; LinY[28] = _Values.Liny28; LinY[29] = _Values.Liny29;
						LinY[30] = _Values.Liny30; LinY[31] = _Values.Liny31; LinY[32] = _Values.Liny32; LinY[33] = _Values.Liny33; LinY[34] = _Values.Liny34;
						LinY[35] = _Values.Liny35; LinY[36] = _Values.Liny36; LinY[37] = _Values.Liny37; LinY[38] = _Values.Liny38; LinY[39] = _Values.Liny39;
						LinY[40] = _Values.Liny40; LinY[41] = _Values.Liny41; LinY[42] = _Values.Liny42; LinY[43] = _Values.Liny43; LinY[44] = _Values.Liny44;
						LinY[45] = _Values.Liny45; LinY[46] = _Values.Liny46; LinY[47] = _Values.Liny47; LinY[48] = _Values.Liny48; LinY[49] = _Values.Liny49;
						LinY[50] = _Values.Liny50; LinY[51] = _Values.Liny51; LinY[52] = _Values.Liny52; LinY[53] = _Values.Liny53; LinY[54] = _Values.Liny54;
						LinY[55] = _Values.Liny55; LinY[56] = _Values.Liny56; LinY[57] = _Values.Liny57; LinY[58] = _Values.Liny58; LinY[59] = _Values.Liny59;
						LinY[60] = _Values.Liny60; LinY[61] = _Values.Liny61; LinY[62] = _Values.Liny62; LinY[63] = _Values.Liny63; LinY[64] = _Values.Liny64;
						LinY[65] = _Values.Liny65; LinY[66] = _Values.Liny66; LinY[67] = _Values.Liny67; LinY[68] = _Values.Liny68; LinY[69] = _Values.Liny69;
						LinY[70] = _Values.Liny70; LinY[71] = _Values.Liny71; LinY[72] = _Values.Liny72; LinY[73] = _Values.Liny73; LinY[74] = _Values.Liny74;
						LinY[75] = _Values.Liny75; LinY[76] = _Values.Liny76; LinY[77] = _Values.Liny77; LinY[78] = _Values.Liny78; LinY[79] = _Values.Liny79;
						LinY[80] = _Values.Liny80; LinY[81] = _Values.Liny81; LinY[82] = _Values.Liny82; LinY[83] = _Values.Liny83; LinY[84] = _Values.Liny84;
						LinY[85] = _Values.Liny85; LinY[86] = _Values.Liny86; LinY[87] = _Values.Liny87; LinY[88] = _Values.Liny88; LinY[89] = _Values.Liny89;
						LinY[90] = _Values.Liny90; LinY[91] = _Values.Liny91; LinY[92] = _Values.Liny92; LinY[93] = _Values.Liny93; LinY[94] = _Values.Liny94;
						LinY[95] = _Values.Liny95; LinY[96] = _Values.Liny96; LinY[97] = _Values.Liny97; LinY[98] = _Values.Liny98; LinY[99] = _Values.Liny99;
					}
				}
				else
				{
					// The handler carries on after the toast: tr0a..tr0c still hold the text of an
					// earlier replay, and the local trace stays all zero.
					Toast.MakeText(this, "Shooting information not available", ToastLength.Short).Show();
				}

				// Convert string values to double
				double.TryParse(tr0a, out finTT);
				// These are parsed into the shared fields, so the live plot's label and pink
				// marker keep showing this replayed shot until a new shot replaces them.
				double.TryParse(tr0b, out XgT);
				double.TryParse(tr0c, out YgT);

				// Set pink lines to last shot values
				redX99 = LinX[99];
				// The red pair runs from the replayed trace's last point to the replayed shot.
				redY99 = LinY[99];
				redXgT = XgT;
				redYgT = YgT;

				// Update plot with static red lines
				view.Model = CreateReplayPlotModel();

				// Clear the plot and start animation
				try
				{
					// Get the series
					var series0 = (OxyPlot.Series.LineSeries)view.Model.Series[0];
					// The series order comes from CreateReplayPlotModel: 0 is BlueViolet, 1 green,
					// 2 red and 3 pink. AnimatePlotAsync's parameter order maps them as described
					// there.
					var series1 = (OxyPlot.Series.LineSeries)view.Model.Series[1];
					var series2 = (OxyPlot.Series.LineSeries)view.Model.Series[2];
					var series3 = (OxyPlot.Series.LineSeries)view.Model.Series[3];

					// Animate the points
					await AnimatePlotAsync(view, series0, series1, series2, series3, LinX, LinY, XgT, YgT, delay: 20);
				}
				finally
				{
					// Runs even if the casts or the animation throw, so a replay never leaves live
					// updates blocked.
					blockPlotUpdate = false;
				}
			};

			// Starts reading MainActivity.MySocket's input; each packet raises StreamRead, which
			// Reading_StreamRead handles.
			ReadThread myreadthread = new ReadThread(MainActivity.MySocket.InputStream);
			myreadthread.StreamRead += Reading_StreamRead;
			myreadthread.Start();
		}
		/// <summary>
		/// Each tick arrives on a pool thread, and every state change happens inside RunOnUiThread,
		/// on the same thread as the packet handler and the button handlers.
		/// </summary>
		private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			RunOnUiThread(() =>
			{
				// Warmup comes first. For example, 5 minutes gives 300 decrementing ticks, one
				// more tick at 0 ends warmup, and the match countdown starts on the tick after
				// that.
				if (isWarmup)
				{
					if (warmupSecondsLeft > 0)
					{
						warmupSecondsLeft--;
						UpdateWarmupDisplay();
					}
					else
					{
						// Once this is false, the next shot is saved as a match shot, even while
						// the dialog is still open.
						isWarmup = false;
						ShowWarmupFinishedDialog();
					}
				}
				else
				{
					if (secondsLeft > 0)
					{
						secondsLeft--;
						UpdateTimerDisplay();
					}
					else
					{
						// Only the end of the match countdown stops the timer; the end of warmup
						// keeps it running into the match.
						timer.Stop();
						ShowTimeUpDialog();
					}
				}
			});
		}

		/// <summary>
		/// Announces the end of warmup; nothing is shown when the activity is finishing or
		/// destroyed.
		/// </summary>
		private void ShowWarmupFinishedDialog()
		{
			if (IsFinishing || IsDestroyed)
				return;
			var alert = new Android.App.AlertDialog.Builder(this);
			alert.SetTitle("پایان زمان قلق");
			alert.SetMessage("زمان قلق به پایان رسید. مسابقه شروع می‌شود.");
			// The button only refreshes the shared TextViews with the match count and time; the
			// countdown has already switched phase.
			alert.SetPositiveButton("شروع مسابقه", (s, e) =>
			{
				UpdateShotsDisplay();
				UpdateTimerDisplay();
			});
			// Not cancelable, so only its button closes it.
			alert.SetCancelable(false);
			alert.Show();
		}

		/// <summary>
		/// Formats warmup as mm:ss; for example, 300 s shows 05:00 and 125 s shows 02:05.
		/// </summary>
		private void UpdateWarmupDisplay()
		{
			int minutes = warmupSecondsLeft / 60;
			int seconds = warmupSecondsLeft % 60;
			setWarmupTime.Text = $"زمان قلق: {minutes:D2}:{seconds:D2}";
			setWarmupShots.Text = $"شلیک قلق: {warmupShots}";
		}
		/// <summary>
		/// Shows shots fired against the limit, for example "12 / 60".
		/// </summary>
		private void UpdateShotsDisplay()
		{
			setshot.Text = $"شلیک: {shotsFired} / {shotLimit}";
		}
		/// <summary>
		/// Formats match time as hh:mm:ss: 4500 s shows 01:15:00 and 3599 s shows 00:59:59.
		/// </summary>
		private void UpdateTimerDisplay()
		{
			int hours = secondsLeft / 3600;
			int minutes = (secondsLeft % 3600) / 60;
			int seconds = secondsLeft % 60;
			settime.Text = $"زمان: {hours:D2}:{minutes:D2}:{seconds:D2}";
		}

		/// <summary>
		/// Called once per saved match shot. The check uses &gt;=, so with a limit of 60 the 60th
		/// shot ends the match.
		/// </summary>
		private void OnShotFired()
		{
			// Call this method whenever a new shot is fired
			shotsFired++;
			UpdateShotsDisplay();

			if (shotsFired >= shotLimit)
			{
				// Show shot limit dialog
				ShowShotLimitDialog();
			}
		}
		/// <summary>
		/// Sets isMatchFinished before the lifecycle check, so recording stops even when no dialog
		/// can be shown.
		/// </summary>
		private void ShowShotLimitDialog()
		{
			isMatchFinished = true;
			if (IsFinishing || IsDestroyed)
				return;
			var alert = new Android.App.AlertDialog.Builder(this);
			alert.SetTitle("پایان مسابقه");
			alert.SetMessage("تعداد شلیک مجاز به پایان رسید.");
			alert.SetPositiveButton("باشه", (s, e) => { });
			alert.Show();
		}

		/// <summary>
		/// Same as the shot-limit dialog, but reached from the timer when secondsLeft is already 0.
		/// </summary>
		private void ShowTimeUpDialog()
		{
			isMatchFinished = true;
			if (IsFinishing || IsDestroyed)
				return;
			var alert = new Android.App.AlertDialog.Builder(this);
			alert.SetTitle("پایان زمان");
			alert.SetMessage("زمان مسابقه به پایان رسید.");
			alert.SetPositiveButton("باشه", (s, e) => { });
			alert.Show();
		}

		// Method to count shots from database
		private int GetShotsCountFromDatabase()
		{
			// Creates a Database when db is still null, which is the case when called from
			// OnCreate.
			if (db == null)
			{
				db = new Database();
			}
			var items = db.selectTable();
			// Counts only match rows (ShotType 0); a null table counts as 0.
			return items != null ? items.Count(item => item.ShotType == 0) : 0;
		}

		/// <summary>
		/// Shows the last five saved shots one at a time, newest first, holds them for 5 seconds,
		/// then restores the live plot built from the current fields.
		/// </summary>
		async void Fab1OnClick(object sender, EventArgs eventArgs)
		{
			if (isShowingSummary)
				return;
			isShowingSummary = true;
			// Blocks live redraws so that Reading_StreamRead does not replace the summary during
			// its 5 × 0.25 s steps and 5 s hold.
			blockPlotUpdate = true;

			try
			{
				// 1. Select and order the items
				var items = db.selectTable();
				// With no rows, both flags are cleared here because the return skips the reset at
				// the end of the method.
				if (items == null || items.Count == 0)
				{
					Google.Android.Material.Snackbar.Snackbar.Make((View)sender, "هیچ داده‌ای موجود نیست", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
					isShowingSummary = false;
					blockPlotUpdate = false;
					return;
				}
				// Sorts by Id descending, takes five, then reverses to ascending order, so slot 1
				// is the oldest of the five; Ids 8..12 give slot 1 = 8 and slot 5 = 12.
				var latestFive = items.OrderByDescending(item => item.Id).Take(5).Reverse().ToList();

				// 2. Initialize chart values
				FTXT_Id1 = FTXT_Id2 = FTXT_Id3 = FTXT_Id4 = FTXT_Id5 = 0;
				// All five slots are zeroed first, so with fewer than five rows the empty slots
				// draw at 0,0 with the label 0.
				XGT0_Id1 = XGT0_Id2 = XGT0_Id3 = XGT0_Id4 = XGT0_Id5 = 0;
				YGT0_Id1 = YGT0_Id2 = YGT0_Id3 = YGT0_Id4 = YGT0_Id5 = 0;

				// 3. Prepare the annotations
				int valueCount = 1;
				// valueCount assigns each row to the next slot in ascending Id order.
				foreach (var values in latestFive)
				{
					switch (valueCount)
					{
						case 1: FTXT_Id1 = values.Id; XGT0_Id1 = values.XGT0; YGT0_Id1 = values.YGT0; break;
						case 2: FTXT_Id2 = values.Id; XGT0_Id2 = values.XGT0; YGT0_Id2 = values.YGT0; break;
						case 3: FTXT_Id3 = values.Id; XGT0_Id3 = values.XGT0; YGT0_Id3 = values.YGT0; break;
						case 4: FTXT_Id4 = values.Id; XGT0_Id4 = values.XGT0; YGT0_Id4 = values.YGT0; break;
						case 5: FTXT_Id5 = values.Id; XGT0_Id5 = values.XGT0; YGT0_Id5 = values.YGT0; break;
					}
					valueCount++;
				}

				// Reached only when the slots were filled without an exception.
				Google.Android.Material.Snackbar.Snackbar.Make((View)sender, "نمایش پنج شلیک آخر.", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
			}
			catch (Exception ex)
			{
				// After an error the method still goes on to draw whatever the slots hold.
				Google.Android.Material.Snackbar.Snackbar.Make((View)sender, $"خطا: {ex.Message}", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
			}

			var view = FindViewById<PlotView>(Resource.Id.plotViewswitch2);
			var plotModel = new PlotModel();
			// Uses the same axes as the live plot at the current zoom level.
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Maximum = Xaxel0, Minimum = Xaxel1,IsZoomEnabled=false,IsAxisVisible=false,IsPanEnabled=false});
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Maximum = yaxel0, Minimum = yaxel1, IsZoomEnabled = false, IsAxisVisible = false, IsPanEnabled = false });
			// Marker sizes are derived from clandr, as in CreatePlotModel.
			ser2 = clandr / 4.2;
			ser3 = clandr / 2;
			var series1 = new LineSeries

			{
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.Pink,
				MarkerSize = clandr,
				MarkerStroke = OxyColors.Red,
				LineStyle = LineStyle.LongDashDotDot,
			};
			// Slot 5 comes first, so the newest shot appears first and the oldest last.
			var points = new[]
			{
				new DataPoint(XGT0_Id5, YGT0_Id5),
				new DataPoint(XGT0_Id4, YGT0_Id4),
				new DataPoint(XGT0_Id3, YGT0_Id3),
				new DataPoint(XGT0_Id2, YGT0_Id2),
				new DataPoint(XGT0_Id1, YGT0_Id1)
			};

			var annotations = new[]
			{
				new TextAnnotation{
					// Each label is the row's Id, placed one unit below its marker.
					Text = FTXT_Id5.ToString(),
					TextPosition = new DataPoint(XGT0_Id5, YGT0_Id5 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id4.ToString(),
					TextPosition = new DataPoint(XGT0_Id4, YGT0_Id4 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id3.ToString(),
					TextPosition = new DataPoint(XGT0_Id3, YGT0_Id3 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id2.ToString(),
					TextPosition = new DataPoint(XGT0_Id2, YGT0_Id2 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id1.ToString(),
					TextPosition = new DataPoint(XGT0_Id1, YGT0_Id1 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				}
			};
			

			// Clear and set up the plot
			plotModel.Series.Add(series1);

			// Set the model first
			view.Model = plotModel;
       

			// Animate points one by one
			for (int i = 0; i < points.Length; i++)
			{
				// The model is already assigned, so each point and label appears after
				// InvalidatePlot; the five steps take about 1.25 s.
				series1.Points.Add(points[i]);
				plotModel.Annotations.Add(annotations[i]);
				view.Model.InvalidatePlot(true);
				await Task.Delay(250); // Wait 0.25 seconds between points
			}
			// Holds the summary for 5 s; both summary buttons stay ignored until the flags are
			// cleared.
			await Task.Delay(5000);
			isShowingSummary = false;
			blockPlotUpdate = false;
			// Rebuilds from the live fields, which include any shots recorded during the summary.
			view.Model = CreatePlotModel();
		}


		/// <summary>
		/// Same flow as Fab1OnClick, but for the last ten shots, taking 2.5 s of steps plus the 5 s
		/// hold.
		/// </summary>
		async void Fab2OnClick(object sender, EventArgs eventArgs)
		{
			if (isShowingSummary)
				return;
			isShowingSummary = true;
			blockPlotUpdate = true;
			// 1. Select and order the items
			try
			{
				var items = db.selectTable();
				if (items == null || items.Count == 0)
				{
					Google.Android.Material.Snackbar.Snackbar.Make((View)sender, "هیچ داده‌ای موجود نیست", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
					isShowingSummary = false;
					blockPlotUpdate = false;
					return;
				}
				// Sorts by Id descending, takes at most ten and reverses, so slot 1 is the oldest
				// of the ten.
				var latestTen = items.OrderByDescending(item => item.Id).Take(10).Reverse().ToList();

				//  prepare the chart
				int valueCount = 1;
				// The slots are not zeroed here, so with fewer than ten rows the unused slots keep
				// values from an earlier summary, or 0 if none ran.
				foreach (var values in latestTen)
				{
					switch (valueCount)
					{
						case 1: FTXT_Id1 = values.Id; XGT0_Id1 = values.XGT0; YGT0_Id1 = values.YGT0; break;
						case 2: FTXT_Id2 = values.Id; XGT0_Id2 = values.XGT0; YGT0_Id2 = values.YGT0; break;
						case 3: FTXT_Id3 = values.Id; XGT0_Id3 = values.XGT0; YGT0_Id3 = values.YGT0; break;
						case 4: FTXT_Id4 = values.Id; XGT0_Id4 = values.XGT0; YGT0_Id4 = values.YGT0; break;
						case 5: FTXT_Id5 = values.Id; XGT0_Id5 = values.XGT0; YGT0_Id5 = values.YGT0; break;
						case 6: FTXT_Id6 = values.Id; XGT0_Id6 = values.XGT0; YGT0_Id6 = values.YGT0; break;
						case 7: FTXT_Id7 = values.Id; XGT0_Id7 = values.XGT0; YGT0_Id7 = values.YGT0; break;
						case 8: FTXT_Id8 = values.Id; XGT0_Id8 = values.XGT0; YGT0_Id8 = values.YGT0; break;
						case 9: FTXT_Id9 = values.Id; XGT0_Id9 = values.XGT0; YGT0_Id9 = values.YGT0; break;
						case 10: FTXT_Id10 = values.Id; XGT0_Id10 = values.XGT0; YGT0_Id10 = values.YGT0; break;
					}
					valueCount++;
				}
				// Reached only when the slots were filled without an exception.
				Google.Android.Material.Snackbar.Snackbar.Make((View)sender, "نمایش 10 شلیک آخر.", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();

			}
			// Catch and handle any exceptions
			catch (Exception ex)
			{
				// After an error the method still goes on to draw whatever the slots hold.
				Google.Android.Material.Snackbar.Snackbar.Make((View)sender, $"خطا: {ex.Message}", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
			}

			var view = FindViewById<PlotView>(Resource.Id.plotViewswitch2);

			var plotModel = new PlotModel();
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Maximum = Xaxel0, Minimum = Xaxel1, IsZoomEnabled = false, IsAxisVisible = false, IsPanEnabled = false });
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Maximum = yaxel0, Minimum = yaxel1, IsZoomEnabled = false, IsAxisVisible = false, IsPanEnabled = false });
			ser2 = clandr / 4.2;
			ser3 = clandr / 2;
			var series1 = new LineSeries

			{
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.Pink,
				MarkerSize = clandr,
				MarkerStroke = OxyColors.Red,
				LineStyle = LineStyle.LongDashDotDot,
			};
			// Drawn from slot 10 down to slot 1, newest first.
			var points = new[]
			{
				new DataPoint(XGT0_Id10, YGT0_Id10),
				new DataPoint(XGT0_Id9, YGT0_Id9),
				new DataPoint(XGT0_Id8, YGT0_Id8),
				new DataPoint(XGT0_Id7, YGT0_Id7),
				new DataPoint(XGT0_Id6, YGT0_Id6),
				new DataPoint(XGT0_Id5, YGT0_Id5),
				new DataPoint(XGT0_Id4, YGT0_Id4),
				new DataPoint(XGT0_Id3, YGT0_Id3),
				new DataPoint(XGT0_Id2, YGT0_Id2),
				new DataPoint(XGT0_Id1, YGT0_Id1)
			};

			// Labels are the row Ids, in the same order as the points.
			var annotations = new[]
			{
				new TextAnnotation{
					Text = FTXT_Id10.ToString(),
					TextPosition = new DataPoint(XGT0_Id10, YGT0_Id10 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id9.ToString(),
					TextPosition = new DataPoint(XGT0_Id9, YGT0_Id9 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id8.ToString(),
					TextPosition = new DataPoint(XGT0_Id8, YGT0_Id8 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},

				new TextAnnotation{
					Text = FTXT_Id7.ToString(),
					TextPosition = new DataPoint(XGT0_Id7, YGT0_Id7 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},

				new TextAnnotation{
					Text = FTXT_Id6.ToString(),
					TextPosition = new DataPoint(XGT0_Id6, YGT0_Id6 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},

				new TextAnnotation{
					Text = FTXT_Id5.ToString(),
					TextPosition = new DataPoint(XGT0_Id5, YGT0_Id5 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id4.ToString(),
					TextPosition = new DataPoint(XGT0_Id4, YGT0_Id4 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id3.ToString(),
					TextPosition = new DataPoint(XGT0_Id3, YGT0_Id3 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id2.ToString(),
					TextPosition = new DataPoint(XGT0_Id2, YGT0_Id2 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				},
				new TextAnnotation{
					Text = FTXT_Id1.ToString(),
					TextPosition = new DataPoint(XGT0_Id1, YGT0_Id1 - 1),
					FontSize=fontsize,
					StrokeThickness = 0,
					Stroke = OxyColors.Transparent
				}
			};
			// Clear and set up the plot
			plotModel.Series.Add(series1);

			// Set the model first
			view.Model = plotModel;

			// Animate points one by one
			for (int i = 0; i < points.Length; i++)
			{
				// Each point is paired with its label and redrawn, 0.25 s apart.
				series1.Points.Add(points[i]);
				plotModel.Annotations.Add(annotations[i]);
				view.Model.InvalidatePlot(true);
				await Task.Delay(250); // Wait 0.25 seconds between points
			}
			await Task.Delay(5000);
			isShowingSummary = false;
			blockPlotUpdate = false;
			// Rebuilds the live plot from the current fields.
			view.Model = CreatePlotModel();
		}

		/// <summary>
		/// Reloads every row into the list, warmup rows included, and shows two totals over match
		/// rows only.
		/// </summary>
		private void LoadData()
		{
			// Reads the table again, so the list always reflects the latest insert.
			listSource = db.selectTable();
			var sumdataTT0 = listSource.Where(item => item.ShotType == 0).ToList(); ;
			// Sum of FinTT0, the score rounded to one decimal; shots of 9.5 and 10.0 give 19.5.
			var sumT0 = sumdataTT0.Sum(item => item.FinTT0);

			TextView setidtT0 = FindViewById<TextView>(Resource.Id.setidtT0);
			sumT0 = sumdataTT0.Sum(item => item.FinTT0);
			setidtT0.Text = "T W=" + sumT0.ToString();

			var sumdataTT1 = listSource.Where(item => item.ShotType == 0).ToList(); ;
			// Sum of FinTT1, the floored score; the same shots give 9 + 10 = 19.
			var sumT1 = sumdataTT1.Sum(item => item.FinTT1);

			TextView setidtT1 = FindViewById<TextView>(Resource.Id.setidtT1);
			sumT1 = sumdataTT1.Sum(item => item.FinTT1);
			setidtT1.Text = "TOTAL=" + sumT1.ToString();

			// A new adapter is created on each call, bound to the freshly read rows.
			ListViewAdapter adapter = new ListViewAdapter(this, listSource);
			lstViewData.Adapter = adapter;
		}

		/// <summary>
		/// Menu, resume and pause defer to the base class; the timer and the read thread keep
		/// running while the activity is paused.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			return base.OnOptionsItemSelected(item);
		}

		protected override void OnResume()
		{
			base.OnResume();
		}

		protected override void OnPause()
		{
			base.OnPause();
		}

		/// <summary>
		/// Handles one packet: parses it, updates the battery and offset text, recomputes the
		/// position and score, saves a row when the counter changed, extends the trace, and redraws
		/// unless a summary or replay holds the plot.
		/// </summary>
		private void Reading_StreamRead(object sender, ReadThread.StreamReadEventArgs e)
		{
			// Checked before the UI hop, so a dropped packet changes nothing.
			if (pauseBluetoothProcessing)
				return;
			// Runs on the UI thread because it touches views and the fields shared with the timer
			// and button handlers.
			RunOnUiThread(() =>
			{
				var setidtX = FindViewById<TextView>(Resource.Id.setidtX);
				var setidtY = FindViewById<TextView>(Resource.Id.setidtY);
				// Fields are taken only when the packet has at least nine parts. A shorter packet
				// leaves the previous strings in place, so the rest of the handler reruns on old
				// values.
				string[] values = e.Packet.Split(',');
				if (values.Length > 8)
				{
					if (values[0] != null) { a0 = values[0]; }
					if (values[1] != null) { b0 = values[1]; }
					if (values[2] != null) { c0 = values[2]; }
					if (values[3] != null) { d0 = values[3]; }
					if (values[4] != null) { e0 = values[4]; }
					if (values[5] != null) { f0 = values[5]; }
					if (values[6] != null) { g0 = values[6]; }
					if (values[7] != null) { v0 = values[7]; }
				}
				//  convert from string to digits to ready for analyze   
				int.TryParse(a0, out int x3);
				// Field order: 0 x3, 1 y3, 2 x4, 3 y4, 4 shot counter, 5 disX, 6 disY, 7 battery.
				// Unparsable text yields 0.
				int.TryParse(b0, out int y3);
				int.TryParse(c0, out int x4);
				int.TryParse(d0, out int y4);
				int.TryParse(v0, out int bat);
				int.TryParse(e0, out int trN);
				int.TryParse(f0, out int disX);
				int.TryParse(g0, out int disY);

				// battery level

				if (bat >= 888)
				{ volt0 = 100; }
				// Maps the battery reading to a percent in 10% steps: 850 falls in 847..867 and
				// shows 80%, 888 or more shows 100%, and below 750 shows 0%. The ranges do not
				// overlap, so exactly one applies.
				if (888 > bat & bat >= 868)
				{ volt0 = 90; }
				if (868 > bat & bat >= 847)
				{ volt0 = 80; }
				if (847 > bat & bat >= 837)
				{ volt0 = 70; }
				if (837 > bat & bat >= 827)
				{ volt0 = 60; }
				if (827 > bat & bat >= 807)
				{ volt0 = 50; }
				if (807 > bat & bat >= 790)
				{ volt0 = 40; }
				if (790 > bat & bat >= 780)
				{ volt0 = 30; }
				if (780 > bat & bat >= 765)
				{ volt0 = 20; }
				if (765 > bat & bat >= 750)
				{ volt0 = 10; }
				if (750 > bat)
				{ volt0 = 0; }


				// The first packet only seeds TrN, so it never counts as a shot.
				if (chek == 0)
				{
					TrN = trN;
					chek = 1;
				}
				// The readings are used only when none of the four coordinates is 1023; otherwise
				// X1..Y2 keep the previous pair.
				if (!(x3 == 1023) & !(x4 == 1023)
					& !(y3 == 1023) & !(y4 == 1023))
				{
					// Sorts the pair by x so that X1 < X2. Equal x values match neither branch and
					// keep the old pair.
					if (x3 < x4)
					{
						X1 = x3;
						X2 = x4;
						Y1 = y3;
						Y2 = y4;
					}
					if (x3 > x4)
					{
						X1 = x4;
						X2 = x3;
						Y1 = y4;
						Y2 = y3;
					}
				}

				setidtX.Text = "V=" + disX.ToString();
				setidtY.Text = "H=" + disY.ToString();
				TextView Battery = FindViewById<TextView>(Resource.Id.setidtBattery);
				Battery.Text = "Battery=" + volt0.ToString() + "%";
				//  centralize 
				Z = X2 - X1;
				// Z is X2 - X1. When Z is zero, Q keeps its previous value, which is 0 before any
				// valid spread.
				if (Z != 0)
				{
					// Scale factor: a spread of 200 units gives Q = 1, and a spread of 100 gives Q
					// = 2.
					Q = (200 / Z);
					Qq = ((Y1 - Y2) / Z);
				}
				// The offsets cross over: disY shifts x and disX shifts y. (X1 + X2) / 2 is
				// integer division, so 400 and 601 give 500.
				Xa = disY + ((X1 + X2) / 2);
				Ya = disX + ((Y1 + Y2) / 2);
				// Only the length of Ax, Ay feeds the score; its direction comes back through Xg,
				// Yg.
				Ax = X0 - Xa;
				Ay = Y0 - Ya;
				Apow = (Math.Pow(Ax, 2) + Math.Pow(Ay, 2));
				Axy = Math.Sqrt(Apow);
				// Example: X1 400, X2 600, Y1 = Y2 = 360 and offsets 0 give Z 200, Q 1, Xa 500, Ya
				// 360, Ax 10, Ay 0 and R 10.
				R = Axy * Q;      // toolemarkaz be centimetr******************/
								  //  end of centeralize
				if (!(x3 == 1023) & !(x4 == 1023))
				{
					// Score from R: ((25 - (R - 2.25)) / 0.25 + 1) / 10. R = 10 gives (17.25 /
					// 0.25 + 1) / 10 = 7.0, and R = 0 gives 11.0; a missing x reading gives 0.
					Gnomber = ((((25 - (R - 2.25)) / (0.25)) + 1) / 10);   // *** Gnomber is value  
				}
				else { Gnomber = 0; }
				// Clamp: below 1 scores 0, above 10.9 scores 10.9 (so R = 0 shows 10.9), and
				// anything in between is kept as is.
				if (Gnomber < 1)
				{ Amtyaz = (0); }
				if (Gnomber > 10.9)
				{ Amtyaz = (10.9); }
				if (Gnomber >= 1 & Gnomber <= 10.9)
				{ Amtyaz = (Gnomber); }
				// Converts to plot units with the reference at 25. In the example, Xa 500 gives
				// (500 - 510) × 1 + 25 = 15, and Ya 360 gives 25.
				Xg = ((Xa - X0) * Q) + 25;
				Yg = ((Ya - Y0) * Q) + 25;
				// stop plot*********************************
				if (isMatchFinished) return;
				// The return just above ends the handler once the match is over: nothing is saved,
				// the trace stops and the plot is not rebuilt. Otherwise, the phase decides how a
				// new shot is stored.
				if (isWarmup)
				{
					// A changed counter marks one new shot. TrN is updated below, so a repeat of
					// the same packet is not counted twice.
					if (trN != TrN)
					{
						// Shot in warmup phase
						if (!(x3 == 1023) & !(x4 == 1023))
						{
							// Adding 15 moves the reference to 40, the middle of the plot axes; in
							// the example, XgT is 30 and YgT is 40.
							XgT = Xg + 15;
							YgT = Yg + 15;
						}
						else
						{
							// A shot with a missing x reading is stored at 0,0 with a score of 0.
							XgT = 0;
							YgT = 0;
						}
						// finTT carries this shot's clamped score into the label and the saved
						// row.
						finTT = Amtyaz;
						TrN = trN;
						chektime = 1;

						// Update pink lines
						redX99 = LinX[99];
						redY99 = LinY[99];
						// The red pair runs from the last trace point before this shot to the shot
						// itself; this packet's trace point is added only after saving.
						redXgT = XgT;
						redYgT = YgT;

						// Plays the shot sound for this shot.
						_player.Start();

						// Increment warmup shots counter
						warmupShots++;
						// Updates only the shot text; the next tick's UpdateWarmupDisplay writes
						// the same count again.
						setWarmupShots.Text = $"شلیک قلق: {warmupShots}";
						//  save data to database
						var p = new Zaldator()
						{
							FinTT0 = Math.Round(finTT, 1),   //TT0
							FinTT1 = Math.Floor(finTT),      //TT1
							XGT0 = XgT,                     //XGT0
							YGT0 = YgT,                     //YGT0
							Date = DateTime.Now.ToString("HH:mm:ss"),
							Linx0 = LinX[0], Linx1 = LinX[1], Linx2 = LinX[2], Linx3 = LinX[3], Linx4 = LinX[4],
							Linx5 = LinX[5], Linx6 = LinX[6], Linx7 = LinX[7], Linx8 = LinX[8], Linx9 = LinX[9],
							Linx10 = LinX[10], Linx11 = LinX[11], Linx12 = LinX[12], Linx13 = LinX[13], Linx14 = LinX[14],
							Linx15 = LinX[15], Linx16 = LinX[16], Linx17 = LinX[17], Linx18 = LinX[18], Linx19 = LinX[19],
							Linx20 = LinX[20], Linx21 = LinX[21], Linx22 = LinX[22], Linx23 = LinX[23], Linx24 = LinX[24],
							Linx25 = LinX[25], Linx26 = LinX[26], Linx27 = LinX[27], Linx28 = LinX[28], Linx29 = LinX[29],
							Linx30 = LinX[30], Linx31 = LinX[31], Linx32 = LinX[32], Linx33 = LinX[33], Linx34 = LinX[34],
							Linx35 = LinX[35], Linx36 = LinX[36], Linx37 = LinX[37], Linx38 = LinX[38], Linx39 = LinX[39],
							Linx40 = LinX[40], Linx41 = LinX[41], Linx42 = LinX[42], Linx43 = LinX[43], Linx44 = LinX[44],
							Linx45 = LinX[45], Linx46 = LinX[46], Linx47 = LinX[47], Linx48 = LinX[48], Linx49 = LinX[49],
							Linx50 = LinX[50], Linx51 = LinX[51], Linx52 = LinX[52], Linx53 = LinX[53], Linx54 = LinX[54],
							Linx55 = LinX[55], Linx56 = LinX[56], Linx57 = LinX[57], Linx58 = LinX[58], Linx59 = LinX[59],
							Linx60 = LinX[60], Linx61 = LinX[61], Linx62 = LinX[62], Linx63 = LinX[63], Linx64 = LinX[64],
							Linx65 = LinX[65], Linx66 = LinX[66], Linx67 = LinX[67], Linx68 = LinX[68], Linx69 = LinX[69],
							Linx70 = LinX[70], Linx71 = LinX[71], Linx72 = LinX[72], Linx73 = LinX[73], Linx74 = LinX[74],
							Linx75 = LinX[75], Linx76 = LinX[76], Linx77 = LinX[77], Linx78 = LinX[78], Linx79 = LinX[79],
							Linx80 = LinX[80], Linx81 = LinX[81], Linx82 = LinX[82], Linx83 = LinX[83], Linx84 = LinX[84],
							Linx85 = LinX[85], Linx86 = LinX[86], Linx87 = LinX[87], Linx88 = LinX[88], Linx89 = LinX[89],
							Linx90 = LinX[90], Linx91 = LinX[91], Linx92 = LinX[92], Linx93 = LinX[93], Linx94 = LinX[94],
							Linx95 = LinX[95], Linx96 = LinX[96], Linx97 = LinX[97], Linx98 = LinX[98], Linx99 = LinX[99],
							Liny0 = LinY[0], Liny1 = LinY[1], Liny2 = LinY[2], Liny3 = LinY[3], Liny4 = LinY[4],
							Liny5 = LinY[5], Liny6 = LinY[6], Liny7 = LinY[7], Liny8 = LinY[8], Liny9 = LinY[9],
							Liny10 = LinY[10], Liny11 = LinY[11], Liny12 = LinY[12], Liny13 = LinY[13], Liny14 = LinY[14],
							Liny15 = LinY[15], Liny16 = LinY[16], Liny17 = LinY[17], Liny18 = LinY[18], Liny19 = LinY[19],
							Liny20 = LinY[20], Liny21 = LinY[21], Liny22 = LinY[22], Liny23 = LinY[23], Liny24 = LinY[24],
							Liny25 = LinY[25], Liny26 = LinY[26], Liny27 = LinY[27], Liny28 = LinY[28], Liny29 = LinY[29],
							Liny30 = LinY[30], Liny31 = LinY[31], Liny32 = LinY[32], Liny33 = LinY[33], Liny34 = LinY[34],
							Liny35 = LinY[35], Liny36 = LinY[36], Liny37 = LinY[37], Liny38 = LinY[38], Liny39 = LinY[39],
							Liny40 = LinY[40], Liny41 = LinY[41], Liny42 = LinY[42], Liny43 = LinY[43], Liny44 = LinY[44],
							Liny45 = LinY[45], Liny46 = LinY[46], Liny47 = LinY[47], Liny48 = LinY[48], Liny49 = LinY[49],
							Liny50 = LinY[50], Liny51 = LinY[51], Liny52 = LinY[52], Liny53 = LinY[53], Liny54 = LinY[54],
							Liny55 = LinY[55], Liny56 = LinY[56], Liny57 = LinY[57], Liny58 = LinY[58], Liny59 = LinY[59],
							Liny60 = LinY[60], Liny61 = LinY[61], Liny62 = LinY[62], Liny63 = LinY[63], Liny64 = LinY[64],
							Liny65 = LinY[65], Liny66 = LinY[66], Liny67 = LinY[67], Liny68 = LinY[68], Liny69 = LinY[69],
							Liny70 = LinY[70], Liny71 = LinY[71], Liny72 = LinY[72], Liny73 = LinY[73], Liny74 = LinY[74],
							Liny75 = LinY[75], Liny76 = LinY[76], Liny77 = LinY[77], Liny78 = LinY[78], Liny79 = LinY[79],
							Liny80 = LinY[80], Liny81 = LinY[81], Liny82 = LinY[82], Liny83 = LinY[83], Liny84 = LinY[84],
							Liny85 = LinY[85], Liny86 = LinY[86], Liny87 = LinY[87], Liny88 = LinY[88], Liny89 = LinY[89],
							Liny90 = LinY[90], Liny91 = LinY[91], Liny92 = LinY[92], Liny93 = LinY[93], Liny94 = LinY[94],
							Liny95 = LinY[95], Liny96 = LinY[96], Liny97 = LinY[97], Liny98 = LinY[98], Liny99 = LinY[99],
							ShotType = 1
						};
						// The row above is tagged ShotType 1, so warmup shots appear in the list
						// but stay out of the totals and the match count. FinTT0 keeps one decimal
						// and FinTT1 the floor, so 9.87 stores 9.9 and 9.
						db.insertIntoTable(p);
						// Reloads the list and totals after each insert.
						LoadData();


					}
				}
				else
				{

					// Match phase: the same computation as in warmup, but the row is tagged
					// ShotType 0 and counted.
					if (trN != TrN)
					{
						if (!(x3 == 1023) & !(x4 == 1023))
						{
							XgT = Xg + 15;
							YgT = Yg + 15;
						}
						else
						{
							XgT = 0;
							YgT = 0;
						}
						finTT = Amtyaz;
						TrN = trN;
						chektime = 1;
						// Update pink lines
						redX99 = LinX[99];
						redY99 = LinY[99];
						redXgT = XgT;
						redYgT = YgT;
						// Plays the shot sound for this shot.
						_player.Start();
						//  save data to database
						var p = new Zaldator()
						{
							FinTT0 = Math.Round(finTT, 1),   //TT0
							FinTT1 = Math.Floor(finTT),      //TT1
							XGT0 = XgT,                     //XGT0
							YGT0 = YgT,                     //YGT0
							Date = DateTime.Now.ToString("HH:mm:ss"),
							Linx0 = LinX[0], Linx1 = LinX[1], Linx2 = LinX[2], Linx3 = LinX[3], Linx4 = LinX[4],
							Linx5 = LinX[5], Linx6 = LinX[6], Linx7 = LinX[7], Linx8 = LinX[8], Linx9 = LinX[9],
							Linx10 = LinX[10], Linx11 = LinX[11], Linx12 = LinX[12], Linx13 = LinX[13], Linx14 = LinX[14],
							Linx15 = LinX[15], Linx16 = LinX[16], Linx17 = LinX[17], Linx18 = LinX[18], Linx19 = LinX[19],
							Linx20 = LinX[20], Linx21 = LinX[21], Linx22 = LinX[22], Linx23 = LinX[23], Linx24 = LinX[24],
							Linx25 = LinX[25], Linx26 = LinX[26], Linx27 = LinX[27], Linx28 = LinX[28], Linx29 = LinX[29],
							Linx30 = LinX[30], Linx31 = LinX[31], Linx32 = LinX[32], Linx33 = LinX[33], Linx34 = LinX[34],
							Linx35 = LinX[35], Linx36 = LinX[36], Linx37 = LinX[37], Linx38 = LinX[38], Linx39 = LinX[39],
							Linx40 = LinX[40], Linx41 = LinX[41], Linx42 = LinX[42], Linx43 = LinX[43], Linx44 = LinX[44],
							Linx45 = LinX[45], Linx46 = LinX[46], Linx47 = LinX[47], Linx48 = LinX[48], Linx49 = LinX[49],
							Linx50 = LinX[50], Linx51 = LinX[51], Linx52 = LinX[52], Linx53 = LinX[53], Linx54 = LinX[54],
							Linx55 = LinX[55], Linx56 = LinX[56], Linx57 = LinX[57], Linx58 = LinX[58], Linx59 = LinX[59],
							Linx60 = LinX[60], Linx61 = LinX[61], Linx62 = LinX[62], Linx63 = LinX[63], Linx64 = LinX[64],
							Linx65 = LinX[65], Linx66 = LinX[66], Linx67 = LinX[67], Linx68 = LinX[68], Linx69 = LinX[69],
							Linx70 = LinX[70], Linx71 = LinX[71], Linx72 = LinX[72], Linx73 = LinX[73], Linx74 = LinX[74],
							Linx75 = LinX[75], Linx76 = LinX[76], Linx77 = LinX[77], Linx78 = LinX[78], Linx79 = LinX[79],
							Linx80 = LinX[80], Linx81 = LinX[81], Linx82 = LinX[82], Linx83 = LinX[83], Linx84 = LinX[84],
							Linx85 = LinX[85], Linx86 = LinX[86], Linx87 = LinX[87], Linx88 = LinX[88], Linx89 = LinX[89],
							Linx90 = LinX[90], Linx91 = LinX[91], Linx92 = LinX[92], Linx93 = LinX[93], Linx94 = LinX[94],
							Linx95 = LinX[95], Linx96 = LinX[96], Linx97 = LinX[97], Linx98 = LinX[98], Linx99 = LinX[99],
							Liny0 = LinY[0], Liny1 = LinY[1], Liny2 = LinY[2], Liny3 = LinY[3], Liny4 = LinY[4],
							Liny5 = LinY[5], Liny6 = LinY[6], Liny7 = LinY[7], Liny8 = LinY[8], Liny9 = LinY[9],
							Liny10 = LinY[10], Liny11 = LinY[11], Liny12 = LinY[12], Liny13 = LinY[13], Liny14 = LinY[14],
							Liny15 = LinY[15], Liny16 = LinY[16], Liny17 = LinY[17], Liny18 = LinY[18], Liny19 = LinY[19],
							Liny20 = LinY[20], Liny21 = LinY[21], Liny22 = LinY[22], Liny23 = LinY[23], Liny24 = LinY[24],
							Liny25 = LinY[25], Liny26 = LinY[26], Liny27 = LinY[27], Liny28 = LinY[28], Liny29 = LinY[29],
							Liny30 = LinY[30], Liny31 = LinY[31], Liny32 = LinY[32], Liny33 = LinY[33], Liny34 = LinY[34],
							Liny35 = LinY[35], Liny36 = LinY[36], Liny37 = LinY[37], Liny38 = LinY[38], Liny39 = LinY[39],
							Liny40 = LinY[40], Liny41 = LinY[41], Liny42 = LinY[42], Liny43 = LinY[43], Liny44 = LinY[44],
							Liny45 = LinY[45], Liny46 = LinY[46], Liny47 = LinY[47], Liny48 = LinY[48], Liny49 = LinY[49],
							Liny50 = LinY[50], Liny51 = LinY[51], Liny52 = LinY[52], Liny53 = LinY[53], Liny54 = LinY[54],
							Liny55 = LinY[55], Liny56 = LinY[56], Liny57 = LinY[57], Liny58 = LinY[58], Liny59 = LinY[59],
							Liny60 = LinY[60], Liny61 = LinY[61], Liny62 = LinY[62], Liny63 = LinY[63], Liny64 = LinY[64],
							Liny65 = LinY[65], Liny66 = LinY[66], Liny67 = LinY[67], Liny68 = LinY[68], Liny69 = LinY[69],
							Liny70 = LinY[70], Liny71 = LinY[71], Liny72 = LinY[72], Liny73 = LinY[73], Liny74 = LinY[74],
							Liny75 = LinY[75], Liny76 = LinY[76], Liny77 = LinY[77], Liny78 = LinY[78], Liny79 = LinY[79],
							Liny80 = LinY[80], Liny81 = LinY[81], Liny82 = LinY[82], Liny83 = LinY[83], Liny84 = LinY[84],
							Liny85 = LinY[85], Liny86 = LinY[86], Liny87 = LinY[87], Liny88 = LinY[88], Liny89 = LinY[89],
							Liny90 = LinY[90], Liny91 = LinY[91], Liny92 = LinY[92], Liny93 = LinY[93], Liny94 = LinY[94],
							Liny95 = LinY[95], Liny96 = LinY[96], Liny97 = LinY[97], Liny98 = LinY[98], Liny99 = LinY[99],
							ShotType = 0
						};
						// Saved before OnShotFired, so the row that reaches the limit is still
						// stored.
						db.insertIntoTable(p);
						LoadData();
						// May set isMatchFinished, which stops every later packet at the return
						// above.
						OnShotFired();


					}
				}
				// Runs at most once per packet because the body sets Xll, Yll to X1, Y1, which
				// makes the first condition false. A point is added only when the sorted reading
				// changed and both Xg and Yg are non-zero.
				while ((X1 != Xll || Y1 != Yll) & Xg != 0 & Yg != 0)
				{
					// Stored with the same +15 offset as shots, so trace and shot share
					// coordinates.
					LinX[index] = Xg + 15;
					LinY[index] = Yg + 15;
					// index stops at 99; until then, points fill the slots in order.
					if (index < 99)
					{ index++; }
					Xll = X1; Yll = Y1;
					// From the point that brings index to 99 onward, each new point is followed by
					// a one-step left shift that drops slot 0. After the shift, slot 99 holds the
					// newest point and slot 98 a copy of it.
					if (index == 99)
					{
						LinX[0] = LinX[1]; LinY[0] = LinY[1];
						LinX[1] = LinX[2]; LinY[1] = LinY[2];
						LinX[2] = LinX[3]; LinY[2] = LinY[3];
						LinX[3] = LinX[4]; LinY[3] = LinY[4];
						LinX[4] = LinX[5]; LinY[4] = LinY[5];
						LinX[5] = LinX[6]; LinY[5] = LinY[6];
						LinX[6] = LinX[7]; LinY[6] = LinY[7];
						LinX[7] = LinX[8]; LinY[7] = LinY[8];
						LinX[8] = LinX[9]; LinY[8] = LinY[9];
						LinX[9] = LinX[10]; LinY[9] = LinY[10];
						LinX[10] = LinX[11]; LinY[10] = LinY[11];
						LinX[11] = LinX[12]; LinY[11] = LinY[12];
						LinX[12] = LinX[13]; LinY[12] = LinY[13];
						LinX[13] = LinX[14]; LinY[13] = LinY[14];
						LinX[14] = LinX[15]; LinY[14] = LinY[15];
						LinX[15] = LinX[16]; LinY[15] = LinY[16];
						LinX[16] = LinX[17]; LinY[16] = LinY[17];
						LinX[17] = LinX[18]; LinY[17] = LinY[18];
						LinX[18] = LinX[19]; LinY[18] = LinY[19];
						LinX[19] = LinX[20]; LinY[19] = LinY[20];
						LinX[20] = LinX[21]; LinY[20] = LinY[21];
						LinX[21] = LinX[22]; LinY[21] = LinY[22];
						LinX[22] = LinX[23]; LinY[22] = LinY[23];
						LinX[23] = LinX[24]; LinY[23] = LinY[24];
						LinX[24] = LinX[25]; LinY[24] = LinY[25];
						LinX[25] = LinX[26]; LinY[25] = LinY[26];
						LinX[26] = LinX[27]; LinY[26] = LinY[27];
						LinX[27] = LinX[28]; LinY[27] = LinY[28];
						LinX[28] = LinX[29]; LinY[28] = LinY[29];
						LinX[29] = LinX[30]; LinY[29] = LinY[30];
						LinX[30] = LinX[31]; LinY[30] = LinY[31];
						LinX[31] = LinX[32]; LinY[31] = LinY[32];
						LinX[32] = LinX[33]; LinY[32] = LinY[33];
						LinX[33] = LinX[34]; LinY[33] = LinY[34];
						LinX[34] = LinX[35]; LinY[34] = LinY[35];
						LinX[35] = LinX[36]; LinY[35] = LinY[36];
						LinX[36] = LinX[37]; LinY[36] = LinY[37];
						LinX[37] = LinX[38]; LinY[37] = LinY[38];
						LinX[38] = LinX[39]; LinY[38] = LinY[39];
						LinX[39] = LinX[40]; LinY[39] = LinY[40];
						LinX[40] = LinX[41]; LinY[40] = LinY[41];
						LinX[41] = LinX[42]; LinY[41] = LinY[42];
						LinX[42] = LinX[43]; LinY[42] = LinY[43];
						LinX[43] = LinX[44]; LinY[43] = LinY[44];
						LinX[44] = LinX[45]; LinY[44] = LinY[45];
						LinX[45] = LinX[46]; LinY[45] = LinY[46];
						LinX[46] = LinX[47]; LinY[46] = LinY[47];
						LinX[47] = LinX[48]; LinY[47] = LinY[48];
						LinX[48] = LinX[49]; LinY[48] = LinY[49];
						LinX[49] = LinX[50]; LinY[49] = LinY[50];
						LinX[50] = LinX[51]; LinY[50] = LinY[51];
						LinX[51] = LinX[52]; LinY[51] = LinY[52];
						LinX[52] = LinX[53]; LinY[52] = LinY[53];
						LinX[53] = LinX[54]; LinY[53] = LinY[54];
						LinX[54] = LinX[55]; LinY[54] = LinY[55];
						LinX[55] = LinX[56]; LinY[55] = LinY[56];
						LinX[56] = LinX[57]; LinY[56] = LinY[57];
						LinX[57] = LinX[58]; LinY[57] = LinY[58];
						LinX[58] = LinX[59]; LinY[58] = LinY[59];
						LinX[59] = LinX[60]; LinY[59] = LinY[60];
						LinX[60] = LinX[61]; LinY[60] = LinY[61];
						LinX[61] = LinX[62]; LinY[61] = LinY[62];
						LinX[62] = LinX[63]; LinY[62] = LinY[63];
						LinX[63] = LinX[64]; LinY[63] = LinY[64];
						LinX[64] = LinX[65]; LinY[64] = LinY[65];
						LinX[65] = LinX[66]; LinY[65] = LinY[66];
						LinX[66] = LinX[67]; LinY[66] = LinY[67];
						LinX[67] = LinX[68]; LinY[67] = LinY[68];
						LinX[68] = LinX[69]; LinY[68] = LinY[69];
						LinX[69] = LinX[70]; LinY[69] = LinY[70];
						LinX[70] = LinX[71]; LinY[70] = LinY[71];
						LinX[71] = LinX[72]; LinY[71] = LinY[72];
						LinX[72] = LinX[73]; LinY[72] = LinY[73];
						LinX[73] = LinX[74]; LinY[73] = LinY[74];
						LinX[74] = LinX[75]; LinY[74] = LinY[75];
						LinX[75] = LinX[76]; LinY[75] = LinY[76];
						LinX[76] = LinX[77]; LinY[76] = LinY[77];
						LinX[77] = LinX[78]; LinY[77] = LinY[78];
						LinX[78] = LinX[79]; LinY[78] = LinY[79];
						LinX[79] = LinX[80]; LinY[79] = LinY[80];
						LinX[80] = LinX[81]; LinY[80] = LinY[81];
						LinX[81] = LinX[82]; LinY[81] = LinY[82];
						LinX[82] = LinX[83]; LinY[82] = LinY[83];
						LinX[83] = LinX[84]; LinY[83] = LinY[84];
						LinX[84] = LinX[85]; LinY[84] = LinY[85];
						LinX[85] = LinX[86]; LinY[85] = LinY[86];
						LinX[86] = LinX[87]; LinY[86] = LinY[87];
						LinX[87] = LinX[88]; LinY[87] = LinY[88];
						LinX[88] = LinX[89]; LinY[88] = LinY[89];
						LinX[89] = LinX[90]; LinY[89] = LinY[90];
						LinX[90] = LinX[91]; LinY[90] = LinY[91];
						LinX[91] = LinX[92]; LinY[91] = LinY[92];
						LinX[92] = LinX[93]; LinY[92] = LinY[93];
						LinX[93] = LinX[94]; LinY[93] = LinY[94];
						LinX[94] = LinX[95]; LinY[94] = LinY[95];
						LinX[95] = LinX[96]; LinY[95] = LinY[96];
						LinX[96] = LinX[97]; LinY[96] = LinY[97];
						LinX[97] = LinX[98]; LinY[97] = LinY[98];
						LinX[98] = LinX[99]; LinY[98] = LinY[99];
					}


				}
				var view = FindViewById<PlotView>(Resource.Id.plotViewswitch2);
				// Rebuilds the whole plot model for every packet, unless a summary or replay holds
				// the plot.
				if (!blockPlotUpdate)
				{
					view.Model = CreatePlotModel();
				}
			});
		}

		/// <summary>
		/// Builds the live plot from the current fields: the oldest five trace points in
		/// BlueViolet, the rest in green, the red pair, the large pink shot marker and the score
		/// label. The list replay relies on this series order when it casts Series[0..3].
		/// </summary>
		private PlotModel CreatePlotModel()
		{
			var plotModel = new PlotModel();
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Maximum = Xaxel0, Minimum = Xaxel1, IsZoomEnabled = false, IsAxisVisible = false, IsPanEnabled = false });
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Maximum = yaxel0, Minimum = yaxel1, IsZoomEnabled = false, IsAxisVisible = false, IsPanEnabled = false });
			// Marker sizes follow clandr, so each zoom level scales the trace dots with the shot
			// marker.
			ser2 = clandr / 4.2;
			ser3 = clandr / 2;
			// Large pink marker for the latest shot at XgT, YgT, sized by clandr.
			var series3 = new LineSeries

			{
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.Pink,
				MarkerSize = clandr,
				MarkerStroke = OxyColors.Red,
				LineStyle = LineStyle.LongDashDotDot,
			};
			// Green trace dots; LineStyle None draws markers only.
			var series4 = new LineSeries

			{
				Color = OxyColors.Green,
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.Green,
				MarkerSize = ser2,
				MarkerStroke = OxyColors.Green,
				LineStyle = LineStyle.None,
				StrokeThickness = ser3
			};
			// BlueViolet dots for the oldest part of the trace.
			var series1 = new LineSeries
			{
				Color = OxyColors.BlueViolet,
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.BlueViolet,
				MarkerSize = ser2,
				MarkerStroke = OxyColors.BlueViolet,
				LineStyle = LineStyle.None,
				StrokeThickness = ser3
			};
			// Two red dots for the trace end before the shot and the shot itself.
			var series2 = new LineSeries
			{
				Color = OxyColors.Red,
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.Red,
				MarkerSize = ser2,
				MarkerStroke = OxyColors.Red,
				LineStyle = LineStyle.None,
				StrokeThickness = ser3
			};
			// Show an annotation for the current (last) shot's AMTYAZ
			var annotation = new TextAnnotation
			{
				Text = finTT.ToString("0.0"),
				TextPosition = new DataPoint(XgT, YgT - 1),
				FontSize = fontsize,
				StrokeThickness = 0,
				Stroke = OxyColors.Transparent
			};

				// Slots 0..4 are the oldest part of the buffer.
				series1.Points.Add(new DataPoint(LinX[0], LinY[0]));
				series1.Points.Add(new DataPoint(LinX[1], LinY[1]));
				series1.Points.Add(new DataPoint(LinX[2], LinY[2]));
				series1.Points.Add(new DataPoint(LinX[3], LinY[3]));
				series1.Points.Add(new DataPoint(LinX[4], LinY[4]));


				// Slots 4..99 are drawn in green, so slot 4 appears in both series.
				series4.Points.Add(new DataPoint(LinX[4], LinY[4]));
				series4.Points.Add(new DataPoint(LinX[5], LinY[5]));
				series4.Points.Add(new DataPoint(LinX[6], LinY[6]));
				series4.Points.Add(new DataPoint(LinX[7], LinY[7]));
				series4.Points.Add(new DataPoint(LinX[8], LinY[8]));
				series4.Points.Add(new DataPoint(LinX[9], LinY[9]));
				series4.Points.Add(new DataPoint(LinX[10], LinY[10]));
				series4.Points.Add(new DataPoint(LinX[11], LinY[11]));
				series4.Points.Add(new DataPoint(LinX[12], LinY[12]));
				series4.Points.Add(new DataPoint(LinX[13], LinY[13]));
				series4.Points.Add(new DataPoint(LinX[14], LinY[14]));
				series4.Points.Add(new DataPoint(LinX[15], LinY[15]));
				series4.Points.Add(new DataPoint(LinX[16], LinY[16]));
				series4.Points.Add(new DataPoint(LinX[17], LinY[17]));
				series4.Points.Add(new DataPoint(LinX[18], LinY[18]));
				series4.Points.Add(new DataPoint(LinX[19], LinY[19]));
				series4.Points.Add(new DataPoint(LinX[20], LinY[20]));
				series4.Points.Add(new DataPoint(LinX[21], LinY[21]));
				series4.Points.Add(new DataPoint(LinX[22], LinY[22]));
				series4.Points.Add(new DataPoint(LinX[23], LinY[23]));
				series4.Points.Add(new DataPoint(LinX[24], LinY[24]));
				series4.Points.Add(new DataPoint(LinX[25], LinY[25]));
				series4.Points.Add(new DataPoint(LinX[26], LinY[26]));
				series4.Points.Add(new DataPoint(LinX[27], LinY[27]));
				series4.Points.Add(new DataPoint(LinX[28], LinY[28]));
				series4.Points.Add(new DataPoint(LinX[29], LinY[29]));
				series4.Points.Add(new DataPoint(LinX[30], LinY[30]));
				series4.Points.Add(new DataPoint(LinX[31], LinY[31]));
				series4.Points.Add(new DataPoint(LinX[32], LinY[32]));
				series4.Points.Add(new DataPoint(LinX[33], LinY[33]));
				series4.Points.Add(new DataPoint(LinX[34], LinY[34]));
				series4.Points.Add(new DataPoint(LinX[35], LinY[35]));
				series4.Points.Add(new DataPoint(LinX[36], LinY[36]));
				series4.Points.Add(new DataPoint(LinX[37], LinY[37]));
				series4.Points.Add(new DataPoint(LinX[38], LinY[38]));
				series4.Points.Add(new DataPoint(LinX[39], LinY[39]));
				series4.Points.Add(new DataPoint(LinX[40], LinY[40]));
				series4.Points.Add(new DataPoint(LinX[41], LinY[41]));
				series4.Points.Add(new DataPoint(LinX[42], LinY[42]));
				series4.Points.Add(new DataPoint(LinX[43], LinY[43]));
				series4.Points.Add(new DataPoint(LinX[44], LinY[44]));
				series4.Points.Add(new DataPoint(LinX[45], LinY[45]));
				series4.Points.Add(new DataPoint(LinX[46], LinY[46]));
				series4.Points.Add(new DataPoint(LinX[47], LinY[47]));
				series4.Points.Add(new DataPoint(LinX[48], LinY[48]));
				series4.Points.Add(new DataPoint(LinX[49], LinY[49]));
				series4.Points.Add(new DataPoint(LinX[50], LinY[50]));
				series4.Points.Add(new DataPoint(LinX[51], LinY[51]));
				series4.Points.Add(new DataPoint(LinX[52], LinY[52]));
				series4.Points.Add(new DataPoint(LinX[53], LinY[53]));
				series4.Points.Add(new DataPoint(LinX[54], LinY[54]));
				series4.Points.Add(new DataPoint(LinX[55], LinY[55]));
				series4.Points.Add(new DataPoint(LinX[56], LinY[56]));
				series4.Points.Add(new DataPoint(LinX[57], LinY[57]));
				series4.Points.Add(new DataPoint(LinX[58], LinY[58]));
				series4.Points.Add(new DataPoint(LinX[59], LinY[59]));
				series4.Points.Add(new DataPoint(LinX[60], LinY[60]));
				series4.Points.Add(new DataPoint(LinX[61], LinY[61]));
				series4.Points.Add(new DataPoint(LinX[62], LinY[62]));
				series4.Points.Add(new DataPoint(LinX[63], LinY[63]));
				series4.Points.Add(new DataPoint(LinX[64], LinY[64]));
				series4.Points.Add(new DataPoint(LinX[65], LinY[65]));
				series4.Points.Add(new DataPoint(LinX[66], LinY[66]));
				series4.Points.Add(new DataPoint(LinX[67], LinY[67]));
				series4.Points.Add(new DataPoint(LinX[68], LinY[68]));
				series4.Points.Add(new DataPoint(LinX[69], LinY[69]));
				series4.Points.Add(new DataPoint(LinX[70], LinY[70]));
				series4.Points.Add(new DataPoint(LinX[71], LinY[71]));
				series4.Points.Add(new DataPoint(LinX[72], LinY[72]));
				series4.Points.Add(new DataPoint(LinX[73], LinY[73]));
				series4.Points.Add(new DataPoint(LinX[74], LinY[74]));
				series4.Points.Add(new DataPoint(LinX[75], LinY[75]));
				series4.Points.Add(new DataPoint(LinX[76], LinY[76]));
				series4.Points.Add(new DataPoint(LinX[77], LinY[77]));
				series4.Points.Add(new DataPoint(LinX[78], LinY[78]));
				series4.Points.Add(new DataPoint(LinX[79], LinY[79]));
				series4.Points.Add(new DataPoint(LinX[80], LinY[80]));
				series4.Points.Add(new DataPoint(LinX[81], LinY[81]));
				series4.Points.Add(new DataPoint(LinX[82], LinY[82]));
				series4.Points.Add(new DataPoint(LinX[83], LinY[83]));
				series4.Points.Add(new DataPoint(LinX[84], LinY[84]));
				series4.Points.Add(new DataPoint(LinX[85], LinY[85]));
				series4.Points.Add(new DataPoint(LinX[86], LinY[86]));
				series4.Points.Add(new DataPoint(LinX[87], LinY[87]));
				series4.Points.Add(new DataPoint(LinX[88], LinY[88]));
				series4.Points.Add(new DataPoint(LinX[89], LinY[89]));
				series4.Points.Add(new DataPoint(LinX[90], LinY[90]));
				series4.Points.Add(new DataPoint(LinX[91], LinY[91]));
				series4.Points.Add(new DataPoint(LinX[92], LinY[92]));
				series4.Points.Add(new DataPoint(LinX[93], LinY[93]));
				series4.Points.Add(new DataPoint(LinX[94], LinY[94]));
				series4.Points.Add(new DataPoint(LinX[95], LinY[95]));
				series4.Points.Add(new DataPoint(LinX[96], LinY[96]));
				series4.Points.Add(new DataPoint(LinX[97], LinY[97]));
				series4.Points.Add(new DataPoint(LinX[98], LinY[98]));
				series4.Points.Add(new DataPoint(LinX[99], LinY[99]));

				// Uses the red fields set when the last shot was saved, or by a replay.
				series2.Points.Add(new DataPoint(redX99, redY99));
				series2.Points.Add(new DataPoint(redXgT, redYgT));
				// Before any shot, XgT, YgT is 0,0, which lies inside only level 0's range, at its
				// corner.
				series3.Points.Add(new DataPoint(XgT, YgT));
			
			// Series are added in draw order, so the pink shot marker is drawn on top.
			plotModel.Series.Add(series1);
			plotModel.Series.Add(series4);
			plotModel.Series.Add(series2);
			plotModel.Series.Add(series3);

			// The label shows finTT with one decimal, one unit below the shot.
			plotModel.Annotations.Add(annotation);

			return plotModel;
		}
		/// <summary>
		/// Same axes, styles and label as CreatePlotModel, but with empty series that
		/// AnimatePlotAsync fills; the series order must stay the same for the replay's casts.
		/// </summary>
		private PlotModel CreateReplayPlotModel()
		{

			var plotModel = new PlotModel();
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Maximum = Xaxel0, Minimum = Xaxel1, IsZoomEnabled = false, IsAxisVisible = false, IsPanEnabled = false });
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Maximum = yaxel0, Minimum = yaxel1, IsZoomEnabled = false, IsAxisVisible = false, IsPanEnabled = false });
			ser2 = clandr / 4.2;
			ser3 = clandr / 2;
			var series3 = new LineSeries

			{
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.Pink,
				MarkerSize = clandr,
				MarkerStroke = OxyColors.Red,
				LineStyle = LineStyle.LongDashDotDot,
			};
			var series4 = new LineSeries

			{
				Color = OxyColors.Green,
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.Green,
				MarkerSize = ser2,
				MarkerStroke = OxyColors.Green,
				LineStyle = LineStyle.None,
				StrokeThickness = ser3
			};
			var series1 = new LineSeries
			{
				Color = OxyColors.BlueViolet,
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.BlueViolet,
				MarkerSize = ser2,
				MarkerStroke = OxyColors.BlueViolet,
				LineStyle = LineStyle.None,
				StrokeThickness = ser3
			};
			var series2 = new LineSeries
			{
				Color = OxyColors.Red,
				MarkerType = MarkerType.Circle,
				MarkerFill = OxyColors.Red,
				MarkerSize = ser2,
				MarkerStroke = OxyColors.Red,
				LineStyle = LineStyle.None,
				StrokeThickness = ser3
			};
			// The label uses the finTT, XgT and YgT just parsed from the replayed row.
			var annotation = new TextAnnotation
			{
				Text = finTT.ToString("0.0"),
				TextPosition = new DataPoint(XgT, YgT - 1),
				FontSize = fontsize,
				StrokeThickness = 0,
				Stroke = OxyColors.Transparent
			};
			// Same order as the live model: BlueViolet, green, red, pink.
			plotModel.Series.Add(series1);
			plotModel.Series.Add(series4);
			plotModel.Series.Add(series2);
			plotModel.Series.Add(series3);

			plotModel.Annotations.Add(annotation);

			return plotModel;
		}


		/// <summary>
		/// The parameter order differs from the call's argument order: series0 receives Series[0]
		/// (BlueViolet), series2 Series[1] (green), series3 Series[2] (red) and series1 Series[3]
		/// (pink). LinX, LinY, XgT and YgT shadow the fields. The 104 steps at 20 ms take just over
		/// 2 s.
		/// </summary>
		private async Task AnimatePlotAsync(PlotView view, OxyPlot.Series.LineSeries series0,
	   OxyPlot.Series.LineSeries series2, OxyPlot.Series.LineSeries series3,
	   OxyPlot.Series.LineSeries series1,
	   double[] LinX, double[] LinY, double XgT, double YgT,
	   int delay = 20)
		{
			// First segment: 0–5
			for (int i = 0; i <= 5; i++)
			{
				// Points 0..5 go to the BlueViolet series, one redraw per point.
				series0.Points.Add(new DataPoint(LinX[i], LinY[i]));
				view.Model.InvalidatePlot(true);
				await Task.Delay(delay);
			}
			// Second segment: 5–99
			for (int i = 5; i < 100; i++)
			{
				// Points 5..99 go to the green series, so point 5 is drawn twice.
				series2.Points.Add(new DataPoint(LinX[i], LinY[i]));
				view.Model.InvalidatePlot(true);
				await Task.Delay(delay);
			}
			// Add remaining points
			series3.Points.Add(new DataPoint(LinX[99], LinY[99]));
			view.Model.InvalidatePlot(true);
			await Task.Delay(delay);

			// The red series receives LinX[99], LinY[99] and then the shot, completing the red
			// pair.
			series3.Points.Add(new DataPoint(XgT, YgT));
			view.Model.InvalidatePlot(true);
			await Task.Delay(delay);

			// Finally, the pink marker appears on the shot.
			series1.Points.Add(new DataPoint(XgT, YgT));
			view.Model.InvalidatePlot(true);
			await Task.Delay(delay);
		}
		/// <summary>
		/// Stops the timer and releases the shot sound, then closes and disposes
		/// MainActivity.MySocket before leaving through the base handler.
		/// </summary>
		[Obsolete]
		// The OnBackPressed method is the event handler for the back button. 
		public override void OnBackPressed()
		{
			// Stop the clock and release the shot sound.
			timer.Stop();
			_player.Release();

			// Close the socket explicitly.
			MainActivity.MySocket.Close();

			// Explicitly dispose the BluetoothSocket.
			MainActivity.MySocket.Dispose();

			// The base handler then closes the activity.
			base.OnBackPressed();
		}

		private void BtnSend_Click(object sender, EventArgs e)
		{
		}
	}
}
