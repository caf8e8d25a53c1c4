using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Subscriptions
{
   /// <summary>
   /// Each subclass must be listed here for XmlSerializer to read and write it through this base
   /// type.
   /// </summary>
   [XmlType("MediaFrameEvent")]
   [XmlInclude(typeof(AskEvent))]
   [XmlInclude(typeof(AssetEvent))]
   [XmlInclude(typeof(MetadataEvent))]
   [XmlInclude(typeof(ProxyEvent))]
   [XmlInclude(typeof(TransferEvent))]
   [XmlInclude(typeof(ResolverEvent))]
   [XmlInclude(typeof(AdminEvent))]
   [XmlInclude(typeof(GenericEvent))]
   [Serializable]
   /// <summary>
   /// Summary description for MediaFrameEvent.
   /// </summary>
   public abstract class MediaFrameEvent
   {
      /// <summary>
      /// Event <see cref="EventType"/>
      /// </summary>
      protected string eventType;

      /// <summary>
      /// Zero unless set by a serial-number constructor or the setter.
      /// </summary>
      protected int serialNumber;

      public MediaFrameEvent(EventType e)
      {
         eventType = e.ToString();
      }

      public MediaFrameEvent(string eventType)
      {
         this.eventType = eventType;
      }

      /// <summary>
      /// <b>I don't like this constructor</b>, I'm not sure anyone should ever use it.
      ///
      /// Create a new event of a given type.
      /// </summary>
      public MediaFrameEvent(string eventType, int serialNumber)
         : this(eventType)
      {
         this.serialNumber = serialNumber;
      }

      /// <summary>
      /// Kept in step with the filter Type, which is also built from the EventType name.
      /// </summary>
      [XmlAttribute("EventType")]
      /// <summary>
      /// Event type that uniquely identifies the event sub-class.
      /// </summary>
      public string Type
      {
         get
         {
            return eventType;
         }
         set
         {
            eventType = value;
         }
      }

      /// <summary>
      /// Event cause specifier. This string specifies the event uniquely
      /// within an event type.
      /// </summary>
      [XmlIgnore]
      public abstract string Cause
      {
         get;
      }

      /// <summary>
      /// These strings are substituted by specific subsciptions.
      /// These strings are values that would match this event.
      /// </summary>
      [XmlIgnore]
      public abstract System.Collections.Generic.List<string> Matches
      {
         get;
      }

      /// <summary>
      /// Event key that identifies this specific instance of an event for
      /// subsumption and merge analysis.
      /// </summary>
      [XmlIgnore]
      public abstract string Key
      {
         get;
      }

      public int SerialNumber
      {
         get
         {
            return serialNumber;
         }
         set
         {
            serialNumber = value;
         }
      }

      /// <summary>
      /// True when this queued event can be dropped because newEvent, raised later, replaces it;
      /// implementations first require equal Key values.
      /// </summary>
      public abstract bool SubsumedBy(MediaFrameEvent newEvent);
   }

[XmlType("AskEvent")]
   [XmlInclude(typeof(MediaFrameEvent))]
   [Serializable]
   public class AskEvent : MediaFrameEvent
   {
      private ASK.AskEventType askEvent;
      private URI uri;

      public AskEvent()
         : base(EventType.Ask)
      {
      }

      public AskEvent(ASK.AskEventType t, URI u)
         : base(EventType.Ask)
      {
         Event = t;
         Uri = u;
      }

      public AskEvent(ASK.AskEventType t, URI u, int serialNumber)
         : base(EventType.Ask.ToString(), serialNumber)
      {
         Event = t;
         Uri = u;
      }

       [XmlAttribute("Event")]
       public ASK.AskEventType Event
       {
           get
           {
               return askEvent;
           }
           set
           {
               askEvent = value;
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

      [XmlIgnore]
      public override System.Collections.Generic.List<string> Matches
      {
         get
         {
            System.Collections.Generic.List<string> rvt = new System.Collections.Generic.List<string>(3);

            // Throws when Uri is null, as after the parameterless constructor.
            rvt.Add(Uri.ToString());
            rvt.Add(Event.ToString());
            rvt.Add(ASK.AskEventType.Any.ToString());

            return rvt;
         }
      }

      [XmlIgnore]
      public override string Key
      {
         get
         {
            // Only the URI, so any newer AskEvent for the same URI replaces an older one whatever
            // its Event.
            return Uri.ToString();
         }
      }

      /// <summary>
      /// Override Object.Equals to properly compare MediaFrameEvents.
      /// </summary>
      public override bool Equals(Object obj)
      {
         AskEvent askEvent = obj as AskEvent;

         if (askEvent == null)
            return false;

         // Compared by string form; Uri must not be null on either side.
         if (askEvent.Uri.ToString() != Uri.ToString())
            return false;

         if (askEvent.Event != Event)
            return false;

         return true;
      }

      public override bool SubsumedBy(MediaFrameEvent newEvent)
      {
         AskEvent e = newEvent as AskEvent;

         if (e == null)
            return false;

         // Event is ignored; the same URI alone is enough to subsume.
         if (Key.Equals(e.Key))
            return true;

         return false;
      }

      public override int GetHashCode()
      {
         // Uses object identity, so two Equal events usually hash differently and do not meet as
         // keys in a hash table.
         return base.GetHashCode();
      }
   }
}
