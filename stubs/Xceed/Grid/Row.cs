// Stand-in for the Xceed.Grid component library (no registry serves it): rows (data rows, column
// headers, group-by and group headers, text/spacer/summary rows), written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using Xceed.Grid.Collections;
using Xceed.Grid.Reporting;

namespace Xceed.Grid
{
	public abstract class Row : VisualGridElement
	{
		internal GridControl _grid;
		internal GroupBase _parentGroup;
		internal Rectangle _bounds = Rectangle.Empty;
		internal RowRegion _region = RowRegion.None;
		internal bool PaintSelected;
		private int _height = -1;
		private int _fittedHeight = -1;
		private int _minHeight = -1;
		private bool _visible = true;
		private bool? _canBeCurrent;
		private bool? _canBeSelected;
		private bool _isBeingEdited;

		protected Row()
		{
		}

		/// <summary>The row selector is drawn by the grid's row selector pane.</summary>
		protected Row( RowSelector rowSelector )
		{
		}

		protected Row( Row template )
			: base( template )
		{
			_height = template._height;
			_minHeight = template._minHeight;
			_visible = template._visible;
			_canBeCurrent = template._canBeCurrent;
			_canBeSelected = template._canBeSelected;
		}

		protected abstract Row CreateInstance();

		internal Row Clone()
		{
			return this.CreateInstance();
		}

		public override GridControl GridControl
		{
			get { return _grid; }
		}

		public GroupBase ParentGroup
		{
			get { return ( _parentGroup == null && _grid != null ) ? _grid.MasterGrid : _parentGroup; }
		}

		public new RowReportStyle ReportStyle
		{
			get { return ( RowReportStyle )base.ReportStyle; }
		}

		internal override GridElementReportStyle CreateReportStyle()
		{
			return new RowReportStyle();
		}

		#region Size

		/// <summary>A height set on the row wins; otherwise the grid fits the row at each layout.</summary>
		public int Height
		{
			get
			{
				if( _height >= 0 )
					return _height;
				if( _fittedHeight > 0 )
					return _fittedHeight;
				return Math.Max( this.MinHeight, this.Font.Height + 4 );
			}
			set
			{
				_height = value;
				this.InvalidateLayout();
			}
		}

		public int MinHeight
		{
			get { return ( _minHeight >= 0 ) ? _minHeight : this.DefaultMinHeight; }
			set
			{
				_minHeight = value;
				this.InvalidateLayout();
			}
		}

		protected virtual int DefaultMinHeight
		{
			get { return 0; }
		}

		internal virtual int FitHeight( Graphics graphics )
		{
			return Math.Max( this.MinHeight, this.Font.Height + 4 );
		}

		internal void UpdateHeight( Graphics graphics )
		{
			if( _height < 0 )
				_fittedHeight = Math.Max( 1, this.FitHeight( graphics ) );
		}

		#endregion

		#region State

		public bool Visible
		{
			get { return _visible; }
			set
			{
				if( _visible == value )
					return;
				_visible = value;
				if( _grid != null )
					_grid.InvalidateLayout( true );
			}
		}

		public bool CanBeCurrent
		{
			get { return _canBeCurrent.HasValue ? _canBeCurrent.Value : this.DefaultCanBeCurrent; }
			set { _canBeCurrent = value; }
		}

		public bool CanBeSelected
		{
			get { return _canBeSelected.HasValue ? _canBeSelected.Value : this.DefaultCanBeSelected; }
			set { _canBeSelected = value; }
		}

		protected virtual bool DefaultCanBeCurrent
		{
			get { return true; }
		}

		protected virtual bool DefaultCanBeSelected
		{
			get { return true; }
		}

		public bool IsCurrent
		{
			get { return ( _grid != null ) && ( _grid.CurrentRow == this ); }
		}

		public bool IsSelected
		{
			get { return ( _grid != null ) && _grid.SelectedRows.Contains( this ); }
		}

		/// <summary>True between BeginEdit (or AddNew) and EndEdit, and while one of its cells is edited.</summary>
		public bool IsBeingEdited
		{
			get { return _isBeingEdited || ( _grid != null && _grid.EditedRow == this ); }
		}

		internal void SetBeingEdited( bool value )
		{
			_isBeingEdited = value;
		}

		public void BringIntoView()
		{
			if( _grid != null )
				_grid.BringIntoView( this );
		}

		#endregion

		#region Ambient values come from the grid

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

		#endregion

