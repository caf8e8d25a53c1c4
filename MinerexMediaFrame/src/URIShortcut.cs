/*
 * Gives a name to a list of URIs. AddURI and RemoveURI match entries by their ToString text.
 */
using System;
using System.Collections.Generic;
using Minerex.MediaFrame;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// A named list of URIs.
	/// </summary>
	[Serializable]
	public class URIShortcut
	{
		private String shortcutName;
		private List<URI> uriList;

		/// <summary>
		/// Leaves uriList null until URIs is set.
		/// </summary>
		public URIShortcut() : base()
		{
		}

		public URIShortcut(String shortcutName, URI[] uris) : base()
		{
			this.shortcutName = shortcutName;
			this.uriList = new List<URI>();
			uriList.AddRange(uris);
		}

		public String Name
		{
			get
			{
				return this.shortcutName;
			}
			set
			{
				this.shortcutName = value;
			}
		}

		public URI[] URIs
		{
			get
			{
				return this.uriList.ToArray();
			}
			set
			{
				this.uriList = new List<URI>(value.Length);
				this.uriList.AddRange(value);
			}
		}

		/// <summary>
		/// Refuses a URI whose string form is already present, returning false and leaving the list
		/// unchanged.
		/// </summary>
		public bool AddURI(URI uriToAdd)
		{
			foreach (URI uri in this.uriList)
			{
				if (uri.ToString() == uriToAdd.ToString())
				{
					return false;
				}
			}
			this.uriList.Add(uriToAdd);
			return true;
		}

		/// <summary>
		/// Removes the first entry whose string form matches and returns true, or returns false if
		/// none match.
		/// </summary>
		public bool RemoveURI(URI uriToRemove)
		{
			foreach (URI uri in this.uriList)
			{
				if (uri.ToString() == uriToRemove.ToString())
				{
					this.uriList.Remove(uri);
					// Returning right after Remove keeps the foreach from continuing over the
					// changed list.
					return true;
				}
			}
			return false;
		}
	}
}
