/*
 * Identifies a service by its .Net type, or by a name-only proxy when that type cannot be loaded.
 * Both classes write the same Service attribute to XML. GetMediaFrameService returns the real
 * class when Type.GetType resolves the name, and the proxy otherwise. Equality and hashing compare
 * only ServiceName, so a real instance and a proxy holding the same name string are equal.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// Identifies a service by its .Net type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ProxyMediaFrameService))]
    [XmlType("MediaFrameService")]
    public class MediaFrameService
    {
        private Type service;

        public MediaFrameService()
        {
        }

        public MediaFrameService(Type service)
        {
            this.service = service;
        }

        protected MediaFrameService(string serviceName)
        {
            // Type.GetType returns null for a name it cannot resolve, so this constructor refuses
            // names that only the proxy can carry.
            Type serviceType = Type.GetType(serviceName);
            if (serviceType == null)
                throw new NotSupportedException("MediaFrameService base class cannot be constructed when .Net Type is not available.");
            service = serviceType;
        }

        [XmlIgnore]
        public virtual Type Service
        {
            get { return service; }
        }

        [XmlAttribute("Service")]
        public virtual string ServiceName
        {
            get { return service == null ? null : service.AssemblyQualifiedName; }
            // The setter is used by XML deserialization. An unresolvable name leaves service null,
            // and the getter then returns null.
            set { service = Type.GetType(value); }
        }

        /// <summary>
        /// Returns a service for the given type name, or a proxy when the type
        /// cannot be loaded.
        /// </summary>
        internal static MediaFrameService GetMediaFrameService(string name)
        {
            // Type.GetType can throw for some names as well as return null, so both outcomes fall
            // back to a proxy.
            try
            {
                Type serviceType = Type.GetType(name);
                if (serviceType == null)
                    return new ProxyMediaFrameService(name);
                return new MediaFrameService(serviceType);
            }
            catch (Exception)
            {
                return new ProxyMediaFrameService(name);
            }
        }

        public override bool Equals(object obj)
        {
            MediaFrameService other = obj as MediaFrameService;
            if (other == null)
                return false;
            if (!string.Equals(ServiceName, other.ServiceName))
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            string name = ServiceName;
            // Null names hash to 0, which matches Equals, where two null names are equal.
            return name == null ? 0 : name.GetHashCode();
        }
    }

    /// <summary>
    /// A service known only by its name, for use where its .Net type is not available.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(MediaFrameService))]
    [XmlType("ProxyMediaFrameService")]
    public class ProxyMediaFrameService : MediaFrameService
    {
        private const string RetrievingTypeNotSupported = "Retrieving the .Net Types is not supported on the ProxyMediaFrameService class";

        private string serviceName;

        public ProxyMediaFrameService()
        {
        }

        public ProxyMediaFrameService(string serviceName)
        {
            this.serviceName = serviceName;
        }

        [XmlIgnore]
        public override Type Service
        {
            get
            {
                // Every read tries again to resolve the stored name. A null result and an
                // exception both surface as NotSupportedException.
                try
                {
                    Type serviceType = Type.GetType(serviceName);
                    if (serviceType == null)
                        throw new NotSupportedException(RetrievingTypeNotSupported);
                    return serviceType;
                }
                catch (Exception)
                {
                    throw new NotSupportedException(RetrievingTypeNotSupported);
                }
            }
        }

        [XmlAttribute("Service")]
        public override string ServiceName
        {
            // Returns the stored name as given, not an assembly-qualified form. This is the value
            // that Equals and GetHashCode compare.
            get { return serviceName; }
            set { serviceName = value; }
        }
    }
}
