/*
 * Holds one keyword: a phrase placed on a media timeline by a start point, a duration and start
 * and end timecode strings, with an optional image path and an id. XML serialisation writes the id
 * as text through XmlId while ID is skipped, and the string setters turn null into an empty
 * string. Constructors either chain to one another or assign every field directly, and Equals
 * compares the object field by field.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Metadata
{
   [Serializable]
   [XmlType("Keyword")]
   [XmlInclude(typeof(TemporalPoint))]
   [XmlInclude(typeof(TemporalSpan))]
   public class Keyword
   {
      /// <summary>
      /// Serialised only through XmlId, as its string form.
      /// </summary>
      private Guid id;
      private string phrase;
      private TemporalPoint startPoint;
      private TemporalSpan duration;
      private string timecodeStart;
      private string timecodeEnd;
      private string imagePath;

      /// <summary>
      /// Used by XML deserialisation; the strings start empty while the start point and duration
      /// stay null.
      /// </summary>
      public Keyword()
      {
         this.timecodeStart = string.Empty;
         this.timecodeEnd = string.Empty;
         this.imagePath = string.Empty;
         this.phrase = string.Empty;
      }

      /// <summary>
      /// Chains to the six-argument constructor with an empty image path, then assigns the same
      /// fields again, changing only a null phrase into an empty one.
      /// </summary>
      public Keyword(string phrase,
                     TemporalPoint startPoint,
                     TemporalSpan duration,
                     string tcStart,
                     string tcEnd)
         : this(
                  phrase,
                  startPoint,
                  duration,
                  tcStart,
                  tcEnd,
                  string.Empty)
      {
         // new Guid() yields the default Guid rather than a generated one, so keywords built this
         // way share one id until it is set.
         id = new Guid();

         if(phrase == null)
            this.phrase = string.Empty;
         else
            this.phrase = phrase;

         this.startPoint = startPoint;
         this.duration = duration;
         this.timecodeStart = tcStart;
         this.timecodeEnd = tcEnd;
      }

      /// <summary>
      /// Use with xml.
      /// </summary>
      public Keyword(Guid id, string phrase, TemporalPoint startPoint, TemporalSpan duration, string tcStart, string tcEnd)
         : this(phrase, startPoint, duration, tcStart, tcEnd)
      {
         // Runs after the chained constructor, replacing its default id.
         this.id = id;
      }


      public Keyword(string phrase,
                     TemporalPoint startPoint,
                     TemporalSpan duration,
                     string tcStart,
                     string tcEnd,
                     string imagePath)
      {
          id = new Guid();
          // Values are stored exactly as passed, so a null phrase or timecode stays null here,
          // unlike when it is set through the properties.
          this.phrase = phrase;
          this.startPoint = startPoint;
          this.duration = duration;
          this.timecodeStart = tcStart;
          this.timecodeEnd = tcEnd;
          this.imagePath = imagePath;
      }

      public Keyword(Guid id,
                     string phrase,
                     TemporalPoint startPoint,
                     TemporalSpan duration,
                     string tcStart,
                     string tcEnd,
                     string imagePath)
      {
         this.id = id;
         this.phrase = phrase;
         this.startPoint = startPoint;
         this.duration = duration;
         this.timecodeStart = tcStart;
         this.timecodeEnd = tcEnd;
         this.imagePath = imagePath;
      }

      [XmlIgnore]
      public Guid ID
      {
         get { return id; }
         set { id = value; }
      }

      [XmlElement("Id", IsNullable=true)]
      public string XmlId
      {
         get 
         {
            return id.ToString(); 
         }
         set
         {
            // A missing or empty Id element leaves the default Guid; any other text must parse as
            // a Guid, or the Guid constructor throws FormatException.
            if (string.IsNullOrEmpty(value))
            {
               id = new Guid();
            }
            else
            {
               id = new Guid(value);
            }
         }
      }

      [XmlElement("Phrase")]
      public string Phrase
      {
         get { return phrase; }
         set
         {
            if (value == null)
               phrase = string.Empty;
            else
               phrase = value;
         }
      }

      [XmlElement("Start", IsNullable=true)]
      public TemporalPoint StartPoint
      {
         get { return startPoint; }
         set { startPoint = value; }
      }
      
      [XmlElement("Duration")]
      public TemporalSpan Duration
      {
         get { return duration; }
         set { duration = value; }
      }

      [XmlElement("TimecodeStart", IsNullable=true)]
      public string TimecodeStart
      {
         get { return timecodeStart; }
         set
         {
            if (value == null)
               timecodeStart = string.Empty;
            else
               timecodeStart = value;
         }
      }

      [XmlElement("TimecodeEnd", IsNullable=true)]
      public string TimecodeEnd
      {
         get { return timecodeEnd; }
         set 
         {
            if (value == null)
               timecodeEnd = string.Empty;
            else
               timecodeEnd = value;
         }
      }

      [XmlElement("ImagePath", IsNullable=true)]
      public string ImagePath
      {
         get { return imagePath; }
         set
         {
            if (value == null)
               imagePath = string.Empty;
            else
               imagePath = value;
         }
      }

      /// <summary>
      /// Two keywords are equal when their start points match, both null or equal by
      /// TemporalPoint.Equals, and id, image path, phrase and both timecodes match; duration is not
      /// compared.
      /// </summary>
      public override bool Equals(object obj)
      {
         Keyword k = obj as Keyword;
         if (k == null)
         {
            return false;
         }

         if (this.startPoint == null)
         {
            if (k.startPoint != null)
            {
               return false;
            }
         }
         else
         {
            if (!this.startPoint.Equals(k.startPoint))
            {
               return false;
            }
         }
         
         // String != compares by value, so a null field and an empty one differ; a keyword from
         // the six-argument constructor with a null phrase is not equal to one whose phrase was
         // set through Phrase.
         if (k.id != this.id||
             k.imagePath != this.imagePath ||
             k.phrase != this.phrase ||
             k.timecodeEnd != this.timecodeEnd ||
             k.timecodeStart != this.timecodeStart)
         {
            return false;
         }

         return true;
      }

      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      public override string ToString()
      {
         // For the phrase storm and timecodes 10:00:00:00 and 10:00:05:00, this gives the id text
         // followed by ", storm, 10:00:00:00 - 10:00:05:00".
         const string format = "{0}, {1}, {2} - {3}";
         return string.Format(format, this.id.ToString(), this.phrase, TimecodeStart, TimecodeEnd);
      }
   }
}
