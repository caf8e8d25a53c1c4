/*
 * Classifies URIs by comparing their registered type with fixed lists of asset type constants, and
 * answers the collection questions by testing each element in turn. A null URI falls into no
 * class, so every Is method returns false for it. The Has methods return false for a null or empty
 * array and pass over null entries through that same check. The lists overlap: the online-material
 * list and the consolidatable list hold the same six types, while the referenceable and
 * simple-markable lists hold five of them, leaving out the news sequence type.
 */
namespace Minerex.MediaFrame.Classification
{
	using Minerex.MediaFrame;
	using Minerex.MediaFrame.Definition;

    public class URIClassificationHelper : IURIClassification
	{
        public bool IsProxy(URI uri)
        {
            if (uri != null)
            {
                if (uri.RegisteredType == ProxyAssets.MPEGRegisteredType ||
                    uri.RegisteredType == ProxyAssets.WindowsMediaRegisteredType ||
                    uri.RegisteredType == ProxyAssets.MPEG4RegisteredType ||
                    uri.RegisteredType == ProxyAssets.ThumbnailRegisteredType ||
                    uri.RegisteredType == ProxyAssets.StoryboardRegisteredType ||
                    uri.RegisteredType == ProxyAssets.RealRegisteredType)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Returns at the first proxy found; for example, an array holding a master clip URI and
        /// then a thumbnail URI returns true at the second element.
        /// </summary>
        public bool HasProxy(URI[] uris)
        {
            if (uris != null)
            {
                foreach (URI uri in uris)
                {
                    if (IsProxy(uri)) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Material is the union of the six online types and the single offline archive type,
        /// checked in that order.
        /// </summary>
        public bool IsMaterial(URI uri)
        {
            if (IsOnlineMaterial(uri)) return true;
            if (IsOfflineMaterial(uri)) return true;
            return false;
        }

        public bool HasMaterial(URI[] uris)
        {
            if (uris != null)
            {
                foreach (URI uri in uris)
                {
                    if (IsMaterial(uri)) return true;
                }
            }

            return false;
        }

        public bool IsOnlineMaterial(URI uri)
        {
            if (uri != null)
            {
                if (uri.RegisteredType == ProfileAssets.ProfilePDRMovieRegisteredType ||
                    uri.RegisteredType == MSeriesAssets.MSeriesMovieRegisteredType ||
                    uri.RegisteredType == K2Assets.K2MovieRegisteredType ||
                    uri.RegisteredType == NewsAssets.MasterClipRegisteredType ||
                    uri.RegisteredType == NewsAssets.SequenceRegisteredType ||
					uri.RegisteredType == NewsAssets.SubClipRegisteredType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches only one archive type, so a URI of any other archive type is not offline
        /// material, even though IsArchive accepts it.
        /// </summary>
        public bool IsOfflineMaterial(URI uri)
        {
            if (uri != null)
            {
                if (uri.RegisteredType == ArchiveAssets.ProfileGXFMovieRegisteredType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests the category of the registered type rather than the type itself, so it accepts
        /// every type whose Category equals the archive category.
        /// </summary>
        public bool IsArchive(URI uri)
        {
            if (uri != null)
            {
                if (uri.RegisteredType.Category == ArchiveAssets.Category)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsConsolidatableMedia(URI uri)
        {
            if (uri != null)
            {
                if (uri.RegisteredType == ProfileAssets.ProfilePDRMovieRegisteredType ||
                    uri.RegisteredType == MSeriesAssets.MSeriesMovieRegisteredType ||
                    uri.RegisteredType == K2Assets.K2MovieRegisteredType ||
                    uri.RegisteredType == NewsAssets.MasterClipRegisteredType ||
                    uri.RegisteredType == NewsAssets.SubClipRegisteredType ||
                    uri.RegisteredType == NewsAssets.SequenceRegisteredType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same list as IsConsolidatableMedia except that the news sequence type is left out, so a
        /// sequence URI is consolidatable but not referenceable.
        /// </summary>
        public bool IsReferenceableMedia(URI uri)
        {
            if (uri != null)
            {
                if (uri.RegisteredType == ProfileAssets.ProfilePDRMovieRegisteredType ||
                    uri.RegisteredType == MSeriesAssets.MSeriesMovieRegisteredType ||
                    uri.RegisteredType == K2Assets.K2MovieRegisteredType ||
                    uri.RegisteredType == NewsAssets.MasterClipRegisteredType ||
                    uri.RegisteredType == NewsAssets.SubClipRegisteredType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Holds the same five types as IsReferenceableMedia, so a sequence URI returns false here
        /// too.
        /// </summary>
        public bool IsSimpleMarkableMedia(URI uri)
        {
            if (uri != null)
            {
                if (uri.RegisteredType == ProfileAssets.ProfilePDRMovieRegisteredType ||
                    uri.RegisteredType == MSeriesAssets.MSeriesMovieRegisteredType ||
                    uri.RegisteredType == K2Assets.K2MovieRegisteredType ||
                    uri.RegisteredType == NewsAssets.MasterClipRegisteredType ||
                    uri.RegisteredType == NewsAssets.SubClipRegisteredType)
                {
                    return true;
                }

            }

            return false;
        }
    }
}
