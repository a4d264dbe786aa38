// Stand-in for the Xceed.Grid component library (no registry serves it): cells (value, display text,
// viewers, editors, read-only and colours taken from row, column and grid), written from the callers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Editors;
using Xceed.Grid.Viewers;

namespace Xceed.Grid
{
	public abstract class Cell : VisualGridElement
	{
		private CellRow _row;
		private Column _column;
		private string _fieldName;
		private object _value;
		private ICellViewer _cellViewer;
		private CellEditorManager _cellEditorManager;
		private HorizontalAlignment _horizontalAlignment = HorizontalAlignment.Default;
		private bool? _readOnly;

		/// <summary>A designer cell: its field is named later by Initialize.</summary>
		protected Cell()
		{
		}

		protected Cell( Column parentColumn )
		{
			_column = parentColumn;
			_fieldName = parentColumn.FieldName;
		}

		protected Cell( Cell template )
			: base( template )
		{
			_column = template.ParentColumn;
			_fieldName = template.FieldName;
			_value = template._value;
			_cellViewer = template._cellViewer;
			_cellEditorManager = template._cellEditorManager;
			_horizontalAlignment = template._horizontalAlignment;
			_readOnly = template._readOnly;
		}

		protected abstract Cell CreateInstance();

		internal Cell Clone()
		{
			return this.CreateInstance();
		}

		public void Initialize( string fieldName )
		{
			_fieldName = fieldName;
		}

		internal void SetParentRow( CellRow row )
		{
			_row = row;
		}

		public override GridControl GridControl
		{
			get { return ( _row == null ) ? null : _row.GridControl; }
		}

		public CellRow ParentRow
		{
			get { return _row; }
		}

		public string FieldName
		{
			get { return ( _fieldName == null && _column != null ) ? _column.FieldName : _fieldName; }
		}

		/// <summary>The grid's column of the cell's field; a cell outside a grid keeps the column it was made for.</summary>
		public Column ParentColumn
		{
			get
			{
				GridControl grid = this.GridControl;
				string fieldName = this.FieldName;
				if( grid != null && fieldName != null )
				{
					Column column = grid.Columns[ fieldName ];
					if( column != null )
						return column;
				}
				return _column;
			}
		}

		#region Value

		public object Value
		{
			get { return this.GetValue(); }
			set
			{
				this.SetValue( value );
				GridControl grid = this.GridControl;
				if( grid != null )
					grid.OnCellValueChanged( this );
			}
		}

		protected virtual object GetValue()
		{
			return _value;
		}

		protected virtual void SetValue( object value )
		{
			_value = value;
		}

		public string GetDisplayText()
		{
			object value = this.Value;
			if( value == null || value == DBNull.Value )
			{
				Column column = ( this is DataCell ) ? this.ParentColumn : null;
				return ( column != null && column.NullText != null ) ? column.NullText : string.Empty;
			}
			CellViewerManager viewer = this.CellViewerManager;
			return ( viewer == null ) ? value.ToString() : viewer.GetText( value );
		}

		/// <summary>A new format (the caller disposes it) aligned as the cell is.</summary>
		public StringFormat GetDisplayStringFormat()
		{
			StringFormat format = new StringFormat();
			switch( this.HorizontalAlignment )
			{
				case HorizontalAlignment.Center:
					format.Alignment = StringAlignment.Center;
					break;
				case HorizontalAlignment.Right:
					format.Alignment = StringAlignment.Far;
					break;
				default:
					format.Alignment = StringAlignment.Near;
					break;
			}
			format.LineAlignment = StringAlignment.Center;
			format.Trimming = StringTrimming.EllipsisCharacter;
			return format;
		}

		#endregion

		#region Viewers, editors and settings taken from the column

		/// <summary>Data cells take the viewer, viewer manager and editor of their column unless they have their own.</summary>
		public ICellViewer CellViewer
		{
			get
			{
				if( _cellViewer != null || !( this is DataCell ) )
					return _cellViewer;
				Column column = this.ParentColumn;
				return ( column == null ) ? null : column.CellViewer;
			}
			set
			{
				_cellViewer = value;
				this.Invalidate();
			}
		}

		public CellViewerManager CellViewerManager
		{
			get
			{
				if( this.IsCellViewerManagerAmbient && this is DataCell )
				{
					Column column = this.ParentColumn;
					if( column != null && column.CellViewerManager != null )
						return column.CellViewerManager;
				}
				return this.DefaultCellViewerManager;
			}
		}

		public virtual bool IsCellViewerManagerAmbient
		{
			get { return true; }
		}

