/*
 * Tags a single field, at most once, with a video quality and an aspect ratio.
 */
using System;

namespace Minerex.MediaFrame.Asset
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    internal sealed class VideoQualityAttribute : Attribute
    {
        public VideoQuality Quality;
        public AspectRatio Ratio;

        public VideoQualityAttribute(VideoQuality quality)
        {
            Quality = quality;
            // A ratio left unspecified defaults to Standard.
            Ratio = AspectRatio.Standard;
        }

        public VideoQualityAttribute(VideoQuality quality, AspectRatio ratio)
        {
            Ratio = ratio;
            Quality = quality;
        }
    }
}
