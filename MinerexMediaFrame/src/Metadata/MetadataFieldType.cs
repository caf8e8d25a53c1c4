using System;
using System.Xml;


namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// Identifies metadata field data types
    /// </summary>
    [Serializable]
    public enum MetadataFieldType
    {
        /// <summary>
        /// Unknown field
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The order fixes the numeric values; a member inserted in the middle shifts every later
        /// value.
        /// </summary>
        Boolean,

        Byte,

        DateTime,

        Double,

        Float,

        Integer,

        BigInteger,

        ShortString,

        String256,

        String,

        LongString,

        Xml,

        Guid,

        /// <summary>
        /// Types the core metadata view names for its property grid and text editor: an
        /// option list, a read-only text, and the essence fields whose length the editor limits.
        /// </summary>
        List,
        READONLYTYPE,
        enumEssenceWebAddress,
        enumEssenceCopyright,
        enumEssenceComments,
        enumEssenceDescription,
    }
}
