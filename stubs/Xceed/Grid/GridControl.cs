// Stand-in for the Xceed.Grid component library (no registry serves it): the grid control. It holds
// columns, fixed header/footer rows, data rows sorted and grouped by its templates, lays them out and
// paints them as a table, scrolls, selects, edits cells and raises the events the program handles.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Grid.Reporting;

namespace Xceed.Grid
{
	public class GridControl : Control, ISupportInitialize
	{
		private const int RowSelectorWidth = 14;

		private DetailGrid _master;
		private DataRow _dataRowTemplate;
		private DataRowList _dataRows;
		private RowList _fixedHeaderRows;
		private RowList _fixedFooterRows;
		private GroupList _groupTemplates;
		private SelectedRowList _selectedRows;
		private SortedColumnList _sortedColumns;
		private FixedColumnSplitter _fixedColumnSplitter;
		private RowSelectorPane _rowSelectorPane;
		private GridControlReportStyle _reportStyle;
		private ReportSettings _reportSettings;

		private bool _readOnly;
		private Color _gridLineColor = SystemColors.ControlLight;
		private Pen _gridLinePen;
		private Color _selectionBackColor = SystemColors.Highlight;
		private Color _selectionForeColor = SystemColors.HighlightText;
		private SelectionMode _selectionMode = SelectionMode.MultiExtended;
		private bool _showFocusRectangle;
		private bool _singleClickEdit = true;
		private BorderStyle _borderStyle = BorderStyle.FixedSingle;
		private ImageStyle _backgroundImageStyle = ImageStyle.Default;
		private CellEditorDisplayConditions _cellEditorDisplayConditions = CellEditorDisplayConditions.None;
		private Xceed.UI.UIStyle _uiStyle;

		private Row _currentRow;
		private Column _currentColumn;
		private Row _selectionAnchor;
		private Hashtable _collapsedGroups = new Hashtable();

		private int _initCount;
		private int _columnsVersion;
		private bool _layoutDirty = true;
		private bool _dataDirty = true;
		private bool _heightsDirty = true;
		private bool _inLayout;
		private bool _settingScrollBars;
		private ArrayList _bodyRows = new ArrayList();
		private ArrayList _displayedColumns = new ArrayList();
		private int _firstBodyRow;
		private int _horizontalOffset;
		private int _dataLeft;
		private Rectangle _headerArea;
		private Rectangle _bodyArea;
		private Rectangle _footerArea;
		private Rectangle _fixedColumnsArea;
		private Rectangle _scrollColumnsArea;
		private VScrollBar _vScrollBar;
		private HScrollBar _hScrollBar;
		private static Graphics _measureGraphics;

		private Cell _editCell;
		private CellEditorManager _editManager;
		private CellEditorManager _textEditor;
		private Cell _hoverCell;
		private Row _hoverRow;
		private Cell _pressedCell;
		private Row _pressedRow;

		public event EventHandler SelectedRowsChanged;

		public GridControl()
		{
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true );
			this.BackColor = SystemColors.Window;
			_master = new DetailGrid( this );
			_dataRows = new DataRowList( this );
			_fixedHeaderRows = new RowList( this );
			_fixedFooterRows = new RowList( this );
			_groupTemplates = new GroupList( this );
			_selectedRows = new SelectedRowList( this );
			_sortedColumns = new SortedColumnList( this );
			_fixedColumnSplitter = new FixedColumnSplitter( this );
			_rowSelectorPane = new RowSelectorPane( this );
			this.DataRowTemplate = new DataRow();
			_vScrollBar = new VScrollBar();
			_vScrollBar.Visible = false;
			_vScrollBar.ValueChanged += new EventHandler( this.vScrollBar_ValueChanged );
			_hScrollBar = new HScrollBar();
			_hScrollBar.Visible = false;
			_hScrollBar.ValueChanged += new EventHandler( this.hScrollBar_ValueChanged );
			this.Controls.Add( _vScrollBar );
			this.Controls.Add( _hScrollBar );
		}

		#region Elements

		internal DetailGrid MasterGrid
		{
			get { return _master; }
		}

		public ColumnList Columns
		{
			get { return _master.Columns; }
		}

		public DataRowList DataRows
		{
			get { return _dataRows; }
		}

		/// <summary>The row every new data row is copied from; its cells carry the events they are to have.</summary>
		public DataRow DataRowTemplate
		{
			get { return _dataRowTemplate; }
			set
			{
				if( _dataRowTemplate != null )
					_dataRowTemplate._grid = null;
				_dataRowTemplate = value;
				if( value != null )
				{
					value._grid = this;
					value._parentGroup = null;
					value._syncedVersion = -1;
				}
			}
		}

		public RowList FixedHeaderRows
		{
			get { return _fixedHeaderRows; }
		}

		public RowList FixedFooterRows
		{
			get { return _fixedFooterRows; }
		}

		public GroupList GroupTemplates
		{
			get { return _groupTemplates; }
		}

		public ReadOnlyGroupList Groups
		{
			get { return _master.Groups; }
		}

		public SelectedRowList SelectedRows
		{
			get { return _selectedRows; }
		}

		public SortedColumnList SortedColumns
		{
			get { return _sortedColumns; }
		}

		public FixedColumnSplitter FixedColumnSplitter
		{
			get { return _fixedColumnSplitter; }
		}

		public RowSelectorPane RowSelectorPane
		{
			get { return _rowSelectorPane; }
		}

		#endregion

