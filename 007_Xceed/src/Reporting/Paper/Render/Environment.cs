using System.Collections;
using System.Drawing;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// The context of one print job, handed to every stage and layout call: where and with what to
	/// draw, the page being printed, the renderers made so far, and a flag that cancels the job.
	/// </summary>
	internal class Environment
	{
		/// <summary>
		/// A page at least this high (or wide) in hundredths of an inch is endless: its content is
		/// never split (an HTML export sets its paper to int.MaxValue).
		/// </summary>
		private const int InfinitePageLength = int.MaxValue / 4;

		public bool Cancel;
		/// <summary>
		/// Graphics draws the page; MeasurementGraphics measures text during layout.
		/// </summary>
		public Graphics Graphics;
		public Graphics MeasurementGraphics;
		public Rectangle MarginBounds;
		/// <summary>
		/// The number of the page being printed, from 1; 0 before the first page.
		/// </summary>
		public int PageNumber;
		public ReportRenderer ReportRenderer;
		public PageRenderer PageRenderer;
		public RendererFactory RendererFactory;
		public RendererDictionary RendererDictionary;
		/// <summary>
		/// Renderers that ended while their master had not, so that whether they go on depends on
		/// the master (see SetBase.EndRender).
		/// </summary>
		public RendererCollection InconclusiveRenderers;
		/// <summary>
		/// The owners of the sets ending their render, innermost first.
		/// </summary>
		public IList ParentList;

		public Environment()
		{
			this.RendererFactory = new RendererFactory( this );
			this.RendererDictionary = new RendererDictionary();
			this.InconclusiveRenderers = new RendererCollection();
			this.ParentList = new ArrayList();
		}

		public bool IsCurrentPageInfinite()
		{
			return ( this.MarginBounds.Height >= InfinitePageLength || this.MarginBounds.Width >= InfinitePageLength );
		}

		/// <summary>
		/// Forgets the renderers of a previous pass, so the next one starts afresh.
		/// </summary>
		public void Reset()
		{
			this.Cancel = false;
			this.PageNumber = 0;
			this.PageRenderer = null;
			this.RendererDictionary.Clear();
			this.InconclusiveRenderers.Clear();
			this.ParentList.Clear();
		}
	}
}
