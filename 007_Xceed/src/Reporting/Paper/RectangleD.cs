/*
 * Stores a rectangle as a position and a size in doubles. It can be built from points, sizes or
 * System.Drawing rectangles and converted back with narrowing casts. Offset moves it in place,
 * Union returns the bounding box of two rectangles, and Left, Right, Top and Bottom derive the
 * edges from position plus size.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Xceed.Reporting.Paper
{
	internal struct RectangleD
	{
		/// <summary>
		/// Never assigned, so it is all zeros, which is what IsEmpty checks.
		/// </summary>
		public static readonly RectangleD Empty;

		public double X;

		public double Y;

        public double Width;

        public double Height;

        public RectangleD(RectangleD rectangle) : this(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height)
        {
        }

        public RectangleD(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public RectangleD(PointD location, SizeD size) : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        /// <summary>
        /// Width and height are to minus from, with no normalizing, so from (10, 5) to (4, 8) gives
        /// width -6 and height 3.
        /// </summary>
        public RectangleD(PointD from, PointD to) : this(from.X, from.Y, to.X - from.X, to.Y - from.Y)
        {
        }

        /// <summary>
        /// The subtraction runs in float before widening, so the size carries only float precision.
        /// </summary>
        public RectangleD(PointF from, PointF to) : this((double)from.X, (double)from.Y, (double)(to.X - from.X), (double)(to.Y - from.Y))
        {
        }

        public RectangleD(RectangleF rectangle) : this((double)rectangle.X, (double)rectangle.Y, (double)rectangle.Width, (double)rectangle.Height)
        {
        }

        public RectangleD(float x, float y, float width, float height)
		{
            this.X = (double)x;
            this.Y = (double)y;
            this.Width = (double)width;
            this.Height = (double)height;
        }

		public RectangleD(Rectangle rectangle) : this(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height)
		{
		}

		public RectangleD(int x, int y, int width, int height)
        {
            this.X = (double)x;
            this.Y = (double)y;
            this.Width = (double)width;
            this.Height = (double)height;
        }

		public RectangleD(PointF point, SizeF size) : this((double)point.X, (double)point.Y, (double)size.Width, (double)size.Height)
		{
		}

		public RectangleD(Point point, Size size) : this(point.X, point.Y, size.Width, size.Height)
		{
		}

		public static implicit operator RectangleD(RectangleF rectangle)
		{
			return new RectangleD(rectangle);
        }

		public static implicit operator RectangleF(RectangleD rectangle)
		{
			return rectangle.ToRectangleF();
		}

		public static implicit operator RectangleD(Rectangle rectangle)
		{
			return new RectangleD(rectangle);
        }

		public static implicit operator Rectangle(RectangleD rectangle)
		{
			return rectangle.ToRectangle();
		}

        public RectangleF ToRectangleF()
		{
			RectangleF result = new RectangleF((float)this.X, (float)this.Y, (float)this.Width, (float)this.Height);
			return result;
		}

		/// <summary>
		/// Each field is truncated on its own, so edges can shift. Example: X 1.6 and Width 1.6
		/// give Right 3.2, but the Rectangle has X 1, Width 1 and a right edge of 2.
		/// </summary>
		public Rectangle ToRectangle()
		{
			Rectangle result = new Rectangle((int)this.X, (int)this.Y, (int)this.Width, (int)this.Height);
			return result;
		}

		public static bool operator ==(RectangleD r1, RectangleD r2)
		{
			bool result = r1.X == r2.X && r1.Y == r2.Y && r1.Width == r2.Width && r1.Height == r2.Height;
			return result;
		}

        public static bool operator !=(RectangleD r1, RectangleD r2)
		{
			bool result = r1.X != r2.X || r1.Y != r2.Y || r1.Width != r2.Width || r1.Height != r2.Height;
			return result;
		}

		public override bool Equals(object obj)
		{
			if (obj is RectangleD)
			{
				var rectangle = (RectangleD)obj;
				return rectangle == this;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// True only for the all-zero rectangle; a zero-size rectangle at any other position is not
		/// empty.
		/// </summary>
		public bool IsEmpty()
		{
			bool result = this.X == 0.0 && this.Y == 0.0 && this.Width == 0.0 && this.Height == 0.0;
			return result;
        }

        public override string ToString()
		{
			string result = string.Format(CultureInfo.InvariantCulture, "(XY={0:F}/{1:F}, W={2:F}, H={3:F})", new object[]
			{
				this.X,
				this.Y,
				this.Width,
				this.Height
			});
			return result;
		}

		/// <summary>
		/// Mutates this struct, so when it is called on a copy, such as a value read from a
		/// property, the change is lost.
		/// </summary>
		public void Offset(PointD position)
		{
			this.X += position.X;
			this.Y += position.Y;
		}

		public void Offset(double x, double y)
		{
			this.X += x;
			this.Y += y;
		}

		/// <summary>
		/// Takes the smallest left and top and the largest right and bottom. Example: (0, 0, 10,
		/// 10) and (5, -5, 10, 10) give (0, -5, 15, 15). An Empty rectangle is not skipped and
		/// stretches the box to include (0, 0).
		/// </summary>
		public static RectangleD Union(RectangleD a, RectangleD b)
		{
			double x = Math.Min(a.X, b.X);
			double num = Math.Max(a.X + a.Width, b.X + b.Width);
			double y = Math.Min(a.Y, b.Y);
			double num2 = Math.Max(a.Y + a.Height, b.Y + b.Height);
			return new RectangleD(x, y, num - x, num2 - y);
		}

		public PointD Location
		{
			get
			{
				return new PointD(this.X, this.Y);
			}
			set
			{
				this.X = value.X;
				this.Y = value.Y;
			}
		}

		public SizeD Size
		{
			get
			{
				return new SizeD(this.Width, this.Height);
			}
			set
			{
				this.Width = value.Width;
				this.Height = value.Height;
			}
		}

		public double Left
		{
			get
			{
				return this.X;
			}
		}

		/// <summary>
		/// Computed on each read, so it follows any change to X or Width; Bottom does the same with
		/// Y and Height.
		/// </summary>
		public double Right
		{
			get
			{
				return this.X + this.Width;
			}
		}

		public double Top
		{
			get
			{
				return this.Y;
			}
		}

		public double Bottom
		{
			get
			{
				return this.Y + this.Height;
			}
		}
	}
}
