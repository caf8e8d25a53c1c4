/*
 * Describes a metadata change identified by URN, with an optional asset URI. The stored event kind
 * is Metadata.MetadataEventType, and the nested MetadataEventType is cast to and from it. Key and
 * Matches come from URN. SubsumedBy lets later updates and deletes replace earlier events for the
 * same URN.
 */
using System;
using System.Xml.Serialization;
using Minerex.MediaFrame.Definition;

namespace Minerex.MediaFrame.Subscriptions
{
   [XmlType("MetadataEvent")]
   [XmlInclude(typeof(MediaFrameEvent))]
   [Serializable]
   public class MetadataEvent:MediaFrameEvent
   {
      [Flags]
      public enum MetadataEventType
      {
         Created = 0x1,
         Updated = 0x2,
         Deleted = 0x4,
         Any = (Created | Updated | Deleted)
      }

      /// <summary>
      /// Casts between the two enumerations convert by underlying number, so their members must
      /// keep matching values for Cause and SubsumedBy to read correctly.
      /// </summary>
      private Metadata.MetadataEventType metadataEvent;
      private URN urn;
      private URI uri;

      public MetadataEvent()
          : base(EventType.Metadata)
      {
      }

      public MetadataEvent(MetadataEventType t, URN u)
         : base(EventType.Metadata)
      {
         Event = (Metadata.MetadataEventType)t;
         URN = u;
      }

      public MetadataEvent(MetadataEventType t, URN u, int serialNumber)
         : base(EventType.Metadata.ToString(), serialNumber)
      {
         Event = (Metadata.MetadataEventType)t;
         URN = u;
      }

      /// <summary>
      /// Same result as the previous constructor; only the argument order differs.
      /// </summary>
      public MetadataEvent(MetadataEventType t, int serialNumber, URN u)
         : base(EventType.Metadata.ToString(), serialNumber)
      {
         Event = (Metadata.MetadataEventType)t;
         URN = u;
      }

      /// <summary>
      /// The event as callers raise it (asset URI and URN); the nested type's values are the same.
      /// </summary>
      public MetadataEvent(Metadata.MetadataEventType t, URI uri, URN urn)
         : base(EventType.Metadata)
      {
         // The URI is stored but appears in neither Key nor Matches.
         Event = t;
         Uri = uri;
         URN = urn;
      }

      [XmlAttribute("Event")]
      public Metadata.MetadataEventType Event
      {
         get
         {
            return metadataEvent;
         }
         set
         {
            metadataEvent = value;
         }
      }

      [XmlIgnore]
      public override string Cause
      {
         get
         {
            return Event.ToString();
         }
      }

      [XmlElement("Urn")]
      public URN URN
      {
         get
         {
            return urn;
         }
         set
         {
            urn = value;
         }
      }

      [XmlElement("Uri")]
      public URI Uri
      {
         get { return uri; }
         set { uri = value; }
      }

      /// <summary>
      /// Another name for URN, hidden from XML so the URN is written once.
      /// </summary>
      [XmlIgnore]
      public URN Urn
      {
         get { return URN; }
         set { URN = value; }
      }

      [XmlIgnore]
      public override System.Collections.Generic.List<string> Matches
      {
         get
         {
            System.Collections.Generic.List<string> rvt =
               new System.Collections.Generic.List<string>(2);

            // URN must be set, or this and Key throw NullReferenceException.
            rvt.Add(URN.ToString());
            rvt.Add(MetadataEventType.Any.ToString());

            return rvt;
         }
      }

      [XmlIgnore]
      public override string Key
      {
         get
         {
            return URN.ToString();
         }
      }

      public override bool SubsumedBy(MediaFrameEvent newEvent)
      {
         if (!Key.Equals(newEvent.Key))
            return false;

         MetadataEvent e = newEvent as MetadataEvent;

         if (e == null)
            return false;

         // Example: old Created with new Updated gives true; old Deleted with new Updated gives
         // false. A new Deleted subsumes any earlier event for the URN, and a new Created subsumes
         // none.
         switch ((MetadataEventType)e.Event)
         {
            case MetadataEventType.Updated:
               {
                  // Only these two earlier kinds are folded into a later update.
                  if ((MetadataEventType)Event == MetadataEventType.Created ||
                     (MetadataEventType)Event == MetadataEventType.Updated)
                  {
                     return true;
                  }
                  else
                     return false;
               }
            case MetadataEventType.Deleted:
               {
                  return true;
               }
         }

         return false;
      }
   }
}
