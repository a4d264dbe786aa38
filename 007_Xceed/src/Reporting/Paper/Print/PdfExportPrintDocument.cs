/*
 * Exports a report to a PDF file through a PdfExporter created in the constructor. OnBeginPrint
 * copies the document metadata and options onto the PDF document. OnPrintPage adds a page sized
 * from the page bounds and then calls the base handler. PrintPageCore calls Engine.Export into the
 * exporter until it returns false. OnEndPrint saves the document to the file name given at
 * construction.
 */
using System;
using System.Drawing.Printing;
using System.ComponentModel;

namespace Xceed.Reporting.Paper.Print
{
  internal class PdfExportPrintDocument: ExportPrintDocument
  {
    private bool m_useCompression;
    private string m_fileName;
    private Xceed.Reporting.Paper.Render.PdfExporter m_exporter;
    /// <summary>
    /// This value is never null, because the setter maps null to empty; an empty password leaves
    /// encryption off.
    /// </summary>
    private string m_encryptionPassword = string.Empty;

    // Constructors
    public PdfExportPrintDocument( Report report, string fileName )
      : base( report )
    {
      m_fileName = fileName;
      m_exporter = new Xceed.Reporting.Paper.Render.PdfExporter();
    }

    public PdfExportPrintDocument( Report report, Xceed.Reporting.Paper.Render.Environment environment, string fileName )
      : base( report, environment )
    {
      m_fileName = fileName;
      m_exporter = new Xceed.Reporting.Paper.Render.PdfExporter();
    }

    public bool UseCompression
    {
      get { return m_useCompression; }
      set { m_useCompression = value; }
    }

    public string EncryptionPassword
    {
      get { return m_encryptionPassword; }
      set { m_encryptionPassword = ( value == null ) ? string.Empty : value; }
    }

    protected override void OnBeginPrint( PrintEventArgs e )
    {
      // The options are set before base.OnBeginPrint runs. DocumentName becomes the title,
      // Generator the producer, and Description the subject.
      Xceed.Pdf.Document pdfDocument = m_exporter.PdfDocument;

      pdfDocument.Info.Title = this.DocumentName;

      if( this.IsGeneratorDefined == true )
        pdfDocument.Info.Producer = this.Generator;

      if( this.IsAuthorDefined == true )
        pdfDocument.Info.Author = this.Author;

      if( this.IsDescriptionDefined == true )
        pdfDocument.Info.Subject = this.Description;

      if( this.IsKeywordsDefined == true )
        pdfDocument.Info.Keywords = this.Keywords;

      if( m_useCompression == true )
        pdfDocument.Options |= Xceed.Pdf.DocumentOption.Compress;

      if( m_encryptionPassword.Length > 0 )
      {
        pdfDocument.Options |= Xceed.Pdf.DocumentOption.Encrypt;
        pdfDocument.Encrypt.User = m_encryptionPassword;
        // With encryption on, the password is set as the user password and only printing and
        // copying are permitted.
        pdfDocument.Encrypt.Permissions = Xceed.Pdf.DocumentPermission.Print | Xceed.Pdf.DocumentPermission.Copy;
      }

      base.OnBeginPrint( e );
    }

    protected override void PrintPageCore( PrintPageEventArgs e )
    {
      do
      {
      } while( Xceed.Reporting.Paper.Render.Engine.Export( m_exporter, this.EnvironmentInternal, this.RendererInternal ) == true );
    }

    protected override void OnPrintPage( PrintPageEventArgs e )
    {
      // The width and height of PageBounds become the size of the new PDF page, and the page is
      // added before the base handler runs.
      m_exporter.AddPage( e.PageBounds.Width, e.PageBounds.Height );

      base.OnPrintPage( e ); 
    }

    protected override void OnEndPrint( PrintEventArgs e )
    {
      m_exporter.SaveDocument( m_fileName );

      base.OnEndPrint( e );
    }
  }
}
