// Stand-in for Xceed.UI (component library), written from its callers in 005 and 007:
// the Margins padding value (RowCreatorExpression) and the UIStyle choice of grids and buttons.
using System;

namespace Xceed.UI
{
	public enum UIStyle
	{
		WindowsClassic,
		WindowsXP,
		VS2005
	}

	public struct Margins
	{
		public static readonly Margins Empty = new Margins(0, 0, 0, 0);

		private int _left;
		private int _right;
		private int _top;
		private int _bottom;

		public Margins(int left, int right, int top, int bottom)
		{
			_left = left;
			_right = right;
			_top = top;
			_bottom = bottom;
		}

		public int Left { get { return _left; } }
		public int Right { get { return _right; } }
		public int Top { get { return _top; } }
		public int Bottom { get { return _bottom; } }

		public bool IsEmpty
		{
			get { return _left == 0 && _right == 0 && _top == 0 && _bottom == 0; }
		}
	}
}
