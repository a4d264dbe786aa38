using System;
using System.Collections;
using System.Reflection;
using Xceed.Grid;

namespace Xceed.Grid.Reporting
{
	/// <summary>
	/// The report-style settings in force at one point of a grid report, cascading from the style
	/// sheet and the grid down through group levels, groups and row kinds to the cells. Each table
	/// maps a key object (BackColor, Font...) to a value; a missing key means the setting is not
	/// defined there. The body table holds what every row takes; the tables of the row kinds and
	/// of the group override it for those rows and for the group itself. Settings of an element's
	/// own box (background, borders, margins, breaks) are not ambient: they do not pass on to what
	/// the element holds, and RemoveNonAmbientProperties drops them once they have been used.
	/// </summary>
	internal class PropertyManager
	{
		public static readonly object TrueValue = true;
		public static readonly object FalseValue = false;

		public static readonly object BackColor = new object();
		public static readonly object BackgroundImage = new object();
		public static readonly object BackgroundImageAlignment = new object();
		public static readonly object BackgroundImageStyle = new object();
		public static readonly object TopBorder = new object();
		public static readonly object BottomBorder = new object();
		public static readonly object TopMargin = new object();
		public static readonly object BottomMargin = new object();
		public static readonly object PageBreak = new object();
		public static readonly object KeepTogether = new object();
		public static readonly object RowHeight = new object();
		public static readonly object RepeatOnEachPage = new object();
		public static readonly object Visible = new object();
		public static readonly object Collapsed = new object();
		public static readonly object SideMarginWidth = new object();
		public static readonly object Indented = new object();
		public static readonly object VisibleWhenCollapsed = new object();
		public static readonly object RowHeightExpansion = new object();
		public static readonly object RowHeightExpansionLimit = new object();
		public static readonly object WordWrap = new object();
		public static readonly object ClipPartialLine = new object();
		public static readonly object Trimming = new object();
		public static readonly object Font = new object();
		public static readonly object ForeColor = new object();
		public static readonly object HorizontalAlignment = new object();
		public static readonly object VerticalAlignment = new object();
		public static readonly object StatFieldTopBorder = new object();
		public static readonly object StatFieldBottomBorder = new object();

		private static readonly Hashtable s_keys = PropertyManager.CreateKeys();

		private static readonly object[] NonAmbientKeys = new object[] {
			BackColor, BackgroundImage, BackgroundImageAlignment, BackgroundImageStyle, TopBorder, BottomBorder,
			TopMargin, BottomMargin, PageBreak, KeepTogether, RowHeight, RepeatOnEachPage };

		/// <summary>
		/// A number that the managers of one grid share, so that what one of them counts the
		/// others see.
		/// </summary>
		private class Counter
		{
			public int Value;
		}

		/// <summary>
		/// The column width scaling of one grid, shared as the counters are.
		/// </summary>
		private class AutoFitSettings
		{
			public bool AutoFit;
			public int Margin;
			public double Ratio = 1;
		}

		private Hashtable m_bodyRow = new Hashtable();
		private Hashtable m_headerRow = new Hashtable();
		private Hashtable m_footerRow = new Hashtable();
		private Hashtable m_columnManagerRow = new Hashtable();
		private Hashtable m_groupManagerRow = new Hashtable();
		private Hashtable m_summaryRow = new Hashtable();
		private Hashtable m_group = new Hashtable();
		private GridReportStyle m_gridReportStyle;
		private int m_groupLevel = -1;
		private bool m_useColumnManagerRow;
		private bool m_useGroupManagerRow;
		private bool m_useSummaryRow;
		private Counter m_dataRowIndex = new Counter();
		private Counter m_detailGridDataRowIndex = new Counter();
		private AutoFitSettings m_autoFit = new AutoFitSettings();

		private PropertyManager()
		{
		}

		/// <summary>
		/// Starts from the grid style of a style sheet: its own settings for every row, and those of
		/// its row kinds for these rows.
		/// </summary>
		public PropertyManager( GridControlReportStyle gridStyle )
		{
			m_gridReportStyle = gridStyle;

			PropertyManager.UpdatePropertyTable( m_bodyRow, gridStyle );

			if( gridStyle.IsHeaderRowDefined )
				PropertyManager.UpdatePropertyTable( m_headerRow, gridStyle.HeaderRow );
			if( gridStyle.IsFooterRowDefined )
				PropertyManager.UpdatePropertyTable( m_footerRow, gridStyle.FooterRow );
			if( gridStyle.IsColumnManagerRowDefined )
				PropertyManager.UpdatePropertyTable( m_columnManagerRow, gridStyle.ColumnManagerRow );
			if( gridStyle.IsGroupManagerRowDefined )
				PropertyManager.UpdatePropertyTable( m_groupManagerRow, gridStyle.GroupManagerRow );
			if( gridStyle.IsSummaryRowDefined )
				PropertyManager.UpdatePropertyTable( m_summaryRow, gridStyle.SummaryRow );
		}

