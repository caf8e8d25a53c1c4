/*
 * Holds a string array that is the caller's own array, null, or a new array of null slots.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
	public class URICollection
	{
		public string[] _URICollection;

		public URICollection(String[] URICollection)
		{
			_URICollection = URICollection;
		}

		public URICollection()
		{
			_URICollection = null;
		}

		public URICollection(int size)
		{
			// A negative size throws.
			_URICollection = new string[size];
		}
	}
}
