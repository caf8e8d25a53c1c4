using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.Seekbar;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The seekbar's position and mark rules: the position stays in the seek span, or between the
    /// marks when LimitCurValToMiMo is set; the marks stay in the seek span and in order when the
    /// user drags them; ValueChanged and MarkIn/OutChanged report the changes.
    /// </summary>
    public class SeekbarTests
    {
        /// <summary>A seekbar set up as the clip player sets it up, with the mouse and keys a user gives it.</summary>
        private class TestSeekbar : Seekbar
        {
            public readonly List<string> Events = new List<string>();

            public TestSeekbar()
            {
                Keywords = new KeywordInfo[0];
                StoryboardItems = new ThumbnailInfo[0];
                Size = new Size(400, 40);
                ValueChanged += (s, e) => Events.Add("value:" + Value);
                MarkInChanged += (s, f) => Events.Add("in:" + f + (MarkUpdatesComplete ? "" : " ripple"));
                MarkOutChanged += (s, f) => Events.Add("out:" + f + (MarkUpdatesComplete ? "" : " ripple"));
            }

            public void Key(Keys key)
            {
                Message m = Message.Create(IntPtr.Zero, 0x100, IntPtr.Zero, IntPtr.Zero);
                ProcessCmdKey(ref m, key);
            }

            /// <summary>Presses the mouse on the mark-in handle, drags it to x and lets go.</summary>
            public void DragMarkIn(int x)
            {
                Rectangle handle = (Rectangle)typeof(Seekbar).GetField("m_miHitRect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
                Point p = new Point(handle.Left + handle.Width / 2, handle.Top + handle.Height / 2);
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, p.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, p.Y, 0));
            }
        }

        [Fact]
        public void ValueStaysInTheSeekSpanOrBetweenTheMarks()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (TestSeekbar bar = new TestSeekbar())
                {
                    // Proxy 100..1100, hires 0..600: the seek span is their overlap, 100..600.
                    bar.SetSpans(0, 600, 100, 1000, true);
                    Assert.Equal(new long[] { 100, 100, 600 }, new[] { bar.Value, bar.MarkIn, bar.MarkOut });
                    bar.Events.Clear();

                    bar.Value = 50;
                    bar.Value = 5000;
                    bar.Value = 5000;
                    bar.MarkIn = 200;
                    bar.MarkOut = 400;
                    bar.LimitCurValToMiMo = true;
                    bar.Value = 150;
                    bar.Key(Keys.End);
                    bar.Key(Keys.Right);
                    bar.LimitCurValToMiMo = false;
                    bar.Key(Keys.Right);
                    bar.Key(Keys.Home);
                    // Setting the marks by code raises no mark events.
                    Assert.Equal(new[] { "value:599", "value:399", "value:200", "value:399", "value:400", "value:100" }, bar.Events);

                    // New spans put the position at their start, past the old marks.
                    bar.LimitCurValToMiMo = true;
                    bar.SetSpans(0, 0, 2000, 1000, true);
                    Assert.Equal(new long[] { 2000, 2000, 3000 }, new[] { bar.Value, bar.MarkIn, bar.MarkOut });
                }
            });
        }

        [Fact]
        public void MarksStayInTheSeekSpanAndDraggingKeepsThemInOrder()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (Form form = new Form())
                using (TestSeekbar bar = new TestSeekbar())
                {
                    form.ClientSize = new Size(420, 60);
                    form.Controls.Add(bar);
                    bar.SetSpans(0, 0, 0, 1000, true);
                    bar.MarkIn = -5;
                    bar.MarkOut = 5000;
                    Assert.Equal(new long[] { 0, 1000 }, new[] { bar.MarkIn, bar.MarkOut });
                    bar.MarkIn = 1000;
                    bar.MarkOut = 0;
                    Assert.Equal(new long[] { 999, 1 }, new[] { bar.MarkIn, bar.MarkOut });

                    bar.MarkIn = 200;
                    bar.MarkOut = 300;
                    bar.Visible = true;
                    form.Show();
                    bar.Refresh();
                    bar.Events.Clear();

                    // Dragging mark-in past mark-out pushes mark-out along; the pushed mark is
                    // reported first, while MarkUpdatesComplete is false.
                    bar.DragMarkIn(bar.Width + 100);
                    Assert.Equal(new long[] { 999, 1000 }, new[] { bar.MarkIn, bar.MarkOut });
                    Assert.Equal(new[] { "out:1000 ripple", "in:999" }, bar.Events);
                    Assert.True(bar.MarkUpdatesComplete);
                }
            });
        }

        [Fact]
        public void KeywordMarksRequestMovesTheMarksAndReportsThem()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (TestSeekbar bar = new TestSeekbar())
                {
                    bar.SetSpans(0, 0, 0, 1000, true);
                    KeywordInfo keyword = new KeywordInfo(Guid.NewGuid(), "interview", 300, 150);
                    Assert.True(bar.AddKeyword(keyword));
                    Assert.False(bar.AddKeyword(keyword));

                    bar.SelectedKeyword = keyword.Id;
                    Assert.Equal(new long[] { 300, 450 }, new[] { bar.MarkIn, bar.MarkOut });

                    bar.Events.Clear();
                    bar.KeywordChangeMarksRequest(keyword.Id, 320, 500);
                    Assert.Equal(new long[] { 320, 500 }, new[] { bar.MarkIn, bar.MarkOut });
                    Assert.Equal(new[] { "in:320", "out:500" }, bar.Events);
                }
            });
        }
    }
}
