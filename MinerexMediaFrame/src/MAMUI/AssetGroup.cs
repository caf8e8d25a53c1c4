/*
 * Holds a named, serializable list of asset URNs, where AddURN and RemoveURN match entries by URN
 * ID.
 */
using System;

using Minerex.MediaFrame;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUI
{
	[Serializable]
	public class AssetGroup
	{
		private string      m_groupName;
		private	System.Collections.ArrayList m_assetURNs;

        public AssetGroup()
        {
            m_assetURNs  = new System.Collections.ArrayList();
        }

		public AssetGroup( string groupName, URN[] urns )
		{
			m_assetURNs  = new System.Collections.ArrayList();
			m_groupName  = groupName;
			// The constructor and the AssetURNs setter add every URN as given, so duplicate IDs
			// can enter there; only AddURN rejects them.
			AddURNs( urns );
		}

		public string Name
		{
			get{ return m_groupName; }
			set{ m_groupName = value; }
		}

		protected void AddURNs( URN[] urns )
		{
			if ( urns != null )
			{
				foreach( URN urn in urns )
				{
					m_assetURNs.Add( urn );
				}
			}
		}

		public URN[] AssetURNs
		{
			// ToArray builds a new array, so changing it does not change the group.
			get{ return (URN[])m_assetURNs.ToArray( typeof(URN) ); }
			set
			{
				m_assetURNs.Clear();
				AddURNs( value );
			}
		}

		public bool AddURN( URN urnToAdd )
		{
			foreach( URN urn in m_assetURNs )
			{
				// A matching ID means nothing is added and the result is false.
				if ( urn.ID == urnToAdd.ID )
					return false;
			}

			m_assetURNs.Add( urnToAdd );
            return true;
		}

		public bool RemoveURN( URN urnToAdd )
		{
			foreach( URN urn in m_assetURNs )
			{
				if ( urn.ID == urnToAdd.ID )
				{
					// Removing inside the foreach works only because the method returns right
					// after; just the first matching entry is removed.
					m_assetURNs.Remove( urn );
					return true;
				}
			}

			return false;
		}
	}
}
