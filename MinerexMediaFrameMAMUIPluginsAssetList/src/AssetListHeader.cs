/*
 * Shows one text caption in a strip docked to the top of its parent; the label exists from
 * construction but joins the strip only when the control is created.
 */
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetList
{
    internal class AssetListHeader : StatusStrip
    {
        private ToolStripStatusLabel caption;

        public AssetListHeader() : base()
        {
            caption = new ToolStripStatusLabel();
            caption.Text = "AssetListHeaderTest";
            caption.Margin = new Padding(5, 5, 0, 5);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
		    this.GripStyle = ToolStripGripStyle.Hidden;
	        this.SizingGrip = false;
	        this.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.Dock = DockStyle.Top;
            this.Items.Insert(0, caption);
            this.Visible = true;
        }

        public string Caption
        {
            get { return caption.Text; }
            // Works before the control is created too, since the label already exists.
            set { caption.Text = value; }
        }
    }
}
