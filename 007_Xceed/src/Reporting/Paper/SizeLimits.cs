namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// The minimum, maximum and default size of a layoutable. NaN in a component means it is not
	/// set: when size limits are combined with &amp;, only the set components are taken over.
	/// </summary>
	internal class SizeLimits : MinMax
	{
		public SizeLimits()
		{
		}

		public SizeLimits( MinMax minmax ) : base( minmax )
		{
		}

		public SizeLimits( MinMax.Struct minmax ) : base( minmax )
		{
		}

		public SizeLimits( SizeD size ) : base( size )
		{
		}

		public SizeLimits( SizeD minSize, SizeD maxSize, SizeD defaultSize ) : base( minSize, maxSize, defaultSize )
		{
		}

		/// <summary>
		/// A fixed size: minimum, maximum and default are all width x height.
		/// </summary>
		public SizeLimits( double width, double height ) : base( width, height )
		{
		}

		public SizeLimits( double minWidth, double minHeight, double maxWidth, double maxHeight, double defaultWidth, double defaultHeight )
			: base( minWidth, minHeight, maxWidth, maxHeight, defaultWidth, defaultHeight )
		{
		}

		public static implicit operator SizeLimits( MinMax.Struct minmax )
		{
			return new SizeLimits( minmax );
		}

		/// <summary>
		/// Takes over the set components of source into dest and returns dest, as MinMax's operator
		/// does; this one keeps the type for x &amp;= y.
		/// </summary>
		public static SizeLimits operator &( SizeLimits dest, SizeLimits source )
		{
			return (SizeLimits)( (MinMax)dest & (MinMax)source );
		}
	}
}
