namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Renders a Page: the renderer of its root element, wrapped in the page borders (headers,
	/// footers, backgrounds). Each preparation lays the root out in the margin bounds of the sheet
	/// being printed; the page goes on to further sheets while its root has content left, unless it
	/// is not continuous or has reached its most breaks.
	/// </summary>
	internal class PageRenderer : IRenderer
	{
		protected Page PageInternal;
		protected ILayoutableRenderer RootRenderer;
		/// <summary>
		/// The sheets this page has ended so far.
		/// </summary>
		protected int BreakCount;

		public PageRenderer( Page page )
		{
			this.PageInternal = page;
		}

		public Page Page
		{
			get
			{
				return this.PageInternal;
			}
		}

		public bool SetupRender( Environment environment )
		{
			Page page = this.PageInternal;
			RendererFactory rendererFactory = environment.RendererFactory;

			ILayoutableRenderer rootRenderer = rendererFactory.CreateElementRenderer( page.RootElement );

			PageBorderCollection borders = page.TriggerCreatingBorderRenderers( this, environment );
			IRepeatWithRenderer repeatWithRenderer = rootRenderer as IRepeatWithRenderer;

			if( borders != null && borders.Count > 0 && repeatWithRenderer != null )
				rootRenderer = rendererFactory.CreateBorderRenderers( borders, repeatWithRenderer );

			this.RootRenderer = page.TriggerBorderRenderersCreated( this, rootRenderer, environment );
			this.BreakCount = 0;

			return ( this.RootRenderer != null ) && Engine.SetupRender( environment, this.RootRenderer );
		}

		public void ResetRender( Environment environment )
		{
			this.BreakCount = 0;
			Engine.ResetRender( environment, this.RootRenderer );
		}

		/// <summary>
		/// Prepares the root, lets the synchronizers share sizes, then lays the root out on the
		/// sheet; what does not fit is cut off for the next one. A root that cannot fit even so is
		/// laid out in the room there is.
		/// </summary>
		public bool PrepareRender( Environment environment )
		{
			if( !Engine.PrepareRender( environment, this.RootRenderer ) )
				return false;

			Page page = this.PageInternal;
			page.Synchronizers.Reset();
			page.Synchronizers.Synchronize( this, this.RootRenderer, environment );

			RectangleD bounds = environment.MarginBounds;

			if( !Layouter.AutoLayout( environment, this.RootRenderer, bounds ) )
				this.RootRenderer.Area.Layouter.Layout( environment, this.RootRenderer, bounds );

			return true;
		}

		public bool Render( Environment environment )
		{
			return Engine.Render( environment, this.RootRenderer );
		}

		public bool Export( Exporter exporter, Environment environment )
		{
			return Engine.Export( exporter, environment, this.RootRenderer );
		}

		public bool EndRender( Environment environment, ref bool inconclusive )
		{
			bool retVal = Engine.EndRender( environment, this.RootRenderer, ref inconclusive );

			this.BreakCount++;

			Page page = this.PageInternal;
			if( !page.Continuous || ( page.MaxBreaks >= 0 && this.BreakCount > page.MaxBreaks ) )
				retVal = false;

			return retVal;
		}

		public void CleanupRender( Environment environment )
		{
			if( this.RootRenderer != null )
				Engine.CleanupRender( environment, this.RootRenderer );

			this.RootRenderer = null;
		}
	}
}
