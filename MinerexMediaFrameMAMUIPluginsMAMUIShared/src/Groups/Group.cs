/*
 * Base for groups that keep two parallel lists: symbolic URIs and the objects decoded from them,
 * where entry i of the decoded list belongs to entry i of the URI list. Subclasses decide which
 * registered types a group accepts, how a URI is decoded and how a decoded entry is replaced. Add,
 * Remove and ChangeURI edit the URI list first, then the decoded list at the same position, and
 * set the modified flag. GetDecodedContents rebuilds every decoded entry whenever the two counts
 * differ. Each list is locked separately, with the list object itself used as the lock.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
	public abstract class Group : BaseGroup
	{
		public enum GroupLevel
		{
			Global = 0,
			Local,
			Transient
		}

		protected List<object> m_decodedContents;
        protected GroupLevel m_groupLevel;
        /// <summary>
        /// Set by the Name and Level setters and by the mutating methods; constructors that take an
        /// id leave it false, while the name-only constructor sets it true.
        /// </summary>
        protected bool m_modified;


		public abstract bool UpdateDecodedItem(int index, object o);
		
		public abstract SerializableGroup ToSerializableGroup();

		public abstract object DecodeSymbolic(URI uri);
		public abstract bool CheckDecodedType(object decoded);
		public abstract bool CheckRegisteredType(RegisteredType regType);

        public GroupLevel Level
		{
			get { return m_groupLevel; }
            set { m_groupLevel = value; m_modified = true; }
		}

		public override string Name
		{
            get { return base.Name; }
			set { base.Name = value; m_modified = true; }
		}

        public bool Modified
        {
            get { return m_modified; }
            set { m_modified = value; }
        }

		/// <summary>
		/// Rebuilds the decoded list from scratch by decoding every URI in order, which keeps
		/// positions aligned; the wait cursor is shown while it runs.
		/// </summary>
		public void Refresh()
		{
			// this may take a while
			Cursor.Current = Cursors.WaitCursor;
			lock (m_decodedContents)
			{
				m_decodedContents.Clear();
				foreach (URI uri in m_symbolicContents) 
				{
					m_decodedContents.Add(DecodeSymbolic(uri));
				}
			}
			Cursor.Current = Cursors.Default;
		}

		public bool RefreshSingle(URI uri)
		{
			lock (m_decodedContents)
			{
				int i = -1;
				bool found = false;
				foreach (URI item in m_symbolicContents)
				{
					i++;
					if (item.Equals(uri))
					{
						found = true;
						break;
					}
				}
				// Returns false when the URI is not present; otherwise it re-decodes that position
				// and returns whatever UpdateDecodedItem reports.
				if (!found || (i == -1) || (i >= m_symbolicContents.Count))
					return false;
				else
				{
					object asset = DecodeSymbolic(m_symbolicContents[i]);
					return this.UpdateDecodedItem(i, asset);
				}
			}
		}

		public object[] GetDecodedContents()
		{
			lock (m_decodedContents)
			{
				// we will check here to see if the number of contents matches up to the
				// number of items in the array, if not, refresh
				if (m_decodedContents.Count != m_symbolicContents.Count)
				{
					Refresh();
				}

				return m_decodedContents.ToArray();
			}
		}

		public URI[] GetSymbolicContents()
		{
			lock (m_symbolicContents)
			{
				return m_symbolicContents.ToArray();
			}
		}

        public Group(string name, GroupLevel level, List<URI> symbolicContents, Guid id) : base(name, symbolicContents, id)
		{
			m_groupLevel = level;
			m_decodedContents = new List<object>();
		}

		public Group(string name, GroupLevel level) : base(name)
		{
			m_groupLevel = level;
			m_decodedContents = new List<object>();
            m_modified = true;
		}
		
		public void Add(URI uri)
		{
			lock (this.m_symbolicContents)
			{
				// A URI whose registered type the subclass rejects, or one already present by
				// Equals, is ignored and the group stays unmodified.
				if (!CheckRegisteredType(uri.RegisteredType))
					return;
				if (Contains(uri))
					return;
				m_symbolicContents.Add(uri);
			}

			lock (this.m_decodedContents)
			{
				// Appending at the end keeps the decoded entry at the same index as its URI while
				// the two lists are in step.
				m_decodedContents.Add(DecodeSymbolic(uri));
			}
            m_modified = true;
		}

		public void Add(URI uri, object decoded)
		{
			lock (this.m_symbolicContents)
			{
				if (!CheckRegisteredType(uri.RegisteredType))
					return;
				if (Contains(uri))
					return;
				m_symbolicContents.Add(uri);
			}

			lock (this.m_decodedContents)
			{
				// A supplied object of the wrong type is discarded and the URI is decoded instead.
				if (CheckDecodedType(decoded))
					m_decodedContents.Add(decoded);
				else
					m_decodedContents.Add(DecodeSymbolic(uri));
			}
            m_modified = true;
		}

		public void Remove(URI uri)
		{
			int marked = -1;
			lock (this.m_symbolicContents) 
			{
				foreach (URI u in m_symbolicContents) 
				{
					if (uri.Equals(u)) 
					{
						marked = m_symbolicContents.IndexOf(u);
						break;
					}
				}
				if (marked == -1)
					return;
				m_symbolicContents.RemoveAt(marked);
			}

			lock (this.m_decodedContents)
			{
				// The guard skips the decoded removal when the decoded list is shorter, as before
				// the first Refresh; GetDecodedContents then sees unequal counts and rebuilds.
				if (marked < m_decodedContents.Count)
					m_decodedContents.RemoveAt(marked);
			}
            m_modified = true;

		}

		public bool Contains(URI uri)
		{
			lock (this.m_symbolicContents)
			{
				return m_symbolicContents.Contains(uri);
			}
		}

		public void ChangeURI(URI oldURI, URI newURI)
		{
			int marked = -1;
			lock (this.m_symbolicContents) 
			{
				foreach (URI u in m_symbolicContents) 
				{
					if (oldURI.Equals(u)) 
					{
						marked = m_symbolicContents.IndexOf(u);
						break;
					}
				}
				if (marked == -1)
					return;
				m_symbolicContents[marked] = newURI;
			} 

			lock (this.m_decodedContents)
			{
				if (marked < m_decodedContents.Count)
					m_decodedContents[marked] = DecodeSymbolic(newURI);
			}
            m_modified = true;
		}
	}
}
