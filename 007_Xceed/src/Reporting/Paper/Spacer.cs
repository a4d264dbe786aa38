using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Empty room of the size its SizeLimits give (none by default), or, when it demands the
	/// maximum size, all the room there is.
	/// </summary>
	[DefaultRenderer( typeof( SpacerRenderer ) )]
	internal class Spacer : Element
	{
		protected SizeLimits SizeLimitsInternal;
		protected bool       DemandMaximumSizeInternal;

		public Spacer() : this( new SizeLimits( 0, 0 ) )
		{
		}

		public Spacer( SizeLimits sizeLimits )
		{
			this.SizeLimitsInternal = sizeLimits;
		}

		public SizeLimits SizeLimits
		{
			get
			{
				return this.SizeLimitsInternal;
			}
			set
			{
				this.SizeLimitsInternal = value;
			}
		}

		public bool DemandMaximumSize
		{
			get
			{
				return this.DemandMaximumSizeInternal;
			}
			set
			{
				this.DemandMaximumSizeInternal = value;
			}
		}
	}
}
