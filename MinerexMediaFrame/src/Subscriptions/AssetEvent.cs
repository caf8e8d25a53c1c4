/*
 * Describes a change to the asset at Uri, with the kind of change in Event and, for some events,
 * an old URI and a property list. Matches offers the subscription strings an asset event answers
 * to, and Key is the asset URI. SubsumedBy decides whether a later event for the same asset makes
 * this one redundant. A second constructor converts the asset service's event enumeration into
 * these flags.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Subscriptions
{
   [XmlType("AssetEvent")]
   [XmlInclude(typeof(MediaFrameEvent))]
   [Serializable]
   public class AssetEvent:MediaFrameEvent
   {
      [Flags]
      public enum AssetEventType
      {
         /// <summary>
         /// Each member is one bit, and Any is all seven; its ToString is "Any" because a member
         /// holds exactly that value.
         /// </summary>
         Create         = 0x1,
         CreateModified = 0x2,
         CreateClosed   = 0x4,
         PropertyChanged = 0x8,
         ContentChanged  = 0x10,
         Deleted = 0x20,
         Renamed = 0x40,
         Any     = Create | CreateModified | CreateClosed | PropertyChanged | ContentChanged | Deleted | Renamed
      }

      private AssetEventType assetEvent;
      private URI uri;
      private URI oldUri;
      private Metadata.PropertyList properties;

      /// <summary>
      /// Used for XML deserialisation; Event stays zero and Uri stays null, so Matches and Key
      /// throw until Uri is set.
      /// </summary>
      public AssetEvent()
          : base(EventType.Asset)
      {
      }

      public AssetEvent(AssetEventType t, URI u)
         : base(EventType.Asset)
      {
         Event = t;
         Uri   = u;
      }

      /// <summary>
      /// Takes the asset service's own event type, as SchedulingAssetEvent gives it.
      /// </summary>
      public AssetEvent(Asset.ASSET_EVENT_TYPE t, URI u)
         : this(ToAssetEventType(t), u)
      {
      }

      /// <summary>
      /// Maps each listed asset-service value to its flag; every other value becomes
      /// ContentChanged.
      /// </summary>
      private static AssetEventType ToAssetEventType(Asset.ASSET_EVENT_TYPE t)
      {
         switch (t)
         {
            case Asset.ASSET_EVENT_TYPE.CREATE: return AssetEventType.Create;
            case Asset.ASSET_EVENT_TYPE.CREATE_MODIFY: return AssetEventType.CreateModified;
            case Asset.ASSET_EVENT_TYPE.CREATE_CLOSE: return AssetEventType.CreateClosed;
            case Asset.ASSET_EVENT_TYPE.DELETE: return AssetEventType.Deleted;
            case Asset.ASSET_EVENT_TYPE.RENAME: return AssetEventType.Renamed;
            case Asset.ASSET_EVENT_TYPE.PROPERITES_MODIFY: return AssetEventType.PropertyChanged;
            default: return AssetEventType.ContentChanged;
         }
      }

      /// <summary>
      /// True for events that the scheduling service acts on (SchedulingAssetEvent).
      /// </summary>
      [XmlIgnore]
      public virtual bool IsSchedulingEvent
      {
         get { return false; }
      }

      /// <summary>
      /// Uses the same type string as the other constructors; only the serial number is added.
      /// </summary>
      public AssetEvent(AssetEventType t, URI u, int serialNumber)
         : base(EventType.Asset.ToString(), serialNumber)
      {
         Event = t;
         Uri = u;
      }

      [XmlAttribute("Event")]
      public AssetEventType Event
      {
         get
         {
            return assetEvent;
         }
         set
         {
            assetEvent = value;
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

      [XmlElement("Uri")]
      public URI Uri
      {
         get
         {
            return uri;
         }
         set
         {
            uri = value;
         }
      }

      [XmlElement("OldUri", IsNullable=true)]
      public URI OldUri
      {
         get
         {
            return oldUri;
         }
         set
         {
            oldUri = value;
         }
      }

      [XmlElement("Properties", IsNullable=true)]
      public Metadata.PropertyList Properties
      {
         get
         {
            return properties;
         }

         set
         {
            properties = value;
         }
      }

      [XmlIgnore]
      public override System.Collections.Generic.List<string> Matches
      {
         get
         {
            System.Collections.Generic.List<string> rvt =
               new System.Collections.Generic.List<string>(6);

            // Uri and its URL must be set, or these lines throw. The list holds the full URI, its
            // qualified domain, device and location, the event name and "Any".
            rvt.Add(Uri.ToString());
            rvt.Add(Uri.URL.QualifiedDomain);
            rvt.Add(Uri.URL.QualifiedDevice);
            rvt.Add(Uri.URL.QualifiedLocation);
            rvt.Add(Event.ToString());
            rvt.Add(AssetEventType.Any.ToString());

            return rvt;
         }
      }

      [XmlIgnore]
      public override string Key
      {
         get
         {
            return Uri.ToString();
         }
      }

      public override bool SubsumedBy(MediaFrameEvent newEvent)
      {
         // Keys are asset URIs, so only an event for the same asset can subsume this one.
         if (!Key.Equals(newEvent.Key))
            return false;

         AssetEvent e = newEvent as AssetEvent;

         if(e == null)
            return false;

         // Cases match single flags only, so a combined value such as Deleted | Renamed falls
         // through and returns false. Example: old CreateModified with new CreateModified gives
         // true; old Create with new CreateModified gives false.
         switch(e.Event)
         {
            case AssetEventType.Deleted:
               return true;
            case AssetEventType.CreateClosed:
               return false;
            case AssetEventType.CreateModified:
            {
               if(Event == AssetEventType.CreateModified)
                  return true;
               else
                  return false;
            }
            case AssetEventType.PropertyChanged:
            {
               if(Event == AssetEventType.PropertyChanged)
                  return true;
               else
                  return false;
            }
            // A later Renamed or Create event for an asset that already has events is rejected
            // with ArgumentException instead of an answer.
            case AssetEventType.Renamed:
               throw new ArgumentException("AssetEventType.RENAMED event " +
                  "invalid. Events exist for this asset.", "newEvent");
            case AssetEventType.Create:
               throw new ArgumentException("AssetEventType.CREATE event " +
                  "invalid. Events exist for this asset.", "newEvent");
          }

         // ContentChanged and combined values end here.
         return false;
      }

      /// <summary>
      /// Override Object.Equals to properly compare MediaFrameEvents.
      /// </summary>
      public override bool Equals(Object obj)
      {
         // Compares Event, then Uri and OldUri by their string forms, treating two nulls as equal;
         // serial number, type and properties are not compared.
         AssetEvent evt = obj as AssetEvent;

         if (evt == null)
            return false;

         if (evt.Event != Event)
            return false;

         if (Uri == null)
         {
            if (evt.Uri != null)
               return false;
         }
         else
         {
            if (evt.Uri == null || Uri.ToString() != evt.Uri.ToString())
               return false;
         }

         if (OldUri == null)
         {
            if (evt.OldUri != null)
               return false;
         }
         else
         {
            if (evt.OldUri == null || OldUri.ToString() != evt.OldUri.ToString())
               return false;
         }

         return true;
      }

      public override int GetHashCode()
      {
         return base.GetHashCode();
      }
   }
}
