/*
 * Stores a point as two doubles and converts to and from the System.Drawing point and size types.
 * Conversions to float and int types narrow the values, and the int ones truncate. Adding or
 * subtracting a SizeD offsets the point, and equality compares both coordinates exactly.
 */
using System.Drawing;
using System.Globalization;

namespace Xceed.Reporting.Paper
{
	internal struct PointD
	{
		/// <summary>
		/// Never assigned, so it is (0, 0), the value IsEmpty tests for.
		/// </summary>
		public static readonly PointD Empty;

		public double X;

		public double Y;

        public PointD(PointD point) : this(point.X, point.Y)
        {
        }

        public PointD(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Chains to the float constructor, which widens each coordinate to double.
        /// </summary>
        public PointD(PointF point) : this(point.X, point.Y)
        {
        }

        public PointD(float x, float y)
		{
			this.X = (double)x;
            this.Y = (double)y;
		}

		public PointD(Point point) : this(point.X, point.Y)
		{
		}

		public PointD(int x, int y)
		{
            this.X = (double)x;
            this.Y = (double)y;
        }

		/// <summary>
		/// A size's Width and Height become X and Y; ToSizeD maps them back the same way.
		/// </summary>
		public PointD(SizeD size) : this(size.Width, size.Height)
        {
        }

		public PointD(SizeF size) : this(size.Width, size.Height)
		{
		}

		public PointD(Size size) : this(size.Width, size.Height)
		{
		}

		public static implicit operator PointD(PointF point)
		{
			return new PointD(point.X, point.Y);
		}

		public static implicit operator PointF(PointD point)
		{
			return point.ToPointF();
		}

		public static implicit operator PointD(Point point)
		{
			return new PointD(point.X, point.Y);
		}

		/// <summary>
		/// This implicit conversion loses data: the cast drops the fraction toward zero, so (2.7,
		/// -2.7) becomes (2, -2).
		/// </summary>
		public static implicit operator Point(PointD point)
		{
			return point.ToPoint();
		}

        public SizeD ToSizeD()
        {
			SizeD result = new SizeD(this.X, this.Y);
			return result;
        }

		public SizeF ToSizeF()
		{
			SizeF result = new SizeF((float)this.X, (float)this.Y);
			return result;
		}

		public Size ToSize()
		{
			Size result = new Size((int)this.X, (int)this.Y);
			return result;
		}

		public PointF ToPointF()
		{
			PointF result = new PointF((float)this.X, (float)this.Y);
			return result;
		}

		public Point ToPoint()
		{
			Point result = new Point((int)this.X, (int)this.Y);
			return result;
		}

		public static PointD operator +(PointD point1, SizeD size)
		{
			PointD result = new PointD(point1.X + size.Width, point1.Y + size.Height);
			return result;
        }

        public static PointD operator -(PointD point1, SizeD size)
		{
			PointD result = new PointD(point1.X - size.Width, point1.Y - size.Height);
			return result;
        }

		/// <summary>
		/// Exact double comparison, so a point with a NaN coordinate is unequal even to itself.
		/// </summary>
		public static bool operator ==(PointD point1, PointD point2)
		{
			bool result = point1.X == point2.X && point1.Y == point2.Y;
			return result;
        }

		public static bool operator !=(PointD point1, PointD point2)
		{
			bool result = point1.X != point2.X || point1.Y != point2.Y;
			return result;
		}

		public override bool Equals(object obj)
		{
			if (obj is PointD)
			{
				PointD point = (PointD)obj;
				return point.X == this.X && point.Y == this.Y;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public bool IsEmpty()
		{
			bool result = this.X == 0.0 && this.Y == 0.0;
			return result;
        }

		public override string ToString()
		{
			string result = string.Format(CultureInfo.InvariantCulture, "(X={0:F}, Y={1:F})", new object[]
			{
				this.X,
				this.Y
			});
			return result;
        }
	}
}
