// Stand-in for the Xceed.Grid component library (no registry serves it): the grid's element lists
// (non-generic IList), written from the project's callers.
using System;
using System.Collections;

namespace Xceed.Grid.Collections
{
	public class CellList : CollectionBase
	{
		private CellRow _row;

		internal CellList( CellRow row )
		{
			_row = row;
		}

		public void Add( Cell cell )
		{
			this.List.Add( cell );
		}

		public Cell this[ int index ]
		{
			get { return ( Cell )this.InnerList[ index ]; }
		}

		/// <summary>The cell of the field, or null when the row has none.</summary>
		public Cell this[ string fieldName ]
		{
			get
			{
				int index = this.IndexOf( fieldName );
				return ( index < 0 ) ? null : ( Cell )this.InnerList[ index ];
			}
		}

		public int IndexOf( string fieldName )
		{
			for( int i = 0; i < this.InnerList.Count; i++ )
			{
				if( string.Equals( ( ( Cell )this.InnerList[ i ] ).FieldName, fieldName ) )
					return i;
			}
			return -1;
		}

		internal void AddInternal( Cell cell )
		{
			this.InnerList.Add( cell );
			cell.SetParentRow( _row );
		}

		internal void Reset( ArrayList cells )
		{
			this.InnerList.Clear();
			foreach( Cell cell in cells )
				this.AddInternal( cell );
		}

		protected override void OnValidate( object value )
		{
			base.OnValidate( value );
			if( !_row.CellTypeInternal.IsInstanceOfType( value ) )
				throw new ArgumentException( "This row holds cells of type " + _row.CellTypeInternal.Name + "." );
		}

		protected override void OnInsertComplete( int index, object value )
		{
			( ( Cell )value ).SetParentRow( _row );
			_row.InvalidateLayout();
		}
	}

	public class ColumnList : CollectionBase
	{
		private GridControl _grid;
		private ArrayList _displayOrder = new ArrayList();
		private Hashtable _byFieldName;

		internal ColumnList( GridControl grid )
		{
			_grid = grid;
		}

		public int Add( Column column )
		{
			return this.List.Add( column );
		}

		public void Remove( Column column )
		{
			this.List.Remove( column );
		}

		public Column this[ int index ]
		{
			get { return ( Column )this.InnerList[ index ]; }
		}

		/// <summary>The column of the field, or null when the grid has none.</summary>
		public Column this[ string fieldName ]
		{
			get
			{
				if( fieldName == null )
					return null;
				if( _byFieldName == null )
				{
					_byFieldName = new Hashtable();
					foreach( Column column in this.InnerList )
					{
						if( column.FieldName != null && !_byFieldName.ContainsKey( column.FieldName ) )
							_byFieldName.Add( column.FieldName, column );
					}
				}
				return ( Column )_byFieldName[ fieldName ];
			}
		}

		public int IndexOf( string fieldName )
		{
			Column column = this[ fieldName ];
			return ( column == null ) ? -1 : this.InnerList.IndexOf( column );
		}

		internal int IndexOf( Column column )
		{
			return this.InnerList.IndexOf( column );
		}

		/// <summary>The column at a place in display order (hidden columns keep their places), or null.</summary>
		public Column GetColumnAtVisibleIndex( int visibleIndex )
		{
			return ( visibleIndex >= 0 && visibleIndex < _displayOrder.Count ) ? ( Column )_displayOrder[ visibleIndex ] : null;
		}

		internal ArrayList DisplayOrder
		{
			get { return _displayOrder; }
		}

		internal int GetVisibleIndex( Column column )
		{
			return _displayOrder.IndexOf( column );
		}

		internal void SetVisibleIndex( Column column, int visibleIndex )
		{
			_displayOrder.Remove( column );
			_displayOrder.Insert( Math.Max( 0, Math.Min( visibleIndex, _displayOrder.Count ) ), column );
			_grid.InvalidateLayout( false );
		}

		internal void ResetFieldNames()
		{
			_byFieldName = null;
		}

