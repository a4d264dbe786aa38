/*
 * A fill that paints with a SolidBrush owned by the Fill base class. Color reads and writes that
 * brush's color directly, and ColorExpression with its schedule carries an optional expression for
 * the color. The color and brush constructors reach the base and then Initialize. The size-taking
 * overloads chain first and then set a minimum size override.
 */
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	[DefaultRenderer(typeof(SolidFillRenderer))]
	internal class SolidFill : Fill
	{
		protected ColorExpression ColorExpressionInternal;
		protected ExpressionSchedule ColorExpressionScheduleInternal;

		/// <summary>
		/// With no arguments the fill is fully transparent.
		/// </summary>
		public SolidFill() : this( Color.Transparent )
		{
		}

		public SolidFill( SizeF minSize ) : this( Color.Transparent )
		{
			// The SizeF is converted to SizeD and applied after the chained constructor has
			// already run.
			SizeLimitOverridesInternal.MinSize = (SizeD)minSize;
		}

		public SolidFill( System.Drawing.Color color ) : base( color )
		{
			Initialize( color );
		}

		public SolidFill( System.Drawing.Color color, SizeF minSize ) : this( color )
		{
			SizeLimitOverridesInternal.MinSize = (SizeD)minSize;
		}
		
		/// <summary>
		/// The given alpha replaces the color's own alpha. Alpha 128 on an opaque color gives about
		/// 50% opacity (128/255).
		/// </summary>
		public SolidFill( int alpha, System.Drawing.Color color ) : this( Color.FromArgb( alpha, color ) )
		{
		}
		
		public SolidFill( System.Drawing.SolidBrush solidBrush ) : base( solidBrush )
		{
			Initialize( solidBrush.Color );
		}

		/// <summary>
		/// Sets the brush color and resets the expression schedule to EveryPage.
		/// </summary>
		private void Initialize( Color color )
		{
			SolidBrush.Color = color;
			ColorExpressionScheduleInternal = ExpressionSchedule.EveryPage;
		}

		public System.Drawing.Color Color
		{
			get
			{
				return SolidBrush.Color;
			}
			set
			{
				SolidBrush.Color = value;
			}
		}

		[ DefaultValue( null ) ]
		public ColorExpression ColorExpression
		{
			get
			{
				return ColorExpressionInternal ;
			}
			set
			{
				ColorExpressionInternal = value ;
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DefaultValue( ExpressionSchedule.EveryPage ) ]
		public ExpressionSchedule ColorExpressionSchedule
		{
			get
			{
				return ColorExpressionScheduleInternal ;
			}
			set
			{
				ColorExpressionScheduleInternal = value ;
			}
		}
		
		/// <summary>
		/// Casts the base brush, so this throws InvalidCastException if the base holds anything
		/// other than a SolidBrush.
		/// </summary>
		public SolidBrush SolidBrush
		{
			get
			{
				return (SolidBrush)BrushInternal;
			}
		}
	}
}
