/*
 * Carries a point in time together with its timecode text, and in the derived class a proxy URI or
 * image path plus a frame image. ImageVideoTimeReference builds its thumbnail lazily:
 * ThumbnailImage either returns the source as is, when the constructor flag marks it
 * thumbnail-sized, or scales it with ThumbnailSize.GetThumbnailSize and caches the result until
 * SourceImage is set again. Both classes are marked Serializable.
 */
using System;
using System.Text;

using System.Drawing;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;


namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time
{
#region class VideoTimeReference
	/// <summary>
	/// A video time reference that is used to transfer frames or time
	/// references between the TimeBasedMD and the timelines 
	/// </summary>
	[Serializable]
	public class VideoTimeReference
	{
		private TemporalPoint m_temporalPoint;
		private string m_timecodeDisplayString;

		public VideoTimeReference()
		{
			// Starts with a new point and an empty string rather than nulls, so ToString and
			// GetHashCode work on a default instance.
			m_temporalPoint         = new TemporalPoint();
			m_timecodeDisplayString = String.Empty;
		}

		public VideoTimeReference(
			TemporalPoint temporalPoint,
			string timecodeDisplayString)
		{
			m_temporalPoint         = temporalPoint;
			m_timecodeDisplayString = timecodeDisplayString;
		}

		public TemporalPoint TemporalPoint
		{
			get
			{
				return m_temporalPoint;
			}
			set
			{
				m_temporalPoint = value;
			}
		}

		public string TimecodeDisplayString
		{
			get
			{
				return m_timecodeDisplayString;
			}
			set
			{
				m_timecodeDisplayString = value;
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine("TemporalPoint: " + m_temporalPoint.ToString());
			sb.AppendLine("Timecode: " + m_timecodeDisplayString);

			return sb.ToString();
		}


		public override bool Equals(object obj)
		{
			if (!(obj is VideoTimeReference))
				return false;
			// Any VideoTimeReference, a derived ImageVideoTimeReference included, matches on these
			// two members alone; image, path and URI are not compared.
			if (this.TemporalPoint == (obj as VideoTimeReference).TemporalPoint &&
				this.TimecodeDisplayString == (obj as VideoTimeReference).TimecodeDisplayString)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// As per C#.Net Programmer's Reference: Must override GetHashCode() 
		/// whenever Equals() has been overridden
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Uses only the display string, so two objects that Equals accepts, which requires
			// equal strings, share a hash code.
			return TimecodeDisplayString.GetHashCode();
		}



	}
	#endregion


	#region class ImageVideoTimeReference
	/// <summary>
	/// A video time reference that is used to transfer frames or time
	/// references between the TimeBasedMD and the timelines 
	/// </summary>
	[Serializable]
	public class ImageVideoTimeReference : VideoTimeReference
	{
		private string		m_strImagePath;
		private URI			m_uriProxy;
		private Image		m_SrcImage;
		private bool		m_bImageIsThumbnailSize;
		private Image		m_CachedThumbnailImage;

		public ImageVideoTimeReference(
			URI uriProxy,
			TemporalPoint temporalPoint,
			string timecodeDisplayString,
			Image image,
			bool bImageIsThumbnail) : 
			base(temporalPoint, timecodeDisplayString)
		{
			this.m_SrcImage = image; 
			this.m_bImageIsThumbnailSize = bImageIsThumbnail;
			this.m_uriProxy = uriProxy;
			// This constructor leaves the image path empty; the path constructor below gets a new
			// default URI instead.
			this.m_strImagePath = String.Empty;
		}


		public ImageVideoTimeReference(
			string strImagePath,
			TemporalPoint temporalPoint,
			string timecodeDisplayString,
			Image image,
			bool bImageIsThumbnail) : 
			base(temporalPoint, timecodeDisplayString)
		{
			this.m_SrcImage = image; 
			this.m_bImageIsThumbnailSize = bImageIsThumbnail;
			this.m_uriProxy = new URI();
			this.m_strImagePath = strImagePath;
			// Reading ThumbnailImage here builds and caches the thumbnail during construction when
			// the source is full size; the result is cast to Bitmap and not kept.
			Bitmap greyMap = (Bitmap)ThumbnailImage;
		}


		public URI ProxyURI
		{
			get
			{
				return m_uriProxy;
			}
			set
			{
				m_uriProxy = value;
			}
		}

		public string ImagePath
		{
			get
			{
				return m_strImagePath;
			}
			set
			{
				m_strImagePath = value;
			}
		}

		/// <summary>
		/// Gets the Source Image, which may be either thumbnail or Full size
		/// </summary>
		public Image SourceImage
		{
			get
			{
				return m_SrcImage;
			}
			set
			{
				m_SrcImage = value;
				// Clearing the cache makes the next ThumbnailImage read rebuild from the new
				// image; the thumbnail-size flag is not changed.
				m_CachedThumbnailImage = null;
			}
		}

		/// <summary>
		/// Always gets the Thumbnail Image, which may be a conversion of a Full images
		/// </summary>
		public Image ThumbnailImage
		{
			get
			{
				if (m_SrcImage == null) return null;

				// The constructor flag is trusted without checking dimensions, so a flagged image
				// is returned unchanged whatever its size.
				if (m_bImageIsThumbnailSize)
				{
					return m_SrcImage;
				}
				else
				{
					if (m_CachedThumbnailImage != null)
					{
						return m_CachedThumbnailImage;
					}
					else
					{
						Size thumbSize = ThumbnailSize.GetThumbnailSize(m_SrcImage.Size);

						// Example: a 1920x1080 source has ratio 1.78, so ThumbnailSize picks HD
						// and the thumbnail is 160x90, with the whole source stretched into it.
						Bitmap thumb = new Bitmap(thumbSize.Width, thumbSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

						Graphics g = Graphics.FromImage(thumb);
						g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						g.DrawImage(m_SrcImage, 
							new Rectangle(0, 0, thumbSize.Width, thumbSize.Height),
							new Rectangle(0, 0, m_SrcImage.Size.Width, m_SrcImage.Size.Height),
							GraphicsUnit.Pixel);

						m_CachedThumbnailImage = thumb;

						g.Dispose();
						return thumb;
					}
				}
			}
		}

		public override string ToString()
		{
			// Adds proxy URI and image path lines after the two base lines, each line ending with
			// a newline.
			StringBuilder sb = new StringBuilder(base.ToString());

			sb.AppendLine("Proxy URI: " + this.m_uriProxy.ToString());
			sb.AppendLine("Image path: " + this.m_strImagePath);
	
			return sb.ToString();
		}
	}
	#endregion
}
