using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// A domain represents a self-governed piece of a network with
	/// an available domain name.
	/// </summary>
	[Serializable, XmlType("DomainIdentity")]
	public class DomainIdentity : Identity
	{
		/// <summary>
		/// Default contructor
		/// </summary>
		public DomainIdentity () : base () { }

		/// <summary>
		/// Constructor which initializes DomainIdentity to a URIType and 
		/// an online status
		/// </summary>
		/// <param name="domain">URIType which will be set for the DomainIdentity</param>
		/// <param name="isOnline">Online status of the DomainIdentity</param>
		[ Obsolete( "The isOnline boolean value has been removed in favor of a ServiceState parameter." ) ]
		public DomainIdentity ( URI domain, bool isOnline ) : 
			base ( domain, isOnline ){ }

		/// <summary>
		/// Takes a ServiceState in place of the obsolete bool overload and hands both arguments
		/// straight to Identity.
		/// </summary>
		public DomainIdentity ( URI domain, ServiceState state ) : 
			base ( domain, state ){ }

		/// <summary>
		/// Name The name of the domain.
		/// </summary>
		[XmlIgnore]
		public override string Name 
		{ 
			// Name has no storage of its own; setting it rewrites the Domain of the held URI.
			get { return this.uri.Domain; } 
			set { this.uri.Domain = value; }
		}
	}
}
