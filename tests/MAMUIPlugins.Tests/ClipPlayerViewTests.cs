using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxClipPlayerLibrary;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.Seekbar;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// ClipPlayerView in a window, loaded as AuroraClipPlayer loads it: the proxy and primary temporal
    /// URIs of FloodValley (750 frames from 10:00:00:00) from the stand-in server's resolver,
    /// then LoadMedia; driven through its buttons, time boxes and keys.
    /// </summary>
    [Collection("StandInServer")]
    public class ClipPlayerViewTests : IClassFixture<SharedServicesHost>
    {
        /// <summary>
        /// Holds the loaded view with its ActiveX player and seekbar, which WithFlood looks up by
        /// control name after LoadMedia.
        /// </summary>
        private class Player
        {
            public ClipPlayerView View;
            public AxCClipPlayer Ax;
            public Seekbar Bar;

            public int Position { get { return Ax.CurrentPositionInFrames; } }

            public string Shown(string name) { return View.Controls[name].Text; }

            public void Click(string name)
            {
                // Invokes the protected Control.OnClick through reflection, so the control's Click
                // handlers run as for a mouse click without a real pointer event.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(View.Controls[name], new object[] { EventArgs.Empty });
            }

            /// <summary>A key pressed with the player focused, through the keyboard message path.</summary>
            public void Key(Keys key)
            {
                // 0x100 is the Windows key-down message (WM_KEYDOWN); PreProcessMessage sends it
                // along the same path the view's shortcut handling sees for a typed key.
                Message m = Message.Create(View.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
                View.PreProcessMessage(ref m);
            }

            public void GoTo(int frame)
            {
                // Positions are frames at 25 Hz; the assert fails the test at once if the view
                // refuses the position.
                Assert.True(View.SetCurrentPosition(new TemporalPoint(frame, TemporalSampleRate.SR_25Hz)));
            }

            public bool PumpUntil(Func<bool> done)
            {
                // Pumps the message loop every 10 ms for at most 10 seconds, then checks once more
                // so a condition met right at the deadline still counts; callers may also ignore
                // the result and use it as a timed wait.
                DateTime end = DateTime.Now.AddSeconds(10);
                do { Application.DoEvents(); Thread.Sleep(10); } while (!done() && DateTime.Now < end);
                return done();
            }
        }

        private static void WithFlood(Action<Player> body)
        {
            SharedServicesHost.Start(StandInServer.Address);
            // Loads the keyboard shortcuts that the Key and ProcessKey tests rely on.
            KeyboardShortcutManager.GetInstance().Deserialize();
            try
            {
                URIClassificationHelper helper = new URIClassificationHelper();
                TemporalURI[] uris = ResolverService.GetInstance().GetTemporalUris(URN.Parse("10000000-0000-4000-8000-000000000001"), URI.LocalDomain);
                // Picks the local proxy video and the master clip from the resolver's URIs;
                // LoadMedia gets them in that order, as proxy and primary.
                TemporalURI proxy = Array.Find(uris, u => helper.IsProxy(u) && u.IsLocal && u.RegisteredType == ProxyAssets.AnyProxyVideo);
                TemporalURI primary = Array.Find(uris, u => u.RegisteredType == NewsAssets.MasterClipRegisteredType);

                // The form and view are created, driven and disposed on the host's UI thread; Stop
                // sits in finally so the services stop even when an assertion throws.
                SharedServicesHost.OnUiThread(() =>
                {
                    using (Form form = new Form())
                    {
                        Player p = new Player { View = new ClipPlayerView() };
                        p.View.Dock = DockStyle.Fill;
                        form.ClientSize = new System.Drawing.Size(700, 700);
                        form.Controls.Add(p.View);
                        p.View.Initialize();
                        form.Show();
                        p.View.LoadMedia(proxy, primary, 4.0 / 3);
                        p.Ax = (AxCClipPlayer)p.View.Controls["m_axPlayer"];
                        p.Bar = (Seekbar)p.View.Controls["m_seekbar"];
                        body(p);
                        p.View.UnloadMedia();
                    }
                });
            }
            finally
            {
                SharedServicesHost.Stop();
            }
        }

        [Fact]
        public void LoadShowsTheDurationAndTheStartTimecode()
        {
            WithFlood(p =>
            {
                Assert.True(p.View.MediaLoaded);
                Assert.Equal(750, ((TemporalSegment)p.View.GetActiveArea()).MaterialDuration.Samples);
                // The start and the mark in are the first timecode; the mark out is 750 frames
                // later, 30 seconds at 25 frames a second.
                Assert.Equal(new[] { "10:00:00:00", "10:00:00:00", "10:00:30:00" }, new[] { p.Shown("m_progressTime"), p.Shown("m_markinTime"), p.Shown("m_markoutTime") });
                // The seekbar counts from frame 0 and its mark out is the exclusive end, 750.
                Assert.Equal(new long[] { 0, 0, 750 }, new[] { p.Bar.Value, p.Bar.MarkIn, p.Bar.MarkOut });
            });
        }

        [Fact]
        public void PlayAdvancesThePositionAndTheSeekbarPauseAndStopHoldIt()
        {
            WithFlood(p =>
            {
                p.Click("m_playBtn");
                Assert.True(p.PumpUntil(() => p.Bar.Value >= 25));
                // The tests expect the player to report state 2 while playing and 1 once stopped
                // or paused.
                Assert.Equal(2, p.Ax.PlayState);

                p.Click("m_stopBtn");
                int stopped = p.Position;
                // Waits 200 ms to show that neither the player nor the seekbar moves after stop.
                DateTime later = DateTime.Now.AddMilliseconds(200);
                p.PumpUntil(() => DateTime.Now > later);
                Assert.Equal(new long[] { stopped, stopped }, new long[] { p.Position, p.Bar.Value });
                Assert.Equal(1, p.Ax.PlayState);
                Assert.Equal(p.View.GetTimecode(new TemporalPoint(stopped, TemporalSampleRate.SR_25Hz)), p.Shown("m_progressTime"));

                Assert.True(p.View.Play());
                Assert.True(p.PumpUntil(() => p.Position >= stopped + 10));
                Assert.True(p.View.Pause());
                Assert.Equal(1, p.Ax.PlayState);
            });
        }

        [Fact]
        public void JogStepsOneAndTenFramesEachWay()
        {
            WithFlood(p =>
            {
                p.GoTo(100);
                string[] buttons = { "m_jog10FwdBtn", "m_jog1FwdBtn", "m_jog1BackBtn", "m_jog10BackBtn", "m_jog1BackBtn" };
                // From frame 100: +10 gives 110, +1 gives 111, -1 gives 110, -10 gives 100, -1
                // gives 99.
                long[] expected = { 110, 111, 110, 100, 99 };
                for (int i = 0; i < buttons.Length; i++)
                {
                    p.Click(buttons[i]);
                    Assert.Equal(new[] { expected[i], expected[i] }, new long[] { p.Position, p.Bar.Value });
                }
                // Frame 99 is 3 seconds and 24 frames at 25 frames a second, so 10:00:03:24.
                Assert.Equal("10:00:03:24", p.Shown("m_progressTime"));
            });
        }

        [Fact]
        public void FastForwardAndRewindScanToTheEnds()
        {
            WithFlood(p =>
            {
                p.GoTo(100);
                p.Click("m_fastFwdBtn");
                // The first wait proves the scan is moving before the second waits for the end.
                Assert.True(p.PumpUntil(() => p.Position > 150));
                // The seekbar stops at the last frame.
                Assert.True(p.PumpUntil(() => p.Position == 750 && p.Bar.Value == 749));
                Assert.Equal("10:00:30:00", p.Shown("m_progressTime"));

                p.Click("m_rewindBtn");
                Assert.True(p.PumpUntil(() => p.Position < 700));
                Assert.True(p.PumpUntil(() => p.Position == 0 && p.Bar.Value == 0));
                Assert.Equal("10:00:00:00", p.Shown("m_progressTime"));
            });
        }

        [Fact]
        public void MarkInAndMarkOutSetTheSeekbarMarks()
        {
            WithFlood(p =>
            {
                p.GoTo(100);
                p.Click("m_markInBtn");
                p.GoTo(200);
                p.Click("m_markOutBtn");
                // The mark out is the frame after the last one marked.
                Assert.Equal(new long[] { 100, 201 }, new[] { p.Bar.MarkIn, p.Bar.MarkOut });
                // 100 frames is 4 seconds; 201 frames is 8 seconds and 1 frame.
                Assert.Equal(new[] { "10:00:04:00", "10:00:08:01" }, new[] { p.Shown("m_markinTime"), p.Shown("m_markoutTime") });
                Assert.Equal(100, ((TemporalPoint)p.View.GetMarkIn()).Samples);
                // a mark out set by a host reports its timecode
                string reported = null;
                p.View.OnMarkOutChanged += markOut => reported = markOut.TimecodeDisplayString;
                p.View.SetMarkOut(new TemporalPoint(300, TemporalSampleRate.SR_25Hz));
                // Frame 300 is 12 seconds after 10:00:00:00.
                Assert.Equal("10:00:12:00", reported);

                // Play from start plays from the mark in.
                p.Click("m_playFromStartBtn");
                Assert.True(p.PumpUntil(() => p.Position > 100));
                // Stops playback so the view is idle when WithFlood unloads the media.
                p.View.Pause();
            });
        }

        [Fact]
        public void GoingToATimecodeMovesThePlayerAndTheSeekbar()
        {
            WithFlood(p =>
            {
                Assert.True(p.View.SetCurrentTimecodePosition("10:00:10:00"));
                // 10 seconds after the start timecode is 10 × 25 = 250 frames.
                Assert.Equal(new long[] { 250, 250 }, new long[] { p.Position, p.Bar.Value });

                // Typed into the position box and left.
                MediaTimeControl box = (MediaTimeControl)p.View.Controls["m_progressTime"];
                box.Text = "10:00:20:05";
                // Leaving the box commits the typed timecode; 20 seconds and 5 frames is 505
                // frames.
                box.ForceLoseFocus();
                Assert.Equal(new long[] { 505, 505 }, new long[] { p.Position, p.Bar.Value });
            });
        }

        [Fact]
        public void VolumeChangesAndIsKeptInTheSettings()
        {
            WithFlood(p =>
            {
                p.View.SetVolume(40);
                Assert.Equal(40, p.Ax.Volume);

                // Audio settings (Ctrl+A) opens the dialog; OK keeps the volume set in it.
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
                user.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        AudioSettingsDialog dialog = f as AudioSettingsDialog;
                        if (dialog != null)
                        {
                            // Stopped first so the tick does not fire again while OK closes the
                            // dialog.
                            user.Stop();
                            Assert.Equal(40, dialog.Volume);
                            dialog.Volume = 70;
                            ((Button)dialog.AcceptButton).PerformClick();
                            return;
                        }
                    }
                };
                user.Start();
                // Returns only after the dialog is closed by the timer's OK click.
                Assert.True(p.View.ProcessKey(Keys.Control | Keys.A));
                user.Dispose();
                Assert.Equal(70, p.Ax.Volume);
                // The volume set in the dialog is persisted under ClipPlayer:Volume, not only
                // applied to the player.
                Assert.Equal(70, SettingsService.GetInstance().Deserialize("ClipPlayer:Volume", typeof(int), false));
            });
        }

        [Fact]
        public void KeyboardShortcutsDriveTheTransport()
        {
            WithFlood(p =>
            {
                // Space toggles play: the first press starts playback, the second stops it.
                p.Key(Keys.Space);
                Assert.True(p.PumpUntil(() => p.Position >= 10));
                Assert.Equal(2, p.Ax.PlayState);
                p.Key(Keys.Space);
                Assert.Equal(1, p.Ax.PlayState);

                p.GoTo(100);
                Keys[] keys = { Keys.F, Keys.S, Keys.A, Keys.D, Keys.I };
                long[] expected = { 110, 111, 110, 100, 100 };
                for (int i = 0; i < keys.Length; i++)
                {
                    p.Key(keys[i]);
                    Assert.Equal(expected[i], p.Position);
                }
                Assert.Equal(100, p.Bar.MarkIn);
                p.Key(Keys.R);
                // R scans to the last position, 750, and E back to 0, as fast forward and rewind
                // do.
                Assert.True(p.PumpUntil(() => p.Position == 750));
                p.Key(Keys.E);
                Assert.True(p.PumpUntil(() => p.Position == 0));
            });
        }
    }
}
