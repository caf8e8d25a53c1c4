/*
 * Maps a source image's aspect ratio to one of three fixed thumbnail sizes and scales images down
 * to them. GetMediaFormat picks the format from width over height, and the size table, indexed by
 * that format, gives GetThumbnailSize, IsThumbnail and MakeThumbnail their target size.
 */
using System.Drawing;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail
{
	public class ThumbnailSize
	{
		private static Size[] _sizes;
		private static Size _maxCompositeSize;

		static ThumbnailSize()
		{
			// Each entry sits at the integer value of its MediaFormat, and every lookup below
			// casts the format to int the same way.
			_sizes = new Size[3];

			// International SD
			_sizes[(int)MediaFormat.PAL_SD] = new Size (120, 98);

			// North/South SD
			_sizes[(int)MediaFormat.NTSC_SD] = new Size (120, 90);

			// HD
			_sizes[(int)MediaFormat.HD] = new Size (160, 90);

			// Takes the maximum of each dimension separately, not one entry: widths 120, 120, 160
			// and heights 98, 90, 90 give 160 by 98.
			_maxCompositeSize.Width = 0;
			_maxCompositeSize.Height = 0;

			foreach (Size imgSize in _sizes)
			{
				if (imgSize.Width > _maxCompositeSize.Width)
					_maxCompositeSize.Width = imgSize.Width;

				if (imgSize.Height > _maxCompositeSize.Height)
					_maxCompositeSize.Height = imgSize.Height;
			}
		}

		public static Size MaximumCompositeSize
		{
			get { return _maxCompositeSize; }
		}

		public static Size Size (MediaFormat format)
		{
			return _sizes[(int)format];
		}

		public static Size GetThumbnailSize(Size sizeSrcImage)
		{
			return _sizes[(int) GetMediaFormat(sizeSrcImage)];
		}

		public static bool IsThumbnail(Image srcImage)
		{
			bool isThumbnail = false;
			MediaFormat mediaFormat = GetMediaFormat(srcImage.Size);

			// True only when the image already has exactly the table size of the format its ratio
			// selects; 160x90 is HD and matches, while 320x180 is also HD but does not.
			if (mediaFormat == MediaFormat.HD && 
				srcImage.Size == _sizes[(int)MediaFormat.HD])
				isThumbnail = true;
			else if (mediaFormat == MediaFormat.PAL_SD && 
				srcImage.Size == _sizes[(int)MediaFormat.PAL_SD])
				isThumbnail = true;
			else if (mediaFormat == MediaFormat.NTSC_SD && 
				srcImage.Size == _sizes[(int)MediaFormat.NTSC_SD])
				isThumbnail = true;

			return isThumbnail;
		}

		/// <summary>
		/// Given a srcImage, make a thumbnail
		/// 
		/// This implementation will make thumbnails from both square/PAL and 16:9/HD images
		/// </summary>
		/// <param name="srcImage">a fullsize highres image source</param>
		/// <returns>a thumbnail image if a thumbnail can be made from the given image</returns>
		public static Image MakeThumbnail(Image srcImage)
		{
			Image thumbnail;
			Size thumbSize;
			Bitmap bitmap;

			// A null or already thumbnail-sized source comes back as the same object; otherwise a
			// new 24-bit bitmap with the whole source stretched into it is returned, and the
			// source is not disposed.
			if (srcImage == null || IsThumbnail(srcImage) == true)
				thumbnail = srcImage;
			else
			{
				thumbSize = GetThumbnailSize(srcImage.Size);
				bitmap = new Bitmap(thumbSize.Width, thumbSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

				Graphics g = Graphics.FromImage(bitmap);
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				g.DrawImage(srcImage, 
					new Rectangle(0, 0, thumbSize.Width, thumbSize.Height),
					new Rectangle(0, 0, srcImage.Size.Width, srcImage.Size.Height),
					GraphicsUnit.Pixel);

				thumbnail = bitmap;
				g.Dispose();
			}
			return thumbnail;
		}

		private static MediaFormat GetMediaFormat(Size sizeSrcImage)
		{
			MediaFormat mediaFormat;
			float aspectRatio = (float) sizeSrcImage.Width / (float) sizeSrcImage.Height;

			// Example: 1920x1080 is 1.78, so HD; 720x576 is 1.25, so PAL_SD; 720x480 is exactly
			// 1.5, which is not above 1.5, so it falls to NTSC_SD along with anything from 1.3 up.
			if (aspectRatio > 1.5)
				// HD images are 16:9
				mediaFormat = MediaFormat.HD;
			// we have PAR issues
			else if (aspectRatio < 1.3)
				mediaFormat = MediaFormat.PAL_SD;
			else
				// NTSC Images are 720/480 = 1.5
				mediaFormat = MediaFormat.NTSC_SD;

			return mediaFormat;
		}

	}
}
