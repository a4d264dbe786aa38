using System.Drawing;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Paints the bounds of a Fill with its brush: a background, usually as a layer that takes the
	/// whole of what it lies under.
	/// </summary>
	internal class FillRenderer : ElementRenderer
	{
		public FillRenderer( Fill fill ) : base( fill )
		{
		}

		public override bool Render( Environment environment )
		{
			base.Render( environment );

			environment.Graphics.FillRectangle( this.Fill.Brush, ( RectangleF )this.ResultsInternal.Bounds );

			return false;
		}

		public override bool Export( Exporter exporter, Environment environment )
		{
			base.Export( exporter, environment );

			Brush brush = this.Fill.Brush;
			SolidBrush solidBrush = brush as SolidBrush;

			exporter.Brush = brush;
			if( solidBrush != null )
				exporter.Color = solidBrush.Color;

			exporter.ExportFill();

			return false;
		}

		public Fill Fill
		{
			get
			{
				return ( Fill )this.ElementInternal;
			}
		}
	}
}
