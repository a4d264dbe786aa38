// Stand-in for the line style of the Xceed.Grid library's report styles (Xceed.Grid.Reporting
// namespace, which ships inside the grid library): the grid's row, group and header/footer report
// styles expose it, so it lives beside the grid stand-in; written from its callers in 007.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace Xceed.Grid.Reporting
{
	public enum ReportLineThickness
	{
		None,
		Narrow,
		Medium,
		Thick,
		DoubleNarrow,
		DoubleMedium,
		DoubleThick
	}

	/// <summary>A border line of a report: each setting counts only once it has been set.</summary>
	public class ReportLine
	{
		private Color _foreColor = Color.Black;
		private DashStyle _dashStyle = DashStyle.Solid;
		private ReportLineThickness _thickness = ReportLineThickness.Narrow;
		private bool _isForeColorDefined;
		private bool _isDashStyleDefined;
		private bool _isThicknessDefined;

		[XmlIgnore]
		public Color ForeColor
		{
			get { return _foreColor; }
			set
			{
				_foreColor = value;
				_isForeColorDefined = true;
			}
		}

		/// <summary>The colour as XML writes it (HTML notation), since Color has no settable parts.</summary>
		[Browsable( false )]
		[XmlElement( "ForeColor" )]
		public string XmlForeColor
		{
			get { return _isForeColorDefined ? ColorTranslator.ToHtml( _foreColor ) : null; }
			set
			{
				if( value != null )
					this.ForeColor = ColorTranslator.FromHtml( value );
			}
		}

		public DashStyle DashStyle
		{
			get { return _dashStyle; }
			set
			{
				_dashStyle = value;
				_isDashStyleDefined = true;
			}
		}

		public ReportLineThickness Thickness
		{
			get { return _thickness; }
			set
			{
				_thickness = value;
				_isThicknessDefined = true;
			}
		}

		[Browsable( false )]
		public bool IsForeColorDefined
		{
			get { return _isForeColorDefined; }
		}

		[Browsable( false )]
		public bool IsDashStyleDefined
		{
			get { return _isDashStyleDefined; }
		}

		[Browsable( false )]
		public bool IsThicknessDefined
		{
			get { return _isThicknessDefined; }
		}

		public bool ShouldSerializeDashStyle()
		{
			return _isDashStyleDefined;
		}

		public bool ShouldSerializeThickness()
		{
			return _isThicknessDefined;
		}
	}

	/// <summary>Shows a report line as an expandable entry of a property grid.</summary>
	public class ReportLineConverter : ExpandableObjectConverter
	{
	}
}
