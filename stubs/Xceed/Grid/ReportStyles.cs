// Stand-in for the Xceed.Grid component library (no registry serves it): the report styles and
// report settings that grid elements carry for the grid-reporting source (007). Each setting counts
// as defined only once it has been set; written from 007's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Xml.Serialization;
using Xceed.Grid.Viewers;
using Xceed.UI;

namespace Xceed.Grid.Reporting
{
	public enum ColumnLayout
	{
		Default,
		BestFit
	}

	public enum RowHeightExpansion
	{
		None,
		Apply,
		Limit,
		StaticHeight
	}

	public enum ImageAutoSize
	{
		KeepBoundingBox
	}

	/// <summary>Named settings with their defaults; a setting is defined once set.</summary>
	public class ReportStyleValues
	{
		private Hashtable _values = new Hashtable();

		internal ReportStyleValues()
		{
		}

		internal object Get( string name, object defaultValue )
		{
			return _values.ContainsKey( name ) ? _values[ name ] : defaultValue;
		}

		internal void Set( string name, object value )
		{
			_values[ name ] = value;
		}

		internal bool IsDefined( string name )
		{
			return _values.ContainsKey( name );
		}

		/// <summary>A nested style, made (and so defined) when first asked for.</summary>
		internal T Style<T>( string name ) where T : new()
		{
			if( !_values.ContainsKey( name ) )
				_values[ name ] = new T();
			return ( T )_values[ name ];
		}
	}

	public class GridElementReportStyle : ReportStyleValues
	{
		public GridElementReportStyle()
		{
		}

		[XmlIgnore]
		public Color BackColor { get { return ( Color )this.Get( "BackColor", Color.Empty ); } set { this.Set( "BackColor", value ); } }
		public bool IsBackColorDefined { get { return this.IsDefined( "BackColor" ); } }

		/// <summary>The colour as XML writes it (HTML notation).</summary>
		[XmlElement( "BackColor" )]
		public string XmlBackColor
		{
			get { return this.IsBackColorDefined ? ColorTranslator.ToHtml( this.BackColor ) : null; }
			set
			{
				if( value != null )
					this.BackColor = ColorTranslator.FromHtml( value );
			}
		}

		public bool Visible { get { return ( bool )this.Get( "Visible", true ); } set { this.Set( "Visible", value ); } }
		public bool IsVisibleDefined { get { return this.IsDefined( "Visible" ); } }
	}

	public class VisualGridElementReportStyle : GridElementReportStyle
	{
		public VisualGridElementReportStyle()
		{
		}

		[XmlIgnore]
		public Image BackgroundImage { get { return ( Image )this.Get( "BackgroundImage", null ); } set { this.Set( "BackgroundImage", value ); } }
		public bool IsBackgroundImageDefined { get { return this.IsDefined( "BackgroundImage" ); } }
		public ContentAlignment BackgroundImageAlignment { get { return ( ContentAlignment )this.Get( "BackgroundImageAlignment", ContentAlignment.TopLeft ); } set { this.Set( "BackgroundImageAlignment", value ); } }
		public bool IsBackgroundImageAlignmentDefined { get { return this.IsDefined( "BackgroundImageAlignment" ); } }
		public ImageStyle BackgroundImageStyle { get { return ( ImageStyle )this.Get( "BackgroundImageStyle", ImageStyle.Repeat ); } set { this.Set( "BackgroundImageStyle", value ); } }
		public bool IsBackgroundImageStyleDefined { get { return this.IsDefined( "BackgroundImageStyle" ); } }
	}

	public class ColumnReportStyle : VisualGridElementReportStyle
	{
		public ColumnReportStyle()
		{
		}

		/// <summary>The column's width in the report, in hundredths of an inch.</summary>
		public float Width { get { return ( float )this.Get( "Width", 0f ); } set { this.Set( "Width", value ); } }
		public bool IsWidthDefined { get { return this.IsDefined( "Width" ); } }
	}

	public class RowReportStyle : VisualGridElementReportStyle
	{
		public RowReportStyle()
		{
		}

