using System;

using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    /// <summary>
    /// Base for about panels. Each property returns an empty string until a subclass overrides it.
    /// </summary>
    public class BaseAboutControl : UserControl
    {
        public virtual string AppName
        {
            get { return string.Empty; }
        }

        public virtual string Copyright
        {
            get { return string.Empty; }
        }

        public virtual string Version
        {
            get { return string.Empty; }
        }
    }
}
