using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Serialization.Advanced;

namespace Minerex.MediaFrame.Definition
{
    public class MediaFrameCoreServices
    {
        #region Private Fields
        /// <summary>
        /// Category is a public const, so its value is compiled into every assembly that reads it.
        /// Changing it means rebuilding those callers too, not just this one.
        /// </summary>
        public const string Category = "MFCoreService";
        private const string AskFormat = "askService";
        private const string IngestManagerFormat = "ingestManagerService";
        private const string ResolverFormat = "resolverService";
        private const string MetadataFormat = "metadataService";
        private const string LicenseManagerFormat = "licenseManagerService";
        private const string RulesWizardFormat = "rulesWizardService";
        private const string AssetManagerFormat = "assetManagerService";
        private const string TransferManagerFormat = "transferManagerService";
        private const string ProxyManagerFormat = "proxyManagerService";
        private const string MultiSiteFormat = "multiSiteManager";
        private const string SubscriptionManagerFormat = "subscriptionManagerService";
        #endregion

        /// <summary>
        /// These initializers read only const strings, so their position relative to the const
        /// declarations above does not matter.
        /// </summary>
        public static RegisteredType AskRegisteredType = new RegisteredType(Category, AskFormat);
        //Ingest Manager Category
        public static RegisteredType IngestManagerRegisteredType = new RegisteredType(Category, IngestManagerFormat);
        //Resolver Category
        public static RegisteredType ResolverRegisteredType = new RegisteredType(Category, ResolverFormat);
        //Metadata Category
        public static RegisteredType MetadataRegisteredType = new RegisteredType(Category, MetadataFormat);
        //License Manager Category
        public static RegisteredType LicenseManagerRegisteredType = new RegisteredType(Category, LicenseManagerFormat);
        //Rules Wizard Category
        public static RegisteredType RulesWizardRegisteredType = new RegisteredType(Category, RulesWizardFormat);
        //Asset Manager Category
        public static RegisteredType AssetManagerRegisteredType = new RegisteredType(Category, AssetManagerFormat);
        //Transfer Manager Category
        public static RegisteredType TransferManagerRegisteredType = new RegisteredType(Category, TransferManagerFormat);
        //Proxy Manager Category
        public static RegisteredType ProxyManagerRegisteredType = new RegisteredType(Category, ProxyManagerFormat);
        // Subscription Manager Category
        public static RegisteredType SubscriptionManagerRegisteredType =  new RegisteredType(Category, SubscriptionManagerFormat);
       
        /// <summary>
        /// This entry is readonly, unlike the other entries in this class, so it cannot be
        /// reassigned after type initialization.
        /// </summary>
        public static readonly RegisteredType MultiSite = new RegisteredType(Category, MultiSiteFormat);

