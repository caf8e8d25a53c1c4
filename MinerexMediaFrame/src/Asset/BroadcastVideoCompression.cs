using System;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Enumerate the BroadcastVideo Compression Types
    /// </summary>
    [Serializable]
    public enum BroadcastVideoCompression
    {
        /// <summary>
        ///  JPEG compression
        /// </summary>
        JPEG = 0x001,
        /// <summary>
        /// MPEG2 compression
        /// </summary>
        MPEG2 = 0x002,
        /// <summary>
        /// DVCPRO 25M compression
        /// </summary>
        DVCPRO25 = 0x003,
        /// <summary>
        /// DVCPRO50 compression
        /// </summary>
        DVCPRO50 = 0x004,
        /// <summary>
        /// DVCPRO100 compression
        /// </summary>
        DVCPRO100 = 0x005,
        /// <summary>
        /// JPEG2000 compression
        /// </summary>
        JPEG2000 = 0x006,
        /// <summary>
        /// IMX30M compression
        /// </summary>
        IMX30 = 0x007,
        /// <summary>
        /// IMX40 compression
        /// </summary>
        IMX40 = 0x008,
        /// <summary>
        /// IMX50 compression
        /// </summary>
        IMX50 = 0x009,
        /// <summary>
        /// DVCAM compression
        /// </summary>
        DVCAM = 0x00A,
        /// <summary>
        /// XDCAM compression
        /// </summary>
        XDCAM = 0x00B,
        /// <summary>
        /// AVC Intra compression
        /// </summary>
        AVC_Intra = 0x00C,
        /// <summary>
        /// HQ compression
        /// </summary>
        HQ = 0x00D
    }
}
