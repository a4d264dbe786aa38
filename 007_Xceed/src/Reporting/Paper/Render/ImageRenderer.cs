/*
 * Sizes, draws and exports one image element of a report page. PrepareRender turns the
 * aspect-ratio flags into an axis stored on AreaInternal, and GetMinMax reads that axis to add the
 * image's minimum, default and maximum lengths and to record ImageSizeAfterAspectRatio. Render and
 * Export both pass their target bounds through PrepareImageCoordinates, then either draw with GDI+
 * or hand the same geometry to the exporter. EvaluateExpressions writes expression results into
 * PropertyTable. Each overridable property returns that stored value when present and otherwise
 * falls back to the Image element's own setting.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Xceed.Reporting.Paper.Render
{
	internal partial class ImageRenderer : ElementRenderer
	{
		public ImageRenderer( Image image )
			: base( image )
		{
		}

		/// <summary>
		/// Only when the base lets rendering continue is an axis chosen. The horizontal flag wins
		/// over the vertical one. With only the general PreserveAspectRatio flag set,
		/// DoesPreserveAspectRatio is true but the axis stays None, so GetMinMax sizes both lengths
		/// independently.
		/// </summary>
		public override bool PrepareRender( Environment environment )
		{
			bool continueRendering = base.PrepareRender( environment );

			if( continueRendering )
			{
				// set the aspect axis
				Axis aspectAxis;

				if( this.DoesPreserveAspectRatio() )
				{
					if( this.PreserveAspectRatioOnHorizontalAxis )
						aspectAxis = Axis.Horizontal;
					else if( this.PreserveAspectRatioOnVerticalAxis )
						aspectAxis = Axis.Vertical;
					else
						aspectAxis = Axis.None;
				}
				else
					aspectAxis = Axis.None;

				// GetMinMax reads this axis later, so the value set here decides which layout
				// branch runs.
				this.AreaInternal.AspectAxis = aspectAxis;
			}

			return continueRendering;
		}

		/// <summary>
		/// Adds the image's own lengths on top of what the base already put into minmax. With an
		/// aspect axis and a fixed length on that axis, the other length is derived from the image
		/// ratio and locked. Otherwise each length follows its area sizing setting.
		/// </summary>
		public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
			base.GetMinMax( minmax, constraints, parentList, context );

			System.Drawing.Image systemImage = this.SystemImage;

			ImageAreaSizing minImageAreaWidth = this.MinImageAreaWidth;
			ImageAreaSizing maxImageAreaWidth = this.MaxImageAreaWidth;
			ImageAreaSizing defaultImageAreaWidth = this.DefaultImageAreaWidth;
			ImageAreaSizing minImageAreaHeight = this.MinImageAreaHeight;
			ImageAreaSizing maxImageAreaHeight = this.MaxImageAreaHeight;
			ImageAreaSizing defaultImageAreaHeight = this.DefaultImageAreaHeight;
			ImageSizing imageWidthSizing = this.ImageWidthSizing;
			ImageSizing imageHeightSizing = this.ImageHeightSizing;

			SizeD imageSize;
			// Both lengths come from an explicit ImageWidth/ImageHeight when valid, otherwise from
			// the bitmap's pixels and resolution.
			imageSize.Width = this.ComputeEffectiveImageWidth( systemImage );
			imageSize.Height = this.ComputeEffectiveImageHeight( systemImage );

			double lengthAfterAspectRatio;

			// Width is the given length here. The area's own fixed width is taken before the
			// parent's constraint, and the height is derived from it.
			if( this.AreaInternal.AspectAxis == Axis.Horizontal ) // Preserve aspect ratio, height is modified
			{
				if( this.AreaInternal.SizeLimitOverrides.IsWidthFixed() )
				{
					lengthAfterAspectRatio = this.AreaInternal.SizeLimitOverrides.MaxSize.Width;
				}
				else if( constraints.IsWidthFixed() )
				{
					lengthAfterAspectRatio = constraints.MaxSize.Width;
				}
				else
				{
					// -1 marks "no fixed width found", which sends layout to the independent
					// sizing below even though an axis was chosen.
					lengthAfterAspectRatio = -1;
				}

				if( lengthAfterAspectRatio >= 0 )
				{
					this.ImageSizeAfterAspectRatio.Width = lengthAfterAspectRatio;

					// Example: fixed width 200 with an effective image of 400 by 300 gives 200 *
					// 300 / 400 = 150 for the height.
					lengthAfterAspectRatio = lengthAfterAspectRatio * imageSize.Height / imageSize.Width;

					this.ImageSizeAfterAspectRatio.Height = lengthAfterAspectRatio;

					// The same derived height goes into min, default and max, so the height cannot
					// stretch. The width entries still come from the area sizing settings, applied
					// to the image's effective width.
					minmax.MinSize.Height += lengthAfterAspectRatio;
					minmax.DefaultSize.Height += lengthAfterAspectRatio;
					minmax.MaxSize.Height += lengthAfterAspectRatio;

					minmax.MinSize.Width += this.ConvertImageAreaSizingToNumericValue( minImageAreaWidth, imageSize.Width );
					minmax.DefaultSize.Width += this.ConvertImageAreaSizingToNumericValue( defaultImageAreaWidth, imageSize.Width );
					minmax.MaxSize.Width += this.ConvertImageAreaSizingToNumericValue( maxImageAreaWidth, imageSize.Width );
				}
			}
			else if( this.AreaInternal.AspectAxis == Axis.Vertical ) // Preserve aspect ratio, width is modified
			{
				// Mirror of the horizontal case: a fixed height (area override first, then
				// constraint) drives a derived width.
				if( this.AreaInternal.SizeLimitOverrides.IsHeightFixed() )
				{
					lengthAfterAspectRatio = this.AreaInternal.SizeLimitOverrides.MaxSize.Height;
				}
				else if( constraints.IsHeightFixed() )
				{
					lengthAfterAspectRatio = constraints.MaxSize.Height;
				}
				else
				{
					lengthAfterAspectRatio = -1;
				}

				if( lengthAfterAspectRatio >= 0 )
				{
					this.ImageSizeAfterAspectRatio.Height = lengthAfterAspectRatio;

					// Example: fixed height 100 with an effective image of 400 by 300 gives 100 *
					// 400 / 300 ≈ 133.33 for the width.
					lengthAfterAspectRatio = lengthAfterAspectRatio * imageSize.Width / imageSize.Height;

					this.ImageSizeAfterAspectRatio.Width = lengthAfterAspectRatio;

					minmax.MinSize.Width += lengthAfterAspectRatio;
					minmax.DefaultSize.Width += lengthAfterAspectRatio;
					minmax.MaxSize.Width += lengthAfterAspectRatio;

					minmax.MinSize.Height += this.ConvertImageAreaSizingToNumericValue( minImageAreaHeight, imageSize.Height );
					minmax.DefaultSize.Height += this.ConvertImageAreaSizingToNumericValue( defaultImageAreaHeight, imageSize.Height );
					minmax.MaxSize.Height += this.ConvertImageAreaSizingToNumericValue( maxImageAreaHeight, imageSize.Height );
				}
			}
			else // We do not want to maintain aspect ratio
			{
				lengthAfterAspectRatio = -1;
			}

			// Reached with no aspect axis, or with an axis but no fixed length on it. Each of the
			// six entries is then converted on its own.
			if( lengthAfterAspectRatio < 0 )
			{
				minmax.MinSize.Width += this.ConvertImageAreaSizingToNumericValue( minImageAreaWidth, imageSize.Width );
				minmax.MinSize.Height += this.ConvertImageAreaSizingToNumericValue( minImageAreaHeight, imageSize.Height );

				minmax.DefaultSize.Width += this.ConvertImageAreaSizingToNumericValue( defaultImageAreaWidth, imageSize.Width );
				minmax.DefaultSize.Height += this.ConvertImageAreaSizingToNumericValue( defaultImageAreaHeight, imageSize.Height );

				minmax.MaxSize.Width += this.ConvertImageAreaSizingToNumericValue( maxImageAreaWidth, imageSize.Width );
				minmax.MaxSize.Height += this.ConvertImageAreaSizingToNumericValue( maxImageAreaHeight, imageSize.Height );

				// On every path both lengths of ImageSizeAfterAspectRatio end up written: here the
				// unscaled effective size, above the fixed and derived pair.
				this.ImageSizeAfterAspectRatio = imageSize;
			}
		}

		/// <summary>
		/// Draws the bitmap into the laid-out result bounds. PrepareImageCoordinates fills the
		/// three destination points and the source rectangle, taking the wrap mode into account.
		/// </summary>
		public override bool Render( Environment environment )
		{
			base.Render( environment );

			System.Drawing.Image systemImage = this.SystemImage;

			System.Drawing.RectangleF resultBounds = ( System.Drawing.RectangleF )this.ResultsInternal.Bounds;

			Graphics graphics = environment.Graphics;
			ImageAttributes attributes = this.Attributes;
			System.Drawing.Drawing2D.WrapMode wrapMode = this.WrapMode;

			// GDI+ reads three points as the upper-left, upper-right and lower-left corners of the
			// destination.
			System.Drawing.PointF[] destPoints = new System.Drawing.PointF[ 3 ];
			System.Drawing.RectangleF srcRect;
			PrepareImageCoordinates( destPoints, out srcRect, resultBounds, wrapMode, systemImage );

			// Attributes is the element's own ImageAttributes object, so this call changes the
			// wrap mode on the element itself, not only for this draw.
			attributes.SetWrapMode( wrapMode );

			// Saving and restoring the graphics state keeps the interpolation and smoothing
			// changes below from reaching later drawing on the same Graphics.
			GraphicsState graphicsState = graphics.Save();

			graphics.InterpolationMode = InterpolationMode.Default;
			graphics.SmoothingMode = SmoothingMode.Default;

			// srcRect is given in pixels of the source bitmap, as the GraphicsUnit argument
			// states.
			graphics.DrawImage( systemImage, destPoints, srcRect, GraphicsUnit.Pixel, attributes );

			graphics.Restore( graphicsState );

			return false;
		}

		/// <summary>
		/// Same geometry as Render, built against the exporter's bounds. The exporter also receives
		/// the element name as its text and the filename.
		/// </summary>
		public override bool Export( Exporter exporter, Environment environment )
		{
			base.Export( exporter, environment );

			exporter.Text = this.Image.Name;

			string filename = this.Filename;
			System.Drawing.Image systemImage = this.SystemImage;

			ImageAttributes attributes = this.Attributes;
			System.Drawing.Drawing2D.WrapMode wrapMode = this.WrapMode;

			System.Drawing.PointF[] destPoints = new System.Drawing.PointF[ 3 ];
			System.Drawing.RectangleF srcRect;
			PrepareImageCoordinates( destPoints, out srcRect, ( System.Drawing.RectangleF )exporter.Bounds, wrapMode, systemImage );

			attributes.SetWrapMode( wrapMode );

			RectangleD srcArea;
			RectangleD destArea;

			// The destination rectangle spans from the upper-left point to the corner (upper-right
			// X, lower-left Y). Example: points (10,20), (110,20), (10,70) give the corner
			// (110,70).
			destArea = new RectangleD( destPoints[ 0 ], new System.Drawing.PointF( destPoints[ 1 ].X, destPoints[ 2 ].Y ) );
			srcArea = new RectangleD( srcRect );

			exporter.ExportImage( filename, systemImage, attributes, wrapMode, destArea, srcArea );

			return false;
		}

		/// <summary>
		/// An explicit ImageWidth is used when Limits.IsSizeInvalid does not reject it. Otherwise
		/// the pixel width is scaled to 100 units per inch. Example: 300 px at 150 dpi gives 300 *
		/// 100 / 150 = 200. With IgnoreWidthPPI the raw 300 is used.
		/// </summary>
		protected float ComputeEffectiveImageWidth( System.Drawing.Image systemImage )
		{
			float imageWidth;

			if( Limits.IsSizeInvalid( this.ImageWidth ) != false )
			{
				if( this.IgnoreWidthPPI == false )
				{
					imageWidth = ( ( systemImage.Size.Width * 100F ) / systemImage.HorizontalResolution );
				}
				else
				{
					imageWidth = systemImage.Size.Width;
				}
			}
			else
			{
				imageWidth = ( float )this.ImageWidth;
			}

			return imageWidth;
		}

		/// <summary>
		/// Vertical counterpart of ComputeEffectiveImageWidth, using VerticalResolution. Example:
		/// 96 px at 96 dpi gives 100, or 96 with IgnoreHeightPPI.
		/// </summary>
		protected float ComputeEffectiveImageHeight( System.Drawing.Image systemImage )
		{
			float imageHeight;

			if( Limits.IsSizeInvalid( this.ImageHeight ) != false )
			{
				if( this.IgnoreHeightPPI == false )
				{
					imageHeight = ( ( systemImage.Size.Height * 100F ) / systemImage.VerticalResolution );
				}
				else
				{
					imageHeight = systemImage.Size.Height;
				}
			}
			else
			{
				imageHeight = ( float )this.ImageHeight;
			}
			return imageHeight;
		}

		/// <summary>
		/// True when any of the three flags is set. PrepareRender then picks the actual axis.
		/// </summary>
		public bool DoesPreserveAspectRatio()
		{
			bool preserveAspectRatio = ( this.PreserveAspectRatio != false || this.PreserveAspectRatioOnHorizontalAxis != false || this.PreserveAspectRatioOnVerticalAxis != false );

			return preserveAspectRatio;
		}

		/// <summary>
		/// Maps an area sizing setting to a length: Zero adds nothing, Infinite lets the area grow
		/// without bound, and any other value uses the picture's own length.
		/// </summary>
		protected double ConvertImageAreaSizingToNumericValue( ImageAreaSizing imageAreaSizing, double imageSize )
		{
			double numericValue;

			if( imageAreaSizing == ImageAreaSizing.Zero )
			{
				numericValue = 0.0;
			}
			else if( imageAreaSizing == ImageAreaSizing.Infinite )
			{
				// Adding infinity to any finite base value in GetMinMax makes that entry infinite.
				numericValue = Double.PositiveInfinity;
			}
			else
			{
				numericValue = imageSize;
			}
			return numericValue;
		}

		/// <summary>
		/// Each block follows one pattern. The expression's own schedule is used unless it is
		/// PropertyDefined, in which case the element's matching schedule property decides. The
		/// expression runs only when that schedule equals currentTime, and its result is stored as
		/// an override.
		/// </summary>
		public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
		{
			Image image = this.Image;
			ExpressionSchedule schedule;

			base.EvaluateExpressions( currentTime, environment );

			// A new bitmap stored here replaces the element's bitmap for sizing, drawing and
			// export.
			if( image.ImageExpression != null )
			{
				schedule = image.ImageExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.ImageExpressionSchedule;

				if( schedule == currentTime )
				{
					System.Drawing.Image systemImage = image.ImageExpression.EvaluateImage( this, environment );
					this.SystemImage = systemImage;
				}
			}

			if( image.ImageWidthSizingExpression != null )
			{
				schedule = image.ImageWidthSizingExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.ImageWidthSizingExpressionSchedule;

				if( schedule == currentTime )
				{
					ImageSizing imageWidthSizing = image.ImageWidthSizingExpression.EvaluateImageSizing( this, environment );
					this.ImageWidthSizing = imageWidthSizing;
				}
			}

			if( image.ImageHeightSizingExpression != null )
			{
				schedule = image.ImageHeightSizingExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.ImageHeightSizingExpressionSchedule;

				if( schedule == currentTime )
				{
					ImageSizing imageHeightSizing = image.ImageHeightSizingExpression.EvaluateImageSizing( this, environment );
					this.ImageHeightSizing = imageHeightSizing;
				}
			}

			// Sizing sets both per-axis sizings. Because this block runs after the width and
			// height blocks, it overwrites them when scheduled for the same time.
			if( image.ImageSizingExpression != null )
			{
				schedule = image.ImageSizingExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.ImageSizingExpressionSchedule;

				if( schedule == currentTime )
				{
					ImageSizing imageSizing = image.ImageSizingExpression.EvaluateImageSizing( this, environment );
					this.Sizing = imageSizing;
				}
			}

			if( image.ImageWidthExpression != null )
			{
				schedule = image.ImageWidthExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.ImageWidthExpressionSchedule;

				if( schedule == currentTime )
				{
					double imageWidth = image.ImageWidthExpression.EvaluateDouble( this, environment );
					this.ImageWidth = imageWidth;
				}
			}

			if( image.ImageHeightExpression != null )
			{
				schedule = image.ImageHeightExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.ImageHeightExpressionSchedule;

				if( schedule == currentTime )
				{
					double imageHeight = image.ImageHeightExpression.EvaluateDouble( this, environment );
					this.ImageHeight = imageHeight;
				}
			}

			// ImageSize writes both ImageWidth and ImageHeight. Running after their blocks, it
			// wins when all are due at the same time.
			if( image.ImageSizeExpression != null )
			{
				schedule = image.ImageSizeExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.ImageSizeExpressionSchedule;

				if( schedule == currentTime )
				{
					SizeD imageSize = image.ImageSizeExpression.EvaluateSizeD( this, environment );
					this.ImageSize = imageSize;
				}
			}

			if( image.AlignmentExpression != null )
			{
				schedule = image.AlignmentExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.AlignmentExpressionSchedule;

				if( schedule == currentTime )
				{
					System.Drawing.ContentAlignment alignment = image.AlignmentExpression.EvaluateContentAlignment( this, environment );
					this.Alignment = alignment;
				}
			}

			// The three aspect-ratio flags are evaluated here, but they only affect layout when
			// PrepareRender runs afterwards.
			if( image.PreserveAspectRatioExpression != null )
			{
				schedule = image.PreserveAspectRatioExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.PreserveAspectRatioExpressionSchedule;

				if( schedule == currentTime )
				{
					bool preserveAspectRatio = image.PreserveAspectRatioExpression.EvaluateBoolean( this, environment );
					this.PreserveAspectRatio = preserveAspectRatio;
				}
			}

			if( image.PreserveAspectRatioOnHorizontalAxisExpression != null )
			{
				schedule = image.PreserveAspectRatioOnHorizontalAxisExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.PreserveAspectRatioOnHorizontalAxisExpressionSchedule;

				if( schedule == currentTime )
				{
					bool preserveAspectRatioOnHorizontalAxis = image.PreserveAspectRatioOnHorizontalAxisExpression.EvaluateBoolean( this, environment );
					this.PreserveAspectRatioOnHorizontalAxis = preserveAspectRatioOnHorizontalAxis;
				}
			}

			if( image.PreserveAspectRatioOnVerticalAxisExpression != null )
			{
				schedule = image.PreserveAspectRatioOnVerticalAxisExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.PreserveAspectRatioOnVerticalAxisExpressionSchedule;

				if( schedule == currentTime )
				{
					bool preserveAspectRatioOnVerticalAxis = image.PreserveAspectRatioOnVerticalAxisExpression.EvaluateBoolean( this, environment );
					this.PreserveAspectRatioOnVerticalAxis = preserveAspectRatioOnVerticalAxis;
				}
			}

			// The resulting filename is what Export passes to the exporter.
			if( image.FilenameExpression != null )
			{
				schedule = image.FilenameExpression.EvaluationSchedule;
				if( schedule == ExpressionSchedule.PropertyDefined )
					schedule = image.FilenameExpressionSchedule;

				if( schedule == currentTime )
				{
					string filename = image.FilenameExpression.EvaluateString( this, environment );
					this.Filename = filename;
				}
			}

		}


		/// <summary>
		/// Each key is a distinct object used only by identity, so no two overrides in
		/// PropertyTable can share a key.
		/// </summary>
		private static readonly object ImageObjectPropertyKey = new object();
		private static readonly object ImageWidthSizingPropertyKey = new object();
		private static readonly object ImageHeightSizingPropertyKey = new object();
		private static readonly object ImageWidthPropertyKey = new object();
		private static readonly object ImageHeightPropertyKey = new object();
		private static readonly object AlignmentPropertyKey = new object();
		private static readonly object PreserveAspectRatioPropertyKey = new object();
		private static readonly object PreserveAspectRatioOnHorizontalAxisPropertyKey = new object();
		private static readonly object PreserveAspectRatioOnVerticalAxisPropertyKey = new object();
		private static readonly object FilenamePropertyKey = new object();

		/// <summary>
		/// Written by GetMinMax on every path. It holds either the unscaled effective size or the
		/// fixed length paired with its ratio-derived partner.
		/// </summary>
		protected SizeD ImageSizeAfterAspectRatio;

		#region Image

		/// <summary>
		/// The stored override wins over the element's bitmap. The setter never changes the
		/// element, only this renderer's table.
		/// </summary>
		[BindToElementExpression( "ImageExpression", "ImageExpressionSchedule" )]
		public System.Drawing.Image SystemImage
		{
			get
			{
				if( this.PropertyTable.Contains( ImageObjectPropertyKey ) )
				{
					return ( System.Drawing.Image )this.PropertyTable[ ImageObjectPropertyKey ];
				}
				else
				{
					return this.Image.SystemImage;
				}
			}

			set
			{
				this.PropertyTable[ ImageObjectPropertyKey ] = value;
			}
		}

		#endregion Image

		#region ImageAreaSizing

		/// <summary>
		/// Area sizing settings come straight from the element. No expression or override can
		/// change them here.
		/// </summary>
		public ImageAreaSizing MinImageAreaWidth
		{
			get
			{
				return this.Image.MinImageAreaWidth;
			}
		}

		public ImageAreaSizing MaxImageAreaWidth
		{
			get
			{
				return this.Image.MaxImageAreaWidth;
			}
		}

		public ImageAreaSizing DefaultImageAreaWidth
		{
			get
			{
				return this.Image.DefaultImageAreaWidth;
			}
		}

		public ImageAreaSizing MinImageAreaHeight
		{
			get
			{
				return this.Image.MinImageAreaHeight;
			}
		}

		public ImageAreaSizing MaxImageAreaHeight
		{
			get
			{
				return this.Image.MaxImageAreaHeight;
			}
		}

		public ImageAreaSizing DefaultImageAreaHeight
		{
			get
			{
				return this.Image.DefaultImageAreaHeight;
			}
		}

		#endregion ImageAreaSizing

		#region ImageSizing

		/// <summary>
		/// Overridable per-axis sizing. The Sizing setter also writes here.
		/// </summary>
		[BindToElementExpression( "ImageWidthSizingExpression", "ImageWidthSizingExpressionSchedule" )]
		public ImageSizing ImageWidthSizing
		{
			get
			{
				if( this.PropertyTable.Contains( ImageWidthSizingPropertyKey ) )
				{
					return ( ImageSizing )this.PropertyTable[ ImageWidthSizingPropertyKey ];
				}
				else
				{
					return this.Image.ImageWidthSizing;
				}
			}

			set
			{
				this.PropertyTable[ ImageWidthSizingPropertyKey ] = value;
			}
		}

		[BindToElementExpression( "ImageHeightSizingExpression", "ImageHeightSizingExpressionSchedule" )]
		public ImageSizing ImageHeightSizing
		{
			get
			{
				if( this.PropertyTable.Contains( ImageHeightSizingPropertyKey ) )
				{
					return ( ImageSizing )this.PropertyTable[ ImageHeightSizingPropertyKey ];
				}
				else
				{
					return this.Image.ImageHeightSizing;
				}
			}

			set
			{
				this.PropertyTable[ ImageHeightSizingPropertyKey ] = value;
			}
		}

		/// <summary>
		/// Override value in the element's units. ComputeEffectiveImageWidth casts it to float and
		/// uses it only when Limits accepts it.
		/// </summary>
		[BindToElementExpression( "ImageWidthExpression", "ImageWidthExpressionSchedule" )]
		public double ImageWidth
		{
			get
			{
				if( this.PropertyTable.Contains( ImageWidthPropertyKey ) )
				{
					return ( double )this.PropertyTable[ ImageWidthPropertyKey ];
				}
				else
				{
					return this.Image.ImageWidth;
				}
			}

			set
			{
				this.PropertyTable[ ImageWidthPropertyKey ] = value;
			}
		}

		[BindToElementExpression( "ImageHeightExpression", "ImageHeightExpressionSchedule" )]
		public double ImageHeight
		{
			get
			{
				if( this.PropertyTable.Contains( ImageHeightPropertyKey ) )
				{
					return ( double )this.PropertyTable[ ImageHeightPropertyKey ];
				}
				else
				{
					return this.Image.ImageHeight;
				}
			}

			set
			{
				this.PropertyTable[ ImageHeightPropertyKey ] = value;
			}
		}

		/// <summary>
		/// Write-only shortcut that splits a size into the two per-axis overrides.
		/// </summary>
		[BindToElementExpression( "ImageSizeExpression", "ImageSizeExpressionSchedule" )]
		public SizeD ImageSize
		{
			set
			{
				this.ImageWidth = value.Width;
				this.ImageHeight = value.Height;
			}
		}

		/// <summary>
		/// Write-only shortcut that gives both axes the same sizing override.
		/// </summary>
		[BindToElementExpression( "ImageSizingExpression", "ImageSizingExpressionSchedule" )]
		public ImageSizing Sizing
		{
			set
			{
				this.ImageWidthSizing = value;
				this.ImageHeightSizing = value;
			}
		}

		#endregion ImageSizing

		#region ImageAttributes, WrapMode, AutoOffset, Offset


		/// <summary>
		/// Returns the element's object, not a copy made here. SetWrapMode in Render and Export
		/// mutates it.
		/// </summary>
		public ImageAttributes Attributes
		{
			get
			{
				return this.Image.Attributes;
			}
		}

		/// <summary>
		/// Read from the element each time. Render and Export pass it both to
		/// PrepareImageCoordinates and to the attributes.
		/// </summary>
		public System.Drawing.Drawing2D.WrapMode WrapMode
		{
			get
			{
				return this.Image.WrapMode;
			}
		}

		public System.Drawing.ContentAlignment AutoOffset
		{
			get
			{
				return this.Image.AutoOffset;
			}
		}

		public System.Drawing.PointF Offset
		{
			get
			{
				return this.Image.Offset;
			}
		}

		#endregion ImageAttributes, WrapMode, AutoOffset, Offset

		#region Alignment

		/// <summary>
		/// Overridable alignment, set by AlignmentExpression through the same table pattern.
		/// </summary>
		[BindToElementExpression( "AlignmentExpression", "AlignmentExpressionSchedule" )]
		public System.Drawing.ContentAlignment Alignment
		{
			get
			{
				if( this.PropertyTable.Contains( AlignmentPropertyKey ) )
				{
					return ( System.Drawing.ContentAlignment )this.PropertyTable[ AlignmentPropertyKey ];
				}
				else
				{
					return this.Image.Alignment;
				}
			}

			set
			{
				this.PropertyTable[ AlignmentPropertyKey ] = value;
			}
		}

		#endregion Alignment

		#region PreserveAspectRatio

		/// <summary>
		/// General flag. On its own it does not choose an axis in PrepareRender.
		/// </summary>
		[BindToElementExpression( "PreserveAspectRatioExpression", "PreserveAspectRatioExpressionSchedule" )]
		public bool PreserveAspectRatio
		{
			get
			{
				if( this.PropertyTable.Contains( PreserveAspectRatioPropertyKey ) )
				{
					return (bool)this.PropertyTable[ PreserveAspectRatioPropertyKey ];
				}
				else
				{
					return this.Image.PreserveAspectRatio;
				}
			}

			set
			{
				this.PropertyTable[ PreserveAspectRatioPropertyKey ] = value;
			}
		}


		[BindToElementExpression( "PreserveAspectRatioOnHorizontalAxisExpression", "PreserveAspectRatioOnHorizontalAxisExpressionSchedule" )]
		public bool PreserveAspectRatioOnHorizontalAxis
		{
			get
			{
				if( this.PropertyTable.Contains( PreserveAspectRatioOnHorizontalAxisPropertyKey ) )
				{
					return ( bool )this.PropertyTable[ PreserveAspectRatioOnHorizontalAxisPropertyKey ];
				}
				else
				{
					return this.Image.PreserveAspectRatioOnHorizontalAxis;
				}
			}

			set
			{
				this.PropertyTable[ PreserveAspectRatioOnHorizontalAxisPropertyKey ] = value;
			}
		}

		[BindToElementExpression( "PreserveAspectRatioOnVerticalAxisExpression", "PreserveAspectRatioOnVerticalAxisExpressionSchedule" )]
		public bool PreserveAspectRatioOnVerticalAxis
		{
			get
			{
				if( this.PropertyTable.Contains( PreserveAspectRatioOnVerticalAxisPropertyKey ) )
				{
					return ( bool )this.PropertyTable[ PreserveAspectRatioOnVerticalAxisPropertyKey ];
				}
				else
				{
					return this.Image.PreserveAspectRatioOnVerticalAxis;
				}
			}

			set
			{
				this.PropertyTable[ PreserveAspectRatioOnVerticalAxisPropertyKey ] = value;
			}
		}

		#endregion PreserveAspectRatio

		#region IgnoreWidthPPI / IgnoreHeightPPI

		/// <summary>
		/// When true, ComputeEffectiveImageWidth uses the raw pixel count instead of scaling by
		/// resolution.
		/// </summary>
		public bool IgnoreWidthPPI
		{
			get
			{
				return this.Image.IgnoreWidthPPI;
			}
		}

		public bool IgnoreHeightPPI
		{
			get
			{
				return this.Image.IgnoreHeightPPI;
			}
		}

		#endregion IgnoreWidthPPI / IgnoreHeightPPI

		#region Filename

		/// <summary>
		/// Override set by FilenameExpression. Otherwise this is the element's filename, handed to
		/// the exporter.
		/// </summary>
		[BindToElementExpression( "FilenameExpression", "FilenameExpressionSchedule" )]
		public string Filename
		{
			get
			{
				if( this.PropertyTable.Contains( FilenamePropertyKey ) )
				{
					return ( string )this.PropertyTable[ FilenamePropertyKey ];
				}
				else
				{
					return this.Image.Filename;
				}
			}

			set
			{
				this.PropertyTable[ FilenamePropertyKey ] = value;
			}
		}

		#endregion Filename

		#region Image (property)

		/// <summary>
		/// Casts the base element to Image. The cast throws InvalidCastException if the element is
		/// another type.
		/// </summary>
		public Image Image
		{
			get
			{
				return ( Image )this.ElementInternal;
			}
		}

		#endregion Image (property)
	}
}
