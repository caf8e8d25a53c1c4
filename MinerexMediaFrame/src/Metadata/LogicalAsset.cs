/*
 * Holds two lists, associated temporal URIs and keywords, on top of what MetadataEntry carries,
 * and exposes them to XmlSerializer as arrays. Both constructors start the lists empty. The
 * setters replace each list with a copy of the given array, and the getters hand out copies.
 * Equals and GetHashCode look only at these two lists.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Minerex.MediaFrame.Metadata
{
	/// <summary>
	/// LogicalAsset is a container for user and application metadata
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(TemporalURI))]
	[XmlInclude(typeof(Keyword))]
	[XmlType("LogicalAsset")]
	public class LogicalAsset : MetadataEntry
	{
		protected List<TemporalURI> associatedUris;
		protected List<Keyword> keywords;

		public LogicalAsset() : base()
		{
			this.associatedUris = new List<TemporalURI>();
			this.keywords = new List<Keyword>();
		}

		public LogicalAsset(URI uri, PropertyList fieldList) : base(uri, fieldList)
		{
			this.associatedUris = new List<TemporalURI>();
			this.keywords = new List<Keyword>();
		}

		[XmlElement("AssociatedUris")]
		public TemporalURI[] AssociatedUris
		{
			get
			{
				// ToArray returns a snapshot, so editing the returned array does not change this
				// asset.
				return associatedUris.ToArray();
			}
			set
			{
				// A null array leaves an empty list rather than null.
				if (value == null)
				{
					this.associatedUris = new List<TemporalURI>();
					return;
				}
				this.associatedUris = new List<TemporalURI>(value.Length);
				this.associatedUris.AddRange(value);
			}
		}

		[XmlElement("Keywords")]
		public Keyword[] Keywords
		{
			get
			{
				return keywords.ToArray();
			}
			set
			{
				if (value == null)
				{
					this.keywords = new List<Keyword>();
					return;
				}
				this.keywords = new List<Keyword>(value.Length);
				this.keywords.AddRange(value);
			}
		}

		/// <summary>
		/// Compares counts, then membership through the elements' Equals, so order is ignored:
		/// keywords [a, b] match [b, a].
		/// </summary>
		public override bool Equals(object obj)
		{
			LogicalAsset la = obj as LogicalAsset;
			if (la == null)
				return false;

			if (la.keywords == null)
			{
				if (this.keywords != null)
					return false;
			}
			else
			{
				if (la.keywords.Count != this.keywords.Count)
					return false;

				foreach (Keyword keyword in this.keywords)
				{
					if (!la.keywords.Contains(keyword))
						return false;
				}
			}

			if (la.associatedUris == null)
			{
				if (this.associatedUris != null)
					return false;
			}
			else
			{
				if (la.associatedUris.Count != this.associatedUris.Count)
					return false;

				foreach (TemporalURI associatedUri in this.associatedUris)
				{
					if (!la.associatedUris.Contains(associatedUri))
						return false;
				}
			}

			return true;
		}

		public override int GetHashCode()
		{
			// Built from list sizes only, so equal assets get equal hashes; 2 keywords and 3 URIs
			// give 2*31+3 = 65.
			return (keywords == null ? 0 : keywords.Count) * 31 + (associatedUris == null ? 0 : associatedUris.Count);
		}
	}
}
