/*
 * Runs a landscape shooting-match screen that reads comma-separated sensor packets from the
 * Bluetooth socket opened by MainActivity, turns each packet into a hit position and score, and
 * draws it with OxyPlot. A one-second timer counts down a warmup period and then the match clock.
 * Reading_StreamRead stores each new shot number as a Zaldator row, with ShotType 1 for warmup and
 * 0 for the match. The trace, score and zoom fields are shared by the packet handler,
 * CreatePlotModel, the replay handler and both summary buttons, and blockPlotUpdate stops the live
 * redraw from replacing a replay or summary while it animates.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Android.Media;
using Task = System.Threading.Tasks.Task;
using OxyPlot;
using OxyPlot.Series;

namespace ElectroTarget

{
    /// <summary>
    /// Pins the activity to landscape, so rotating the device does not recreate it and reset the
    /// counters, trace and timer held in fields.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class SendActivity_V : Activity
    {
        #region
        /// <summary>
        /// Plays the shot sound chosen in OnCreate; it is started for each newly stored shot and
        /// released in OnBackPressed.
        /// </summary>
        private MediaPlayer _player;
        #endregion

        ListView lstViewData;
        /// <summary>
        /// Local shot store: selectTable feeds the list, the totals, the shot count and the
        /// summaries, and insertIntoTable receives every new shot row.
        /// </summary>
        Database db;
        /// <summary>
        /// All rows from the last LoadData, warmup and match alike, in the order selectTable
        /// returns them; this is the list the ListView shows.
        /// </summary>
        List<Zaldator> listSource = new List<Zaldator>();
        /// <summary>
        /// Raw text of the last full packet: a0..d0 are the four sensor readings, e0 the shot
        /// number, f0 the vertical and g0 the horizontal offset, and v0 the battery reading. They
        /// persist between packets, so a short packet is parsed again with the previous packet's
        /// fields.
        /// </summary>
        string a0 = ""; string b0 = ""; string c0 = ""; string d0 = ""; string e0 = ""; string f0 = ""; string v0 = "";
        /// <summary>
        /// tr0a, tr0b and tr0c carry a replayed row's score and hit position as text until they are
        /// parsed back into finTT, XgT and YgT.
        /// </summary>
        string g0 = ""; string tr0a = ""; string tr0b = ""; string tr0c = "";
        /// <summary>
        /// X0 and Y0 are the sensor-unit point treated as the target centre, so a hit whose
        /// midpoint lands on (510, 360) gives R = 0. X1/X2/Y1/Y2 hold the sensor pair ordered by X,
        /// TrN is the last shot number seen, and volt0 is the battery percentage shown.
        /// </summary>
        int X0 = 510, Y0 = 360; int X1 = 0, X2 = 0, Y1 = 0, Y2 = 0, TrN = 0, volt0 = 0;
        /// <summary>
        /// zoom0 is the seek bar step. clandr is the hit marker size and fontsize the label size,
        /// and each zoom step sets both; the defaults match step 1.
        /// </summary>
        double zoom0 = 1.0, clandr = 14.5, fontsize = 14;
        /// <summary>
        /// Axis bounds of the plot: Xaxel1/yaxel1 are the minimums and Xaxel0/yaxel0 the maximums.
        /// Every zoom step keeps the window centred on 40, where a centred hit lands (25 + 15);
        /// step 1 spans 14.5 to 65.5. ser2 and ser3 are the trace marker size and line thickness,
        /// recomputed from clandr each time a plot is built.
        /// </summary>
        double  Xaxel1 = 14.5, yaxel1 = 14.5, Xaxel0 = 65.5, yaxel0 = 65.5; double ser2 = 4.0, ser3 = 7.25;
        /// <summary>
        /// Float intermediates of the hit computation: Z is the X spread of the sensor pair, Q the
        /// scale 200 / Z, Xa/Ya the hit midpoint including offsets, and Ax/Ay its distance from
        /// X0/Y0. Q keeps its previous value when Z is 0.
        /// </summary>
        float Q, Qq, Z, Xa, Ya, Ax, Ay;
        /// <summary>
        /// R is the scaled distance from the centre and Gnomber the raw score, which is clamped
        /// into Amtyaz. Xg/Yg is the hit in plot units before the +15 shift. XgT/YgT and finTT are
        /// the last recorded shot, and redX99..redYgT are the two ends of the red segment from the
        /// trace's last slot to the hit.
        /// </summary>
        double Apow, Axy, R, Gnomber, Amtyaz, Xg, Yg, XgT, YgT, finTT, Xll, redX99, redY99, redXgT, redYgT;
        /// <summary>
        /// Yll, with Xll, remembers the X1/Y1 already appended to the trace. blockPlotUpdate stops
        /// the packet handler from replacing the plot model while a replay or summary animates, and
        /// isShowingSummary lets only one summary run at a time.
        /// </summary>
        double Yll; bool blockPlotUpdate = false; bool isShowingSummary = false;
        /// <summary>
        /// index is the next trace slot to write and stops at 99; chek records that TrN has already
        /// been seeded from the first packet.
        /// </summary>
        int index = 0; int chek = 0; int chektime = 0;
        /// <summary>
        /// Slots for the shot summaries: slot n holds the row Id and hit position of the nth chosen
        /// shot, oldest first. Slots 1 to 5 are shared by both summary buttons.
        /// </summary>
        double FTXT_Id1, XGT0_Id1, YGT0_Id1;
        double FTXT_Id2, XGT0_Id2, YGT0_Id2;
        double FTXT_Id3, XGT0_Id3, YGT0_Id3;
        double FTXT_Id4, XGT0_Id4, YGT0_Id4;
        double FTXT_Id5, XGT0_Id5, YGT0_Id5;
        double FTXT_Id6, XGT0_Id6, YGT0_Id6;
        double FTXT_Id7, XGT0_Id7, YGT0_Id7;
        double FTXT_Id8, XGT0_Id8, YGT0_Id8;
        double FTXT_Id9, XGT0_Id9, YGT0_Id9;
        double FTXT_Id10, XGT0_Id10, YGT0_Id10;
        /// <summary>
        /// Rolling trace of hit positions in plot units, already shifted by 15. Points are appended
        /// in order, and once slot 99 is reached the array shifts left so that slot 99 always holds
        /// the newest point.
        /// </summary>
        double[] LinX = new double[100];
        double[] LinY = new double[100];
        /// <summary>
        /// Checked on the reader's thread before any UI work is queued, so when it is set a packet
        /// changes no field at all.
        /// </summary>
        private bool pauseBluetoothProcessing = false; // توقف پردازش داده‌های دریافتی
        /// <summary>
        /// The activity starts in warmup. Timer_Elapsed clears this when warmupSecondsLeft reaches
        /// 0, and from then on new shots count toward the match.
        /// </summary>
        private bool isWarmup = true; // شروع با قلق
        private static readonly object syncLock = new object();

        /// <summary>
        /// Read from the Intent in OnCreate; the match ends when shotsFired reaches this value.
        /// </summary>
        int shotLimit; // تعداد گلوله
        int timeLimitMinutes; // زمان کل به دقیقه
        /// <summary>
        /// Seeded from the database in OnCreate, so rows already stored with ShotType 0 count
        /// toward the limit.
        /// </summary>
        int shotsFired = 0; // تعداد گلوله زده‌شده

        private int secondsLeft; // زمان مانده به ثانیه
        /// <summary>
        /// System.Timers.Timer raises Elapsed off the UI thread, which is why Timer_Elapsed wraps
        /// its work in RunOnUiThread.
        /// </summary>
        private System.Timers.Timer timer; // برای شمارش معکوس

        /// <summary>
        /// OnCreate also binds setWarmupTime and setWarmupShots to this view and the next one, so
        /// the warmup and match texts overwrite each other and the last update is what shows.
        /// </summary>
        private TextView settime;  // نمایش زمان
        private TextView setshot;  // نمایش شلیک
        /// <summary>
        /// Once either end dialog sets this, Reading_StreamRead still updates the sensor texts but
        /// stops scoring, saving, extending the trace and redrawing.
        /// </summary>
        private bool isMatchFinished = false; // وضعیت پایان مسابقه

        int warmupTimeMinutes;       // زمان قلق
        int warmupSecondsLeft;       // زمان قلق باقیمانده
        int warmupShots = 0;         // تعداد شلیک قلق
        TextView setWarmupTime;      // نمایش زمان قلق
        TextView setWarmupShots;     // نمایش شلیک قلق

        /// <summary>
        /// Wires the screen in a fixed order: limits from the Intent, counters and texts, the
        /// countdown timer, the buttons and zoom bar, the database and shot list, the replay
        /// handler, and finally the socket reader. Because the reader starts last, no packet is
        /// handled before db, _player and the views exist.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.test_file);
            // Keeps the display on for the whole session, since a match can run for many minutes
            // without a touch.
            Window.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);
            // گرفتن مقدار شلیک و زمان از Intent
            shotLimit = Intent.GetIntExtra("shotLimit", 60);
            // The defaults apply when the caller left the extra out: 60 shots and 75 minutes,
            // which gives secondsLeft = 75 × 60 = 4500.
            timeLimitMinutes = Intent.GetIntExtra("timeLimitMinutes", 75);
            // تبدیل زمان به ثانیه و ذخیره در متغیر secondsLeft
            secondsLeft = timeLimitMinutes * 60;
            setshot = FindViewById<TextView>(Resource.Id.setshot);
            settime = FindViewById<TextView>(Resource.Id.settime);

            // Warmup defaults to 5 minutes, which is 300 seconds and shows as 05:00.
            warmupTimeMinutes = Intent.GetIntExtra("warmupTimeMinutes", 5);
            warmupSecondsLeft = warmupTimeMinutes * 60;
            setWarmupTime = FindViewById<TextView>(Resource.Id.settime);   // همان تکست بالا
            setWarmupShots = FindViewById<TextView>(Resource.Id.setshot);  // همان تکست بالا

            // Resumes the count from stored rows, so opening the screen with a filled database
            // keeps earlier match shots counted toward the limit.
            shotsFired = GetShotsCountFromDatabase();
            UpdateShotsDisplay();
            UpdateTimerDisplay();
            // The warmup text is written last, so it is what the shared views show while warmup
            // runs.
            UpdateWarmupDisplay();
            // شروع تایمر شمارش معکوس
            timer = new System.Timers.Timer(1000); // هر 1 ثانیه
            // The timer starts before the database and socket reader are set up; its first tick
            // comes a second later and runs on the UI thread.
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
            // The plot view is captured here and reused by the zoom and replay handlers.
            var view = FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.plotView);
            view.SetBackgroundResource(Resource.Drawable.border_style);
            var fab1 = FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.fab1);
            // fab1 animates the last five stored shots and fab2 the last ten, and each holds the
            // live plot back while it runs.
            fab1.Click += Fab1OnClick;
            var fab2 = FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.fab2);
            fab2.Click += Fab2OnClick;
            //zoom section definition
            var seekBar0 = FindViewById<SeekBar>(Resource.Id.seekBar1);
            // Step 1 matches the field defaults, so the first plot and the bar agree.
            seekBar0.Progress = (1);
            // Steps 0 to 4 pick a background image and an axis window centred on 40 that narrows
            // as the step rises. For example, step 2 spans 22.5 to 57.5 (35 units) with marker 21
            // and font 20.25. Any other step value only triggers the rebuild. CreatePlotModel
            // recomputes ser2 from clandr, so at step 2 the trace markers are drawn at 21 / 4.2 =
            // 5.0.
            seekBar0.ProgressChanged += (sender, e) =>
            {
                zoom0 = e.Progress;
                if (zoom0 == 0) { view.SetBackgroundResource(Resource.Drawable.a10); Xaxel0 = 80; yaxel0 = 80; Xaxel1 = 0.0; yaxel1 = 0.0; fontsize = 8.5; clandr = 9.0; ser2 = 2.5; view.Model = CreatePlotModel(); }
                if (zoom0 == 1) { view.SetBackgroundResource(Resource.Drawable.border_style); Xaxel0 = 65.5; yaxel0 = 65.5; Xaxel1 = 14.5; yaxel1 = 14.5; fontsize = 14.0; clandr = 14.5; ser2 = 4.0; view.Model = CreatePlotModel(); }
                if (zoom0 == 2) { view.SetBackgroundResource(Resource.Drawable.a20); Xaxel0 = 57.5; yaxel0 = 57.5; Xaxel1 = 22.5; yaxel1 = 22.5; fontsize = 20.25; clandr = 21.0; ser2 = 5.0; view.Model = CreatePlotModel(); }
                if (zoom0 == 3) { view.SetBackgroundResource(Resource.Drawable.a30); Xaxel0 = 54.5; yaxel0 = 54.5; Xaxel1 = 25.5; yaxel1 = 25.5; fontsize = 25.25; clandr = 26.0; ser2 = 6.0; view.Model = CreatePlotModel(); }
                if (zoom0 == 4) { view.SetBackgroundResource(Resource.Drawable.a40); Xaxel0 = 50.25; yaxel0 = 50.25; Xaxel1 = 29.75; yaxel1 = 29.75; fontsize = 34.25; clandr = 35.0; ser2 = 7.0; view.Model = CreatePlotModel(); }
                // The live plot reads these fields only when a model is built, so the rebuild is
                // what applies them. This rebuild does not check blockPlotUpdate, so moving the
                // bar during a replay or summary replaces the animating model.
                view.Model = CreatePlotModel();
            };
            // A new Database replaces the one GetShotsCountFromDatabase created, and
            // createDatabase runs before LoadData reads from it.
            db = new Database();
            db.createDatabase();
            lstViewData = FindViewById<ListView>(Resource.Id.listViewData);
            // The stored value is matched by its ending, so any value ending in sound1 to sound4
            // selects that clip, and the default is sound1. If none of them match, _player keeps
            // its default null.
            var shootvalue = Xamarin.Essentials.Preferences.Get("Shot", "sound1");
            if (shootvalue.EndsWith("sound1"))
            { _player = MediaPlayer.Create(this, Resource.Raw.shotsingleaudio); }
            if (shootvalue.EndsWith("sound2"))
            { _player = MediaPlayer.Create(this, Resource.Raw._554unit); }
            if (shootvalue.EndsWith("sound3"))
            { _player = MediaPlayer.Create(this, Resource.Raw.Rifleshot); }
            if (shootvalue.EndsWith("sound4"))
            { _player = MediaPlayer.Create(this, Resource.Raw.wallgun); }
            // Fills the list and the two totals before any packet arrives.
            LoadData();
            //لیست شلیک های قبلی
            lstViewData.ItemClick += async delegate(object? sender, AdapterView.ItemClickEventArgs e){
                // The replay draws its shot's trace from a copy of its own; the live trace stays for the next shot.
                var LinX = new double[100];
                var LinY = new double[100];
                // Set before the query so that a packet arriving during the replay does not swap
                // the model out from under the animation; the finally block clears it.
                blockPlotUpdate = true;
                // The replay opens its own SQLite connection to the file named by the my_time
                // preference under Globals.adr/Rifle and disposes it when the handler ends.
                string folderPath = Path.Combine(Globals.adr, "Rifle");
                var my_time = Xamarin.Essentials.Preferences.Get("my_time", "default_value");
                string fileName = my_time + ".Rifle";
                string FilePath = Path.Combine(folderPath, fileName);
                using var conn = new SQLite.SQLiteConnection(FilePath);
                var table = conn.Table<Zaldator>();
                // List position 0 maps to Id 1, so this relies on row Ids running from 1 in the
                // list's order. The list includes warmup rows as well.
                int idvalue = e.Position + 1;
                var itemsList = table.Where(values => values.Id == idvalue).Select(values =>
            new Zaldator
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
            }).ToList();
                // If several rows match, each pass overwrites the same targets, so the last row's
                // values are the ones drawn.
                if (itemsList.Count > 0)
                {
                    foreach (var values in itemsList)
                    {
                        // The score and position pass through strings here and are parsed back
                        // into numbers after the loop.
                        tr0a = values.FinTT0.ToString();
                        tr0b = values.XGT0.ToString();
                        tr0c = values.YGT0.ToString();
                        // These writes fill the local copies declared at the top of the handler,
                        // not the live trace fields.
                        LinX[0] = values.Linx0;
                        LinX[1] = values.Linx1;
                        LinX[2] = values.Linx2;
                        LinX[3] = values.Linx3;
                        LinX[4] = values.Linx4;
                        LinX[5] = values.Linx5;
                        LinX[6] = values.Linx6;
                        LinX[7] = values.Linx7;
                        LinX[8] = values.Linx8;
                        LinX[9] = values.Linx9;
                        LinX[10] = values.Linx10;
                        LinX[11] = values.Linx11;
                        LinX[12] = values.Linx12;
                        LinX[13] = values.Linx13;
                        LinX[14] = values.Linx14;
                        LinX[15] = values.Linx15;
                        LinX[16] = values.Linx16;
                        LinX[17] = values.Linx17;
                        LinX[18] = values.Linx18;
                        LinX[19] = values.Linx19;
                        LinX[20] = values.Linx20;
                        LinX[21] = values.Linx21;
                        LinX[22] = values.Linx22;
                        LinX[23] = values.Linx23;
                        LinX[24] = values.Linx24;
                        LinX[25] = values.Linx25;
                        LinX[26] = values.Linx26;
                        LinX[27] = values.Linx27;
                        LinX[28] = values.Linx28;
                        LinX[29] = values.Linx29;
                        LinX[30] = values.Linx30;
                        LinX[31] = values.Linx31;
                        LinX[32] = values.Linx32;
                        LinX[33] = values.Linx33;
                        LinX[34] = values.Linx34;
                        LinX[35] = values.Linx35;
                        LinX[36] = values.Linx36;
                        LinX[37] = values.Linx37;
                        LinX[38] = values.Linx38;
                        LinX[39] = values.Linx39;
                        LinX[40] = values.Linx40;
                        LinX[41] = values.Linx41;
                        LinX[42] = values.Linx42;
                        LinX[43] = values.Linx43;
                        LinX[44] = values.Linx44;
                        LinX[45] = values.Linx45;
                        LinX[46] = values.Linx46;
                        LinX[47] = values.Linx47;
                        LinX[48] = values.Linx48;
                        LinX[49] = values.Linx49;
                        LinX[50] = values.Linx50;
                        LinX[51] = values.Linx51;
                        LinX[52] = values.Linx52;
                        LinX[53] = values.Linx53;
                        LinX[54] = values.Linx54;
                        LinX[55] = values.Linx55;
                        LinX[56] = values.Linx56;
                        LinX[57] = values.Linx57;
                        LinX[58] = values.Linx58;
                        LinX[59] = values.Linx59;
                        LinX[60] = values.Linx60;
                        LinX[61] = values.Linx61;
                        LinX[62] = values.Linx62;
                        LinX[63] = values.Linx63;
                        LinX[64] = values.Linx64;
                        LinX[65] = values.Linx65;
                        LinX[66] = values.Linx66;
                        LinX[67] = values.Linx67;
                        LinX[68] = values.Linx68;
                        LinX[69] = values.Linx69;
                        LinX[70] = values.Linx70;
                        LinX[71] = values.Linx71;
                        LinX[72] = values.Linx72;
                        LinX[73] = values.Linx73;
                        LinX[74] = values.Linx74;
                        LinX[75] = values.Linx75;
                        LinX[76] = values.Linx76;
                        LinX[77] = values.Linx77;
                        LinX[78] = values.Linx78;
                        LinX[79] = values.Linx79;
                        LinX[80] = values.Linx80;
                        LinX[81] = values.Linx81;
                        LinX[82] = values.Linx82;
                        LinX[83] = values.Linx83;
                        LinX[84] = values.Linx84;
                        LinX[85] = values.Linx85;
                        LinX[86] = values.Linx86;
                        LinX[87] = values.Linx87;
                        LinX[88] = values.Linx88;
                        LinX[89] = values.Linx89;
                        LinX[90] = values.Linx90;
                        LinX[91] = values.Linx91;
                        LinX[92] = values.Linx92;
                        LinX[93] = values.Linx93;
                        LinX[94] = values.Linx94;
                        LinX[95] = values.Linx95;
                        LinX[96] = values.Linx96;
                        LinX[97] = values.Linx97;
                        LinX[98] = values.Linx98;
                        LinX[99] = values.Linx99;
                        LinY[0] = values.Liny0;
                        LinY[1] = values.Liny1;
                        LinY[2] = values.Liny2;
                        LinY[3] = values.Liny3;
                        LinY[4] = values.Liny4;
                        LinY[5] = values.Liny5;
                        LinY[6] = values.Liny6;
                        LinY[7] = values.Liny7;
                        LinY[8] = values.Liny8;
                        LinY[9] = values.Liny9;
                        LinY[10] = values.Liny10;
                        LinY[11] = values.Liny11;
                        LinY[12] = values.Liny12;
                        LinY[13] = values.Liny13;
                        LinY[14] = values.Liny14;
                        LinY[15] = values.Liny15;
                        LinY[16] = values.Liny16;
                        LinY[17] = values.Liny17;
                        LinY[18] = values.Liny18;
                        LinY[19] = values.Liny19;
                        LinY[20] = values.Liny20;
                        LinY[21] = values.Liny21;
                        LinY[22] = values.Liny22;
                        LinY[23] = values.Liny23;
                        LinY[24] = values.Liny24;
                        LinY[25] = values.Liny25;
                        LinY[26] = values.Liny26;
                        LinY[27] = values.Liny27;
                        LinY[28] = values.Liny28;
                        LinY[29] = values.Liny29;
                        LinY[30] = values.Liny30;
                        LinY[31] = values.Liny31;
                        LinY[32] = values.Liny32;
                        LinY[33] = values.Liny33;
                        LinY[34] = values.Liny34;
                        LinY[35] = values.Liny35;
                        LinY[36] = values.Liny36;
                        LinY[37] = values.Liny37;
                        LinY[38] = values.Liny38;
                        LinY[39] = values.Liny39;
                        LinY[40] = values.Liny40;
                        LinY[41] = values.Liny41;
                        LinY[42] = values.Liny42;
                        LinY[43] = values.Liny43;
                        LinY[44] = values.Liny44;
                        LinY[45] = values.Liny45;
                        LinY[46] = values.Liny46;
                        LinY[47] = values.Liny47;
                        LinY[48] = values.Liny48;
                        LinY[49] = values.Liny49;
                        LinY[50] = values.Liny50;
                        LinY[51] = values.Liny51;
                        LinY[52] = values.Liny52;
                        LinY[53] = values.Liny53;
                        LinY[54] = values.Liny54;
                        LinY[55] = values.Liny55;
                        LinY[56] = values.Liny56;
                        LinY[57] = values.Liny57;
                        LinY[58] = values.Liny58;
                        LinY[59] = values.Liny59;
                        LinY[60] = values.Liny60;
                        LinY[61] = values.Liny61;
                        LinY[62] = values.Liny62;
                        LinY[63] = values.Liny63;
                        LinY[64] = values.Liny64;
                        LinY[65] = values.Liny65;
                        LinY[66] = values.Liny66;
                        LinY[67] = values.Liny67;
                        LinY[68] = values.Liny68;
                        LinY[69] = values.Liny69;
                        LinY[70] = values.Liny70;
                        LinY[71] = values.Liny71;
                        LinY[72] = values.Liny72;
                        LinY[73] = values.Liny73;
                        LinY[74] = values.Liny74;
                        LinY[75] = values.Liny75;
                        LinY[76] = values.Liny76;
                        LinY[77] = values.Liny77;
                        LinY[78] = values.Liny78;
                        LinY[79] = values.Liny79;
                        LinY[80] = values.Liny80;
                        LinY[81] = values.Liny81;
                        LinY[82] = values.Liny82;
                        LinY[83] = values.Liny83;
                        LinY[84] = values.Liny84;
                        LinY[85] = values.Liny85;
                        LinY[86] = values.Liny86;
                        LinY[87] = values.Liny87;
                        LinY[88] = values.Liny88;
                        LinY[89] = values.Liny89;
                        LinY[90] = values.Liny90;
                        LinY[91] = values.Liny91;
                        LinY[92] = values.Liny92;
                        LinY[93] = values.Liny93;
                        LinY[94] = values.Liny94;
                        LinY[95] = values.Liny95;
                        LinY[96] = values.Liny96;
                        LinY[97] = values.Liny97;
                        LinY[98] = values.Liny98;
                        LinY[99] = values.Liny99;
                    }
                }
                else
                {
                    // When no row is found, the local arrays stay all zero and tr0a..tr0c keep the
                    // text of the previous replay. On the first replay they are empty, and
                    // TryParse then yields 0.
                    Toast.MakeText(this, "Shooting information not available", ToastLength.Short).Show();
                }
                // TryParse writes the shared finTT, XgT and YgT fields. After the replay, the live
                // plot therefore keeps showing this replayed hit and score until the next shot
                // overwrites them.
                double.TryParse(tr0a, out finTT);
                double.TryParse(tr0b, out XgT);
                double.TryParse(tr0c, out YgT);

                // The red-segment fields are shared as well; they now join the replayed trace's
                // last slot to its hit.
                redX99 = LinX[99];
                redY99 = LinY[99];
                redXgT = XgT;
                redYgT = YgT;
                // The replay model has the same four styled series as the live one but starts
                // empty, with the score label already placed at the hit.
                view.Model = CreateReplayPlotModel();
                try
                {
                    // Series indexes follow CreateReplayPlotModel's add order: 0 is the violet
                    // start, 1 the green trace, 2 the red segment and 3 the pink hit marker. The
                    // ser2 and ser3 declared here are locals that hide the size fields of the same
                    // names.
                    var ser0 = (OxyPlot.Series.LineSeries)view.Model.Series[0];
                    var ser1 = (OxyPlot.Series.LineSeries)view.Model.Series[1];
                    var ser2 = (OxyPlot.Series.LineSeries)view.Model.Series[2];
                    var ser3 = (OxyPlot.Series.LineSeries)view.Model.Series[3];
                    // The animation adds 104 points at 20 ms each, so the replay takes a little
                    // over two seconds before the live plot may resume.
                    await AnimatePlotAsync(view, ser0, ser1, ser2, ser3, LinX, LinY, XgT, YgT, delay: 20);
                }
                finally
                {
                   // Cleared even if the animation throws. The replay model stays on screen until
                   // the next packet rebuilds the live one.
                   blockPlotUpdate = false;
                }
            };
            // Reading starts only after all fields, views and db exist. The socket comes from
            // MainActivity and must already be connected.
            var reader1 = new ReadThread(MainActivity.MySocket.InputStream);
            reader1.StreamRead += Reading_StreamRead;
            reader1.Start();
        } //End OnCreate
        // متد تایمر
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick runs on the UI thread, so the counters and TextViews are touched only
            // there, the same thread the packet handler uses. One timer counts warmup and then the
            // match. The tick that finds warmupSecondsLeft at 0 switches phase without
            // decrementing, so the match clock begins one tick later.
            RunOnUiThread(() =>
            {

                if (isWarmup)
                {
                    // شمارش زمان قلق
                    if (warmupSecondsLeft > 0)
                    {
                        // During warmup only the warmup text is refreshed; the match clock text is
                        // not touched.
                        warmupSecondsLeft--;
                        UpdateWarmupDisplay();
                    }
                    else
                    {
                        // The timer is not paused for the dialog, so the match countdown and its
                        // text updates run from the next tick whether or not the button has been
                        // tapped.
                        isWarmup = false;
                        ShowWarmupFinishedDialog();
                    }
                }
                else
                {
                    // شمارش زمان مسابقه
                    if (secondsLeft > 0)
                    {
                        // From here on, the shared view shows the match clock each second,
                        // replacing the warmup text.
                        secondsLeft--;
                        UpdateTimerDisplay();
                    }
                    else
                    {
                        // The timer is stopped only here; reaching the shot limit leaves the clock
                        // running.
                        timer.Stop();
                        ShowTimeUpDialog();
                    }
                }
            });
        }

        /// <summary>
        /// The dialog cannot be cancelled, so only its button dismisses it. The button writes the
        /// match texts into the shared views, replacing the last warmup text that
        /// UpdateWarmupDisplay left there.
        /// </summary>
        private void ShowWarmupFinishedDialog()
        {
            if (IsFinishing || IsDestroyed) return; // اگر اکتیویتی بسته شده بود اصلا دیالوگ بازنشه که باعث کرش برنامه بشه
            new Android.App.AlertDialog.Builder(this)
                .SetTitle("پایان زمان قلق")
                .SetMessage("زمان قلق به پایان رسید. مسابقه شروع می‌شود.")
                .SetPositiveButton("شروع مسابقه", (s, e) => {
                    // حالا شروع مسابقه واقعی

                    UpdateShotsDisplay();
                    UpdateTimerDisplay();
                })
                .SetCancelable(false)
                .Show();
        }
        /// <summary>
        /// Formats minutes and seconds, so 300 s gives 05:00 and 61 s gives 01:01. It also rewrites
        /// the warmup shot count.
        /// </summary>
        private void UpdateWarmupDisplay()
        {
            int h = warmupSecondsLeft / 60;
            int i = warmupSecondsLeft % 60;
            setWarmupTime.Text = $"زمان قلق: {h:D2}:{i:D2}";
            setWarmupShots.Text = $"شلیک قلق: {warmupShots}";
        }

        // نمایش تعداد شلیک‌ها
        private void UpdateShotsDisplay()
        {
            // For example, 12 shots of 60 shows 12 / 60.
            setshot.Text = $"شلیک: {shotsFired} / {shotLimit}";
        }

        //نمایش زمان
        private void UpdateTimerDisplay()
        {
            // Splits the remaining seconds into hours, minutes and seconds: 4500 gives 01:15:00
            // and 3725 gives 01:02:05.
            int hours = secondsLeft / 3600;
            int minutes = (secondsLeft % 3600) / 60;
            int sec = secondsLeft % 60;

            settime.Text = $"زمان: {hours:D2}:{minutes:D2}:{sec:D2}";

        }

        /// <summary>
        /// Called only for match shots, after the row is stored. The check uses &gt;=, so the
        /// dialog appears on the shot that reaches the limit, such as the 60th of 60, and again on
        /// any later shot.
        /// </summary>
        private void OnShotFired()
        {
            shotsFired++;
            UpdateShotsDisplay();

            if (shotsFired >= shotLimit)
            {
                ShowShotLimitDialog();
            }


        }


        private void ShowShotLimitDialog()
        {
            // Set before the closing check, so scoring stops even when no dialog can be shown.
            isMatchFinished = true; // مسابقه تمام شد
            if (IsFinishing || IsDestroyed) return; // اگر اکتیویتی بسته شده بود اصلا دیالوگ بازنشه که باعث کرش برنامه بشه
            new Android.App.AlertDialog.Builder(this)
                .SetTitle("پایان مسابقه")
                .SetMessage("تعداد شلیک مجاز به پایان رسید.")
                .SetPositiveButton("باشه", (s, e) => { }).Show();
        }

        private void ShowTimeUpDialog()
        {
            isMatchFinished = true; // مسابقه تمام شد
            // Same order as the shot-limit dialog: the finished flag is set even while the
            // activity is closing.
            if (IsFinishing || IsDestroyed) return; // اگر اکتیویتی بسته شده بود اصلا دیالوگ بازنشه که باعث کرش برنامه بشه
            new Android.App.AlertDialog.Builder(this)
                .SetTitle("پایان زمان")
                .SetMessage("زمان مسابقه به پایان رسید.")
                .SetPositiveButton("باشه", (s, e) => { }).Show();
        }
        /// <summary>
        /// Counts only ShotType 0 rows, so warmup rows never use up the limit. It returns 0 when
        /// selectTable gives null.
        /// </summary>
        private int GetShotsCountFromDatabase()
        {
            // OnCreate reaches this method before it assigns db, so on that first call this branch
            // supplies the instance.
            if (db == null)
                db = new Database();
            var items = db.selectTable();
            return items != null ? items.Count(item => item.ShotType == 0) : 0;
        }

        /// <summary>
        /// Takes the five highest Ids, puts them in ascending order into slots 1 to 5, and draws
        /// them one by one on a fresh model with the current zoom, each labelled with its row Id.
        /// No ShotType filter is applied, so warmup rows are included. The method is async void, so
        /// its awaits hand control back to the UI loop, and the two flags keep a second press and
        /// the packet handler from interfering until it ends.
        /// </summary>
        private async void Fab1OnClick(object sender, EventArgs eventArgs)
        {
            // A press while any summary is running is ignored.
            if (isShowingSummary) return;
            isShowingSummary = true; // مسدود کردن نمایش‌های همزمان
            blockPlotUpdate = true; // برای جلوگیری از کرش و به هم ریخته شدن پلات
            try
            {
                var items = db.selectTable();
                if (items == null || items.Count == 0)
                {
                    // The empty case clears both flags itself, because it returns before the code
                    // at the end that normally clears them.
                    Google.Android.Material.Snackbar.Snackbar.Make(sender as View, "هیچ داده‌ای موجود نیست", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
                    isShowingSummary = false; // مسدود کردن نمایش‌های همزمان
                    blockPlotUpdate = false; // برای جلوگیری از کرش و به هم ریخته شدن پلات
                    return;
                }

                // With Ids 1 to 8, this takes 8, 7, 6, 5, 4 and reverses them to 4 through 8, so
                // slot 1 holds the oldest of the five.
                var latest = items.OrderByDescending(item => item.Id).Take(5);
                var latestFive = latest.Reverse().ToList();

                // ریست کردن متغیرهای ID و مختصات
                FTXT_Id1 = 0;
                // Clearing the slots first means that, with fewer than five rows, the unused slots
                // plot at (0, 0) labelled 0 rather than showing values from an earlier summary.
                XGT0_Id1 = 0;
                YGT0_Id1 = 0;
                FTXT_Id2 = 0;
                XGT0_Id2 = 0;
                YGT0_Id2 = 0;
                FTXT_Id3 = 0;
                XGT0_Id3 = 0;
                YGT0_Id3 = 0;
                FTXT_Id4 = 0;
                XGT0_Id4 = 0;
                YGT0_Id4 = 0;
                FTXT_Id5 = 0;
                XGT0_Id5 = 0;
                YGT0_Id5 = 0;

                int shotCounter = 1;

                foreach (var item in latestFive)
                {
                    // shotCounter selects the slot; Take(5) keeps it from passing 5.
                    switch (shotCounter)
                    {
                        case 1:
                            FTXT_Id1 = item.Id;
                            XGT0_Id1 = item.XGT0;
                            YGT0_Id1 = item.YGT0;
                            break;
                        case 2:
                            FTXT_Id2 = item.Id;
                            XGT0_Id2 = item.XGT0;
                            YGT0_Id2 = item.YGT0;
                            break;
                        case 3:
                            FTXT_Id3 = item.Id;
                            XGT0_Id3 = item.XGT0;
                            YGT0_Id3 = item.YGT0;
                            break;
                        case 4:
                            FTXT_Id4 = item.Id;
                            XGT0_Id4 = item.XGT0;
                            YGT0_Id4 = item.YGT0;
                            break;
                        case 5:
                            FTXT_Id5 = item.Id;
                            XGT0_Id5 = item.XGT0;
                            YGT0_Id5 = item.YGT0;
                            break;
                    }
                    shotCounter++;
                }

                Google.Android.Material.Snackbar.Snackbar.Make(sender as View, "نمایش پنج شلیک آخر.", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
            }
            catch (Exception ex)
            {
                // After an exception the method still draws whatever the slots hold, and it clears
                // the flags only after the full animation and pause.
                Google.Android.Material.Snackbar.Snackbar.Make(sender as View, "خطا: " + ex.Message, Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
            }

            // همین تنظیمات محورها و داده‌های پلات شما
            // فقط نمایش 5 شلیک آخر را نشان می‌دهند

            var view = FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.plotView);

            // ایجاد پلاست جدید (مشابه اینیت پلات در ابتدای برنامه)
            var plotModel = new OxyPlot.PlotModel();
            // Uses the same axis window as the live plot, so summary points appear at the same
            // scale and place as live hits.
            plotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Bottom,
                Maximum = Xaxel0,
                Minimum = Xaxel1,
                IsZoomEnabled = false,
                IsAxisVisible = false,
                IsPanEnabled = false
            });
            plotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Left,
                Maximum = yaxel0,
                Minimum = yaxel1,
                IsZoomEnabled = false,
                IsAxisVisible = false,
                IsPanEnabled = false
            });

            // تنظیم سایز سری‌ها
            ser2 = clandr / 4.2;
            // Recomputed the same way as in CreatePlotModel, although this model only uses the
            // marker size clandr.
            ser3 = clandr / 2.0;

            // سری اصلی نقطه آخر
            var by8Series = new OxyPlot.Series.LineSeries
            {
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.Pink,
                MarkerSize = clandr,
                MarkerStroke = OxyColors.Red,
                LineStyle = OxyPlot.LineStyle.None
            };

            var points = new List<OxyPlot.DataPoint>();
            points.Clear();
            // Points run from slot 5 to slot 1, so the newest shot is drawn first and the oldest
            // last. annotations[i] pairs with points[i], and each label sits one unit below its
            // point.
            points.Add(new DataPoint(XGT0_Id5, YGT0_Id5));
            points.Add(new DataPoint(XGT0_Id4, YGT0_Id4));
            points.Add(new DataPoint(XGT0_Id3, YGT0_Id3));
            points.Add(new DataPoint(XGT0_Id2, YGT0_Id2));
            points.Add(new DataPoint(XGT0_Id1, YGT0_Id1));

            // ساخت متن های هر نقطه
            var annotations = new OxyPlot.Annotations.TextAnnotation[]
            {
                new OxyPlot.Annotations.TextAnnotation {Text = FTXT_Id5.ToString(),
                    TextPosition = new DataPoint(XGT0_Id5, YGT0_Id5 - 1),
                FontSize = fontsize,
                StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id4.ToString(),
                    TextPosition = new DataPoint(XGT0_Id4, YGT0_Id4 - 1)
            ,FontSize = fontsize,
                StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id3.ToString(),
                    TextPosition = new DataPoint(XGT0_Id3, YGT0_Id3 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id2.ToString(),
                    TextPosition = new DataPoint(XGT0_Id2, YGT0_Id2 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id1.ToString(),
                    TextPosition = new DataPoint(XGT0_Id1, YGT0_Id1 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent}
            };

            // افزودن پلات به پلاست مدل
            plotModel.Series.Add(by8Series);

            // تخصیص مدلِ خالی به ویو
            view.Model = plotModel;

            // Adds one point and its label every 250 ms, so five shots take 1.25 s. The view
            // already holds this model, so invalidating it redraws the view.
            for (int i = 0; i < points.Count; i++)
            {
                by8Series.Points.Add(points[i]);
                plotModel.Annotations.Add(annotations[i]);
                view.Model.InvalidatePlot(true);
                await Task.Delay(250);
            }
            // حتماً مکث کن تا کاربر فرصت دیدن داشته باشه (5000 ms)
            await Task.Delay(5000);
            // The flags are cleared before the live model is restored, so the next packet may also
            // rebuild it.
            isShowingSummary = false;
            blockPlotUpdate = false;
            // Restores the live plot from the shared trace and last-shot fields.
            view.Model = CreatePlotModel();
        }


        /// <summary>
        /// Same flow as Fab1OnClick, but for the ten highest Ids in slots 1 to 10. It does not
        /// clear the slots first, so with fewer than ten rows the unfilled slots keep what the
        /// previous summary left there, or 0 if no summary has run.
        /// </summary>
        private async void Fab2OnClick(object sender, EventArgs eventArgs)
        {
            if (isShowingSummary) return;
            isShowingSummary = true; // مسدود کردن نمایش‌های همزمان
            blockPlotUpdate = true; // برای جلوگیری از کرش و به هم ریخته شدن پلات
            try
            {
                var items = db.selectTable();
                if (items == null || items.Count == 0)
                {
                    Google.Android.Material.Snackbar.Snackbar.Make(sender as View, "هیچ داده‌ای موجود نیست", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
                    isShowingSummary = false; // مسدود کردن نمایش‌های همزمان
                    blockPlotUpdate = false; // برای جلوگیری از کرش و به هم ریخته شدن پلات
                    return;
                }

                // With Ids 1 to 15, this takes 15 down to 6 and reverses them, so slot 1 holds Id
                // 6 and slot 10 holds Id 15.
                var latest = items.OrderByDescending(item => item.Id).Take(10);
                var latestTen = latest.Reverse().ToList();

                int shotCounter = 1;

                foreach (var item in latestTen)
                {
                    switch (shotCounter)
                    {
                        case 1:
                            FTXT_Id1 = item.Id;
                            XGT0_Id1 = item.XGT0;
                            YGT0_Id1 = item.YGT0;
                            break;
                        case 2:
                            FTXT_Id2 = item.Id;
                            XGT0_Id2 = item.XGT0;
                            YGT0_Id2 = item.YGT0;
                            break;
                        case 3:
                            FTXT_Id3 = item.Id;
                            XGT0_Id3 = item.XGT0;
                            YGT0_Id3 = item.YGT0;
                            break;
                        case 4:
                            FTXT_Id4 = item.Id;
                            XGT0_Id4 = item.XGT0;
                            YGT0_Id4 = item.YGT0;
                            break;
                        case 5:
                            FTXT_Id5 = item.Id;
                            XGT0_Id5 = item.XGT0;
                            YGT0_Id5 = item.YGT0;
                            break;
                        case 6:
                            FTXT_Id6 = item.Id;
                            XGT0_Id6 = item.XGT0;
                            YGT0_Id6 = item.YGT0;
                            break;
                        case 7:
                            FTXT_Id7 = item.Id;
                            XGT0_Id7 = item.XGT0;
                            YGT0_Id7 = item.YGT0;
                            break;
                        case 8:
                            FTXT_Id8 = item.Id;
                            XGT0_Id8 = item.XGT0;
                            YGT0_Id8 = item.YGT0;
                            break;
                        case 9:
                            FTXT_Id9 = item.Id;
                            XGT0_Id9 = item.XGT0;
                            YGT0_Id9 = item.YGT0;
                            break;
                        case 10:
                            FTXT_Id10 = item.Id;
                            XGT0_Id10 = item.XGT0;
                            YGT0_Id10 = item.YGT0;
                            break;
                    }
                    shotCounter++;
                }

                Google.Android.Material.Snackbar.Snackbar.Make(sender as View, "نمایش 10 شلیک آخر.", Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
            }
            catch (Exception ex)
            {
                Google.Android.Material.Snackbar.Snackbar.Make(sender as View, "خطا: " + ex.Message, Google.Android.Material.Snackbar.Snackbar.LengthLong).Show();
            }

            // همین تنظیمات محورها و داده‌های پلات شما
            // فقط نمایش 10 شلیک آخر را نشان می‌دهند

            var view = FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.plotView);

            // ایجاد پلاست جدید (مشابه اینیت پلات در ابتدای برنامه)
            var plotModel = new OxyPlot.PlotModel();
            plotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Bottom,
                Maximum = Xaxel0,
                Minimum = Xaxel1,
                IsZoomEnabled = false,
                IsAxisVisible = false,
                IsPanEnabled = false
            });
            plotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Left,
                Maximum = yaxel0,
                Minimum = yaxel1,
                IsZoomEnabled = false,
                IsAxisVisible = false,
                IsPanEnabled = false
            });

            // تنظیم سایز سری‌ها
            ser2 = clandr / 4.2;
            ser3 = clandr / 2.0;

            // سری اصلی نقطه آخر
            var by8Series = new OxyPlot.Series.LineSeries
            {
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.Pink,
                MarkerSize = clandr,
                MarkerStroke = OxyColors.Red,
                LineStyle = OxyPlot.LineStyle.None
            };

            var points = new List<OxyPlot.DataPoint>();
            points.Clear();
            // Ten points from slot 10 down to slot 1, drawn newest first; the annotations follow
            // the same order index for index.
            points.Add(new DataPoint(XGT0_Id10, YGT0_Id10));
            points.Add(new DataPoint(XGT0_Id9, YGT0_Id9));
            points.Add(new DataPoint(XGT0_Id8, YGT0_Id8));
            points.Add(new DataPoint(XGT0_Id7, YGT0_Id7));
            points.Add(new DataPoint(XGT0_Id6, YGT0_Id6));
            points.Add(new DataPoint(XGT0_Id5, YGT0_Id5));
            points.Add(new DataPoint(XGT0_Id4, YGT0_Id4));
            points.Add(new DataPoint(XGT0_Id3, YGT0_Id3));
            points.Add(new DataPoint(XGT0_Id2, YGT0_Id2));
            points.Add(new DataPoint(XGT0_Id1, YGT0_Id1));

            // ساخت متن های هر نقطه
            var annotations = new OxyPlot.Annotations.TextAnnotation[]
            {
                new OxyPlot.Annotations.TextAnnotation {Text = FTXT_Id10.ToString(),
                    TextPosition = new DataPoint(XGT0_Id10, YGT0_Id10 - 1),
                FontSize = fontsize,
                StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id9.ToString(),
                    TextPosition = new DataPoint(XGT0_Id9, YGT0_Id9 - 1)
            ,FontSize = fontsize,
                StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id8.ToString(),
                    TextPosition = new DataPoint(XGT0_Id8, YGT0_Id8 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id7.ToString(),
                    TextPosition = new DataPoint(XGT0_Id7, YGT0_Id7 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id6.ToString(),
                    TextPosition = new DataPoint(XGT0_Id6, YGT0_Id6 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id5.ToString(),
                    TextPosition = new DataPoint(XGT0_Id5, YGT0_Id5 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id4.ToString(),
                    TextPosition = new DataPoint(XGT0_Id4, YGT0_Id4 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id3.ToString(),
                    TextPosition = new DataPoint(XGT0_Id3, YGT0_Id3 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id2.ToString(),
                    TextPosition = new DataPoint(XGT0_Id2, YGT0_Id2 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent},
                new OxyPlot.Annotations.TextAnnotation { Text = FTXT_Id1.ToString(),
                    TextPosition = new DataPoint(XGT0_Id1, YGT0_Id1 - 1)
                    ,FontSize = fontsize,
                    StrokeThickness = 0,Stroke = OxyColors.Transparent}
            };

            // افزودن پلات به پلاست مدل
            plotModel.Series.Add(by8Series);

            // تخصیص مدلِ خالی به ویو
            view.Model = plotModel;

            // Ten steps of 250 ms take 2.5 s, followed by the 5 s hold.
            for (int i = 0; i < points.Count; i++)
            {
                by8Series.Points.Add(points[i]);
                plotModel.Annotations.Add(annotations[i]);
                view.Model.InvalidatePlot(true);
                await Task.Delay(250);
            }
            // حتماً مکث کن تا کاربر فرصت دیدن داشته باشه (5000 ms)
            await Task.Delay(5000);
            isShowingSummary = false;
            blockPlotUpdate = false;
            view.Model = CreatePlotModel();
        }



        /// <summary>
        /// Rereads every row after each stored shot. The two totals count only match shots: T W
        /// sums FinTT0 (the score rounded to one decimal) and TOTAL sums FinTT1 (the score
        /// floored). For example, 9.5 and 8.5 give T W=18 and TOTAL=17. The list adapter still
        /// receives all rows, warmup included.
        /// </summary>
        void LoadData()
        {
            listSource = db.selectTable();
            var matchShots = listSource
                .Where(item => item.ShotType == 0)
                .ToList();

            TextView TXT_Duobeh = FindViewById<TextView>(Resource.Id.TXT_Duobeh);
            double TotalFinTT0 = matchShots.Sum(item => item.FinTT0);
            TXT_Duobeh.Text = "T W=" + TotalFinTT0;

            TextView TXT_Total = FindViewById<TextView>(Resource.Id.TXT_Total);
            double TotalFinTT1 = matchShots.Sum(item => item.FinTT1);
            TXT_Total.Text = "TOTAL=" + TotalFinTT1;

            // A new adapter is made on each call, so the list is fully rebuilt after every stored
            // shot.
            var adapter = new ListViewAdapter(this, listSource);
            lstViewData.Adapter = adapter;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
        /// <summary>
        /// Neither pause nor resume stops the timer or the reader; only Back stops them.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
        }

        #region Metod
        /// <summary>
        /// Handles one packet. It parses eight comma fields, maps the battery reading to a
        /// percentage, orders the sensor pair, and computes the hit position and score. When the
        /// shot number changes, it stores a row and plays the sound, and outside warmup it also
        /// counts the shot. It then appends the point to the trace and rebuilds the live plot
        /// unless blocked. All work runs inside RunOnUiThread because it writes views and fields
        /// shared with the timer and button handlers.
        /// </summary>
        private void Reading_StreamRead(object sender, ReadThread.StreamReadEventArgs e)
        {
            if (pauseBluetoothProcessing)
                return;
            RunOnUiThread(() =>
            {
                TextView tr1Text = FindViewById<TextView>(Resource.Id.TR1);
                TextView tr2Text = FindViewById<TextView>(Resource.Id.TR2);
                TextView tr6Text = FindViewById<TextView>(Resource.Id.TR6);

                // The fields are used only when the packet has more than eight parts. Otherwise
                // the previous packet's text is parsed again, so the shot number is unchanged and
                // no shot is recorded.
                var values = e.Packet.Split(',');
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

                // TryParse leaves 0 for any field that is not an integer, so a garbled value acts
                // as 0 instead of throwing.
                int P1, P2, P3, P4, voltIn, shotNumber, vOffset, hOffset;
                int.TryParse(a0, out P1);

                int.TryParse(b0, out P2);

                int.TryParse(c0, out P3);

                int.TryParse(d0, out P4);

                int.TryParse(v0, out voltIn);

                int.TryParse(e0, out shotNumber);

                int.TryParse(f0, out vOffset);

                int.TryParse(g0, out hOffset);

                // Maps the raw reading to 10% steps by fixed thresholds: 850 falls in 847 to 867
                // and shows 80%, 900 shows 100%, and 740 shows 0%. The ranges meet end to end, so
                // exactly one branch applies.
                if (voltIn >= 888)
                { volt0 = 100; }
                if (888 > voltIn & voltIn >= 868)
                { volt0 = 90; }
                if (868 > voltIn & voltIn >= 847)
                    volt0 = 80;
                if (847 > voltIn & voltIn >= 837)
                    volt0 = 70;
                if (837 > voltIn & voltIn >= 827)
                    volt0 = 60;
                if (827 > voltIn & voltIn >= 807)
                    volt0 = 50;
                if (807 > voltIn & voltIn >= 790)
                    volt0 = 40;
                if (790 > voltIn & voltIn >= 780)
                    volt0 = 30;
                if (780 > voltIn & voltIn >= 765)
                    volt0 = 20;
                if (765 > voltIn & voltIn >= 750)
                    volt0 = 10;
                if (750 > voltIn)
                    volt0 = 0;

                // The first packet only seeds TrN, so whatever shot number the device reports on
                // connecting is not taken as a new shot.
                if (chek == 0)
                {
                    TrN = shotNumber;
                    chek = 1;
                }

                // ------------------- جلوگیری از قرارگیری "1023" در خطوط پلات -------------------

                // فقط در صورتی خطوط تغییر کنند که هیچ یک از حسگرها برابر با 1023 نباشند
                if (P1 != 1023 && P2 != 1023 && P3 != 1023 && P4 != 1023)
                {
                    // A reading of 1023 from any sensor leaves X1, X2, Y1 and Y2 at the previous
                    // packet's values. The pair is ordered so that X1 < X2 and Z stays positive.
                    // When P1 equals P3, neither branch runs and the old pair is kept.
                    if (P1 < P3)   // حسگر 1 و 3
                    {
                        X1 = P1;
                        X2 = P3;
                        Y1 = P2;
                        Y2 = P4;
                    }
                    if (P1 > P3)   // حسگر 3 و 1
                    {
                        X1 = P3;
                        X2 = P1;
                        Y1 = P4;
                        Y2 = P2;
                    }
                }

                // The offsets and battery are shown before the finished check, so they keep
                // updating after the match ends.
                tr1Text.Text = "V=" + vOffset;
                tr2Text.Text = "H=" + hOffset;
                tr6Text.Text = "Battery=" + volt0 + "%";

                // For example, X1 = 310 and X2 = 710 give Z = 400 and Q = 200 / 400 = 0.5 plot
                // units per sensor unit. When Z is 0 the division is skipped and Q keeps its last
                // value, which is 0 before any spread has been seen.
                Z = (X2 - X1);
                if (Z != 0)
                {
                    Q = 200 / Z;

                    Qq = ((Y1 - Y2) / Z);
                }
                // (X1 + X2) / 2 is integer division done before the float assignment, so 301 and
                // 700 give 500, not 500.5. With hOffset 20 and the pair 310/710, Xa = 530; with Y1
                // = Y2 = 360 and vOffset 0, Ya = 360.
                Xa = hOffset + ((X1 + X2) / 2);
                Ya = vOffset + ((Y1 + Y2) / 2);
                // Continuing the example: Ax = 510 − 530 = −20 and Ay = 0, so Axy = 20 and R = 20
                // × 0.5 = 10.
                Ax = X0 - Xa;
                Ay = Y0 - Ya;
                Apow = Math.Pow(Ax, 2) + Math.Pow(Ay, 2);
                Axy = Math.Sqrt(Apow);
                R = Axy * Q;

                // The score falls by 0.1 for each 0.25 of R. R = 10 gives ((25 − 7.75) / 0.25 + 1)
                // / 10 = 7.0, R = 2.25 gives 10.1, and R = 0 gives 11.0. A 1023 on sensor 1 or 3
                // forces the score to 0.
                if (P1 != 1023 && P3 != 1023)
                    Gnomber = (((25 - (R - 2.25)) / 0.25) + 1) / 10;
                else
                    Gnomber = 0;

                // Clamps the score to 0 below 1 (R above 25) and to 10.9 above 10.9, so a centre
                // hit with R = 0 scores 10.9.
                if (Gnomber < 1) { Amtyaz = 0; }
                if (Gnomber > 10.9) { Amtyaz = 10.9; }
                if (Gnomber >= 1 & Gnomber <= 10.9)
                { Amtyaz = Gnomber; }

                // Maps the hit into plot units with 25 at the centre; the example gives Xg = (530
                // − 510) × 0.5 + 25 = 35 and Yg = 25. The later +15 puts the centre at 40, the
                // middle of every zoom window.
                Xg = ((Xa - X0) * Q) + 25;
                Yg = ((Ya - Y0) * Q) + 25;

                // Returns from the UI callback only. After the match ends, the trace is not
                // extended and the plot is not rebuilt.
                if (isMatchFinished)
                    return; // تمام‌شد: هیچ تغییری ندهید


                // In warmup, a changed shot number is stored as ShotType 1 and counted in
                // warmupShots, never in shotsFired. In either phase an unchanged number stores
                // nothing.
                if (isWarmup)
                {
                    if (shotNumber != TrN)
                    {
                        // If sensor 1 or 3 read 1023, the hit is stored at (0, 0) with score 0.
                        if (P1 != 1023 && P3 != 1023)
                        {
                            XgT = Xg + 15.0;
                            YgT = Yg + 15.0;
                        }
                        else
                        {
                            XgT = 0.0;
                            YgT = 0.0;
                        }
                        finTT = Amtyaz;
                        // TrN takes the new number, so later packets carrying the same number are
                        // not stored again.
                        TrN = shotNumber;
                        chektime = 1;
                        // The red segment starts at the trace's newest slot, which still holds the
                        // previous packet's point because this packet is appended further down.
                        redX99 = LinX[99];
                        redY99 = LinY[99];
                        redXgT = XgT;
                        redYgT = YgT;

                        _player.Start();

                        // شمارش شلیک قلق:
                        warmupShots++;
                        // Written straight into the shared shot view, so during warmup it replaces
                        // the match shot text.
                        setWarmupShots.Text = $"شلیک قلق: {warmupShots}";

                        // ذخیره شلیک قلق در دیتابیس
                        var zaldator = new Zaldator
                        {
                            FinTT0 = Math.Round(finTT, 1),
                            FinTT1 = Math.Floor(finTT),
                            XGT0 = XgT,
                            YGT0 = YgT,
                            Date = DateTime.Now.ToString("HH:mm:ss"),
                            Linx0 = LinX[0],
                            Linx1 = LinX[1],
                            Linx2 = LinX[2],
                            Linx3 = LinX[3],
                            Linx4 = LinX[4],
                            Linx5 = LinX[5],
                            Linx6 = LinX[6],
                            Linx7 = LinX[7],
                            Linx8 = LinX[8],
                            Linx9 = LinX[9],
                            Linx10 = LinX[10],
                            Linx11 = LinX[11],
                            Linx12 = LinX[12],
                            Linx13 = LinX[13],
                            Linx14 = LinX[14],
                            Linx15 = LinX[15],
                            Linx16 = LinX[16],
                            Linx17 = LinX[17],
                            Linx18 = LinX[18],
                            Linx19 = LinX[19],
                            Linx20 = LinX[20],
                            Linx21 = LinX[21],
                            Linx22 = LinX[22],
                            Linx23 = LinX[23],
                            Linx24 = LinX[24],
                            Linx25 = LinX[25],
                            Linx26 = LinX[26],
                            Linx27 = LinX[27],
                            Linx28 = LinX[28],
                            Linx29 = LinX[29],
                            Linx30 = LinX[30],
                            Linx31 = LinX[31],
                            Linx32 = LinX[32],
                            Linx33 = LinX[33],
                            Linx34 = LinX[34],
                            Linx35 = LinX[35],
                            Linx36 = LinX[36],
                            Linx37 = LinX[37],
                            Linx38 = LinX[38],
                            Linx39 = LinX[39],
                            Linx40 = LinX[40],
                            Linx41 = LinX[41],
                            Linx42 = LinX[42],
                            Linx43 = LinX[43],
                            Linx44 = LinX[44],
                            Linx45 = LinX[45],
                            Linx46 = LinX[46],
                            Linx47 = LinX[47],
                            Linx48 = LinX[48],
                            Linx49 = LinX[49],
                            Linx50 = LinX[50],
                            Linx51 = LinX[51],
                            Linx52 = LinX[52],
                            Linx53 = LinX[53],
                            Linx54 = LinX[54],
                            Linx55 = LinX[55],
                            Linx56 = LinX[56],
                            Linx57 = LinX[57],
                            Linx58 = LinX[58],
                            Linx59 = LinX[59],
                            Linx60 = LinX[60],
                            Linx61 = LinX[61],
                            Linx62 = LinX[62],
                            Linx63 = LinX[63],
                            Linx64 = LinX[64],
                            Linx65 = LinX[65],
                            Linx66 = LinX[66],
                            Linx67 = LinX[67],
                            Linx68 = LinX[68],
                            Linx69 = LinX[69],
                            Linx70 = LinX[70],
                            Linx71 = LinX[71],
                            Linx72 = LinX[72],
                            Linx73 = LinX[73],
                            Linx74 = LinX[74],
                            Linx75 = LinX[75],
                            Linx76 = LinX[76],
                            Linx77 = LinX[77],
                            Linx78 = LinX[78],
                            Linx79 = LinX[79],
                            Linx80 = LinX[80],
                            Linx81 = LinX[81],
                            Linx82 = LinX[82],
                            Linx83 = LinX[83],
                            Linx84 = LinX[84],
                            Linx85 = LinX[85],
                            Linx86 = LinX[86],
                            Linx87 = LinX[87],
                            Linx88 = LinX[88],
                            Linx89 = LinX[89],
                            Linx90 = LinX[90],
                            Linx91 = LinX[91],
                            Linx92 = LinX[92],
                            Linx93 = LinX[93],
                            Linx94 = LinX[94],
                            Linx95 = LinX[95],
                            Linx96 = LinX[96],
                            Linx97 = LinX[97],
                            Linx98 = LinX[98],
                            Linx99 = LinX[99],
                            Liny0 = LinY[0],
                            Liny1 = LinY[1],
                            Liny2 = LinY[2],
                            Liny3 = LinY[3],
                            Liny4 = LinY[4],
                            Liny5 = LinY[5],
                            Liny6 = LinY[6],
                            Liny7 = LinY[7],
                            Liny8 = LinY[8],
                            Liny9 = LinY[9],
                            Liny10 = LinY[10],
                            Liny11 = LinY[11],
                            Liny12 = LinY[12],
                            Liny13 = LinY[13],
                            Liny14 = LinY[14],
                            Liny15 = LinY[15],
                            Liny16 = LinY[16],
                            Liny17 = LinY[17],
                            Liny18 = LinY[18],
                            Liny19 = LinY[19],
                            Liny20 = LinY[20],
                            Liny21 = LinY[21],
                            Liny22 = LinY[22],
                            Liny23 = LinY[23],
                            Liny24 = LinY[24],
                            Liny25 = LinY[25],
                            Liny26 = LinY[26],
                            Liny27 = LinY[27],
                            Liny28 = LinY[28],
                            Liny29 = LinY[29],
                            Liny30 = LinY[30],
                            Liny31 = LinY[31],
                            Liny32 = LinY[32],
                            Liny33 = LinY[33],
                            Liny34 = LinY[34],
                            Liny35 = LinY[35],
                            Liny36 = LinY[36],
                            Liny37 = LinY[37],
                            Liny38 = LinY[38],
                            Liny39 = LinY[39],
                            Liny40 = LinY[40],
                            Liny41 = LinY[41],
                            Liny42 = LinY[42],
                            Liny43 = LinY[43],
                            Liny44 = LinY[44],
                            Liny45 = LinY[45],
                            Liny46 = LinY[46],
                            Liny47 = LinY[47],
                            Liny48 = LinY[48],
                            Liny49 = LinY[49],
                            Liny50 = LinY[50],
                            Liny51 = LinY[51],
                            Liny52 = LinY[52],
                            Liny53 = LinY[53],
                            Liny54 = LinY[54],
                            Liny55 = LinY[55],
                            Liny56 = LinY[56],
                            Liny57 = LinY[57],
                            Liny58 = LinY[58],
                            Liny59 = LinY[59],
                            Liny60 = LinY[60],
                            Liny61 = LinY[61],
                            Liny62 = LinY[62],
                            Liny63 = LinY[63],
                            Liny64 = LinY[64],
                            Liny65 = LinY[65],
                            Liny66 = LinY[66],
                            Liny67 = LinY[67],
                            Liny68 = LinY[68],
                            Liny69 = LinY[69],
                            Liny70 = LinY[70],
                            Liny71 = LinY[71],
                            Liny72 = LinY[72],
                            Liny73 = LinY[73],
                            Liny74 = LinY[74],
                            Liny75 = LinY[75],
                            Liny76 = LinY[76],
                            Liny77 = LinY[77],
                            Liny78 = LinY[78],
                            Liny79 = LinY[79],
                            Liny80 = LinY[80],
                            Liny81 = LinY[81],
                            Liny82 = LinY[82],
                            Liny83 = LinY[83],
                            Liny84 = LinY[84],
                            Liny85 = LinY[85],
                            Liny86 = LinY[86],
                            Liny87 = LinY[87],
                            Liny88 = LinY[88],
                            Liny89 = LinY[89],
                            Liny90 = LinY[90],
                            Liny91 = LinY[91],
                            Liny92 = LinY[92],
                            Liny93 = LinY[93],
                            Liny94 = LinY[94],
                            Liny95 = LinY[95],
                            Liny96 = LinY[96],
                            Liny97 = LinY[97],
                            Liny98 = LinY[98],
                            Liny99 = LinY[99],
                            ShotType = 1,      // <---- به عنوان قلق ذخیره شود
                        };
                        // The row is stored before LoadData, so the refreshed list includes it.
                        // LoadData's ShotType filter keeps warmup rows out of the totals.
                        db.insertIntoTable(zaldator);
                        LoadData();
                    }
                }
                else if (shotNumber != TrN)
                {
                    // A match shot uses the same position and score rule as a warmup shot.
                    if (P1 != 1023 && P3 != 1023)
                    {
                        XgT = Xg + 15.0;
                        YgT = Yg + 15.0;
                    }
                    else
                    {
                        XgT = 0.0;
                        YgT = 0.0;
                    }
                    finTT = Amtyaz;
                    TrN = shotNumber;
                    chektime = 1;
                    redX99 = LinX[99];
                    redY99 = LinY[99];
                    redXgT = XgT;
                    redYgT = YgT;

                    _player.Start();

                    // The row keeps the score rounded to one decimal and floored, the hit, the
                    // local time of day, and the 100-point trace as it stood before this packet's
                    // point is appended. For example, finTT 9.37 is stored as FinTT0 9.4 and
                    // FinTT1 9.
                    var zaldator = new Zaldator
                    {
                        FinTT0 = Math.Round(finTT, 1),
                        FinTT1 = Math.Floor(finTT),
                        XGT0 = XgT,
                        YGT0 = YgT,
                        Date = DateTime.Now.ToString("HH:mm:ss"),
                        Linx0 = LinX[0],
                        Linx1 = LinX[1],
                        Linx2 = LinX[2],
                        Linx3 = LinX[3],
                        Linx4 = LinX[4],
                        Linx5 = LinX[5],
                        Linx6 = LinX[6],
                        Linx7 = LinX[7],
                        Linx8 = LinX[8],
                        Linx9 = LinX[9],
                        Linx10 = LinX[10],
                        Linx11 = LinX[11],
                        Linx12 = LinX[12],
                        Linx13 = LinX[13],
                        Linx14 = LinX[14],
                        Linx15 = LinX[15],
                        Linx16 = LinX[16],
                        Linx17 = LinX[17],
                        Linx18 = LinX[18],
                        Linx19 = LinX[19],
                        Linx20 = LinX[20],
                        Linx21 = LinX[21],
                        Linx22 = LinX[22],
                        Linx23 = LinX[23],
                        Linx24 = LinX[24],
                        Linx25 = LinX[25],
                        Linx26 = LinX[26],
                        Linx27 = LinX[27],
                        Linx28 = LinX[28],
                        Linx29 = LinX[29],
                        Linx30 = LinX[30],
                        Linx31 = LinX[31],
                        Linx32 = LinX[32],
                        Linx33 = LinX[33],
                        Linx34 = LinX[34],
                        Linx35 = LinX[35],
                        Linx36 = LinX[36],
                        Linx37 = LinX[37],
                        Linx38 = LinX[38],
                        Linx39 = LinX[39],
                        Linx40 = LinX[40],
                        Linx41 = LinX[41],
                        Linx42 = LinX[42],
                        Linx43 = LinX[43],
                        Linx44 = LinX[44],
                        Linx45 = LinX[45],
                        Linx46 = LinX[46],
                        Linx47 = LinX[47],
                        Linx48 = LinX[48],
                        Linx49 = LinX[49],
                        Linx50 = LinX[50],
                        Linx51 = LinX[51],
                        Linx52 = LinX[52],
                        Linx53 = LinX[53],
                        Linx54 = LinX[54],
                        Linx55 = LinX[55],
                        Linx56 = LinX[56],
                        Linx57 = LinX[57],
                        Linx58 = LinX[58],
                        Linx59 = LinX[59],
                        Linx60 = LinX[60],
                        Linx61 = LinX[61],
                        Linx62 = LinX[62],
                        Linx63 = LinX[63],
                        Linx64 = LinX[64],
                        Linx65 = LinX[65],
                        Linx66 = LinX[66],
                        Linx67 = LinX[67],
                        Linx68 = LinX[68],
                        Linx69 = LinX[69],
                        Linx70 = LinX[70],
                        Linx71 = LinX[71],
                        Linx72 = LinX[72],
                        Linx73 = LinX[73],
                        Linx74 = LinX[74],
                        Linx75 = LinX[75],
                        Linx76 = LinX[76],
                        Linx77 = LinX[77],
                        Linx78 = LinX[78],
                        Linx79 = LinX[79],
                        Linx80 = LinX[80],
                        Linx81 = LinX[81],
                        Linx82 = LinX[82],
                        Linx83 = LinX[83],
                        Linx84 = LinX[84],
                        Linx85 = LinX[85],
                        Linx86 = LinX[86],
                        Linx87 = LinX[87],
                        Linx88 = LinX[88],
                        Linx89 = LinX[89],
                        Linx90 = LinX[90],
                        Linx91 = LinX[91],
                        Linx92 = LinX[92],
                        Linx93 = LinX[93],
                        Linx94 = LinX[94],
                        Linx95 = LinX[95],
                        Linx96 = LinX[96],
                        Linx97 = LinX[97],
                        Linx98 = LinX[98],
                        Linx99 = LinX[99],
                        Liny0 = LinY[0],
                        Liny1 = LinY[1],
                        Liny2 = LinY[2],
                        Liny3 = LinY[3],
                        Liny4 = LinY[4],
                        Liny5 = LinY[5],
                        Liny6 = LinY[6],
                        Liny7 = LinY[7],
                        Liny8 = LinY[8],
                        Liny9 = LinY[9],
                        Liny10 = LinY[10],
                        Liny11 = LinY[11],
                        Liny12 = LinY[12],
                        Liny13 = LinY[13],
                        Liny14 = LinY[14],
                        Liny15 = LinY[15],
                        Liny16 = LinY[16],
                        Liny17 = LinY[17],
                        Liny18 = LinY[18],
                        Liny19 = LinY[19],
                        Liny20 = LinY[20],
                        Liny21 = LinY[21],
                        Liny22 = LinY[22],
                        Liny23 = LinY[23],
                        Liny24 = LinY[24],
                        Liny25 = LinY[25],
                        Liny26 = LinY[26],
                        Liny27 = LinY[27],
                        Liny28 = LinY[28],
                        Liny29 = LinY[29],
                        Liny30 = LinY[30],
                        Liny31 = LinY[31],
                        Liny32 = LinY[32],
                        Liny33 = LinY[33],
                        Liny34 = LinY[34],
                        Liny35 = LinY[35],
                        Liny36 = LinY[36],
                        Liny37 = LinY[37],
                        Liny38 = LinY[38],
                        Liny39 = LinY[39],
                        Liny40 = LinY[40],
                        Liny41 = LinY[41],
                        Liny42 = LinY[42],
                        Liny43 = LinY[43],
                        Liny44 = LinY[44],
                        Liny45 = LinY[45],
                        Liny46 = LinY[46],
                        Liny47 = LinY[47],
                        Liny48 = LinY[48],
                        Liny49 = LinY[49],
                        Liny50 = LinY[50],
                        Liny51 = LinY[51],
                        Liny52 = LinY[52],
                        Liny53 = LinY[53],
                        Liny54 = LinY[54],
                        Liny55 = LinY[55],
                        Liny56 = LinY[56],
                        Liny57 = LinY[57],
                        Liny58 = LinY[58],
                        Liny59 = LinY[59],
                        Liny60 = LinY[60],
                        Liny61 = LinY[61],
                        Liny62 = LinY[62],
                        Liny63 = LinY[63],
                        Liny64 = LinY[64],
                        Liny65 = LinY[65],
                        Liny66 = LinY[66],
                        Liny67 = LinY[67],
                        Liny68 = LinY[68],
                        Liny69 = LinY[69],
                        Liny70 = LinY[70],
                        Liny71 = LinY[71],
                        Liny72 = LinY[72],
                        Liny73 = LinY[73],
                        Liny74 = LinY[74],
                        Liny75 = LinY[75],
                        Liny76 = LinY[76],
                        Liny77 = LinY[77],
                        Liny78 = LinY[78],
                        Liny79 = LinY[79],
                        Liny80 = LinY[80],
                        Liny81 = LinY[81],
                        Liny82 = LinY[82],
                        Liny83 = LinY[83],
                        Liny84 = LinY[84],
                        Liny85 = LinY[85],
                        Liny86 = LinY[86],
                        Liny87 = LinY[87],
                        Liny88 = LinY[88],
                        Liny89 = LinY[89],
                        Liny90 = LinY[90],
                        Liny91 = LinY[91],
                        Liny92 = LinY[92],
                        Liny93 = LinY[93],
                        Liny94 = LinY[94],
                        Liny95 = LinY[95],
                        Liny96 = LinY[96],
                        Liny97 = LinY[97],
                        Liny98 = LinY[98],
                        Liny99 = LinY[99],
                        ShotType = 0,
                    };
                    // The order is insert, reload, then count. OnShotFired runs last, so the limit
                    // dialog appears after the row and the list are updated.
                    db.insertIntoTable(zaldator);
                    LoadData();
                    OnShotFired();
                } //end if not equal

                // Runs at most once per packet, because its body sets Xll/Yll to X1/Y1 and makes
                // the first condition false. It appends a point only when the sensor pair has
                // moved and neither plot coordinate of the hit is zero.
                while ((X1 != Xll ||
                       Y1 != Yll) &&
                            (Xg != 0 &&
                            Yg != 0))
                {
                    // Stored with the same +15 shift as XgT/YgT, so the trace and the hit share
                    // one frame.
                    LinX[index] = Xg + 15;
                    LinY[index] = Yg + 15;
                    // index climbs to 99 and stays there.
                    if (index < 99)
                    {
                        index = index + 1;
                    }
                    Xll = X1;
                    Yll = Y1;

                    // Shifts every point one slot left once index reaches 99. The first time, this
                    // runs right after slot 98 is written. After that, each new point is written
                    // to slot 99 and the shift copies it into slot 98, so slots 98 and 99 both
                    // hold the newest point and the oldest drops out of slot 0.
                    if (index == 99)
                    {
                        LinX[0] = LinX[1];
                        LinY[0] = LinY[1];
                        LinX[1] = LinX[2];
                        LinY[1] = LinY[2];
                        LinX[2] = LinX[3];
                        LinY[2] = LinY[3];
                        LinX[3] = LinX[4];
                        LinY[3] = LinY[4];
                        LinX[4] = LinX[5];
                        LinY[4] = LinY[5];
                        LinX[5] = LinX[6];
                        LinY[5] = LinY[6];
                        LinX[6] = LinX[7];
                        LinY[6] = LinY[7];
                        LinX[7] = LinX[8];
                        LinY[7] = LinY[8];
                        LinX[8] = LinX[9];
                        LinY[8] = LinY[9];
                        LinX[9] = LinX[10];
                        LinY[9] = LinY[10];

                        LinX[10] = LinX[11];
                        LinY[10] = LinY[11];
                        LinX[11] = LinX[12];
                        LinY[11] = LinY[12];
                        LinX[12] = LinX[13];
                        LinY[12] = LinY[13];
                        LinX[13] = LinX[14];
                        LinY[13] = LinY[14];
                        LinX[14] = LinX[15];
                        LinY[14] = LinY[15];
                        LinX[15] = LinX[16];
                        LinY[15] = LinY[16];
                        LinX[16] = LinX[17];
                        LinY[16] = LinY[17];
                        LinX[17] = LinX[18];
                        LinY[17] = LinY[18];
                        LinX[18] = LinX[19];
                        LinY[18] = LinY[19];
                        LinX[19] = LinX[20];
                        LinY[19] = LinY[20];
                        LinX[20] = LinX[21];
                        LinY[20] = LinY[21];
                        LinX[21] = LinX[22];
                        LinY[21] = LinY[22];
                        LinX[22] = LinX[23];
                        LinY[22] = LinY[23];
                        LinX[23] = LinX[24];
                        LinY[23] = LinY[24];
                        LinX[24] = LinX[25];
                        LinY[24] = LinY[25];
                        LinX[25] = LinX[26];
                        LinY[25] = LinY[26];
                        LinX[26] = LinX[27];
                        LinY[26] = LinY[27];
                        LinX[27] = LinX[28];
                        LinY[27] = LinY[28];
                        LinX[28] = LinX[29];
                        LinY[28] = LinY[29];
                        LinX[29] = LinX[30];
                        LinY[29] = LinY[30];
                        LinX[30] = LinX[31];
                        LinY[30] = LinY[31];
                        LinX[31] = LinX[32];
                        LinY[31] = LinY[32];
                        LinX[32] = LinX[33];
                        LinY[32] = LinY[33];
                        LinX[33] = LinX[34];
                        LinY[33] = LinY[34];
                        LinX[34] = LinX[35];
                        LinY[34] = LinY[35];
                        LinX[35] = LinX[36];
                        LinY[35] = LinY[36];
                        LinX[36] = LinX[37];
                        LinY[36] = LinY[37];
                        LinX[37] = LinX[38];
                        LinY[37] = LinY[38];
                        LinX[38] = LinX[39];
                        LinY[38] = LinY[39];
                        LinX[39] = LinX[40];
                        LinY[39] = LinY[40];
                        LinX[40] = LinX[41];
                        LinY[40] = LinY[41];
                        LinX[41] = LinX[42];
                        LinY[41] = LinY[42];
                        LinX[42] = LinX[43];
                        LinY[42] = LinY[43];
                        LinX[43] = LinX[44];
                        LinY[43] = LinY[44];
                        LinX[44] = LinX[45];
                        LinY[44] = LinY[45];
                        LinX[45] = LinX[46];
                        LinY[45] = LinY[46];
                        LinX[46] = LinX[47];
                        LinY[46] = LinY[47];
                        LinX[47] = LinX[48];
                        LinY[47] = LinY[48];
                        LinX[48] = LinX[49];
                        LinY[48] = LinY[49];
                        LinX[49] = LinX[50];
                        LinY[49] = LinY[50];

                        LinX[50] = LinX[51];
                        LinY[50] = LinY[51];
                        LinX[51] = LinX[52];
                        LinY[51] = LinY[52];
                        LinX[52] = LinX[53];
                        LinY[52] = LinY[53];
                        LinX[53] = LinX[54];
                        LinY[53] = LinY[54];
                        LinX[54] = LinX[55];
                        LinY[54] = LinY[55];
                        LinX[55] = LinX[56];
                        LinY[55] = LinY[56];
                        LinX[56] = LinX[57];
                        LinY[56] = LinY[57];
                        LinX[57] = LinX[58];
                        LinY[57] = LinY[58];
                        LinX[58] = LinX[59];
                        LinY[58] = LinY[59];
                        LinX[59] = LinX[60];
                        LinY[59] = LinY[60];
                        LinX[60] = LinX[61];
                        LinY[60] = LinY[61];
                        LinX[61] = LinX[62];
                        LinY[61] = LinY[62];
                        LinX[62] = LinX[63];
                        LinY[62] = LinY[63];
                        LinX[63] = LinX[64];
                        LinY[63] = LinY[64];
                        LinX[64] = LinX[65];
                        LinY[64] = LinY[65];
                        LinX[65] = LinX[66];
                        LinY[65] = LinY[66];
                        LinX[66] = LinX[67];
                        LinY[66] = LinY[67];
                        LinX[67] = LinX[68];
                        LinY[67] = LinY[68];
                        LinX[68] = LinX[69];
                        LinY[68] = LinY[69];
                        LinX[69] = LinX[70];
                        LinY[69] = LinY[70];
                        LinX[70] = LinX[71];
                        LinY[70] = LinY[71];
                        LinX[71] = LinX[72];
                        LinY[71] = LinY[72];
                        LinX[72] = LinX[73];
                        LinY[72] = LinY[73];
                        LinX[73] = LinX[74];
                        LinY[73] = LinY[74];
                        LinX[74] = LinX[75];
                        LinY[74] = LinY[75];
                        LinX[75] = LinX[76];
                        LinY[75] = LinY[76];
                        LinX[76] = LinX[77];
                        LinY[76] = LinY[77];
                        LinX[77] = LinX[78];
                        LinY[77] = LinY[78];
                        LinX[78] = LinX[79];
                        LinY[78] = LinY[79];
                        LinX[79] = LinX[80];
                        LinY[79] = LinY[80];
                        LinX[80] = LinX[81];
                        LinY[80] = LinY[81];
                        LinX[81] = LinX[82];
                        LinY[81] = LinY[82];
                        LinX[82] = LinX[83];
                        LinY[82] = LinY[83];
                        LinX[83] = LinX[84];
                        LinY[83] = LinY[84];
                        LinX[84] = LinX[85];
                        LinY[84] = LinY[85];
                        LinX[85] = LinX[86];
                        LinY[85] = LinY[86];
                        LinX[86] = LinX[87];
                        LinY[86] = LinY[87];
                        LinX[87] = LinX[88];
                        LinY[87] = LinY[88];
                        LinX[88] = LinX[89];
                        LinY[88] = LinY[89];
                        LinX[89] = LinX[90];
                        LinY[89] = LinY[90];
                        LinX[90] = LinX[91];
                        LinY[90] = LinY[91];

                        LinX[91] = LinX[92];
                        LinY[91] = LinY[92];
                        LinX[92] = LinX[93];
                        LinY[92] = LinY[93];
                        LinX[93] = LinX[94];
                        LinY[93] = LinY[94];
                        LinX[94] = LinX[95];
                        LinY[94] = LinY[95];
                        LinX[95] = LinX[96];
                        LinY[95] = LinY[96];
                        LinX[96] = LinX[97];
                        LinY[96] = LinY[97];
                        LinX[97] = LinX[98];
                        LinY[97] = LinY[98];
                        LinX[98] = LinX[99];
                        LinY[98] = LinY[99];
                    }//end if inex=99
                } // endwhile

                // While a replay or summary runs, the trace and fields still update, but the view
                // keeps the animating model.
                var view = FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.plotView);
                if (!blockPlotUpdate)
                {
                    view.Model = CreatePlotModel();
                }
            }); //End RunOnUiThread
        }
        /// <summary>
        /// Builds the live view from shared fields only. The axes come from the zoom bounds. A
        /// violet line runs through trace slots 0 to 4 and a green line through 4 to 99, with slot
        /// 4 shared so the two join. A red two-point segment runs from the trace end to the hit,
        /// and the pink hit marker carries its score one unit below. Every call builds a new model,
        /// so callers must assign it to the view.
        /// </summary>
        private OxyPlot.PlotModel CreatePlotModel()
        {
            // ایجاد پلاست جدید
            var plotModel = new OxyPlot.PlotModel();
            plotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Bottom,
                Maximum = Xaxel0,
                Minimum = Xaxel1,
                IsZoomEnabled = false,
                IsAxisVisible = false,
                IsPanEnabled = false
            });
            plotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Left,
                Maximum = yaxel0,
                Minimum = yaxel1,
                IsZoomEnabled = false,
                IsAxisVisible = false,
                IsPanEnabled = false
            });
            // Trace markers are clandr / 4.2 and lines clandr / 2; at step 1 these are about 3.45
            // and 7.25.
            ser2 = clandr / 4.2;
            ser3 = clandr / 2.0;
            var by1Series = new OxyPlot.Series.LineSeries()
            {
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.Pink,
                MarkerSize = clandr,
                MarkerStroke = OxyColors.Red,
                LineStyle = OxyPlot.LineStyle.None
            };
            var by2Series = new OxyPlot.Series.LineSeries()
            {
                Color = OxyPlot.OxyColors.Green,
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.Green,
                MarkerSize = ser2,
                MarkerStroke = OxyColors.Green,
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = ser3
            };
            var by3Series = new OxyPlot.Series.LineSeries()
            {
                Color = OxyPlot.OxyColors.BlueViolet,
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.BlueViolet,
                MarkerSize = ser2,
                MarkerStroke = OxyColors.BlueViolet,
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = ser3
            };
            var by4Series = new OxyPlot.Series.LineSeries()
            {
                Color = OxyPlot.OxyColors.Red,
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.Red,
                MarkerSize = ser2,
                MarkerStroke = OxyColors.Red,
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = ser3
            };

            // finTT is formatted with one decimal, so a top score shows 10.9 and a miss shows 0.0.
            var annotation = new OxyPlot.Annotations.TextAnnotation
            {
                Text = finTT.ToString("0.0"),
                TextPosition = new DataPoint(XgT, YgT - 1),
                FontSize = fontsize,
                StrokeThickness = 0,
                Stroke = OxyColors.Transparent
            };
            by3Series.Points.Add(new DataPoint(LinX[0], LinY[0]));
            by3Series.Points.Add(new DataPoint(LinX[1], LinY[1]));
            by3Series.Points.Add(new DataPoint(LinX[2], LinY[2]));
            by3Series.Points.Add(new DataPoint(LinX[3], LinY[3]));
            by3Series.Points.Add(new DataPoint(LinX[4], LinY[4]));
            by2Series.Points.Add(new DataPoint(LinX[4], LinY[4]));
            by2Series.Points.Add(new DataPoint(LinX[5], LinY[5]));
            by2Series.Points.Add(new DataPoint(LinX[6], LinY[6]));
            by2Series.Points.Add(new DataPoint(LinX[7], LinY[7]));
            by2Series.Points.Add(new DataPoint(LinX[8], LinY[8]));
            by2Series.Points.Add(new DataPoint(LinX[9], LinY[9]));
            by2Series.Points.Add(new DataPoint(LinX[10], LinY[10]));
            by2Series.Points.Add(new DataPoint(LinX[11], LinY[11]));
            by2Series.Points.Add(new DataPoint(LinX[12], LinY[12]));
            by2Series.Points.Add(new DataPoint(LinX[13], LinY[13]));
            by2Series.Points.Add(new DataPoint(LinX[14], LinY[14]));
            by2Series.Points.Add(new DataPoint(LinX[15], LinY[15]));
            by2Series.Points.Add(new DataPoint(LinX[16], LinY[16]));
            by2Series.Points.Add(new DataPoint(LinX[17], LinY[17]));
            by2Series.Points.Add(new DataPoint(LinX[18], LinY[18]));
            by2Series.Points.Add(new DataPoint(LinX[19], LinY[19]));
            by2Series.Points.Add(new DataPoint(LinX[20], LinY[20]));
            by2Series.Points.Add(new DataPoint(LinX[21], LinY[21]));
            by2Series.Points.Add(new DataPoint(LinX[22], LinY[22]));
            by2Series.Points.Add(new DataPoint(LinX[23], LinY[23]));
            by2Series.Points.Add(new DataPoint(LinX[24], LinY[24]));
            by2Series.Points.Add(new DataPoint(LinX[25], LinY[25]));
            by2Series.Points.Add(new DataPoint(LinX[26], LinY[26]));
            by2Series.Points.Add(new DataPoint(LinX[27], LinY[27]));
            by2Series.Points.Add(new DataPoint(LinX[28], LinY[28]));
            by2Series.Points.Add(new DataPoint(LinX[29], LinY[29]));
            by2Series.Points.Add(new DataPoint(LinX[30], LinY[30]));
            by2Series.Points.Add(new DataPoint(LinX[31], LinY[31]));
            by2Series.Points.Add(new DataPoint(LinX[32], LinY[32]));
            by2Series.Points.Add(new DataPoint(LinX[33], LinY[33]));
            by2Series.Points.Add(new DataPoint(LinX[34], LinY[34]));
            by2Series.Points.Add(new DataPoint(LinX[35], LinY[35]));
            by2Series.Points.Add(new DataPoint(LinX[36], LinY[36]));
            by2Series.Points.Add(new DataPoint(LinX[37], LinY[37]));
            by2Series.Points.Add(new DataPoint(LinX[38], LinY[38]));
            by2Series.Points.Add(new DataPoint(LinX[39], LinY[39]));
            by2Series.Points.Add(new DataPoint(LinX[40], LinY[40]));
            by2Series.Points.Add(new DataPoint(LinX[41], LinY[41]));
            by2Series.Points.Add(new DataPoint(LinX[42], LinY[42]));
            by2Series.Points.Add(new DataPoint(LinX[43], LinY[43]));
            by2Series.Points.Add(new DataPoint(LinX[44], LinY[44]));
            by2Series.Points.Add(new DataPoint(LinX[45], LinY[45]));
            by2Series.Points.Add(new DataPoint(LinX[46], LinY[46]));
            by2Series.Points.Add(new DataPoint(LinX[47], LinY[47]));
            by2Series.Points.Add(new DataPoint(LinX[48], LinY[48]));
            by2Series.Points.Add(new DataPoint(LinX[49], LinY[49]));
            by2Series.Points.Add(new DataPoint(LinX[50], LinY[50]));
            by2Series.Points.Add(new DataPoint(LinX[51], LinY[51]));
            by2Series.Points.Add(new DataPoint(LinX[52], LinY[52]));
            by2Series.Points.Add(new DataPoint(LinX[53], LinY[53]));
            by2Series.Points.Add(new DataPoint(LinX[54], LinY[54]));
            by2Series.Points.Add(new DataPoint(LinX[55], LinY[55]));
            by2Series.Points.Add(new DataPoint(LinX[56], LinY[56]));
            by2Series.Points.Add(new DataPoint(LinX[57], LinY[57]));
            by2Series.Points.Add(new DataPoint(LinX[58], LinY[58]));
            by2Series.Points.Add(new DataPoint(LinX[59], LinY[59]));
            by2Series.Points.Add(new DataPoint(LinX[60], LinY[60]));
            by2Series.Points.Add(new DataPoint(LinX[61], LinY[61]));
            by2Series.Points.Add(new DataPoint(LinX[62], LinY[62]));
            by2Series.Points.Add(new DataPoint(LinX[63], LinY[63]));
            by2Series.Points.Add(new DataPoint(LinX[64], LinY[64]));
            by2Series.Points.Add(new DataPoint(LinX[65], LinY[65]));
            by2Series.Points.Add(new DataPoint(LinX[66], LinY[66]));
            by2Series.Points.Add(new DataPoint(LinX[67], LinY[67]));
            by2Series.Points.Add(new DataPoint(LinX[68], LinY[68]));
            by2Series.Points.Add(new DataPoint(LinX[69], LinY[69]));
            by2Series.Points.Add(new DataPoint(LinX[70], LinY[70]));
            by2Series.Points.Add(new DataPoint(LinX[71], LinY[71]));
            by2Series.Points.Add(new DataPoint(LinX[72], LinY[72]));
            by2Series.Points.Add(new DataPoint(LinX[73], LinY[73]));
            by2Series.Points.Add(new DataPoint(LinX[74], LinY[74]));
            by2Series.Points.Add(new DataPoint(LinX[75], LinY[75]));
            by2Series.Points.Add(new DataPoint(LinX[76], LinY[76]));
            by2Series.Points.Add(new DataPoint(LinX[77], LinY[77]));
            by2Series.Points.Add(new DataPoint(LinX[78], LinY[78]));
            by2Series.Points.Add(new DataPoint(LinX[79], LinY[79]));
            by2Series.Points.Add(new DataPoint(LinX[80], LinY[80]));
            by2Series.Points.Add(new DataPoint(LinX[81], LinY[81]));
            by2Series.Points.Add(new DataPoint(LinX[82], LinY[82]));
            by2Series.Points.Add(new DataPoint(LinX[83], LinY[83]));
            by2Series.Points.Add(new DataPoint(LinX[84], LinY[84]));
            by2Series.Points.Add(new DataPoint(LinX[85], LinY[85]));
            by2Series.Points.Add(new DataPoint(LinX[86], LinY[86]));
            by2Series.Points.Add(new DataPoint(LinX[87], LinY[87]));
            by2Series.Points.Add(new DataPoint(LinX[88], LinY[88]));
            by2Series.Points.Add(new DataPoint(LinX[89], LinY[89]));
            by2Series.Points.Add(new DataPoint(LinX[90], LinY[90]));
            by2Series.Points.Add(new DataPoint(LinX[91], LinY[91]));
            by2Series.Points.Add(new DataPoint(LinX[92], LinY[92]));
            by2Series.Points.Add(new DataPoint(LinX[93], LinY[93]));
            by2Series.Points.Add(new DataPoint(LinX[94], LinY[94]));
            by2Series.Points.Add(new DataPoint(LinX[95], LinY[95]));
            by2Series.Points.Add(new DataPoint(LinX[96], LinY[96]));
            by2Series.Points.Add(new DataPoint(LinX[97], LinY[97]));
            by2Series.Points.Add(new DataPoint(LinX[98], LinY[98]));
            by2Series.Points.Add(new DataPoint(LinX[99], LinY[99]));


            // Before the first shot, both red ends default to (0, 0).
            by4Series.Points.Add(new DataPoint(redX99, redY99));
            by4Series.Points.Add(new DataPoint(redXgT, redYgT));

            by1Series.Points.Add(new DataPoint(XgT, YgT));

            // The add order sets the series indexes 0 to 3 and the drawing order, so the hit
            // marker is drawn over the lines.
            plotModel.Series.Add(by3Series);
            plotModel.Series.Add(by2Series);
            plotModel.Series.Add(by4Series);
            plotModel.Series.Add(by1Series);

            plotModel.Annotations.Add(annotation);

            return plotModel;
        }
        /// <summary>
        /// Same axes, styles and series order as CreatePlotModel, but the series start empty for
        /// AnimatePlotAsync to fill. The label uses the finTT, XgT and YgT the replay has already
        /// set.
        /// </summary>
        private OxyPlot.PlotModel CreateReplayPlotModel()
        {
            // ایجاد پلاست جدید
            var plotModel = new OxyPlot.PlotModel();
            plotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Bottom,
                Maximum = Xaxel0,
                Minimum = Xaxel1,
                IsZoomEnabled = false,
                IsAxisVisible = false,
                IsPanEnabled = false
            });
            plotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
            {
                Position = OxyPlot.Axes.AxisPosition.Left,
                Maximum = yaxel0,
                Minimum = yaxel1,
                IsZoomEnabled = false,
                IsAxisVisible = false,
                IsPanEnabled = false
            });
            ser2 = clandr / 4.2;
            ser3 = clandr / 2.0;
            var by1Series = new OxyPlot.Series.LineSeries()
            {
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.Pink,
                MarkerSize = clandr,
                MarkerStroke = OxyColors.Red,
                LineStyle = OxyPlot.LineStyle.None
            };
            var by2Series = new OxyPlot.Series.LineSeries()
            {
                Color = OxyPlot.OxyColors.Green,
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.Green,
                MarkerSize = ser2,
                MarkerStroke = OxyColors.Green,
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = ser3
            };
            var by3Series = new OxyPlot.Series.LineSeries()
            {
                Color = OxyPlot.OxyColors.BlueViolet,
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.BlueViolet,
                MarkerSize = ser2,
                MarkerStroke = OxyColors.BlueViolet,
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = ser3
            };
            var by4Series = new OxyPlot.Series.LineSeries()
            {
                Color = OxyPlot.OxyColors.Red,
                MarkerType = OxyPlot.MarkerType.Circle,
                MarkerFill = OxyColors.Red,
                MarkerSize = ser2,
                MarkerStroke = OxyColors.Red,
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = ser3
            };
            var annotation = new OxyPlot.Annotations.TextAnnotation
            {
                Text = finTT.ToString("0.0"),
                TextPosition = new DataPoint(XgT, YgT - 1),
                FontSize = fontsize,
                StrokeThickness = 0,
                Stroke = OxyColors.Transparent
            };
            // The replay handler casts Series[0..3] in this order, so adding or reordering series
            // here changes which line it animates.
            plotModel.Series.Add(by3Series);
            plotModel.Series.Add(by2Series);
            plotModel.Series.Add(by4Series);
            plotModel.Series.Add(by1Series);

            plotModel.Annotations.Add(annotation);

            return plotModel;
        }

        /// <summary>
        /// The parameter order is series0, series2, series3, series1. With the replay's positional
        /// arguments, series0 gets the violet line, series2 the green, series3 the red and series1
        /// the pink marker. Points are added one per step, with an invalidation and a delay each
        /// time: 6 start points, 95 trace points, two red ends and the hit make 104 steps, about
        /// 2.1 s at 20 ms.
        /// </summary>
        private async Task AnimatePlotAsync(OxyPlot.Xamarin.Android.PlotView view, OxyPlot.Series.LineSeries series0, OxyPlot.Series.LineSeries series2, OxyPlot.Series.LineSeries series3, OxyPlot.Series.LineSeries series1, double[] LinX, double[] LinY, double XgT, double YgT, int delay = 20)
        {
            // Slots 0 to 5 go to the violet line and slot 5 also starts the green one, so the two
            // segments meet; the live plot splits at slot 4 instead.
            for (int i = 0; i < 6; i++)
            {
                series0.Points.Add(new OxyPlot.DataPoint(LinX[i], LinY[i])); // افزودن یک نقطه جدید
                view.Model.InvalidatePlot(true); // به‌روزرسانی پلات
                await Task.Delay(delay); // تاخیر قبل از رفتن به مرحله بعدی
            }
            for (int i = 5; i < 100; i++)
            {
                series2.Points.Add(new OxyPlot.DataPoint(LinX[i], LinY[i])); // افزودن یک نقطه جدید
                view.Model.InvalidatePlot(true); // به‌روزرسانی پلات
                await Task.Delay(delay); // تاخیر قبل از رفتن به مرحله بعدی
            }
            // اضافه کردن نقطه‌های دیگر
            series3.Points.Add(new OxyPlot.DataPoint(LinX[99], LinY[99]));
            view.Model.InvalidatePlot(true);
            await Task.Delay(delay);

            // The red segment ends at the hit, and the marker is then drawn on top.
            series3.Points.Add(new OxyPlot.DataPoint(XgT, YgT));
            view.Model.InvalidatePlot(true);
            await Task.Delay(delay);

            series1.Points.Add(new OxyPlot.DataPoint(XgT, YgT));
            view.Model.InvalidatePlot(true);
            await Task.Delay(delay);
        }
        /// <summary>
        /// Stops the clock, frees the sound and closes and disposes MainActivity.MySocket before
        /// leaving, which ends the stream the reader was reading.
        /// </summary>
        [Obsolete]
        public override void OnBackPressed()
        {
            timer.Stop();
            _player.Release();
            MainActivity.MySocket.Close();
            MainActivity.MySocket.Dispose();
            base.OnBackPressed();
        }

        void BtnSend_Click(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
