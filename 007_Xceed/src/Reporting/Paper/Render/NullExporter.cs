/*
 * Implements every export override as an empty method, so calls made through it produce no output;
 * Dispose only passes through to the base Exporter.
 */
namespace Xceed.Reporting.Paper.Render {
	internal class NullExporter : Exporter {
		public NullExporter() {
		}
		protected override void Dispose( bool disposeManagedResources ) {
			base.Dispose( disposeManagedResources );
		}

		public override void ExportText( bool multiline ) {
		}

		public override void ExportImage( string filename, System.Drawing.Image image, System.Drawing.Imaging.ImageAttributes attributes, System.Drawing.Drawing2D.WrapMode wrapMode, RectangleD targetBounds, RectangleD portionBounds ) {
		}

		public override void ExportFill() {
		}

		public override void ExportLine( double x1, double y1, double x2, double y2 ) {
		}

		public override void ExportSpace() {
		}
	}
}
