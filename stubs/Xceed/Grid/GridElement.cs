// Stand-in for the Xceed.Grid component library (no registry serves it): the base of every grid
// element (keyed properties and events, ambient colours and fonts, element geometry, painting).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Reporting;

namespace Xceed.Grid
{
	/// <summary>Values that derived elements store under their own keys.</summary>
	public class PropertyBag
	{
		private Hashtable _values = new Hashtable();

		public object this[ object key ]
		{
			get { return _values[ key ]; }
			set { _values[ key ] = value; }
		}

		internal bool Contains( object key )
		{
			return _values.ContainsKey( key );
		}

		internal void Remove( object key )
		{
			_values.Remove( key );
		}

		internal void CopyTo( PropertyBag target )
		{
			foreach( DictionaryEntry entry in _values )
				target._values[ entry.Key ] = entry.Value;
		}
	}

	public abstract class GridElement
	{
		private PropertyBag _properties;
		private EventHandlerList _events;
		private GridElementReportStyle _reportStyle;

		internal GridElement()
		{
		}

		/// <summary>A copy keeps the template's stored values and event handlers.</summary>
		internal GridElement( GridElement template )
		{
			if( template._properties != null )
				template._properties.CopyTo( this.Properties );
			if( template._events != null )
				this.Events.AddHandlers( template._events );
		}

		protected PropertyBag Properties
		{
			get
			{
				if( _properties == null )
					_properties = new PropertyBag();
				return _properties;
			}
		}

		protected EventHandlerList Events
		{
			get
			{
				if( _events == null )
					_events = new EventHandlerList();
				return _events;
			}
		}

		protected object GetPropertyValue( object key )
		{
			return ( _properties == null ) ? null : _properties[ key ];
		}

		protected bool IsPropertyDefined( object key )
		{
			return ( _properties != null ) && _properties.Contains( key );
		}

		protected void RemovePropertyValue( object key )
		{
			if( _properties != null )
				_properties.Remove( key );
		}

		protected void RaiseEvent( object key, EventArgs e )
		{
			EventHandler handler = ( _events == null ) ? null : _events[ key ] as EventHandler;
			if( handler != null )
				handler( this, e );
		}

		public virtual GridControl GridControl
		{
			// This stub returns null unless a derived element overrides it, so ParentGrid,
			// Invalidate, InvalidateLayout and the screen conversions do nothing grid-related. In
			// Xceed Grid, this property gives the GridControl to which the element belongs.
			get { return null; }
		}

		public DetailGrid ParentGrid
		{
			get
			{
				GridControl grid = this.GridControl;
				return ( grid == null ) ? null : grid.MasterGrid;
			}
		}

		/// <summary>A report style is defined once it has been asked for.</summary>
		public bool IsReportStyleDefined
		{
			get { return this.ReportStyleDefined; }
		}

		internal virtual bool ReportStyleDefined
		{
			get { return _reportStyle != null; }
		}

		public GridElementReportStyle ReportStyle
		{
			get
			{
				if( _reportStyle == null )
					_reportStyle = this.CreateReportStyle();
				return _reportStyle;
			}
		}

		internal virtual GridElementReportStyle CreateReportStyle()
		{
			return new GridElementReportStyle();
		}
	}

	public abstract class VisualGridElement : GridElement
	{
		private static readonly object ClickKey = new object();
		private static readonly object DoubleClickKey = new object();
		private static readonly object MouseEnterKey = new object();
		private static readonly object MouseLeaveKey = new object();

		private Color _backColor = Color.Empty;
		private Color _foreColor = Color.Empty;
		private Font _font;
		private object _tag;

		internal VisualGridElement()
		{
		}

		internal VisualGridElement( VisualGridElement template )
			: base( template )
		{
			_backColor = template._backColor;
			_foreColor = template._foreColor;
			_font = template._font;
			_tag = template._tag;
		}

		public new VisualGridElementReportStyle ReportStyle
		{
			get { return ( VisualGridElementReportStyle )base.ReportStyle; }
		}

		internal override GridElementReportStyle CreateReportStyle()
		{
			return new VisualGridElementReportStyle();
		}

		#region Colours and font

		/// <summary>An own colour wins; otherwise an ambient element takes its parent's, else its default.</summary>
		public Color BackColor
		{
			get
			{
				if( !_backColor.IsEmpty )
					return _backColor;
				Color ambient = this.IsBackColorAmbient ? this.AmbientBackColor : Color.Empty;
				return ambient.IsEmpty ? this.DefaultBackColor : ambient;
			}
			set
			{
				if( value == _backColor )
					return;
				_backColor = value;
				this.OnBackColorChanged( EventArgs.Empty );
			}
		}

		public Color ForeColor
		{
			get
			{
				if( !_foreColor.IsEmpty )
					return _foreColor;
				Color ambient = this.AmbientForeColor;
				return ambient.IsEmpty ? SystemColors.WindowText : ambient;
			}
			set
			{
				if( value == _foreColor )
					return;
				_foreColor = value;
				this.OnForeColorChanged( EventArgs.Empty );
			}
		}

