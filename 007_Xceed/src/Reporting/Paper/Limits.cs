using System;
using System.Drawing;

namespace Xceed.Reporting.Paper
{
	#region Size limit constants
	internal class Limits
	{
		public const float DefaultHorizontalSpacing	= 8;
		public const float DefaultVerticalSpacing	= 4;

		/// <summary>
		/// Used as a per-page item limit, it means "no limit".
		/// </summary>
		public const int UnlimitedItems	= -1;
		public const int InvalidPageNumber = -1;

		public const double DefaultWeight		= 100;
		public const double MinWeight			= 0.0;
		public const double MaxWeight			= Double.MaxValue;
		/// <summary>
		/// NaN never equals itself, so tests must use the validity helpers (which compare with
		/// &gt;= 0 or use Equals), not ==.
		/// </summary>
		public const double InvalidWeight		= Double.NaN;
		//
		//***************
		public const double InvalidCoordinate	= Double.NaN;
		public const double InvalidX			= Double.NaN;
		public const double InvalidY			= Double.NaN;
		public const double InvalidSizeComponent= Double.NaN;
		//
		public const double InfiniteValue			= Double.PositiveInfinity;
		public const float InfiniteValueF			= float.PositiveInfinity;
		public const double InfiniteSizeComponent	= Double.PositiveInfinity;
		public const float InfiniteSizeComponentF	= float.PositiveInfinity;
		/// <summary>
		/// These are Double.MinValue and MaxValue, the finite extremes, which IsInfinite also
		/// treats as infinite.
		/// </summary>
		public const double MinSizeComponent		= Double.MinValue;
		public const double MaxSizeComponent		= Double.MaxValue;
		//
		//*********
		public const double InvalidWidth		= Double.NaN;
		public const double InfiniteWidth		= Double.PositiveInfinity;
		public const float InfiniteWidthF		= float.PositiveInfinity;
		public const double MinWidth			= Double.MinValue;
		public const double MaxWidth			= Double.MaxValue;
		//
		//*********
		public const double InvalidHeight		= Double.NaN;
		public const double InfiniteHeight		= Double.PositiveInfinity;
		public const float InfiniteHeightF		= float.PositiveInfinity;
		public const double MinHeight			= Double.MinValue;
		public const double MaxHeight			= Double.MaxValue;


		public static readonly SizeD InvalidSize		= new SizeD( InvalidSizeComponent, InvalidSizeComponent );
		public static readonly SizeD InfiniteSize		= new SizeD( InfiniteSizeComponent, InfiniteSizeComponent );

		public static readonly SizeD EmptySize				= new SizeD( 0, 0 );
		public static readonly SizeD MinSize				= new SizeD( MinSizeComponent, MinSizeComponent );
		public static readonly SizeD MaxSize				= new SizeD( MaxSizeComponent, MaxSizeComponent );


		public static readonly MinMax.Struct InvalidMinMax			= new MinMax.Struct( InvalidSize );
		public static readonly MinMax.Struct InvalidSizeLimits		= new MinMax.Struct( InvalidSize, InvalidSize, InvalidSize );
		public static readonly MinMax.Struct InvalidConstraints	= new MinMax.Struct( InvalidSize, InvalidSize, InvalidSize );
		/// <summary>
		/// Only the maximum is set: infinite, with minimum and default unset.
		/// </summary>
		public static readonly MinMax.Struct NoConstraints			= new MinMax.Struct( InvalidSize, InfiniteSize, InvalidSize );

		public static readonly MinMax.Struct InfiniteMinMax		= new MinMax.Struct( InfiniteSize );
		public static readonly MinMax.Struct InfiniteSizeLimits	= new MinMax.Struct( InfiniteSize, InfiniteSize, InfiniteSize );
		public static readonly MinMax.Struct EmptyMinMax			= new MinMax.Struct( EmptySize );
		public static readonly MinMax.Struct EmptySizeLimits		= new MinMax.Struct( EmptySize, EmptySize, EmptySize );


		public static readonly PointD InvalidPosition		= new PointD( InvalidX, InvalidY );


		public static readonly RectangleD EmptyBounds		= new RectangleD( PointD.Empty, Limits.EmptySize );
		public static readonly RectangleD InvalidBounds	= new RectangleD( Limits.InvalidPosition, Limits.InvalidSize );
		public static readonly RectangleD MaxBounds		= new RectangleD( PointD.Empty, InfiniteSize );
		/// <summary>
		/// Starts at negative infinity and has infinite size, so it covers the whole plane.
		/// </summary>
		public static readonly RectangleD InfiniteBounds	= new RectangleD( new PointD( double.NegativeInfinity, double.NegativeInfinity ), Limits.InfiniteSize );


