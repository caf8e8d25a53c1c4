using System.Collections.Generic;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	/// <summary>
	/// a class holding information about
	/// the default phyiscal and logical asset
	/// columns
	/// </summary>
	public class DefaultColumns
	{
		/// <summary>
		/// a list of the default columns for
		/// a physical asset list
		/// </summary>
		private static List<ColumnDescriptor> m_dPAC;

		/// <summary>
		/// a list of the default columns for
		/// a logical asset list
		/// </summary>
		private static List<ColumnDescriptor> m_dLAC;

		/// <summary>
		/// a list of the default columns for
		/// a logical asset group
		/// </summary>
		private static List<ColumnDescriptor> m_dUAC;

		/// <summary>
		/// a list of the default columns for a
		/// temporal asset group
		/// </summary>
		private static List<ColumnDescriptor> m_dTAC;

		/// <summary>
		/// static constructor initialises
		/// the lists for the default column information
		/// </summary>
		static DefaultColumns()
		{
			//create the physical asset default column info
			try
			{
				// The order of the Add calls below is the order of the columns in the array each
				// getter returns.
				m_dPAC = new List<ColumnDescriptor>();
			}
			catch
			{
				return;
			}
			m_dPAC.Add(new ColumnDescriptor("Name", 200));
			m_dPAC.Add(new ColumnDescriptor("Duration", 150));
			m_dPAC.Add(new ColumnDescriptor("IsRecording", 50));
			m_dPAC.Add(new ColumnDescriptor("SampleRate", 100));
			m_dPAC.Add(new ColumnDescriptor("VideoCompression", 100));
			m_dPAC.Add(new ColumnDescriptor("BroadcastVideoFormat", 50));
			m_dPAC.Add(new ColumnDescriptor("Location_Online_Offline", 100));

			//create the logical asset default column info
			try
			{
				m_dLAC = new List<ColumnDescriptor>();
			}
			catch
			{
				return;
			}
			// These three names come from the core metadata lookup rather than literals, so they
			// follow whatever name that lookup gives each predefined field.
			m_dLAC.Add(new ColumnDescriptor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(Minerex.MediaFrame.Metadata.PredefinedMetadata.MetadataName), 200));
			// No predefined duration field exists; the duration column is PrimaryPhysicalAsset_Duration below.
			// m_dLAC.Add(new ColumnDescriptor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(Minerex.MediaFrame.Metadata.PredefinedMetadata.DURATION), 100));
			m_dLAC.Add(new ColumnDescriptor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(Minerex.MediaFrame.Metadata.PredefinedMetadata.MetadataCreated), 150));
			m_dLAC.Add(new ColumnDescriptor("PrimaryPhysicalAsset_Duration", 100));
			m_dLAC.Add(new ColumnDescriptor("Location_Online_Offline", 100));
			m_dLAC.Add(new ColumnDescriptor("Proxy_Status", 100));

			//create the static/dynamic uri asset column info
			try
			{
				m_dUAC = new List<ColumnDescriptor>();
			}
			catch
			{
				return;
			}
			// These names match the keys in URIAssetProperties, so a column's value type and
			// localized header can be looked up by its name.
			m_dUAC.Add(new ColumnDescriptor("URIAsset_Property_Name", 200));
			m_dUAC.Add(new ColumnDescriptor("URIAsset_Property_Type", 175));
			m_dUAC.Add(new ColumnDescriptor("URIAsset_Property_Domain", 125));
			m_dUAC.Add(new ColumnDescriptor("URIAsset_Property_Device", 100));
			m_dUAC.Add(new ColumnDescriptor("URIAsset_Property_Location", 125));

			//create the temporal uri asset column info
			try
			{
				m_dTAC = new List<ColumnDescriptor>();
			}
			catch
			{
				return;
			}
			// The temporal list repeats the five URI columns in the same order and then adds the
			// four temporal ones, matching the keys of TemporalURIAssetProperties.
			m_dTAC.Add(new ColumnDescriptor("URIAsset_Property_Name", 200));
			m_dTAC.Add(new ColumnDescriptor("URIAsset_Property_Type", 175));
			m_dTAC.Add(new ColumnDescriptor("URIAsset_Property_Domain", 125));
			m_dTAC.Add(new ColumnDescriptor("URIAsset_Property_Device", 100));
			m_dTAC.Add(new ColumnDescriptor("URIAsset_Property_Location", 125));
			m_dTAC.Add(new ColumnDescriptor("TemporalURIAsset_Property_AbsoluteStart", 100));
			m_dTAC.Add(new ColumnDescriptor("TemporalURIAsset_Property_MaterialStart", 100));
			m_dTAC.Add(new ColumnDescriptor("TemporalURIAsset_Property_MaterialDuration", 100));
			m_dTAC.Add(new ColumnDescriptor("TemporalURIAsset_Property_SampleRate", 75));
		}

		/// <summary>
		/// gets an array of default columns for
		/// physical assets
		/// </summary>
		public static ColumnDescriptor[]
			DefaultPhysicalAssetColumns
		{
			get
			{
				// ToArray gives a new array on each call, so callers may reorder or drop entries
				// without touching the defaults. The ColumnDescriptor objects are shared, though,
				// so changing a Width on one changes it for every later caller.
				return m_dPAC.ToArray();
			}
		}

		/// <summary>
		/// gets an array of default columns for
		/// logical assets
		/// </summary>
		public static ColumnDescriptor[]
			DefaultLogicalAssetColumns
		{
			get
			{
				return m_dLAC.ToArray();
			}
		}

		/// <summary>
		/// gets an array of default columns for
		/// uri assets
		/// </summary>
		public static ColumnDescriptor[]
			DefaultURIAssetColumns
		{
			get
			{
				return m_dUAC.ToArray();
			}
		}

		/// <summary>
		/// gets an array of default columns for 
		/// a temporal asset group
		/// </summary>
		public static ColumnDescriptor[]
			DefaultTemporalURIAssetColumns
		{
			get
			{
				return m_dTAC.ToArray();
			}
		}
	}
}