		public ReportLine TopBorder { get { return this.Style<ReportLine>( "TopBorder" ); } set { this.Set( "TopBorder", value ); } }
		public bool IsTopBorderDefined { get { return this.IsDefined( "TopBorder" ); } }
		public ReportLine BottomBorder { get { return this.Style<ReportLine>( "BottomBorder" ); } set { this.Set( "BottomBorder", value ); } }
		public bool IsBottomBorderDefined { get { return this.IsDefined( "BottomBorder" ); } }
		public int TopMargin { get { return ( int )this.Get( "TopMargin", 0 ); } set { this.Set( "TopMargin", value ); } }
		public bool IsTopMarginDefined { get { return this.IsDefined( "TopMargin" ); } }
		public int BottomMargin { get { return ( int )this.Get( "BottomMargin", 0 ); } set { this.Set( "BottomMargin", value ); } }
		public bool IsBottomMarginDefined { get { return this.IsDefined( "BottomMargin" ); } }
		public bool ClipPartialLine { get { return ( bool )this.Get( "ClipPartialLine", true ); } set { this.Set( "ClipPartialLine", value ); } }
		public bool Indented { get { return ( bool )this.Get( "Indented", true ); } set { this.Set( "Indented", value ); } }
		public bool IsIndentedDefined { get { return this.IsDefined( "Indented" ); } }
		public PageBreak PageBreak { get { return ( PageBreak )this.Get( "PageBreak", PageBreak.None ); } set { this.Set( "PageBreak", value ); } }
		public bool IsPageBreakDefined { get { return this.IsDefined( "PageBreak" ); } }
		public bool RepeatOnEachPage { get { return ( bool )this.Get( "RepeatOnEachPage", false ); } set { this.Set( "RepeatOnEachPage", value ); } }
		public bool IsRepeatOnEachPageDefined { get { return this.IsDefined( "RepeatOnEachPage" ); } }
		public int RowHeight { get { return ( int )this.Get( "RowHeight", 0 ); } set { this.Set( "RowHeight", value ); } }
		public bool IsRowHeightDefined { get { return this.IsDefined( "RowHeight" ); } }
		public RowHeightExpansion RowHeightExpansion { get { return ( RowHeightExpansion )this.Get( "RowHeightExpansion", RowHeightExpansion.Apply ); } set { this.Set( "RowHeightExpansion", value ); } }
		public bool IsRowHeightExpansionDefined { get { return this.IsDefined( "RowHeightExpansion" ); } }
		public int RowHeightExpansionLimit { get { return ( int )this.Get( "RowHeightExpansionLimit", 0 ); } set { this.Set( "RowHeightExpansionLimit", value ); } }
		public bool IsRowHeightExpansionLimitDefined { get { return this.IsDefined( "RowHeightExpansionLimit" ); } }
		public bool VisibleWhenCollapsed { get { return ( bool )this.Get( "VisibleWhenCollapsed", false ); } set { this.Set( "VisibleWhenCollapsed", value ); } }
		public bool IsVisibleWhenCollapsedDefined { get { return this.IsDefined( "VisibleWhenCollapsed" ); } }
		public bool WordWrap { get { return ( bool )this.Get( "WordWrap", true ); } set { this.Set( "WordWrap", value ); } }
	}

	public class SummaryRowReportStyle : RowReportStyle
	{
		public SummaryRowReportStyle()
		{
		}

		public ReportLine StatFieldTopBorder { get { return this.Style<ReportLine>( "StatFieldTopBorder" ); } set { this.Set( "StatFieldTopBorder", value ); } }
		public bool IsStatFieldTopBorderDefined { get { return this.IsDefined( "StatFieldTopBorder" ); } }
		public ReportLine StatFieldBottomBorder { get { return this.Style<ReportLine>( "StatFieldBottomBorder" ); } set { this.Set( "StatFieldBottomBorder", value ); } }
		public bool IsStatFieldBottomBorderDefined { get { return this.IsDefined( "StatFieldBottomBorder" ); } }
	}

	public class GroupReportStyle : GridElementReportStyle
	{
		public GroupReportStyle()
		{
		}

