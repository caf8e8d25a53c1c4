/*
 * Maps a broadcast video format to its video quality and aspect ratio. It does this by using
 * reflection to read the VideoQualityAttribute on the matching enum member, and falls back to
 * Unknown when there is none.
 */
using Minerex.MediaFrame.Asset;
using System.Reflection;

namespace Minerex.MediaFrame.Asset
{
  public static class AssetClassifier
  {
    public static VideoQuality GetVideoQuality ( BroadcastVideoFormat format)
    {
      // The attribute sits on the enum's declared field, not on the value, so the value's name is
      // used to look that field up.
      FieldInfo fi = format.GetType().GetField ( format.ToString() );
      VideoQualityAttribute[] videoQualityAttributes = 
        (VideoQualityAttribute[]) fi.GetCustomAttributes ( typeof(VideoQualityAttribute), false );
      // Only the first attribute is read. A member with no attribute gives Unknown.
      if (videoQualityAttributes.Length > 0)
      {
        return videoQualityAttributes[0].Quality;
      }
      return VideoQuality.Unknown;
    }

    public static AspectRatio  GetAspectRatio (BroadcastVideoFormat format)
    {
      FieldInfo fi = format.GetType().GetField ( format.ToString() );
      VideoQualityAttribute[] videoQualityAttributes = 
        (VideoQualityAttribute[]) fi.GetCustomAttributes ( typeof(VideoQualityAttribute), false );
      if (videoQualityAttributes.Length > 0)
      {
        return videoQualityAttributes[0].Ratio;
      }
      return AspectRatio.Unknown;
    }
  }
}
