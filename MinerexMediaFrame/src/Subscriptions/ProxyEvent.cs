/*
 * Describes a change to a storyboard, named by URN or by URI, with an optional id. Key and Matches
 * come from URN only. SubsumedBy lets certain later storyboard events make an earlier Changed or
 * Created event for the same URN redundant.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Minerex.MediaFrame.Definition;

namespace Minerex.MediaFrame.Subscriptions
{
   [XmlType("ProxyEvent")]
   [XmlInclude(typeof(MediaFrameEvent))]
   [Serializable]
   public class ProxyEvent:MediaFrameEvent
   {
      [Flags]
      public enum ProxyEventType
      {
         StoryboardChanged    = 0x1,
         StoryboardCreated    = 0x2,
         /// <summary>
         /// There is no 0x4 member; Any is the OR of the seven members listed.
         /// </summary>
         StoryboardRendered   = 0x8,
         StoryboardConformed  = 0x10,
         StoryboardDeleted    = 0x20,
         StoryboardRendering  = 0x40,
         StoryboardArchived   = 0x80,
         Any                  = StoryboardChanged | StoryboardCreated | StoryboardRendered | StoryboardConformed | StoryboardDeleted | StoryboardRendering | StoryboardArchived
      }

      private ProxyEventType proxyEvent;
      private URN urn;
      private URI uri;
      /// <summary>
      /// Set only by the constructors that take an id or through Id; otherwise it keeps the default
      /// Guid.
      /// </summary>
      private Guid id;

      public ProxyEvent()
          : base(EventType.Proxy)
      {
      }

      public ProxyEvent(ProxyEventType t, URN u)
         : base(EventType.Proxy)
      {
         Event = t;
         URN = u;
      }

      /// <summary>
      /// A storyboard change as the client raises it, by the storyboard's URI.
      /// </summary>
      public ProxyEvent(ProxyEventType t, URI u)
         : base(EventType.Proxy)
      {
         // Only Uri is set here, so URN must be assigned before Key or Matches is read.
         Event = t;
         Uri = u;
      }

      /// <summary>
      /// Id-bearing variant; the serial number stays zero.
      /// </summary>
      public ProxyEvent(ProxyEventType t, Guid id, URN u)
         : base(EventType.Proxy)
      {
         Event = t;
         URN = u;
         this.id = id;
      }

      public ProxyEvent(ProxyEventType t, URN u, int serialNumber)
         : base(EventType.Proxy.ToString(), serialNumber)
      {
         Event = t;
         URN = u;
      }

      public ProxyEvent(ProxyEventType t, URN u, int serialNumber, Guid id)
         : base(EventType.Proxy.ToString(), serialNumber)
      {
         Event = t;
         URN = u;
         this.id = id;
      }

      [XmlAttribute("Event")]
      public ProxyEventType Event
      {
         get
         {
            return proxyEvent;
         }
         set
         {
            proxyEvent = value;
         }
      }

       /// <summary>
       /// Written as an element even when it holds the default Guid.
       /// </summary>
       [XmlElement("Id")]
       public Guid Id
       {
           get
           {
               return id;
           }
           set
           {
               id = value;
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

      [XmlElement("URN")]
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

      [XmlIgnore]
      public override System.Collections.Generic.List<string> Matches
      {
         get
         {
            System.Collections.Generic.List<string> rvt = new System.Collections.Generic.List<string>(2);

            // Unlike the asset and ask events, the URI and the event name are not in the list;
            // only the URN text and "Any" are.
            rvt.Add(URN.ToString());
            rvt.Add(ProxyEventType.Any.ToString());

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

         ProxyEvent pEvent = newEvent as ProxyEvent;

         if (pEvent == null)
            return false;

         // Example: old Changed with new Rendering gives true, and old Changed with new Deleted
         // gives false. Old Created with new Deleted gives true. Any other earlier event is never
         // subsumed.
         if (Event == ProxyEventType.StoryboardChanged)
         {
            switch (pEvent.Event)
            {
               case ProxyEventType.StoryboardRendered:
               case ProxyEventType.StoryboardConformed:
               // Combined flag values match none of these cases and fall through to false.
               case ProxyEventType.StoryboardRendering:
               case ProxyEventType.StoryboardChanged:
                  return true;
            }
         }
         else if (Event == ProxyEventType.StoryboardCreated)
         {
            switch (pEvent.Event)
            {
               case ProxyEventType.StoryboardDeleted:
                  return true;
            }
         }

         return false;
      }
   }
}
