/*
 * Exports a report to a single HTML 4.01 file. OnBeginPrint creates an HTML4Exporter from the base
 * directory and file name. PrintPageCore then drives Engine.Export into it, and the exporter
 * gathers CSS style groups and a body. OnEndPrint writes the head with metadata and styles, copies
 * the body in, closes the file and disposes the exporter. BaseFilename and BaseDirectory share the
 * same two fields, so setting either one can change both.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.ComponentModel;

namespace Xceed.Reporting.Paper.Print
{
  internal class HTML4ExportPrintDocument: ExportPrintDocument
  {
    protected string BaseFilenameInternal;
    protected string BaseDirectoryInternal;
    protected Xceed.Reporting.Paper.Render.HTML4Exporter Exporter;
    protected StreamWriter HTMLWriter;

    public HTML4ExportPrintDocument( Report report )
      : base( report )
    {
      Initialize( null );
    }

    public HTML4ExportPrintDocument( Report report, Xceed.Reporting.Paper.Render.Environment environment )
      : base( report, environment )
    {
      Initialize( null );
    }
			
    public HTML4ExportPrintDocument( Report report, string baseFilename )
      : base( report )
    {
      Initialize( baseFilename );
    }

    public HTML4ExportPrintDocument( Report report, Xceed.Reporting.Paper.Render.Environment environment, string baseFilename )
      : base( report, environment )
    {
      Initialize( baseFilename );
    }

    /// <summary>
    /// The fields are cleared before the BaseFilename setter runs, so a path such as
    /// C:\out\report.htm fills both the file name and the directory.
    /// </summary>
    private void Initialize( string baseFileName )
    {
      BaseFilenameInternal = string.Empty;
      BaseDirectoryInternal = string.Empty;

      if( baseFileName != null )
      {
        BaseFilename = baseFileName;
      }
    }

    protected override void OnBeginPrint( PrintEventArgs e )
    {
      base.OnBeginPrint( e );
      // PrintPageCore and OnEndPrint rely on this exporter, so OnBeginPrint must run first; the
      // directory and name are copied into it at this point.
      Exporter = new Xceed.Reporting.Paper.Render.HTML4Exporter( BaseDirectoryInternal, BaseFilenameInternal );
    }

    protected override void OnEndPrint( PrintEventArgs e )
    {
      // The output path is rebuilt from the current properties. The file is overwritten rather
      // than appended, and it is written as UTF-8 without a byte order mark, which matches the
      // charset meta tag.
      string filenamelFilename = Path.Combine( BaseDirectory, BaseFilename );

      // write the HTML
      HTMLWriter = new StreamWriter( filenamelFilename, false, new UTF8Encoding( false ) );

      HTMLWriter.WriteLine( "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">" );
      HTMLWriter.WriteLine( "<html>" );
      HTMLWriter.WriteLine( "<head>" );
      HTMLWriter.WriteLine( "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">" );

      // Each optional meta tag is written only when its value is defined; author, description and
      // keywords are HTML-encoded.
      if( this.IsGeneratorDefined == true )
        HTMLWriter.WriteLine( "<meta name=\"Generator\" content=\"{0}\">", this.Generator );

      if( this.IsAuthorDefined == true )
        HTMLWriter.WriteLine( "<meta name=\"Author\" content=\"{0}\">", WebUtility.HtmlEncode( this.Author ) );

      if( this.IsDescriptionDefined == true )
        HTMLWriter.WriteLine( "<meta name=\"Description\" content=\"{0}\">", WebUtility.HtmlEncode( this.Description ) );

      if( this.IsKeywordsDefined == true )
        HTMLWriter.WriteLine( "<meta name=\"Keywords\" content=\"{0}\">", WebUtility.HtmlEncode( this.Keywords ) );

      // The local time is converted to UTC and written in the invariant "u" pattern, which ends in
      // Z.
      HTMLWriter.WriteLine( "<meta name=\"Created\" content=\"{0}\">", DateTime.Now.ToUniversalTime().ToString( "u", CultureInfo.InvariantCulture ) );

      HTMLWriter.WriteLine( "<title>{0}</title>", WebUtility.HtmlEncode( DocumentName ) );
      HTMLWriter.WriteLine( "<style type=\"text/css\">" );

      // Style rules sit inside an HTML comment. A group gets its heading only when it holds at
      // least one rule, so with no rules only the comment markers are written.
      HTMLWriter.Write( "<!-- " );

      if( Exporter.CSSCommonStyles.Values.Count > 0 )
      {
        HTMLWriter.Write( HTMLWriter.NewLine );
        HTMLWriter.WriteLine( "/* Common Styles */" );
        foreach( string item in Exporter.CSSCommonStyles.Values )
          HTMLWriter.WriteLine( item );
      }
      if( Exporter.CSSFontStyles.Values.Count > 0 )
      {
        HTMLWriter.Write( HTMLWriter.NewLine );
        HTMLWriter.WriteLine( "/* Font Styles */" );
        foreach( string item in Exporter.CSSFontStyles.Values )
          HTMLWriter.WriteLine( item );
      }
      if( Exporter.CSSLineStyles.Values.Count > 0 )
      {
        HTMLWriter.Write( HTMLWriter.NewLine );
        HTMLWriter.WriteLine( "/* Line Styles */" );
        foreach( string item in Exporter.CSSLineStyles.Values )
          HTMLWriter.WriteLine( item );
      }
      if( Exporter.CSSImageStyles.Values.Count > 0 )
      {
        HTMLWriter.Write( HTMLWriter.NewLine );
        HTMLWriter.WriteLine( "/* Image Styles */" );
        foreach( string item in Exporter.CSSImageStyles.Values )
          HTMLWriter.WriteLine( item );
      }
      if( Exporter.CSSFillStyles.Values.Count > 0 )
      {
        HTMLWriter.Write( HTMLWriter.NewLine );
        HTMLWriter.WriteLine( "/* Fill Styles */" );
        foreach( string item in Exporter.CSSFillStyles.Values )
          HTMLWriter.WriteLine( item );
      }

      HTMLWriter.WriteLine( "-->" );

      HTMLWriter.WriteLine( "</style>" );
      HTMLWriter.WriteLine( "</head>" );
      HTMLWriter.WriteLine( "<body>" );

      // The body bytes go straight to the underlying stream, so the buffered head text must be
      // flushed first; without the flush it would land after the body.
      HTMLWriter.Flush();
      Exporter.Body.WriteTo( HTMLWriter.BaseStream );

      HTMLWriter.WriteLine( "</body>" );
      HTMLWriter.WriteLine( "</html>" );
      // Closing writes out the closing tags and releases the file before base.OnEndPrint runs; the
      // exporter is disposed last.
      HTMLWriter.Close();
      HTMLWriter = null;

      base.OnEndPrint( e );

      Exporter.Dispose();
      Exporter = null;
    }

    protected override void OnQueryPageSettings( QueryPageSettingsEventArgs e )
    {
      base.OnQueryPageSettings( e );

      // A continuous page gets a custom paper size of int.MaxValue in both directions, so the
      // paper size puts no practical limit on it.
      if( RendererInternal.CurrentPage.Continuous == true )
        e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize( "Custom", int.MaxValue, int.MaxValue );
		}

    protected override void OnPrintPage( PrintPageEventArgs e )
    {
      base.OnPrintPage( e );
    }

    protected override void PrintPageCore( PrintPageEventArgs e )
    {
      // The loop body is empty; all the work is done in Engine.Export, which is called until it
      // returns false.
      do
      {
      } while( Xceed.Reporting.Paper.Render.Engine.Export( Exporter, EnvironmentInternal, RendererInternal ) == true );
    }

    #region Parameters

    public string BaseFilename
    {
      get { return BaseFilenameInternal; }
      set
      {
        // Only the name part is kept. The directory changes only when the value has one:
        // "report.htm" keeps the current directory, while "C:\out\report.htm" sets it to C:\out.
        BaseFilenameInternal = Path.GetFileName( value );

        if( !string.Empty.Equals( value ) )
        {
          string path = Path.GetDirectoryName( value );
          
          if( path.Equals(string.Empty) == false )
          {
            BaseDirectoryInternal = path;
          }
        }
      }
    }

    public string BaseDirectory
    {
      get { return BaseDirectoryInternal; }
      set
      {
        // "C:\out\" stores C:\out and keeps the current name, while "C:\out\page.htm" stores
        // C:\out and sets the name to page.htm; an empty value clears only the directory.
        if( !string.Empty.Equals( value ) )
        {
          BaseDirectoryInternal = Path.GetDirectoryName( value );
          
          string filename = Path.GetFileName( value );
          if( filename.Equals(string.Empty) == false )
          {
            BaseFilenameInternal = filename;
          }
        }
        else
        {
          BaseDirectoryInternal = string.Empty;
        }
      }
    }

    #endregion Parameters
	}
}
