using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// SplitContainer that can redraw its panels while the splitter is dragged (RealtimeUpdate)
    /// and that keeps the first panel at a preferred width when there is room for it.
    /// </summary>
    public class RealtimeSplitter : SplitContainer
    {
        private int m_preferredSplitDistance = -1;
        private bool m_bRealtimeUpdate;

        /// <summary>
        /// Splitter distance wanted for the first panel; -1 for none. Applied when set and when the
        /// control is resized, within the panels' minimum sizes.
        /// </summary>
        [DefaultValue(-1)]
        public int PreferredSplitDistance
        {
            get { return m_preferredSplitDistance; }
            set
            {
                m_preferredSplitDistance = value;
                ApplyPreferredSplitDistance();
            }
        }

        /// <summary>
        /// Move the splitter (and lay out the panels) while it is dragged, not only when it is
        /// dropped.
        /// </summary>
        [DefaultValue(false)]
        public bool RealtimeUpdate
        {
            get { return m_bRealtimeUpdate; }
            set { m_bRealtimeUpdate = value; }
        }

        public RealtimeSplitter()
        {
            SplitterMoving += new SplitterCancelEventHandler(RealtimeSplitter_SplitterMoving);
        }

        private void RealtimeSplitter_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            if (m_bRealtimeUpdate && !e.Cancel)
            {
                int distance = Orientation == Orientation.Vertical ? e.SplitX : e.SplitY;
                if (distance != SplitterDistance && IsValidDistance(distance))
                {
                    SplitterDistance = distance;
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyPreferredSplitDistance();
        }

        private void ApplyPreferredSplitDistance()
        {
            if (m_preferredSplitDistance < 0 || Panel1Collapsed || Panel2Collapsed)
            {
                return;
            }
            int length = Orientation == Orientation.Vertical ? Width : Height;
            int distance = Math.Min(m_preferredSplitDistance, length - Panel2MinSize - SplitterWidth);
            distance = Math.Max(distance, Panel1MinSize);
            if (distance != SplitterDistance && IsValidDistance(distance))
            {
                SplitterDistance = distance;
            }
        }

        private bool IsValidDistance(int distance)
        {
            int length = Orientation == Orientation.Vertical ? Width : Height;
            return distance >= Panel1MinSize && distance <= length - Panel2MinSize - SplitterWidth;
        }
    }
}