		#region Appearance and behaviour settings

		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}

		public Color GridLineColor
		{
			get { return _gridLineColor; }
			set
			{
				_gridLineColor = value;
				if( _gridLinePen != null )
					_gridLinePen.Dispose();
				_gridLinePen = null;
				this.Invalidate();
			}
		}

		/// <summary>The grid's own pen for its lines: callers draw with it and do not dispose it.</summary>
		public Pen GridLinePen
		{
			get
			{
				if( _gridLinePen == null )
					_gridLinePen = new Pen( _gridLineColor );
				return _gridLinePen;
			}
		}

		public Color SelectionBackColor
		{
			get { return _selectionBackColor; }
			set
			{
				_selectionBackColor = value;
				this.Invalidate();
			}
		}

		public Color SelectionForeColor
		{
			get { return _selectionForeColor; }
			set
			{
				_selectionForeColor = value;
				this.Invalidate();
			}
		}

		public SelectionMode SelectionMode
		{
			get { return _selectionMode; }
			set { _selectionMode = value; }
		}

		public bool ShowFocusRectangle
		{
			get { return _showFocusRectangle; }
			set
			{
				_showFocusRectangle = value;
				this.Invalidate();
			}
		}

		/// <summary>A click on an editable cell starts editing it; otherwise a second click or a double-click does.</summary>
		public bool SingleClickEdit
		{
			get { return _singleClickEdit; }
			set { _singleClickEdit = value; }
		}

		public BorderStyle BorderStyle
		{
			get { return _borderStyle; }
			set
			{
				_borderStyle = value;
				this.InvalidateLayout( false );
			}
		}

		public ImageStyle BackgroundImageStyle
		{
			get { return _backgroundImageStyle; }
			set
			{
				_backgroundImageStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>The look the designer picks; the stand-in paints every style the same way.</summary>
		public Xceed.UI.UIStyle UIStyle
		{
			get { return _uiStyle; }
			set { _uiStyle = value; }
		}

		/// <summary>CellIsCurrent starts editing a cell as soon as it becomes current.</summary>
		public CellEditorDisplayConditions CellEditorDisplayConditions
		{
			get { return _cellEditorDisplayConditions; }
			set { _cellEditorDisplayConditions = value; }
		}

		#endregion

		#region Reporting

		public bool IsReportStyleDefined
		{
			get { return _reportStyle != null; }
		}

		public GridControlReportStyle ReportStyle
		{
			get
			{
				if( _reportStyle == null )
					_reportStyle = new GridControlReportStyle();
				return _reportStyle;
			}
		}

		public ReportSettings ReportSettings
		{
			get
			{
				if( _reportSettings == null )
					_reportSettings = new ReportSettings();
				return _reportSettings;
			}
		}

		/// <summary>No licence key is valid for the stand-in, so every licensed feature is refused.</summary>
		internal void VerifyLicense( FeatureID feature )
		{
			throw new LicenseException( typeof( GridControl ), this, "The grid's " + feature + " feature needs a valid licence; none is valid here." );
		}

		#endregion

		#region Initialization

		public void BeginInit()
		{
			_initCount++;
		}

		/// <summary>At the end of the outermost init, the rows get their cells and the grid lays out again.</summary>
		public void EndInit()
		{
			if( _initCount > 0 )
				_initCount--;
			if( _initCount > 0 )
				return;
			this.OnColumnsChanged();
		}

		private ArrayList AllRows()
		{
			ArrayList rows = new ArrayList( _fixedHeaderRows );
			rows.AddRange( _fixedFooterRows );
			rows.AddRange( _dataRows );
			rows.AddRange( _master.HeaderRows );
			rows.AddRange( _master.FooterRows );
			return rows;
		}

		/// <summary>Outside init, every row gets one cell per column at once.</summary>
		internal void OnColumnsChanged()
		{
			_columnsVersion++;
			this.Columns.ResetFieldNames();
			foreach( Column column in new ArrayList( _sortedColumns ) )
				_sortedColumns.Update( column );
			if( _currentColumn != null && _currentColumn._grid != this )
				_currentColumn = null;
			if( _initCount == 0 )
			{
				this.SyncCells( _dataRowTemplate, false );
				foreach( Row row in this.AllRows() )
				{
					if( row is CellRow )
						this.SyncCells( ( CellRow )row, false );
				}
			}
			this.InvalidateLayout( true );
		}

		internal void OnColumnSortChanged( Column column )
		{
			_sortedColumns.Update( column );
			this.InvalidateLayout( true );
		}

		/// <summary>Gives the row one cell per column, in column order, keeping the cells it has (not while initializing unless forced).</summary>
		internal void SyncCells( CellRow row, bool force )
		{
			if( row == null || row._syncedVersion == _columnsVersion || ( _initCount > 0 && !force ) )
				return;
			row._syncedVersion = _columnsVersion;
			CellList cells = row.CellsNoSync;
			ArrayList ordered = new ArrayList( this.Columns.Count );
			foreach( Column column in this.Columns )
			{
				if( column.FieldName == null )
					continue;
				Cell cell = cells[ column.FieldName ];
				ordered.Add( ( cell != null ) ? cell : row.CreateCellInternal( column ) );
			}
			cells.Reset( ordered );
		}

		#endregion

		#region Current row, current cell, selection

		public Row CurrentRow
		{
			get { return _currentRow; }
			set { this.SetCurrent( value, _currentColumn, false ); }
		}

		public Cell CurrentCell
		{
			get
			{
				CellRow row = _currentRow as CellRow;
				return ( row == null || _currentColumn == null ) ? null : row.Cells[ _currentColumn.FieldName ];
			}
		}

		internal Row EditedRow
		{
			get { return ( _editCell == null ) ? null : _editCell.ParentRow; }
		}

		private void SetCurrent( Row row, Column column, bool startEdit )
		{
			if( row != null && ( row._grid != this || !row.CanBeCurrent ) )
				return;
			if( _editCell != null && ( _editCell.ParentRow != row || _editCell.ParentColumn != column ) )
				this.EndCellEdit( true );
			_currentRow = row;
			_currentColumn = column;
			this.Invalidate();
			Cell cell = this.CurrentCell;
			if( startEdit && cell != null && !cell.ReadOnly && ( column.CellEditorDisplayConditions & CellEditorDisplayConditions.CellIsCurrent ) != 0 )
				this.BeginCellEdit( cell );
		}

		internal void OnSelectedRowsChanged()
		{
			this.Invalidate();
			if( this.SelectedRowsChanged != null )
				this.SelectedRowsChanged( this, EventArgs.Empty );
		}

		/// <summary>A removed row leaves the selection, stops being current, hovered or edited.</summary>
		internal void OnRowRemoved( Row row )
		{
			if( _editCell != null && _editCell.ParentRow == row )
				this.EndCellEdit( false );
			if( _currentRow == row )
				_currentRow = null;
			if( _selectionAnchor == row )
				_selectionAnchor = null;
			if( _hoverRow == row )
			{
				_hoverRow = null;
				_hoverCell = null;
			}
			if( _selectedRows.Contains( row ) )
				_selectedRows.Toggle( row );
			this.InvalidateLayout( false );
		}

		/// <summary>Selects as a click does: alone, toggled with Ctrl (or in MultiSimple), a range with Shift.</summary>
		private void SelectByUser( Row row, Keys modifiers )
		{
			if( _selectionMode == SelectionMode.None || !row.CanBeSelected )
				return;
			bool multi = _selectionMode == SelectionMode.MultiExtended;
			if( _selectionMode == SelectionMode.MultiSimple || ( multi && ( modifiers & Keys.Control ) != 0 ) )
			{
				_selectedRows.Toggle( row );
				_selectionAnchor = row;
				return;
			}
			int anchor = ( _selectionAnchor == null ) ? -1 : _bodyRows.IndexOf( _selectionAnchor );
			int index = _bodyRows.IndexOf( row );
			if( multi && ( modifiers & Keys.Shift ) != 0 && anchor >= 0 && index >= 0 )
			{
				ArrayList range = new ArrayList();
				for( int i = Math.Min( anchor, index ); i <= Math.Max( anchor, index ); i++ )
				{
					Row candidate = ( Row )_bodyRows[ i ];
					if( candidate is DataRow && candidate.CanBeSelected )
						range.Add( candidate );
				}
				_selectedRows.ResetTo( range );
				return;
			}
			_selectedRows.ResetTo( row );
			_selectionAnchor = row;
		}

		#endregion

		#region Groups

		internal bool IsGroupCollapsed( string path )
		{
			return _collapsedGroups.ContainsKey( path );
		}

		internal void SetGroupCollapsed( string path, bool collapsed )
		{
			if( collapsed )
				_collapsedGroups[ path ] = true;
			else
				_collapsedGroups.Remove( path );
			this.InvalidateLayout( false );
		}

		/// <summary>Sorts the shown data rows by the sorted columns and splits them into the groups of the templates.</summary>
		private void Regroup()
		{
			ArrayList rows = new ArrayList();
			foreach( DataRow row in _dataRows )
			{
				row._bounds = Rectangle.Empty;
				row._region = RowRegion.None;
				if( row.Visible )
					rows.Add( row );
			}
			ArrayList sortColumns = new ArrayList();
			foreach( Column column in _sortedColumns )
			{
				if( column.SortDirection != SortDirection.None )
					sortColumns.Add( column );
			}
			if( sortColumns.Count > 0 )
				rows = RowSorter.Sort( rows, sortColumns );
			_master._groups = new ReadOnlyGroupList();
			_master._rows = rows;
			foreach( DataRow row in rows )
				row._parentGroup = null;
			if( _groupTemplates.Count > 0 )
			{
				_master._rows = new ArrayList();
				this.BuildGroups( _master, rows, 0 );
			}
		}

		private void BuildGroups( GroupBase parent, ArrayList rows, int level )
		{
			Group template = _groupTemplates[ level ];
			ArrayList keys = new ArrayList();
			Hashtable buckets = new Hashtable();
			object nullKey = new object();
			foreach( DataRow row in rows )
			{
				Cell cell = ( template.GroupBy == null ) ? null : row.Cells[ template.GroupBy ];
				object key = ( cell == null ) ? null : cell.Value;
				ArrayList bucket = ( ArrayList )buckets[ ( key == null ) ? nullKey : key ];
				if( bucket == null )
				{
					bucket = new ArrayList();
					buckets[ ( key == null ) ? nullKey : key ] = bucket;
					keys.Add( key );
				}
				bucket.Add( row );
			}
			Column column = this.Columns[ template.GroupBy ];
			keys.Sort( new RowSorter.ValueComparer( column != null && column.SortDirection == SortDirection.Descending ) );
			foreach( object key in keys )
			{
				Group group = template.CreateFromTemplate( this, parent, key );
				parent._groups.AddInternal( group );
				ArrayList bucket = ( ArrayList )buckets[ ( key == null ) ? nullKey : key ];
				if( level + 1 < _groupTemplates.Count )
				{
					this.BuildGroups( group, bucket, level + 1 );
				}
				else
				{
					group._rows = bucket;
					foreach( DataRow row in bucket )
						row._parentGroup = group;
				}
			}
		}

		private void AddGroupContent( GroupBase group )
		{
			if( group._groups.Count == 0 )
			{
				_bodyRows.AddRange( group._rows );
				return;
			}
			foreach( Group child in group._groups )
			{
				this.AddShownRows( child.HeaderRows );
				if( !child.Collapsed )
					this.AddGroupContent( child );
				this.AddShownRows( child.FooterRows );
			}
		}

		private void AddShownRows( IList rows )
		{
			foreach( Row row in rows )
			{
				if( row.Visible )
					_bodyRows.Add( row );
			}
		}

		#endregion

		#region Layout

		internal int DataLeft
		{
			get { return _dataLeft; }
		}

		internal ArrayList DisplayedColumns
		{
			get
			{
				this.EnsureLayout();
				return _displayedColumns;
			}
		}

		internal Column FirstDisplayableColumn
		{
			get
			{
				foreach( Column column in this.Columns.DisplayOrder )
				{
					if( column.Visible )
						return column;
				}
				return null;
			}
		}

		internal Rectangle GetViewport( RowRegion region )
		{
			this.EnsureLayout();
			switch( region )
			{
				case RowRegion.FixedHeader:
					return _headerArea;
				case RowRegion.Body:
					return _bodyArea;
				case RowRegion.FixedFooter:
					return _footerArea;
			}
			return Rectangle.Empty;
		}

		/// <summary>The strip of the grid in which a column is shown (fixed or scrolling part), in client coordinates.</summary>
		internal Rectangle GetColumnRegion( Column column )
		{
			this.EnsureLayout();
			return column.IsFixed ? _fixedColumnsArea : _scrollColumnsArea;
		}

		/// <summary>Lays out again at the next paint or geometry request; data also sorts and groups the rows again.</summary>
		internal void InvalidateLayout( bool data )
		{
			if( data )
				_dataDirty = true;
			_layoutDirty = true;
			_heightsDirty = true;
			if( _initCount == 0 && !_inLayout )
				this.Invalidate();
		}

		internal void OnCellValueChanged( Cell cell )
		{
			this.InvalidateLayout( cell.ParentRow is DataRow && cell.ParentRow != _dataRowTemplate );
		}

		private static Graphics MeasureGraphics
		{
			get
			{
				if( _measureGraphics == null )
					_measureGraphics = Graphics.FromImage( new Bitmap( 1, 1 ) );
				return _measureGraphics;
			}
		}

		internal void EnsureLayout()
		{
			if( !_layoutDirty || _inLayout || _initCount > 0 )
				return;
			_inLayout = true;
			try
			{
				this.PerformGridLayout();
			}
			finally
			{
				_inLayout = false;
			}
		}

		private void PerformGridLayout()
		{
			if( _dataDirty )
			{
				_dataDirty = false;
				this.Regroup();
			}
			_layoutDirty = false;
			_bodyRows.Clear();
			this.AddShownRows( _master.HeaderRows );
			this.AddGroupContent( _master );
			this.AddShownRows( _master.FooterRows );
			_firstBodyRow = Math.Max( 0, Math.Min( _firstBodyRow, _bodyRows.Count - 1 ) );

			Rectangle inner = this.InnerRectangle;
			_dataLeft = inner.Left + ( _rowSelectorPane.Visible ? RowSelectorWidth : 0 );
			bool vertical = _vScrollBar.Visible;
			bool horizontal = _hScrollBar.Visible;
			int scrollWidth = 0;
			int scrollArea = 0;
			for( int pass = 0; pass < 3; pass++ )
			{
				int dataWidth = Math.Max( 0, inner.Right - ( vertical ? _vScrollBar.Width : 0 ) - _dataLeft );
				int bottom = inner.Bottom - ( horizontal ? _hScrollBar.Height : 0 );
				this.LayoutColumns( dataWidth, inner.Top, bottom, out scrollWidth, out scrollArea );
				this.PlaceRows( inner.Top, bottom, dataWidth );
				if( pass == 0 )
				{
					this.UpdateHeights();
					this.PlaceRows( inner.Top, bottom, dataWidth );
				}
				bool needVertical = _firstBodyRow > 0 || this.BodyBottom() > _bodyArea.Bottom;
				bool needHorizontal = scrollWidth > scrollArea;
				if( needVertical == vertical && needHorizontal == horizontal )
					break;
				vertical = needVertical;
				horizontal = needHorizontal;
			}
			this.UpdateScrollBars( inner, vertical, horizontal, scrollWidth, scrollArea );
		}

		/// <summary>Fits the heights of the fixed rows, and of the body rows when something changed since the last fit.</summary>
		private void UpdateHeights()
		{
			Graphics graphics = MeasureGraphics;
			foreach( Row row in _fixedHeaderRows )
				row.UpdateHeight( graphics );
			foreach( Row row in _fixedFooterRows )
				row.UpdateHeight( graphics );
			if( _heightsDirty )
			{
				foreach( Row row in _bodyRows )
					row.UpdateHeight( graphics );
			}
			_heightsDirty = false;
		}

		private Rectangle InnerRectangle
		{
			get
			{
				Rectangle inner = this.ClientRectangle;
				int border = ( _borderStyle == BorderStyle.Fixed3D ) ? 2 : ( _borderStyle == BorderStyle.FixedSingle ? 1 : 0 );
				inner.Inflate( -border, -border );
				return inner;
			}
		}

		/// <summary>Places the columns in display order; the first FixedColumnSplitter.Position ones do not scroll.</summary>
		private void LayoutColumns( int dataWidth, int top, int bottom, out int scrollWidth, out int scrollArea )
		{
			int fixedCount = _fixedColumnSplitter.Position;
			ArrayList order = this.Columns.DisplayOrder;
			int fixedWidth = 0;
			for( int i = 0; i < order.Count && i < fixedCount; i++ )
			{
				Column column = ( Column )order[ i ];
				if( column.Visible )
					fixedWidth += column.Width;
			}
			fixedWidth = Math.Min( fixedWidth, dataWidth );
			scrollArea = dataWidth - fixedWidth;
			scrollWidth = 0;
			for( int i = fixedCount; i < order.Count; i++ )
			{
				Column column = ( Column )order[ i ];
				if( column.Visible )
					scrollWidth += column.Width;
			}
			_horizontalOffset = Math.Max( 0, Math.Min( _horizontalOffset, scrollWidth - scrollArea ) );

			_displayedColumns.Clear();
			int x = 0;
			for( int i = 0; i < order.Count; i++ )
			{
				Column column = ( Column )order[ i ];
				column.IsFixed = i < fixedCount;
				if( i == fixedCount )
					x = fixedWidth;
				column.DisplayX = column.IsFixed ? x : x - _horizontalOffset;
				// A hidden column has no place on screen: a negative width, taking no room.
				column.DisplayWidth = column.Visible ? column.Width : -1;
				if( column.Visible )
				{
					x += column.DisplayWidth;
					_displayedColumns.Add( column );
				}
			}
			_fixedColumnsArea = new Rectangle( _dataLeft, top, fixedWidth, Math.Max( 0, bottom - top ) );
			_scrollColumnsArea = new Rectangle( _dataLeft + fixedWidth, top, scrollArea, Math.Max( 0, bottom - top ) );
		}

		/// <summary>Stacks the fixed header rows from the top, the fixed footer rows at the bottom and the body rows from the first shown one.</summary>
		private void PlaceRows( int top, int bottom, int dataWidth )
		{
			int y = top;
			foreach( Row row in _fixedHeaderRows )
				y = this.PlaceRow( row, y, dataWidth, row.Visible ? RowRegion.FixedHeader : RowRegion.None );
			_headerArea = new Rectangle( _dataLeft, top, dataWidth, Math.Max( 0, Math.Min( y, bottom ) - top ) );
			int footerTop = bottom;
			foreach( Row row in _fixedFooterRows )
			{
				if( row.Visible )
					footerTop -= row.Height;
			}
			footerTop = Math.Max( footerTop, _headerArea.Bottom );
			y = footerTop;
			foreach( Row row in _fixedFooterRows )
				y = this.PlaceRow( row, y, dataWidth, row.Visible ? RowRegion.FixedFooter : RowRegion.None );
			_footerArea = new Rectangle( _dataLeft, footerTop, dataWidth, Math.Max( 0, bottom - footerTop ) );
			_bodyArea = new Rectangle( _dataLeft, _headerArea.Bottom, dataWidth, Math.Max( 0, footerTop - _headerArea.Bottom ) );
			y = _bodyArea.Top;
			for( int i = _firstBodyRow - 1; i >= 0; i-- )
			{
				Row row = ( Row )_bodyRows[ i ];
				y -= row.Height;
				this.PlaceRow( row, y, dataWidth, RowRegion.Body );
			}
			y = _bodyArea.Top;
			for( int i = _firstBodyRow; i < _bodyRows.Count; i++ )
				y = this.PlaceRow( ( Row )_bodyRows[ i ], y, dataWidth, RowRegion.Body );
		}

		private int PlaceRow( Row row, int y, int width, RowRegion region )
		{
			row._region = region;
			if( region == RowRegion.None )
			{
				row._bounds = Rectangle.Empty;
				return y;
			}
			row._bounds = new Rectangle( _dataLeft, y, width, row.Height );
			return y + row._bounds.Height;
		}

		private int BodyBottom()
		{
			return ( _bodyRows.Count == 0 ) ? _bodyArea.Top : ( ( Row )_bodyRows[ _bodyRows.Count - 1 ] )._bounds.Bottom;
		}

		/// <summary>How many body rows from the given one fit whole in the body.</summary>
		private int RowsFitting( int first )
		{
			int height = 0;
			int count = 0;
			for( int i = first; i < _bodyRows.Count; i++ )
			{
				height += ( ( Row )_bodyRows[ i ] ).Height;
				if( height > _bodyArea.Height )
					break;
				count++;
			}
			return Math.Max( 1, count );
		}

		private void UpdateScrollBars( Rectangle inner, bool vertical, bool horizontal, int scrollWidth, int scrollArea )
		{
			_settingScrollBars = true;
			try
			{
				int barWidth = _vScrollBar.Width;
				int barHeight = _hScrollBar.Height;
				_vScrollBar.Bounds = new Rectangle( inner.Right - barWidth, inner.Top, barWidth, Math.Max( 0, inner.Height - ( horizontal ? barHeight : 0 ) ) );
				_hScrollBar.Bounds = new Rectangle( inner.Left, inner.Bottom - barHeight, Math.Max( 0, inner.Width - ( vertical ? barWidth : 0 ) ), barHeight );
				if( vertical )
				{
					_vScrollBar.Maximum = Math.Max( 0, _bodyRows.Count - 1 );
					_vScrollBar.LargeChange = this.RowsFitting( Math.Max( 0, _bodyRows.Count - 1 - this.RowsFittingBackwards() ) );
					_vScrollBar.Value = Math.Min( _firstBodyRow, _vScrollBar.Maximum );
				}
				if( horizontal )
				{
					_hScrollBar.Maximum = Math.Max( 0, scrollWidth - 1 );
					_hScrollBar.LargeChange = Math.Max( 1, scrollArea );
					_hScrollBar.SmallChange = 20;
					_hScrollBar.Value = Math.Min( _horizontalOffset, _hScrollBar.Maximum );
				}
				_vScrollBar.Visible = vertical;
				_hScrollBar.Visible = horizontal;
			}
			finally
			{
				_settingScrollBars = false;
			}
		}

		private int RowsFittingBackwards()
		{
			int height = 0;
			int count = 0;
			for( int i = _bodyRows.Count - 1; i >= 0; i-- )
			{
				height += ( ( Row )_bodyRows[ i ] ).Height;
				if( height > _bodyArea.Height )
					break;
				count++;
			}
			return Math.Max( 0, count - 1 );
		}

		private void vScrollBar_ValueChanged( object sender, EventArgs e )
		{
			if( _settingScrollBars )
				return;
			_firstBodyRow = _vScrollBar.Value;
			this.EndCellEdit( true );
			this.InvalidateLayout( false );
		}

		private void hScrollBar_ValueChanged( object sender, EventArgs e )
		{
			if( _settingScrollBars )
				return;
			_horizontalOffset = _hScrollBar.Value;
			this.EndCellEdit( true );
			this.InvalidateLayout( false );
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			this.InvalidateLayout( false );
		}

		protected override void OnFontChanged( EventArgs e )
		{
			base.OnFontChanged( e );
			this.InvalidateLayout( false );
		}

		public Row FirstVisibleRow
		{
			get
			{
				this.EnsureLayout();
				return ( _bodyRows.Count == 0 ) ? null : ( Row )_bodyRows[ _firstBodyRow ];
			}
			set
			{
				this.EnsureLayout();
				int index = _bodyRows.IndexOf( value );
				if( index < 0 )
					return;
				_firstBodyRow = index;
				this.InvalidateLayout( false );
			}
		}

		/// <summary>Scrolls the least needed for the row to show whole.</summary>
		internal void BringIntoView( Row row )
		{
			this.EnsureLayout();
			int index = _bodyRows.IndexOf( row );
			if( index < 0 )
				return;
			if( index < _firstBodyRow )
			{
				_firstBodyRow = index;
			}
			else
			{
				int height = 0;
				for( int i = _firstBodyRow; i <= index; i++ )
					height += ( ( Row )_bodyRows[ i ] ).Height;
				while( height > _bodyArea.Height && _firstBodyRow < index )
					height -= ( ( Row )_bodyRows[ _firstBodyRow++ ] ).Height;
			}
			this.InvalidateLayout( false );
			this.EnsureLayout();
		}

		#endregion

		#region Painting

		protected override void OnPaint( PaintEventArgs e )
		{
			Graphics graphics = e.Graphics;
			using( SolidBrush brush = new SolidBrush( this.BackColor ) )
				graphics.FillRectangle( brush, this.ClientRectangle );
			if( _initCount == 0 )
			{
				// Header rows may fit their heights to what changed without telling the grid (merge regions), so each paint lays out again.
				_layoutDirty = true;
				this.EnsureLayout();
				this.PaintBackgroundImage( graphics );
				foreach( Row row in _fixedHeaderRows )
					this.PaintRow( graphics, row, _headerArea );
				for( int i = _firstBodyRow; i < _bodyRows.Count; i++ )
				{
					Row row = ( Row )_bodyRows[ i ];
					if( row._bounds.Top >= _bodyArea.Bottom )
						break;
					this.PaintRow( graphics, row, _bodyArea );
				}
				foreach( Row row in _fixedFooterRows )
					this.PaintRow( graphics, row, _footerArea );
				if( _fixedColumnsArea.Width > 0 )
					graphics.DrawLine( SystemPens.ControlDark, _fixedColumnsArea.Right - 1, _fixedColumnsArea.Top, _fixedColumnsArea.Right - 1, _fixedColumnsArea.Bottom );
			}
			if( _borderStyle == BorderStyle.Fixed3D )
				ControlPaint.DrawBorder3D( graphics, this.ClientRectangle, Border3DStyle.Sunken );
			else if( _borderStyle == BorderStyle.FixedSingle )
				ControlPaint.DrawBorder( graphics, this.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid );
			base.OnPaint( e );
		}

		private void PaintBackgroundImage( Graphics graphics )
		{
			Image image = this.BackgroundImage;
			if( image == null )
				return;
			Rectangle area = Rectangle.Union( _headerArea, Rectangle.Union( _bodyArea, _footerArea ) );
			switch( _backgroundImageStyle )
			{
				case ImageStyle.Stretch:
				case ImageStyle.Fit:
					graphics.DrawImage( image, area );
					break;
				case ImageStyle.Centered:
					graphics.DrawImage( image, area.Left + ( area.Width - image.Width ) / 2, area.Top + ( area.Height - image.Height ) / 2, image.Width, image.Height );
					break;
				case ImageStyle.Normal:
					graphics.DrawImage( image, area.Left, area.Top, image.Width, image.Height );
					break;
				default:
					using( TextureBrush brush = new TextureBrush( image ) )
						graphics.FillRectangle( brush, area );
					break;
			}
		}

		/// <summary>Paints a row clipped to its area with the origin at its corner, and its row selector.</summary>
		private void PaintRow( Graphics graphics, Row row, Rectangle area )
		{
			Rectangle bounds = row._bounds;
			Rectangle clip = Rectangle.Intersect( bounds, area );
			if( clip.Width <= 0 || clip.Height <= 0 )
				return;
			System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
			graphics.SetClip( clip );
			graphics.TranslateTransform( bounds.X, bounds.Y );
			row.PaintSelected = row is DataRow && _selectedRows.Contains( row );
			row.Paint( new GridPaintEventArgs( graphics ) );
			row.PaintSelected = false;
			graphics.Restore( state );
			if( _rowSelectorPane.Visible )
			{
				Rectangle selector = Rectangle.Intersect( new Rectangle( _dataLeft - RowSelectorWidth, bounds.Y, RowSelectorWidth, bounds.Height ), new Rectangle( _dataLeft - RowSelectorWidth, clip.Y, RowSelectorWidth, clip.Height ) );
				graphics.FillRectangle( ( _rowSelectorPane.HotTracking && row == _hoverRow ) ? SystemBrushes.ControlLight : SystemBrushes.Control, selector );
				graphics.DrawLine( SystemPens.ControlDark, selector.Left, bounds.Bottom - 1, selector.Right - 1, bounds.Bottom - 1 );
				if( row == _currentRow )
				{
					int middle = bounds.Y + bounds.Height / 2;
					graphics.FillPolygon( SystemBrushes.ControlText, new Point[] { new Point( selector.Left + 4, middle - 4 ), new Point( selector.Left + 4, middle + 4 ), new Point( selector.Left + 8, middle ) } );
				}
			}
		}

		#endregion

		#region Mouse and keyboard

		/// <summary>The shown row at the point; a point on the row selector pane finds the row beside it.</summary>
		private Row RowAt( Point point )
		{
			this.EnsureLayout();
			point.X = Math.Max( point.X, _dataLeft );
			IList rows = _headerArea.Contains( point ) ? ( IList )_fixedHeaderRows : ( _footerArea.Contains( point ) ? ( IList )_fixedFooterRows : ( _bodyArea.Contains( point ) ? _bodyRows : null ) );
			if( rows == null )
				return null;
			foreach( Row row in rows )
			{
				if( row._bounds.Top <= point.Y && point.Y < row._bounds.Bottom )
					return row;
			}
			return null;
		}

		private Cell CellAt( Row row, Point point )
		{
			CellRow cellRow = row as CellRow;
			if( cellRow == null )
				return null;
			foreach( Column column in _displayedColumns )
			{
				Rectangle region = column.IsFixed ? _fixedColumnsArea : _scrollColumnsArea;
				int left = _dataLeft + column.DisplayX;
				if( region.Contains( point ) && left <= point.X && point.X < left + column.DisplayWidth )
					return cellRow.GetCell( column );
			}
			return null;
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			if( !this.Focused )
				this.Focus();
			Row row = this.RowAt( e.Location );
			Cell cell = this.CellAt( row, e.Location );
			_pressedRow = row;
			_pressedCell = cell;
			if( row == null || ( e.Button != MouseButtons.Left && e.Button != MouseButtons.Right ) )
				return;
			if( row is GroupManagerRow )
			{
				Group group = row._parentGroup as Group;
				if( group != null && e.Button == MouseButtons.Left )
				{
					if( group.Collapsed )
						group.Expand();
					else
						group.Collapse();
				}
				return;
			}
			if( cell is ColumnManagerCell && e.Button == MouseButtons.Left && cell.ParentColumn != null )
			{
				this.SortBy( cell.ParentColumn );
				return;
			}
			if( !( row is DataRow ) || !row.CanBeCurrent )
				return;
			bool wasCurrent = cell != null && cell == this.CurrentCell;
			this.SetCurrent( row, ( cell == null ) ? _currentColumn : cell.ParentColumn, e.Button == MouseButtons.Left );
			if( e.Button == MouseButtons.Right )
			{
				if( !row.IsSelected && row.CanBeSelected && _selectionMode != SelectionMode.None )
					_selectedRows.ResetTo( row );
				return;
			}
			this.SelectByUser( row, Control.ModifierKeys );
			if( cell != null && !cell.ReadOnly && ( _singleClickEdit || wasCurrent || e.Clicks > 1 ) )
				this.BeginCellEdit( cell );
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );
			if( e.Button != MouseButtons.Left )
				return;
			Row row = this.RowAt( e.Location );
			Cell cell = this.CellAt( row, e.Location );
			if( cell != null && cell == _pressedCell )
				cell.RaiseClick();
			if( row != null && row == _pressedRow )
				row.RaiseClick();
		}

		protected override void OnDoubleClick( EventArgs e )
		{
			if( _pressedCell != null )
				_pressedCell.RaiseDoubleClick();
			if( _pressedRow != null )
				_pressedRow.RaiseDoubleClick();
			base.OnDoubleClick( e );
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
			Row row = this.RowAt( e.Location );
			this.SetHover( row, this.CellAt( row, e.Location ) );
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			this.SetHover( null, null );
			base.OnMouseLeave( e );
		}

		private void SetHover( Row row, Cell cell )
		{
			if( cell != _hoverCell )
			{
				Cell previous = _hoverCell;
				_hoverCell = cell;
				if( previous != null )
					previous.RaiseMouseLeave();
				if( cell != null )
					cell.RaiseMouseEnter();
			}
			if( row != _hoverRow )
			{
				Row previous = _hoverRow;
				_hoverRow = row;
				if( previous != null )
					previous.RaiseMouseLeave();
				if( row != null )
					row.RaiseMouseEnter();
				if( _rowSelectorPane.HotTracking )
					this.Invalidate();
			}
		}

		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );
			this.EnsureLayout();
			int first = Math.Max( 0, Math.Min( _firstBodyRow - e.Delta / 40, _bodyRows.Count - 1 - this.RowsFittingBackwards() ) );
			if( first != _firstBodyRow )
			{
				_firstBodyRow = first;
				this.EndCellEdit( true );
				this.InvalidateLayout( false );
			}
		}

		/// <summary>A click on a column header sorts by that column alone, ascending first, then the other way.</summary>
		private void SortBy( Column column )
		{
			SortDirection direction = ( column.SortDirection == SortDirection.Ascending ) ? SortDirection.Descending : SortDirection.Ascending;
			foreach( Column other in new ArrayList( _sortedColumns ) )
			{
				if( other != column )
					other.SortDirection = SortDirection.None;
			}
			column.SortDirection = direction;
		}

		protected override bool IsInputKey( Keys keyData )
		{
			switch( keyData & Keys.KeyCode )
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
					return true;
			}
			return base.IsInputKey( keyData );
		}

		/// <summary>Arrows, page keys, Home and End move the current row (Shift extends the selection); F2 edits the current cell.</summary>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );
			if( e.Handled )
				return;
			this.EnsureLayout();
			int index = _bodyRows.IndexOf( _currentRow );
			int page = this.RowsFitting( Math.Max( 0, _firstBodyRow ) );
			switch( e.KeyCode )
			{
				case Keys.Up:
					this.MoveCurrent( index - 1, -1, e.Modifiers );
					break;
				case Keys.Down:
					this.MoveCurrent( index + 1, 1, e.Modifiers );
					break;
				case Keys.PageUp:
					this.MoveCurrent( Math.Max( 0, index - page ), -1, e.Modifiers );
					break;
				case Keys.PageDown:
					this.MoveCurrent( Math.Min( _bodyRows.Count - 1, index + page ), 1, e.Modifiers );
					break;
				case Keys.Home:
					this.MoveCurrent( 0, 1, e.Modifiers );
					break;
				case Keys.End:
					this.MoveCurrent( _bodyRows.Count - 1, -1, e.Modifiers );
					break;
				case Keys.Left:
				case Keys.Right:
					int column = _displayedColumns.IndexOf( _currentColumn ) + ( e.KeyCode == Keys.Left ? -1 : 1 );
					if( column >= 0 && column < _displayedColumns.Count )
						this.SetCurrent( _currentRow, ( Column )_displayedColumns[ column ], false );
					break;
				case Keys.F2:
					if( this.CurrentCell != null && !this.CurrentCell.ReadOnly )
						this.BeginCellEdit( this.CurrentCell );
					break;
				default:
					return;
			}
			e.Handled = true;
		}

		private void MoveCurrent( int index, int step, Keys modifiers )
		{
			for( ; index >= 0 && index < _bodyRows.Count; index += step )
			{
				Row row = ( Row )_bodyRows[ index ];
				if( !( row is DataRow ) || !row.CanBeCurrent )
					continue;
				this.SetCurrent( row, _currentColumn, false );
				this.SelectByUser( row, modifiers & Keys.Shift );
				this.BringIntoView( row );
				return;
			}
		}

		#endregion

		#region Cell editing

		/// <summary>Shows the cell's editor control over the cell (or below it when not in place) holding the cell's value.</summary>
		internal void BeginCellEdit( Cell cell )
		{
			if( cell == _editCell )
				return;
			this.EndCellEdit( true );
			CellRow row = cell.ParentRow;
			Column column = cell.ParentColumn;
			if( row == null || row._grid != this || column == null || cell.ReadOnly )
				return;
			this.SetCurrent( row, column, false );
			this.BringIntoView( row );
			Rectangle bounds = Rectangle.Intersect( cell.Bounds, cell.Viewport );
			if( bounds.Width <= 0 || bounds.Height <= 0 )
				return;
			CellEditorManager manager = cell.CellEditorManager;
			if( manager == null )
			{
				if( _textEditor == null )
					_textEditor = new CellEditorManager( new TextBox(), "Text", true, false );
				manager = _textEditor;
			}
			Control editor = manager.TemplateControl;
			_editCell = cell;
			_editManager = manager;
			if( manager.InPlace )
				editor.Bounds = bounds;
			else
				editor.Location = new Point( bounds.Left, bounds.Bottom );
			manager.SetEditorValue( cell.Value );
			this.Controls.Add( editor );
			editor.Visible = true;
			editor.BringToFront();
			editor.KeyDown += new KeyEventHandler( this.editor_KeyDown );
			editor.Leave += new EventHandler( this.editor_Leave );
			editor.Focus();
			this.Invalidate();
		}

		/// <summary>Removes the editor; a commit writes its value to the cell (text converted to the column's type; text that does not convert is refused and the cell keeps its value).</summary>
		internal void EndCellEdit( bool commit )
		{
			Cell cell = _editCell;
			if( cell == null )
				return;
			CellEditorManager manager = _editManager;
			Control editor = manager.TemplateControl;
			_editCell = null;
			_editManager = null;
			editor.KeyDown -= new KeyEventHandler( this.editor_KeyDown );
			editor.Leave -= new EventHandler( this.editor_Leave );
			bool focused = editor.ContainsFocus;
			if( commit )
			{
				object value = manager.GetEditorValue();
				Type type = ( cell.ParentColumn == null ) ? null : cell.ParentColumn.DataType;
				if( value is string && type != null && type != typeof( object ) && type != typeof( string ) )
				{
					try
					{
						value = Convert.ChangeType( value, type );
					}
					catch( FormatException )
					{
						commit = false;
					}
					catch( OverflowException )
					{
						commit = false;
					}
				}
				if( commit )
					cell.Value = value;
			}
			this.Controls.Remove( editor );
			if( focused )
				this.Focus();
			this.Invalidate();
		}

		private void editor_KeyDown( object sender, KeyEventArgs e )
		{
			if( e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape )
			{
				this.EndCellEdit( e.KeyCode == Keys.Enter );
				e.Handled = true;
			}
		}

		private void editor_Leave( object sender, EventArgs e )
		{
			this.EndCellEdit( true );
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing && _gridLinePen != null )
			{
				_gridLinePen.Dispose();
				_gridLinePen = null;
			}
			base.Dispose( disposing );
		}
	}

	/// <summary>Sorts rows by the values of the sorted columns (stable: equal rows keep their order).</summary>
	internal class RowSorter : IComparer
	{
		private Column[] _columns;

		private RowSorter( Column[] columns )
		{
			_columns = columns;
		}

		internal static ArrayList Sort( ArrayList rows, ArrayList columns )
		{
			object[][] items = new object[ rows.Count ][];
			for( int i = 0; i < rows.Count; i++ )
			{
				DataRow row = ( DataRow )rows[ i ];
				object[] item = new object[ columns.Count + 2 ];
				for( int c = 0; c < columns.Count; c++ )
				{
					Cell cell = row.Cells[ ( ( Column )columns[ c ] ).FieldName ];
					item[ c ] = ( cell == null ) ? null : cell.Value;
				}
				item[ columns.Count ] = i;
				item[ columns.Count + 1 ] = row;
				items[ i ] = item;
			}
			Array.Sort( items, new RowSorter( ( Column[] )columns.ToArray( typeof( Column ) ) ) );
			ArrayList sorted = new ArrayList( rows.Count );
			foreach( object[] item in items )
				sorted.Add( item[ columns.Count + 1 ] );
			return sorted;
		}

		public int Compare( object x, object y )
		{
			object[] a = ( object[] )x;
			object[] b = ( object[] )y;
			for( int c = 0; c < _columns.Length; c++ )
			{
				int result = CompareValues( a[ c ], b[ c ] );
				if( result != 0 )
					return ( _columns[ c ].SortDirection == SortDirection.Descending ) ? -result : result;
			}
			return ( ( int )a[ _columns.Length ] ).CompareTo( ( int )b[ _columns.Length ] );
		}

		/// <summary>Empty values first; values of one comparable type by their order; others by their text.</summary>
		internal static int CompareValues( object a, object b )
		{
			bool aEmpty = a == null || a == DBNull.Value;
			bool bEmpty = b == null || b == DBNull.Value;
			if( aEmpty || bEmpty )
				return ( aEmpty ? 0 : 1 ) - ( bEmpty ? 0 : 1 );
			if( a.GetType() == b.GetType() && a is IComparable )
				return ( ( IComparable )a ).CompareTo( b );
			return string.Compare( a.ToString(), b.ToString(), StringComparison.CurrentCulture );
		}

		internal class ValueComparer : IComparer
		{
			private bool _descending;

			internal ValueComparer( bool descending )
			{
				_descending = descending;
			}

			public int Compare( object x, object y )
			{
				int result = CompareValues( x, y );
				return _descending ? -result : result;
			}
		}
	}
}