		internal override Rectangle Bounds
		{
			get
			{
				if( _grid != null )
					_grid.EnsureLayout();
				return _bounds;
			}
		}

		internal override Rectangle Viewport
		{
			get { return ( _grid == null ) ? Rectangle.Empty : _grid.GetViewport( _region ); }
		}
	}

	internal enum RowRegion
	{
		None,
		FixedHeader,
		Body,
		FixedFooter
	}

	public abstract class CellRow : Row
	{
		private CellList _cells;
		private bool? _readOnly;
		internal int _syncedVersion = -1;

		protected CellRow()
		{
			_cells = new CellList( this );
		}

		/// <summary>
		/// The rowSelector argument is dropped here and in Row's matching constructor, so the row
		/// never keeps it, unlike Xceed Grid, where the constructor takes the given selector as the
		/// row's own RowSelector.
		/// </summary>
		protected CellRow( RowSelector rowSelector )
			: base( rowSelector )
		{
			_cells = new CellList( this );
		}

		protected CellRow( CellRow template )
			: base( template )
		{
			_cells = new CellList( this );
			foreach( Cell cell in template._cells )
				_cells.AddInternal( cell.Clone() );
			_readOnly = template._readOnly;
			_syncedVersion = template._syncedVersion;
		}

		/// <summary>The row's cells, one per grid column in column order.</summary>
		public CellList Cells
		{
			get
			{
				if( _grid != null )
					_grid.SyncCells( this, true );
				return _cells;
			}
		}

		internal CellList CellsNoSync
		{
			get { return _cells; }
		}

		protected virtual Type CellType
		{
			get { return typeof( Cell ); }
		}

		internal Type CellTypeInternal
		{
			get { return this.CellType; }
		}

		protected virtual Cell CreateCell( Column parentColumn )
		{
			return new DataCell( parentColumn );
		}

		internal Cell CreateCellInternal( Column parentColumn )
		{
			return this.CreateCell( parentColumn );
		}

		internal Cell GetCell( Column column )
		{
			int index = column.Index;
			if( index >= 0 && index < _cells.Count && _cells[ index ].FieldName == column.FieldName )
				return _cells[ index ];
			return _cells[ column.FieldName ];
		}

		#region Read-only

		public bool ReadOnly
		{
			get
			{
				if( _readOnly.HasValue )
					return _readOnly.Value;
				if( !this.IsReadOnlyAmbient )
					return this.DefaultReadOnly;
				return ( _grid != null ) && _grid.ReadOnly;
			}
			set { _readOnly = value; }
		}

		internal bool IsReadOnlyDefined
		{
			get { return _readOnly.HasValue || !this.IsReadOnlyAmbient; }
		}

		public virtual bool IsReadOnlyAmbient
		{
			get { return true; }
		}

		protected virtual bool DefaultReadOnly
		{
			get { return false; }
		}

		#endregion

		public void BeginEdit()
		{
			this.SetBeingEdited( true );
		}

		/// <summary>Commits a cell being edited in the row and lets the grid sort and group the row again.</summary>
		public void EndEdit()
		{
			if( _grid != null && _grid.EditedRow == this )
				_grid.EndCellEdit( true );
			this.SetBeingEdited( false );
			if( _grid != null )
				_grid.InvalidateLayout( this is DataRow );
		}

		protected virtual int GetFittedDisplayHeight( AutoHeightMode mode, Graphics graphics, bool printing )
		{
			if( mode == AutoHeightMode.UseMinHeight )
				return this.MinHeight;
			int height = this.MinHeight;
			foreach( Cell cell in this.Cells )
			{
				Column column = cell.ParentColumn;
				if( column != null && column.Visible )
					height = Math.Max( height, cell.FitHeight( column.Width, graphics ) );
			}
			return height;
		}

		internal override int FitHeight( Graphics graphics )
		{
			return Math.Max( this.MinHeight, this.GetFittedDisplayHeight( AutoHeightMode.AutoGrow, graphics, false ) );
		}