		/// <summary>
		/// This shared instance is mutable; operators such as + and * change the list given to
		/// them, so clone it before editing.
		/// </summary>
		public static readonly MaxItemsList DefaultMaxItems = new MaxItemsList( UnlimitedItems );


		//*******************
		private Limits()
		{
		}


		/// <summary>
		/// Ensures that the width and height components of the specified
		/// <see cref="SizeD"/> are zero or greater.
		/// </summary>
		/// <param name="size">
		/// The SizeD to verify.
		/// </param>
		/// <returns>
		/// A copy of <i>size</i> whose negative components are replaced by 0.
		/// </returns>
		public static SizeD ClampToZero( SizeD size )
		{
			// Math.Max with NaN returns NaN, so an invalid component stays invalid and is not
			// turned into 0.
			size.Width = Math.Max( 0, size.Width );
			size.Height = Math.Max( 0, size.Height );

			return size;
		}


		/// <summary>
		/// Determines whether the specified number is a valid page number (&gt;= 0).
		/// </summary>
		/// <param name="pageNumber">
		/// The page number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is a valid page number (&gt;= 0).	<br/>
		/// <c>False</c> if the argument is an invalid page number (&lt; 0).
		/// </returns>
		public static bool IsPageNumberValid( int pageNumber )
		{
			return ( pageNumber >= 0 );
		}


		/// <summary>
		/// Determines whether the specified number is an invalid page number (&lt; 0).
		/// </summary>
		/// <param name="pageNumber">
		/// The page number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is an invalid page number (&lt; 0).<br/>
		/// <c>False</c> if the argument is a valid page number (&gt;= 0).
		/// </returns>
		public static bool IsPageNumberInvalid( int pageNumber )
		{
			return ( pageNumber < 0 );
		}


		/// <summary>
		/// Determines whether the specified double-precision floating point number is
		/// a valid weight (&gt;= 0).
		/// </summary>
		/// <param name="weight">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is a valid weight (&gt;= 0).	<br/>
		/// <c>False</c> if the argument is an invalid weight.
		/// </returns>
		public static bool IsWeightValid( double weight )
		{
			// NaN and negative values both fail this test, since any comparison with NaN is false.
			return ( weight >= 0 );
		}


		/// <summary>
		/// Determines whether the specified double-precision floating point number is
		/// an invalid weight.
		/// </summary>
		/// <param name="weight">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is an invalid weight.	<br/>
		/// <c>False</c> if the argument is a valid weight (&gt;= 0).
		/// </returns>
		public static bool IsWeightInvalid( double weight )
		{
			return !IsWeightValid( weight );
		}


		/// <summary>
		/// Determines whether the specified double-precision floating point number is either
		/// infinite, greater than or equal to <see cref="Limits.MaxSizeComponent"/> or less than or equal to <see cref="Limits.MinSizeComponent"/>.
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is infinite or reaches
		/// <see cref="Limits.MaxSizeComponent"/> or <see cref="Limits.MinSizeComponent"/>.			<br/>
		/// <c>False</c> otherwise.
		/// </returns>
		public static bool IsInfinite( double value )
		{
			// Double.MaxValue and MinValue count as infinite because MaxSize and MinSize use them
			// as limits. NaN is neither infinite nor finite here, so IsFinite(NaN) is true.
			return Double.IsInfinity( value ) || ( value >= Double.MaxValue ) || ( value <= Double.MinValue );
		}


		/// <summary>
		/// Determines whether the specified double-precision floating point number is not infinite.
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// The opposite of <see cref="IsInfinite(double)"/>.
		/// </returns>
		public static bool IsFinite( double value )
		{
			return !IsInfinite( value );
		}


		/// <summary>
		/// Determines whether the specified double precision floating point number
		/// is a valid, usable width or height value (it must be <i>not</i> <see cref="Double.NaN"/>
		/// and it must be greater than or equal to 0).
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is a valid size (not <see cref="Double.NaN"/> and &gt;= 0).	<br/>
		/// <c>False</c> if the argument is invalid.
		/// </returns>
		public static bool IsSizeValid( double value )
		{
			// Infinity passes this test; only NaN and negative values fail.
			bool valid = ( value >= 0 );
			return valid;
		}


		/// <summary>
		/// Determines whether the specified double precision floating point number
		/// is a valid, usable width or height value and that that value is not 0.
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is a valid (&gt; 0), positive size.	<br/>
		/// <c>False</c> if the argument is invalid (NaN) or 0.
		/// </returns>
		public static bool IsSizeValidAndPositive( double value )
		{
			bool valid = ( value > 0 );
			return valid;
		}


		/// <summary>
		/// Determines whether the specified double precision floating point number is
		/// not a valid, usable width or height value.
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is <see cref="Double.NaN"/> or if it
		/// is less than 0.
		/// </returns>
		public static bool IsSizeInvalid( double value )
		{
			// Written as !(>= 0) so that NaN counts as invalid; the form value < 0 would let NaN
			// through.
			bool invalid = !( value >= 0 );
			return invalid;
		}


