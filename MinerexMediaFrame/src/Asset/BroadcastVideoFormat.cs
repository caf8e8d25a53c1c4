/*
 * Numbers each broadcast video format with an explicit code from 0x00 to 0x23 and tags it with a
 * VideoQualityAttribute naming its VideoQuality and, for some members, an AspectRatio. The codes
 * run in blocks: standard definition 0x01–0x0C, enhanced definition 0x0D–0x1A and high definition
 * 0x1B–0x23. Within each non-HD block the plain formats come before their _WS twins. Because every
 * value is explicit, a new member needs an unused code and existing codes must not move.
 * PredefinedMetadata declares broadcastVideoFormat as an Integer-typed field, so these numbers are
 * what an integer form of the value carries.
 */
using System;
using System.Xml.Schema;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Identifies the broadcast video format.
    /// </summary>
    [Serializable]
    public enum BroadcastVideoFormat
    {
        /// <summary>Unknown.</summary>
        [VideoQualityAttribute(VideoQuality.Unknown, AspectRatio.Unknown)]
        Unknown = 0x00,

        /// <summary>
        /// Plain SD members pass only a VideoQuality. The AspectRatio argument is left off here, so
        /// these members do not name AspectRatio.Standard themselves.
        /// </summary>
        [VideoQualityAttribute(VideoQuality.StandardDefinition)]
        SD_480i60 = 0x01,
        
        [VideoQualityAttribute(VideoQuality.StandardDefinition)]
        SD_480p30 = 0x02,
        
        [VideoQualityAttribute(VideoQuality.StandardDefinition)]
        SD_576i50 = 0x03,
        
        [VideoQualityAttribute(VideoQuality.StandardDefinition)]
        SD_576p25 = 0x04,
        
        [VideoQualityAttribute(VideoQuality.StandardDefinition)]
        SD_525i = 0x05,
        
        [VideoQualityAttribute(VideoQuality.StandardDefinition)]
        SD_625i = 0x06,

        /// <summary>
        /// The _WS twins repeat the plain SD block in the same order, each 6 higher: SD_480i60 is
        /// 0x01 and SD_480i60_WS is 0x07.
        /// </summary>
        [VideoQualityAttribute(VideoQuality.StandardDefinition, AspectRatio.Widescreen)]
        SD_480i60_WS = 0x07,

        [VideoQualityAttribute(VideoQuality.StandardDefinition, AspectRatio.Widescreen)]
        SD_480p30_WS = 0x08,

        [VideoQualityAttribute(VideoQuality.StandardDefinition, AspectRatio.Widescreen)]
        SD_576i50_WS = 0x09,

        [VideoQualityAttribute(VideoQuality.StandardDefinition, AspectRatio.Widescreen)]
        SD_576p25_WS = 0x0A,

        [VideoQualityAttribute(VideoQuality.StandardDefinition, AspectRatio.Widescreen)]
        SD_525i_WS = 0x0B,

        [VideoQualityAttribute(VideoQuality.StandardDefinition, AspectRatio.Widescreen)]
        SD_625i_WS = 0x0C,

        /// <summary>
        /// Enhanced definition starts at 0x0D. Like plain SD, these seven members give no
        /// AspectRatio argument.
        /// </summary>
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition)]
        ED_480p60 = 0x0D,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition)]
        ED_576p50 = 0x0E,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition)]
        ED_720i50 = 0x0F,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition)]
        ED_720i60 = 0x10,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition)]
        ED_720p24 = 0x11,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition)]
        ED_720p25 = 0x12,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition)]
        ED_720p30 = 0x13,
        
        /// <summary>
        /// Each ED _WS twin is 7 higher than its plain form: ED_480p60 is 0x0D and ED_480p60_WS is
        /// 0x14, up to ED_720p30_WS at 0x1A.
        /// </summary>
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition, AspectRatio.Widescreen)]
        ED_480p60_WS = 0x14,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition, AspectRatio.Widescreen)]
        ED_576p50_WS = 0x15,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition, AspectRatio.Widescreen)]
        ED_720i50_WS = 0x16,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition, AspectRatio.Widescreen)]
        ED_720i60_WS = 0x17,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition, AspectRatio.Widescreen)]
        ED_720p24_WS = 0x18,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition, AspectRatio.Widescreen)]
        ED_720p25_WS = 0x19,
        
        [VideoQualityAttribute(VideoQuality.EnhancedDefinition, AspectRatio.Widescreen)]
        ED_720p30_WS = 0x1A,
        
        /// <summary>
        /// Every HD member names AspectRatio.Widescreen explicitly, and none of them has a _WS
        /// twin.
        /// </summary>
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_720p50 = 0x1B,
        
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_720p60 = 0x1C,
        
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_1080p24 = 0x1D,
        
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_1080p25 = 0x1E,
        
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_1080p30 = 0x1F,
        
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_1080i50 = 0x20,
        
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_1080i60 = 0x21,
        
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_1035i50 = 0x22,
        
        /// <summary>
        /// 0x23 is the highest code in use, so a format appended after this one would take 0x24.
        /// </summary>
        [VideoQualityAttribute(VideoQuality.HighDefinition, AspectRatio.Widescreen)]
        HD_1035i60 = 0x23
    }
}
