/*
 * Holds a named service-state value and defines text, hashing and equality on the name and value
 * together.
 */
namespace Minerex.MediaFrame
{
	using System;

    public class ServiceStateProperty
    {
        protected String name;

        protected Object value;

        public ServiceStateProperty()
        {
            // Defaults to an empty name and no value, rather than a null name.
            this.name = String.Empty;
            this.value = null;
        }

        public ServiceStateProperty(String name, Object value)
        {
            this.name  = name;
            this.value = value;
        }

        public String Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                return;
            }
        }

        public Object Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
                return;
            }
        }

        /// <summary>
        /// A null Value is shown as empty text.
        /// </summary>
        public override string ToString()
        {
            // For name Port and value 80, the text is "Port: 80".
            return String.Format("{0}: {1}", this.name, this.value);
        }

        /// <summary>
        /// Hash built from name and value, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the name hash times 31 with the value hash, wrapping on overflow; a
                // null name or value contributes 0, so a property with both null hashes to 0.
                int hash = (this.name == null) ? 0 : this.name.GetHashCode();
                return hash * 31 + ((this.value == null) ? 0 : this.value.GetHashCode());
            }
        }

        public override bool Equals(object obj)
        {
            ServiceStateProperty otherProperty = obj as ServiceStateProperty;
            if (otherProperty == null)
            {
                return false;
            }

            // Value is compared through its own Equals, so a boxed int 5 matches another boxed int
            // 5 but not a boxed long 5.
            if (this.value == null)
            {
                if (otherProperty.value != null)
                {
                    return false;
                }
            }
            else if (!this.value.Equals(otherProperty.value))
            {
                return false;
            }

            // Names are compared with string.Equals, which is ordinal and case-sensitive, so
            // "Port" and "port" differ.
            if (this.name == null)
            {
                if (otherProperty.name != null)
                {
                    return false;
                }
            }
            else if (!this.name.Equals(otherProperty.name))
            {
                return false;
            }

            return true;
        }
    }
}
