using System;
using System.IO;
using System.Xml.Serialization;
using Xceed.Grid;
using ComponentModel = System.ComponentModel ; 

namespace Xceed.Grid.Reporting
{
	/// <summary>
	/// Controls all settings that affect a report's appearance.
	/// </summary>
	/// <remarks>
	/// <para>The report style sheet is an object that contains all settings that control the
	/// appearance of the grid's report. Report style sheet objects can be exported to and
	/// imported from XML files, so they may be edited by hand. The <see cref="ReportStyleSheet.Default"/>
	/// property is the style sheet used when reporting a grid that does not have a style sheet attached
	/// to it. </para>
	/// <para><see cref="GridControl.ReportStyleSheet"/> for more details.</para>
	/// </remarks>
	public class ReportStyleSheet
	{
		#region PageHeader Property

		/// <summary>
		/// Gets or sets the page header of the report.
		/// </summary>
		/// <remarks>
		/// The page header is a <see cref="Xceed.Grid.Reporting.HeaderFooter"/> value that
		/// specifies the content and appearance of the printed report's page header.
		/// </remarks>
		/// <seealso cref="Xceed.Grid.Reporting.HeaderFooter"/>
		[ ComponentModel.Category( "Appearance" ), 
		System.ComponentModel.Description( "The page header of the report." ) ]
		public HeaderFooter PageHeader
		{
			get
			{
				// Never null: the field starts with an instance, and the setter swaps null for a
				// new one.
				return m_pageHeader;
			}
			set
			{
				// Assigning the same instance raises no event. Assigning null always raises one,
				// because the stored value is never null.
				if( m_pageHeader == value )
					return;

				m_pageHeader = ( value == null ) ? new HeaderFooter() : value ;

				this.OnPageHeaderChanged( System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Raised when the value of the PageHeader property is changed
		/// </summary>
		[ ComponentModel.Category( "Property Changed" ), 
		System.ComponentModel.Description( "Raised when the value of the PageHeader property is changed" ) ]
		public event System.EventHandler PageHeaderChanged;

		/// <summary>
		/// Raises the PageHeaderChanged event.
		/// </summary>
		/// <param name="e">An EventArgs instance that contains the event data.</param>
		protected virtual void OnPageHeaderChanged( System.EventArgs e )
		{
			if( this.PageHeaderChanged != null )
			{
				this.PageHeaderChanged( this, e ); 
			}
		}

		#endregion PageHeader Property

		#region PageFooter Property

		/// <summary>
		/// Gets or sets the anchored page footer of the report.
		/// </summary>
		/// <remarks>
		/// The page footer is a <see cref="Xceed.Grid.Reporting.HeaderFooter"/> value that
		/// specifies the content and appearance of the printed report's page footer.
		/// </remarks>
		/// <seealso cref="Xceed.Grid.Reporting.HeaderFooter"/>
		public HeaderFooter PageFooter
		{
			get
			{
				return m_pageFooter;
			}
			set
			{
				if( m_pageFooter == value )
					return;

				// Null becomes an empty HeaderFooter, as with PageHeader.
				m_pageFooter = ( value == null ) ? new HeaderFooter() : value ;

				this.OnPageFooterChanged( System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Raised when the value of the PageFooter property is changed
		/// </summary>
		[ ComponentModel.Category( "Property Changed" ), 
		System.ComponentModel.Description( "Raised when the value of the PageFooter property is changed" ) ]
		public event System.EventHandler PageFooterChanged;

		/// <summary>
		/// Raises the PageFooterChanged event.
		/// </summary>
		/// <param name="e">An EventArgs instance that contains the event data.</param>
		protected virtual void OnPageFooterChanged( System.EventArgs e )
		{
			if( this.PageFooterChanged != null )
			{
				this.PageFooterChanged( this, e ); 
			}
		}

		#endregion PageFooter Property

		#region Grid Property
		/// <summary>
		/// Gets or sets the formatting properties of the report's grid.
		/// </summary>
		/// <remarks>
		/// The Grid property affects the formatting of all report grids generated using
		/// <b>GenerateReport</b> methods where the grid does not have a
		/// <see cref="GridControlReportStyle"/> attached to it.
		/// </remarks>
		/// <seealso cref="GridControl.ReportStyleSheet"/>
		/// <seealso cref="GridColumnReportStyle"/>
		public GridControlReportStyle Grid
		{
			get
			{
				return m_grid;
			}
			set
			{
				if( m_grid == value )
					return;

				// Null becomes a new GridControlReportStyle, so Grid is never null.
				m_grid = ( value == null ) ? new GridControlReportStyle() : value ;

				this.OnGridChanged( System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Raised when the value of the Grid property is changed
		/// </summary>
		[ ComponentModel.Category( "Property Changed" ), 
		System.ComponentModel.Description( "Raised when the value of the Grid property is changed" ) ]
		public event System.EventHandler GridChanged;

		/// <summary>
		/// Raises the GridChanged event.
		/// </summary>
		/// <param name="e">An EventArgs instance that contains the event data.</param>
		protected virtual void OnGridChanged( System.EventArgs e )
		{
			if( this.GridChanged != null )
			{
				this.GridChanged( this, e ); 
			}
		}
		#endregion Grid Property

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportStyleSheet"/>
		/// class.
		/// </summary>
		public ReportStyleSheet()
		{
		}

		#endregion

		/// <summary>
		/// Loads a report style sheet from an XML file.
		/// </summary>
		/// <param name="fileName">The name of the file that contains the serialized result.</param>
		/// <returns>The loaded ReportStyleSheet.</returns>
		/// <seealso cref="Save(string, bool)"/>
		/// <seealso cref="Load(Stream)"/>
		public static ReportStyleSheet Load( string fileName )
		{
			// A missing or locked file throws from FileStream directly, not wrapped in
			// GridException. The file is closed even when deserializing fails.
			using( FileStream fileStream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read ) )
			{
				return ReportStyleSheet.Load( fileStream );
			}
		}

		/// <summary>
		/// Loads a report style sheet from an XML stream.
		/// </summary>
		/// <param name="stream">The stream from which to read.</param>
		/// <returns>The loaded ReportStyleSheet.</returns>
		/// <seealso cref="Save(Stream)"/>
		/// <seealso cref="Load(string)"/>
		public static ReportStyleSheet Load( Stream stream )
		{
			if( stream == null )
				throw new ArgumentNullException( "stream" );

			// The stream is not closed here; the caller keeps ownership. Any deserializing
			// failure, including malformed XML, is rethrown as GridException with the cause kept
			// as the inner exception.
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer( typeof( ReportStyleSheet ) );
				return ( ReportStyleSheet ) xmlSerializer.Deserialize( stream );
			}
			catch( Exception ex )
			{
				throw new GridException( "The report style sheet could not be loaded.", ex );
			}
		}

		/// <summary>
		/// Serializes the report style sheet as XML.
		/// </summary>
		/// <param name="fileName">The name of the file that contains the serialized result.</param>
		/// <param name="replaceIfExists">If true, an existing file with the specified name will be replaced.  If
		/// this parameter is false and a file already exists with the specified name, an
		/// System.IO.IOException will be thrown.</param>
		/// <seealso cref="Load(string)"/>
		/// <seealso cref="Save(Stream)"/>
		public void Save( string fileName, bool replaceIfExists )
		{
			// With replaceIfExists false, CreateNew throws IOException for an existing file; with
			// true, Create truncates it. Either exception comes before the try in Save(Stream), so
			// it is not wrapped.
			using( FileStream fileStream = new FileStream( fileName, replaceIfExists ? FileMode.Create : FileMode.CreateNew, FileAccess.Write, FileShare.Read ) )
			{
				this.Save( fileStream );
			}
		}

		/// <summary>
		/// Serializes the report style sheet as XML.
		/// </summary>
		/// <param name="stream">The stream to write to.</param>
		/// <seealso cref="Load(Stream)"/>
		/// <seealso cref="Save(string, bool)"/>
		public void Save( Stream stream )
		{
			if( stream == null )
				throw new ArgumentNullException( "stream" );

			// Only public read/write members are written by XmlSerializer, so the read-only Name
			// is never saved.
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer( typeof( ReportStyleSheet ) );
				xmlSerializer.Serialize( stream, this );
			}
			catch( Exception ex )
			{
				throw new GridException( "The report style sheet could not be saved.", ex );
			}
		}

		/// <summary>
		/// The name maps to an embedded resource, e.g. "Soft Gray" gives
		/// "Xceed.Grid.Reporting.StyleSheets.Soft Gray.xml". When no such resource exists,
		/// GetManifestResourceStream returns null, and Load(Stream) throws ArgumentNullException.
		/// </summary>
		static ReportStyleSheet LoadStockStyleSheet( string name )
		{
			using( Stream stream = ReportStyleSheet.StyleSheetType.Assembly.GetManifestResourceStream( "Xceed.Grid.Reporting.StyleSheets." + name + ".xml" ) )
			{
				return ReportStyleSheet.Load( stream );
			}
		}

		/// <summary>
		/// Returns a list of stock style sheets.
		/// </summary>
		[ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Advanced ) ]
		[ ComponentModel.Browsable( false ) ]
		public static ReportStyleSheet[] StockStyleSheets
		{
			get
			{
				// Built once on first access, then the same array and the same cached stock
				// instances are returned. Changing an element or a stock sheet affects every later
				// caller.
				if( _StockStyleSheets == null )
				{
					_StockStyleSheets = new ReportStyleSheet[]
					{
						ReportStyleSheet.Contemporary , 
						ReportStyleSheet.CorporateAerated , 
						ReportStyleSheet.CorporateCompact , 
						ReportStyleSheet.CorporateConfidential , 
						ReportStyleSheet.CorporateLined , 
						ReportStyleSheet.SoftGray , 
						ReportStyleSheet.SteelBlue , 
						ReportStyleSheet.Typewriter 
					}; 
				}

				return _StockStyleSheets;
			}
		}

		static ReportStyleSheet[] _StockStyleSheets;
		/// <summary>
		/// Used to locate the assembly that embeds the stock style sheet XML.
		/// </summary>
		internal static readonly Type StyleSheetType = typeof( ReportStyleSheet );

		/// <summary>
		/// Gets the name of the report style sheet.
		/// </summary>
		[ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Advanced ) ]
		[ ComponentModel.Browsable( false ) ]
		public string Name
		{
			get
			{
				return m_name;
			}
		}

		#region StockStyleSheets Static Properties

		private HeaderFooter m_pageHeader = new HeaderFooter();
		private HeaderFooter m_pageFooter = new HeaderFooter();
		private GridControlReportStyle m_grid = new GridControlReportStyle();
		/// <summary>
		/// Stays empty for sheets made by the constructor or by Load. Only the stock and Default
		/// properties set it.
		/// </summary>
		private string m_name = string.Empty;

		/// <summary>
		/// An empty ReportStyleSheet.
		/// </summary>
		public static ReportStyleSheet Empty
		{
			get
			{
				// A new instance on every call, so callers never share an Empty sheet.
				return new ReportStyleSheet();
			}
		}

		/// <summary>
		/// The default ReportStyleSheet.
		/// </summary>
		public static ReportStyleSheet Default
		{
			get
			{
                // Not cached, unlike the other stock sheets: each call reads the resource again
                // and returns an independent copy.
                ReportStyleSheet result = ReportStyleSheet.LoadStockStyleSheet( "Default" );
				result.m_name = "Default";
				return result;
			}
		}

		/// <summary>
		/// The Stock Contemporary report style sheet.
		/// </summary>
		public static ReportStyleSheet Contemporary
		{
			get
			{
				if( _Contemporary == null )
				{
					// Loaded once and cached. Name is set after loading because it is never read
					// from XML.
					_Contemporary = ReportStyleSheet.LoadStockStyleSheet( "Contemporary" );
					_Contemporary.m_name = "Contemporary";
				}
				return _Contemporary;
			}
		}
		static ReportStyleSheet _Contemporary;

		/// <summary>
		/// The Stock CorporateAerated report style sheet.
		/// </summary>
		public static ReportStyleSheet CorporateAerated
		{
			get
			{
				if( _CorporateAerated == null )
				{
					// The resource and Name contain a space, unlike the property name.
					_CorporateAerated = ReportStyleSheet.LoadStockStyleSheet( "Corporate Aerated" );
					_CorporateAerated.m_name = "Corporate Aerated";
				}
				return _CorporateAerated;
			}
		}
		static ReportStyleSheet _CorporateAerated;

		/// <summary>
		/// The Stock CorporateCompact report style sheet.
		/// </summary>
		public static ReportStyleSheet CorporateCompact
		{
			get
			{
				if( _CorporateCompact == null )
				{
					_CorporateCompact = ReportStyleSheet.LoadStockStyleSheet( "Corporate Compact" );
					_CorporateCompact.m_name = "Corporate Compact";
				}
				return _CorporateCompact;
			}
		}
		static ReportStyleSheet _CorporateCompact;

		/// <summary>
		/// The Stock CorporateConfidential report style sheet.
		/// </summary>
		public static ReportStyleSheet CorporateConfidential
		{
			get
			{
				if( _CorporateConfidential == null )
				{
					_CorporateConfidential = ReportStyleSheet.LoadStockStyleSheet( "Corporate Confidential" );
					_CorporateConfidential.m_name = "Corporate Confidential";
				}
				return _CorporateConfidential;
			}
		}
		static ReportStyleSheet _CorporateConfidential;

		/// <summary>
		/// The Stock CorporateLined report style sheet.
		/// </summary>
		public static ReportStyleSheet CorporateLined
		{
			get
			{
				if( _CorporateLined == null )
				{
					_CorporateLined = ReportStyleSheet.LoadStockStyleSheet( "Corporate Lined" );
					_CorporateLined.m_name = "Corporate Lined";
				}
				return _CorporateLined;
			}
		}
		static ReportStyleSheet _CorporateLined;

		/// <summary>
		/// The Stock SoftGray report style sheet.
		/// </summary>
		public static ReportStyleSheet SoftGray
		{
			get
			{
				if( _SoftGray == null )
				{
					_SoftGray = ReportStyleSheet.LoadStockStyleSheet( "Soft Gray" );
					_SoftGray.m_name = "Soft Gray";
				}
				return _SoftGray;
			}
		}
		static ReportStyleSheet _SoftGray;

		/// <summary>
		/// The Stock SteelBlue report style sheet.
		/// </summary>
		public static ReportStyleSheet SteelBlue
		{
			get
			{
				if( _SteelBlue == null )
				{
					_SteelBlue = ReportStyleSheet.LoadStockStyleSheet( "Steel Blue" );
					_SteelBlue.m_name = "Steel Blue";
				}
				return _SteelBlue;
			}
		}
		static ReportStyleSheet _SteelBlue;

		/// <summary>
		/// The Stock Typewriter report style sheet.
		/// </summary>
		public static ReportStyleSheet Typewriter
		{
			get
			{
				if( _Typewriter == null )
				{
					_Typewriter = ReportStyleSheet.LoadStockStyleSheet( "Typewriter" );
					_Typewriter.m_name = "Typewriter";
				}
				return _Typewriter;
			}
		}
		static ReportStyleSheet _Typewriter;

		#endregion StockStyleSheets Static Properties
	}
}