		public ReportLine TopBorder { get { return this.Style<ReportLine>( "TopBorder" ); } set { this.Set( "TopBorder", value ); } }
		public bool IsTopBorderDefined { get { return this.IsDefined( "TopBorder" ); } }
		public ReportLine BottomBorder { get { return this.Style<ReportLine>( "BottomBorder" ); } set { this.Set( "BottomBorder", value ); } }
		public bool IsBottomBorderDefined { get { return this.IsDefined( "BottomBorder" ); } }
		public int TopMargin { get { return ( int )this.Get( "TopMargin", 0 ); } set { this.Set( "TopMargin", value ); } }
		public bool IsTopMarginDefined { get { return this.IsDefined( "TopMargin" ); } }
		public int BottomMargin { get { return ( int )this.Get( "BottomMargin", 0 ); } set { this.Set( "BottomMargin", value ); } }
		public bool IsBottomMarginDefined { get { return this.IsDefined( "BottomMargin" ); } }
		public bool Collapsed { get { return ( bool )this.Get( "Collapsed", false ); } set { this.Set( "Collapsed", value ); } }
		public bool IsCollapsedDefined { get { return this.IsDefined( "Collapsed" ); } }
		public bool KeepTogether { get { return ( bool )this.Get( "KeepTogether", false ); } set { this.Set( "KeepTogether", value ); } }
		public bool IsKeepTogetherDefined { get { return this.IsDefined( "KeepTogether" ); } }
		public PageBreak PageBreak { get { return ( PageBreak )this.Get( "PageBreak", PageBreak.None ); } set { this.Set( "PageBreak", value ); } }
		public bool IsPageBreakDefined { get { return this.IsDefined( "PageBreak" ); } }
		/// <summary>The indent of a group's rows under its header, in hundredths of an inch.</summary>
		public int SideMarginWidth { get { return ( int )this.Get( "SideMarginWidth", 20 ); } set { this.Set( "SideMarginWidth", value ); } }
		public bool IsSideMarginWidthDefined { get { return this.IsDefined( "SideMarginWidth" ); } }
		public RowReportStyle HeaderRow { get { return this.Style<RowReportStyle>( "HeaderRow" ); } set { this.Set( "HeaderRow", value ); } }
		public bool IsHeaderRowDefined { get { return this.IsDefined( "HeaderRow" ); } }
		public RowReportStyle FooterRow { get { return this.Style<RowReportStyle>( "FooterRow" ); } set { this.Set( "FooterRow", value ); } }
		public bool IsFooterRowDefined { get { return this.IsDefined( "FooterRow" ); } }
		public RowReportStyle GroupManagerRow { get { return this.Style<RowReportStyle>( "GroupManagerRow" ); } set { this.Set( "GroupManagerRow", value ); } }
		public bool IsGroupManagerRowDefined { get { return this.IsDefined( "GroupManagerRow" ); } }
	}

	public class GridReportStyle : GroupReportStyle
	{
		private List<RowReportStyle> _dataRows = new List<RowReportStyle>();
		private List<GroupReportStyle> _groupLevels = new List<GroupReportStyle>();

		public GridReportStyle()
		{
		}

		[XmlIgnore]
		public Image BackgroundImage { get { return ( Image )this.Get( "BackgroundImage", null ); } set { this.Set( "BackgroundImage", value ); } }
		public bool IsBackgroundImageDefined { get { return this.IsDefined( "BackgroundImage" ); } }
		public ContentAlignment BackgroundImageAlignment { get { return ( ContentAlignment )this.Get( "BackgroundImageAlignment", ContentAlignment.TopLeft ); } set { this.Set( "BackgroundImageAlignment", value ); } }
		public bool IsBackgroundImageAlignmentDefined { get { return this.IsDefined( "BackgroundImageAlignment" ); } }
		public ImageStyle BackgroundImageStyle { get { return ( ImageStyle )this.Get( "BackgroundImageStyle", ImageStyle.Repeat ); } set { this.Set( "BackgroundImageStyle", value ); } }
		public bool IsBackgroundImageStyleDefined { get { return this.IsDefined( "BackgroundImageStyle" ); } }
		public RowReportStyle ColumnManagerRow { get { return this.Style<RowReportStyle>( "ColumnManagerRow" ); } set { this.Set( "ColumnManagerRow", value ); } }
		public bool IsColumnManagerRowDefined { get { return this.IsDefined( "ColumnManagerRow" ); } }

		/// <summary>Styles the data rows take in turn (the first row the first style, and so on, round).</summary>
		public List<RowReportStyle> DataRows
		{
			get { return _dataRows; }
		}

		public int DataRowCount
		{
			get { return _dataRows.Count; }
		}

		/// <summary>Styles of the groups of each level, top level first.</summary>
		public List<GroupReportStyle> GroupLevels
		{
			get { return _groupLevels; }
		}

		public int GroupLevelCount
		{
			get { return _groupLevels.Count; }
		}
	}

	public class GridControlReportStyle : GridReportStyle
	{
		public GridControlReportStyle()
		{
		}

		public RowReportStyle FixedHeaderRow { get { return this.Style<RowReportStyle>( "FixedHeaderRow" ); } set { this.Set( "FixedHeaderRow", value ); } }
		public bool IsFixedHeaderRowDefined { get { return this.IsDefined( "FixedHeaderRow" ); } }
		public RowReportStyle FixedFooterRow { get { return this.Style<RowReportStyle>( "FixedFooterRow" ); } set { this.Set( "FixedFooterRow", value ); } }
		public bool IsFixedFooterRowDefined { get { return this.IsDefined( "FixedFooterRow" ); } }
		public SummaryRowReportStyle SummaryRow { get { return this.Style<SummaryRowReportStyle>( "SummaryRow" ); } set { this.Set( "SummaryRow", value ); } }
		public bool IsSummaryRowDefined { get { return this.IsDefined( "SummaryRow" ); } }
	}

