using System;
using System.Collections.Generic;

namespace Minerex.MediaFrame.Asset
{
  /// <summary>
  /// Defines the names of standard properties of Media Assets.
  /// </summary>
  [Serializable]
  public class StandardAssetProperties
  {
    /// <summary>
    /// The name of the Media Asset's name.
    /// </summary>
    public const string Name = "Name";

    /// <summary>
    /// The date and time that the Media Asset is created.
    /// </summary>
    /// <remarks><see cref="DateTime"/></remarks>
    public const string CreateDateTime = "CreateDateTime";

    /// <summary>
    /// The date and time of the last modification.
    /// </summary>
    /// <remarks><see cref="DateTime"/></remarks>
    public const string ModificationDateTime = "ModificationDateTime";

    /// <summary>
    /// The size of data, in bytes that this media asset occupies.
    /// </summary>
    /// <remarks><see cref="long"/></remarks>
    public const string FileByteSize = "FileByteSize";

    /// <summary>
    /// The duration of this media asset.
    /// </summary>
    /// <remarks><see cref="Minerex.MediaFrame.TemporalSpan"/></remarks>
    public const string Duration = "Duration";

    /// <summary>
    /// The sample rate of this media asset.
    /// </summary>
    /// <remarks><see cref="TemporalSampleRate"/></remarks>
    public const string SampleRate = "SampleRate";

    /// <summary>
    /// The time code of the first frame of this media asset.
    /// </summary>
    /// <remarks><see cref="string"/></remarks>
    public const string FirstTimeCode = "FirstTimeCode";

    /// <summary>
    /// The time code of the last frame of this media asset.
    /// </summary>
    /// <remarks>TC string</remarks>
    public const string LastTimeCode = "LastTimeCode";

    /// <summary>
    /// If true, the media assets is active, and may not be deleted.  If false, the 
    /// media asset is partially or completely deleted, can be overwritten.
    /// </summary>
    /// <remarks><see cref="bool"/></remarks>
    public const string IsActive = "IsActive";

    /// <summary>
    /// The the first frame of an in-and-out marking, or -1 if there is no marking.
    /// </summary>
    /// <remarks>An <see cref="int"/> by calling 
    /// <see cref="Minerex.MediaFrame.Storage.MediaAsset.GetAssetProperty"/> 
    /// with this key.</remarks>
    public const string MarkIn = "MarkIn";

    /// <summary>
    /// The the last frame of an in-and-out marking, or -1 if there is no marking.
    /// </summary>
    /// <remarks>An <see cref="int"/> by calling <see cref="Minerex.MediaFrame.Storage.MediaAsset.GetAssetProperty"/> 
    /// with this key.</remarks>
    public const string MarkOut = "MarkOut";

    /// <summary>
    /// The video resolution of this media asset.
    /// </summary>
    [Obsolete("This has been replaced by BroadcastVideoFormat")]
    public const string VideoResolution = "VideoResolution";

    /// <summary>
    /// The video compression of this media asset.
    /// </summary>
    /// <remarks><see cref="Minerex.MediaFrame.MediaStore.BroadcastVideoCompression"/></remarks>
    public const string VideoCompression = "VideoCompression";

    /// <summary>
    /// If true, the media assets is active, and recording is in process.  If false, the 
    /// media asset is not recording.  Should be false if and only if <see cref="IsActive"/>
    /// is false.
    /// </summary>
    /// <remarks><see cref="bool"/></remarks>
    public const string IsRecording = "IsRecording";


    /// <summary>
    /// The broadcast video format of the media asset. 
    /// Broadcast video formats are a list of commonly used 
    /// resolutions.
    /// </summary>
    /// <remarks><col="BroadcastVideoFormats"/></remarks>
    public const string BroadcastVideoFormat = "BroadcastVideoFormat";

    /// <summary>
    /// If true, the media asset contains readable data.
    /// </summary>
    /// <remarks><see cref="bool"/></remarks>
    public const string ContentReady = "ContentReady";