		protected virtual CellViewerManager DefaultCellViewerManager
		{
			get { return CellViewerManager.DefaultViewer; }
		}

		public CellEditorManager CellEditorManager
		{
			get
			{
				if( _cellEditorManager != null || !( this is DataCell ) )
					return _cellEditorManager;
				Column column = this.ParentColumn;
				return ( column == null ) ? null : column.CellEditorManager;
			}
			set { _cellEditorManager = value; }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				Column column = this.ParentColumn;
				if( _horizontalAlignment == HorizontalAlignment.Default && column != null )
					return column.HorizontalAlignment;
				return _horizontalAlignment;
			}
			set
			{
				_horizontalAlignment = value;
				this.Invalidate();
			}
		}

		/// <summary>Its own setting, else the row's when the row defines one, else the column's.</summary>
		public bool ReadOnly
		{
			get
			{
				if( _readOnly.HasValue )
					return _readOnly.Value;
				if( _row != null && _row.IsReadOnlyDefined )
					return _row.ReadOnly;
				Column column = this.ParentColumn;
				if( column != null )
					return column.ReadOnly;
				return ( _row != null ) && _row.ReadOnly;
			}
			set { _readOnly = value; }
		}

		#endregion

		#region Ambient colours and font: the row's own, else the column's own, else the row's

		protected override Color AmbientBackColor
		{
			get
			{
				Column column = this.ParentColumn;
				if( ( _row == null || !_row.HasExplicitBackColor ) && column != null && column.HasExplicitBackColor )
					return column.BackColor;
				return ( _row == null ) ? Color.Empty : _row.BackColor;
			}
		}

		protected override Color AmbientForeColor
		{
			get
			{
				Column column = this.ParentColumn;
				if( ( _row == null || !_row.HasExplicitForeColor ) && column != null && column.HasExplicitForeColor )
					return column.ForeColor;
				return ( _row == null ) ? Color.Empty : _row.ForeColor;
			}
		}

		internal override Font AmbientFont
		{
			get
			{
				Column column = this.ParentColumn;
				if( ( _row == null || !_row.HasExplicitFont ) && column != null && column.HasExplicitFont )
					return column.Font;
				return ( _row == null ) ? null : _row.Font;
			}
		}

		#endregion

		public bool IsCurrent
		{
			get
			{
				GridControl grid = this.GridControl;
				return ( grid != null ) && ( grid.CurrentCell == this );
			}
		}

		public void EnterEdit()
		{
			GridControl grid = this.GridControl;
			if( grid != null )
				grid.BeginCellEdit( this );
		}

		public virtual Borders Borders
		{
			get { return Borders.GridLines; }
		}

		#region Sizes

		protected virtual int GetFittedDisplayHeight( AutoHeightMode mode, int cellDisplayWidth, Graphics graphics, bool printing )
		{
			if( mode == AutoHeightMode.UseMinHeight )
				return ( _row == null ) ? 0 : _row.MinHeight;
			ICellViewer viewer = this.CellViewer;
			int height = ( viewer == null ) ? -1 : viewer.GetFittedHeight( this, mode );
			return ( height >= 0 ) ? height : this.Font.Height + 4;
		}

		protected virtual int GetFittedDisplayWidth( AutoWidthMode mode, Graphics graphics, bool printing )
		{
			ICellViewer viewer = this.CellViewer;
			int width = ( viewer == null ) ? -1 : viewer.GetFittedWidth( this );
			return ( width >= 0 ) ? width : ( int )Math.Ceiling( graphics.MeasureString( this.GetDisplayText(), this.Font ).Width ) + 6;
		}

		internal int FitHeight( int cellDisplayWidth, Graphics graphics )
		{
			return this.GetFittedDisplayHeight( AutoHeightMode.AutoGrow, cellDisplayWidth, graphics, false );
		}

		#endregion

		#region Geometry and painting

		internal override Rectangle Bounds
		{
			get
			{
				Column column = this.ParentColumn;
				if( _row == null || column == null )
					return Rectangle.Empty;
				Rectangle rowBounds = _row.Bounds;
				return new Rectangle( rowBounds.X + column.DisplayX, rowBounds.Y, column.DisplayWidth, rowBounds.Height );
			}
		}

		internal override Rectangle Viewport
		{
			get
			{
				GridControl grid = this.GridControl;
				Column column = this.ParentColumn;
				if( grid == null || column == null )
					return Rectangle.Empty;
				return Rectangle.Intersect( _row.Viewport, grid.GetColumnRegion( column ) );
			}
		}

		/// <summary>True while painting a cell of a selected data row.</summary>
		internal bool IsHighlighted
		{
			get { return ( _row != null ) && _row.PaintSelected; }
		}

