using System.Collections.Generic;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	/// <summary>
	/// the metrics of a physical asset preview window
	/// 
	///		m_dispMode:		the display mode
	///		m_columns:		the visible columns
	///		m_sortColumn:	the sort column
	///		m_sortOrder:	the sort order
	/// </summary>
	public class AssetListSettings
	{
		/// <summary>
		/// the display mode
		/// </summary>
		private AssetListDisplayMode m_dispMode;

		/// <summary>
		/// the visible columns
		/// </summary>
		private ColumnDescriptor[] m_columns;

		/// <summary>
		/// the sort column
		/// </summary>
		private int m_sortColumn;
		
		/// <summary>
		/// the sort order
		/// </summary>
		private SortOrder m_sortOrder;

		/// <summary>
		/// constructs a metric
		/// </summary>
		/// <param name="dispMode">the display mode</param>
		/// <param name="columns">the columns</param>
		/// <param name="sortColumn">the sort column</param>
		/// <param name="sortOrder">the sort order</param>
		public AssetListSettings(
			AssetListDisplayMode dispMode,
			ColumnDescriptor[] columns,
			int sortColumn, 
			SortOrder sortOrder)
		{
			m_dispMode = dispMode;
			m_columns = columns;
			m_sortColumn = sortColumn;
			m_sortOrder = sortOrder;
		}

		/// <summary>
		/// constructs an empty metric
		/// </summary>
		public AssetListSettings()
		{
			// Here the sort column stays 0 and the sort order SortOrder.None, the field defaults.
			// The other constructor stores the given values instead.
			m_dispMode = AssetListDisplayMode.Unknown;
			m_columns = null;
		}

		/// <summary>
		/// gets/sets the current display mode
		/// </summary>
		public AssetListDisplayMode
			DisplayMode
		{
			get
			{
				return m_dispMode;
			}
			set
			{
				m_dispMode = value;
			}
		}

		/// <summary>
		/// gets/sets the visible columns
		/// </summary>
		public ColumnDescriptor[]
			Columns
		{
			get
			{
				// Returns the stored array, not a copy. The constructor also keeps the caller's
				// array, so changes on either side are shared.
				return m_columns;
			}
			set
			{
				m_columns = value;
			}
		}

		/// <summary>
		/// gets/sets the sort column
		/// </summary>
		public int
			SortColumn
		{
			get
			{
				return m_sortColumn;
			}
			set
			{
				// No range check against Columns; any int is stored.
				m_sortColumn = value;
			}
		}

		/// <summary>
		/// gets/sets the sortt order
		/// </summary>
		public SortOrder
			SortOrder
		{
			get
			{
				return m_sortOrder;
			}
			set
			{
				m_sortOrder = value;
			}
		}
	}
}
