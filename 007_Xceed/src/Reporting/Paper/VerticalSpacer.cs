/*
 * A spacer whose fixed height comes from the constructor argument.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal class VerticalSpacer : Spacer
	{
		public VerticalSpacer( float fixedHeight )
		{	
			SizeLimitsInternal.FixedHeight = fixedHeight;
		}
	}
}
