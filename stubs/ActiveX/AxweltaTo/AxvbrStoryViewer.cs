// Stand-in for AxweltaTo.AxvbrStoryViewer, the Windows Forms ActiveX wrapper of the native story
// viewer control (coclass 99182323-11DD-4CA4-ACE3-500B6C37688A, interop in weltaTo). Mono can't
// create AxHost windows, so this is a plain Control with the members that the script view calls. It is built
// into AxweltaTo's assembly, whose event multicaster raises its events, as the real wrapper's
// did.
//
// It shows the MOS story given to SetMOSScript on the viewer's three tabs (weltaTo.tagScriptTab):
// the script (text paragraphs and [MOS items]), the story's properties (its mosExternalMetadata)
// and its resources (the MOS items). Clicking a MOS item raises OnClickMosObject with the item's
// objID; clicking text raises OnClickStoryBody with the seconds it takes to read up to it at
// ReadRate (15 characters a second); switching tabs raises OnTabSwitch.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using weltaTo;

namespace AxweltaTo
{
	public class AxvbrStoryViewer : Control, ISupportInitialize
	{
		private AxvbrStoryViewerEventMulticaster m_eventMulticaster;
		private TabControl m_tabs = new TabControl();
		private ListBox[] m_lists = new ListBox[(int)tagScriptTab.spLast];
		private string m_storyName = string.Empty;
		private string m_script;
		private string m_storySlug = string.Empty;
		private bool m_bScriptChanged;

		/// <summary>
		/// A line of the script tab: text, or a MOS item when ObjID is set.
		/// </summary>
		private class ScriptLine
		{
			public string Text;
			public string ObjID;
			public int Seconds;
			public override string ToString() { return Text; }
		}

		public AxvbrStoryViewer()
		{
			m_eventMulticaster = new AxvbrStoryViewerEventMulticaster(this);
			string[] tabNames = { "Script", "Properties", "Resources" };
			for (int tab = 0; tab < m_lists.Length; tab++)
			{
				m_lists[tab] = new ListBox();
				m_lists[tab].Dock = DockStyle.Fill;
				m_lists[tab].IntegralHeight = false;
				TabPage page = new TabPage(tabNames[tab]);
				page.Controls.Add(m_lists[tab]);
				m_tabs.TabPages.Add(page);
			}
			m_lists[(int)tagScriptTab.spScript].MouseClick += new MouseEventHandler(OnScriptClick);
			m_tabs.SelectedIndexChanged += new EventHandler(OnTabsSelectedIndexChanged);
			m_tabs.Dock = DockStyle.Fill;
			Controls.Add(m_tabs);
			ReadRate = 15;
		}

		#region Events
		public event _IvbrStoryViewerEvents_OnClickMosObjectEventHandler OnClickMosObject;
		public event _IvbrStoryViewerEvents_OnClickStoryBodyEventHandler OnClickStoryBody;
		public event _IvbrStoryViewerEvents_OnClickTimelineEventHandler OnClickTimeline;
		public event _IvbrStoryViewerEvents_OnClickProductionCommandEventHandler OnClickProductionCommand;
		public event _IvbrStoryViewerEvents_OnApplyXSLTEventHandler OnApplyXSLT;
		public event _IvbrStoryViewerEvents_OnReadRateChangeEventHandler OnReadRateChange;
		public event _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEventHandler GetSequenceEditorCurrentTime;
		public event _IvbrStoryViewerEvents_OnTabSwitchEventHandler OnTabSwitch;

		internal void RaiseOnOnClickMosObject(object sender, _IvbrStoryViewerEvents_OnClickMosObjectEvent e)
		{
			if (OnClickMosObject != null) OnClickMosObject(sender, e);
		}
		internal void RaiseOnOnClickStoryBody(object sender, _IvbrStoryViewerEvents_OnClickStoryBodyEvent e)
		{
			if (OnClickStoryBody != null) OnClickStoryBody(sender, e);
		}
		internal void RaiseOnOnClickTimeline(object sender, _IvbrStoryViewerEvents_OnClickTimelineEvent e)
		{
			if (OnClickTimeline != null) OnClickTimeline(sender, e);
		}
		internal void RaiseOnOnClickProductionCommand(object sender, _IvbrStoryViewerEvents_OnClickProductionCommandEvent e)
		{
			if (OnClickProductionCommand != null) OnClickProductionCommand(sender, e);
		}
		internal void RaiseOnOnApplyXSLT(object sender, _IvbrStoryViewerEvents_OnApplyXSLTEvent e)
		{
			if (OnApplyXSLT != null) OnApplyXSLT(sender, e);
		}
		internal void RaiseOnOnReadRateChange(object sender, _IvbrStoryViewerEvents_OnReadRateChangeEvent e)
		{
			if (OnReadRateChange != null) OnReadRateChange(sender, e);
		}
		internal void RaiseOnGetSequenceEditorCurrentTime(object sender, _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEvent e)
		{
			if (GetSequenceEditorCurrentTime != null) GetSequenceEditorCurrentTime(sender, e);
		}
		internal void RaiseOnOnTabSwitch(object sender, _IvbrStoryViewerEvents_OnTabSwitchEvent e)
		{
			if (OnTabSwitch != null) OnTabSwitch(sender, e);
		}
		#endregion

