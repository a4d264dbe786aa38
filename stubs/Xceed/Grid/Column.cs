// Stand-in for the Xceed.Grid component library (no registry serves it): columns and the fixed
// column splitter, written from the project's callers.
using System;
using System.Drawing;
using Xceed.Grid.Editors;
using Xceed.Grid.Reporting;
using Xceed.Grid.Viewers;

namespace Xceed.Grid
{
	public class Column : VisualGridElement
	{
		internal GridControl _grid;
		internal int DisplayX;
		internal int DisplayWidth;
		internal bool IsFixed;
		private string _fieldName;
		private string _title;
		private Type _dataType = typeof( object );
		private int _width = 75;
		private int _minWidth;
		private int _maxWidth = -1;
		private bool _visible = true;
		private int _pendingVisibleIndex = -1;
		private bool? _readOnly;
		private SortDirection _sortDirection = SortDirection.None;
		private string _nullText;
		private GridComboBox _cellEditor;
		private CellEditorManager _cellEditorManager;
		private CellEditorDisplayConditions? _cellEditorDisplayConditions;
		private ICellViewer _cellViewer;
		private CellViewerManager _cellViewerManager;
		private HorizontalAlignment _horizontalAlignment = HorizontalAlignment.Default;

		public Column()
		{
		}

		public Column( string fieldName )
		{
			_fieldName = fieldName;
		}

		public void Initialize( string fieldName, Type dataType )
		{
			_fieldName = fieldName;
			_dataType = dataType;
			if( _grid != null )
				_grid.OnColumnsChanged();
		}

		public override GridControl GridControl
		{
			get { return _grid; }
		}

		public string FieldName
		{
			get { return _fieldName; }
		}

		public Type DataType
		{
			get { return _dataType; }
		}

		/// <summary>The header text; the field name until a title is set.</summary>
		public string Title
		{
			get { return ( _title != null ) ? _title : ( _fieldName == null ? string.Empty : _fieldName ); }
			set
			{
				_title = value;
				this.Invalidate();
			}
		}

		public int Index
		{
			get { return ( _grid == null ) ? -1 : _grid.Columns.IndexOf( this ); }
		}

		public new ColumnReportStyle ReportStyle
		{
			get { return ( ColumnReportStyle )base.ReportStyle; }
		}

		internal override Reporting.GridElementReportStyle CreateReportStyle()
		{
			return new ColumnReportStyle();
		}

		#region Width and visibility

		/// <summary>The width kept within MinWidth and MaxWidth (a negative MaxWidth sets no maximum).</summary>
		public int Width
		{
			get
			{
				int width = Math.Max( _width, _minWidth );
				return ( _maxWidth >= 0 ) ? Math.Min( width, _maxWidth ) : width;
			}
			set
			{
				_width = value;
				this.InvalidateLayout();
			}
		}

		public int MinWidth
		{
			get { return _minWidth; }
			set
			{
				_minWidth = value;
				this.InvalidateLayout();
			}
		}

		public int MaxWidth
		{
			get { return _maxWidth; }
			set
			{
				_maxWidth = value;
				this.InvalidateLayout();
			}
		}

		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				this.InvalidateLayout();
			}
		}

		/// <summary>The column's own visibility, whatever hides it in a report.</summary>
		internal bool VisibleNonAmbient
		{
			get { return _visible; }
		}

		/// <summary>The column's place in display order, counting hidden columns too.</summary>
		public int VisibleIndex
		{
			get { return ( _grid == null ) ? _pendingVisibleIndex : _grid.Columns.GetVisibleIndex( this ); }
			set
			{
				if( _grid == null )
					_pendingVisibleIndex = value;
				else
					_grid.Columns.SetVisibleIndex( this, value );
			}
		}

		internal int PendingVisibleIndex
		{
			get { return _pendingVisibleIndex; }
		}

		public bool IsFirstDisplayable
		{
			get { return ( _grid != null ) && ( _grid.FirstDisplayableColumn == this ); }
		}

		#endregion

		#region Settings its data cells take

		/// <summary>Its own setting, else the grid's.</summary>
		public bool ReadOnly
		{
			get { return _readOnly.HasValue ? _readOnly.Value : ( _grid != null && _grid.ReadOnly ); }
			set { _readOnly = value; }
		}

		/// <summary>Setting a direction adds the column to the grid's sorted columns; None removes it.</summary>
		public SortDirection SortDirection
		{
			get { return _sortDirection; }
			set
			{
				_sortDirection = value;
				if( _grid != null )
					_grid.OnColumnSortChanged( this );
			}
		}

		public string NullText
		{
			get { return _nullText; }
			set
			{
				_nullText = value;
				this.Invalidate();
			}
		}

		/// <summary>A combo box that edits the column's text, as a cell editor manager would.</summary>
		public GridComboBox CellEditor
		{
			get { return _cellEditor; }
			set
			{
				_cellEditor = value;
				_cellEditorManager = ( value == null ) ? null : new CellEditorManager( value, "Text", true, false );
			}
		}

		public CellEditorManager CellEditorManager
		{
			get { return _cellEditorManager; }
			set { _cellEditorManager = value; }
		}

		public CellEditorDisplayConditions CellEditorDisplayConditions
		{
			get
			{
				if( _cellEditorDisplayConditions.HasValue )
					return _cellEditorDisplayConditions.Value;
				return ( _grid == null ) ? CellEditorDisplayConditions.None : _grid.CellEditorDisplayConditions;
			}
			set { _cellEditorDisplayConditions = value; }
		}

		public ICellViewer CellViewer
		{
			get { return _cellViewer; }
			set
			{
				_cellViewer = value;
				this.Invalidate();
			}
		}

		public CellViewerManager CellViewerManager
		{
			get { return _cellViewerManager; }
			set
			{
				_cellViewerManager = value;
				this.Invalidate();
			}
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return _horizontalAlignment; }
			set
			{
				_horizontalAlignment = value;
				this.Invalidate();
			}
		}

		#endregion

		protected override Color AmbientBackColor
		{
			get { return ( _grid == null ) ? Color.Empty : _grid.BackColor; }
		}

		protected override Color AmbientForeColor
		{
			get { return ( _grid == null ) ? Color.Empty : _grid.ForeColor; }
		}

		internal override Font AmbientFont
		{
			get { return ( _grid == null ) ? null : _grid.Font; }
		}

		/// <summary>The column's strip of the grid.</summary>
		internal override Rectangle Bounds
		{
			get
			{
				if( _grid == null )
					return Rectangle.Empty;
				_grid.EnsureLayout();
				Rectangle region = _grid.GetColumnRegion( this );
				return new Rectangle( _grid.DataLeft + this.DisplayX, region.Y, this.DisplayWidth, region.Height );
			}
		}

		internal override Rectangle Viewport
		{
			get { return ( _grid == null ) ? Rectangle.Empty : _grid.GetColumnRegion( this ); }
		}
	}

	/// <summary>The number of columns, in display order, that stay in place when the grid scrolls sideways.</summary>
	public class FixedColumnSplitter
	{
		private GridControl _grid;
		private int _position;

		internal FixedColumnSplitter( GridControl grid )
		{
			_grid = grid;
		}

		public int Position
		{
			get { return _position; }
			set
			{
				_position = Math.Max( 0, value );
				_grid.InvalidateLayout( false );
			}
		}
	}
}
