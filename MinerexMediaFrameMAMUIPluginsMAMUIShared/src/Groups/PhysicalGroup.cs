/*
 * Group of asset items: it rejects URIs whose registered type category is container, device or
 * metadata and accepts every other category. Each accepted URI is decoded into AssetInfo from the
 * asset manager service. It serializes with the physical flag true, so SerializableGroup.ToGroup
 * rebuilds it as a PhysicalGroup.
 */
using System;
using System.Collections.Generic;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
	public class PhysicalGroup: Group
	{

        public override SerializableGroup ToSerializableGroup()
        {
            return new SerializableGroup(m_name,m_symbolicContents, true, m_id);
        }

		public override bool CheckRegisteredType(RegisteredType regType)
		{
			if ((regType.Category == "container") ||
				(regType.Category == "device") ||
				(regType.Category == "metadata"))
				return false;
			else
				return true;
		}

		/// <summary>
		/// Replaces the slot first, then returns true only when the URI strings of the old and new
		/// info differ; a non-AssetInfo argument or any exception returns false.
		/// </summary>
		public override bool UpdateDecodedItem(int index, object o)
		{
			AssetInfo decoded;
			decoded = o as AssetInfo;
			if (decoded == null)
				return false;
			try
			{
				AssetInfo old = m_decodedContents[index] as AssetInfo;

				m_decodedContents[index] = decoded;
				if (old.URI.ToString() != decoded.URI.ToString())
					return true;
				return false;
			}
			catch
			{
				return false;
			}
		}

		

		public override object DecodeSymbolic(URI uri)
		{
			AssetInfo decoded = null;
			try
			{
				decoded = AssetManagerService.GetInstance().GetAssetInfo(uri);
			}
			catch
			{
			}
			// On a failed or empty lookup a bare AssetInfo built from the URI is used, so decoding
			// never yields null.
			if (decoded == null)
				decoded = new AssetInfo(uri);
			return decoded;
		}

		public override bool CheckDecodedType(object decoded)
		{
			if (decoded as AssetInfo != null)
				return true;
			else
				return false;
		}

		public AssetInfo[] GetTypedDecodedContents()
		{
			lock (m_decodedContents)
			{
				List<AssetInfo> list = new List<AssetInfo>();
				foreach (object o in m_decodedContents)
				{
					// Entries that are not AssetInfo become null, keeping the array the same
					// length as the decoded list.
					list.Add(o as AssetInfo);
				}
				return list.ToArray();
			}
		}


        public PhysicalGroup(string name, Group.GroupLevel level, List<URI> contents, Guid id) : base(name, level, contents, id)
		{
		}

		public PhysicalGroup(string name, Group.GroupLevel level) : base(name, level)
		{
		}

	}
}
