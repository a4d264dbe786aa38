/*
 * Stores a width and height as doubles, with conversions to and from System.Drawing sizes and
 * points and with addition and subtraction, including mixed SizeF forms. MinMax subtracts SizeD
 * values to measure missing space, so negative results are normal. Conversions to int types
 * truncate toward zero, and those to float types narrow.
 */
using System.Drawing;
using System.Globalization;

namespace Xceed.Reporting.Paper
{
	internal struct SizeD
	{
		/// <summary>
		/// Never assigned, so it is (0, 0); MinMax uses it as its cleared state.
		/// </summary>
		public static readonly SizeD Empty;

		public double Width;

		public double Height;

        public SizeD(SizeD size) : this(size.Width, size.Height)
        {
        }

		public SizeD(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        public SizeD(SizeF size) : this(size.Width, size.Height)
        {
        }

		public SizeD(float width, float height)
		{
			Width = (double)width;
            Height = (double)height;
		}

        public SizeD(Size size) : this(size.Width, size.Height)
        {
        }

		public SizeD(int width, int height)
        {
            this.Width = (double)width;
            this.Height = (double)height;
        }

		/// <summary>
		/// A point's X and Y map to Width and Height; the implicit point conversions below use the
		/// same mapping in both directions.
		/// </summary>
		public SizeD(PointF point) : this(point.X, point.Y)
		{
		}

		public SizeD(Point point) : this(point.X, point.Y)
		{
		}

		public static implicit operator SizeD(SizeF size)
		{
			return new SizeD(size);
		}

		public static implicit operator SizeF(SizeD size)
		{
			return size.ToSizeF();
        }

        public static implicit operator SizeD(Size size)
		{
			return new SizeD(size);
        }

		/// <summary>
		/// This implicit conversion loses data: the int cast drops the fraction toward zero, so
		/// 99.9 becomes 99.
		/// </summary>
		public static implicit operator Size(SizeD size)
		{
			return size.ToSize();
		}

		public static implicit operator SizeD(PointF point)
		{
			return new SizeD(point.X, point.Y);
        }

		public static implicit operator PointF(SizeD size)
		{
			return size.ToPointF();
        }

		public static implicit operator SizeD(Point point)
		{
			return new SizeD(point.X, point.Y);
		}

		public static implicit operator Point(SizeD size)
		{
			return size.ToPoint();
		}

		public SizeF ToSizeF()
		{
			SizeF result = new SizeF((float)this.Width, (float)this.Height);
			return result;
        }

		public Size ToSize()
		{
			Size result = new Size((int)this.Width, (int)this.Height);
			return result;
        }

		public PointF ToPointF()
		{
			PointF result = new PointF((float)this.Width, (float)this.Height);
			return result;
		}

		public Point ToPoint()
		{
			Point result = new Point((int)this.Width, (int)this.Height);
			return result;
		}

		public static SizeD operator +(SizeD size1, SizeD size2)
		{
			SizeD result = new SizeD(size1.Width + size2.Width, size1.Height + size2.Height);
			return result;
		}

		/// <summary>
		/// The SizeF operand is widened to double before adding, so the result keeps double
		/// precision from then on.
		/// </summary>
		public static SizeD operator +(SizeD size1, SizeF size2)
		{
			SizeD result = new SizeD(size1.Width + (double)size2.Width, size1.Height + (double)size2.Height);
			return result;
        }

        public static SizeD operator +(SizeF size1, SizeD size2)
		{
			SizeD result = new SizeD((double)size1.Width + size2.Width, (double)size1.Height + size2.Height);
			return result;
		}

        /// <summary>
        /// Component-wise with no clamping, so the result can be negative; FitsIn and DoesFit read
        /// a positive component as missing space.
        /// </summary>
        public static SizeD operator -(SizeD size1, SizeD size2)
		{
			SizeD result = new SizeD(size1.Width - size2.Width, size1.Height - size2.Height);
			return result;
        }

		public static SizeD operator -(SizeD size1, SizeF size2)
		{
			SizeD result = new SizeD(size1.Width - (double)size2.Width, size1.Height - (double)size2.Height);
			return result;
        }

        public static SizeD operator -(SizeF size1, SizeD size2)
		{
			SizeD result = new SizeD((double)size1.Width - size2.Width, (double)size1.Height - size2.Height);
			return result;
		}

		/// <summary>
		/// Exact comparison. A NaN component never equals anything, which is why separate MinMax
		/// instances holding NaN never compare equal.
		/// </summary>
		public static bool operator ==(SizeD size1, SizeD size2)
		{
			bool result = size1.Width == size2.Width && size1.Height == size2.Height;
			return result;
        }

		public static bool operator !=(SizeD size1, SizeD size2)
		{
			bool result = size1.Width != size2.Width || size1.Height != size2.Height;
			return result;
		}

		public override bool Equals(object obj)
		{
			if (obj is SizeD)
			{
				var sized = (SizeD)obj;
				return sized.Width == this.Width && sized.Height == this.Height;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// True for zero width and height only; a NaN size is not empty.
		/// </summary>
		public bool IsEmpty()
		{
			bool result = this.Width == 0.0 && this.Height == 0.0;
            return result;
		}

		public override string ToString()
		{
			string result = string.Format(CultureInfo.InvariantCulture, "(W={0:F}, H={1:F})", new object[]
			{
				this.Width,
				this.Height
			});
			return result;
        }
	}
}
