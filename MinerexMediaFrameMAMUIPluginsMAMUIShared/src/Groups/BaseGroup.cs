/*
 * Holds a named, identified collection of URIs and a form of it that can be saved and restored.
 * BaseGroup stores the name, the URI list and a Guid. SerializableGroup adds a physical flag and
 * exposes the URI list as a settable property. It converts to and from the concrete group types,
 * choosing PhysicalGroup or LogicalGroup by that flag while keeping the name, contents and id.
 */
using System;
using System.Collections.Generic;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
	public class BaseGroup
	{
		protected string m_name;
		/// <summary>
		/// Constructors that take a list keep the caller's reference, so changes made through the
		/// group and through that list are shared.
		/// </summary>
		protected List<URI> m_symbolicContents;
		protected Guid m_id;

        public virtual string Name
        {
            get { return m_name; }
            // The name reference is swapped atomically.
            set { System.Threading.Interlocked.Exchange(ref m_name, value); } 
        }

		public Guid Id
		{
			get { return m_id; }
			set { 
				m_id = value; 
			}
		}

		public BaseGroup()
		{
			m_symbolicContents = new List<URI>();
			m_id = Guid.NewGuid();
		}

		public BaseGroup(string name, List<URI> symbolicContents)
		{
			m_name = name;
			m_symbolicContents = symbolicContents;
			m_id = Guid.NewGuid();
		}

		public BaseGroup(string name, List<URI> symbolicContents, Guid id)
		{
			m_name = name;
			m_symbolicContents = symbolicContents;
			m_id = id;
		}

		public BaseGroup(string name)
		{
			m_name = name;
			m_symbolicContents = new List<URI>();
			m_id = Guid.NewGuid();
		}


		public int CountItems() 
		{
			return m_symbolicContents.Count;
		}

	}

	public class SerializableGroup : BaseGroup
	{
		private bool m_isPhysical;

		public bool Physical
		{
			get { return m_isPhysical; }
            set { m_isPhysical = value; }
		}

		public List<URI> SymbolicContents
		{
			get { return m_symbolicContents; }
			set { m_symbolicContents = value; }
		}

		public SerializableGroup()
		{
		}

		public SerializableGroup(string name, List<URI> symbolicContents, bool isPhysical, Guid id) :
			base(name, symbolicContents, id)
		{
			m_isPhysical = isPhysical;
		}

		/// <summary>
		/// The level is not part of the serializable form, so the caller supplies it; the id is
		/// passed through so the rebuilt group keeps its identity.
		/// </summary>
		public Group ToGroup(Group.GroupLevel level)
		{
			if (m_isPhysical)
			{
				return new PhysicalGroup(m_name, level, m_symbolicContents, m_id);
			}
			else
			{
				return new LogicalGroup(m_name, level, m_symbolicContents, m_id);
			}
		}

		public static SerializableGroup FromGroup(Group group)
		{
			SerializableGroup converted = group.ToSerializableGroup();

			return converted;
		}
	}
}