		/// <summary>Paints the row's background, each shown cell (clipped to it, origin at its corner), then its foreground.</summary>
		internal override void Paint( GridPaintEventArgs e )
		{
			this.PaintBackground( e );
			GridControl grid = _grid;
			if( grid != null )
			{
				Graphics graphics = e.Graphics;
				int height = _bounds.Height;
				foreach( Column column in grid.DisplayedColumns )
				{
					Cell cell = this.GetCell( column );
					if( cell == null )
						continue;
					Rectangle cellRect = new Rectangle( column.DisplayX, 0, column.DisplayWidth, height );
					Rectangle region = grid.GetColumnRegion( column );
					region.Offset( -_bounds.X, -_bounds.Y );
					Rectangle clip = Rectangle.Intersect( cellRect, region );
					if( clip.Width <= 0 || clip.Height <= 0 )
						continue;
					System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
					graphics.IntersectClip( clip );
					graphics.TranslateTransform( cellRect.X, cellRect.Y );
					cell.Paint( e );
					graphics.Restore( state );
				}
			}
			this.PaintForeground( e );
		}
	}

	public class DataRow : CellRow, ISupportInitialize
	{
		private DetailGridList _detailGrids;

		public DataRow()
		{
		}

		protected DataRow( DataRow template )
			: base( template )
		{
		}

		protected override Row CreateInstance()
		{
			return new DataRow( this );
		}

		protected override Type CellType
		{
			get { return typeof( DataCell ); }
		}

		protected override Cell CreateCell( Column parentColumn )
		{
			return new DataCell( parentColumn );
		}

		/// <summary>Detail grids are not used by the program: always empty.</summary>
		public DetailGridList DetailGrids
		{
			get
			{
				if( _detailGrids == null )
					_detailGrids = new DetailGridList();
				return _detailGrids;
			}
		}