		protected override void OnValidate( object value )
		{
			base.OnValidate( value );
			if( !( value is Column ) )
				throw new ArgumentException( "Only columns can be added." );
		}

		protected override void OnInsertComplete( int index, object value )
		{
			Column column = ( Column )value;
			column._grid = _grid;
			_displayOrder.Add( column );
			if( column.PendingVisibleIndex >= 0 )
				this.SetVisibleIndex( column, column.PendingVisibleIndex );
			_grid.OnColumnsChanged();
			_grid.OnColumnSortChanged( column );
		}

		protected override void OnRemoveComplete( int index, object value )
		{
			Column column = ( Column )value;
			_displayOrder.Remove( column );
			column._grid = null;
			_grid.OnColumnsChanged();
		}

		protected override void OnClear()
		{
			foreach( Column column in this.InnerList )
				column._grid = null;
		}

		protected override void OnClearComplete()
		{
			_displayOrder.Clear();
			_grid.OnColumnsChanged();
		}
	}

	/// <summary>Rows of the grid's fixed header or footer, or of a group's header or footer.</summary>
	public class RowList : CollectionBase
	{
		private GridControl _grid;
		private GroupBase _group;

		internal RowList( GridControl grid )
		{
			_grid = grid;
		}

		internal RowList( GroupBase group )
		{
			_group = group;
		}

		private GridControl Grid
		{
			get { return ( _grid != null ) ? _grid : _group._grid; }
		}

		public void Add( Row row )
		{
			this.List.Add( row );
		}

		public Row this[ int index ]
		{
			get { return ( Row )this.InnerList[ index ]; }
		}

		protected override void OnValidate( object value )
		{
			base.OnValidate( value );
			if( !( value is Row ) )
				throw new ArgumentException( "Only rows can be added." );
		}

		protected override void OnInsertComplete( int index, object value )
		{
			Row row = ( Row )value;
			GridControl grid = this.Grid;
			row._grid = grid;
			row._parentGroup = _group;
			if( grid != null )
			{
				if( row is CellRow )
					grid.SyncCells( ( CellRow )row, false );
				grid.InvalidateLayout( false );
			}
		}

		protected override void OnRemoveComplete( int index, object value )
		{
			this.Detach( ( Row )value );
		}

		protected override void OnClear()
		{
			foreach( Row row in this.InnerList )
				this.Detach( row );
		}

		private void Detach( Row row )
		{
			GridControl grid = this.Grid;
			if( grid != null )
				grid.OnRowRemoved( row );
			row._grid = null;
			row._parentGroup = null;
		}
	}

	public class ReadOnlyDataRowList : CollectionBase
	{
		internal GridControl _grid;

		internal ReadOnlyDataRowList( GridControl grid )
		{
			_grid = grid;
		}

		public DataRow this[ int index ]
		{
			get { return ( DataRow )this.InnerList[ index ]; }
		}

		public int IndexOf( DataRow row )
		{
			return this.InnerList.IndexOf( row );
		}
	}

	public class DataRowList : ReadOnlyDataRowList
	{
		internal DataRowList( GridControl grid )
			: base( grid )
		{
		}

		/// <summary>Adds a copy of the grid's data row template, in edit until its EndEdit.</summary>
		public DataRow AddNew()
		{
			DataRow template = _grid.DataRowTemplate;
			_grid.SyncCells( template, true );
			DataRow row = ( DataRow )template.Clone();
			this.List.Add( row );
			_grid.SyncCells( row, true );
			row.BeginEdit();
			return row;
		}

		public void Remove( DataRow row )
		{
			this.List.Remove( row );
		}

		protected override void OnInsertComplete( int index, object value )
		{
			DataRow row = ( DataRow )value;
			row._grid = _grid;
			row._parentGroup = null;
			_grid.InvalidateLayout( true );
		}

		protected override void OnRemoveComplete( int index, object value )
		{
			this.Detach( ( DataRow )value );
		}