		public Hashtable BodyRow
		{
			get
			{
				return m_bodyRow;
			}
		}

		public Hashtable HeaderRow
		{
			get
			{
				return m_headerRow;
			}
		}

		public Hashtable FooterRow
		{
			get
			{
				return m_footerRow;
			}
		}

		public Hashtable ColumnManagerRow
		{
			get
			{
				return m_columnManagerRow;
			}
		}

		public Hashtable GroupManagerRow
		{
			get
			{
				return m_groupManagerRow;
			}
		}

		public Hashtable SummaryRow
		{
			get
			{
				return m_summaryRow;
			}
		}

		/// <summary>
		/// The grid style whose data-row styles and group levels apply.
		/// </summary>
		public GridReportStyle GridReportStyle
		{
			get
			{
				return m_gridReportStyle;
			}
		}

		/// <summary>
		/// While set, the row-kind table is read before the body or location table.
		/// </summary>
		public bool UseColumnManagerRow
		{
			get
			{
				return m_useColumnManagerRow;
			}
			set
			{
				m_useColumnManagerRow = value;
			}
		}

		public bool UseGroupManagerRow
		{
			get
			{
				return m_useGroupManagerRow;
			}
			set
			{
				m_useGroupManagerRow = value;
			}
		}

		public bool UseSummaryRow
		{
			get
			{
				return m_useSummaryRow;
			}
			set
			{
				m_useSummaryRow = value;
			}
		}

		/// <summary>
		/// The position of the data row being built among the data rows of its grid, for the
		/// alternating data-row styles.
		/// </summary>
		public int DataRowIndex
		{
			get
			{
				return m_dataRowIndex.Value;
			}
			set
			{
				m_dataRowIndex.Value = value;
			}
		}

		public bool AutoFit
		{
			get
			{
				return m_autoFit.AutoFit;
			}
			set
			{
				m_autoFit.AutoFit = value;
			}
		}

		/// <summary>
		/// The width taken by indents, which the columns do not share.
		/// </summary>
		public int AutoFitMargin
		{
			get
			{
				return m_autoFit.Margin;
			}
			set
			{
				m_autoFit.Margin = value;
			}
		}

		public double AutoFitRatio
		{
			get
			{
				return m_autoFit.Ratio;
			}
			set
			{
				m_autoFit.Ratio = value;
			}
		}

		/// <summary>
		/// The value of a setting for a row at the location: from the table of its row kind (column
		/// manager, group manager, summary), or else of its location (header, footer, group), or
		/// else from the body table; null when none defines it.
		/// </summary>
		public object GetValue( RowLocation location, object key )
		{
			Hashtable table = this.GetLocationTable( location );

			if( table != null && table.Contains( key ) )
				return table[ key ];

			return m_bodyRow[ key ];
		}

		/// <summary>
		/// Drops the settings that do not pass on from the tables read for the location.
		/// </summary>
		public void RemoveNonAmbientProperties( RowLocation location )
		{
			Hashtable table = this.GetLocationTable( location );

			foreach( object key in PropertyManager.NonAmbientKeys )
			{
				m_bodyRow.Remove( key );
				if( table != null )
					table.Remove( key );
			}
		}

		private Hashtable GetLocationTable( RowLocation location )
		{
			if( m_useColumnManagerRow )
				return m_columnManagerRow;
			if( m_useGroupManagerRow )
				return m_groupManagerRow;
			if( m_useSummaryRow )
				return m_summaryRow;

			switch( location )
			{
				case RowLocation.Header:
				case RowLocation.GroupHeader:
					return m_headerRow;
				case RowLocation.Footer:
				case RowLocation.GroupFooter:
					return m_footerRow;
				case RowLocation.Group:
				case RowLocation.GroupUnion:
					return m_group;
				default:
					return null;
			}
		}

		/// <summary>
		/// A copy whose tables can change on their own; it shares the counters and the column
		/// scaling of its grid.
		/// </summary>
		public PropertyManager Clone()
		{
			PropertyManager clone = ( PropertyManager )this.MemberwiseClone();

			clone.m_bodyRow = new Hashtable( m_bodyRow );
			clone.m_headerRow = new Hashtable( m_headerRow );
			clone.m_footerRow = new Hashtable( m_footerRow );
			clone.m_columnManagerRow = new Hashtable( m_columnManagerRow );
			clone.m_groupManagerRow = new Hashtable( m_groupManagerRow );
			clone.m_summaryRow = new Hashtable( m_summaryRow );
			clone.m_group = new Hashtable( m_group );

			return clone;
		}

