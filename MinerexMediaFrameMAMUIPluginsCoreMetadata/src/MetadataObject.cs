using System;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;

using Minerex.MediaFrame.Metadata;


namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
	///<summary>
	///This is the base class for objects that can implement the IMetadataEditor interface
	///</summary>
	internal class MetadataObject : UndoableObject, IMetadataEditor
	{
		#region Constructor
		/// <summary>
		/// Base for editors bound to one MetadataEntry; derived editors use m_me for the asset's
		/// urn and uri when calling the metadata service.
		/// </summary>
		public MetadataObject(MetadataEntry me, string identity)
			: base(identity)
		{
			m_me = me;
		}
		#endregion Constructor

		#region IMetadataEditor Members
		public virtual void Serialize()
		{
		}

		public virtual void Deserialize()
		{
		}

		///<summary>
		///Update the display control from the cached data
		///</summary>
		///<param name="dontUpdateFocussed">Set to true if the visual data should be
		/// updated if it currently has focus</param>
		public virtual void UpdateDisplayControlFromCache(bool dontUpdateFocussed)
		{
		}

		public virtual void UpdateCacheFromDisplayControl()
		{
		}

		///<summary>
		///clear the display control without modifying any of the cached data
		///</summary>
		public virtual void ClearDisplayControl()
		{
		}

		/// <summary>
		/// Defaults to false, so an editor that does not override this is never reported as holding
		/// unsaved data.
		/// </summary>
		public virtual bool IsDisplayControlDataModified()
		{
			return false;
		}

		public virtual MetadataEntry MetadataEntry
		{
			get 
			{
				return m_me;
			}
			set
			{
				m_me = value;
			}
		}
		#endregion IMetadataEditor Members

		#region Member Variables
		protected MetadataEntry m_me;
		#endregion Member Variables
	}
}
