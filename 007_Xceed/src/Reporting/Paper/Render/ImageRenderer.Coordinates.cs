using System;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Reporting.Paper.Render
{
	internal partial class ImageRenderer
	{
		/// <summary>
		/// Works out where the picture goes inside the bounds: destPoints receives the upper-left,
		/// upper-right and lower-left corners of the drawn area and srcRect the part of the picture,
		/// in pixels, that fills it. Clamp draws the picture once, cut to the bounds; the tiling
		/// modes fill the whole bounds, starting the tiles at the picture's aligned position.
		/// </summary>
		protected void PrepareImageCoordinates( PointF[] destPoints, out RectangleF srcRect, RectangleF bounds, WrapMode wrapMode, System.Drawing.Image systemImage )
		{
			SizeF imageSize = new SizeF( this.ComputeEffectiveImageWidth( systemImage ), this.ComputeEffectiveImageHeight( systemImage ) );
			SizeF size = imageSize;

			if( this.ImageWidthSizing == ImageSizing.Flexible )
				size.Width = bounds.Width;

			if( this.ImageHeightSizing == ImageSizing.Flexible )
				size.Height = bounds.Height;

			// The picture is scaled as a whole so that it fits the size found above.
			if( this.DoesPreserveAspectRatio() && imageSize.Width > 0 && imageSize.Height > 0 )
			{
				float scale = Math.Min( size.Width / imageSize.Width, size.Height / imageSize.Height );
				size = new SizeF( imageSize.Width * scale, imageSize.Height * scale );
			}

			ContentAlignment alignment = this.AutoOffset;
			PointF location = bounds.Location;

			if( ( alignment & ( ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter ) ) != 0 )
				location.X += ( bounds.Width - size.Width ) / 2;
			else if( ( alignment & ( ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight ) ) != 0 )
				location.X += bounds.Width - size.Width;

			if( ( alignment & ( ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight ) ) != 0 )
				location.Y += ( bounds.Height - size.Height ) / 2;
			else if( ( alignment & ( ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight ) ) != 0 )
				location.Y += bounds.Height - size.Height;

			PointF offset = this.Offset;
			RectangleF imageBounds = new RectangleF( location.X + offset.X, location.Y + offset.Y, size.Width, size.Height );

			RectangleF dest = ( wrapMode == WrapMode.Clamp ) ? RectangleF.Intersect( imageBounds, bounds ) : bounds;

			if( size.Width > 0 && size.Height > 0 && dest.Width > 0 && dest.Height > 0 )
			{
				// Pixels of the picture per layout unit on each axis.
				float scaleX = systemImage.Width / size.Width;
				float scaleY = systemImage.Height / size.Height;

				srcRect = new RectangleF( ( dest.X - imageBounds.X ) * scaleX, ( dest.Y - imageBounds.Y ) * scaleY, dest.Width * scaleX, dest.Height * scaleY );
			}
			else
			{
				// Nothing of the picture is visible.
				dest = new RectangleF( bounds.Location, SizeF.Empty );
				srcRect = RectangleF.Empty;
			}

			destPoints[ 0 ] = new PointF( dest.Left, dest.Top );
			destPoints[ 1 ] = new PointF( dest.Right, dest.Top );
			destPoints[ 2 ] = new PointF( dest.Left, dest.Bottom );
		}
	}
}