		protected override void OnClear()
		{
			foreach( DataRow row in this.InnerList )
				this.Detach( row );
		}

		private void Detach( DataRow row )
		{
			_grid.OnRowRemoved( row );
			row._grid = null;
			row._parentGroup = null;
			row._bounds = System.Drawing.Rectangle.Empty;
			_grid.InvalidateLayout( true );
		}
	}

	/// <summary>Detail grids of a data row: the program shows none.</summary>
	public class DetailGridList : CollectionBase
	{
		internal DetailGridList()
		{
		}
	}

	/// <summary>The grid's group templates: one per grouping level.</summary>
	public class GroupList : CollectionBase
	{
		private GridControl _grid;

		internal GroupList( GridControl grid )
		{
			_grid = grid;
		}

		public void Add( Group group )
		{
			this.List.Add( group );
		}

		internal Group this[ int index ]
		{
			get { return ( Group )this.InnerList[ index ]; }
		}

		protected override void OnInsertComplete( int index, object value )
		{
			_grid.InvalidateLayout( true );
		}

		protected override void OnRemoveComplete( int index, object value )
		{
			_grid.InvalidateLayout( true );
		}

		protected override void OnClearComplete()
		{
			_grid.InvalidateLayout( true );
		}
	}

	public class ReadOnlyGroupList : CollectionBase
	{
		internal ReadOnlyGroupList()
		{
		}

		public Group this[ int index ]
		{
			get { return ( Group )this.InnerList[ index ]; }
		}

		internal void AddInternal( Group group )
		{
			this.InnerList.Add( group );
		}
	}

	public class SelectedRowList : CollectionBase
	{
		private GridControl _grid;

		internal SelectedRowList( GridControl grid )
		{
			_grid = grid;
		}

		public void Add( Row row )
		{
			if( !this.InnerList.Contains( row ) )
				this.List.Add( row );
		}

		public Row this[ int index ]
		{
			get { return ( Row )this.InnerList[ index ]; }
		}

		/// <summary>Makes the row the only selected one.</summary>
		public void ResetTo( Row row )
		{
			this.ResetTo( new Row[] { row } );
		}

		/// <summary>Selects exactly these rows; SelectedRowsChanged is raised only when the selection changes.</summary>
		internal void ResetTo( ICollection rows )
		{
			if( rows.Count == this.InnerList.Count )
			{
				bool same = true;
				foreach( Row row in rows )
					same = same && this.InnerList.Contains( row );
				if( same )
					return;
			}
			this.InnerList.Clear();
			this.InnerList.AddRange( rows );
			_grid.OnSelectedRowsChanged();
		}

		internal bool Contains( Row row )
		{
			return this.InnerList.Contains( row );
		}

		internal void Toggle( Row row )
		{
			if( this.InnerList.Contains( row ) )
				this.List.Remove( row );
			else
				this.List.Add( row );
		}

		protected override void OnInsertComplete( int index, object value )
		{
			_grid.OnSelectedRowsChanged();
		}

		protected override void OnRemoveComplete( int index, object value )
		{
			_grid.OnSelectedRowsChanged();
		}

		protected override void OnClearComplete()
		{
			_grid.OnSelectedRowsChanged();
		}
	}

	/// <summary>The columns the data rows are sorted by, first one first.</summary>
	public class SortedColumnList : CollectionBase
	{
		private GridControl _grid;

		internal SortedColumnList( GridControl grid )
		{
			_grid = grid;
		}

		public void AddRange( Column[] columns )
		{
			foreach( Column column in columns )
			{
				if( !this.InnerList.Contains( column ) )
					this.InnerList.Add( column );
			}
			_grid.InvalidateLayout( true );
		}

		internal void Update( Column column )
		{
			bool sorted = column.SortDirection != SortDirection.None && column._grid == _grid;
			if( sorted && !this.InnerList.Contains( column ) )
				this.InnerList.Add( column );
			else if( !sorted )
				this.InnerList.Remove( column );
		}
	}
}
