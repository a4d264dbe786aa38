/*
 * Exports a small two-column grid through the grid's report engine to HTML, PDF and JPEG files in
 * a temporary directory. It then reads the files back with regular expressions to check their
 * content and page order. PdfPageWords reads the PDF output: it treats each content stream as one
 * page and pulls out the hex-encoded text drawn there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Reporting;
using Xunit;

namespace Tests.Reporting
{
	public class ReportExportTests : IDisposable
	{
		/// <summary>
		/// A new folder name per class instance, and xUnit builds one instance per test, so tests
		/// share no files; Dispose removes the folder with its contents.
		/// </summary>
		private readonly string m_directory = Path.Combine( Path.GetTempPath(), "report-" + Guid.NewGuid().ToString( "N" ) );

		public ReportExportTests()
		{
			Directory.CreateDirectory( m_directory );
		}

		public void Dispose()
		{
			Directory.Delete( m_directory, true );
		}

		// A grid with a column-title row and rows "Item<i>" / i * 10.
		private static GridControl CreateGrid( int rowCount )
		{
			GridControl grid = new GridControl();
			// Columns are set up between BeginInit and EndInit; rows are added only after EndInit,
			// each committed with EndEdit.
			grid.BeginInit();
			foreach( string fieldName in new string[] { "Name", "Qty" } )
			{
				Column column = new Column( fieldName );
				column.Initialize( fieldName, fieldName == "Name" ? typeof( string ) : typeof( int ) );
				grid.Columns.Add( column );
			}
			grid.FixedHeaderRows.Add( new ColumnManagerRow() );
			grid.EndInit();

			for( int i = 0; i < rowCount; i++ )
			{
				DataRow row = grid.DataRows.AddNew();
				row.Cells[ "Name" ].Value = "Item" + i;
				row.Cells[ "Qty" ].Value = i * 10;
				row.EndEdit();
			}

			return grid;
		}

		// The words drawn on each page of an uncompressed PDF, in drawing order.
		private static List<List<string>> PdfPageWords( string fileName )
		{
			// This code page maps each byte to one character, so binary stream bytes survive and
			// the regexes see raw PDF syntax.
			string pdf = Encoding.GetEncoding( 28591 ).GetString( File.ReadAllBytes( fileName ) );
			List<List<string>> pages = new List<List<string>>();

			// Only uncompressed streams whose text is drawn as hex strings with Tj yield words
			// here.
			foreach( Match stream in Regex.Matches( pdf, @"stream\n(.*?)\nendstream", RegexOptions.Singleline ) )
			{
				List<string> words = new List<string>();
				foreach( Match text in Regex.Matches( stream.Groups[ 1 ].Value, @"<([0-9A-F]*)> Tj" ) )
				{
					string hex = text.Groups[ 1 ].Value;
					byte[] bytes = new byte[ hex.Length / 2 ];
					for( int i = 0; i < bytes.Length; i++ )
						bytes[ i ] = Convert.ToByte( hex.Substring( 2 * i, 2 ), 16 );
					// Hex pairs become bytes and then characters; surrounding spaces are trimmed
					// so words compare exactly.
					words.Add( Encoding.GetEncoding( 28591 ).GetString( bytes ).Trim() );
				}
				pages.Add( words );
			}

			return pages;
		}

		[Fact]
		public void HtmlExportShowsItsDialogAndHoldsTitlesAndCellsInOrder()
		{
			string fileName = Path.Combine( m_directory, "grid.html" );
			Report report = new Report( CreateGrid( 3 ) );
			bool dialogShown = false;
			// The handler runs while the export is in progress, so the progress form should be
			// open then; any open form with that title counts.
			report.GenerateReportProgression += ( sender, e ) =>
			{
				foreach( Form form in Application.OpenForms )
					dialogShown |= form.Text == "Generating Report";
			};

			report.Export( fileName, ExportFormat.Html, true, true );

			Assert.True( dialogShown );

			// Every cell, title or data, is written as a div with an f-prefixed class; the capture
			// is its text.
			MatchCollection cells = Regex.Matches( File.ReadAllText( fileName ), @"<div style=""[^""]*"" class=""f[0-9a-f]+"">([^<]*)</div>" );
			List<string> texts = new List<string>();
			foreach( Match cell in cells )
				texts.Add( cell.Groups[ 1 ].Value );

			Assert.Equal( new string[] { "Name", "Qty", "Item0", "0", "Item1", "10", "Item2", "20" }, texts );
		}

		[Fact]
		public void PdfExportSpreadsRowsOverPagesWithPageNumberedHeaders()
		{
			const int rowCount = 150;
			string fileName = Path.Combine( m_directory, "grid.pdf" );
			ReportStyleSheet styleSheet = new ReportStyleSheet();
			styleSheet.PageHeader.CenterElement.TextFormat = "Page %PAGE% of %TOTALPAGES%";
			styleSheet.PageFooter.LeftElement.TextFormat = "%TITLE%";
			GridControl grid = CreateGrid( rowCount );
			grid.ReportSettings.Title = "Stock";

			new Report( grid, styleSheet ).Export( fileName, ExportFormat.Pdf, true, false );

			List<List<string>> pages = PdfPageWords( fileName );
			Assert.True( pages.Count > 1 );

			// Every row comes once, in order, each page taking the rows that follow the last one's.
			int next = 0;
			for( int page = 0; page < pages.Count; page++ )
			{
				List<string> words = pages[ page ];
				// The header's four words must read Page n of N, with N the same on every page.
				// IndexOf gives -1 if the header is missing, and GetRange then throws.
				Assert.Equal( new string[] { "Page", ( page + 1 ).ToString(), "of", pages.Count.ToString() }, words.GetRange( words.IndexOf( "Page" ), 4 ).ToArray() );
				Assert.Contains( "Stock", words );

				int first = next;
				// next advances only on the exact next item name, so "Item1" never matches
				// "Item10". Rows out of order or repeated go uncounted, and the final total falls
				// short.
				foreach( string word in words )
				{
					if( word == "Item" + next )
						next++;
				}
				Assert.True( next > first, "page " + ( page + 1 ) + " has no rows" );
			}
			Assert.Equal( rowCount, next );
		}

		[Fact]
		public void ImageExportWritesOnePicturePerPage()
		{
			string pdfName = Path.Combine( m_directory, "grid.pdf" );
			GridControl grid = CreateGrid( 150 );
			new Report( grid ).Export( pdfName, ExportFormat.Pdf, true, false );
			int pageCount = PdfPageWords( pdfName ).Count;

			new Report( grid ).Export( Path.Combine( m_directory, "grid.jpg" ), ExportFormat.Jpeg, true, false );

			// Image export writes one file per page, named grid_ plus a suffix; their count must
			// match the PDF's pages for the same grid.
			Assert.Equal( pageCount, Directory.GetFiles( m_directory, "grid_*.jpg" ).Length );
		}

		[Fact]
		public void PrintDocumentNeedsALicence()
		{
			Report report = new Report( CreateGrid( 1 ) );

			Assert.Throws<LicenseException>( () => report.CreatePrintDocument() );
		}
	}
}
