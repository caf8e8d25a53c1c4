/*
 * Describes an administrative event whose Event flags name what happened. It takes part in
 * subscriptions only through the Any match string, has an empty key and is never subsumed, so
 * admin events never merge.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Subscriptions
{
   [XmlType("AdminEvent")]
   [XmlInclude(typeof(MediaFrameEvent))]
   [Serializable]
   public class AdminEvent:MediaFrameEvent
   {
      [Flags]
      public enum AdminEventType
      {
         TimeUpdated = 0x1,
         DeviceOnline = 0x2,
         DeviceShutdown = 0x4,
         Any = TimeUpdated | DeviceOnline | DeviceShutdown
      }

      private AdminEventType adminEvent;

      /// <summary>
      /// Leaves Event at zero, which has no named member, so Cause returns "0" until Event is set.
      /// </summary>
      public AdminEvent()
          : base(EventType.Admin)
      {
      }

      public AdminEvent(AdminEventType t)
         : base(EventType.Admin)
      {
         Event = t;
      }

      /// <summary>
      /// Passes the same type string as the other constructors, plus the serial number.
      /// </summary>
      public AdminEvent(AdminEventType t, int serialNumber)
         : base(EventType.Admin.ToString(), serialNumber)
      {
         Event = t;
      }

      [XmlAttribute("Event")]
      public AdminEventType Event
      {
         get
         {
            return adminEvent;
         }
         set
         {
            adminEvent = value;
         }
      }

      [XmlIgnore]
      public override string Cause
      {
         get
         {
            // For a combined value such as DeviceOnline | DeviceShutdown, this gives
            // "DeviceOnline, DeviceShutdown".
            return Event.ToString();
         }
      }

      [XmlIgnore]
      public override System.Collections.Generic.List<string> Matches
      {
         get
         {
            System.Collections.Generic.List<string> rvt = new System.Collections.Generic.List<string>(1);
            rvt.Add(AdminEventType.Any.ToString());

            return rvt;
         }
      }

      [XmlIgnore]
      public override string Key
      {
         get
         {
            return string.Empty;
         }
      }

      public override bool SubsumedBy(MediaFrameEvent newEvent)
      {
         return false;
      }
   }
}
