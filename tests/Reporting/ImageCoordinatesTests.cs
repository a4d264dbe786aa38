/*
 * Checks where the report renderer puts a picture inside given bounds and which part of the
 * picture it takes. The picture is a centred 100 x 50 image, placed once with clamping and once
 * with tiling.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Reporting.Paper.Render;
using Xunit;

namespace Tests.Reporting
{
	public class ImageCoordinatesTests
	{
		internal class Renderer : ImageRenderer
		{
			public Renderer( Xceed.Reporting.Paper.Image image ) : base( image )
			{
			}

			/// <summary>
			/// Exposes PrepareImageCoordinates, which fills three corners (top-left, top-right,
			/// bottom-left); the asserts require an unrotated result, so the corners fold into one
			/// rectangle.
			/// </summary>
			public RectangleF Place( RectangleF bounds, WrapMode wrapMode, out RectangleF source )
			{
				PointF[] corners = new PointF[ 3 ];
				this.PrepareImageCoordinates( corners, out source, bounds, wrapMode, this.SystemImage );
				Assert.Equal( corners[ 0 ].Y, corners[ 1 ].Y );
				Assert.Equal( corners[ 0 ].X, corners[ 2 ].X );
				return RectangleF.FromLTRB( corners[ 0 ].X, corners[ 0 ].Y, corners[ 1 ].X, corners[ 2 ].Y );
			}
		}

		[Fact]
		public void PictureIsAlignedClampedToItsBoundsOrTiledOverThem()
		{
			// 100 x 50 pixels at 100 dpi: 100 x 50 hundredths of an inch.
			Bitmap bitmap = new Bitmap( 100, 50 );
			bitmap.SetResolution( 100, 100 );
			Xceed.Reporting.Paper.Image image = new Xceed.Reporting.Paper.Image( bitmap );
			image.AutoOffset = ContentAlignment.MiddleCenter;
			Renderer renderer = new Renderer( image );
			RectangleF source;

			// Centred: x = 10 + (200 - 100) / 2 = 60 and y = 10 + (100 - 50) / 2 = 35.
			Assert.Equal( new RectangleF( 60, 35, 100, 50 ), renderer.Place( new RectangleF( 10, 10, 200, 100 ), WrapMode.Clamp, out source ) );
			Assert.Equal( new RectangleF( 0, 0, 100, 50 ), source );

			// Cut to smaller bounds: only the middle of the picture shows.
			Assert.Equal( new RectangleF( 10, 10, 60, 30 ), renderer.Place( new RectangleF( 10, 10, 60, 30 ), WrapMode.Clamp, out source ) );
			// The middle 60 x 30 of the picture starts at ((100 - 60) / 2, (50 - 30) / 2) = (20,
			// 10).
			Assert.Equal( new RectangleF( 20, 10, 60, 30 ), source );

			// Tiles cover the whole bounds, starting from the centred picture.
			Assert.Equal( new RectangleF( 10, 10, 200, 100 ), renderer.Place( new RectangleF( 10, 10, 200, 100 ), WrapMode.Tile, out source ) );
			// The source starts where the bounds' corner lies relative to the centred picture: 10
			// - 60 = -50 and 10 - 35 = -25.
			Assert.Equal( new RectangleF( -50, -25, 200, 100 ), source );
		}
	}
}
