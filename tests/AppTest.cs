using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ElectroTarget.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElectroTarget.Tests
{
    // One of the four shooting screens: its launcher button and the ids of the views the tests read.
    public class Screen
    {
        public string Activity, Shots, Time, Plot, Seek, Fab5, Fab10, List, TW, Total, V, H, Battery;
        public bool Pistol;
        public string[] Faces;

        Screen(string activity, string ids, string faces)
        {
            Activity = activity;
            // StartsWith also matches SendActivity1_V, so both pistol screens count as pistol and
            // read Database1.
            Pistol = activity.StartsWith("SendActivity1");
            // This needs exactly twelve space-separated ids in the order of the fields; fewer
            // throws IndexOutOfRangeException.
            var id = ids.Split(' ');
            (Shots, Time, Plot, Seek, Fab5, Fab10, List, TW, Total, V, H, Battery) =
                (id[0], id[1], id[2], id[3], id[4], id[5], id[6], id[7], id[8], id[9], id[10], id[11]);
            // One drawable for each zoom step, 0 to 4, in seek order.
            Faces = faces.Split(' ');
        }

        // The score of a shot 10 units off centre, and where it is drawn.
        public string Score => Pistol ? "9.8" : "7";
        public string Point => Pistol ? "(110, 100)" : "(50, 40)";

        public static readonly Dictionary<string, Screen> Of = new Dictionary<string, Screen>
        {
            ["btnRifle"] = new Screen("SendActivity", "setshot settime plotViewswitch2 seekzoom fab00 fab11 data_list_view setidtT0 setidtT1 setidtX setidtY setidtBattery", "Round1 Round2 Round3 Round4 Round5"),
            ["btnPistol"] = new Screen("SendActivity1", "setShots setLen plotView seekBarZoom fab fab1 listViewData score1 score txV txH txBBB", "bakphot0 bakphot1 bakphot2 bakphot3 bakphot4"),
            ["btnPistolV"] = new Screen("SendActivity1_V", "setshot settime plotView1 seekb3 fab1 fab2 listView1_Send1_V voltage percent txV Redvalue setB", "plotview3 plotview1 plotview5 plotview7 plotview9"),
            ["btnRifleV"] = new Screen("SendActivity_V", "setshot settime plotView seekBar1 fab1 fab2 listViewData TXT_Duobeh TXT_Total TR1 TR2 TR6", "a10 border_style a20 a30 a40"),
        };

        public static IEnumerable<object[]> All => Of.Keys.Select(button => new object[] { button });
    }

    // Drives the app as the example does, in a data folder of its own.
    public abstract class AppTest
    {
        protected const string NoData = "snackbar: هیچ داده\u200Cای موجود نیست";
        readonly StringWriter output = new StringWriter();
        protected readonly Session session;

        protected AppTest()
        {
            // Globals.adr is static, so each test gets a fresh folder; the assembly turns off
            // parallel tests so that no two tests change it at once.
            Globals.adr = Directory.CreateTempSubdirectory("electrotarget").FullName;
            session = new Session(output);
        }

        protected string Printed
        {
            get { lock (output) return output.ToString(); }
        }

        // Runs the example's commands; returns what they printed.
        protected string Run(params string[] commands)
        {
            // Output is only ever appended, so the text past the old length is what these commands
            // printed.
            int start = Printed.Length;
            foreach (string command in commands)
                session.Run(command);
            return Printed.Substring(start);
        }

        // What `show` prints for view ID: its line and the indented lines under it.
        protected string Block(string id)
        {
            var lines = Run("show").Split('\n').Select(line => line.TrimEnd('\r')).ToList();
            // A view may print as "id: value" or as a bare id line. If no line matches, at is -1
            // and Skip(-1) skips nothing, so the first printed line comes back instead.
            int at = lines.FindIndex(line => line.StartsWith(id + ":") || line == id);
            return string.Join("\n", lines.Skip(at).Take(1).Concat(lines.Skip(at + 1).TakeWhile(line => line.StartsWith("  "))));
        }

        /// <summary>
        /// This drops "id:" from the first line; a view printed as a bare id has nothing after it,
        /// so Substring throws.
        /// </summary>
        protected string Shown(string id) => Block(id).Split('\n')[0].Substring(id.Length + 1).Trim();

        // Opens the screen with these settings (no warmup: its dialog pressed); the target's first packet sets the trigger.
        protected Screen Open(string button, int shotLimit = 60, int minutes = 75, int warmup = 0)
        {
            Run($"type shotLimit {shotLimit}", $"type timeLimitMinutes {minutes}", $"type warmupTimeMinutes {warmup}", "tap " + button);
            // With no warmup the screen still shows its dialog, which must be pressed before shots
            // count.
            if (warmup == 0)
                Run("ok");
            Shoot(1);
            return Screen.Of[button];
        }

        // A packet and its closing D; by default a shot 10 units off centre.
        protected string Shoot(int trigger, string sensors = "410,360,610,360", int h = 10, int battery = 900) =>
            Run($"send {sensors},{trigger},0,{h},{battery},sss", "send D");

        protected static void Eventually(Func<bool> condition)
        {
            // Polls at most 80 times at 100 ms, about 8 s, then checks once more so the failure is
            // reported.
            for (int i = 0; i < 80 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        protected static int[] ShotTypes(Screen screen) => screen.Pistol
            ? new Database1().selectTable().Select(shot => shot.ShotType).ToArray()
            : new Database().selectTable().Select(shot => shot.ShotType).ToArray();
    }
}
