/*
 * Drives the example's Session end to end, as a person and the target would. Each test opens a
 * screen through the launcher, feeds packets with Shoot or send, and reads back what show prints
 * for a view. Theories run once for each screen in Screen.Of, so one expectation must hold under
 * each screen's view ids, with only the score and drawn point differing by screen. Results that
 * appear after a command returns, such as redrawn plots, are polled with Eventually instead of
 * read once.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xunit;

namespace ElectroTarget.Tests
{
    // One test a feature: the launcher, then live scoring, the clock, zoom, the last shots, replay and back on each of the four screens.
    public class FeatureTests : AppTest
    {
        [Fact]
        public void Launcher_opens_a_screen_over_a_live_link_with_its_settings()
        {
            // With no warmup the screen opens a dialog, and "ok" presses it so the match starts.
            Run("type shotLimit 3", "type timeLimitMinutes 2", "type warmupTimeMinutes 0", "tap btnPistol", "ok");
            Assert.Equal("SendActivity1", Run("show").Split('\n')[0].Trim());
            Assert.Equal("شلیک: 0 / 3", Shown("setShots"));
            // The clock may already have ticked, so either 00:02:00 or 00:01:5x passes.
            Assert.Matches("زمان: 00:0[12]:", Shown("setLen"));
            // The database file takes its name from the time key the launcher stored. It lies in
            // the temp folder that AppTest set as Globals.adr.
            Assert.True(File.Exists(Path.Combine(Globals.adr, "Pistol", Preferences.Get("my_time", "") + ".Pistol")));
            // This packet bypasses Shoot. The sixth field, 6, is the one shown as V.
            Run("send 1,2,3,4,5,6,7,900,sss", "send D");
            Assert.Equal("V=6", Shown("txV"));
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Live_scoring_scores_saves_sounds_lists_totals_and_draws_a_shot(string button)
        {
            var screen = Open(button);
            // The trigger moves from Open's 1 to 2, which counts as a new shot and plays a sound.
            Assert.StartsWith("sound: ", Shoot(2));
            Assert.Matches($"^1 rows\n  1 {screen.Score} \\d\\d:\\d\\d:\\d\\d$", Shown(screen.List) + "\n" + Block(screen.List).Split('\n')[1]);
            Assert.Equal("T W=" + screen.Score, Shown(screen.TW));
            Assert.Equal("TOTAL=" + (screen.Pistol ? "9" : "7"), Shown(screen.Total));
            // The plot block holds the series line, then the score annotation at one decimal, such
            // as "7" shown as "7.0".
            Assert.Contains($"1 points, last {screen.Point}\n  {double.Parse(screen.Score):0.0}", Block(screen.Plot));
            // Trigger 2 repeats, so no shot is added and only the readouts change. Battery 800
            // lies in the 790 to 806 band, which gives 40%.
            Run("send 410,360,610,360,2,4,5,800,sss", "send D");
            Assert.Equal(("V=4", "H=5", "Battery=40%"), (Shown(screen.V), Shown(screen.H), Shown(screen.Battery)));
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Clock_ends_the_warmup_then_the_match_at_the_shot_limit(string button)
        {
            var screen = Open(button, shotLimit: 1);
            // The end-of-warmup dialog was pressed by Open.
            Assert.Contains("dialog: پایان زمان قلق: زمان قلق به پایان رسید. مسابقه شروع می\u200Cشود.", Printed);
            Assert.Equal("شلیک: 0 / 1", Shown(screen.Shots));
            Assert.Contains("dialog: پایان مسابقه: تعداد شلیک مجاز به پایان رسید.", Shoot(2));
            Assert.Equal("شلیک: 1 / 1", Shown(screen.Shots));
            // Past the limit, a new trigger neither sounds nor adds a row.
            Assert.DoesNotContain("sound:", Shoot(3));
            Assert.Equal("1 rows", Shown(screen.List));
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Zoom_sets_the_target_face_and_the_axes(string button)
        {
            var screen = Open(button);
            // The x range for each zoom step 0 to 4. The rifle screens keep y equal to x.
            string[] x = screen.Pistol ? new[] { "5.3..195.3", "19.25..181.45", "40..160", "56.1..143.85", "70.2..130" } : new[] { "0..80", "14.5..65.5", "22.5..57.5", "25.5..54.5", "29.75..50.25" };
            string[] y = screen.Pistol ? new[] { "4.6..194.8", "18.75..180.95", "40..160", "56.1..143.85", "70.2..130" } : x;
            for (int step = 0; step <= 4; step++)
            {
                Run($"seek {screen.Seek} {step}");
                Assert.Equal($"{screen.Faces[step]}, x {x[step]}, y {y[step]}", Shown(screen.Plot));
            }
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Summary_shows_the_last_5_and_10_shots_then_the_live_plot(string button)
        {
            var screen = Open(button);
            // Before any shot, both summaries report no data.
            Assert.Contains(NoData, Run("tap " + screen.Fab5));
            Assert.Contains(NoData, Run("tap " + screen.Fab10));
            Shoot(2);
            Shoot(3);
            Assert.Contains("snackbar: نمایش پنج شلیک آخر.", Run("tap " + screen.Fab5));
            // The summary is drawn after the tap returns, so the plot is polled.
            Eventually(() => Block(screen.Plot).EndsWith("  5 points, last (50, 40)\n  0\n  0\n  0\n  2\n  1".Replace("(50, 40)", screen.Point)));
            // The same plot later lists four series.
            Eventually(() => Block(screen.Plot).Split('\n').Count(line => line.Contains(" points")) == 4);
            Assert.Contains("snackbar: نمایش 10 شلیک آخر.", Run("tap " + screen.Fab10));
            Eventually(() => Block(screen.Plot).Contains("  10 points"));
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Replay_draws_a_listed_shot_again(string button)
        {
            var screen = Open(button);
            Shoot(2);
            // With h set to 0 the shot lands at the centre, which scores 10.9.
            Shoot(3, h: 0);
            Assert.EndsWith("  10.9", Block(screen.Plot));
            // Tapping the first row draws only that shot again, with its score.
            Run($"item {screen.List} 0");
            Eventually(() => Block(screen.Plot).EndsWith($"  1 points, last {screen.Point}\n  {double.Parse(screen.Score):0.0}"));
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Back_closes_the_link_and_returns_to_the_launcher(string button)
        {
            Open(button);
            Run("back");
            Assert.Equal("MainActivity", Run("show").Split('\n')[0].Trim());
            // A read that hangs instead of ending fails after 5 s rather than blocking the test.
            session.Link.ReceiveTimeout = 5000;
            // A read of 0 bytes means the app closed its end of the link when its screen was
            // finished.
            Assert.Equal(0, session.Link.GetStream().Read(new byte[1], 0, 1));
            // Back before the warmup's first tick: its dialog must not open on the closed screen.
            Run("tap " + button, "back");
            // Gives the timer time to tick. A dialog on a destroyed screen would throw, and the
            // looper would print "crash:".
            Thread.Sleep(2000);
            Assert.DoesNotContain("crash:", Printed);
        }
    }
}
