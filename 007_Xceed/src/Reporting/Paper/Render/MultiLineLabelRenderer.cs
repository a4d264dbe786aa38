using System.Drawing;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Renders a MultiLineLabel: when its text wraps, the label is as high as the lines its text
	/// takes at the width it is given (its own, or else the room offered).
	/// </summary>
	internal class MultiLineLabelRenderer : LabelRenderer
	{
		public MultiLineLabelRenderer( MultiLineLabel multiLineLabel ) : base( multiLineLabel )
		{
		}

		public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
			double singleLineHeight = minmax.MinSize.Height;

			base.GetMinMax( minmax, constraints, parentList, context );

			singleLineHeight = minmax.MinSize.Height - singleLineHeight;

			double width = this.AreaInternal.SizeLimitOverrides.MaxSize.Width;
			if( !Limits.IsSizeValid( width ) )
				width = constraints.MaxSize.Width;

			if( this.WordWrap && Limits.IsSizeValid( width ) && !Limits.IsInfinite( width ) )
			{
				Environment environment = ( Environment )context;

				using( StringFormat format = new StringFormat() )
				{
					format.Trimming = StringTrimming.None;

					SizeD wrapped = Engine.MeasureString( this.Text, this.Font, new SizeD( width, double.PositiveInfinity ), format, environment.MeasurementGraphics );
					double extra = wrapped.Height - singleLineHeight;

					if( extra > 0 )
					{
						minmax.MinSize.Height += extra;
						minmax.DefaultSize.Height += extra;
						minmax.MaxSize.Height += extra;
					}
				}
			}
		}

		public MultiLineLabel MultiLineLabel
		{
			get
			{
				return ( MultiLineLabel )this.ElementInternal;
			}
		}
	}
}
