using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using System.Drawing;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetList
{
    /// <summary>
    ///This is a class whose sole existance is to animate an hourglass display during extended activities that the user should wait for 
    /// </summary>
    public class HourGlassLabel : ToolStripLabel
    {
        List<Image> m_frames;
        Timer m_displayTimer;
        int m_currentImage;

        /// <summary>
        /// Default constructor
        /// </summary>
        public HourGlassLabel()
        {
            m_frames = new List<Image>();
            ResourceSet iconResources = Properties.Resources.ResourceManager.
                GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true);
            IDictionaryEnumerator iconEnumerator = iconResources.GetEnumerator();
            while (iconEnumerator.MoveNext())
            {
                // Only Image resources whose key starts with "Progress" become frames, so every
                // other resource is left out and no frame name has to be listed here.
                if (iconEnumerator.Value is Image && (iconEnumerator.Key as string).StartsWith("Progress"))
                {
                    m_frames.Add((Image)iconEnumerator.Value);
                }
            };

            // reverse it so we start from the bottom and fill in.
            m_frames.Reverse();

            m_displayTimer = new Timer();
            // At 140 ms per tick, nine frames make one pass in about 1.26 seconds.
            m_displayTimer.Interval = 140;
            m_displayTimer.Tick += new EventHandler(m_displayTimer_Tick);

            // m_currentImage is still 0 here, so the first frame shows before any tick. With no
            // Progress images the list is empty and this line throws.
            Image = m_frames[m_currentImage];

        }

        private void m_displayTimer_Tick(object sender, EventArgs e)
        {
            // increment and restart count
            if ((++m_currentImage) >= m_frames.Count)
                m_currentImage = 0;

            Image = m_frames[m_currentImage];
        }

        private void StartTimer()
        {
            m_currentImage = 0;
            Image = m_frames[m_currentImage];
            m_displayTimer.Start();
        }

        private void StopTimer()
        {
            m_displayTimer.Stop();
            m_currentImage = 0;
            Image = m_frames[m_currentImage];
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Animation runs only while the label is visible, and hiding it always resets it to
            // the first frame.
            if (Visible)
                StartTimer();
            else
                StopTimer();
        }
    }
}
