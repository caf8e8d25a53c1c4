using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Ingest
{
	/// <summary>
	/// Equality compares URI text, status and status info, and GetHashCode uses the same values,
	/// so equal instances hash alike in a dictionary or set.
	/// </summary>
	[Serializable]
	[XmlInclude( typeof( URI ) )]
	[XmlType( "IngestAssetInfo" )]
    [Obsolete]
	public class IngestAssetInfo
	{
		private URI uri;
		private IngestAssetStatusEnum status;
		private string statusInfo;

		public IngestAssetInfo ()
		{
		}

		public IngestAssetInfo ( URI uri, IngestAssetStatusEnum status, string statusInfo )
		{
			this.uri		= uri;
			this.status		= status;
			this.statusInfo = statusInfo;
		}

		[XmlElement( "Uri" )]
		public URI URI
		{
			get { return this.uri; }
			set { this.uri = value; }
		}

		[XmlElement( "Status" )]
		public IngestAssetStatusEnum Status
		{
			get { return this.status; }
			set { this.status = value; }
		}

		[XmlElement( "StatusInfo" )]
		public string StatusInfo
		{
			get { return this.statusInfo; }
			set { this.statusInfo = value; }
		}

		public override bool Equals( object obj )
		{
			IngestAssetInfo ai = obj as IngestAssetInfo;
			if ( ai == null ) return false;

			// URIs are compared by their text; a null URI matches only another null URI.
			if ( ( this.uri == null ? null : this.uri.ToString() ) != ( ai.uri == null ? null : ai.uri.ToString() ) ) return false;
			if ( this.status != ai.status ) return false;
			if ( this.statusInfo != ai.statusInfo ) return false;

			return true;
		}

		public override int GetHashCode()
		{
			string u = this.uri == null ? null : this.uri.ToString();
			return ( u == null ? 0 : u.GetHashCode() ) ^ this.status.GetHashCode() ^ ( this.statusInfo == null ? 0 : this.statusInfo.GetHashCode() );
		}
	}
}
