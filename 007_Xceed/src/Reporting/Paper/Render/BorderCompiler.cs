using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Builds the renderers that put borders around a main renderer: each border, from the first
	/// (innermost) to the last, wraps what was built so far in a group with the border's renderer
	/// above, below, left or right of it, or under it for a layer. The outermost group becomes the
	/// BorderRootRenderer that stands for the main renderer in its parent.
	/// </summary>
	internal class BorderCompiler
	{
		protected RendererFactory RendererFactory;

		public BorderCompiler( RendererFactory rendererFactory )
		{
			this.RendererFactory = rendererFactory;
		}

		/// <summary>
		/// Borders that repeat with the main element repeat with the root, which goes on exactly as
		/// long as the main renderer does. Returns the main renderer itself when no border has an
		/// element.
		/// </summary>
		public ILayoutableRenderer CompileBorders( IList borders, IRepeatWithRenderer mainElementRenderer, Environment environment )
		{
			ILayoutableRenderer inner = mainElementRenderer;
			BorderGroupRenderer group = null;
			IBorderMainRenderer borderMainRenderer = mainElementRenderer as IBorderMainRenderer;
			ArrayList repeatingRenderers = new ArrayList();

			foreach( Border border in borders )
			{
				if( border == null || border.Element == null )
					continue;

				ElementRenderer borderElementRenderer;
				ILayoutableRenderer borderRenderer = this.RendererFactory.CreateElementRenderer( border.Element, out borderElementRenderer );
				if( borderRenderer == null )
					continue;

				BorderCompiler.ApplyFavorPhysicalSize( border, borderRenderer, borderElementRenderer );

				// The border comes first, so that it is measured before what it surrounds and keeps
				// its room when that is cut off; a bottom or right border is placed from the far edge.
				group = new BorderGroupRenderer( mainElementRenderer, borderRenderer, inner );

				GroupArea groupArea = group.GroupArea;
				groupArea.KeepTogether = border.KeepTogether;
				groupArea.BottomToTop = ( border is BottomBorder );
				groupArea.RightToLeft = ( border is RightBorder );

				if( border is IVerticalBorder )
				{
					groupArea.Layouter = Layouters.VerticalLayouter;
					groupArea.VerticalSpacing = ( SpacingList )border.Spacing;
				}
				else if( border is IHorizontalBorder )
				{
					groupArea.Layouter = Layouters.HorizontalLayouter;
					groupArea.HorizontalSpacing = ( SpacingList )border.Spacing;
				}
				else
				{
					groupArea.Layouter = Layouters.LayeredLayouter;
				}

				if( borderMainRenderer != null )
					borderMainRenderer.BorderElementRenderers.Add( borderRenderer );

				if( border.RepeatWithMainElement )
					repeatingRenderers.Add( borderRenderer );

				inner = group;
			}

			if( group == null )
				return mainElementRenderer;

			BorderRootRenderer root = new BorderRootRenderer( mainElementRenderer, group );

			foreach( ILayoutableRenderer renderer in repeatingRenderers )
			{
				IRepeatWithRenderer repeatWithRenderer = renderer as IRepeatWithRenderer;
				if( repeatWithRenderer != null )
					repeatWithRenderer.RepeatWith = root;
			}

			return root;
		}

		/// <summary>
		/// A border that favors the physical size (a layer) makes its element take all the room
		/// the group gives it.
		/// </summary>
		private static void ApplyFavorPhysicalSize( Border border, ILayoutableRenderer borderRenderer, ElementRenderer borderElementRenderer )
		{
			if( border.FavorPhysicalWidth )
			{
				if( borderElementRenderer != null )
					borderElementRenderer.FavorPhysicalWidth = true;
				if( borderRenderer != borderElementRenderer )
					borderRenderer.Area.FavorPhysicalWidth = true;
			}

			if( border.FavorPhysicalHeight )
			{
				if( borderElementRenderer != null )
					borderElementRenderer.FavorPhysicalHeight = true;
				if( borderRenderer != borderElementRenderer )
					borderRenderer.Area.FavorPhysicalHeight = true;
			}
		}
	}
}
