using System;
using System.Collections.Generic;
using System.Text;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	/// <summary>
	/// a descriptor for URI asset 
	/// properties
	/// </summary>
	public class URIAssetProperties
	{
		/// <summary>
		/// a list of the URI asset properties
		/// </summary>
		private static Dictionary<string, Type> m_properties;

		/// <summary>
		/// static constructor creates the
		/// list of URI asset properties
		/// </summary>
		static URIAssetProperties()
		{
			// Dictionary.Add throws on a repeated key, so each name may appear only once. A
			// duplicate would make the type initializer fail, and every later use of the class
			// would throw.
			m_properties = new Dictionary<string, Type>();
			m_properties.Add("URIAsset_Property_Name", typeof(string));
			m_properties.Add("URIAsset_Property_Type", typeof(RegisteredTypeDescriptor));
			m_properties.Add("URIAsset_Property_Domain", typeof(string));
			m_properties.Add("URIAsset_Property_Device", typeof(string));
			m_properties.Add("URIAsset_Property_Location", typeof(string));
		}

		/// <summary>
		/// Looking up the type of a URI asset property
		/// </summary>
		/// <param name="propertyName">the name of the property</param>
		/// <returns>the type of the value</returns>
		public static Type GetPropertyType(string propertyName)
		{
			Type pt = null;
			// Unknown names give null rather than throwing. A null name still throws, because
			// ContainsKey rejects a null key.
			if (m_properties.ContainsKey(propertyName))
				pt = m_properties[propertyName];
			return pt;
		}

		/// <summary>
		/// gets the localized name of the URIAsset property
		/// </summary>
		/// <param name="propertyName">the name of the property</param>
		/// <returns>the localized name</returns>
		public static string GetLocalizedPropetyText(string propertyName)
		{
			string txt = null;
			// Gives null for an unknown name, and also when the resources hold no entry for a
			// known one.
			if (m_properties.ContainsKey(propertyName))
				txt = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.
					Resources.ResourceManager.GetString(
					propertyName,
					Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.
					Resources.Culture);
			return txt;
		}

		/// <summary>
		/// a dictionaryEntry for all properties
		/// </summary>
		/// <returns>a dictionaryEntry</returns>
		public static Dictionary<string, Type>
			GetProperties()
		{
			// Returns the stored dictionary itself, not a copy. Anything added through it changes
			// lookups for all callers, and the temporal class copies whatever it holds when that
			// class initializes.
			return m_properties;
		}
	}

	/// <summary>
	/// a descriptor for the temporal URI asset 
	/// properties
	/// </summary>
	public class TemporalURIAssetProperties : URIAssetProperties
	{
		/// <summary>
		/// a list of the temporal URI asset properties
		/// </summary>
		private static Dictionary<string, Type> m_properties;

		/// <summary>
		/// static constructor creates the
		/// list of temporal URI asset properties
		/// </summary>
		static TemporalURIAssetProperties()
		{
			// Starting from a copy of the base entries makes the temporal set a superset.
			// Re-adding any base key here would throw.
			m_properties = new Dictionary<string, Type>
				(URIAssetProperties.GetProperties());
			m_properties.Add(
				"TemporalURIAsset_Property_AbsoluteStart",
				typeof(TemporalPoint));
			m_properties.Add(
				"TemporalURIAsset_Property_MaterialStart",
				typeof(TemporalSpan));
			m_properties.Add(
				"TemporalURIAsset_Property_MaterialDuration",
				typeof(TemporalSpan));
			m_properties.Add(
				"TemporalURIAsset_Property_SampleRate",
				typeof(TemporalSampleRate));
		}

		/// <summary>
		/// Looking up the type of a URI asset property
		/// </summary>
		/// <param name="propertyName">the name of the property</param>
		/// <returns>the type of the value</returns>
		public static Type GetPropertyType(string propertyName)
		{
			// Static members are not virtual, so the class named in the call decides which set is
			// searched. URIAssetProperties.GetPropertyType never finds the temporal keys.
			Type pt = null;
			if (m_properties.ContainsKey(propertyName))
				pt = m_properties[propertyName];
			return pt;
		}

		/// <summary>
		/// gets the localized name of the URIAsset property
		/// </summary>
		/// <param name="propertyName">the name of the property</param>
		/// <returns>the localized name</returns>
		public static string GetLocalizedPropetyText(string propertyName)
		{
			string txt = null;
			if (m_properties.ContainsKey(propertyName))
			{
				// This looks up text with the thread's CurrentCulture, while the base version
				// passes Resources.Culture. The two may give different languages when those
				// cultures differ.
				System.Resources.ResourceManager resourceManager =
					new System.Resources.ResourceManager(
					"Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources",
					System.Reflection.Assembly.GetExecutingAssembly());
				if (resourceManager != null)
				{
					System.Globalization.CultureInfo culture =
						System.Threading.Thread.CurrentThread.CurrentCulture;
					txt = resourceManager.GetString(propertyName, culture);
				}
			}
			return txt;
		}

		/// <summary>
		/// a dictionaryEntry for all properties
		/// </summary>
		/// <returns>a dictionaryEntry</returns>
		public static Dictionary<string, Type>
			GetProperties()
		{
			return m_properties;
		}
	}
}