		/// <summary>
		/// The settings for the next level of groups of a grid: the style of that level (the grid's
		/// own group levels, or else those of the style sheet) replaces the group settings of the
		/// level above.
		/// </summary>
		public PropertyManager CreateNextGroupPropertyManager( DetailGrid grid )
		{
			PropertyManager next = this.Clone();
			next.m_group = new Hashtable();
			next.m_groupLevel = m_groupLevel + 1;

			GridReportStyle levels = ( grid != null && grid.IsReportStyleDefined && grid.ReportStyle.GroupLevelCount > 0 ) ? grid.ReportStyle : m_gridReportStyle;

			if( levels != null && next.m_groupLevel < levels.GroupLevelCount )
				next.ApplyGroupStyle( levels.GroupLevels[ next.m_groupLevel ] );

			return next;
		}

		/// <summary>
		/// The settings for one group of the level, its own style (which may be null) over the
		/// level's.
		/// </summary>
		public PropertyManager CreateSubGroupPropertyManager( GroupReportStyle groupStyle )
		{
			PropertyManager subGroup = this.Clone();

			if( groupStyle != null )
				subGroup.ApplyGroupStyle( groupStyle );

			return subGroup;
		}

		/// <summary>
		/// The settings for a detail grid of the current data row: they start from these, with
		/// their own group levels and their own count of data rows, which starts over for each data
		/// row's detail grids (ResetDetailGridIndex).
		/// </summary>
		public PropertyManager CreateNextDetailGridPropertyManager( DetailGrid parentGrid )
		{
			PropertyManager next = this.Clone();

			next.m_group = new Hashtable();
			next.m_groupLevel = -1;
			next.m_dataRowIndex = m_detailGridDataRowIndex;
			next.m_detailGridDataRowIndex = new Counter();
			next.m_autoFit = new AutoFitSettings();
			next.m_autoFit.AutoFit = m_autoFit.AutoFit;
			next.m_autoFit.Margin = m_autoFit.Margin;
			next.m_autoFit.Ratio = m_autoFit.Ratio;

			return next;
		}

		public void ResetDetailGridIndex()
		{
			m_detailGridDataRowIndex.Value = 0;
		}

		/// <summary>
		/// A group style goes whole into the group table; its ambient settings also pass on to the
		/// group's rows.
		/// </summary>
		private void ApplyGroupStyle( GroupReportStyle groupStyle )
		{
			PropertyManager.UpdatePropertyTable( m_group, groupStyle );

			foreach( DictionaryEntry entry in m_group )
			{
				if( Array.IndexOf( PropertyManager.NonAmbientKeys, entry.Key ) < 0 )
					m_bodyRow[ entry.Key ] = entry.Value;
			}
		}

		/// <summary>
		/// Copies into the table each setting the style defines (IsXxxDefined) whose name is that
		/// of a key. Booleans are stored as TrueValue or FalseValue, which readers compare by
		/// reference; a line with nothing set is left out.
		/// </summary>
		public static void UpdatePropertyTable( IDictionary table, GridElementReportStyle style )
		{
			if( style == null )
				return;

			Type styleType = style.GetType();

			foreach( PropertyInfo property in styleType.GetProperties( BindingFlags.Public | BindingFlags.Instance ) )
			{
				object key = PropertyManager.s_keys[ property.Name ];
				PropertyInfo defined = styleType.GetProperty( "Is" + property.Name + "Defined" );

				if( key == null || defined == null || !( bool )defined.GetValue( style, null ) )
					continue;

				object value = property.GetValue( style, null );
				ReportLine line = value as ReportLine;

				if( value is bool )
					table[ key ] = PropertyManager.Box( ( bool )value );
				else if( line == null || line.IsDashStyleDefined || line.IsForeColorDefined || line.IsThicknessDefined )
					table[ key ] = value;
			}
		}

		/// <summary>
		/// The keys by the names of the style settings they stand for, which are their own.
		/// </summary>
		private static Hashtable CreateKeys()
		{
			Hashtable keys = new Hashtable();

			foreach( FieldInfo field in typeof( PropertyManager ).GetFields( BindingFlags.Public | BindingFlags.Static ) )
			{
				if( field.Name != "TrueValue" && field.Name != "FalseValue" )
					keys[ field.Name ] = field.GetValue( null );
			}

			return keys;
		}

		private static object Box( bool value )
		{
			return value ? TrueValue : FalseValue;
		}
	}
}
