/*
 * Group of metadata items: it accepts only URIs whose registered type category is "metadata" and
 * decodes each one into a LogicalAsset from the metadata service. It serializes with the physical
 * flag false, so SerializableGroup.ToGroup rebuilds it as a LogicalGroup.
 */
using System;
using System.Collections.Generic;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
	public class LogicalGroup: Group
	{

        public override SerializableGroup ToSerializableGroup()
        {
            return new SerializableGroup(m_name,m_symbolicContents,false, m_id);
        }

		public override bool CheckRegisteredType(RegisteredType regType)
		{
			if (regType.Category == "metadata")
				return true;
			else
				return false;
		}

		/// <summary>
		/// Stores the new asset before comparing, and returns true only when its name differs from
		/// the old one; a non-LogicalAsset argument or any exception returns false.
		/// </summary>
		public override bool UpdateDecodedItem(int index, object o)
		{
			LogicalAsset decoded;
			decoded = o as LogicalAsset;
			if (decoded == null)
				return false;
			try
			{
				LogicalAsset old = m_decodedContents[index] as LogicalAsset;

				m_decodedContents[index] = decoded;
				if (old.Name != decoded.Name)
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
			LogicalAsset decoded = null;
			try
			{
				decoded = MetadataService.GetInstance().GetLogicalAsset(uri);
			}
			catch
			{
			}
			// When the lookup throws or finds nothing, a placeholder with empty fields, named
			// after the URI's asset ID, is returned, so decoding never yields null.
			if (decoded == null)
			{
				decoded = new LogicalAsset(uri, null);
				decoded.Fields = new PropertyList();
				decoded.Name = uri.URL.AssetID;
			}
			return decoded;
		}

		public override bool CheckDecodedType(object decoded)
		{
			if (decoded as LogicalAsset != null)
				return true;
			else
				return false;
		}

		public LogicalAsset[] GetTypedDecodedContents()
		{
			lock (m_decodedContents)
			{
				List<LogicalAsset> list = new List<LogicalAsset>();
				foreach (object o in m_decodedContents)
				{
					// Entries that are not LogicalAsset become null, so the array length always
					// matches the decoded count.
					list.Add(o as LogicalAsset);
				}
				return list.ToArray();
			}
		}


        public LogicalGroup(string name, Group.GroupLevel level, List<URI> contents , Guid id) : base(name, level, contents, id)
		{
		}

		public LogicalGroup(string name, Group.GroupLevel level) : base(name, level)
		{
		}

	}
}
