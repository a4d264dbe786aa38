// Stand-in for the Xceed.Grid component library (no registry serves it): cell viewer managers, which
// turn a cell's value into its display text and draw it, written from the project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Reporting;
using Xceed.UI;

namespace Xceed.Grid.Viewers
{
	public enum ImageArea
	{
		None,
		OverText,
		LeftOfText,
		RightOfText
	}

	/// <summary>Where a viewer's image goes; the values other than Auto are those of ContentAlignment.</summary>
	public enum ViewerImageAlignment
	{
		Auto = 0
	}

	/// <summary>Shows a value as its text, with the value's image beside it when the value is an image.</summary>
	public class CellViewerManager
	{
		internal static readonly CellViewerManager DefaultViewer = new TextViewer();

		private ViewerImageAlignment _imageAlignment = ViewerImageAlignment.Auto;
		private ImageArea _imageArea = ImageArea.LeftOfText;
		private Margins _imagePadding = new Margins( 1, 1, 1, 1 );
		private Margins _textPadding = new Margins( 2, 2, 1, 1 );
		private Size _imageSize = Size.Empty;
		private ImageStyle _imageStyle = ImageStyle.Default;
		private bool _preserveImageAspectRatio = true;
		private CellViewerManagerReportStyle _reportStyle;

		public CellViewerManager()
		{
		}

		public Image GetImage( object value )
		{
			return value as Image;
		}

		internal virtual string GetText( object value )
		{
			return ( value is Image ) ? string.Empty : Convert.ToString( value );
		}

		/// <summary>Draws the cell's image and display text within the paddings of the given rectangle.</summary>
		internal virtual void PaintValue( Graphics graphics, Rectangle bounds, Cell cell, Color foreColor )
		{
			Image image = this.GetImage( cell.Value );
			Rectangle text = new Rectangle( bounds.Left + _textPadding.Left, bounds.Top + _textPadding.Top, bounds.Width - _textPadding.Left - _textPadding.Right, bounds.Height - _textPadding.Top - _textPadding.Bottom );
			if( image != null && _imageArea != ImageArea.None )
			{
				Size size = _imageSize.IsEmpty ? image.Size : _imageSize;
				int x = ( _imageArea == ImageArea.RightOfText ) ? bounds.Right - _imagePadding.Right - size.Width : bounds.Left + _imagePadding.Left;
				graphics.DrawImage( image, x, bounds.Top + ( bounds.Height - size.Height ) / 2, size.Width, size.Height );
				if( _imageArea == ImageArea.LeftOfText )
					text.X += size.Width + _imagePadding.Left + _imagePadding.Right;
				if( _imageArea != ImageArea.OverText )
					text.Width -= size.Width + _imagePadding.Left + _imagePadding.Right;
			}
			using( StringFormat format = cell.GetDisplayStringFormat() )
			using( SolidBrush brush = new SolidBrush( foreColor ) )
			{
				format.FormatFlags |= StringFormatFlags.NoWrap;
				graphics.DrawString( cell.GetDisplayText(), cell.Font, brush, text, format );
			}
		}

		public ViewerImageAlignment ImageAlignment
		{
			get { return _imageAlignment; }
			set { _imageAlignment = value; }
		}

		public ImageArea ImageArea
		{
			get { return _imageArea; }
			set { _imageArea = value; }
		}

		public Margins ImagePadding
		{
			get { return _imagePadding; }
			set { _imagePadding = value; }
		}

		public Margins TextPadding
		{
			get { return _textPadding; }
			set { _textPadding = value; }
		}

		/// <summary>The size images are drawn at; empty draws them at their own size.</summary>
		public Size ImageSize
		{
			get { return _imageSize; }
			set { _imageSize = value; }
		}

		public ImageStyle ImageStyle
		{
			get { return _imageStyle; }
			set { _imageStyle = value; }
		}

		public bool PreserveImageAspectRatio
		{
			get { return _preserveImageAspectRatio; }
			set { _preserveImageAspectRatio = value; }
		}

		public bool IsReportStyleDefined
		{
			get { return _reportStyle != null; }
		}

		public CellViewerManagerReportStyle ReportStyle
		{
			get
			{
				if( _reportStyle == null )
					_reportStyle = new CellViewerManagerReportStyle();
				return _reportStyle;
			}
		}
	}

	public class TextViewer : CellViewerManager
	{
		public TextViewer()
		{
		}
	}

	/// <summary>Shows a boolean value as a check box.</summary>
	public class CheckBoxViewer : CellViewerManager
	{
		public CheckBoxViewer()
		{
		}

		internal override string GetText( object value )
		{
			return string.Empty;
		}

		internal override void PaintValue( Graphics graphics, Rectangle bounds, Cell cell, Color foreColor )
		{
			Rectangle box = new Rectangle( bounds.Left + ( bounds.Width - 13 ) / 2, bounds.Top + ( bounds.Height - 13 ) / 2, 13, 13 );
			ControlPaint.DrawCheckBox( graphics, box, true.Equals( cell.Value ) ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat );
		}
	}
}
