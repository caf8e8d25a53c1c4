/*
 * Models service and device identities that pair a URI with a ServiceState and serialize to XML
 * through XmlSerializer attributes. Identity treats two identities as equal when their URI string
 * forms match, ignoring state. Each subclass first requires base equality and then compares its
 * own fields. Every GetHashCode ends in the base URI hash, so equal objects hash alike.
 * ServiceIdentity keeps its services in one list exposed through three views, of which only the
 * service-name strings are serialized. Version values travel in XML as strings, because the
 * Version-typed properties are marked XmlIgnore.
 */
namespace Minerex.MediaFrame
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    [Serializable]
    [XmlInclude(typeof(URI))]
    [XmlType("Identity")]
    public class Identity
    {
        /// <summary>
        /// Can be null when a constructor or the Uri setter receives null; Equals and GetHashCode
        /// test for that case.
        /// </summary>
        protected URI uri;

        protected ServiceState state;

        #region constructors
        
        /// <summary>
        /// Starts with an empty URI and Offline. XmlSerializer needs this parameterless constructor
        /// to create the object before it fills in the serialized Uri and IsOnline elements.
        /// </summary>
        public Identity()
        {
            this.uri = new URI();
            this.state = ServiceState.Offline;
        }

        /// <summary>
        /// Maps true to Online and false to Offline, so this constructor can produce no other
        /// ServiceState value.
        /// </summary>
        [Obsolete("The isOnline boolean value has been removed in favor of a ServiceState parameter.")]
        public Identity(URI uri, bool isOnline)
        {
            this.uri = uri;
            if (isOnline)
            {
                this.state = ServiceState.Online;
            }
            else
            {
                this.state = ServiceState.Offline;
            }
        }

        public Identity(URI uri, ServiceState state)
        {
            this.uri = uri;
            this.state = state;
        }

        public Identity(URI uri)
        {
            this.uri = uri;
            this.state = ServiceState.Offline;
        }

        /// <summary>
        /// Takes the uri and state of an existing identity; WebServiceIdentity uses it to wrap an
        /// identity it is given.
        /// </summary>
        protected Identity(Identity identity)
        {
            this.uri = identity.uri;
            this.state = identity.state;
        }

        #endregion

        #region properties

        /// <summary>
        /// Not serialized. The getter formats the URI as a string and the setter replaces uri with
        /// the result of URI.Parse, so the XML round-trip goes through Uri instead.
        /// </summary>
        [XmlIgnore]
        public virtual string Name
        {
            get
            {
                return uri.ToString();
            }
            set
            {
                uri = URI.Parse(value);
            }
        }

        [XmlElement("Uri")]
        public URI Uri
        {
          get
          {
            return this.uri;
          }
          set
          {
            this.uri = value;
          }
        }

        /// <summary>
        /// Any state other than Online reads as false, and assigning false writes Offline whatever
        /// the previous state was.
        /// </summary>
        [Obsolete("Identity.State provides a clearer picture of the current state of the service or device")]
        [XmlIgnore]
        public virtual bool IsOnline
        {
            get
            {
                return this.state == ServiceState.Online;
            }
            set
            {
                if (value)
                {
                    this.state = ServiceState.Online;
                }
                else
                {
                    this.state = ServiceState.Offline;
                }
            }
        }

        /// <summary>
        /// The element keeps the name IsOnline but carries the full ServiceState value rather than
        /// a boolean.
        /// </summary>
        [XmlElement("IsOnline")]
        public virtual ServiceState State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        public bool IsLocal
        {
            get { return uri.IsLocal; }
        }

        #endregion

        #region overloads
        /// <summary>
        /// Compares only the URI string forms. Two identities whose URIs format the same are equal
        /// even if one is Online and the other Offline, and two identities with null URIs are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            Identity identity = obj as Identity;

            if (identity == null)
            {
                return false;
            }

            if (this.uri == null)
            {
                if (identity.uri != null)
                {
                    return false;
                }
            }
            else
            {
                if (identity.uri == null || this.uri.ToString() != identity.uri.ToString())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Hashes the URI string form, the same value Equals compares, so equal identities hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.uri == null ? 0 : this.uri.ToString().GetHashCode();
        }

        /// <summary>
        /// Uses the virtual Name, so a ServiceIdentity prints its device name here rather than the
        /// whole URI, followed by a comma and the state name.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1}", Name, state.ToString());
        }
        #endregion
    }

    [Serializable]
    [XmlType("WebServiceIdentity")]
    [XmlInclude(typeof(Identity))]
    public class WebServiceIdentity : Identity
    {
        protected string webAddress;

        /// <summary>
        /// Left null by the two non-default constructors; ComponentVersionString's getter returns
        /// null in that case.
        /// </summary>
        protected Version componentVersion;

        #region constructors
        /// <summary>
        /// Defaults to an empty address and a Version of 0.0, so a deserialized object without
        /// those elements still has values.
        /// </summary>
        public WebServiceIdentity()
        {
            webAddress = String.Empty;
            componentVersion = new Version();
        }

        public WebServiceIdentity(URI uri, ServiceState state, string webAddress)
            :base(uri, state)
        {
            this.webAddress = webAddress;
        }

        public WebServiceIdentity(Identity identity, string webAddress)
            :base(identity) 
        {
            this.webAddress = webAddress;
        }
        #endregion

        #region properties
        [XmlElement("WebAddress")]
        public string WebAddress
        {
            get { return webAddress; }
            set { webAddress = value; }
        }

        [XmlIgnore]
        public Version ComponentVersion
        {
            get { return componentVersion; }
            set { componentVersion = value; }
        }

        /// <summary>
        /// Serialized form of ComponentVersion. A null or empty string becomes Version 0.0; any
        /// other text goes through the Version string constructor, so "2.1" yields major 2 and
        /// minor 1, and a malformed string throws.
        /// </summary>
        [XmlElement("ComponentVersion")]
        public string ComponentVersionString
        {
            get { return componentVersion == null ? null : componentVersion.ToString(); }
            set { componentVersion = string.IsNullOrEmpty(value) ? new Version() : new Version(value); }
        }
        #endregion

        #region overloads
        /// <summary>
        /// Requires another WebServiceIdentity with an equal URI and the same web address by string
        /// equality; ComponentVersion is not part of the comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            WebServiceIdentity wsi = obj as WebServiceIdentity;

            if (wsi == null)
            {
                return false;
            }

            if (!base.Equals(wsi))
            {
                return false;
            }

            if (this.webAddress != wsi.webAddress)
            {
                return false;
            }

            return true;
        }
    
        /// <summary>
        /// The base URI hash is enough, because equal WebServiceIdentity objects must already have
        /// equal URIs.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
  }

  [Serializable]
  [XmlInclude(typeof(Identity))]
  [XmlType("ServiceIdentity")]
  public class ServiceIdentity : Identity
  {
    /// <summary>
    /// The single store behind Services, MediaFrameServices and StringServices. Each setter
    /// replaces the whole list and turns null into an empty list.
    /// </summary>
    protected List<MediaFrameService> services;

    /// <summary>
    /// Every constructor sets this from MediaFrameTypes.Version, so it holds the library's
    /// interface version unless a setter changes it.
    /// </summary>
    protected Version interfaceVersion;

    protected Version componentVersion;

    protected string url;

    #region constructors

    public ServiceIdentity()
    {
      this.services = new List<MediaFrameService>();
      this.interfaceVersion = MediaFrameTypes.Version;
      this.componentVersion = new Version();
      this.url = String.Empty;
    }

    /// <summary>
    /// Chains to the five-argument form with a component version of 0.0.
    /// </summary>
    [Obsolete("The isOnline boolean value has been removed in favor of a ServiceState parameter.")]
    public ServiceIdentity(URI uri, string url, bool isOnline, Type[] services)
      : this(uri, url, isOnline, services, new Version())
    {

    }

    public ServiceIdentity(URI uri, string url, ServiceState state, MediaFrameService[] services)
      : this(uri, url, state, services, new Version())
    {

    }

    [Obsolete("The isOnline boolean value has been removed in favor of a ServiceState parameter.")]
    public ServiceIdentity(URI uri, string url, bool isOnline, Type[] services, Version version)
      : base(uri, isOnline)
    {
      this.url = url;
      // Goes through the Services setter, which wraps each Type in a new MediaFrameService.
      this.Services = services;
      this.interfaceVersion = MediaFrameTypes.Version;
      this.componentVersion = version;
    }

    public ServiceIdentity(URI uri, string url, ServiceState state, MediaFrameService[] services, Version version)
      : base(uri, state)
    {
      this.url = url;
      // Unlike the property setters, this path hands services to List.AddRange, which throws
      // ArgumentNullException on null, so callers must pass an array, even if it is empty.
      this.services = new List<MediaFrameService>();
      this.services.AddRange(services);
      this.interfaceVersion = MediaFrameTypes.Version;
      this.componentVersion = version;
    }

    #endregion

    #region properties

    [XmlIgnore]
    public RegisteredType ServiceType
    {
      get { return uri.RegisteredType; }
    }

    [XmlIgnore]
    public string Domain
    {
      get { return uri.Domain; }
    }

    /// <summary>
    /// The getter turns each entry into its Service type in list order; the setter builds a new
    /// MediaFrameService around each Type.
    /// </summary>
    [XmlIgnore]

    public Type[] Services
    {
      get
      {
        List<Type> types = new List<Type>(services.Count);

        foreach (MediaFrameService mfs in services)
        {
          types.Add(mfs.Service);
        }

        return types.ToArray();
      }
      set
      {
        if (value == null)
        {
          services = new List<MediaFrameService>();
        }
        else
        {
          List<MediaFrameService> mfss = new List<MediaFrameService>(value.Length);

          foreach (Type type in value)
          {
            mfss.Add(new MediaFrameService(type));
          }

          services = mfss;
        }
      }
    }

    /// <summary>
    /// The getter returns a new array from ToArray, and the setter copies the elements into a new
    /// list, so changing either array afterwards leaves the stored list as it was.
    /// </summary>
    [XmlIgnore]
    public MediaFrameService[] MediaFrameServices
    {
        get 
        {
            return services.ToArray();
        }
        set
        {
            if (value == null)
            {
                services = new List<MediaFrameService>();
            }
            else
            {
                List<MediaFrameService> mfss = new List<MediaFrameService>(value.Length);

                foreach (MediaFrameService mfsc in value )
                {
                    mfss.Add(mfsc);
                }

                services = mfss;
            }
        }
    }

    /// <summary>
    /// The only serialized view of the services, written as Types elements holding each
    /// ServiceName. On read, each name is turned back into a service through
    /// MediaFrameService.GetMediaFrameService.
    /// </summary>
    [XmlElement("Types")]
    public string[] StringServices
    {
      get
      {
        List<string> strings = new List<string>(services.Count);

        foreach (MediaFrameService mfs in services)
        {
          strings.Add(mfs.ServiceName);
        }

        return strings.ToArray();
      }
      set
      {
        if (value == null)
        {
          services = new List<MediaFrameService>();
        }
        else
        {
          List<MediaFrameService> mfss = new List<MediaFrameService>(value.Length);

          foreach (string s in value)
          {
            mfss.Add(MediaFrameService.GetMediaFrameService(s));
          }

          services = mfss;
        }
      }
    }

    [XmlElement("Url")]
    public string URL
    {
      get { return url; }
      set { url = value; }
    }

    [XmlIgnore]
    public Version InterfaceVersion
    {
      get { return interfaceVersion; }
      set { interfaceVersion = value; }
    }

    [XmlIgnore]
    public Version ComponentVersion
    {
      get { return componentVersion; }
      set { componentVersion = value; }
    }

    /// <summary>
    /// Parses with the Version string constructor and has no empty-string fallback like
    /// WebServiceIdentity's, so a null, empty or malformed value throws.
    /// </summary>
    [XmlElement("InterfaceVersion")]
    public string InterfaceVersionString
    {
      get { return interfaceVersion.ToString(); }
      set { interfaceVersion = new Version(value); }
    }

    [XmlElement("ComponentVersion")]
    public string ComponentVersionString
    {
      get { return componentVersion.ToString(); }
      set { componentVersion = new Version(value); }
    }

    /// <summary>
    /// Reads and writes only the Device part of the URI, so ToString shows the device, while Equals
    /// and GetHashCode still use the full URI string.
    /// </summary>
    [XmlIgnore]
    public override string Name
    {
      get
      {
        return uri.Device;
      }
      set
      {
        uri.Device = value;
      }
    }

    #endregion

    #region overloads

    /// <summary>
    /// Adds the url, both versions and the services to the URI check. Services are matched by count
    /// and by List.Contains, which uses MediaFrameService equality and ignores order, so the lists
    /// [A, B] and [B, A] compare equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      ServiceIdentity serviceIdentity = obj as ServiceIdentity;

      if (serviceIdentity == null)
      {
        return false;
      }

      if (!base.Equals(serviceIdentity))
      {
        return false;
      }

      if (this.url != serviceIdentity.url)
      {
        return false;
      }

      if (!this.componentVersion.Equals(serviceIdentity.componentVersion))
      {
        return false;
      }

      if (!this.interfaceVersion.Equals(serviceIdentity.interfaceVersion))
      {
        return false;
      }

      if (this.services == null)
      {
        if (serviceIdentity.services != null)
        {
          return false;
        }
      }
      else
      {
        if (this.services.Count != serviceIdentity.services.Count)
        {
          return false;
        }

        foreach (MediaFrameService service in services)
        {
          if (!serviceIdentity.services.Contains(service))
          {
            return false;
          }
        }
      }


      return true;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Appends the url and both versions to the base "name, state" text, giving for example "dev1,
    /// Offline, u, interface version 2.0, component version 0.0".
    /// </summary>
    public override string ToString()
    {
      return String.Format("{0}, {1}, interface version {2}, component version {3}", base.ToString(), url, interfaceVersion.ToString(), componentVersion.ToString());
    }


    #endregion
  }

    /// <summary>
    /// A ServiceIdentity for a managed device. DeviceType stands for ServiceType,
    /// IsManagedDeviceOnline stands for the Online state, and equality also requires the other
    /// object to be an MDI_Identity.
    /// </summary>
    [Serializable]
    [XmlType("MDI_Identity")]
    public class MDI_Identity : ServiceIdentity
    {
        #region constructors
        public MDI_Identity()
        {
        }

        [Obsolete("The isOnline boolean value has been removed in favor of a ServiceState parameter.")]
        public MDI_Identity(URI uri, string url, bool isOnline, Type[] services)
            : base(uri, url, isOnline, services)
        {
        }

        public MDI_Identity(URI uri, string url, ServiceState state, MediaFrameService[] services)
            : base(uri, url, state, services)
        {
        }

        [Obsolete("The isOnline boolean value has been removed in favor of a ServiceState parameter.")]
        public MDI_Identity(URI uri, string url, bool isOnline, Type[] services, Version version)
            : base(uri, url, isOnline, services, version)
        {
        }

        public MDI_Identity(URI uri, string url, ServiceState state, MediaFrameService[] services, Version version)
            : base(uri, url, state, services, version)
        {
        }
        #endregion

        #region properties

        [XmlIgnore]
        public RegisteredType DeviceType
        {
            get { return ServiceType; }
        }

        /// <summary>
        /// Same mapping as the obsolete IsOnline but without the obsolete mark: only Online reads
        /// as true, and assigning false writes Offline.
        /// </summary>
        [XmlIgnore]
        public bool IsManagedDeviceOnline
        {
            get { return this.state == ServiceState.Online; }
            set
            {
                if (value)
                {
                    this.state = ServiceState.Online;
                }
                else
                {
                    this.state = ServiceState.Offline;
                }
            }
        }

        /// <summary>
        /// Behaves like the ServiceIdentity override, reading and writing the URI's Device part.
        /// </summary>
        [XmlIgnore]
        public override string Name
        {
            get
            {
                return base.uri.Device;
            }
            set
            {
                base.uri.Device = value;
            }
        }
        #endregion

        #region overloads
        /// <summary>
        /// Through this method a plain ServiceIdentity never equals an MDI_Identity, since the type
        /// test runs before the ServiceIdentity comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            MDI_Identity mdi = obj as MDI_Identity;

            if (mdi == null)
            {
                return false;
            }

            return base.Equals(mdi);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
