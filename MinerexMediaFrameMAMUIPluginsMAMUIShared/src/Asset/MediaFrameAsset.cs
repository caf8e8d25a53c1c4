using System;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Classification;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset
{
    /// <summary>
    /// Simple base class for MediaFrame assets.  Wrapper around the basic
    /// MediaFrame structs to make them more usable in the UI plug-ins.
    /// </summary>
    /// <seealso cref="MediaFramePhysicalAsset"/>
    /// <seealso cref="MediaFrameLogicalAsset"/>
    public abstract class MediaFrameAsset
    {
        /// <summary>
        /// Checks if this asset contains the specified URI.
        /// </summary>
        /// <param name="uri">The URI to check.</param>
        public abstract bool ContainsURI(URI uri);
    }

    /// <summary>
    /// Simple wrapper around the AssetInfo structure to make it more useful to the
    /// UI plugins.
    /// </summary>
    public class MediaFramePhysicalAsset : MediaFrameAsset
    {
        private AssetInfo m_PhysicalAsset;

        public MediaFramePhysicalAsset(AssetInfo physicalAsset)
        {
            m_PhysicalAsset = physicalAsset;
        }

        /// <summary>
        /// Checks if this asset contains the specified URI.
        /// </summary>
        /// <param name="uri">The URI to check.</param>
        public override bool ContainsURI(URI uri)
        {
            // Equality goes by URI.Equals, so only this asset's own URI counts.
            return m_PhysicalAsset.URI.Equals(uri);
        }

        /// <summary>
        /// Gets the underlying asset info.
        /// </summary>
        public AssetInfo PhysicalAssetInfo { get { return m_PhysicalAsset; } }
    }

    /// <summary>
    /// Simple wrapper around the LogicalAsset structure to make it more useful to the
    /// UI plugins.
    /// </summary>
    public class MediaFrameLogicalAsset : MediaFrameAsset
    {
        private LogicalAsset m_LogicalAsset;

        public MediaFrameLogicalAsset(LogicalAsset logicalAsset)
        {
            m_LogicalAsset = logicalAsset;
        }

        /// <summary>
        /// Takes an array of associated URIs and returns the central URI based on the following rules:
        /// 
        /// 1) If a Video Clip (e.g., Video Clip, Video Subclip, Video Sequence) exists, use it.
        /// 2) If a Video EDL exists, use it (either Video Sequence or Video Subclip)
        /// 3) If an online asset exists, use it (Uncompressed, Frame Store, MPEG-2 Long GOP, or MPEG-2 I GOP).
        /// 4) If an offline asset exists, use it (Betacam, VHS, Audio Tape, etc.).
        /// 5) If none of these exist, return null.
        /// </summary>
        /// <param name="uris">The associated physical asset's URI</param>
        /// <returns>The primary asset URI, or null if one isn't found</returns>
        public static URI GetPrimaryPhysicalAsset(URI[] uris)
        {
            // The four passes run in strict priority order: a lower-priority URI earlier in the
            // array never wins over a higher-priority one later in it. Within one pass the first
            // match in array order is returned.
            URIClassificationHelper uriClassificationHelper = new URIClassificationHelper();

            // (1) If a Video Clip (e.g., Video Clip, Video Subclip, Video Sequence) exists, use it.
            foreach (URI uri in uris)
            {
                // A master clip always takes priority over subclips, sequences and classified
                // media.
                if (uri.RegisteredType.Equals(NewsAssets.MasterClipRegisteredType))
                {
                    return uri;
                }
            }

            // (2) If a Video EDL exists, use it (either Video Sequence or Video Subclip)
            foreach (URI uri in uris)
            {
                // Subclips and sequences share a priority, so whichever appears first in the array
                // is returned.
                if (uri.RegisteredType.Equals(NewsAssets.SubClipRegisteredType) ||
                    uri.RegisteredType.Equals(NewsAssets.SequenceRegisteredType))
                {
                    return uri;
                }
            }

            // (3) If an online asset exists, use it
            // (Uncompressed, Frame Store, MPEG-2 Long GOP, or MPEG-2 I GOP).
            foreach (URI uri in uris)
            {
                // Online and offline checks run only after no clip registered type was found.
                if (uriClassificationHelper.IsOnlineMaterial(uri))
                {
                    return uri;
                }
            }

            // (4) If an offline asset exists, use it (Betacam, VHS, AudioTape, etc.).
            foreach (URI uri in uris)
            {
                if (uriClassificationHelper.IsOfflineMaterial(uri))
                {
                    return uri;
                }
            }

            // (5) If none of these exist, return null.
            return null;
        }

        /// <summary>
        /// Gets the primary physical asset.  If the asset does not
        /// have a primary physical asset, null is returned.
        /// </summary>
        /// <seealso cref="GetPrimaryPhysicalAsset(URI[])"/>
        public URI GetPrimaryPhysicalAsset()
        {
            // Uses the logical asset's associated URIs, so primary selection follows the
            // precedence of the static overload.
            return GetPrimaryPhysicalAsset(m_LogicalAsset.AssociatedUris);
        }

        /// <summary>
        /// Checks if this asset contains the specified URI.
        /// </summary>
        /// <param name="uri">The URI to check.</param>
        public override bool ContainsURI(URI uri)
        {
            bool bContainsUri = false;
            // Linear scan with URI.Equals; an asset listed more than once still returns true at
            // the first match.
            foreach (URI assocUri in m_LogicalAsset.AssociatedUris)
            {
                if (assocUri.Equals(uri))
                {
                    bContainsUri = true;
                    break;
                }
            }
            return bContainsUri;
        }

        /// <summary>
        /// Gets the underlying logical asset data.
        /// </summary>
        public LogicalAsset LogicalAssetInfo { get { return m_LogicalAsset; } }
    }
}
