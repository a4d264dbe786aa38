// Stand-in for the Xceed.Grid component library (no registry serves it): enumerations, the cell
// viewer interface, licensing, exceptions and paint arguments, written from the project's callers.
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

// The grid-reporting source (007) reaches the grid's internal members, as it would inside the grid library.
[assembly: InternalsVisibleTo( "Xceed.Grid.Reporting" )]

namespace Xceed.Grid
{
	public enum AutoHeightMode
	{
		UseMinHeight,
		AutoGrow
	}

	public enum AutoWidthMode
	{
	}

	[Flags]
	public enum CellEditorDisplayConditions
	{
		None = 0,
		CellIsCurrent = 16
	}

	public enum HorizontalAlignment
	{
		Default,
		Left,
		Center,
		Right
	}

	public enum VerticalAlignment
	{
		Default,
		Inherit,
		Top,
		Center,
		Middle = Center,
		Bottom
	}

	public enum ImageStyle
	{
		Default,
		Normal,
		Centered,
		Fit,
		Stretch,
		Repeat
	}

	public enum RowLocation
	{
		Body,
		Header,
		Footer,
		Group,
		GroupHeader,
		GroupFooter,
		GroupUnion,
		Fixed,
		FixedFooter,
		ParentOfDataRows
	}

	public enum SortDirection
	{
		None,
		Ascending,
		Descending
	}

	public enum StatFunction
	{
		None
	}

	public enum TitlePosition
	{
		Left,
		Right,
		PreferablyLeft,
		PreferablyRight
	}

	internal enum FeatureID
	{
		UIReport
	}

	/// <summary>Paints a cell's value in place of the grid; the graphics origin is the cell's top-left corner.</summary>
	public interface ICellViewer
	{
		int GetFittedHeight( Cell cell, AutoHeightMode mode );
		int GetFittedWidth( Cell cell );
		bool PaintCellValue( GridPaintEventArgs e, Cell cell );
	}

	public class GridPaintEventArgs : EventArgs
	{
		private Graphics _graphics;

		public GridPaintEventArgs( Graphics graphics )
		{
			_graphics = graphics;
		}

		public Graphics Graphics
		{
			get { return _graphics; }
		}
	}

	/// <summary>Whether a cell draws its grid lines: Empty draws none.</summary>
	public class Borders
	{
		public static readonly Borders Empty = new Borders();
		internal static readonly Borders GridLines = new Borders();

		private Borders()
		{
		}
	}

	/// <summary>Holds the key the program sets; the stand-in checks no key.</summary>
	public static class Licenser
	{
		public static string LicenseKey { get; set; }
	}

	public class GridException : Exception
	{
		public GridException( string message, Exception innerException )
			: base( message, innerException )
		{
		}
	}

	public class GridInternalException : Exception
	{
		public GridInternalException( string message )
			: base( message )
		{
		}
	}
}
