/*
 * Describes what a subscriber wants to hear about as two strings: the event type name and a filter
 * string. The abstract base stores them and exposes them as XML attributes. Each subclass fixes
 * the type to one EventType and builds the filter from the Any member, from an identifier's text,
 * or from one event kind's name. Those strings take the same forms that the matching event classes
 * put into Type and Matches, such as a URI's text or "Any".
 */
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Subscriptions
{
   /// <summary>
    /// Specifies an event type and filter string.  This class may be used
    /// when querying a Context to filter the event types one wishes to see.
   /// </summary>
   [XmlType("SubscriptionFilter")]
   [System.Serializable]
   public abstract class SubscriptionFilter
   {
      private string type;
      private string filter;

      /// <summary>
      /// Constructs a new instance of a SubscriptionFilter.
      /// </summary>
      /// <param name="type">Event type.</param>
      /// <param name="filter">Subject string.  Can contain '*' wildcard.</param>
      public SubscriptionFilter(EventType type, string filter)
      {
         // Stored as the enum name, the same string MediaFrameEvent stores from its EventType
         // constructor, so filter and event type strings line up.
         this.type = type.ToString();
         this.filter = filter;
      }

      /// <summary>
      /// Constructs a new instance of a SubscriptionFilter.
      /// </summary>
      /// <param name="type">Event type.</param>
      /// <param name="filter">Subject string.  Can contain '*' wildcard.</param>
      public SubscriptionFilter(string type, string filter)
      {
         // Taken as given, with no check that it names an EventType.
         this.type = type;
         this.filter = filter;
      }

      /// <summary>
      /// Leaves both strings null; XML deserialisation of a subclass goes through the subclass's
      /// parameterless constructor and then overwrites Type and Filter from the attributes.
      /// </summary>
      public SubscriptionFilter() { }

      /// <summary>
      /// Event event type.
      /// </summary>
      [XmlAttribute("Type")]
      public virtual string Type
      {
         get
         {
            return type;
         }
         set
         {
            type = value;
         }
      }

      /// <summary>
      /// Subject string (can contain '*' wildcard).
      /// </summary>
      [XmlAttribute("Filter")]
      public virtual string Filter
      {
         get
         {
            return filter;
         }
         set
         {
            filter = value;
         }
      }
   }

   [XmlType("AskFilter")]
   [System.Xml.Serialization.XmlInclude(typeof(SubscriptionFilter))]
   [System.Serializable]
   public class AskSubscriptionFilter : SubscriptionFilter
   {
      public AskSubscriptionFilter() : base(EventType.Ask, ASK.AskEventType.Any.ToString()) { }
      /// <summary>
      /// The argument must not be null, since ToString is called on it before the base constructor
      /// runs.
      /// </summary>
      public AskSubscriptionFilter(URI uri) : base(EventType.Ask, uri.ToString()) { }
      public AskSubscriptionFilter(ASK.AskEventType type) : base(EventType.Ask, type.ToString()) { }
   }

   [XmlType("AssetFilter")]
   [System.Xml.Serialization.XmlInclude(typeof(SubscriptionFilter))]
   [System.Serializable]
   public class AssetSubscriptionFilter : SubscriptionFilter
   {
      public AssetSubscriptionFilter() : base(EventType.Asset, AssetEvent.AssetEventType.Any.ToString()) { }
      /// <summary>
      /// AssetEvent.Matches includes the URI text, so this filter string has the same form.
      /// </summary>
      public AssetSubscriptionFilter(URI uri) : base(EventType.Asset, uri.ToString()) { }
      public AssetSubscriptionFilter(AssetEvent.AssetEventType type) : base(EventType.Asset, type.ToString()) { }
   }

   [XmlType("MetadataFilter")]
   [System.Xml.Serialization.XmlInclude(typeof(SubscriptionFilter))]
   [System.Serializable]
   public class MetadataSubscriptionFilter : SubscriptionFilter
   {
      public MetadataSubscriptionFilter() : base(EventType.Metadata, Metadata.MetadataEventType.Any.ToString()) { }
      public MetadataSubscriptionFilter(URN urn) : base(EventType.Metadata, urn.ToString()) { }
      public MetadataSubscriptionFilter(Metadata.MetadataEventType type) : base(EventType.Metadata, type.ToString()) { }
   }

   [XmlType("ProxyFilter")]
   [System.Xml.Serialization.XmlInclude(typeof(SubscriptionFilter))]
   [System.Serializable]
   public class ProxySubscriptionFilter : SubscriptionFilter
   {
      /// <summary>
      /// Unlike the other defaults, this one filters on StoryboardChanged rather than Any.
      /// </summary>
      public ProxySubscriptionFilter() : base(EventType.Proxy, ProxyEvent.ProxyEventType.StoryboardChanged.ToString()) { }
      public ProxySubscriptionFilter(URI uri) : base(EventType.Proxy, uri.ToString()) { }
      public ProxySubscriptionFilter(ProxyEvent.ProxyEventType type) : base(EventType.Proxy, type.ToString()) { }
   }

   [XmlType("TransferFilter")]
   [System.Xml.Serialization.XmlInclude(typeof(SubscriptionFilter))]
   [System.Serializable]
   public class TransferSubscriptionFilter : SubscriptionFilter
   {
      public TransferSubscriptionFilter() : base(EventType.Transfer, TransferEvent.TransferEventType.Any.ToString()) { }

      /// <summary>
      /// Uses the token text, the same value TransferEvent puts first in Matches and uses as Key.
      /// </summary>
      public TransferSubscriptionFilter(Transfer.TransferToken token) : base(EventType.Transfer, token.ToString()) { }

      public TransferSubscriptionFilter(TransferEvent.TransferEventType type) : base(EventType.Transfer, type.ToString()) { }
   }

   [XmlType("ResolverFilter")]
   [System.Xml.Serialization.XmlInclude(typeof(SubscriptionFilter))]
   [System.Serializable]
   public class ResolverSubscriptionFilter : SubscriptionFilter
   {
      public ResolverSubscriptionFilter() : base(EventType.Resolver, ResolverEvent.ResolverEventType.Any.ToString()) { }
      /// <summary>
      /// Uses the URN's full text; ResolverEvent.Matches also lists the URN's ID text, which a
      /// filter built here does not use.
      /// </summary>
      public ResolverSubscriptionFilter(URN urn) : base(EventType.Resolver, urn.ToString()) { }
      public ResolverSubscriptionFilter(ResolverEvent.ResolverEventType type) : base(EventType.Resolver, type.ToString()) { }
   }

   [XmlType("AdminFilter")]
   [System.Xml.Serialization.XmlInclude(typeof(SubscriptionFilter))]
   [System.Serializable]
   public class AdminSubscriptionFilter : SubscriptionFilter
   {
      /// <summary>
      /// There is no identifier form; AdminEvent.Matches lists only the Any name.
      /// </summary>
      public AdminSubscriptionFilter() : base(EventType.Admin, AdminEvent.AdminEventType.Any.ToString()) { }
      public AdminSubscriptionFilter(AdminEvent.AdminEventType type) : base(EventType.Admin, type.ToString()) { }
   }
}
