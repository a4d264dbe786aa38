/*
 * Keeps a set of elements at matching sizes. The group subscribes to each added element's
 * ElementRendererCreated event, so every renderer the element creates joins the group's
 * layoutables. Nested synchronized groups can be added alongside those renderers. After
 * measurement, SetElementSizeLimits takes this group's resulting limits, masks them by orientation
 * and combines them into each renderer's element overrides, recursing into nested groups. Reset
 * drops the renderers but keeps the nested groups and empties them in turn.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal class SynchronizedGroup : GenericReportingGroupLayoutable
	{		
		private bool m_horizontal;

		protected ElementCollection Elements;
		/// <summary>
		/// Shared with GroupArea.Layoutables by Initialize, so whatever is added here is exactly
		/// what the group area lays out.
		/// </summary>
		protected LayoutableCollection m_layoutables;

		public SynchronizedGroup() : base( new GroupAreaResultsNonCopying())
		{
			Initialize( true, new ElementCollection() );
		}

		public SynchronizedGroup( bool horizontal ) : base( new GroupAreaResultsNonCopying())
		{
			Initialize( horizontal, new ElementCollection() );
		}

		private void Initialize( bool horizontal, ElementCollection elements )
		{
			Horizontal = horizontal;
			Elements = elements;
			m_layoutables = new LayoutableCollection();
			GroupArea.Layoutables = m_layoutables;
		}

		public void Reset()
		{
			// Walks backward so that RemoveAt does not shift entries not yet visited. Nested
			// groups stay and are reset recursively, while renderers are removed.
			for( int i = m_layoutables.Count - 1; i >= 0; i-- )
			{
				SynchronizedGroup sync = m_layoutables[i] as SynchronizedGroup;
				
				if( sync != null )
				{
					sync.Reset();
				}
				else
				{
					m_layoutables.RemoveAt( i );
				}
			}
		}

		public int AddElement( Element element )
		{
			// A null element is ignored and -1 is returned. Otherwise the returned index comes
			// from the collection.
			int index = -1;

			if( element != null )
			{
				index = Elements.Add( element );
				element.ElementRendererCreated += new ElementRendererEventHandler( NewElementRendererCreated );
			}

			return index;
		}

		public void RemoveElement( Element element )
		{
			if( element != null )
			{
				// A new delegate for the same method on the same instance compares equal to the
				// one added, so this unsubscribes it.
				element.ElementRendererCreated -= new ElementRendererEventHandler( NewElementRendererCreated );
				Elements.Remove( element );
			}
		}

		public void RemoveElementAt( int index )
		{
			Element element = Elements[ index ];
			if( element != null )
			{
				element.ElementRendererCreated -= new ElementRendererEventHandler( NewElementRendererCreated );
				Elements.RemoveAt( index );
			}
		}
		
		public int AddSynchronizedGroup( SynchronizedGroup group )
		{
			int index = -1;

			if( group != null )
			{
				index = m_layoutables.Add( group );
			}

			return index;
		}

		public int AddElementRenderer( ElementRenderer elementRenderer )
		{
			int index = -1;

			if( elementRenderer != null )
			{
				index = m_layoutables.Add( elementRenderer );
			}

			return index;
		}

		public void SetElementSizeLimits()
		{
			// The limits are computed once from this group's results. Nested groups compute their
			// own limits from their own results.
			SizeLimits effectiveLimits = GetEffectiveSizeLimits();

			foreach( ILayoutable layoutable in m_layoutables )
			{
				SynchronizedGroup group = layoutable as SynchronizedGroup;
				
				if( group != null )
				{
					group.SetElementSizeLimits();
				}
				else
				{
					ElementRenderer renderer = layoutable as ElementRenderer;
					
					if( renderer != null )
					{
						Element element = renderer.Element;
						// The element's overrides are combined with the group's limits through the
						// SizeLimits & operator, not replaced.
						element.SizeLimitOverrides &= effectiveLimits;
					}
				}
			}
		}

		protected virtual SizeLimits GetEffectiveSizeLimits()
		{
			SizeLimits sizeLimits = Results.SizeLimits;
			
			if( Horizontal )
			{
				// A horizontal group clears the height limits and keeps the width limits, since
				// its members stack vertically and must match in width.
				sizeLimits.Mask( MinMax.Components.AllHeight );
			}
			else
			{
				// The vertical case masks the width components instead.
				sizeLimits.Mask( MinMax.Components.AllWidth );
			}

			return sizeLimits;
		}

		private void NewElementRendererCreated( object sender, ElementRendererEventArgs eventArgs )
		{
			AddElementRenderer( eventArgs.ElementRenderer );
		}

		public bool Horizontal
		{
			get
			{
				return m_horizontal;
			}
			set
			{	
				m_horizontal = value;
				
				// Orientation and layouter are inverted: a horizontal group uses the vertical
				// layouter and a vertical group uses the horizontal one.
				if( value == true )
				{
					Area.Layouter = Layouters.VerticalLayouter;
				}
				else
				{
					Area.Layouter = Layouters.HorizontalLayouter;
				}
			}
		}
	}
}