		/// <summary>
		/// Determines whether the specified double precision floating point number is
		/// not a valid, usable width or height value or that that value is 0.
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is <see cref="Double.NaN"/>, if it
		/// is less than 0, or 0.
		/// </returns>
		public static bool IsSizeInvalidOrZero( double value )
		{
			bool invalid = !( value > 0 );
			return invalid;
		}


		/// <summary>
		/// Determines whether the specified double precision floating point number
		/// is equal to <see cref="Limits.InvalidSizeComponent"/>.
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is <see cref="Limits.InvalidSizeComponent"/>.
		/// </returns>
		public static bool IsInvalidSize( double value )
		{
			// Uses Equals because NaN == NaN is false, while Double.Equals treats two NaN values
			// as equal.
			bool invalid = value.Equals( Limits.InvalidSizeComponent );
			return invalid;
		}


		/// <summary>
		/// Determines whether both width and height components of the specified <see cref="SizeD"/>
		/// are valid, usable width or height values (not <see cref="Double.NaN"/> and &gt;= 0).
		/// </summary>
		/// <param name="size">
		/// The <see cref="SizeD"/> whose width and height components to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if both the width and height components of the argument are valid.	<br/>
		/// <c>False</c> if either value of the argument is invalid.
		/// </returns>
		public static bool IsSizeValid( SizeD size )
		{
			bool valid = ( size.Width >= 0 ) && ( size.Height >= 0 );
			return valid;
		}


		/// <summary>
		/// Determines whether either the width or the height component of the specified <see cref="SizeD"/>
		/// is an invalid width or height value (<see cref="Double.NaN"/> or less than 0).
		/// </summary>
		/// <param name="size">
		/// The <see cref="SizeD"/> whose width and height components to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if either the width or the height components of the argument is invalid.			<br/>
		/// <c>False</c> if both width and height of the argument are valid.
		/// </returns>
		public static bool IsSizeInvalid( SizeD size )
		{
			bool invalid = !( size.Width >= 0 ) || !( size.Height >= 0 );
			return invalid;
		}


		/// <summary>
		/// Determines whether either the width or the height component of the specified <see cref="SizeD"/>
		/// is not a valid, usable width or height value or that that value is 0.
		/// </summary>
		/// <param name="size">
		/// The <see cref="SizeD"/> whose width and height components to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if either component is <see cref="Double.NaN"/>, less than 0, or 0.
		/// </returns>
		public static bool IsSizeInvalidOrZero( SizeD size )
		{
			return IsSizeInvalidOrZero( size.Width ) || IsSizeInvalidOrZero( size.Height );
		}


		/// <summary>
		/// Determines whether either the width or the height component of the specified <see cref="SizeD"/>
		/// is finite.
		/// </summary>
		/// <param name="size">
		/// The <see cref="SizeD"/> whose width and height components to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if at least one of the width and height components of the argument is finite.	<br/>
		/// <c>False</c> if both values of the argument are infinite.
		/// </returns>
		public static bool IsSizeFinite( SizeD size )
		{
			// True when only one axis is bounded. Example: (100, infinity) counts as finite.
			return ( IsFinite( size.Width ) || IsFinite ( size.Height ) );
		}


		/// <summary>
		/// Determines whether either width or height components of the specified <see cref="SizeD"/>
		/// is infinite.
		/// </summary>
		/// <param name="size">
		/// The <see cref="SizeD"/> whose width and height components to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if either width or height components of the argument are infinite.			<br/>
		/// <c>False</c> if neither value of the argument is infinite.
		/// </returns>
		public static bool IsSizeInfinite( SizeD size )
		{
			return ( IsInfinite( size.Width ) || IsInfinite ( size.Height ) );
		}


		/// <summary>
		/// Determines whether the specified <see cref="MinMax"/> is valid, i.e., its minimum,
		/// maximum and default sizes are valid sizes and its minimum and default sizes
		/// each have at least one finite component.
		/// </summary>
		/// <param name="minmax">
		/// The <see cref="MinMax"/> to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if the argument is a valid, usable MinMax.				<br/>
		/// <c>False</c> otherwise.
		/// </returns>
		public static bool IsMinMaxValid( MinMax minmax )
		{
			bool valid;
			// Max may be infinite on both axes, while min and default must be bounded on at least
			// one axis.
			valid =  ( IsSizeValid( minmax.MinSize ) && IsSizeValid( minmax.MaxSize ) && IsSizeValid( minmax.DefaultSize )
					&& IsSizeFinite( minmax.MinSize ) && IsSizeFinite( minmax.DefaultSize ) );
			return valid;
		}


