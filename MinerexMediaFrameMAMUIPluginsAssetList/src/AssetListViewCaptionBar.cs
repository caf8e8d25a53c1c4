/*
 * A tool strip; InitializeComponent hides its grip and uses system rendering while layout is
 * suspended.
 */
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetList
{
    internal class AssetListViewCaptionBar : ToolStrip
    {
        void InitializeComponent()
        {
            this.SuspendLayout();

            this.GripStyle = ToolStripGripStyle.Hidden;
            this.RenderMode = ToolStripRenderMode.System;

            this.ResumeLayout(false);
        }

        public AssetListViewCaptionBar()
        {
        }
    }
}
