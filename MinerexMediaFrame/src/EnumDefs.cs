using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// Enumerates the different service states that are delivered from the RTXConductor.TaskLauncher attached to it's
    /// event notification system
    /// </summary>
    [Serializable]
    public enum ServiceState
    {
        /// <summary>
        /// Indicates that the TaskLauncher has successfully connected to the RTXConductor and is able to execute tasks
        /// </summary>
        Online,

        /// <summary>
        /// Indicates that the TaskLauncher is no longer able to execute tasks since it cannot connect to the RTXConductor
        /// </summary>
        Offline,

        /// <summary>
        /// Indicates that the TaskLauncher has not been able to connect to a storyteller
        /// </summary>
        Warning
    } 

    ///<summary>
    /// Enumerates the fields per frame values
    ///</summary>
    [Serializable]
    public enum FieldsPerFrameEnum
    {
        /// <summary>
        /// Underlying values are 0 and 1, not the counts 1 and 2.
        /// </summary>
        FPF_1,
        FPF_2
    };

    ///<summary>
    /// Enumerates FPS values
    ///</summary>
    [Serializable]
    public enum FPSEnum
    {
        /// <summary>
        /// FPS_UNDEF is 0, so default and unset values read as undefined. FPS_5994 stands for
        /// 59.94.
        /// </summary>
        FPS_UNDEF,
        FPS_50,
        FPS_5994,
        FPS_60
    };

    /// <summary>
    /// Flags used specifically for the RegisteredType.CapabilityFlags object, which defines
    /// capabilities that are used to query subsets of registered object types.
    /// </summary>
    [Serializable,Flags]
    public enum REGISTERED_TYPE_CAPABILITY_FLAG
    {
        /// <summary>
        /// These are bit flags that can be combined. For example, IS_PROXY | IS_ONLINE is 5. Each
        /// new member must use the next unused power of two.
        /// </summary>
        NO_FLAGS = 0,
        // Linkable Types.  Match TitanInfo.databaseLinkType
        IS_PROXY = 1,
        IS_MATERIAL = 2,
        IS_ONLINE = 4,
        IS_OFFLINE = 8,
        // This types below don't need to exist below since mktool:sources or
        // mktool:destinations can be used to query for the full list of these types.
        // RegisteredTypes can include more than one of the options below.
        IS_CONSOLIDATABLE_MEDIA = 16,
        IS_REFERENCEABLE_MEDIA = 32,
        IS_SIMPLE_MARKABLE_MEDIA = 64,
        IS_TRANSFER_DESTINATION = 128
    };

    /// <summary>
    /// An enumeration of samples that defines the sample rate used by the SamplesToTimecode method.  This enum
    /// is not serializable for compact framework support.
    /// </summary>
    public enum SampleRate
    {
        /// <summary>
        /// Numbers are given explicitly so that stored or sent values stay stable. Add new rates at
        /// the end and do not renumber existing ones.
        /// </summary>
        Undefined=0,
        /// <summary>
        /// Ticks_48kHz is an audio rate that sits among video rates. Its value, 4, does not follow
        /// the order of the frequencies.
        /// </summary>
        Ticks_25Hz=1,
        Ticks_29_97Hz=2,
        Ticks_30Hz=3,
        Ticks_48kHz=4,
        Ticks_50Hz=5,
        Ticks_59_94Hz=6,
        Ticks_60Hz=7
    }

    /// <summary>
    /// Enumerates the different types of MediaFrameNotification Objects that can be delivered as part of
    /// a NotificationParams collection.
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// Asset Change Notification.  When a new asset notification is delivered, 
        /// users should check the DCID to verify that a specific asset is affected by the update message.
        /// </summary>
        AssetNotification = 0,
        /// <summary>
        /// A notification message that is used by applications to request that their peers send
        /// specific content out over the control system channel.
        /// </summary>
        AskNotification = 1,
        /// <summary>
        /// Data Update Notification.  Indicates that there has been a data change associated with the 
        /// delivered DCID (see asset notification documentation).
        /// </summary>
        MetadataNotification = 2,
        /// <summary>
        /// Resolver Update Notification.  Indicates that there has been a change in the resolver's metadata cache, 
        /// or that a database server has written new database-sourced content to the resolver's object layer or 
        /// some other object.  This is a very general message that is delivered by the resolver after a significant 
        /// number of changes have occurred.
        /// </summary>
        ResolverNotification = 3,
        /// <summary>
        /// Transfer messages relay transfer progress information to the MediaFrame system.  Transfers
        /// are always driven when the transfer module polls a transfer protocol for events or when
        /// the cycle method is called.  In alternate terms, the transfer components are passive and
        /// can only initiate operations during the cycle.  Transfer notifications can only be delivered
        /// when YOU call the cycle method.
        /// </summary>
        TransferNotification = 4,
        /// <summary>
        /// A notification that indicates there has been a change in the proxy allocation for a particular material item
        /// or near line file.  This notification is delivered on a channel specified by the receiving tool, and the 
        /// receiving tool can use the notification message to determine if it needs to re-locate the proxy for a given
        /// material item.
        /// </summary>
        ProxyNotification = 5
    } 

}