        /// <summary>
        /// Variable defined only to specify all or any core services.
        /// </summary>
        public static RegisteredType AnyCoreService = new RegisteredType(Category, "*");
        /// <summary>
        /// Returns a new array on each call, in the order the entries are added. Only the types
        /// added below are listed. IngestManager, SubscriptionManager, MultiSite and the "*"
        /// wildcard are not among them, so a new service type must be added here to appear in the
        /// result.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            // ToArray(typeof(RegisteredType)) casts every element. Anything other than a
            // RegisteredType added to this list fails with InvalidCastException at the return, not
            // at Add.
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(AskRegisteredType);
            registeredTypes.Add(ResolverRegisteredType);
            registeredTypes.Add(MetadataRegisteredType);
            registeredTypes.Add(LicenseManagerRegisteredType);
            registeredTypes.Add(RulesWizardRegisteredType);
            registeredTypes.Add(AssetManagerRegisteredType);
            registeredTypes.Add(TransferManagerRegisteredType);
            registeredTypes.Add(ProxyManagerRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));

        }
    }

    /// <summary>
    /// Holds many of the same format strings as MediaFrameCoreServices, but under the
    /// "MFWebService" category, so these pairs differ from the core ones by category.
    /// </summary>
    public class MediaFrameWebServices
    {
        #region Private Fields
        public const String Category = "MFWebService";
        private const String AskFormat = "askService";
        private const String ResolverFormat = "resolverService";
        private const String MetadataFormat = "metadataService";
        private const String LicenseManagerFormat = "licenseManagerService";
        private const String AssetManagerFormat = "assetManagerService";
        private const String TransferManagerFormat = "transferManagerService";
        private const String ProxyManagerFormat = "proxyManagerService";
        private const String ScriptFormat = "scriptService";
        #endregion
        public static RegisteredType AskRegisteredType = new RegisteredType(Category, AskFormat);
        //Resolver Category
        public static RegisteredType ResolverRegisteredType = new RegisteredType(Category, ResolverFormat);
        //Metadata Category
        public static RegisteredType MetadataRegisteredType = new RegisteredType(Category, MetadataFormat);
        //License Manager Category
        public static RegisteredType LicenseManagerRegisteredType = new RegisteredType(Category, LicenseManagerFormat);
        //Asset Manager Category
        public static RegisteredType AssetManagerRegisteredType = new RegisteredType(Category, AssetManagerFormat);
        //Transfer Manager Category
        public static RegisteredType TransferManagerRegisteredType = new RegisteredType(Category, TransferManagerFormat);
        //Proxy Manager Category
        public static RegisteredType ProxyManagerRegisteredType = new RegisteredType(Category, ProxyManagerFormat);
        // Script Service Category
        public static RegisteredType ScriptRegisteredType = new RegisteredType(Category, ScriptFormat);

        /// <summary>
        /// Variable defined only to specify all or any service.
        /// </summary>
        public static RegisteredType AnyCoreService = new RegisteredType(Category, "*");
        /// <summary>
        /// Builds a new array on each call holding all eight named web service types. The "*"
        /// wildcard is not included.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            List<RegisteredType> registeredTypes = new List<RegisteredType>();
            registeredTypes.Add(AskRegisteredType);
            registeredTypes.Add(ResolverRegisteredType);
            registeredTypes.Add(MetadataRegisteredType);
            registeredTypes.Add(LicenseManagerRegisteredType);
            registeredTypes.Add(AssetManagerRegisteredType);
            registeredTypes.Add(TransferManagerRegisteredType);
            registeredTypes.Add(ProxyManagerRegisteredType);
            registeredTypes.Add(ScriptRegisteredType);
            return registeredTypes.ToArray();
        }
    }
    
    /// <summary>
    /// This class acts as an 'Enum' for the {category, type} pairs of all Registered Types for
    /// a MediaFrame(tm) "managed device" (ie. a physical configurable piece of 
    /// hardware).
    /// Note: In order to create strongly-typed enum variables implement:
    ///
    ///      JSL_MediaFrame_RegisteredType (private memeber)
    ///
    ///         public MediaFrameRegisteredType ManagedDevice
    ///         {
    ///            get {return new MediaFrameRegisteredType(managedDevice);}
    ///            set {managedDevice= (JSL_MediaFrame_ManagedDevice)value.GetId();}
    ///         }
    ///
    ///  This allows declarations of the form:
    ///            ManagedDevice mDev= ManagedDevice.AvalonService;   //'ManagedDevice' is an Enum defined in the JSL
    ///                                                      //'AvalonService' is a 'managed device'
    /// </summary>
    public class ManagedDevices
    {
        #region Private Fields
        /// <summary>
        /// Category here is a static field, not a const. Static initializers run in textual order,
        /// so any initializer reading Category must come after this declaration; one placed earlier
        /// would see null.
        /// </summary>
        public static string Category = "device";
        private const string MultiSiteFormat = "multiSite";
    	private const string ProfileFormat = "profile";
    	private const string MSeriesFormat = "mseries";
    	private const string K2Format = "k2";
    	private const string AvalonArchiveFormat = "archive.avalon";
    	private const string DivaArchiveFormat = "archive.diva";
        private const string FlashNETArchiveFormat = "archive.flashnet";
    	private const string NewsFormat = "news";
    	private const string NTFSFormat = "ntfs";
    	private const string ProxyFormat = "proxy";
    	private const string AdvancedEncoderFormat = "advancedEncoder";
    	private const string ImageSupportServerFormat = "imageSupportServer";
    	private const string SequentialEncoderFormat = "sequentialEncoder";
    	private const string IngestAdvancedEncoderFormat = "ingestAdvancedEncoder";
    	private const string TransferFormat = "transfer";
    	private const string IngestFormat = "ingest";
    	private const string MOS_NRCSFormat = "mosNRCS";
        #endregion

        /// <summary>
        /// Runs only after type initialization, so its place above the field declarations is
        /// harmless. Returns 18 types in this order. MultiSite, TransferRegisteredType and the "*"
        /// wildcard are not included.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            List<RegisteredType> registeredTypes = new List<RegisteredType>();
            registeredTypes.Add(ProfileRegisteredType);
    		registeredTypes.Add(MSeriesRegisteredType);
    		registeredTypes.Add(K2RegisteredType);
    		registeredTypes.Add(AvalonArchiveRegisteredType);
    		registeredTypes.Add(DivaArchiveRegisteredType);
            registeredTypes.Add(FlashNETArchiveRegisteredType);
    		registeredTypes.Add(NewsRegisteredType);
    		registeredTypes.Add(NTFSRegisteredType);
    		registeredTypes.Add(ProxyRegisteredType);
    		registeredTypes.Add(AdvancedEncoderRegisteredType);
    		registeredTypes.Add(ImageSupportServerRegisteredType);
    		registeredTypes.Add(SequentialEncoderRegisteredType);
    		registeredTypes.Add(IngestAdvancedEncoderRegisteredType);
    		registeredTypes.Add(IngestRegisteredType);
    		registeredTypes.Add(MOS_NRCSRegisteredType);
    		registeredTypes.Add(MassTechArchiveRegisteredType);
            registeredTypes.Add(NLSRegisteredType);
            registeredTypes.Add(GenericFtpRegisteredType);
            return registeredTypes.ToArray();
        }

        /// <summary>
        /// These read the const format strings and the static Category declared above, so they get
        /// their final values.
        /// </summary>
        public static RegisteredType MultiSite = new RegisteredType(Category, MultiSiteFormat);
        public static RegisteredType ProfileRegisteredType = new RegisteredType(Category, ProfileFormat);
        public static RegisteredType MSeriesRegisteredType = new RegisteredType(Category, MSeriesFormat);
    	public static RegisteredType K2RegisteredType = new RegisteredType(Category, K2Format);
    	public static RegisteredType AvalonArchiveRegisteredType = new RegisteredType(Category, AvalonArchiveFormat);
    	public static RegisteredType DivaArchiveRegisteredType = new RegisteredType(Category, DivaArchiveFormat);
    	public static RegisteredType FlashNETArchiveRegisteredType = new RegisteredType(Category, FlashNETArchiveFormat);
    	/// <summary>
    	/// This format is a static field, not a const, so it must stay declared above the
    	/// initializer that reads it; below it, that initializer would read null. GenericFtpFormat
    	/// and NLSFormat follow the same rule.
    	/// </summary>
    	private static string MassTechArchiveFormat = "archive.massstore";
    	public static RegisteredType MassTechArchiveRegisteredType = new RegisteredType(Category, MassTechArchiveFormat);
    	private static string GenericFtpFormat = "genericFtp";
    	public static RegisteredType GenericFtpRegisteredType = new RegisteredType(Category, GenericFtpFormat);
    	private static string NLSFormat = "nls";
    	public static RegisteredType NLSRegisteredType = new RegisteredType(Category, NLSFormat);
    	public static RegisteredType NewsRegisteredType = new RegisteredType(Category, NewsFormat);
    	public static RegisteredType NTFSRegisteredType = new RegisteredType(Category, NTFSFormat);
    	public static RegisteredType ProxyRegisteredType = new RegisteredType(Category, ProxyFormat);
    	public static RegisteredType AdvancedEncoderRegisteredType = new RegisteredType(Category, AdvancedEncoderFormat);
    	public static RegisteredType ImageSupportServerRegisteredType = new RegisteredType(Category, ImageSupportServerFormat);
    	public static RegisteredType SequentialEncoderRegisteredType = new RegisteredType(Category, SequentialEncoderFormat);
    	public static RegisteredType IngestAdvancedEncoderRegisteredType = new RegisteredType(Category, IngestAdvancedEncoderFormat);
    	public static RegisteredType TransferRegisteredType = new RegisteredType(Category, TransferFormat);
    	public static RegisteredType IngestRegisteredType = new RegisteredType(Category, IngestFormat);
        public static RegisteredType MOS_NRCSRegisteredType = new RegisteredType(Category, MOS_NRCSFormat);

        /// <summary>
        /// Variable defined only to specify all or any managed device.
        /// </summary>
        public static RegisteredType AnyManagedDevice = new RegisteredType(Category, "*");
    }


    /// <summary>
    /// This class acts as an 'Enum' for the {category, type} pairs of all Registered ContainerTypes for
    /// a MediaFrame(tm) "managed device" (ie. a physical configurable piece of 
    /// hardware).
    /// </summary>
    public class ManagedDevicesContainers
    {
        #region Private Fields
        /// <summary>
        /// As in ManagedDevices, Category is a static field rather than a const, so it must precede
        /// every initializer below that reads it.
        /// </summary>
        public static string Category = "container";
        private const string MSeriesFormat = "mseries.group";
        private const string K2Format = "k2.group";
        private const string ProfileFormat = "profile.group";
        private const string AvalonArchiveFormat = "avalon.group";
        private const string DivaMediaFormat = "diva.media";
        private const string DivaCategoryFormat = "diva.category";
        private const string FlashNETArchiveFormat = "flashnet.group";
        private const string NewsFormat = "news.bin";
        private const string DirectoryFormat = "directory";
        private const string ProxyFormat = "proxy.group";
        private const string NrcsFormat = "nrcs";
        #endregion
        /// <summary>
        /// Returns a new array with the twelve container types on each call. The AnyContainer
        /// wildcard is not included.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(MSeriesRegisteredType);
            registeredTypes.Add(K2RegisteredType);
            registeredTypes.Add(ProfileRegisteredType);
            registeredTypes.Add(AvalonArchiveRegisteredType);
            registeredTypes.Add(DivaMediaRegisteredType);
            registeredTypes.Add(DivaCategoryRegisteredType);
            registeredTypes.Add(FlashNETArchiveRegisteredType);
            registeredTypes.Add(NewsRegisteredType);
            registeredTypes.Add(NTFSRegisteredType);
            registeredTypes.Add(ProxyRegisteredType);
            registeredTypes.Add(NrcsRegisteredType);
            registeredTypes.Add(MassTechArchiveRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));
        }

        public static RegisteredType MSeriesRegisteredType = new RegisteredType(Category, MSeriesFormat);
    	public static RegisteredType K2RegisteredType = new RegisteredType(Category, K2Format);
    	public static RegisteredType ProfileRegisteredType = new RegisteredType(Category, ProfileFormat);
    	public static RegisteredType AvalonArchiveRegisteredType = new RegisteredType(Category, AvalonArchiveFormat);
    	public static RegisteredType DivaMediaRegisteredType = new RegisteredType(Category, DivaMediaFormat);
    	public static RegisteredType DivaCategoryRegisteredType = new RegisteredType(Category, DivaCategoryFormat);
    	public static RegisteredType FlashNETArchiveRegisteredType = new RegisteredType(Category, FlashNETArchiveFormat);
    	/// <summary>
    	/// A static field, so it must stay above the initializer that reads it, or that initializer
    	/// would see null.
    	/// </summary>
    	private static string MassTechArchiveFormat = "massstore.media";
    	public static RegisteredType MassTechArchiveRegisteredType = new RegisteredType(Category, MassTechArchiveFormat);
    	public static RegisteredType NewsRegisteredType = new RegisteredType(Category, NewsFormat);
    	/// <summary>
    	/// The NTFS container is registered with the "directory" format rather than an "ntfs"
    	/// string.
    	/// </summary>
    	public static RegisteredType NTFSRegisteredType = new RegisteredType(Category, DirectoryFormat);
    	public static RegisteredType ProxyRegisteredType = new RegisteredType(Category, ProxyFormat);
        public static RegisteredType NrcsRegisteredType = new RegisteredType(Category, NrcsFormat);

        /// <summary>
        /// Variable defined only to specify all or any container.
        /// </summary>
        public static RegisteredType AnyContainer = new RegisteredType(Category, "*");
    }

    /// <summary>
    /// This class defines all of registered types managed by a proxymanager
    /// </summary>
    public class ProxyAssets
    {
        #region Private Fields
        /// <summary>
        /// The categories and formats in this class are static fields, so each must be declared
        /// before the initializers that read it. Reassigning one later does not change
        /// RegisteredType instances already built from the earlier value.
        /// </summary>
        public static string VideoCategory = "video";
        public static string StillImageCategory = "stillImage";
    	private static string MPEGFormat = "proxy.mpeg";
    	private static string RealFormat = "proxy.rm";
    	private static string WindowsMediaFormat = "proxy.wmv";
    	private static string MPEG4Format = "proxy.mp4";
    	private static string ThumbnailFormat = "proxy.thumbnail";
    	private static string StoryboardFormat = "proxy.storyboard";
        #endregion
        /// <summary>
        /// Returns six types across the two categories. Neither wildcard is included.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(MPEGRegisteredType);
            registeredTypes.Add(RealRegisteredType);
            registeredTypes.Add(WindowsMediaRegisteredType);
            registeredTypes.Add(MPEG4RegisteredType);
            registeredTypes.Add(ThumbnailRegisteredType);
            registeredTypes.Add(StoryboardRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));
        }

        /// <summary>
        /// The four video formats pair with VideoCategory; thumbnail and storyboard pair with
        /// StillImageCategory.
        /// </summary>
        public static RegisteredType MPEGRegisteredType = new RegisteredType(VideoCategory, MPEGFormat);
    	public static RegisteredType RealRegisteredType = new RegisteredType(VideoCategory, RealFormat);
    	public static RegisteredType WindowsMediaRegisteredType = new RegisteredType(VideoCategory, WindowsMediaFormat);
    	public static RegisteredType MPEG4RegisteredType = new RegisteredType(VideoCategory, MPEG4Format);
    	public static RegisteredType ThumbnailRegisteredType = new RegisteredType(StillImageCategory, ThumbnailFormat);
        public static RegisteredType StoryboardRegisteredType = new RegisteredType(StillImageCategory, StoryboardFormat);

        /// <summary>
        /// Variable defined only to specify all proxy videos.
        /// </summary>
        public static RegisteredType AnyProxyVideo = new RegisteredType(VideoCategory, "*");

        /// <summary>
        /// Variable defined only to specify all proxy still images.
        /// </summary>
        public static RegisteredType AnyProxyStillImage = new RegisteredType(StillImageCategory, "*");
    }

    /// <summary>
    /// This class defines all of registered types managed by an archive.
    /// </summary>
    public class ArchiveAssets
    {
        #region Private Fields
        /// <summary>
        /// These strings are public and assignable. Reassigning them after type initialization
        /// leaves the RegisteredType instances below with the values they were built from.
        /// </summary>
        public static string Category = "archive";
        public static string ProfileGXFMovieFormat = "profile.gxf";
        public static string UnknownBinaryFormat = "unknown";
        #endregion

        /// <summary>
        /// Returns both archive types; the AnyArchiveAsset wildcard is not included.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(ProfileGXFMovieRegisteredType);
            registeredTypes.Add(UnknownBinaryRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));
        }

        public static RegisteredType ProfileGXFMovieRegisteredType = new RegisteredType(Category, ProfileGXFMovieFormat);
        public static RegisteredType UnknownBinaryRegisteredType = new RegisteredType(Category, UnknownBinaryFormat);
        /// <summary>
        /// Variable defined only to specify all or any archive asset.
        /// </summary>
        public static RegisteredType AnyArchiveAsset = new RegisteredType(Category, "*");
    }

    /// <summary>
    ///  This class acts as an 'Enum' for the {category, type} pairs of all Profile Registered Types.
    ///  Note: In order to create strongly-typed enum variables implement:
    ///
    ///      JSL_MediaFrame_RegisteredType (private memeber)
    ///
    ///         public MediaFrameRegisteredType ProfileAsset
    ///         {
    ///            get {return new MediaFrameRegisteredType(asset);}
    ///            set {asset= (JSL_MediaFrame_ProfileAsset)value.GetId();}
    ///         }
    ///
    ///  This allows declarations of the form:
    ///            ProfileAsset ast= ProfileAsset.ProfileClip;  //'ProfileAsset' is an Enum defined in the JSL
    ///                                                 //'ProfileClip' is an 'profile asset'
    /// </summary>
    public class ProfileAssets
    {
        #region Private Fields
        /// <summary>
        /// "video" is the same category string used by ProxyAssets, MSeriesAssets, K2Assets and
        /// NewsAssets, so these types differ from those only by format.
        /// </summary>
        public static string VideoCategory = "video";
        public static string ProfilePDRMovieFormat = "profile.cmf";
        #endregion

        /// <summary>
        /// Returns a new single-element array on each call.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(ProfilePDRMovieRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));
        }

        public static RegisteredType ProfilePDRMovieRegisteredType = new RegisteredType(VideoCategory, ProfilePDRMovieFormat);
    }

    /// <summary>
    /// This class acts as an 'Enum' for the {category, type} pairs of all MSeries Registered Types.
    /// </summary>
    public class MSeriesAssets
    {
        #region Private Fields
        public static string VideoCategory = "video";
        public static string MSeriesMovieFormat = "mseries.cmf";
        #endregion

        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(MSeriesMovieRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));
        }

        public static RegisteredType MSeriesMovieRegisteredType = new RegisteredType(VideoCategory, MSeriesMovieFormat);
    }

    /// <summary>
    /// This class acts as an 'Enum' for the {category, type} pairs of all K2 Registered Types.
    /// </summary>
    public class K2Assets
    {
        #region Private Fields
        public static string VideoCategory = "video";
        public static string K2MovieFormat = "k2.cmf";
        #endregion

        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(K2MovieRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));
        }

        public static RegisteredType K2MovieRegisteredType = new RegisteredType(VideoCategory, K2MovieFormat);
    }


    /// <summary>
    /// This class acts as an 'Enum' for the {category, type} pairs of all Registered Types for
    /// MediaFrame(tm) "managed NewsAssets" (ie. digital media).
    /// Note: In order to create strongly-typed enum variables implement:
    ///
    ///      JSL_MediaFrame_RegisteredType (private memeber)
    ///
    ///         public MediaFrameRegisteredType NewsAsset
    ///         {
    ///            get {return new MediaFrameRegisteredType(asset);}
    ///            set {asset= (JSL_MediaFrame_NewsAsset)value.GetId();}
    ///         }
    ///
    ///  This allows declarations of the form:
    ///            NewsAsset ast= NewsAsset.MasterClip;  //'NewsAsset' is an Enum defined in the JSL
    ///                                         //'MasterClip' is an 'media asset'
    /// </summary>
    public class NewsAssets
    {
        #region Private Fields
        public static string EDLCategory = "edl";
        public static string VideoCategory = "video";
        public static string StillImageCategory = "stillImage";
    	private static string MasterClipFormat = "news.masterclip";
    	private static string SubClipFormat = "news.subclip";
    	private static string GraphicFormat = "news.graphic";
    	private static string VideoEffectFormat = "news.videoeffect";
        private static string SequenceFormat = "news.sequence";
        #endregion

        /// <summary>
        /// Returns true only for the five named news formats; the wildcard entries of this class
        /// are not among the compared values. uri must not be null, since its RegisteredType is
        /// read unconditionally.
        /// </summary>
        public static bool IsNewsAsset(URI uri)
        {
            if (uri.RegisteredType == MasterClipRegisteredType ||
                uri.RegisteredType == SubClipRegisteredType ||
                uri.RegisteredType == SequenceRegisteredType ||
                uri.RegisteredType == GraphicRegisteredType ||
                uri.RegisteredType == VideoEffectRegisteredType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lists the same five types IsNewsAsset checks, in the same order. A new news format has
        /// to be added in both places.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(MasterClipRegisteredType);
            registeredTypes.Add(SubClipRegisteredType);
            registeredTypes.Add(SequenceRegisteredType);
            registeredTypes.Add(GraphicRegisteredType);
            registeredTypes.Add(VideoEffectRegisteredType);
            return (RegisteredType[]) registeredTypes.ToArray(typeof(RegisteredType));
        }

        public static RegisteredType MasterClipRegisteredType = new RegisteredType(VideoCategory, MasterClipFormat);
    	public static RegisteredType SubClipRegisteredType = new RegisteredType(VideoCategory, SubClipFormat);
    	public static RegisteredType GraphicRegisteredType = new RegisteredType(StillImageCategory, GraphicFormat);
    	/// <summary>
    	/// Video effects and sequences use the "edl" category, not "video", and share it with the
    	/// EDLAssets types.
    	/// </summary>
    	public static RegisteredType VideoEffectRegisteredType = new RegisteredType(EDLCategory, VideoEffectFormat);
        public static RegisteredType SequenceRegisteredType = new RegisteredType(EDLCategory, SequenceFormat);

        /// <summary>
        /// Variable defined only to specify all MasterClips, SubClips, or Sequences.
        /// </summary>
        public static RegisteredType AnyProxyVideo = new RegisteredType(VideoCategory, "*");

        /// <summary>
        /// Variable defined only to specify all Graphics.
        /// </summary>
        public static RegisteredType AnyProxyStillImage = new RegisteredType(StillImageCategory, "*");

        /// <summary>
        /// Variable defined only to specify all EditDecisionLists.
        /// </summary>
        public static RegisteredType AnyEDL = new RegisteredType(EDLCategory, "*");
    }

    /// <summary>
    /// This class acts as an 'Enum' for the {category, type} pairs of all EDL Registered Types.
    /// Note: In order to create strongly-typed enum variables implement:
    ///
    ///      JSL_MediaFrame_RegisteredType (private memeber)
    ///
    ///         public MediaFrameRegisteredType EDLAsset
    ///         {
    ///            get {return new MediaFrameRegisteredType(asset);}
    ///            set {asset= (JSL_MediaFrame_EDLAsset)value.GetId();}
    ///         }
    ///
    ///  This allows declarations of the form:
    ///            EDLAsset ast= EDLAsset.EDL;    //'EDLAsset' is an Enum defined in the JSL
    ///                                     //'EDL' is an 'edl asset'
    /// </summary>
    public class EDLAssets
    {
        #region Private Fields
        /// <summary>
        /// Same "edl" string as NewsAssets.EDLCategory, so EDL assets and news sequences share a
        /// category and differ only by format.
        /// </summary>
        public static string Category = "edl";
        public static string AdvanceEditFormat = "xml.AdvEdit";
        public static string LiteEditFormat = "xml.liteEdit";
        #endregion

        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(AdvanceEditRegisteredType);
            registeredTypes.Add(LiteEditRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));
        }

        public static RegisteredType AdvanceEditRegisteredType = new RegisteredType(Category, AdvanceEditFormat);
        public static RegisteredType LiteEditRegisteredType = new RegisteredType(Category, LiteEditFormat);

        /// <summary>
        /// Variable defined only to specify all EditDecisionLists.
        /// </summary>
        public static RegisteredType AnyEDLAsset = new RegisteredType(Category, "*");
    }


    /// <summary>
    /// This class acts as an 'Enum' for the {category, type} pairs of all Registered Types for
    /// MediaFrame(tm) "managed metadata".
    /// Note: In order to create strongly-typed enum variables implement:
    ///
    ///      JSL_MediaFrame_RegisteredType (private memeber)
    ///
    ///         public MediaFrameRegisteredType Metadata
    ///         {
    ///            get {return new MediaFrameRegisteredType(metadata);}
    ///            set {metadata= (JSL_MediaFrame_Metadata)value.GetId();}
    ///         }
    ///
    ///  This allows declarations of the form:
    ///            Metadata meta= Metadata.NewsBrowse;  //'Metadata' is an Enum defined in the JSL
    ///                                         //'NewsBrowse' is an 'new browse format'
    /// </summary>
    public class Metadata
    {
        /// <summary>
        /// Built from literals that equal Category and MediaFrameFormat; editing those constants
        /// does not change this value.
        /// </summary>
        public static RegisteredType MediaFrameRegisteredType = new RegisteredType("metadata", "MediaFrame");
        /// <summary>
        /// Category and MediaFrameMetadataExchangeFormat are const, so this initializer can come
        /// before their declarations without reading null.
        /// </summary>
        public static RegisteredType MediaFrameMetadataExchangeFormatRegisteredType = new RegisteredType(Category, MediaFrameMetadataExchangeFormat);
        /// <summary>
        /// Uses the separate "MinerexAM" category. Because it is marked Obsolete, any use raises a
        /// compiler warning.
        /// </summary>
        [Obsolete]
        public static RegisteredType NewsBrowsePre_2_0_RegisteredType = new RegisteredType("MinerexAM", "metadata");
        #region Private Fields
        public const String Category = "metadata";
        public const String MediaFrameFormat = "MediaFrame";
        public const String MediaFrameMetadataExchangeFormat = "xml.MediaFrame";
        #endregion

        /// <summary>
        /// Returns only MediaFrameRegisteredType; the exchange-format type and the obsolete type
        /// are not listed.
        /// </summary>
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(MediaFrameRegisteredType);
            return (RegisteredType[]) registeredTypes.ToArray(typeof(RegisteredType));
        }


    }

    /// <summary>
    ///  This class acts as an 'Enum' for the {category, type} pairs of all NTFS
    /// Registered Types.
    /// </summary>
    public class NTFSAssets
    {
        #region Private Fields
        /// <summary>
        /// Wav files use the "audio" category and NTFS files the "general" category, so the two
        /// types differ in category as well as format.
        /// </summary>
        public const string GeneralCategory = "general";
        public const string AudioCategory = "audio";
        public const string WavFormat = "wav";
        public const string NTFSFileFormat = "ntfs.file";
        #endregion

        public static RegisteredType[] GetAllRegisteredTypes()
        {
            System.Collections.ArrayList registeredTypes = new System.Collections.ArrayList();
            registeredTypes.Add(WavRegisteredType);
            registeredTypes.Add(NTFSFileRegisteredType);
            return (RegisteredType[])registeredTypes.ToArray(typeof(RegisteredType));
        }

        public static RegisteredType WavRegisteredType = new RegisteredType(AudioCategory, WavFormat);
        public static RegisteredType NTFSFileRegisteredType = new RegisteredType(GeneralCategory, NTFSFileFormat);
    }

    /// <summary>
    /// This class defines all of registered types corresponding to the  NRCS Assets (aka scripts)
    /// </summary>
    public class NRCSAssets
    {
        #region Private Fields
        /// <summary>
        /// All three types share the "nrcsScript" category literal in the initializers below, so
        /// only these format strings tell them apart.
        /// </summary>
        public const string ENPSScriptFormat = "ENPS.xml";
        public const string iNewsScriptFormat = "iNews.xml";
        public const string OctopusScriptFormat = "Octopus.xml";
        #endregion
        public static RegisteredType[] GetAllRegisteredTypes()
        {
            List<RegisteredType> registeredTypes = new List<RegisteredType>();
            registeredTypes.Add(ENPSScriptRegisteredType);
            registeredTypes.Add(iNewsScriptRegisteredType);
            registeredTypes.Add(OctopusScriptRegisteredType);
            return registeredTypes.ToArray();
        }

        public static RegisteredType ENPSScriptRegisteredType = new RegisteredType("nrcsScript", ENPSScriptFormat);
        public static RegisteredType iNewsScriptRegisteredType = new RegisteredType("nrcsScript", iNewsScriptFormat);
        public static RegisteredType OctopusScriptRegisteredType = new RegisteredType("nrcsScript", OctopusScriptFormat);
    }
}