		/// <summary>A data row defers nothing: its grid defers the work until its own EndInit.</summary>
		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	public class ColumnManagerRow : CellRow, ISupportInitialize
	{
		public ColumnManagerRow()
		{
		}

		protected ColumnManagerRow( ColumnManagerRow template )
			: base( template )
		{
		}

		protected override Row CreateInstance()
		{
			return new ColumnManagerRow( this );
		}

		protected override Type CellType
		{
			get { return typeof( ColumnManagerCell ); }
		}

		protected override Cell CreateCell( Column parentColumn )
		{
			return new ColumnManagerCell( parentColumn );
		}

		public override bool IsBackColorAmbient
		{
			get { return false; }
		}

		protected override Color DefaultBackColor
		{
			get { return SystemColors.Control; }
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>The band above the headers that shows the columns the grid is grouped by.</summary>
	public class GroupByRow : Row
	{
		public GroupByRow()
		{
		}

		protected GroupByRow( GroupByRow template )
			: base( template )
		{
		}

		protected override Row CreateInstance()
		{
			return new GroupByRow( this );
		}

		public override bool IsBackColorAmbient
		{
			get { return false; }
		}

		protected override Color DefaultBackColor
		{
			get { return SystemColors.ControlDark; }
		}

		internal override int FitHeight( Graphics graphics )
		{
			return Math.Max( this.MinHeight, this.Font.Height + 12 );
		}

		protected override void PaintForeground( GridPaintEventArgs e )
		{
			if( _grid == null )
				return;
			int x = 4;
			Font font = this.Font;
			foreach( Group group in _grid.GroupTemplates )
			{
				Column column = ( group.GroupBy == null ) ? null : _grid.Columns[ group.GroupBy ];
				string title = ( column == null ) ? group.GroupBy : column.Title;
				int width = ( int )Math.Ceiling( e.Graphics.MeasureString( title, font ).Width ) + 8;
				Rectangle box = new Rectangle( x, 3, width, this.ClientRectangle.Height - 7 );
				e.Graphics.FillRectangle( SystemBrushes.Control, box );
				e.Graphics.DrawRectangle( SystemPens.ControlDarkDark, box );
				e.Graphics.DrawString( title, font, SystemBrushes.ControlText, box.X + 4, box.Y + ( box.Height - font.Height ) / 2 );
				x += width + 6;
			}
		}
	}

	/// <summary>A group's header: an expand/collapse box, the group's title and its row count; a click toggles the group.</summary>
	public class GroupManagerRow : CellRow
	{
		public GroupManagerRow()
		{
		}

		protected GroupManagerRow( GroupManagerRow template )
			: base( template )
		{
		}

		protected override Row CreateInstance()
		{
			return new GroupManagerRow( this );
		}

		public string Title
		{
			get
			{
				Group group = _parentGroup as Group;
				return ( group == null ) ? string.Empty : group.Title;
			}
		}

		public override bool IsBackColorAmbient
		{
			get { return false; }
		}

		protected override Color DefaultBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		protected override bool DefaultCanBeCurrent
		{
			get { return false; }
		}

		protected override bool DefaultCanBeSelected
		{
			get { return false; }
		}

		internal override int FitHeight( Graphics graphics )
		{
			return Math.Max( this.MinHeight, this.Font.Height + 6 );
		}

		internal override void Paint( GridPaintEventArgs e )
		{
			this.PaintBackground( e );
			Group group = _parentGroup as Group;
			Rectangle r = this.ClientRectangle;
			int x = 4 + ( ( group == null ) ? 0 : group.Level * 16 );
			Rectangle box = new Rectangle( x, r.Top + ( r.Height - 9 ) / 2, 8, 8 );
			Graphics graphics = e.Graphics;
			graphics.FillRectangle( SystemBrushes.Window, box );
			graphics.DrawRectangle( SystemPens.ControlDarkDark, box );
			graphics.DrawLine( SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4 );
			if( group != null && group.Collapsed )
				graphics.DrawLine( SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2 );
			string text = ( group == null ) ? this.Title : this.Title + " (" + group.GetSortedDataRows( true ).Count + ")";
			using( SolidBrush brush = new SolidBrush( this.ForeColor ) )
			using( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
			{
				format.LineAlignment = StringAlignment.Center;
				graphics.DrawString( text, this.Font, brush, new RectangleF( box.Right + 6, r.Top, Math.Max( 0, r.Width - box.Right - 6 ), r.Height ), format );
			}
			if( _grid != null )
				graphics.DrawLine( _grid.GridLinePen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1 );
		}
	}

	public class InsertionRow : CellRow
	{
		public InsertionRow()
		{
		}

		protected InsertionRow( InsertionRow template )
			: base( template )
		{
		}

		protected override Row CreateInstance()
		{
			return new InsertionRow( this );
		}
	}

	public class SummaryRow : CellRow
	{
		private string _text = string.Empty;
		private string _textFormat = string.Empty;

		public SummaryRow()
		{
		}

		protected SummaryRow( SummaryRow template )
			: base( template )
		{
			_text = template._text;
			_textFormat = template._textFormat;
		}

		protected override Row CreateInstance()
		{
			return new SummaryRow( this );
		}

		protected override Type CellType
		{
			get { return typeof( SummaryCell ); }
		}

		protected override Cell CreateCell( Column parentColumn )
		{
			return new SummaryCell( parentColumn );
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public string TextFormat
		{
			get { return _textFormat; }
			set { _textFormat = value; }
		}

		public new SummaryRowReportStyle ReportStyle
		{
			get { return ( SummaryRowReportStyle )base.ReportStyle; }
		}

		internal override GridElementReportStyle CreateReportStyle()
		{
			return new SummaryRowReportStyle();
		}
	}

	public class TextRow : Row
	{
		private string _text = string.Empty;

		public TextRow()
		{
		}

		protected TextRow( TextRow template )
			: base( template )
		{
			_text = template._text;
		}

		protected override Row CreateInstance()
		{
			return new TextRow( this );
		}

		public string Text
		{
			get { return _text; }
			set
			{
				_text = value;
				this.Invalidate();
			}
		}

		protected override void PaintForeground( GridPaintEventArgs e )
		{
			using( SolidBrush brush = new SolidBrush( this.ForeColor ) )
				e.Graphics.DrawString( _text, this.Font, brush, 2, 2 );
		}
	}

	public class SpacerRow : Row
	{
		public SpacerRow()
		{
		}

		protected SpacerRow( SpacerRow template )
			: base( template )
		{
		}

		protected override Row CreateInstance()
		{
			return new SpacerRow( this );
		}
	}

	/// <summary>The selector of one row; the grid's row selector pane draws it.</summary>
	public class RowSelector : VisualGridElement
	{
		internal RowSelector()
		{
		}

		internal override Rectangle Bounds
		{
			get { return Rectangle.Empty; }
		}

		internal override Rectangle Viewport
		{
			get { return Rectangle.Empty; }
		}
	}

	public class RowSelectorPane
	{
		private GridControl _grid;
		private bool _visible = true;
		private bool _hotTracking;

		internal RowSelectorPane( GridControl grid )
		{
			_grid = grid;
		}

		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				_grid.InvalidateLayout( false );
			}
		}

		/// <summary>Lightens the selector of the row under the mouse.</summary>
		public bool HotTracking
		{
			get { return _hotTracking; }
			set
			{
				_hotTracking = value;
				_grid.Invalidate();
			}
		}
	}
}