	public class CellViewerManagerReportStyle : ReportStyleValues
	{
		public CellViewerManagerReportStyle()
		{
		}

		public ViewerImageAlignment ImageAlignment { get { return ( ViewerImageAlignment )this.Get( "ImageAlignment", ViewerImageAlignment.Auto ); } set { this.Set( "ImageAlignment", value ); } }
		public bool IsImageAlignmentDefined { get { return this.IsDefined( "ImageAlignment" ); } }
		public ImageArea ImageArea { get { return ( ImageArea )this.Get( "ImageArea", ImageArea.LeftOfText ); } set { this.Set( "ImageArea", value ); } }
		public bool IsImageAreaDefined { get { return this.IsDefined( "ImageArea" ); } }
		public ImageAutoSize ImageAutoSize { get { return ( ImageAutoSize )this.Get( "ImageAutoSize", ImageAutoSize.KeepBoundingBox ); } set { this.Set( "ImageAutoSize", value ); } }
		public bool IsImageAutoSizeDefined { get { return this.IsDefined( "ImageAutoSize" ); } }
		[XmlIgnore]
		public Margins ImagePadding { get { return ( Margins )this.Get( "ImagePadding", Margins.Empty ); } set { this.Set( "ImagePadding", value ); } }
		public bool IsImagePaddingDefined { get { return this.IsDefined( "ImagePadding" ); } }
		public Size ImageSize { get { return ( Size )this.Get( "ImageSize", Size.Empty ); } set { this.Set( "ImageSize", value ); } }
		public bool IsImageSizeDefined { get { return this.IsDefined( "ImageSize" ); } }
		public ImageStyle ImageStyle { get { return ( ImageStyle )this.Get( "ImageStyle", ImageStyle.Default ); } set { this.Set( "ImageStyle", value ); } }
		public bool IsImageStyleDefined { get { return this.IsDefined( "ImageStyle" ); } }
		public bool PreserveImageAspectRatio { get { return ( bool )this.Get( "PreserveImageAspectRatio", true ); } set { this.Set( "PreserveImageAspectRatio", value ); } }
		public bool IsPreserveImageAspectRatioDefined { get { return this.IsDefined( "PreserveImageAspectRatio" ); } }
		[XmlIgnore]
		public Margins TextPadding { get { return ( Margins )this.Get( "TextPadding", Margins.Empty ); } set { this.Set( "TextPadding", value ); } }
		public bool IsTextPaddingDefined { get { return this.IsDefined( "TextPadding" ); } }
	}

	/// <summary>Printer and page settings of a grid's report, and the variables its headers and footers may name.</summary>
	public class ReportSettings : ReportStyleValues
	{
		private StringDictionary _customVariables = new StringDictionary();

		public ReportSettings()
		{
		}

		public string PrinterName { get { return ( string )this.Get( "PrinterName", null ); } set { this.Set( "PrinterName", value ); } }
		public bool IsPrinterNameDefined { get { return this.IsDefined( "PrinterName" ); } }
		public bool Color { get { return ( bool )this.Get( "Color", true ); } set { this.Set( "Color", value ); } }
		public bool IsColorDefined { get { return this.IsDefined( "Color" ); } }
		public bool Landscape { get { return ( bool )this.Get( "Landscape", false ); } set { this.Set( "Landscape", value ); } }
		public bool IsLandscapeDefined { get { return this.IsDefined( "Landscape" ); } }
		public System.Drawing.Printing.Margins Margins { get { return ( System.Drawing.Printing.Margins )this.Get( "Margins", null ); } set { this.Set( "Margins", value ); } }
		public bool IsMarginsDefined { get { return this.IsDefined( "Margins" ); } }
		public System.Drawing.Printing.PaperSize PaperSize { get { return ( System.Drawing.Printing.PaperSize )this.Get( "PaperSize", null ); } set { this.Set( "PaperSize", value ); } }
		public bool IsPaperSizeDefined { get { return this.IsDefined( "PaperSize" ); } }
		public System.Drawing.Printing.PaperSource PaperSource { get { return ( System.Drawing.Printing.PaperSource )this.Get( "PaperSource", null ); } set { this.Set( "PaperSource", value ); } }
		public bool IsPaperSourceNameDefined { get { return this.IsDefined( "PaperSource" ); } }
		public ColumnLayout ColumnLayout { get { return ( ColumnLayout )this.Get( "ColumnLayout", ColumnLayout.Default ); } set { this.Set( "ColumnLayout", value ); } }
		public string Title { get { return ( string )this.Get( "Title", string.Empty ); } set { this.Set( "Title", value ); } }

		public StringDictionary CustomVariables
		{
			get { return _customVariables; }
		}
	}
}
