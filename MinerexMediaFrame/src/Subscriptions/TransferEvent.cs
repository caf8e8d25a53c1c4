/*
 * Describes a transfer job's progress or failure, tied to a transfer token and optionally carrying
 * a property list. Key is the token text, or empty when there is no token. SubsumedBy lets a later
 * delete, or a later move after a create or move, make an earlier event for the same token
 * redundant.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Subscriptions
{
   [XmlType("TransferEvent")]
   [XmlInclude(typeof(MediaFrameEvent))]
   [Serializable]
   public class TransferEvent:MediaFrameEvent
   {
      [Flags]
      public enum TransferEventType
      {
         Created = 0x1,
         Deleted = 0x2,
         Moved   = 0x4,
         JobDone = 0x8,
         Error   = 0x10,
         OpenFailed  = 0x20,
         CloseFailed = 0x40,
         /// <summary>
         /// Each member is one bit and Any is all seven, so Any.ToString() is "Any", while a
         /// combination such as Error | OpenFailed prints as "Error, OpenFailed".
         /// </summary>
         Any = Created | Deleted | Moved | JobDone | Error | OpenFailed | CloseFailed 
      }
       
      private Transfer.TransferToken transferToken;
      private TransferEventType transferEvent;
      private Metadata.PropertyList properties;
      
      public TransferEvent()
         : base(EventType.Transfer)
      {
      }

      public TransferEvent(TransferEventType t, Transfer.TransferToken token)
         : base(EventType.Transfer)
      {
         Event = t;
         Token = token;
      }

      /// <summary>
      /// Same result as the next constructor; only the argument order differs.
      /// </summary>
      public TransferEvent(TransferEventType t, int serialNumber, Transfer.TransferToken token)
         : base(EventType.Transfer.ToString(), serialNumber)
      {
         Event = t;
         Token = token;
      }

      public TransferEvent(TransferEventType t, Transfer.TransferToken token, int serialNumber)
         : base(EventType.Transfer.ToString(), serialNumber)
      {
         Event = t;
         Token = token;
      }

      [XmlAttribute("Event")]
      public TransferEventType Event
      {
         get
         {
            return transferEvent;
         }
         set
         {
            transferEvent = value;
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

      [XmlElement("Token")]
      public Transfer.TransferToken Token
      {
         get 
         {
            return transferToken;
         }
         set 
         {
            transferToken = value;
         }
      }

      [XmlElement("Properties", IsNullable = true)]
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
                new System.Collections.Generic.List<string>(3);

            // The list holds the token text, the location of the token's MDI URI and "Any".
            rvt.Add(Token.ToString());
            // Token and its MDI URI must be set here, though Key allows a null Token.
            rvt.Add(Token.MdiUri.URL.QualifiedLocation);
            rvt.Add(TransferEventType.Any.ToString());

            return rvt;
         }
      }

      [XmlIgnore]
      public override string Key
      {
         get
         {
            // Events without a token all share the empty key, so SubsumedBy treats them as the
            // same job.
            if (Token == null)
               return string.Empty;

            return Token.ToString();
         }
      }



      public override bool SubsumedBy(MediaFrameEvent newEvent)
      {
         if (!Key.Equals(newEvent.Key))
            return false;

         TransferEvent e = newEvent as TransferEvent;

         if(e == null)
            return false;

         // Example: old Created with new Moved gives true, and old Moved with new Moved gives
         // true. Old Error with new Moved gives false. A new JobDone, Error or Created never
         // subsumes.
         switch(e.Event)
         {
            // A later Deleted replaces any earlier event with the same key.
            case TransferEventType.Deleted:
               return true;
            
            case TransferEventType.JobDone:
               return false;
            
            case TransferEventType.Error:
               return false;
            
            case TransferEventType.Moved:
            {
               if( Event == TransferEventType.Moved ||
                  Event == TransferEventType.Created)
               {
                  return true;
               }
               else
                  return false;
            }
         }

         return false;
      }
   }
}
