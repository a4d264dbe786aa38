// Stand-in for the Xceed.Grid component library (no registry serves it): groups of data rows, group
// templates, and the grid's master (detail) grid, written from the project's callers.
using System;
using System.Collections;
using System.Drawing;
using Xceed.Grid.Collections;
using Xceed.Grid.Reporting;

namespace Xceed.Grid
{
	public abstract class GroupBase : GridElement
	{
		internal GridControl _grid;
		internal GroupBase _parent;
		internal int _level = -1;
		internal ArrayList _rows = new ArrayList();
		internal ReadOnlyGroupList _groups = new ReadOnlyGroupList();
		private RowList _headerRows;
		private RowList _footerRows;

		internal GroupBase()
		{
			_headerRows = new RowList( this );
			_footerRows = new RowList( this );
		}

		public override GridControl GridControl
		{
			get { return _grid; }
		}

		public RowList HeaderRows
		{
			get { return _headerRows; }
		}

		public RowList FooterRows
		{
			get { return _footerRows; }
		}

		public ReadOnlyGroupList Groups
		{
			get
			{
				if( _grid != null )
					_grid.EnsureLayout();
				return _groups;
			}
		}

		/// <summary>The depth of the group: 0 for the top groups, -1 for the grid itself.</summary>
		public int Level
		{
			get { return _level; }
		}

		public GroupBase ParentGroup
		{
			get { return _parent; }
		}

		public new GroupReportStyle ReportStyle
		{
			get { return ( GroupReportStyle )base.ReportStyle; }
		}

		internal override GridElementReportStyle CreateReportStyle()
		{
			return new GroupReportStyle();
		}

		/// <summary>The shown data rows of this group in sorted order; recursive adds those of its sub-groups.</summary>
		internal IList GetSortedDataRows( bool recursive )
		{
			if( _grid != null )
				_grid.EnsureLayout();
			if( !recursive || _groups.Count == 0 )
				return ArrayList.ReadOnly( _rows );
			ArrayList rows = new ArrayList();
			foreach( GroupBase group in _groups )
				rows.AddRange( group.GetSortedDataRows( true ) );
			return rows;
		}
	}

	public class Group : GroupBase
	{
		private string _groupBy;
		private object _key;
		internal string _path = string.Empty;

		public Group()
		{
		}

		/// <summary>The field whose values split the rows into groups (on a template in GroupTemplates).</summary>
		public string GroupBy
		{
			get { return _groupBy; }
			set
			{
				_groupBy = value;
				if( _grid != null )
					_grid.InvalidateLayout( true );
			}
		}

		/// <summary>The group-by column's title and the value the group's rows share.</summary>
		public string Title
		{
			get
			{
				Column column = ( _grid == null || _groupBy == null ) ? null : _grid.Columns[ _groupBy ];
				string title = ( column == null ) ? _groupBy : column.Title;
				return title + ": " + ( ( _key == null ) ? string.Empty : _key.ToString() );
			}
		}

		public bool Collapsed
		{
			get { return ( _grid != null ) && _grid.IsGroupCollapsed( _path ); }
		}

		public void Collapse()
		{
			if( _grid != null )
				_grid.SetGroupCollapsed( _path, true );
		}

		public void Expand()
		{
			if( _grid != null )
				_grid.SetGroupCollapsed( _path, false );
		}

		/// <summary>A group of the grid made from this template for one value, with copies of its header and footer rows.</summary>
		internal Group CreateFromTemplate( GridControl grid, GroupBase parent, object key )
		{
			Group group = new Group();
			group._groupBy = _groupBy;
			group._key = key;
			group._grid = grid;
			group._parent = parent;
			group._level = parent._level + 1;
			group._path = ( ( parent is Group ) ? ( ( Group )parent )._path : string.Empty ) + "/" + ( ( key == null ) ? string.Empty : key.ToString() );
			foreach( Row row in this.HeaderRows )
				group.HeaderRows.Add( row.Clone() );
			foreach( Row row in this.FooterRows )
				group.FooterRows.Add( row.Clone() );
			return group;
		}
	}

	/// <summary>The grid's own rows and columns; the grid control shows one master grid.</summary>
	public class DetailGrid : GroupBase
	{
		private ColumnList _columns;

		internal DetailGrid( GridControl grid )
		{
			_grid = grid;
			_columns = new ColumnList( grid );
		}

		public ColumnList Columns
		{
			get { return _columns; }
		}

		public Color BackColor
		{
			get { return _grid.BackColor; }
		}

		/// <summary>The master grid's report style is its grid control's.</summary>
		public new GridReportStyle ReportStyle
		{
			get { return ( GridReportStyle )base.ReportStyle; }
		}

		internal override bool ReportStyleDefined
		{
			get { return _grid.IsReportStyleDefined; }
		}

		internal override GridElementReportStyle CreateReportStyle()
		{
			return _grid.ReportStyle;
		}
	}
}
