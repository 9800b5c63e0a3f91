/*
 * Checks the rules beneath the features: how ReadThread cuts a stream into packets, how shots are
 * scored, the battery bands, warmup shots, time-up and the launcher's refusals. Most theories run
 * on all four screens through the example's Session. The packet test instead feeds ReadThread a
 * scripted stream on the test's own thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Android.App;
using Android.Content;
using Xunit;

namespace ElectroTarget.Tests
{
    // The rules that the features rest on.
    public class RuleTests : AppTest
    {
        [Fact]
        public void ReadThread_joins_a_split_packet_drops_one_without_sss_and_ends_with_the_stream()
        {
            // The last packet's sss comes in one read with its D; then the peer drops the link (a managed IOException).
            var reader = new ReadThread(new Reads("410,360,", "610,360,2,0,10,900,sss", "D", "1,2,3", "D", "5,6,sss", "D", "7,8,", "sssD", null));
            var packets = new List<string>();
            reader.StreamRead += (sender, e) => packets.Add(e.Packet);
            // Run is called directly, not Start, so it returns on this thread once the stream
            // ends.
            reader.Run();
            Assert.Equal(new[] { "410,360,610,360,2,0,10,900,sss", "5,6,sss", "7,8,sss" }, packets);
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Scoring_holds_a_centre_shot_at_10_9_scores_a_lost_sensor_0_and_needs_a_new_trigger(string button)
        {
            var screen = Open(button);
            Assert.Equal("0 rows", Shown(screen.List));
            // A centre shot at 10.9, then a shot with one sensor at 1023 that scores 0. The last
            // Shoot repeats trigger 3, so it adds no row.
            Shoot(2, h: 0);
            Shoot(3, sensors: "1023,360,610,360");
            Shoot(3);
            Assert.Matches(": 2 rows\n  1 10.9 .*\n  2 0 ", Block(screen.List));
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Battery_bands_change_at_their_edges(string button)
        {
            var screen = Open(button);
            // Each edge just under, then on: every value follows one of another band.
            var bands = new[] { (887, 90), (888, 100), (867, 80), (868, 90), (846, 70), (847, 80), (836, 60), (837, 70), (826, 50), (827, 60),
                (806, 40), (807, 50), (789, 30), (790, 40), (779, 20), (780, 30), (764, 10), (765, 20), (749, 0), (750, 10) };
            foreach (var (raw, percent) in bands)
            {
                // Trigger 1 repeats Open's, so no shot is recorded and only the battery readout
                // changes.
                Shoot(1, battery: raw);
                Assert.Equal($"{raw}: Battery={percent}%", $"{raw}: {Shown(screen.Battery)}");
            }
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Warmup_shots_are_saved_as_type_1_outside_the_totals_and_the_shot_count(string button)
        {
            // Warmup is not 0, so Open presses no dialog and the screen starts in warmup.
            var screen = Open(button, shotLimit: 1, warmup: 1);
            Assert.Matches("^زمان قلق: 0[01]:", Shown(screen.Time));
            // The shot limit of 1 is not reached by a warmup shot, so no end dialog opens.
            Assert.DoesNotContain("dialog:", Shoot(2));
            Assert.Equal("شلیک قلق: 1", Shown(screen.Shots));
            // The match database holds the one shot, typed 1.
            Assert.Equal(new[] { 1 }, ShotTypes(screen));
            Assert.Equal(("T W=0", "TOTAL=0", "1 rows"), (Shown(screen.TW), Shown(screen.Total), Shown(screen.List)));
            // Android opens the screen again on the same match: the count still leaves the warmup shot out.
            AndroidHost.Invoke(() => AndroidHost.Top.StartActivity(new Intent(AndroidHost.Top, AndroidHost.Top.GetType()).PutExtra("shotLimit", 1).PutExtra("warmupTimeMinutes", 0)));
            // Presses the dialog for the warmup's end.
            Run("ok");
            Assert.Equal("شلیک: 0 / 1", Shown(screen.Shots));
        }

        [Theory, MemberData(nameof(Screen.All), MemberType = typeof(Screen))]
        public void Time_up_ends_the_match(string button)
        {
            // A limit of 0 minutes runs out at once. The end dialog comes from the clock, so it is
            // polled.
            var screen = Open(button, minutes: 0);
            Eventually(() => Printed.Contains("dialog: پایان زمان: زمان مسابقه به پایان رسید."));
            Assert.DoesNotContain("sound:", Shoot(2));
            Assert.Equal("0 rows", Shown(screen.List));
        }

        [Fact]
        public void Launcher_stays_with_a_toast_on_a_bad_setting_no_target_or_a_refused_link()
        {
            // A bare "type" sets empty text, which fails to parse.
            Assert.Contains("toast: تنظیمات باید عدد صحیح باشند", Run("type shotLimit", "tap btnRifle"));
            Run("type shotLimit 60");
            // With no setting the stub reports no paired device.
            Environment.SetEnvironmentVariable("BLUETOOTH_TARGET", null);
            Assert.Contains("toast: هدف جفت\u200Cشده\u200Cای پیدا نشد", Run("tap btnRifle"));
            // Starting and then stopping a listener yields a loopback port where nothing listens,
            // so the connection is refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            Environment.SetEnvironmentVariable("BLUETOOTH_TARGET", "127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            Assert.Contains("toast: اتصال به هدف برقرار نشد", Run("tap btnRifle"));
            Assert.Equal("MainActivity", Run("show").Split('\n')[0].Trim());
        }

        // A stream that hands out one chunk a read, then ends.
        class Reads : MemoryStream
        {
            readonly Queue<string> chunks;

            public Reads(params string[] chunks) => this.chunks = new Queue<string>(chunks);

            public override int Read(byte[] buffer, int offset, int count)
            {
                // Once the queue is empty, 0 marks the end of the stream.
                if (chunks.Count == 0)
                    return 0;
                // A null chunk throws like a link reset by the peer.
                byte[] bytes = Encoding.UTF8.GetBytes(chunks.Dequeue() ?? throw new IOException("Connection reset by peer"));
                bytes.CopyTo(buffer, offset);
                return bytes.Length;
            }
        }
    }
}