		public Font Font
		{
			get
			{
				if( _font != null )
					return _font;
				Font ambient = this.AmbientFont;
				return ( ambient == null ) ? Control.DefaultFont : ambient;
			}
			set
			{
				_font = value;
				this.InvalidateLayout();
			}
		}

		public virtual bool IsBackColorAmbient
		{
			get { return true; }
		}

		protected virtual Color DefaultBackColor
		{
			get { return SystemColors.Window; }
		}

		protected virtual Color AmbientBackColor
		{
			get { return Color.Empty; }
		}

		protected virtual Color AmbientForeColor
		{
			get { return Color.Empty; }
		}

		internal virtual Font AmbientFont
		{
			get { return null; }
		}

		/// <summary>True when the element's colour or font was set on it.</summary>
		internal bool HasExplicitBackColor
		{
			get { return !_backColor.IsEmpty; }
		}

		internal bool HasExplicitForeColor
		{
			get { return !_foreColor.IsEmpty; }
		}

		internal bool HasExplicitFont
		{
			get { return _font != null; }
		}

		protected virtual void OnBackColorChanged( EventArgs e )
		{
			this.Invalidate();
		}

		protected virtual void OnForeColorChanged( EventArgs e )
		{
			this.Invalidate();
		}

		#endregion

		#region Events

		public event EventHandler Click
		{
			add { this.Events.AddHandler( ClickKey, value ); }
			remove { this.Events.RemoveHandler( ClickKey, value ); }
		}

		public event EventHandler DoubleClick
		{
			add { this.Events.AddHandler( DoubleClickKey, value ); }
			remove { this.Events.RemoveHandler( DoubleClickKey, value ); }
		}

		public event EventHandler MouseEnter
		{
			add { this.Events.AddHandler( MouseEnterKey, value ); }
			remove { this.Events.RemoveHandler( MouseEnterKey, value ); }
		}

		public event EventHandler MouseLeave
		{
			add { this.Events.AddHandler( MouseLeaveKey, value ); }
			remove { this.Events.RemoveHandler( MouseLeaveKey, value ); }
		}

		internal void RaiseClick()
		{
			this.RaiseEvent( ClickKey, EventArgs.Empty );
		}

		internal void RaiseDoubleClick()
		{
			this.RaiseEvent( DoubleClickKey, EventArgs.Empty );
		}

		internal void RaiseMouseEnter()
		{
			this.RaiseEvent( MouseEnterKey, EventArgs.Empty );
		}

		internal void RaiseMouseLeave()
		{
			this.RaiseEvent( MouseLeaveKey, EventArgs.Empty );
		}

		#endregion

		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		#region Geometry

		/// <summary>The element's rectangle in the grid's client coordinates, from the grid's last layout.</summary>
		internal abstract Rectangle Bounds { get; }

		/// <summary>The part of the grid in which the element is shown, in grid client coordinates.</summary>
		internal abstract Rectangle Viewport { get; }

		public Rectangle ClientRectangle
		{
			get { return new Rectangle( Point.Empty, this.Bounds.Size ); }
		}

		/// <summary>The visible part of the element, in its client coordinates.</summary>
		public Rectangle DisplayRectangle
		{
			get
			{
				Rectangle bounds = this.Bounds;
				Rectangle visible = Rectangle.Intersect( bounds, this.Viewport );
				if( visible.Width <= 0 || visible.Height <= 0 )
					return Rectangle.Empty;
				visible.Offset( -bounds.X, -bounds.Y );
				return visible;
			}
		}

		public Rectangle RectangleToScreen( Rectangle r )
		{
			Rectangle bounds = this.Bounds;
			r.Offset( bounds.X, bounds.Y );
			GridControl grid = this.GridControl;
			return ( grid != null && grid.IsHandleCreated ) ? grid.RectangleToScreen( r ) : r;
		}

		public Rectangle RectangleToClient( Rectangle r )
		{
			GridControl grid = this.GridControl;
			if( grid != null && grid.IsHandleCreated )
				r = grid.RectangleToClient( r );
			Rectangle bounds = this.Bounds;
			r.Offset( -bounds.X, -bounds.Y );
			return r;
		}

		#endregion

		#region Painting

		public void Invalidate()
		{
			GridControl grid = this.GridControl;
			if( grid != null )
				grid.Invalidate();
		}

		internal void InvalidateLayout()
		{
			GridControl grid = this.GridControl;
			if( grid != null )
				grid.InvalidateLayout( false );
		}

		protected virtual void PaintBackground( GridPaintEventArgs e )
		{
			using( SolidBrush brush = new SolidBrush( this.BackColor ) )
				e.Graphics.FillRectangle( brush, this.ClientRectangle );
		}

		protected virtual void PaintForeground( GridPaintEventArgs e )
		{
		}

		/// <summary>Paints the element on graphics whose origin is the element's top-left corner.</summary>
		internal virtual void Paint( GridPaintEventArgs e )
		{
			this.PaintBackground( e );
			this.PaintForeground( e );
		}

		#endregion
	}
}
