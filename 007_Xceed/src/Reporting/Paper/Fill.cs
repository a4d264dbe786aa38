using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Paints its whole bounds with a brush; used as a layer under other elements.
	/// </summary>
	[DefaultRenderer( typeof( FillRenderer ) )]
	internal class Fill : Element
	{
		protected SolidBrush BrushInternal;

		public Fill( Color color ) : this( new SolidBrush( color ) )
		{
		}

		public Fill( SolidBrush solidBrush )
		{
			this.BrushInternal = solidBrush;
		}

		/// <summary>
		/// The brush the renderer paints with.
		/// </summary>
		public Brush Brush
		{
			get
			{
				return this.BrushInternal;
			}
		}
	}
}
