using System.Drawing;
using System.Drawing.Printing;

namespace Xceed.Reporting.Paper.Print
{
	/// <summary>
	/// Prints a report to files rather than to a printer: pages are drawn for an image print
	/// controller unless another controller (JPEG, TIFF) is set, and the derived PDF and HTML
	/// documents export them instead. It carries the document properties the files record.
	/// </summary>
	internal class ExportPrintDocument : ReportPrintDocument
	{
		private string m_author;
		private string m_description;
		private string m_generator;
		private string m_keywords;

		public ExportPrintDocument( Report report )
			: this( report, null )
		{
		}

		public ExportPrintDocument( Report report, Render.Environment environment )
			: base( report, environment )
		{
			this.PrintController = new ImagePrintController();
		}

		public string Author
		{
			get
			{
				return m_author;
			}
			set
			{
				m_author = value;
			}
		}

		public bool IsAuthorDefined
		{
			get
			{
				return ( m_author != null );
			}
		}

		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}

		public bool IsDescriptionDefined
		{
			get
			{
				return ( m_description != null );
			}
		}

		public string Generator
		{
			get
			{
				return m_generator;
			}
			set
			{
				m_generator = value;
			}
		}

		public bool IsGeneratorDefined
		{
			get
			{
				return ( m_generator != null );
			}
		}

		public string Keywords
		{
			get
			{
				return m_keywords;
			}
			set
			{
				m_keywords = value;
			}
		}

		public bool IsKeywordsDefined
		{
			get
			{
				return ( m_keywords != null );
			}
		}

		/// <summary>
		/// Runs the print sequence of PrintDocument.Print (begin, then for each page the page
		/// settings, the controller's page, PrintPage, until no page is left, then end) without the
		/// printing system, which refuses to print where no printer is installed: the paper is
		/// taken from the page settings alone.
		/// </summary>
		public new void Print()
		{
			PrintController controller = this.PrintController;
			PrintEventArgs printArgs = new PrintEventArgs();

			this.OnBeginPrint( printArgs );
			if( printArgs.Cancel )
			{
				this.OnEndPrint( printArgs );
				return;
			}

			controller.OnStartPrint( this, printArgs );

			try
			{
				QueryPageSettingsEventArgs queryArgs = new QueryPageSettingsEventArgs( ( PageSettings )this.DefaultPageSettings.Clone() );
				bool morePages = true;

				while( morePages )
				{
					this.OnQueryPageSettings( queryArgs );
					if( queryArgs.Cancel )
						break;

					PageSettings pageSettings = queryArgs.PageSettings;
					PageSettings paper = ( PageSettings )pageSettings.Clone();
					paper.Margins = new Margins( 0, 0, 0, 0 );

					Rectangle marginBounds = pageSettings.Bounds;
					Rectangle pageBounds = paper.Bounds;

					Graphics graphics = controller.OnStartPage( this, new PrintPageEventArgs( null, marginBounds, pageBounds, pageSettings ) );
					PrintPageEventArgs pageArgs = new PrintPageEventArgs( graphics, marginBounds, pageBounds, pageSettings );

					this.OnPrintPage( pageArgs );
					controller.OnEndPage( this, pageArgs );

					morePages = pageArgs.HasMorePages && !pageArgs.Cancel;
				}
			}
			finally
			{
				try
				{
					this.OnEndPrint( printArgs );
				}
				finally
				{
					controller.OnEndPrint( this, printArgs );
				}
			}
		}
	}
}
