/*
 * Drives BasicClipPlayer in a shown form on the UI thread against a blank clip in a fresh temp
 * folder, with or without a .tc time code file beside it. MakeClip builds the folder and files.
 * WithPlayer hosts the player, records its state changes and error messages in lists it hands to
 * each test body, and deletes the folder afterwards. PumpUntil lets playback advance between
 * checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.BasicClipPlayer;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// BasicClipPlayer on the stand-in player: a local clip with its .tc time code file.
    /// </summary>
    public class BasicClipPlayerTests
    {
        /// <summary>
        /// Pumps messages every 10 ms until done holds or five seconds pass. It always pumps at
        /// least once and does not fail on timeout, leaving that to the asserts that follow.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            do { Application.DoEvents(); Thread.Sleep(10); } while (!done() && DateTime.Now < end);
        }

        /// <summary>A 60 s clip (1500 frames at 7500 bytes), with a .tc file starting at 01:00:00:00 unless left out.</summary>
        private static string MakeClip(bool withTimeCodes)
        {
            string dir = Path.Combine(Path.GetTempPath(), "bcp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Sets the length without writing any data: 1500 × 7500 gives a file of 11,250,000
            // zero bytes.
            using (FileStream fs = File.Create(Path.Combine(dir, "clip.mpg")))
                fs.SetLength(1500 * 7500);
            // As the asserts below read it, TC_FRAMES 90000 gives 01:00:00:00 at frame 0, and
            // frame 30 gives 01:00:01:05, which is 25 frames to the second.
            if (withTimeCodes)
                File.WriteAllText(Path.Combine(dir, "clip.tc"), "<TIMECODEFILE><TIMECODE><FPS>FPS_50</FPS>" +
                    "<TC_RUNTYPE>INCREMENTING</TC_RUNTYPE><TC_COUNT>1500</TC_COUNT><TC_FRAMES>90000</TC_FRAMES></TIMECODE></TIMECODEFILE>");
            return Path.Combine(dir, "clip.mpg");
        }

        private static void WithPlayer(string file, Action<BasicClipPlayer, List<PlayState>, List<string>> body)
        {
            SharedServicesHost.OnUiThread(() =>
            {
                List<PlayState> states = new List<PlayState>();
                List<string> errors = new List<string>();
                using (Form form = new Form())
                {
                    BasicClipPlayer player = new BasicClipPlayer();
                    player.Dock = DockStyle.Fill;
                    form.Controls.Add(player);
                    form.Show();
                    // The handlers are added after Show, so states holds only what the player
                    // raises from here on, in order, with the newest state last.
                    player.OnPlayStateChange += (s, st) => states.Add(st);
                    player.OnPlayerError += (s, e) => errors.Add(e);
                    player.OnPlayerPositionChanged += (s, f, tc) => { };
                    body(player, states, errors);
                }
            });
            // Runs once the form and the player in it have been disposed inside the UI thread
            // call, and removes the clip and any .tc file together with their folder.
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void LoadsPlaysAndReportsTheTimeCodeFromTheTcFile()
        {
            string file = MakeClip(true);
            WithPlayer(file, (player, states, errors) =>
            {
                Assert.True(player.LoadFile(file));
                Assert.Contains(PlayState.Ready, states);
                Assert.Equal(1500, player.TotalFrames);
                Assert.Equal("01:00:00:00", player.GetTimeCode(0));
                Assert.Equal("01:00:01:05", player.GetTimeCode(30));

                player.Play();
                // Waits at most five seconds for playback to reach frame 10; the range check below
                // fails if it never did.
                PumpUntil(() => player.CurrentPosition >= 10);
                Assert.Contains(PlayState.Playing, states);
                Assert.InRange(player.CurrentPosition, 10, 1500);
                Assert.StartsWith("01:00:0", player.GetCurrentPositionTimeCode());
                // Twenty seconds after the first time code, at 25 frames a second, is frame 500;
                // the range up to 510 allows for frames played before the check.
                Assert.True(player.SetCurrentPositionFromTimeCode("01:00:20:00"));
                Assert.InRange(player.CurrentPosition, 500, 510);
                player.Pause();
                Assert.Equal(PlayState.Paused, states[states.Count - 1]);
                Assert.Empty(errors);

                // A clip loaded again reads its new time codes instead of adding them to the old.
                string tcFile = Path.ChangeExtension(file, ".tc");
                // 180000 frames at 25 a second is two hours, hence 02:00:00:00 after the reload.
                File.WriteAllText(tcFile, File.ReadAllText(tcFile).Replace("90000", "180000"));
                Assert.True(player.LoadFile(file));
                Assert.Equal("02:00:00:00", player.GetTimeCode(0));
            });
        }

        [Fact]
        public void ReportsAMissingTcFileThroughItsErrorEvent()
        {
            string file = MakeClip(false);
            WithPlayer(file, (player, states, errors) =>
            {
                // Loading still succeeds without the .tc file: the player raises exactly one error
                // naming it, still reaches Ready, and returns an empty time code.
                Assert.True(player.LoadFile(file));
                Assert.Single(errors);
                Assert.Contains("clip.tc", errors[0]);
                Assert.Contains(PlayState.Ready, states);
                Assert.Equal(string.Empty, player.GetTimeCode(0));
            });
        }
    }
}
