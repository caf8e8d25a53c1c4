/*
 * A toolstrip subclass with a setup method that hides the grip and uses system rendering.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Group
{
    public class CaptionBar : System.Windows.Forms.ToolStrip
    {
        public CaptionBar()
        {
        }

        void InitializeComponent()
        {
            SuspendLayout();

            this.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;

            ResumeLayout(false);
        }
    }
}
