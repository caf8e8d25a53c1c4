using System;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
	#region EventArgs

	/// <summary>
	/// Event arguments to pass to the OnTabPageChange and OnTabPageChanged events
	/// in MFTabControl
	/// </summary>
	public class TabPageChangeEventArgs:EventArgs
	{
		/// <param name="currentTab">current tabpage</param>
		/// <param name="nextTab">tab page to be selected</param>
		public TabPageChangeEventArgs(TabPage currentTab,TabPage nextTab)
		{
			// CurrentTab and NextTab hold the references as passed, with no null check.
			m_selected = currentTab;
			m_preSelected = nextTab;
		}

		public override string ToString()
		{
			// Both tabs must be non-null here, otherwise ToString throws; the braces are passed as
			// arguments because literal braces would clash with format placeholders.
			return (String.Format("TabPageChangeEventArgs: CurrentTab{0}{2}{1}, NextTab{0}{3}{1}","{","}",m_selected.ToString(),m_preSelected.ToString()));
		}


		/// <summary>
		/// Handlers set Cancel to true to stop the selection change; it defaults to false.
		/// </summary>
		private bool m_cancel;
		/// <value>If true, changes the active tabpage to cancel the change</value>
		public bool Cancel
		{
			get{return m_cancel;}
			set{m_cancel = value;}
		}

		private TabPage m_preSelected;
		/// <value>current tabpage</value>
		public TabPage CurrentTab
		{
			get
			{
				return (m_selected);
			}
		}
		/// <value>TabPage to be selected</value>
		public TabPage  NextTab
		{
			get{return (m_preSelected);}
		}

		private TabPage m_selected;
	}
	#endregion EventArgs
}
