using System;


namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Describes a file system event that can occur on a managed file system.
    /// </summary>
    [Serializable]
    [Flags]
    public enum ASSET_EVENT_TYPE
    {
        /// <summary>Not specified.</summary>
        NONE = 0x0,

        /// <summary>Indicates that an asset has been created.</summary>
        CREATE = 0x1,

        /// <summary>
        /// Indicates that an asset has been initially created for write. 
        /// Generates both a Create and a ContentModifyClose.
        /// </summary>
        CREATE_MODIFY = 0x2,

        /// <summary>Indicates that an asset has been created and closed.</summary>
        CREATE_CLOSE = 0x4,

        /// <summary>Indicates that an asset has been removed.</summary>
        DELETE = 0x8,

        /// <summary>Indicates that an asset has been renamed.</summary>
        RENAME = 0x10,

        /// <summary>Indicates that an asset's properties have been modified.</summary>
        PROPERITES_MODIFY = 0x20,

        /// <summary>Indicates that an asset has been changed.</summary>
        CONTENT_MODIFY = 0x40,

        /// <summary>Indicates that an asset is being closed and its content has been changed.</summary>
        CONTENT_MODIFY_CLOSE = 0x80,
    }
}