		protected override void PaintBackground( GridPaintEventArgs e )
		{
			Color color = this.IsHighlighted ? this.GridControl.SelectionBackColor : this.BackColor;
			using( SolidBrush brush = new SolidBrush( color ) )
				e.Graphics.FillRectangle( brush, this.ClientRectangle );
		}

		/// <summary>The cell's own viewer paints first; when it declines, the viewer manager draws the value.</summary>
		protected override void PaintForeground( GridPaintEventArgs e )
		{
			ICellViewer viewer = this.CellViewer;
			if( viewer != null && viewer.PaintCellValue( e, this ) )
				return;
			CellViewerManager manager = this.CellViewerManager;
			if( manager != null )
				manager.PaintValue( e.Graphics, this.ClientRectangle, this, this.IsHighlighted ? this.GridControl.SelectionForeColor : this.ForeColor );
		}

		internal override void Paint( GridPaintEventArgs e )
		{
			base.Paint( e );
			GridControl grid = this.GridControl;
			Rectangle r = this.ClientRectangle;
			if( this.Borders != Borders.Empty && grid != null )
			{
				e.Graphics.DrawLine( grid.GridLinePen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1 );
				e.Graphics.DrawLine( grid.GridLinePen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1 );
			}
			if( grid != null && grid.ShowFocusRectangle && grid.Focused && this.IsCurrent )
				ControlPaint.DrawFocusRectangle( e.Graphics, new Rectangle( 0, 0, r.Width - 1, r.Height - 1 ) );
		}

		#endregion
	}

	public class DataCell : Cell
	{
		public DataCell()
		{
		}

		public DataCell( Column parentColumn )
			: base( parentColumn )
		{
		}

		protected DataCell( DataCell template )
			: base( template )
		{
		}

		protected override Cell CreateInstance()
		{
			return new DataCell( this );
		}
	}

	/// <summary>A column header: shows the column's title and sort direction; a click sorts by the column.</summary>
	public class ColumnManagerCell : Cell
	{
		private string _accessibleName;

		public ColumnManagerCell()
		{
		}

		public ColumnManagerCell( Column parentColumn )
			: base( parentColumn )
		{
		}

		protected ColumnManagerCell( ColumnManagerCell template )
			: base( template )
		{
			_accessibleName = template._accessibleName;
		}

		protected override Cell CreateInstance()
		{
			return new ColumnManagerCell( this );
		}

		public string AccessibleName
		{
			get { return _accessibleName; }
			set { _accessibleName = value; }
		}

		protected override object GetValue()
		{
			Column column = this.ParentColumn;
			return ( column == null ) ? null : column.Title;
		}

		protected override void PaintForeground( GridPaintEventArgs e )
		{
			base.PaintForeground( e );
			Column column = this.ParentColumn;
			if( column == null || column.SortDirection == SortDirection.None || this.CellViewer != null )
				return;
			Rectangle r = this.ClientRectangle;
			int x = r.Right - 10;
			int y = r.Top + r.Height / 2;
			Point[] glyph = ( column.SortDirection == SortDirection.Ascending )
				? new Point[] { new Point( x, y + 2 ), new Point( x + 6, y + 2 ), new Point( x + 3, y - 2 ) }
				: new Point[] { new Point( x, y - 2 ), new Point( x + 6, y - 2 ), new Point( x + 3, y + 2 ) };
			e.Graphics.FillPolygon( SystemBrushes.ControlDark, glyph );
		}
	}

	/// <summary>A cell of a summary row; the statistics are not computed (no caller asks for any).</summary>
	public class SummaryCell : Cell
	{
		private StatFunction _statFunction = StatFunction.None;
		private string _title = string.Empty;
		private string _titleFormat = string.Empty;
		private TitlePosition _titlePosition = TitlePosition.PreferablyLeft;

		public SummaryCell( Column parentColumn )
			: base( parentColumn )
		{
		}

		protected SummaryCell( SummaryCell template )
			: base( template )
		{
			_statFunction = template._statFunction;
			_title = template._title;
			_titleFormat = template._titleFormat;
			_titlePosition = template._titlePosition;
		}

		protected override Cell CreateInstance()
		{
			return new SummaryCell( this );
		}

		public StatFunction StatFunction
		{
			get { return _statFunction; }
			set { _statFunction = value; }
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string TitleFormat
		{
			get { return _titleFormat; }
			set { _titleFormat = value; }
		}

		public TitlePosition TitlePosition
		{
			get { return _titlePosition; }
			set { _titlePosition = value; }
		}
	}
}
