/*
 * Holds a layout size range per axis as three SizeD values: a minimum, a maximum and a default,
 * with width and height handled separately. Callers fill the values through the constructors and
 * CopyFrom overloads. They combine them with Add, the & overlay and ReplaceInvalidData, and mark
 * components as unset with NaN through Mask and ResetFixedSize. DoesFit and ForceFit test this
 * minimum against another instance's maximum. The mutators change the instance in place and most
 * return it, so calls can be chained. The nested Struct carries the same three sizes as a value
 * type and converts implicitly into a new MinMax.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Xceed.Reporting.Paper
{
	// Represents the minimum and maximum size constraints of an object.
	// Additionally, it also contains optional preferred object size.
	internal class MinMax : ICloneable
	{
		/// <summary>
		/// These are public fields rather than properties, so assignments such as MinSize.Width = x
		/// change the stored struct in place; the same assignment through a property getter of
		/// struct type would not compile. All three start as SizeD.Empty, which is (0, 0).
		/// </summary>
		public SizeD MinSize = SizeD.Empty;

		public SizeD MaxSize = SizeD.Empty;

		public SizeD DefaultSize = SizeD.Empty;

		/// <summary>
		/// The field initializers already give (0, 0); Clear writes the same values again.
		/// </summary>
		public MinMax()
		{
			this.Clear();
		}

		public MinMax(MinMax minmax)
		{
			this.CopyFrom(minmax);
		}

		public MinMax(MinMax.Struct minmax)
		{
			this.CopyFrom(minmax);
		}

		public MinMax(SizeD minSize, SizeD maxSize, SizeD defaultSize)
		{
			this.CopyFrom(minSize, maxSize, defaultSize);
		}

		public MinMax(double minSize, double maxSize, double defaultSize)
		{
			this.CopyFrom(minSize, maxSize, defaultSize);
		}

		public MinMax(SizeD size)
		{
			this.CopyFrom(size, size, size);
		}

		/// <summary>
		/// Uses one size for the minimum, maximum and default, so both axes read as fixed unless
		/// Limits.IsSizeInvalid rejects a value.
		/// </summary>
		public MinMax(double width, double height)
		{
			this.CopyFrom(new SizeD(width, height));
		}

		public MinMax(double minWidth, double minHeight, double maxWidth, double maxHeight, double defaultWidth, double defaultHeight)
		{
			this.CopyFrom(minWidth, minHeight, maxWidth, maxHeight, defaultWidth, defaultHeight);
		}

		/// <summary>
		/// Same result as CopyFrom(size): all six numbers equal size.
		/// </summary>
		public MinMax(double size)
		{
			SizeD a = new SizeD(size, size);
			this.MinSize = a;
			this.MaxSize = a;
			this.DefaultSize = a;
		}

		/// <summary>
		/// Allocates a new MinMax each time, so later changes to the result do not reach the
		/// struct.
		/// </summary>
		public static implicit operator MinMax(MinMax.Struct minmax)
		{
			return new MinMax(minmax);
		}

		public override bool Equals(object o)
		{
			// Delegates to the == operator below; a non-MinMax argument becomes null through as
			// and so compares unequal to this instance.
			return this == (o as MinMax);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Two instances are equal when both are null, when they are the same object, or when all
		/// three sizes match. Matching uses SizeD == on doubles, so an instance holding a NaN
		/// component equals only itself by reference, never a separate copy.
		/// </summary>
		public static bool operator ==(MinMax minmax1, MinMax minmax2)
		{
			// The XOR is true when exactly one side is null, which answers false before any field
			// of a null reference is read.
			if (object.ReferenceEquals(minmax1, null) ^ object.ReferenceEquals(minmax2, null))
			{
				return false;
			}
			bool result = object.ReferenceEquals(minmax1, minmax2) || (minmax1.MinSize == minmax2.MinSize && minmax1.MaxSize == minmax2.MaxSize && minmax1.DefaultSize == minmax2.DefaultSize);
			return result;
		}

		public static bool operator !=(MinMax minmax1, MinMax minmax2)
		{
			return !(minmax1 == minmax2);
		}

		/// <summary>
		/// Overlays source onto dest: each of the six numbers in source that Limits.IsSizeValid
		/// accepts replaces the matching number in dest, and the rest of dest stays as it was. dest
		/// itself is changed and returned, so a &amp; b mutates a instead of building a new object.
		/// Example: if only source.MaxSize.Width passes the check, dest changes only its maximum
		/// width.
		/// </summary>
		public static MinMax operator &(MinMax dest, MinMax source)
		{
			// When both references are the same object, every copy would write a value onto
			// itself, so the step is skipped.
			if (!object.ReferenceEquals(dest, source))
			{
				if (Limits.IsSizeValid(source.MinSize.Width))
				{
					dest.MinSize.Width = source.MinSize.Width;
				}
				if (Limits.IsSizeValid(source.MinSize.Height))
				{
					dest.MinSize.Height = source.MinSize.Height;
				}
				if (Limits.IsSizeValid(source.MaxSize.Width))
				{
					dest.MaxSize.Width = source.MaxSize.Width;
				}
				if (Limits.IsSizeValid(source.MaxSize.Height))
				{
					dest.MaxSize.Height = source.MaxSize.Height;
				}
				if (Limits.IsSizeValid(source.DefaultSize.Width))
				{
					dest.DefaultSize.Width = source.DefaultSize.Width;
				}
				if (Limits.IsSizeValid(source.DefaultSize.Height))
				{
					dest.DefaultSize.Height = source.DefaultSize.Height;
				}
			}
			return dest;
		}

		/// <summary>
		/// The getter reads the width only when the minimum and maximum widths agree, and returns
		/// NaN otherwise; the setter writes the minimum, maximum and default widths together.
		/// Example: min 50 and max 50 give 50, while min 50 and max 80 give NaN.
		/// </summary>
		public double FixedWidth
		{
			get
			{
				if (this.IsWidthFixed())
				{
					return this.MinSize.Width;
				}
				return double.NaN;
			}
			set
			{
				this.MinSize.Width = value;
				this.MaxSize.Width = value;
				this.DefaultSize.Width = value;
			}
		}

		public double FixedHeight
		{
			get
			{
				if (this.IsHeightFixed())
				{
					return this.MinSize.Height;
				}
				return double.NaN;
			}
			set
			{
				this.MinSize.Height = value;
				this.MaxSize.Height = value;
				this.DefaultSize.Height = value;
			}
		}

		/// <summary>
		/// Casts each axis to float; a NaN from an axis that is not fixed stays NaN in the SizeF.
		/// </summary>
		public SizeF FixedSizeF
		{
			get
			{
				return new SizeF((float)this.FixedWidth, (float)this.FixedHeight);
			}
			set
			{
				this.FixedWidth = value.Width;
				this.FixedHeight = value.Height;
			}
		}

		/// <summary>
		/// Same get and set as FixedSize below; both build the SizeD from FixedWidth and
		/// FixedHeight.
		/// </summary>
		public SizeD FixedSizeD
		{
			get
			{
				return new SizeD(this.FixedWidth, this.FixedHeight);
			}
			set
			{
				this.FixedWidth = value.Width;
				this.FixedHeight = value.Height;
			}
		}

		public SizeD FixedSize
		{
			get
			{
				return new SizeD(this.FixedWidth, this.FixedHeight);
			}
			set
			{
				this.FixedWidth = value.Width;
				this.FixedHeight = value.Height;
			}
		}

		/// <summary>
		/// Follows the ShouldSerialize/Reset naming pattern that component-model serialization
		/// finds by reflection; FixedSize is written when at least one axis is fixed.
		/// </summary>
		private bool ShouldSerializeFixedSize()
		{
			return this.IsWidthFixed() || this.IsHeightFixed();
		}

		/// <summary>
		/// Sets all six numbers to NaN through CopyFrom(double), not only the fixed ones. This
		/// differs from Clear, which sets them to zero.
		/// </summary>
		public void ResetFixedSize()
		{
			this.CopyFrom(double.NaN);
		}

		public override string ToString()
		{
			// Invariant culture keeps the decimal point fixed, and F with no precision gives two
			// decimals. Example: a minimum of (10, 20) prints as m=10.00/20.00, followed by the
			// maximum after M and the default after D.
			string result = string.Format(CultureInfo.InvariantCulture, "(m={0:F}/{1:F}, M={2:F}/{3:F}, D={4:F}/{5:F})", new object[]
			{
				this.MinSize.Width,
				this.MinSize.Height,
				this.MaxSize.Width,
				this.MaxSize.Height,
				this.DefaultSize.Width,
				this.DefaultSize.Height
			});
			return result;
		}

		/// <summary>
		/// double.IsInfinity is true for both positive and negative infinity, and only the maximum
		/// width is checked.
		/// </summary>
		public bool IsWidthInfinite()
		{
			return double.IsInfinity(this.MaxSize.Width);
		}

		public bool IsHeightInfinite()
		{
			return double.IsInfinity(this.MaxSize.Height);
		}

		/// <summary>
		/// The width counts as fixed when Limits.IsSizeInvalid does not flag the minimum and the
		/// maximum equals it exactly; a NaN maximum never compares equal, so it never reads as
		/// fixed.
		/// </summary>
		public bool IsWidthFixed()
		{
			return !Limits.IsSizeInvalid(this.MinSize.Width) && this.MinSize.Width == this.MaxSize.Width;
		}

		public bool IsHeightFixed()
		{
			return !Limits.IsSizeInvalid(this.MinSize.Height) && this.MinSize.Height == this.MaxSize.Height;
		}

		/// <summary>
		/// The width counts as variable when either bound fails Limits.IsSizeValid or the two
		/// bounds differ, e.g. min 50 and max 80.
		/// </summary>
		public bool IsWidthVariable()
		{
			return !Limits.IsSizeValid(this.MinSize.Width) || !Limits.IsSizeValid(this.MaxSize.Width) || this.MinSize.Width != this.MaxSize.Width;
		}

		public bool IsHeightVariable()
		{
			return !Limits.IsSizeValid(this.MinSize.Height) || !Limits.IsSizeValid(this.MaxSize.Height) || this.MinSize.Height != this.MaxSize.Height;
		}

		/// <summary>
		/// Starts from true and ANDs in each axis named in the flags, so an Axis value with neither
		/// Horizontal nor Vertical set yields true.
		/// </summary>
		public bool IsFixed(Axis axes)
		{
			bool result = true;
			if ((axes & Axis.Horizontal) != 0)
			{
				result = result && this.IsWidthFixed();
			}
			if ((axes & Axis.Vertical) != 0)
			{
				result = result && this.IsHeightFixed();
			}
			return result;
		}

		public bool IsFixed()
		{
			bool result = this.IsWidthFixed() && this.IsHeightFixed();
			return result;
		}

		/// <summary>
		/// Same flag handling as IsFixed(Axis); when both axes are named, both must be variable.
		/// </summary>
		public bool IsVariable(Axis axes)
		{
			bool result = true;
			if ((axes & Axis.Horizontal) != 0)
			{
				result = result && this.IsWidthVariable();
			}
			if ((axes & Axis.Vertical) != 0)
			{
				result = result && this.IsHeightVariable();
			}
			return result;
		}

		public bool IsVariable()
		{
			bool result = this.IsWidthVariable() && this.IsHeightVariable();
			return result;
		}

		/// <summary>
		/// Resets every component to zero through SizeD.Empty, which IsClear then reports. NaN
		/// components left by Mask or ResetFixedSize do not count as clear.
		/// </summary>
		public void Clear()
		{
			this.MinSize = SizeD.Empty;
			this.DefaultSize = SizeD.Empty;
			this.MaxSize = SizeD.Empty;
		}

		public bool IsClear()
		{
			return this.MinSize.Equals(SizeD.Empty) && this.MaxSize.Equals(SizeD.Empty) && this.DefaultSize.Equals(SizeD.Empty);
		}

		object ICloneable.Clone()
		{
			// The fields are SizeD structs, so the memberwise copy holds its own values, and later
			// edits on either instance do not affect the other.
			return base.MemberwiseClone();
		}

		public MinMax Clone()
		{
			ICloneable cloneable = this;
			return (MinMax)cloneable.Clone();
		}

		/// <summary>
		/// The != test uses the value-comparing operator, so the copy is skipped both for the same
		/// object and when the contents already match; in neither case would copying change
		/// anything.
		/// </summary>
		public MinMax CopyFrom(MinMax minmax)
		{
			if (minmax != this)
			{
				this.MinSize = minmax.MinSize;
				this.MaxSize = minmax.MaxSize;
				this.DefaultSize = minmax.DefaultSize;
			}
			return this;
		}

		public MinMax CopyFrom(MinMax.Struct minmax)
		{
			this.MinSize = minmax.MinSize;
			this.MaxSize = minmax.MaxSize;
			this.DefaultSize = minmax.DefaultSize;
			return this;
		}

		public MinMax CopyFrom(SizeD size)
		{
			this.MinSize = size;
			this.MaxSize = size;
			this.DefaultSize = size;
			return this;
		}

		public MinMax CopyFrom(SizeD minSize, SizeD maxSize, SizeD defaultSize)
		{
			this.MinSize = minSize;
			this.MaxSize = maxSize;
			this.DefaultSize = defaultSize;
			return this;
		}

		/// <summary>
		/// Each argument fills both the width and the height of its size. Example: (10, 100, 50)
		/// gives min (10, 10), max (100, 100) and default (50, 50).
		/// </summary>
		public MinMax CopyFrom(double minSize, double maxSize, double defaultSize)
		{
			this.MinSize.Width = minSize;
			this.MinSize.Height = minSize;
			this.MaxSize.Width = maxSize;
			this.MaxSize.Height = maxSize;
			this.DefaultSize.Width = defaultSize;
			this.DefaultSize.Height = defaultSize;
			return this;
		}

		public MinMax CopyFrom(double avalue)
		{
			return this.CopyFrom(avalue, avalue, avalue);
		}

		public MinMax CopyFrom(double minWidth, double minHeight, double maxWidth, double maxHeight, double defaultWidth, double defaultHeight)
		{
			this.MinSize.Width = minWidth;
			this.MinSize.Height = minHeight;
			this.MaxSize.Width = maxWidth;
			this.MaxSize.Height = maxHeight;
			this.DefaultSize.Width = defaultWidth;
			this.DefaultSize.Height = defaultHeight;
			return this;
		}

		/// <summary>
		/// Copies only the widths of the minimum, maximum and default; the heights stay as they
		/// were.
		/// </summary>
		public MinMax CopyWidthFrom(MinMax minmax)
		{
			if (minmax != this)
			{
				this.MinSize.Width = minmax.MinSize.Width;
				this.MaxSize.Width = minmax.MaxSize.Width;
				this.DefaultSize.Width = minmax.DefaultSize.Width;
			}
			return this;
		}

		public MinMax CopyHeightFrom(MinMax minmax)
		{
			if (minmax != this)
			{
				this.MinSize.Height = minmax.MinSize.Height;
				this.MaxSize.Height = minmax.MaxSize.Height;
				this.DefaultSize.Height = minmax.DefaultSize.Height;
			}
			return this;
		}

		/// <summary>
		/// Adds component by component, in place. Under IEEE doubles an infinite maximum stays
		/// infinite after adding a finite number, and any NaN operand makes that component NaN.
		/// </summary>
		public MinMax Add(MinMax minmax)
		{
			this.MinSize.Width += minmax.MinSize.Width;
			this.MinSize.Height += minmax.MinSize.Height;
			this.MaxSize.Width += minmax.MaxSize.Width;
			this.MaxSize.Height += minmax.MaxSize.Height;
			this.DefaultSize.Width += minmax.DefaultSize.Width;
			this.DefaultSize.Height += minmax.DefaultSize.Height;
			return this;
		}

		public MinMax Add(SizeD size)
		{
			this.MinSize.Width += size.Width;
			this.MinSize.Height += size.Height;
			this.MaxSize.Width += size.Width;
			this.MaxSize.Height += size.Height;
			this.DefaultSize.Width += size.Width;
			this.DefaultSize.Height += size.Height;
			return this;
		}

		public MinMax Add(double width, double height)
		{
			return this.Add(new SizeD(width, height));
		}

		public MinMax Add(double minWidth, double minHeight, double maxWidth, double maxHeight, double defaultWidth, double defaultHeight)
		{
			this.MinSize.Width += minWidth;
			this.MinSize.Height += minHeight;
			this.MaxSize.Width += maxWidth;
			this.MaxSize.Height += maxHeight;
			this.DefaultSize.Width += defaultWidth;
			this.DefaultSize.Height += defaultHeight;
			return this;
		}

		/// <summary>
		/// Copies a first so that neither operand changes, unlike Add.
		/// </summary>
		public static MinMax operator +(MinMax a, MinMax b)
		{
			MinMax result = new MinMax(a);
			return result.Add(b);
		}

		/// <summary>
		/// First raises each maximum up to the minimum, then clamps the default into the range, so
		/// the default always has a consistent upper bound. Example: min 100, max 80 and default
		/// 120 give max 100, then default 100. Comparisons with NaN are false, so NaN components
		/// are left as they are.
		/// </summary>
		public void ValidateIntegrity()
		{
			if (this.MinSize.Width > this.MaxSize.Width)
			{
				this.MaxSize.Width = this.MinSize.Width;
			}
			if (this.MinSize.Height > this.MaxSize.Height)
			{
				this.MaxSize.Height = this.MinSize.Height;
			}
			if (this.DefaultSize.Width < this.MinSize.Width)
			{
				this.DefaultSize.Width = this.MinSize.Width;
			}
			if (this.DefaultSize.Height < this.MinSize.Height)
			{
				this.DefaultSize.Height = this.MinSize.Height;
			}
			if (this.DefaultSize.Width > this.MaxSize.Width)
			{
				this.DefaultSize.Width = this.MaxSize.Width;
			}
			if (this.DefaultSize.Height > this.MaxSize.Height)
			{
				this.DefaultSize.Height = this.MaxSize.Height;
			}
		}

		/// <summary>
		/// Fills each component that Limits.IsSizeInvalid flags with the same component of
		/// replacementValues and keeps the others.
		/// </summary>
		public void ReplaceInvalidData(MinMax replacementValues)
		{
			if (Limits.IsSizeInvalid(this.MinSize.Width))
			{
				this.MinSize.Width = replacementValues.MinSize.Width;
			}
			if (Limits.IsSizeInvalid(this.MinSize.Height))
			{
				this.MinSize.Height = replacementValues.MinSize.Height;
			}
			if (Limits.IsSizeInvalid(this.MaxSize.Width))
			{
				this.MaxSize.Width = replacementValues.MaxSize.Width;
			}
			if (Limits.IsSizeInvalid(this.MaxSize.Height))
			{
				this.MaxSize.Height = replacementValues.MaxSize.Height;
			}
			if (Limits.IsSizeInvalid(this.DefaultSize.Width))
			{
				this.DefaultSize.Width = replacementValues.DefaultSize.Width;
			}
			if (Limits.IsSizeInvalid(this.DefaultSize.Height))
			{
				this.DefaultSize.Height = replacementValues.DefaultSize.Height;
			}
		}

		/// <summary>
		/// Applies the same rule to a single SizeD. The parameter is a copy, so the result is
		/// returned rather than written back.
		/// </summary>
		public static SizeD ReplaceInvalidData(SizeD size, SizeD replacementValues)
		{
			SizeD result = size;
			if (Limits.IsSizeInvalid(result.Width))
			{
				result.Width = replacementValues.Width;
			}
			if (Limits.IsSizeInvalid(result.Height))
			{
				result.Height = replacementValues.Height;
			}
			return result;
		}

		/// <summary>
		/// neededSpace is the minimum minus the area, and the object fits only when both parts are
		/// zero or negative. Example: a minimum of (120, 40) in an area of (100, 50) gives (20,
		/// -10), so it does not fit and needs 20 more width. A NaN minimum compares false and never
		/// fits.
		/// </summary>
		public bool FitsIn(SizeD area, out SizeD neededSpace)
		{
			neededSpace = this.MinSize - area;
			bool result = neededSpace.Width <= 0.0 && neededSpace.Height <= 0.0;
			return result;
		}

		public bool DoesFit(MinMax constraints)
		{
			SizeD neededSpace;
			return this.DoesFit(constraints, out neededSpace);
		}

		/// <summary>
		/// Uses the maximum of constraints as the space available: a NaN maximum means no limit and
		/// becomes positive infinity, and a negative maximum counts as zero. Example: min (30, 10)
		/// against max (NaN, 5) gives available (infinity, 5) and needed (-infinity, 5), so the
		/// object does not fit vertically.
		/// </summary>
		public bool DoesFit(MinMax constraints, out SizeD neededSpace)
		{
			// ReplaceValue matches with double.Equals, which treats NaN as equal to NaN (unlike
			// ==), so a NaN maximum is found.
			SizeD available = ReplaceValue(constraints.MaxSize, double.NaN, double.PositiveInfinity);
			if (available.Width < 0.0)
			{
				available.Width = 0.0;
			}
			if (available.Height < 0.0)
			{
				available.Height = 0.0;
			}
			neededSpace = this.MinSize - available;
			bool result = neededSpace.Width <= 0.0 && neededSpace.Height <= 0.0;
			return result;
		}

		/// <summary>
		/// On each axis where the minimum overflows, sets this minimum to the raw maximum of
		/// constraints. It returns the overflow measured before that change. Only MinSize changes;
		/// the maximum and default are left to the caller.
		/// </summary>
		public SizeD ForceFit(MinMax constraints)
		{
			SizeD neededSpace;
			this.DoesFit(constraints, out neededSpace);
			if (neededSpace.Width > 0.0)
			{
				this.MinSize.Width = constraints.MaxSize.Width;
			}
			if (neededSpace.Height > 0.0)
			{
				this.MinSize.Height = constraints.MaxSize.Height;
			}
			return neededSpace;
		}

		/// <summary>
		/// Works like ForceFit above, but axes not named in the flags are left alone and report
		/// zero needed space.
		/// </summary>
		public SizeD ForceFit(MinMax constraints, Axis axes)
		{
			SizeD neededSpace;
			this.DoesFit(constraints, out neededSpace);
			if ((axes & Axis.Horizontal) != 0)
			{
				if (neededSpace.Width > 0.0)
				{
					this.MinSize.Width = constraints.MaxSize.Width;
				}
			}
			else
			{
				neededSpace.Width = 0.0;
			}
			if ((axes & Axis.Vertical) != 0)
			{
				if (neededSpace.Height > 0.0)
				{
					this.MinSize.Height = constraints.MaxSize.Height;
				}
			}
			else
			{
				neededSpace.Height = 0.0;
			}
			return neededSpace;
		}

		/// <summary>
		/// Builds a uniform MinMax so every matching component takes newValue. Example:
		/// ReplaceValue(double.NaN, 0) turns every NaN into zero.
		/// </summary>
		public void ReplaceValue(double value, double newValue)
		{
			MinMax replacement = new MinMax(newValue);
			this.ReplaceValue(value, replacement);
		}

		/// <summary>
		/// Replaces each component equal to value with the same component of newValue. The match
		/// uses double.Equals, so NaN can be targeted.
		/// </summary>
		public void ReplaceValue(double value, MinMax newValue)
		{
			if (this.MinSize.Width.Equals(value))
			{
				this.MinSize.Width = newValue.MinSize.Width;
			}
			if (this.MinSize.Height.Equals(value))
			{
				this.MinSize.Height = newValue.MinSize.Height;
			}
			if (this.MaxSize.Width.Equals(value))
			{
				this.MaxSize.Width = newValue.MaxSize.Width;
			}
			if (this.MaxSize.Height.Equals(value))
			{
				this.MaxSize.Height = newValue.MaxSize.Height;
			}
			if (this.DefaultSize.Width.Equals(value))
			{
				this.DefaultSize.Width = newValue.DefaultSize.Width;
			}
			if (this.DefaultSize.Height.Equals(value))
			{
				this.DefaultSize.Height = newValue.DefaultSize.Height;
			}
		}

		public static SizeD ReplaceValue(SizeD size, double value, double newValue)
		{
			SizeD replacement = new SizeD(newValue, newValue);
			return ReplaceValue(size, value, replacement);
		}

		public static SizeD ReplaceValue(SizeD size, double value, SizeD newValue)
		{
			SizeD result = size;
			if (size.Width.Equals(value))
			{
				result.Width = newValue.Width;
			}
			if (size.Height.Equals(value))
			{
				result.Height = newValue.Height;
			}
			return result;
		}

		/// <summary>
		/// Marks components as unset by writing NaN, and the flags combine. MinSize clears both
		/// axes of the minimum and AllWidth clears the width of all three sizes, so MinSize |
		/// AllHeight clears the minimum width and every height. None changes nothing.
		/// </summary>
		public void Mask(MinMax.Components components)
		{
			if ((components & MinMax.Components.MinSize) != 0)
			{
				this.MinSize.Width = double.NaN;
				this.MinSize.Height = double.NaN;
			}
			if ((components & MinMax.Components.MaxSize) != 0)
			{
				this.MaxSize.Width = double.NaN;
				this.MaxSize.Height = double.NaN;
			}
			if ((components & MinMax.Components.DefaultSize) != 0)
			{
				this.DefaultSize.Width = double.NaN;
				this.DefaultSize.Height = double.NaN;
			}
			if ((components & MinMax.Components.AllWidth) != 0)
			{
				this.MinSize.Width = double.NaN;
				this.MaxSize.Width = double.NaN;
				this.DefaultSize.Width = double.NaN;
			}
			if ((components & MinMax.Components.AllHeight) != 0)
			{
				this.MinSize.Height = double.NaN;
				this.MaxSize.Height = double.NaN;
				this.DefaultSize.Height = double.NaN;
			}
		}

		/// <summary>
		/// Same effect as Mask with AllWidth and/or AllHeight for the named axes.
		/// </summary>
		public void Mask(Axis axis)
		{
			if ((axis & Axis.Horizontal) != 0)
			{
				this.MinSize.Width = double.NaN;
				this.MaxSize.Width = double.NaN;
				this.DefaultSize.Width = double.NaN;
			}
			if ((axis & Axis.Vertical) != 0)
			{
				this.MinSize.Height = double.NaN;
				this.MaxSize.Height = double.NaN;
				this.DefaultSize.Height = double.NaN;
			}
		}

		/// <summary>
		/// Value-type twin of MinMax with the same three fields; it becomes a new MinMax through
		/// the implicit operator or ToMinMax.
		/// </summary>
		public struct Struct
		{
			/// <summary>
			/// Never assigned, so it holds zero sizes, matching a cleared MinMax.
			/// </summary>
			public static Struct Empty;

			public SizeD MinSize;

			public SizeD MaxSize;

			public SizeD DefaultSize;

			public Struct(SizeD size)
			{
				this.MaxSize = size;
				this.MinSize = size;
				this.DefaultSize = size;
			}

			public Struct(SizeD minSize, SizeD maxSize, SizeD defaultSize)
			{
				this.MinSize = minSize;
				this.MaxSize = maxSize;
				this.DefaultSize = defaultSize;
			}

			public Struct(double size)
			{
				SizeD a = new SizeD(size, size);
				this.MaxSize = a;
				this.MinSize = a;
				this.DefaultSize = a;
			}

            public MinMax ToMinMax()
            {
                return new MinMax(this);
            }
		}

		/// <summary>
		/// Flag values for Mask. All is 24, the sum of AllWidth and AllHeight, which together clear
		/// every component.
		/// </summary>
		[Flags]
		public enum Components
		{
			MinSize = 1,
			MaxSize = 2,
			DefaultSize = 4,
			AllWidth = 8,
			AllHeight = 16,
			All = 24,
			None = 0
		}
    }
}