    /// <summary>
    /// If this media asset was created "instantaneously" from another media
    /// asset (ie, it's already in the database when you call CreateMediaAsset),
    /// then this is the URI of the media asset that this one was "created from".
    /// </summary>
    /// <remarks><see cref="URI"/></remarks>
    public const string CreatedFromURI = "CreatedFromURI";

    /// <summary>
    /// If this media asset was created "instantaneously" from another media
    /// asset (ie, it's already in the database when you call CreateMediaAsset),
    /// then this is the offset into the media asset this one was created from
    /// that this media asset's data starts at.  This is a duration, measured
    /// from frame 0, or non-jumping timeline (eg, time Zero).
    /// </summary>
    /// <remarks><see cref="TemporalSpan"/></remarks>
    public const string CreatedFromOffset = "CreatedFromOffset";

    /// <summary>
    /// Returns the type of a asset property.
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns>Type object for the given asset property name</returns>
    /// <exception cref="System.ArgumentException">
    /// The <i>propertyName</i> is not a valid property name.
    /// </exception>
    public static Type GetType ( string propertyName )
    {
      // Maps each name to the value type stored under it. A name outside this list throws,
      // including the obsolete VideoResolution.
      switch (propertyName)
      {
        case Name :
        case FirstTimeCode :
        case LastTimeCode :
          return typeof (string);
        case CreateDateTime :
        case ModificationDateTime :
          return typeof (DateTime);
        case FileByteSize:
          return typeof (long);
        case Duration:
        case CreatedFromOffset:
          return typeof (TemporalSpan);
        case SampleRate:
          return typeof (TemporalSampleRate);
        case IsActive:
        case ContentReady:
        case IsRecording:
          return typeof (bool);
        case MarkIn:
        case MarkOut:
          return typeof (int);
        case CreatedFromURI:
          return typeof ( URI );
        case BroadcastVideoFormat:
          return typeof ( BroadcastVideoFormat );
        case VideoCompression:
          return typeof ( BroadcastVideoCompression );
      }
      // A null name also falls through to here.
      throw new System.ArgumentException ( "GetType( " + propertyName + "): not a valid property.", "propertyName" );
    }

    /// <summary>
    /// Lists every non-obsolete name that GetType accepts. Each name added here must also have a
    /// case there, or building the list throws.
    /// </summary>
    public static PropertyDescription[] GetStandardAssetProperties()
    {
      List<PropertyDescription> propertyNames = new List<PropertyDescription> ();
      propertyNames.Add ( GetAssetPropertyDescription ( ContentReady ));
      propertyNames.Add ( GetAssetPropertyDescription ( CreateDateTime));
      propertyNames.Add ( GetAssetPropertyDescription ( CreatedFromOffset ));
      propertyNames.Add ( GetAssetPropertyDescription ( CreatedFromURI));
      propertyNames.Add ( GetAssetPropertyDescription ( Duration));
      propertyNames.Add ( GetAssetPropertyDescription ( FileByteSize));
      propertyNames.Add ( GetAssetPropertyDescription ( FirstTimeCode));
      propertyNames.Add ( GetAssetPropertyDescription ( IsActive));
      propertyNames.Add ( GetAssetPropertyDescription ( IsRecording));
      propertyNames.Add ( GetAssetPropertyDescription ( LastTimeCode ));
      propertyNames.Add ( GetAssetPropertyDescription ( MarkIn));
      propertyNames.Add ( GetAssetPropertyDescription ( MarkOut));
      propertyNames.Add ( GetAssetPropertyDescription ( ModificationDateTime));
      propertyNames.Add ( GetAssetPropertyDescription ( Name));
      propertyNames.Add ( GetAssetPropertyDescription ( SampleRate));
      propertyNames.Add ( GetAssetPropertyDescription ( VideoCompression ));
      propertyNames.Add ( GetAssetPropertyDescription ( BroadcastVideoFormat));

      return propertyNames.ToArray ();
    }
    private static PropertyDescription GetAssetPropertyDescription ( string name )
    {
      PropertyDescription propDescription = new PropertyDescription ( name, GetType ( name ) ); 
      return propDescription;
    }

  }
}
