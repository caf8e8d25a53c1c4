namespace Minerex.MediaFrame.Classification
{
	/// <summary>
	/// Provides a method to classfiy a MeidaFrame URI into various types.
	/// </summary>
	public interface IURIClassification
	{
		/// <summary>Determines whether the specified URI is a proxy.</summary>
		bool IsProxy(URI uri);

		/// <summary>Determines whether the specified collection of URIs contains any proxies.</summary>
		bool HasProxy(URI[] uris);

		/// <summary>Determines whether the specified URI is a media file.</summary>
		bool IsMaterial(URI uri);

		/// <summary>Determines whether the specified collection of URIs contains any media files.</summary>
		bool HasMaterial(URI[] uris);

		/// <summary>Determines whether the specified URI is a online media file.</summary>
		bool IsOnlineMaterial(URI uri);

		/// <summary>Determines whether the specified URI is a offline media file.</summary>
		bool IsOfflineMaterial(URI uri);

		/// <summary>Determines whether the specified URI is a MediaFrame Archive.</summary>
		bool IsArchive(URI uri);

		/// <summary>Determines whether the specified URI supports Consolidation.</summary>
		bool IsConsolidatableMedia(URI uri);

		/// <summary>Determines whether the specified URI supports Reference.</summary>
		bool IsReferenceableMedia(URI uri);

		/// <summary>Determines whether the specified URI supports Simple Marking.</summary>
		bool IsSimpleMarkableMedia(URI uri);
	}
}