		#region Designer plumbing
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		/// <summary>
		/// As AxHost's: the nearest ContainerControl among the parents.
		/// </summary>
		public ContainerControl ContainingControl
		{
			get
			{
				Control control = Parent;
				while (control != null && !(control is ContainerControl))
				{
					control = control.Parent;
				}
				return (ContainerControl)control;
			}
		}
		#endregion

		#region Properties and methods
		public vbrStoryViewerFinderLib.vbrStoryViewerFinder StoryViewerFinder { get; set; }
		public string RootFolder { get; set; }

		/// <summary>
		/// Reading rate in characters a second.
		/// </summary>
		public int ReadRate { get; private set; }

		/// <summary>
		/// The native control starts its display here; the stand-in's is ready from the start.
		/// </summary>
		public void Activate()
		{
		}

		public void SetMOSScript(string bstrStoryName, string bstrRundownId, string bstrStoryId, string bstrXML)
		{
			m_storyName = bstrStoryName;
			m_script = bstrXML;
			m_bScriptChanged = true;
		}

		/// <summary>
		/// Shows the script given last (again, unless bUseCache is non-zero and it is shown already)
		/// and returns the story's slug.
		/// </summary>
		public void UpdateDisplay(int bUseCache, ref string bstrStorySlug)
		{
			if (bUseCache == 0 || m_bScriptChanged)
			{
				m_bScriptChanged = false;
				ShowScript();
			}
			bstrStorySlug = m_storySlug;
		}
		#endregion

		#region Display
		private void ShowScript()
		{
			foreach (ListBox list in m_lists)
			{
				list.Items.Clear();
			}
			m_storySlug = m_storyName;
			if (string.IsNullOrEmpty(m_script))
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(m_script);
			}
			catch (XmlException ex)
			{
				m_lists[(int)tagScriptTab.spScript].Items.Add(ex.Message);
				return;
			}
			m_storySlug = ChildText(doc.DocumentElement, ".//storySlug") ?? m_storyName;

			int characters = 0;
			foreach (XmlNode node in doc.SelectNodes("//storyBody/*"))
			{
				ScriptLine line = new ScriptLine();
				if (node.Name == "storyItem")
				{
					line.ObjID = ChildText(node, "objID");
					string slug = ChildText(node, "itemSlug") ?? ChildText(node, "mosAbstract") ?? ChildText(node, "abstract");
					line.Text = "[" + slug + "]";
					m_lists[(int)tagScriptTab.spResources].Items.Add(line.ObjID + "  " + slug);
				}
				else if (node.InnerText.Trim().Length > 0)
				{
					line.Text = node.InnerText;
					line.Seconds = characters / ReadRate;
					characters += line.Text.Length;
				}
				else
				{
					continue;
				}
				m_lists[(int)tagScriptTab.spScript].Items.Add(line);
			}
			foreach (XmlNode node in doc.SelectNodes("//roStorySend/mosExternalMetadata/*"))
			{
				m_lists[(int)tagScriptTab.spProperties].Items.Add(node.Name + ": " + node.InnerText);
			}
		}

		private static string ChildText(XmlNode node, string xpath)
		{
			XmlNode child = node.SelectSingleNode(xpath);
			return child != null ? child.InnerText : null;
		}

		private void OnScriptClick(object sender, MouseEventArgs e)
		{
			ListBox list = m_lists[(int)tagScriptTab.spScript];
			int index = list.IndexFromPoint(e.Location);
			ScriptLine line = index >= 0 ? list.Items[index] as ScriptLine : null;
			if (line == null)
			{
				return;
			}
			if (line.ObjID != null)
			{
				m_eventMulticaster.OnClickMosObject(line.ObjID);
			}
			else
			{
				m_eventMulticaster.OnClickStoryBody(line.Seconds, line.Text);
			}
		}

		private void OnTabsSelectedIndexChanged(object sender, EventArgs e)
		{
			m_eventMulticaster.OnTabSwitch((tagScriptTab)m_tabs.SelectedIndex);
		}
		#endregion
	}
}