		/// <summary>
		/// Determines whether the specified <see cref="MinMax"/> is not valid.
		/// </summary>
		/// <param name="minmax">
		/// The <see cref="MinMax"/> to evaluate.
		/// </param>
		/// <returns>
		/// The opposite of <see cref="IsMinMaxValid(MinMax)"/>.
		/// </returns>
		public static bool IsMinMaxInvalid( MinMax minmax )
		{
			return !IsMinMaxValid( minmax );
		}


		/// <summary>
		/// Determines if any of the minimum, maximum or default <see cref="SizeD"/> components of the
		/// <see cref="SizeLimits"/> are valid.
		/// </summary>
		/// <param name="sizeLimits">
		/// The <see cref="SizeLimits"/> to evaluate.
		/// </param>
		public static bool SizeLimitsContainValidValues( SizeLimits sizeLimits )
		{
			// True when even one of the six components is 0 or more, for example NoConstraints,
			// whose max is infinite.
			bool invalid =
				( IsSizeValid( sizeLimits.MinSize.Width ) || IsSizeValid( sizeLimits.MinSize.Height ) ||
				IsSizeValid( sizeLimits.MaxSize.Width ) || IsSizeValid( sizeLimits.MaxSize.Height ) ||
				IsSizeValid( sizeLimits.DefaultSize.Width ) || IsSizeValid( sizeLimits.DefaultSize.Height ) );

			return invalid;
		}


		/// <summary>
		///	Indicates if the specified double-precision floating point number is either a valid absolute 2D coordinate
		///	value or relative 2D coordinate value.
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> the argument is a valid absolute or a valid relative coordinate.	<br/>
		/// <c>False</c> if the argument is an invalid coordinate.
		/// </returns>
		public static bool IsPositionValid( double value )
		{
			// NaN marks an invalid position, so any other number, including infinity, counts as
			// valid.
			return !value.Equals( Limits.InvalidCoordinate );
		}


		/// <summary>
		///	Indicates if the specified double-precision floating point number is
		///	invalid as a 2D coordinate point value.
		/// </summary>
		/// <param name="value">
		/// The double-precision floating point number to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> the argument is an invalid coordinate.	<br/>
		/// <c>False</c> if the argument is a valid absolute or a valid relative coordinate.
		/// </returns>
		public static bool IsPositionInvalid( double value )
		{
			return value.Equals( Limits.InvalidCoordinate );
		}


		/// <summary>
		/// Indicates if the specified <see cref="PointD"/> is a valid 2D coordinate point.
		/// </summary>
		/// <param name="position">
		/// The <c>PointD</c> to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if both x and y coordinates are valid values.	<br/>
		/// <c>False</c> if any component of the point is invalid.
		/// </returns>
		public static bool IsPositionValid( PointD position )
		{
			return Limits.IsPositionValid( position.X ) && Limits.IsPositionValid( position.Y );
		}


		/// <summary>
		/// Indicates if the specified <see cref="PointD"/> is invalid as a 2D coordinate point.
		/// </summary>
		/// <param name="position">
		/// The <c>PointD</c> to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if at least one of the coordinate components is invalid.	<br/>
		/// <c>False</c> if both coordinates are valid.
		/// </returns>
		public static bool IsPositionInvalid( PointD position )
		{
			return Limits.IsPositionInvalid( position.X ) || Limits.IsPositionInvalid( position.Y );
		}


		/// <summary>
		/// Determines whether both the location and size components of the specified <see cref="RectangleD"/>
		/// are valid, usable coordinate or width/height values, respectively.
		/// </summary>
		/// <param name="bounds">
		/// The <c>RectangleD</c> whose location and size components to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if both the location and size components of the argument are valid.	<br/>
		/// <c>False</c> if either value of the argument is invalid.
		/// </returns>
		public static bool IsBoundsValid( RectangleD bounds )
		{
			// Infinite sizes pass, so MaxBounds and InfiniteBounds count as valid.
			return IsPositionValid( bounds.Location ) && IsSizeValid( bounds.Size );
		}

		/// <summary>
		/// Determines whether either the location or the size component of the specified <see cref="RectangleD"/>
		/// is an invalid coordinate or width/height value.
		/// </summary>
		/// <param name="bounds">
		/// The <c>RectangleD</c> whose location and size components to evaluate.
		/// </param>
		/// <returns>
		/// <c>True</c> if either the location or the size components of the argument is invalid.			<br/>
		/// <c>False</c> if both coordinate and size of the argument are valid.
		/// </returns>
		public static bool IsBoundsInvalid( RectangleD bounds )
		{
			return IsPositionInvalid( bounds.Location ) || IsSizeInvalid( bounds.Size );
		}
	}
	#endregion // Size limit constants
}
