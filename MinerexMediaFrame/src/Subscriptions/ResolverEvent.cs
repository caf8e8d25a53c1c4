/*
 * Describes a resolver change for a URN, local or foreign, in Event. Key is the URN text, and
 * Matches adds the URN's ID. SubsumedBy folds earlier created or updated events into a later
 * update and lets a later delete replace any earlier event for the same URN.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Subscriptions
{
   /// <summary>
   /// Summary description for ResolverEvent.
   /// </summary>
   [XmlType("ResolverEvent")]
   [XmlInclude(typeof(MediaFrameEvent))]
   [Serializable]
   public class ResolverEvent:MediaFrameEvent
   {
      [Flags]
      public enum ResolverEventType
      {
         Created          = 0x1,
         Updated          = 0x2,
         Deleted          = 0x4,
         ForeignCreated   = 0x8,
         ForeignUpdated   = 0x10,
         ForeignDeleted   = 0x20,
         Any = Created | Updated | Deleted | ForeignCreated | ForeignUpdated | ForeignDeleted
      }

      private ResolverEventType resolverEventType;
      private URN urn;

      /// <summary>
      /// Needed for XML deserialisation; URN stays null, so Key and Matches throw until it is set.
      /// </summary>
      public ResolverEvent()
          : base(EventType.Resolver)
      {
      }

      public ResolverEvent(ResolverEventType t, URN u)
         : base(EventType.Resolver)
      {
         Event = t;
         URN = u;
      }

      public ResolverEvent(ResolverEventType t, URN u, int serialNumber)
         : base(EventType.Resolver.ToString(), serialNumber)
      {
         Event = t;
         URN = u;
      }

      /// <summary>
      /// Same result as the constructor above; only the argument order differs.
      /// </summary>
      public ResolverEvent(ResolverEventType t, int serialNumber, URN u)
         : base(EventType.Resolver.ToString(), serialNumber)
      {
         Event = t;
         URN = u;
      }

      [XmlAttribute("Event")]
      public ResolverEventType Event
      {
         get
         {
            return resolverEventType;
         }
         set
         {
            resolverEventType = value;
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

      /// <summary>
      /// Alias of URN, skipped by XML so the value is written only under Urn.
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
               new System.Collections.Generic.List<string>(3);

            rvt.Add(URN.ToString());
            // The list holds the full URN text, its ID text and "Any".
            rvt.Add(URN.ID.ToString());
            rvt.Add(ResolverEventType.Any.ToString());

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

         ResolverEvent e = newEvent as ResolverEvent;

         if (e == null)
            return false;

         // Only local Updated and Deleted are handled; the foreign kinds and Created never
         // subsume. Example: old ForeignUpdated with new Updated gives false; old Updated with new
         // Deleted gives true.
         switch(e.Event)
         {
            case ResolverEventType.Updated:
            {
               if(Event == ResolverEventType.Created ||
                  Event == ResolverEventType.Updated)
               {
                  return true;
               }
               else
                  return false;
            }
            case ResolverEventType.Deleted:
            {
               return true;
            }
         }

         return false;
      }
   }
}
