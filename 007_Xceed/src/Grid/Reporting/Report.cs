/*
 * Turns the contents of a GridControl into a paginated paper report and sends it to a printer, a
 * print preview window, or an HTML, PDF, JPEG or TIFF file. Every output path goes through
 * CreatePrintDocument or InitializePrintDocument, which build a fresh report element tree in
 * CreateReport and copy the grid's ReportSettings onto the document. Print and Export reset the
 * progress state first, then run the document, and close any progress window in a finally block.
 * CreateReport stacks the page header, the fixed header rows, the group hierarchy (through
 * PopulateGroup, CreateGroup and AddRowList), the fixed footer rows and the page footer. Row
 * content is described by expression objects that share one IndexForExpression per row list.
 * Progress, header and footer variable text, and page-break behaviour are reported back through
 * ReportRowProgression, the QueryVariableText event and the static renderer callbacks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Xceed.Reporting.Paper.Print;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;

namespace Xceed.Grid.Reporting
{
   /// <summary>
   /// Holds a grid, a style sheet and the progress state of the current run. Print and Export share
   /// the same progress fields, so they describe one output call at a time. Each output method
   /// rebuilds the paper report from the grid as it is at that moment, so changes to the grid or
   /// the style sheet show up on the next call.
   /// </summary>
   [System.ComponentModel.DefaultPropertyAttribute( "PaperSize" )]
   [DefaultEvent( "PaperSizeChanged" )]
   [ToolboxItem( false )]
   [Description( "Allows for reports to be created from the data contained in a GridControl." )]
   public class Report
   {
      /// <summary>
      /// Row-mode progress events fire every this many rows: on the first row after each status
      /// change, and then at rows 25, 50, 75 and so on.
      /// </summary>
      private const int RowProgressionIncrement = 25;
      /// <summary>
      /// Factor used by ConvertWidth and ConvertHeight; 96 pixels become 100 units and 48 pixels
      /// become 50.
      /// </summary>
      private static float s_pixelToInchFactor = ( 100f / 96f );
      private GridControl m_gridControl;
      private ReportStyleSheet m_reportStyleSheet;
      /// <summary>
      /// Backing delegate for the custom event accessors below; it is only combined or removed
      /// while this instance is locked.
      /// </summary>
      private GenerateReportProgressionEventHandler m_generateReportProgressionEventHandler;
      private QueryVariableTextEventHandler m_queryVariableTextEventHandler;
      /// <summary>
      /// Defaults to true. The page total is only computed when this is true and a header or footer
      /// actually contains a TOTALPAGES variable, as decided in Document_BeginPrint.
      /// </summary>
      private bool m_calculateTotalPages = true;
      /// <summary>
      /// Set for the length of one Print or Export call and cleared in its finally block.
      /// OnGenerateReportProgression reads it to decide whether to open the progress window.
      /// </summary>
      private bool m_showProgressionDialog = false;
      /// <summary>
      /// Fixed on the first progress report of a run: RowNumber when the page is infinite,
      /// PageNumber otherwise.
      /// </summary>
      private ProgressionValueType m_progressionValueType = ProgressionValueType.PageNumber;
      /// <summary>
      /// Holds either the last page number reported or the running row count, depending on
      /// m_progressionValueType. Zero means nothing has been reported since ResetReportProgression.
      /// </summary>
      private int m_reportProgressionValue;
      private GenerateReportStatus m_currentStatus;
      private GenerateReportProgressionForm m_progressionForm;
      /// <summary>
      /// Set by GetHeaderFooterText when a header or footer uses TOTALPAGES. CreateReport clears it
      /// before parsing, so it only describes the report built last.
      /// </summary>
      private bool m_containsTotalPagesRequest;
      /// <summary>
      /// Shared fallback values used when a style leaves a setting undefined. For example, header
      /// and footer labels with no font of their own, on either the element or its container, use
      /// DefaultFont.
      /// </summary>
      internal static readonly Font DefaultFont = new Font( "Times New Roman", 9 );
      internal static readonly GroupReportStyle GroupReportStyleDefaults = new GroupReportStyle();
      internal static readonly RowReportStyle RowReportStyleDefaults = new RowReportStyle();
      internal static readonly GridReportStyle GridReportStyleDefaults = new GridReportStyle();
      /// <summary>
      /// Zero spacing list assigned to the main group and to every repeater and vertical group
      /// built by AddRowList and CreateGroup.
      /// </summary>
      internal static readonly SpacingList DefaultVerticalSpacingList = ( SpacingList )0f;

      #region Constructors

      /// <summary>
      /// Uses a default style sheet; see the two-argument constructor.
      /// </summary>
      public Report( GridControl gridControl )
         : this( gridControl, null )
      {
      }

      /// <summary>
      /// A null grid throws ArgumentNullException. A null style sheet is replaced by a new default
      /// ReportStyleSheet, so m_reportStyleSheet is never null after construction.
      /// </summary>
      public Report( GridControl gridControl, ReportStyleSheet reportStyleSheet )
      {
         if( gridControl == null )
            throw new ArgumentNullException( "gridControl" );

         m_gridControl = gridControl;

         if( reportStyleSheet == null )
         {
            m_reportStyleSheet = new ReportStyleSheet();
         }
         else
         {
            m_reportStyleSheet = reportStyleSheet;
         }
      }

      #endregion

      #region CalculateTotalPages Property

      /// <summary>
      /// Assigning the value it already holds returns early and raises no event; only a real change
      /// raises CalculateTotalPagesChanged.
      /// </summary>
      public bool CalculateTotalPages
      {
         get
         {
            return m_calculateTotalPages;
         }
         set
         {
            if( m_calculateTotalPages == value )
               return;

            m_calculateTotalPages = value;
            OnCalculateTotalPagesChanged( EventArgs.Empty );
         }
      }

      [System.ComponentModel.CategoryAttribute( "Property Changed" )]
      [System.ComponentModel.DescriptionAttribute( "Raised when the value of the CalculateTotalPages property is changed." )]
      public event EventHandler CalculateTotalPagesChanged;

      protected virtual void OnCalculateTotalPagesChanged( EventArgs e )
      {
         if( this.CalculateTotalPagesChanged != null )
         {
            this.CalculateTotalPagesChanged( this, e );
         }
      }

      #endregion

      #region GridControl Property

      public GridControl GridControl
      {
         get
         {
            return m_gridControl;
         }
         // An assignment of the current instance returns before the null check, and a null value
         // then throws. GridControl therefore stays non-null, which CreatePrintDocument and
         // CreateReport depend on because they dereference m_gridControl directly.
         set
         {
            if( m_gridControl == value )
               return;

            if( value == null )
               throw new ArgumentNullException( "GridControl" );

            m_gridControl = value;
            OnGridControlChanged( EventArgs.Empty );
         }
      }

      [System.ComponentModel.DescriptionAttribute( "Raised when the value of the GridControl property is changed." )]
      [System.ComponentModel.CategoryAttribute( "Property Changed" )]
      public event EventHandler GridControlChanged;

      /// <summary>
      /// Raises the GridControlChanged event.
      /// </summary>
      /// <param name="e">Empty event args.</param>
      protected virtual void OnGridControlChanged( EventArgs e )
      {
         if( this.GridControlChanged != null )
         {
            this.GridControlChanged( this, e );
         }
      }

      #endregion

      #region ReportStyleSheet Property

      public ReportStyleSheet ReportStyleSheet
      {
         get
         {
            return m_reportStyleSheet;
         }
         // Null is replaced by a fresh default ReportStyleSheet. Because the comparison with the
         // old value comes first, assigning null still raises ReportStyleSheetChanged.
         set
         {
            if( m_reportStyleSheet == value )
               return;

            if( value == null )
            {
               m_reportStyleSheet = new ReportStyleSheet();
            }
            else
            {
               m_reportStyleSheet = value;
            }

            OnReportStyleSheetChanged( EventArgs.Empty );
         }
      }

      [System.ComponentModel.DescriptionAttribute( "Raised when the value of the ReportStyleSheet property is changed." )]
      [System.ComponentModel.CategoryAttribute( "Property Changed" )]
      public event EventHandler ReportStyleSheetChanged;

      /// <summary>
      /// Raises the ReportStyleSheetChanged event.
      /// </summary>
      /// <param name="e">Empty event args.</param>
      protected virtual void OnReportStyleSheetChanged( EventArgs e )
      {
         if( this.ReportStyleSheetChanged != null )
         {
            this.ReportStyleSheetChanged( this, e );
         }
      }

      #endregion

      #region GenerateReportProgression

      /// <summary>
      /// The custom accessors combine handlers into m_generateReportProgressionEventHandler while
      /// holding a lock on this instance, so concurrent subscriptions do not overwrite each other.
      /// </summary>
      public event GenerateReportProgressionEventHandler GenerateReportProgression
      {
         add
         {
            lock( this )
            {
               m_generateReportProgressionEventHandler += value;
            }
         }
         remove
         {
            lock( this )
            {
               m_generateReportProgressionEventHandler -= value;
            }
         }
      }

      /// <summary>
      /// Opens the progress window on the first event of a run when m_showProgressionDialog is set.
      /// Once a window exists, its SetProgressInfo result becomes e.Cancel before subscribers run,
      /// so a handler sees a cancel request from the window and can change it. ReportRowProgression
      /// returns whatever e.Cancel holds at the end.
      /// </summary>
      protected virtual void OnGenerateReportProgression( GenerateReportProgressionEventArgs e )
      {
         if( m_showProgressionDialog )
         {
            if( m_progressionForm == null )
            {
               m_progressionForm = new GenerateReportProgressionForm();
               m_progressionForm.Show();
            }
         }

         if( m_progressionForm != null )
         {
            e.Cancel = m_progressionForm.SetProgressInfo( e );
         }

         if( m_generateReportProgressionEventHandler != null )
         {
            m_generateReportProgressionEventHandler( this, e );
         }
      }

      /// <summary>
      /// Uses the same locking pattern as GenerateReportProgression.
      /// </summary>
      public event QueryVariableTextEventHandler QueryVariableText
      {
         add
         {
            lock( this )
            {
               m_queryVariableTextEventHandler += value;
            }
         }
         remove
         {
            lock( this )
            {
               m_queryVariableTextEventHandler -= value;
            }
         }
      }

      protected virtual void OnQueryVariableText( QueryVariableTextEventArgs e )
      {
         if( m_queryVariableTextEventHandler != null )
         {
            m_queryVariableTextEventHandler( this, e );
         }
      }

      /// <summary>
      /// Internal, so other types in this assembly can raise QueryVariableText through the
      /// overridable OnQueryVariableText.
      /// </summary>
      internal void InvokeQueryVariableText( QueryVariableTextEventArgs e )
      {
         this.OnQueryVariableText( e );
      }

      #endregion

      /// <summary>
      /// Calls the grid's VerifyLicense for the report feature before building anything. It then
      /// creates a ReportPrintDocument and fills it through InitializePrintDocument. The caller
      /// owns the returned document and disposes it, as Print and PrintPreview do with using
      /// blocks.
      /// </summary>
      public PrintDocument CreatePrintDocument()
      {
         this.m_gridControl.VerifyLicense( Xceed.Grid.FeatureID.UIReport );

         // The report and environment are passed as null here; InitializePrintDocument assigns
         // them.
         Xceed.Reporting.Paper.Print.ReportPrintDocument result = new Xceed.Reporting.Paper.Print.ReportPrintDocument( null, null );
         this.InitializePrintDocument( result );
         return result;
      }

      /// <summary>
      /// Builds a new paper report from the current grid and attaches a GridReportEnvironment that
      /// points back to this Report. It hooks BeginPrint so the page-total choice is made when
      /// output starts. Each ReportSettings value is copied only when its Is...Defined flag is set,
      /// otherwise the document keeps its defaults. Export applies its own settings afterwards, so
      /// its values win.
      /// </summary>
      private void InitializePrintDocument( Xceed.Reporting.Paper.Print.ReportPrintDocument printDocument )
      {
         Xceed.Reporting.Paper.Report paperReport = this.CreateReport();

         GridReportEnvironment environment = new GridReportEnvironment( this );
         printDocument.Report = paperReport;
         printDocument.Environment = environment;
         // Document_BeginPrint reads the environment back from the sender, so Report and
         // Environment must already be assigned when this handler is attached.
         printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler( this.Document_BeginPrint );

         // The settings come from the grid rather than from this Report, so changing them on the
         // grid affects every later document.
         ReportSettings reportSettings = m_gridControl.ReportSettings;

         // Setup document settings
         if( reportSettings.IsPrinterNameDefined == true )
            printDocument.PrinterSettings.PrinterName = reportSettings.PrinterName;

         if( reportSettings.IsColorDefined == true )
            printDocument.DefaultPageSettings.Color = reportSettings.Color;

         if( reportSettings.IsLandscapeDefined == true )
            printDocument.DefaultPageSettings.Landscape = reportSettings.Landscape;

         if( reportSettings.IsMarginsDefined == true )
            printDocument.DefaultPageSettings.Margins = reportSettings.Margins;

         if( reportSettings.IsPaperSizeDefined == true )
            printDocument.DefaultPageSettings.PaperSize = reportSettings.PaperSize;

         // A defined paper source name can still yield a null PaperSource; in that case the
         // document keeps its default source.
         if( reportSettings.IsPaperSourceNameDefined == true )
         {
            PaperSource paperSource = reportSettings.PaperSource;
            if( paperSource != null )
               printDocument.DefaultPageSettings.PaperSource = paperSource;
         }
      }

      /// <summary>
      /// Resets progress, then shows the standard print dialog and prints only if the user
      /// confirms; cancelling the dialog prints nothing. The finally block closes any progress
      /// window and clears the dialog flag, even when printing throws.
      /// </summary>
      public void Print( bool showProgressionDialog )
      {
         try
         {
            this.ResetReportProgression();
            m_showProgressionDialog = showProgressionDialog;
            using( PrintDialog printDialog = new PrintDialog() )
            {
               using( System.Drawing.Printing.PrintDocument printDocument = this.CreatePrintDocument() )
               {
                  // A StandardPrintController sends pages straight to the printer without a status
                  // window of its own, leaving progress display to the optional progression form.
                  printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();

                  // Fix the page range, since DefaultPrintPageHandler throw an exception if FromPage attribut is
                  // set to page 0.
                  PrinterSettings printerSettings = printDocument.PrinterSettings;
                  printerSettings.FromPage = printerSettings.MinimumPage < 1 ? 1 : printerSettings.MinimumPage;
                  // The dialog opens with the whole range selected. For example, MinimumPage 0 and
                  // MaximumPage 20 give From 1 and To 20.
                  printerSettings.ToPage = printerSettings.MaximumPage;

                  printDialog.Document = printDocument;
                  printDialog.AllowSelection = false;
                  printDialog.AllowSomePages = true;
                  if( printDialog.ShowDialog() == DialogResult.OK )
                  {
                     // EndPrint is attached only after the user confirms. It closes the progress
                     // window as soon as the document finishes, before the finally block runs.
                     printDialog.Document.EndPrint += new PrintEventHandler( this.Document_EndPrint );
                     printDialog.Document.Print();
                  }
               }
            }
         }
         finally
         {
            this.ResetProgressionForm();
            m_showProgressionDialog = false;
         }
      }

      /// <summary>
      /// Prints directly with the caller's settings and shows no dialog. The printer settings and
      /// their default page settings are cloned, so the document works on copies. These copies
      /// replace the grid ReportSettings values that InitializePrintDocument applied.
      /// </summary>
      public void Print( System.Drawing.Printing.PrinterSettings printerSettings, bool showProgressionDialog )
      {
         try
         {
            this.ResetReportProgression();
            m_showProgressionDialog = showProgressionDialog;
            using( System.Drawing.Printing.PrintDocument printDocument = this.CreatePrintDocument() )
            {
               printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();
               printDocument.PrinterSettings = ( System.Drawing.Printing.PrinterSettings )printerSettings.Clone();
               printDocument.DefaultPageSettings = ( System.Drawing.Printing.PageSettings )printerSettings.DefaultPageSettings.Clone();
               printDocument.EndPrint += new PrintEventHandler( this.Document_EndPrint );
               printDocument.Print();
            }
         }
         finally
         {
            this.ResetProgressionForm();
            m_showProgressionDialog = false;
         }
      }

      /// <summary>
      /// Shows the print dialog first, then a maximized preview of the same document if the user
      /// confirms. The progression flag is forced off, so OnGenerateReportProgression opens no
      /// window while the preview renders.
      /// </summary>
      public void PrintPreview()
      {
         m_showProgressionDialog = false;
         using( PrintDialog printDialog = new PrintDialog() )
         {
            using( System.Drawing.Printing.PrintDocument printDocument = this.CreatePrintDocument() )
            {
               printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();

               // Fix the page range, since DefaultPrintPageHandler throw an exception if FromPage attribut is
               // set to page 0.
               PrinterSettings printerSettings = printDocument.PrinterSettings;
               printerSettings.FromPage = printerSettings.MinimumPage < 1 ? 1 : printerSettings.MinimumPage;
               printerSettings.ToPage = printerSettings.MaximumPage;

               printDialog.Document = printDocument;
               printDialog.AllowSelection = false;
               printDialog.AllowSomePages = true;
               if( printDialog.ShowDialog() == DialogResult.OK )
               {
                  using( System.Windows.Forms.PrintPreviewDialog printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog() )
                  {
                     printPreviewDialog.Document = printDocument;
                     printPreviewDialog.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                     printPreviewDialog.ShowDialog();
                  }
               }
            }
         }
      }

      /// <summary>
      /// Previews with cloned copies of the caller's settings and shows no print dialog. Unlike the
      /// parameterless overload, the preview window opens at its default size rather than
      /// maximized.
      /// </summary>
      public void PrintPreview( System.Drawing.Printing.PrinterSettings printerSettings )
      {
         m_showProgressionDialog = false;
         using( System.Drawing.Printing.PrintDocument printDocument = this.CreatePrintDocument() )
         {
            printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();
            printDocument.PrinterSettings = ( System.Drawing.Printing.PrinterSettings )printerSettings.Clone();
            printDocument.DefaultPageSettings = ( System.Drawing.Printing.PageSettings )printerSettings.DefaultPageSettings.Clone();

            using( System.Windows.Forms.PrintPreviewDialog printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog() )
            {
               printPreviewDialog.Document = printDocument;
               printPreviewDialog.ShowDialog();
            }
         }
      }

      /// <summary>
      /// Same as the five-argument overload with no export settings, so the grid's ReportSettings
      /// apply, and image exports use Medium resolution.
      /// </summary>
      public void Export( string fileName, ExportFormat format, bool overwrite, bool showProgressionDialog )
      {
         this.Export( fileName, format, overwrite, showProgressionDialog, null );
      }

      /// <summary>
      /// Validates the target, builds a format-specific document, applies the optional export
      /// settings and metadata, then renders it, which writes the file. Null and empty names are
      /// rejected first. With overwrite set to false, an existing file raises IOException before
      /// any report is built.
      /// </summary>
      public void Export( string fileName, ExportFormat format, bool overwrite, bool showProgressionDialog, ExportSettings exportSettings )
      {
         if( fileName == null )
            throw new ArgumentNullException( "fileName" );

         if( fileName.Length == 0 )
            throw new ArgumentException( "A filename must be specified.", "fileName" );

         if( ( overwrite == false ) && ( System.IO.File.Exists( fileName ) == true ) )
            throw new System.IO.IOException( "The specified file already exists." );

         try
         {
            this.ResetReportProgression();
            m_showProgressionDialog = showProgressionDialog;
            ExportPrintDocument printDocument = null;
            // HTML and PDF documents receive the file name directly. JPEG and TIFF use a plain
            // ExportPrintDocument whose print controller writes the image file.
            switch( format )
            {
               case ExportFormat.Html:
                  printDocument = new HTML4ExportPrintDocument( null, null, fileName );
                  this.InitializePrintDocument( printDocument );
                  break;

               case ExportFormat.Pdf:
               {
                  PdfExportPrintDocument tmpDocument = new PdfExportPrintDocument( null, null, fileName );
                  printDocument = tmpDocument;
                  this.InitializePrintDocument( printDocument );

                  // PDF options apply only when exportSettings is a PdfExportSettings, and each
                  // option only when it is flagged as defined. Any other settings type still
                  // supplies the common options below.
                  PdfExportSettings pdfSettings = exportSettings as PdfExportSettings;
                  if( pdfSettings != null )
                  {
                     if( pdfSettings.IsUseCompressionDefined == true )
                        tmpDocument.UseCompression = pdfSettings.UseCompression;

                     if( pdfSettings.IsEncryptionPasswordDefined == true )
                        tmpDocument.EncryptionPassword = pdfSettings.EncryptionPassword;
                  }
                  break;
               }

               case ExportFormat.Jpeg:
               {
                  printDocument = new ExportPrintDocument( null, null );
                  this.InitializePrintDocument( printDocument );

                  ImageExportSettings pdfSettings = exportSettings as ImageExportSettings;
                  // Resolution falls back to Medium when no ImageExportSettings is given; the enum
                  // value is passed to the controller as an integer.
                  ImageExportResolution filmResolution = ( pdfSettings != null ) ?
                     pdfSettings.Resolution :
                     ImageExportResolution.Medium;

                  printDocument.PrintController = new JpegPrintController( fileName, ( int )filmResolution );
                  break;
               }

               case ExportFormat.Tiff:
               {
                  printDocument = new ExportPrintDocument( null, null );
                  this.InitializePrintDocument( printDocument );

                  ImageExportSettings pdfSettings = exportSettings as ImageExportSettings;
                  ImageExportResolution filmResolution = ( pdfSettings != null ) ?
                     pdfSettings.Resolution :
                     ImageExportResolution.Medium;

                  printDocument.PrintController = new TiffPrintController( fileName, ( int )filmResolution );
                  break;
               }
            }

            // Applied after InitializePrintDocument, so defined export values override the grid's
            // ReportSettings for orientation, margins and paper size.
            if( exportSettings != null )
            {
               if( exportSettings.IsLandscapeDefined == true )
                  printDocument.DefaultPageSettings.Landscape = exportSettings.Landscape;

               if( exportSettings.IsMarginsDefined == true )
                  printDocument.DefaultPageSettings.Margins = exportSettings.Margins;

               if( exportSettings.IsPaperSizeDefined == true )
                  printDocument.DefaultPageSettings.PaperSize = exportSettings.PaperSize;

               if( exportSettings.IsTitleDefined == true )
                  printDocument.DocumentName = exportSettings.Title;
            }

            // Generator is always set, while author, description and keywords below are copied
            // only when defined.
            printDocument.Generator = "Xceed Grid for .NET 3.2";

            if( exportSettings != null )
            {
               if( exportSettings.IsAuthorDefined == true )
                  printDocument.Author = exportSettings.Author;

               if( exportSettings.IsDescriptionDefined == true )
                  printDocument.Description = exportSettings.Description;

               if( exportSettings.IsKeywordsDefined == true )
                  printDocument.Keywords = exportSettings.Keywords;
            }

            // Closes the progress window when rendering ends; the finally block does the same in
            // case printing throws before EndPrint runs.
            printDocument.EndPrint += new PrintEventHandler( this.Document_EndPrint );
            printDocument.Print();
         }
         finally
         {
            this.ResetProgressionForm();
            m_showProgressionDialog = false;
         }
      }

      /// <summary>
      /// Read by Document_BeginPrint, which turns on page-total calculation only when a header or
      /// footer asked for it.
      /// </summary>
      internal bool ContainsTotalPagesRequest
      {
         get
         {
            return m_containsTotalPagesRequest;
         }
      }

      /// <summary>
      /// Called while rows are generated; returns true when a handler or the progress window asked
      /// to cancel. The first call of a run fixes the value type: infinite pages count rows,
      /// otherwise pages are counted. Page mode raises an event whenever the page number or the
      /// status changes. Row mode restarts the count at each status change, raises on that first
      /// row, then every RowProgressionIncrement rows. Example in row mode: a new status gives
      /// count 1 and an event, and further events follow at counts 25 and 50.
      /// </summary>
      internal bool ReportRowProgression( GenerateReportStatus status, int pageNumber, bool isPageInfinite )
      {
         GenerateReportProgressionEventArgs eventArgs = null;

         if( m_reportProgressionValue == 0 )
            m_progressionValueType = isPageInfinite ?
               ProgressionValueType.RowNumber :
               ProgressionValueType.PageNumber;

         // A zero value also counts as a status change, so the first call of every run raises an
         // event.
         bool statusIsChanged = ( m_currentStatus != status || m_reportProgressionValue == 0 );

         m_currentStatus = status;

         if( m_progressionValueType == ProgressionValueType.PageNumber )
         {
            if( statusIsChanged == true || m_reportProgressionValue != pageNumber )
            {
               m_reportProgressionValue = pageNumber;
               eventArgs = new GenerateReportProgressionEventArgs( status, m_reportProgressionValue, ProgressionValueType.PageNumber );
            }
         }
         else
         {
            if( statusIsChanged == true )
               m_reportProgressionValue = 0;

            m_reportProgressionValue++;

            if( statusIsChanged == true ||
                ( m_reportProgressionValue % RowProgressionIncrement ) == 0 )
            {
               eventArgs = new GenerateReportProgressionEventArgs(
                  status,
                  m_reportProgressionValue,
                  ProgressionValueType.RowNumber );
            }
         }

         // When no event was due, nothing could have asked to cancel, so false is returned.
         if( eventArgs != null )
         {
            OnGenerateReportProgression( eventArgs );
            return eventArgs.Cancel;
         }
         else
         {
            return false;
         }
      }

      /// <summary>
      /// Builds the whole paper report tree once per output call. Style values start from the style
      /// sheet's grid settings, and the grid's own ReportStyle is applied after them. Fixed header
      /// rows, the group hierarchy and fixed footer rows are added in that order to one vertical
      /// main group. The page header and page footer are attached as page borders.
      /// </summary>
      private Xceed.Reporting.Paper.Report CreateReport()
      {
         Xceed.Grid.GridControl gridControl = m_gridControl;
         ReportStyleSheet reportStyleSheet = this.ReportStyleSheet;

         PropertyManager reportProperties = new PropertyManager( reportStyleSheet.Grid );

         Xceed.Reporting.Paper.Group mainGroup = new Xceed.Reporting.Paper.VerticalGroup();
         Xceed.Reporting.Paper.Page mainPage = new Xceed.Reporting.Paper.Page( mainGroup );
         // InternalReport wraps the page, and it is this object that the method returns as the
         // paper report.
         InternalReport focusElement = new InternalReport( reportProperties, mainPage );

         // Cleared before the header and footer texts are parsed, because GetHeaderFooterText sets
         // it while building them.
         m_containsTotalPagesRequest = false;

         mainGroup.Spacing = Report.DefaultVerticalSpacingList;
         // The Group tag marks this as the main group. FindMainGroup looks for that tag among
         // renderers, and MainGroupRenderer is the renderer type used for it.
         mainGroup.Tag = Xceed.Grid.RowLocation.Group;
         mainGroup.RendererType = typeof( MainGroupRenderer );

         // See if we need headers and footers to appear on the report
         // First, the page header

         Xceed.Reporting.Paper.Group headerGroup = this.CreateHeaderFooter( reportStyleSheet.PageHeader );
         if( headerGroup != null )
            mainPage.Borders.AddVerticalHeader( headerGroup );

         // Look for styles that the user may have defined for the GridControl.
         // They are defined in the ReportStyle property of the
         // GridControl itself.
         GridControlReportStyle gridStyle =
            ( gridControl.IsReportStyleDefined == true ) ?
            ( GridControlReportStyle )gridControl.ReportStyle :
            ( GridControlReportStyle )null;

         // Apply the styles found (if any) to the base appearance that were
         // defined through the ReportStyleSheet.
         if( gridStyle != null )
         {
            // Top-level grid style values go into the body row table, and each row-type style is
            // merged only when it is defined.
            PropertyManager.UpdatePropertyTable( reportProperties.BodyRow, gridStyle );

            if( gridStyle.IsHeaderRowDefined == true )
               PropertyManager.UpdatePropertyTable( reportProperties.HeaderRow, gridStyle.HeaderRow );
            if( gridStyle.IsFooterRowDefined == true )
               PropertyManager.UpdatePropertyTable( reportProperties.FooterRow, gridStyle.FooterRow );
            if( gridStyle.IsGroupManagerRowDefined == true )
               PropertyManager.UpdatePropertyTable( reportProperties.GroupManagerRow, gridStyle.GroupManagerRow );
            if( gridStyle.IsColumnManagerRowDefined == true )
               PropertyManager.UpdatePropertyTable( reportProperties.ColumnManagerRow, gridStyle.ColumnManagerRow );
            if( gridStyle.IsSummaryRowDefined == true )
               PropertyManager.UpdatePropertyTable( reportProperties.SummaryRow, gridStyle.SummaryRow );
         }

         // Best-fit column layout turns on AutoFit and attaches AutoFitHandler to the main group's
         // CreatingElementRenderer event.
         if( m_gridControl.ReportSettings.ColumnLayout == ColumnLayout.BestFit )
         {
            reportProperties.AutoFit = true;
            AutoFitHandler autoFitHandler = new AutoFitHandler( m_gridControl, reportProperties );
            mainGroup.CreatingElementRenderer += new ElementRendererEventHandler( autoFitHandler.CreatingElementRenderer );
         }

         // See if we have a background image or color
         Report.ApplyGridBackground( mainPage.Borders, reportProperties );

         // Apply Repeat the Header and the Footers per page, if needed
         PropertyManager repeatRowProperties = reportProperties.Clone();
         // The clone is taken after ApplyGridBackground has removed the non-ambient body
         // properties. Fixed header rows therefore start from the ambient values, then the style
         // sheet's FixedHeaderRow, then the grid's own FixedHeaderRow, applied in that order.
         if( reportStyleSheet.Grid.IsFixedHeaderRowDefined == true )
            PropertyManager.UpdatePropertyTable( repeatRowProperties.BodyRow, reportStyleSheet.Grid.FixedHeaderRow );
         if( ( gridStyle != null ) && ( gridStyle.IsFixedHeaderRowDefined == true ) )
            PropertyManager.UpdatePropertyTable( repeatRowProperties.BodyRow, gridStyle.FixedHeaderRow );
         // Fixed header rows are added with RowLocation.Fixed and no indentation; AddRowList adds
         // nothing for an empty list.
         this.AddRowList( mainGroup.Elements, mainGroup, gridControl.FixedHeaderRows, RowLocation.Fixed, repeatRowProperties, false );

         // Iterate through the tree of groups starting either with the topmost group,
         // or the unique group behind the GridControl if there are no groups participating in the hierarchy.
         Xceed.Grid.GroupBase curGroup = null;
         // Both branches pick a parent group: the data row template's parent when Groups is empty,
         // otherwise the parent of the first entry in Groups.
         if( gridControl.Groups.Count == 0 )
         {
            curGroup = gridControl.DataRowTemplate.ParentGroup;
         }
         else
         {
            curGroup = gridControl.Groups[ 0 ].ParentGroup;
         }

         // masterGrid set to true makes PopulateGroup hook the group-list reset rather than add a
         // side margin.
         this.PopulateGroup(
            mainGroup,
            curGroup,
            mainGroup.Elements,
            reportProperties,
            true );

         // Apply Repeat the Header and the Footers per page, if needed
         PropertyManager repeatFooterRowProperties = reportProperties.Clone();
         if( reportStyleSheet.Grid.IsFixedFooterRowDefined == true )
            PropertyManager.UpdatePropertyTable( repeatFooterRowProperties.BodyRow, reportStyleSheet.Grid.FixedFooterRow );
         if( ( gridStyle != null ) && ( gridStyle.IsFixedFooterRowDefined == true ) )
            PropertyManager.UpdatePropertyTable( repeatFooterRowProperties.BodyRow, gridStyle.FixedFooterRow );
         // Fixed footer rows mirror the fixed header handling, using FixedFooterRow styles and
         // RowLocation.FixedFooter.
         this.AddRowList( mainGroup.Elements, mainGroup, gridControl.FixedFooterRows, RowLocation.FixedFooter, repeatFooterRowProperties, false );

         // See if we need footers on the report
         headerGroup = this.CreateHeaderFooter( reportStyleSheet.PageFooter );
         // The footer is added as a vertical page footer only when CreateHeaderFooter returned a
         // group.
         if( headerGroup != null )
            mainPage.Borders.AddVerticalFooter( headerGroup );

         return focusElement;
      }

      /// <summary>
      /// Returns null when nothing is defined: no element, no background image and a MinHeight of
      /// 0. Otherwise it builds one horizontal group. Top and bottom margins become spacer borders,
      /// the background image, back color and border lines are layered on, and up to three labels
      /// are placed side by side.
      /// </summary>
      private Xceed.Reporting.Paper.Group CreateHeaderFooter( HeaderFooter headerFooter )
      {
         if( ( headerFooter.IsLeftElementDefined == false ) &&
             ( headerFooter.IsCenterElementDefined == false ) &&
             ( headerFooter.IsRightElementDefined == false ) &&
             ( headerFooter.BackgroundImage == null ) &&
             ( headerFooter.MinHeight == 0 ) )
         {
            return null;
         }

         Xceed.Reporting.Paper.HorizontalGroup elementHGroup = new Xceed.Reporting.Paper.HorizontalGroup();

         // A margin only adds a spacer border when it is positive, sized by that margin; a margin
         // of 0 adds nothing.
         int rowSpacing = headerFooter.TopMargin;
         if( rowSpacing > 0 )
         {
            elementHGroup.Borders.AddTopBorder(
               new Xceed.Reporting.Paper.Spacer( new Xceed.Reporting.Paper.SizeLimits( 0, rowSpacing, double.NaN, rowSpacing, 0, 0 ) ),
               0,
               true );
         }

         rowSpacing = headerFooter.BottomMargin;
         if( rowSpacing > 0 )
         {
            elementHGroup.Borders.AddBottomBorder(
               new Xceed.Reporting.Paper.Spacer( new Xceed.Reporting.Paper.SizeLimits( 0, rowSpacing, double.NaN, rowSpacing, 0, 0 ) ),
               0,
               true );
         }

         if( headerFooter.BackgroundImage != null )
         {
            elementHGroup.Borders.Add(
                  Report.CreateImageLayer(
                     headerFooter.BackgroundImage,
                     headerFooter.BackgroundImageStyle,
                     headerFooter.BackgroundImageAlignment,
                     headerFooter.MinHeight,
                     headerFooter.MaxHeight,
                     headerFooter.PreserveImageAspectRatio ) );
         }

         // The back color is drawn only when it is not fully transparent, that is when alpha is
         // above 0.
         if( headerFooter.BackColor.A > 0 )
         {
            elementHGroup.Borders.AddLayer( new Xceed.Reporting.Paper.Fill( headerFooter.BackColor ) );
         }

         if( ( headerFooter.IsTopBorderDefined == true ) && ( headerFooter.TopBorder.Thickness != ReportLineThickness.None ) )
         {
            elementHGroup.Borders.AddTopBorder(
                  RowBordersExpression.GetGridLine(
                     headerFooter.TopBorder ),
               0,
               true );
         }

         if( ( headerFooter.IsBottomBorderDefined == true ) && ( headerFooter.BottomBorder.Thickness != ReportLineThickness.None ) )
         {
            elementHGroup.Borders.AddBottomBorder(
                  RowBordersExpression.GetGridLine(
                     headerFooter.BottomBorder ),
               0,
               true );
         }

         if( headerFooter.MinHeight > 0 )
            elementHGroup.MinHeight = headerFooter.MinHeight;

         // A MaxHeight of 0 is applied as well; only negative values leave MaxHeight at the
         // group's default.
         if( headerFooter.MaxHeight >= 0 )
            elementHGroup.MaxHeight = headerFooter.MaxHeight;


         // An element counts only if it is defined and has either an image or non-empty text.
         bool leftElement = headerFooter.IsLeftElementDefined &&
             ( ( headerFooter.LeftElement.Image != null ) ||
               ( headerFooter.LeftElement.TextFormat.Length > 0 ) );

         bool centerElement = headerFooter.IsCenterElementDefined &&
             ( ( headerFooter.CenterElement.Image != null ) ||
               ( headerFooter.CenterElement.TextFormat.Length > 0 ) );

         bool rightElement = headerFooter.IsRightElementDefined &&
             ( ( headerFooter.RightElement.Image != null ) ||
               ( headerFooter.RightElement.TextFormat.Length > 0 ) );

         // When a center element exists with only one side element, the missing side is turned on
         // too, so the center label has a neighbour on both sides. For example, center and right
         // only gives numberOfColumn 3.
         if( ( leftElement == false ) && ( centerElement == true && rightElement == true ) )
            leftElement = true;

         if( ( rightElement == false ) && ( centerElement == true && leftElement == true ) )
            rightElement = true;

         // Passed to each label as the element count its width expression works from.
         int numberOfColumn = ( ( leftElement == true ) ? 1 : 0 ) +
                              ( ( centerElement == true ) ? 1 : 0 ) +
                              ( ( rightElement == true ) ? 1 : 0 );

         if( leftElement == true )
         {
            elementHGroup.Elements.Add(
               this.CreateHeaderFooterElement(
                  headerFooter,
                  headerFooter.LeftElement,
                  Xceed.Grid.HorizontalAlignment.Left,
                  numberOfColumn ) );
         }

         if( centerElement == true )
         {
            elementHGroup.Elements.Add(
               this.CreateHeaderFooterElement(
                  headerFooter,
                  headerFooter.CenterElement,
                  Xceed.Grid.HorizontalAlignment.Center,
                  numberOfColumn ) );
         }

         if( rightElement == true )
         {
            elementHGroup.Elements.Add(
               this.CreateHeaderFooterElement(
                  headerFooter,
                  headerFooter.RightElement,
                  Xceed.Grid.HorizontalAlignment.Right,
                  numberOfColumn ) );
         }

         // With a positive MinHeight but no labels, a spacer of that height keeps the group from
         // collapsing.
         if( headerFooter.MinHeight > 0 && numberOfColumn == 0 )
         {
            Xceed.Reporting.Paper.Spacer spacer = new Xceed.Reporting.Paper.Spacer();
            spacer.Height = headerFooter.MinHeight;
            elementHGroup.Elements.Add( spacer );
         }

         // A group with no labels, no spacer and no background image is dropped, even if it has
         // margins, borders or a color.
         return ( elementHGroup.Elements.Count > 0 || headerFooter.BackgroundImage != null ) ?
                elementHGroup :
                null;
      }

      /// <summary>
      /// Builds one multi-line label whose text comes from HeaderFooterTextExpression, fed the
      /// format that GetHeaderFooterText has already pre-parsed. Element settings take precedence
      /// over the container's. The format provider, vertical alignment, font and color each fall
      /// back to the header or footer, and the font finally falls back to DefaultFont. A null
      /// element throws ArgumentNullException.
      /// </summary>
      private Xceed.Reporting.Paper.Element CreateHeaderFooterElement( HeaderFooter headerFooter, HeaderFooterElement element, Xceed.Grid.HorizontalAlignment alignment, int elementCount )
      {
         if( element == null )
            throw new System.ArgumentNullException( "element" );

         Xceed.Reporting.Paper.Label label = new Xceed.Reporting.Paper.MultiLineLabel( "" );

         IFormatProvider provider = ( element.FormatProvider != null ) ? element.FormatProvider : headerFooter.FormatProvider;

         label.TextExpression = new HeaderFooterTextExpression(
            this,
            provider,
            this.GetHeaderFooterText( provider, element ) );

         // Text is clipped to whole lines, wraps, and is trimmed with an ellipsis at a word
         // boundary when it does not fit.
         label.FavorPhysicalHeight = true;
         // Width is computed by HeaderFooterElementWidthExpression from the number of labels in
         // the row.
         label.WidthExpression = new HeaderFooterElementWidthExpression( elementCount );
         label.ClipPartialLine = true;
         label.WordWrap = true;
         label.Trimming = StringTrimming.EllipsisWord;

         // Inherit on the element means the container's alignment is used. If the container is
         // also Inherit, it is treated as Top below.
         Xceed.Grid.VerticalAlignment valign = headerFooter.VerticalAlignment;
         if( element.VerticalAlignment != Xceed.Grid.VerticalAlignment.Inherit )
            valign = element.VerticalAlignment;

         // The image is a layer behind the text, placed by combining vertical and horizontal
         // alignment; for example, Center with Right gives MiddleRight.
         if( element.Image != null )
         {
            ContentAlignment imageAlignment = ContentAlignment.TopLeft;
            switch( valign )
            {
               case Xceed.Grid.VerticalAlignment.Top:
               case Xceed.Grid.VerticalAlignment.Inherit:
                  switch( alignment )
                  {
                     case Xceed.Grid.HorizontalAlignment.Left:
                        imageAlignment = ContentAlignment.TopLeft;
                        break;
                     case Xceed.Grid.HorizontalAlignment.Center:
                        imageAlignment = ContentAlignment.TopCenter;
                        break;
                     case Xceed.Grid.HorizontalAlignment.Right:
                        imageAlignment = ContentAlignment.TopRight;
                        break;
                  }
                  break;

               case Xceed.Grid.VerticalAlignment.Center:
                  switch( alignment )
                  {
                     case Xceed.Grid.HorizontalAlignment.Left:
                        imageAlignment = ContentAlignment.MiddleLeft;
                        break;
                     case Xceed.Grid.HorizontalAlignment.Center:
                        imageAlignment = ContentAlignment.MiddleCenter;
                        break;
                     case Xceed.Grid.HorizontalAlignment.Right:
                        imageAlignment = ContentAlignment.MiddleRight;
                        break;
                  }
                  break;

               case Xceed.Grid.VerticalAlignment.Bottom:
                  switch( alignment )
                  {
                     case Xceed.Grid.HorizontalAlignment.Left:
                        imageAlignment = ContentAlignment.BottomLeft;
                        break;
                     case Xceed.Grid.HorizontalAlignment.Center:
                        imageAlignment = ContentAlignment.BottomCenter;
                        break;
                     case Xceed.Grid.HorizontalAlignment.Right:
                        imageAlignment = ContentAlignment.BottomRight;
                        break;
                  }
                  break;
            }

            label.Borders.Add( Report.CreateImageLayer(
                                           element.Image,
                                           element.ImageStyle,
                                           imageAlignment,
                                           headerFooter.MinHeight,
                                           headerFooter.MaxHeight,
                                           false ) );
         }

         switch( alignment )
         {
            case Xceed.Grid.HorizontalAlignment.Left:
               label.HorizontalAlignment = StringAlignment.Near;
               break;
            case Xceed.Grid.HorizontalAlignment.Center:
               label.HorizontalAlignment = StringAlignment.Center;
               break;
            case Xceed.Grid.HorizontalAlignment.Right:
               label.HorizontalAlignment = StringAlignment.Far;
               break;
         }

         switch( valign )
         {
            case Xceed.Grid.VerticalAlignment.Top:
            case Xceed.Grid.VerticalAlignment.Inherit:
               label.VerticalAlignment = StringAlignment.Near;
               break;

            case Xceed.Grid.VerticalAlignment.Center:
               label.VerticalAlignment = StringAlignment.Center;
               break;

            case Xceed.Grid.VerticalAlignment.Bottom:
               label.VerticalAlignment = StringAlignment.Far;
               break;
         }

         // The font is taken from the element first, then the header or footer, and finally
         // DefaultFont (Times New Roman 9).
         if( element.Font == null )
         {
            if( headerFooter.Font == null )
            {
               label.Font = Report.DefaultFont;
            }
            else
            {
               label.Font = headerFooter.Font;
            }
         }
         else
         {
            label.Font = element.Font;
         }

         // An empty element color defers to the container's color, which is used only when it is
         // not transparent; otherwise the label keeps its own default color.
         if( element.ForeColor.IsEmpty == true )
         {
            if( headerFooter.ForeColor.A > 0 )
            {
               label.Color = headerFooter.ForeColor;
            }
         }
         else
         {
            label.Color = element.ForeColor;
         }

         return label;
      }

      // Create the text between the format specifier.
      // %variable%   - variable is replace by the variable value
      // %%           - '%' is replaced by its own character
      private string GetHeaderFooterText( IFormatProvider formatProvider, HeaderFooterElement element )
      {
         // Walks the format from one '%' to the next. DATETIME is resolved now, formatted with the
         // given provider or the current culture ('d' when no format is given), and passed through
         // QueryVariableText so handlers can replace it. Other variables the regex recognises stay
         // as %name% for HeaderFooterTextExpression to fill at render time. A name the regex does
         // not match adds no text. Example: 'Total: %TOTALPAGES%' is returned unchanged and sets
         // the total-pages flag.
         string format = element.TextFormat;
         System.Text.StringBuilder usrText = new System.Text.StringBuilder( format.Length );
         int startIndex = 0;
         int endIndex = format.IndexOf( '%' );

         while( endIndex != -1 )
         {
            // Append the main text
            usrText.Append( format.Substring( startIndex, endIndex - startIndex ) );

            startIndex = endIndex + 1;
            endIndex = format.IndexOf( '%', startIndex );

            if( endIndex == -1 )
            {
               // No closing '%', format exception...
               throw new GridInternalException(
                  "The TextFormat property value of one of the HeaderFooter element is set to an unexpected value : " +
                  format +
                  "." );
            }

            // Two adjacent signs leave startIndex equal to endIndex; they are kept as two
            // characters, so 'A %% B' comes out as 'A %% B'.
            if( endIndex == startIndex )
            {
               // add the second '%'
               usrText.Append( "%%" );
            }
            else
            {
               // Get the $function format (including format specifier
               // and append it
               string parsedVar = format.Substring( startIndex, endIndex - startIndex );

               // The function name is upper-cased with the invariant culture, so 'DateTime' and
               // 'DATETIME' are handled alike.
               Match match = HeaderFooterTextExpression.VariableRegEx.Match( parsedVar );
               if( match.Success == true )
               {
                  string variableFctName = match.Result( "${FctName}" ).ToUpper( System.Globalization.CultureInfo.InvariantCulture );
                  string variableFormat = match.Result( "${Format}" );

                  if( variableFctName == "DATETIME" )
                  {
                     // DateTime.Now is read while the report is built, so every page shows the
                     // value taken at that moment.
                     string variableText =
                        ( formatProvider != null ) ?
                        ( variableFormat.Length > 0 ) ?
                           string.Format( formatProvider, "{0:" + variableFormat + "}", DateTime.Now ) :
                           string.Format( formatProvider, "{0:d}", DateTime.Now ) :
                        ( variableFormat.Length > 0 ) ?
                           string.Format( System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat, "{0:" + variableFormat + "}", DateTime.Now ) :
                           string.Format( System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat, "{0:d}", DateTime.Now );

                     // Handlers receive the preformatted text as VariableText, and whatever they
                     // leave there is what gets appended.
                     QueryVariableTextEventArgs eventArgs = new QueryVariableTextEventArgs(
                        formatProvider,
                        variableFormat,
                        0,
                        0,
                        variableFctName,
                        variableText );

                     OnQueryVariableText( eventArgs );

                     // We add this text to the current header/column cell
                     usrText.Append( eventArgs.VariableText );
                  }
                  else
                  {
                     // Only TOTALPAGES sets the flag, which later decides whether
                     // Document_BeginPrint enables page-total calculation.
                     if( variableFctName == "TOTALPAGES" )
                        m_containsTotalPagesRequest = true;

                     // We add the text used to create the HeaderFooterTextExpression
                     // object so that we can later generate it in the HeaderFooterTextExpression
                     // code.
                     usrText.Append( "%" + parsedVar + "%" );
                  }
               }
            }

            // Scanning resumes after the closing '%', so signs are consumed in pairs; '%A%B%'
            // therefore throws on its third sign.
            startIndex = endIndex + 1;
            endIndex = format.IndexOf( '%', startIndex );
         }

         // Add remaining characters
         usrText.Append( format.Substring( startIndex ) );

         return usrText.ToString();
      }

      /// <summary>
      /// Adds one RepeatElement that stands for every row in rowList; nothing is added for an empty
      /// list. All expressions on the repeated template share one IndexForExpression, so content,
      /// visibility, borders and heights are evaluated for the same row. Body rows with detail
      /// grids use a vertical group that also holds those detail grids, instead of a plain
      /// ReportRow.
      /// </summary>
      internal void AddRowList( System.Collections.IList groupElements, Xceed.Reporting.Paper.Element containingElement, System.Collections.IList rowList, Xceed.Grid.RowLocation rowLocation, PropertyManager properties, bool shouldIndent )
      {
         if( rowList.Count == 0 )
            return;

         IndexForExpression indexer = new IndexForExpression( rowList.Count );

         bool detailGrids = false;

         if( rowLocation == Xceed.Grid.RowLocation.Body )
         {
            // Only the first row is inspected, and it is cast to DataRow. The choice made from
            // that row applies to every row in the list.
            detailGrids = ( ( Xceed.Grid.DataRow )rowList[ 0 ] ).DetailGrids.Count > 0;
         }

         if( detailGrids == true )
         {
            ReportVerticalGroup detailedRow = new ReportVerticalGroup();
            detailedRow.Spacing = Report.DefaultVerticalSpacingList;
            RowVisibleExpression visibilityExpression = new RowVisibleExpression( indexer, rowList, Xceed.Grid.RowLocation.Body, properties );
            detailedRow.VisibleExpression = visibilityExpression;
            detailedRow.ElementsExpression = new DetailGridCreatorExpression( indexer, rowList, this, detailedRow.VisibleExpression, properties );
            RepeatElement repeaterGroup = new Xceed.Reporting.Paper.RepeatElement( indexer, detailedRow );
            repeaterGroup.Spacing = Report.DefaultVerticalSpacingList;
            // The tag records the row location on the repeater; FindMainGroup casts any non-null
            // tag to RowLocation.
            repeaterGroup.Tag = rowLocation;
            groupElements.Add( repeaterGroup );
         }
         else
         {
            ReportRow newRow = new ReportRow( this );
            newRow.ElementsExpression = new RowCreatorExpression( indexer, rowList, this, rowLocation, properties );
            newRow.RepeatWithExpression = new RowRepeatWithExpression( indexer, rowList, rowLocation, properties, containingElement );
            newRow.VisibleExpression = new RowVisibleExpression( indexer, rowList, rowLocation, properties );
            // shouldIndent only reaches the border expression, so indentation affects row borders
            // and nothing else.
            newRow.BordersExpression = new RowBordersExpression( indexer, rowList, rowLocation, newRow.VisibleExpression, properties, shouldIndent );
            newRow.MaxHeightExpression = new RowMaxHeightExpression( indexer, rowList, rowLocation, properties );
            newRow.MinHeightExpression = new RowMinHeightExpression( indexer, rowList, rowLocation, properties );
            RepeatElement repeaterRow = new Xceed.Reporting.Paper.RepeatElement( indexer, newRow );
            repeaterRow.Spacing = Report.DefaultVerticalSpacingList;
            repeaterRow.Tag = rowLocation;
            groupElements.Add( repeaterRow );
         }
      }

      /// <summary>
      /// Builds a repeater over the child groups of gridGroup. Its group template reads the current
      /// child through one shared indexer for its elements, visibility, keep-together and borders.
      /// The child property manager is created from the owning grid: gridGroup itself when it is a
      /// DetailGrid, otherwise its ParentGrid.
      /// </summary>
      internal Xceed.Reporting.Paper.RepeatElement CreateGroup( Xceed.Grid.GroupBase gridGroup, PropertyManager properties )
      {
         Xceed.Grid.Collections.ReadOnlyGroupList gridGroups = gridGroup.Groups;
         IndexForExpression indexer = new IndexForExpression( gridGroups.Count );

         ReportVerticalGroup topGroup = new ReportVerticalGroup();

         PropertyManager nextGroupPropertyManager = properties.CreateNextGroupPropertyManager(
            ( gridGroup is Xceed.Grid.DetailGrid ) ?
            (Xceed.Grid.DetailGrid)gridGroup :
            ( (Xceed.Grid.GridElement)gridGroup ).ParentGrid );

         ElementCollectionExpression newGroupCreator = new GroupCreatorExpression( indexer, gridGroups, this, nextGroupPropertyManager );
         topGroup.ElementsExpression = newGroupCreator;

         GroupVisibleExp visibilityExpression = new GroupVisibleExp( indexer, gridGroups, nextGroupPropertyManager );
         topGroup.VisibleExpression = visibilityExpression;
         topGroup.KeepTogetherExpression = new GroupKeepTogetherExpression( indexer, gridGroups, nextGroupPropertyManager );

         GroupBordersExpression borders = new GroupBordersExpression( indexer, gridGroups, visibilityExpression, nextGroupPropertyManager );
         topGroup.BordersExpression = borders;

         topGroup.Spacing = Report.DefaultVerticalSpacingList;

         RepeatElement groupRepeater = new Xceed.Reporting.Paper.RepeatElement( indexer );
         // This GroupListExpression is reset by groupListCreator_CreatingElementRenderer whenever
         // a renderer is created for a master-grid repeater.
         groupRepeater.ElementExpression = new GroupListExpression( indexer, gridGroups, topGroup, nextGroupPropertyManager );
         groupRepeater.Spacing = Report.DefaultVerticalSpacingList;
         return groupRepeater;
      }

      /// <summary>
      /// Adds a group's content to targetList in reading order: header rows, then either one
      /// repeater for its child groups or its sorted data rows, then footer rows. Rows are indented
      /// only when gridGroup is a Group.
      /// </summary>
      internal void PopulateGroup(
         Xceed.Reporting.Paper.Element containingElement,
         Xceed.Grid.GroupBase gridGroup,
         Xceed.Reporting.Paper.ElementCollection targetList,
         PropertyManager properties,
         bool masterGrid )
      {
         // Add the header rows used for the group (if any)
         bool indent = ( gridGroup is Xceed.Grid.Group );

         if( gridGroup.HeaderRows.Count > 0 )
         {
            this.AddRowList( targetList, containingElement, gridGroup.HeaderRows, RowLocation.GroupHeader, properties, indent );
         }

         // Determine if there are child groups to process
         if( gridGroup.Groups.Count > 0 )
         {
            // When child groups exist but the Collapsed body property is anything other than null
            // or PropertyManager.FalseValue (compared by reference), neither child groups nor data
            // rows are added. Only this group's headers and footers remain.
            object isCollapsed = properties.GetValue( RowLocation.Body, PropertyManager.Collapsed );

            if( ( isCollapsed == null ) || ( isCollapsed == PropertyManager.FalseValue ) )
            {
               Xceed.Reporting.Paper.RepeatElement repeaterGroup = this.CreateGroup( gridGroup, properties );
               // Master-grid repeaters reset their GroupListExpression when a renderer is created.
               // Detail-grid repeaters instead get a left spacer of SideMarginWidth, taken from
               // the body row properties or from GroupReportStyleDefaults; a width of 0 or less
               // adds none.
               if( masterGrid == true )
                  repeaterGroup.CreatingElementRenderer += new ElementRendererEventHandler( this.groupListCreator_CreatingElementRenderer );
               else
               {
                  int sideMarginWidth = GroupReportStyleDefaults.SideMarginWidth;
                  if( properties.BodyRow.Contains( PropertyManager.SideMarginWidth ) == true )
                     sideMarginWidth = ( int )properties.BodyRow[ PropertyManager.SideMarginWidth ];

                  if( sideMarginWidth > 0 )
                  {
                     Xceed.Reporting.Paper.Spacer leftMargin = new Xceed.Reporting.Paper.Spacer();
                     leftMargin.Width = sideMarginWidth;
                     repeaterGroup.Borders.Add( new Xceed.Reporting.Paper.LeftBorder( leftMargin, 0 ) );
                  }
               }
               targetList.Add( repeaterGroup );
            }
         }
         else
         {
            // otherwise process the rows.
            this.AddRowList( targetList, containingElement, gridGroup.GetSortedDataRows( false ), Xceed.Grid.RowLocation.Body, properties, indent );
         }

         // Add footers rows after the group (if any)
         if( gridGroup.FooterRows.Count > 0 )
         {
            this.AddRowList( targetList, containingElement, gridGroup.FooterRows, RowLocation.GroupFooter, properties, indent );
         }
      }

      /// <summary>
      /// Turns the body background image and back color into layers, image first and color second.
      /// It uses AddBackgroundLayer when given page borders and a plain Add otherwise, and image
      /// alignment and style fall back to GridReportStyleDefaults. Afterwards it strips the
      /// non-ambient body properties from gridProperties, so other body values must be read before
      /// this call; CreateReport clones its properties only after it.
      /// </summary>
      internal static void ApplyGridBackground( System.Collections.IList borders, PropertyManager gridProperties )
      {
         // Add the grid background color and pictures
         object properyValue = gridProperties.GetValue( Xceed.Grid.RowLocation.Body, PropertyManager.BackgroundImage );
         Xceed.Reporting.Paper.PageBorderCollection pageBorders = borders as Xceed.Reporting.Paper.PageBorderCollection;
         Xceed.Reporting.Paper.Layer newLayer = null;

         if( properyValue != null )
         {
            System.Drawing.Image image = ( System.Drawing.Image )properyValue;
            System.Drawing.ContentAlignment alignment = GridReportStyleDefaults.BackgroundImageAlignment;
            Xceed.Grid.ImageStyle imageStyle = GridReportStyleDefaults.BackgroundImageStyle;

            properyValue = gridProperties.GetValue( Xceed.Grid.RowLocation.Body, PropertyManager.BackgroundImageAlignment );
            if( properyValue != null )
               alignment = ( System.Drawing.ContentAlignment )properyValue;

            properyValue = gridProperties.GetValue( Xceed.Grid.RowLocation.Body, PropertyManager.BackgroundImageStyle );
            if( properyValue != null )
               imageStyle = ( Xceed.Grid.ImageStyle )properyValue;

            // Passing -1 for both heights leaves the image's MinHeight and MaxHeight unset,
            // because CreateImageLayer applies only positive values.
            newLayer = Report.CreateImageLayer( image, imageStyle, alignment, -1, -1, false );

            if( pageBorders != null )
            {
               pageBorders.AddBackgroundLayer( newLayer );
            }
            else
            {
               borders.Add( newLayer );
            }
         }

         properyValue = gridProperties.GetValue( Xceed.Grid.RowLocation.Body, PropertyManager.BackColor );
         if( properyValue != null )
         {
            newLayer = new Xceed.Reporting.Paper.Layer( new Xceed.Reporting.Paper.Fill( ( System.Drawing.Color )properyValue ) );

            if( pageBorders != null )
            {
               pageBorders.AddBackgroundLayer( newLayer );
            }
            else
            {
               borders.Add( newLayer );
            }
         }


         // The grid, headers, groups, footers only handle the following properties: BackgroundImage, BackgroundImageAlignment,
         // BackgroundImageStyle and BackColor. Remove the other, non special, properties.
         gridProperties.RemoveNonAmbientProperties( Xceed.Grid.RowLocation.Body );
      }

      /// <summary>
      /// Wraps the image in a layer. Normal uses flexible sizing at the image's own size with
      /// optional aspect ratio, Fit uses flexible sizing with Tile wrap mode, and Stretch uses
      /// fixed sizing with the image size as the minimum area. Heights are applied only when
      /// positive, and any other style leaves sizing at the image element's defaults.
      /// </summary>
      static internal Layer CreateImageLayer( System.Drawing.Image image, Xceed.Grid.ImageStyle imageStyle, ContentAlignment imageAlignment, int minHeight, int maxHeight, bool preserveAspectRatio )
      {
         Xceed.Reporting.Paper.Image newImage = new Xceed.Reporting.Paper.Image( image );

         switch( imageStyle )
         {
            case Xceed.Grid.ImageStyle.Normal:
               newImage.ImageSizing = ImageSizing.Flexible;

               if( minHeight > 0 )
                  newImage.MinHeight = minHeight;

               if( maxHeight > 0 )
                  newImage.MaxHeight = maxHeight;

               newImage.MinImageArea = Xceed.Reporting.Paper.ImageAreaSizing.Zero;
               newImage.MaxImageArea = Xceed.Reporting.Paper.ImageAreaSizing.Infinite;
               newImage.DefaultImageArea = Xceed.Reporting.Paper.ImageAreaSizing.ImageSize;
               newImage.AutoOffset = imageAlignment;
               newImage.PreserveAspectRatioOnHorizontalAxis = preserveAspectRatio;
               break;

            case Xceed.Grid.ImageStyle.Fit:
               newImage.ImageSizing = ImageSizing.Flexible;

               if( minHeight > 0 )
                  newImage.MinHeight = minHeight;

               if( maxHeight > 0 )
                  newImage.MaxHeight = maxHeight;

               newImage.AutoOffset = imageAlignment;
               newImage.MaxImageAreaHeight = Xceed.Reporting.Paper.ImageAreaSizing.Infinite;
               newImage.MaxImageAreaWidth = Xceed.Reporting.Paper.ImageAreaSizing.Infinite;
               newImage.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
               break;

            case Xceed.Grid.ImageStyle.Stretch:
               newImage.ImageSizing = ImageSizing.Fixed;

               if( minHeight > 0 )
                  newImage.MinHeight = minHeight;

               if( maxHeight > 0 )
                  newImage.MaxHeight = maxHeight;

               newImage.AutoOffset = imageAlignment;
               newImage.MaxImageAreaHeight = Xceed.Reporting.Paper.ImageAreaSizing.Infinite;
               newImage.MaxImageAreaWidth = Xceed.Reporting.Paper.ImageAreaSizing.Infinite;
               newImage.MinImageAreaHeight = Xceed.Reporting.Paper.ImageAreaSizing.ImageSize;
               newImage.MinImageAreaWidth = Xceed.Reporting.Paper.ImageAreaSizing.ImageSize;
               break;

            default:
               break;
         }

         newImage.Weight = 0.0;

         return new Xceed.Reporting.Paper.Layer( newImage, true );
      }

      /// <summary>
      /// Example: 96 pixels give 100.0 and 1 pixel about 1.04. ConvertHeight uses the same factor.
      /// </summary>
      internal static float ConvertWidth( int widthInPixel )
      {
         return ( widthInPixel * s_pixelToInchFactor );
      }

      internal static float ConvertHeight( int heightInPixel )
      {
         return ( heightInPixel * s_pixelToInchFactor );
      }

      /// <summary>
      /// FindChild callback. The first time it sees a row renderer without a RepeatWithElement, it
      /// sets the shared BooleanObject and the ref flag, and later calls do nothing.
      /// </summary>
      static private void FindNonRepeatingContent( ref bool found, Xceed.Reporting.Paper.ILayoutable current, Xceed.Reporting.Paper.ILayoutable child, int level, int position, object context )
      {
         if( found == false )
         {
            ReportRowRenderer rowRenderer = current as ReportRowRenderer;
            if( ( rowRenderer != null ) && ( rowRenderer.RepeatWithElement == null ) )
            {
               Xceed.Reporting.Paper.Render.BooleanObject value = ( Xceed.Reporting.Paper.Render.BooleanObject )context;
               value.Value = true;
               found = true;
            }
         }
      }

      /// <summary>
      /// Created once and reused for every keep-together failure.
      /// </summary>
      static private Xceed.Reporting.Paper.Render.Engine.FindChildDelegate FindNonRepeatingContentDelegate = new Xceed.Reporting.Paper.Render.Engine.FindChildDelegate( Report.FindNonRepeatingContent );

      /// <summary>
      /// Handles a failed keep-together request and ignores events whose KeepTogether is already
      /// false. If the main group's renderer is found and holds no row renderer outside repetition,
      /// keep-together is dropped for this block and the sender's failure count is reset.
      /// </summary>
      internal static void OnKeepTogetherFailed( Xceed.Reporting.Paper.GroupAreaResults sender, Xceed.Reporting.Paper.KeepTogetherEventArgs eventArgs )
      {
         if( eventArgs.KeepTogether == true )
         {
            Xceed.Reporting.Paper.Render.GroupRenderer mainGroupRenderer = Report.FindMainGroup(
               new Xceed.Reporting.Paper.Render.MainElementRendererEnumerator( eventArgs.ParentList ) );

            if( mainGroupRenderer != null )
            {
               int offsetX, offsetY;
               offsetX = offsetY = 0;
               // The offsets are required by FindChild's signature; only the boolean result is
               // used here.
               Xceed.Reporting.Paper.Render.BooleanObject nonRepeatingContentFound = new Xceed.Reporting.Paper.Render.BooleanObject( false );
               Xceed.Reporting.Paper.Render.Engine.FindChild(
                  eventArgs.Layoutable,
                  mainGroupRenderer,
                  Report.FindNonRepeatingContentDelegate,
                  ref offsetX,
                  ref offsetY,
                  nonRepeatingContentFound );

               if( nonRepeatingContentFound.Value == false )
               {
                  // Since the group without content was already created we do not need page repetition here.
                  eventArgs.KeepTogether = false;
                  sender.ResetKeepTogetherFailureCount();
               }
            }
         }
      }

      /// <summary>
      /// Returns the first renderer whose element is tagged RowLocation.Group, cast to
      /// GroupRenderer, or null when none matches. The tags come from CreateReport and AddRowList.
      /// </summary>
      internal static Xceed.Reporting.Paper.Render.GroupRenderer FindMainGroup( Xceed.Reporting.Paper.Render.MainElementRendererEnumerator enumerator )
      {
         Xceed.Reporting.Paper.Render.GroupRenderer mainGroupRenderer = null;
         while( enumerator.MoveNext() == true )
         {
            Xceed.Reporting.Paper.Render.ElementRenderer elementRenderer = enumerator.CurrentElementRenderer;
            Xceed.Reporting.Paper.Element element = elementRenderer.Element;
            if( element.Tag != null )
            {
               Xceed.Grid.RowLocation rowLocation = ( Xceed.Grid.RowLocation )element.Tag;
               if( rowLocation == Xceed.Grid.RowLocation.Group )
               {
                  mainGroupRenderer = ( elementRenderer as Xceed.Reporting.Paper.Render.GroupRenderer );
                  break;
               }
            }
         }

         return mainGroupRenderer;
      }

      /// <summary>
      /// Called at the start of Print and Export so each run begins at value 0. That makes the
      /// first ReportRowProgression call choose the value type and raise an event.
      /// </summary>
      private void ResetReportProgression()
      {
         m_reportProgressionValue = 0;
         m_currentStatus = GenerateReportStatus.Preparing;
         m_progressionValueType = ProgressionValueType.PageNumber;
         m_progressionForm = null;
      }

      /// <summary>
      /// Closing also sets the reference to null, so EndPrint and the finally blocks can both call
      /// this and only the first call closes the window.
      /// </summary>
      private void ResetProgressionForm()
      {
         if( m_progressionForm != null )
         {
            m_progressionForm.Close();
            m_progressionForm = null;
         }
      }

      /// <summary>
      /// Runs when printing or export starts. The page total is calculated only when
      /// CalculateTotalPages is true and some header or footer uses TOTALPAGES, and the environment
      /// records whether the output is an export. The Report is read from the environment, and the
      /// sender must be a ReportPrintDocument for the cast to succeed.
      /// </summary>
      private void Document_BeginPrint( object sender, System.Drawing.Printing.PrintEventArgs e )
      {
         Xceed.Reporting.Paper.Print.ReportPrintDocument printDocument = ( Xceed.Reporting.Paper.Print.ReportPrintDocument )sender;
         GridReportEnvironment environment = ( GridReportEnvironment )printDocument.Environment;
         Report gridReport = environment.GridReport;

         Xceed.Reporting.Paper.Report paperReport = printDocument.Report;
         paperReport.CalculateTotalNumberOfPages = ( gridReport.CalculateTotalPages == true && gridReport.ContainsTotalPagesRequest == true );
         environment.IsExport = ( printDocument is Xceed.Reporting.Paper.Print.ExportPrintDocument );
      }

      private void Document_EndPrint( object sender, System.Drawing.Printing.PrintEventArgs e )
      {
         this.ResetProgressionForm();
      }

      /// <summary>
      /// Resets the group list expression of the sending repeater each time a renderer is created
      /// for it. The sender must be a RepeatElement whose ElementExpression is a
      /// GroupListExpression, as CreateGroup sets up.
      /// </summary>
      private void groupListCreator_CreatingElementRenderer( object sender, Xceed.Reporting.Paper.ElementRendererEventArgs eventArgs )
      {
         Xceed.Reporting.Paper.RepeatElement repeatElement = sender as Xceed.Reporting.Paper.RepeatElement;

         GroupListExpression groupListExpression = repeatElement.ElementExpression as GroupListExpression;
         groupListExpression.Reset();
      }

      /// <summary>
      /// Renderer for the main group, selected through RendererType in CreateReport.
      /// </summary>
      private class MainGroupRenderer : Xceed.Reporting.Paper.Render.GroupRenderer
      {
         public MainGroupRenderer( Xceed.Reporting.Paper.Group group )
            : base( group )
         {
         }

         /// <summary>
         /// After the base handling, once the main group has been cut more than once, hides every
         /// page border element marked BehaveAsHeader. Visible is set on the page's own border
         /// elements, and nothing here sets it back. eventArgs.Context must be the
         /// GridReportEnvironment.
         /// </summary>
         protected override void OnCutOff( Xceed.Reporting.Paper.AreaResults sender, Xceed.Reporting.Paper.LayoutEventArgs eventArgs )
         {
            base.OnCutOff( sender, eventArgs );

            // Once the main group spans more than one cut, hide the elements behaving as page headers.
            if( sender.CutOffCount > 1 )
            {
               GridReportEnvironment environment = ( GridReportEnvironment )eventArgs.Context;
               Xceed.Reporting.Paper.PageBorderCollection pageBorders = environment.PageRenderer.Page.Borders;

               foreach( Xceed.Reporting.Paper.Border border in pageBorders )
               {
                  if( border.BehaveAsHeader == true )
                     border.Element.Visible = false;
               }
            }
         }
      }
   }
}
