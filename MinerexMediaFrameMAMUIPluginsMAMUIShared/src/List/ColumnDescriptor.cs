using System.Collections.Generic;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	/// <summary>
	/// serializable class used for defaults
	/// columns, sizes and sort setting
	/// for the preview windows
	///
	/// m_name: string holding the name of the column
	/// m_width: integer value if the columns width
	/// </summary>
	public class ColumnDescriptor
	{
		private string	m_name;
		private int		m_width;

		/// <summary>
		/// Leaves Name null and Width zero until the setters run.
		/// </summary>
		public ColumnDescriptor()
		{
		}

		/// <summary>
		/// Name serves as the column key and must match a property or resource name for lookups by
		/// name to find it.
		/// </summary>
		public ColumnDescriptor(string name, int width)
		{
			m_name = name;
			m_width = width;
		}

		/// <summary>
		/// gets/sets the name
		/// </summary>
		public string
			Name
		{
			get 
			{
				return m_name;
			}
			set
			{
				m_name = value; 
			}
		}

		/// <summary>
		/// gets/sets the width
		/// </summary>
		public int Width
		{
			get
			{
				return m_width;
			}
			set
			{
				m_width = value;
			}
		}
	}
}
