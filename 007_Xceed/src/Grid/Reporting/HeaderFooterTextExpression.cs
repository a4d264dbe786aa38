/*
 * Expands a header or footer text format on every page by replacing tokens written between two
 * percent signs. A token can be PAGE, TOTALPAGES, TITLE or any name from the grid's custom report
 * variables, each with an optional format. The value of every recognised token is passed to the
 * report's QueryVariableText invocation, and the text it hands back is what goes into the output.
 * Text without any percent sign is returned unchanged.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
  internal class HeaderFooterTextExpression : StringExpression
  {
    public HeaderFooterTextExpression( Report report, IFormatProvider formatProvider, string textFormat )
    {
      m_report = report;
      m_textFormat = textFormat;
      m_formatProvider = formatProvider;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.EveryPage;
      }
    }

    /// <summary>
    /// Matches the inside of a token: a word for the name, then optional format=word or
    /// format="text" clauses, ignoring case and surrounding spaces.
    /// </summary>
    public static Regex VariableRegEx
    {
      get
      {
        return s_regex;
      }
    }

    protected override string EvaluateStringCore( ElementRenderer elementRenderer, Environment environment )
    {
      int startScanningIndex = 0;
      int variableIndex = m_textFormat.IndexOf( '%' );

      if( variableIndex == -1 )
        return m_textFormat;

      StringBuilder result = new StringBuilder( m_textFormat.Length );

      // Each pass copies the literal text up to an opening % and then looks for the closing %.
      // Trace for "A%%B": the two signs are adjacent, so one % is appended, and the trailing B
      // then gives "A%B".
      while( variableIndex != -1 )
      {
        result.Append( m_textFormat.Substring( startScanningIndex, variableIndex - startScanningIndex ) );
        startScanningIndex = variableIndex + 1;//This variable is just to know from where to start reading the string.

        variableIndex = m_textFormat.IndexOf( '%', startScanningIndex );
        // An opening % with no closing % is treated as a malformed format and ends the evaluation
        // with an exception.
        if( variableIndex == -1 )
        {
          throw new GridInternalException( "The TextFormat property value of one of the HeaderFooter element is set to an unexpected value : " + m_textFormat + "." );
        }
        else if( variableIndex == startScanningIndex ) //Management of double %% (Not a variable)
          result.Append( '%' );
        else
        {
          string regexString = m_textFormat.Substring( startScanningIndex, variableIndex - startScanningIndex );
          Match match = HeaderFooterTextExpression.VariableRegEx.Match( regexString );

          // A token the pattern rejects, such as one containing punctuation, adds no text.
          if( match.Success )
          {
            // The name is upper-cased with the invariant culture. Built-in names therefore match
            // in any case, and custom variables are looked up by the upper-cased name.
            string fctName = match.Result( "${FctName}" ).ToUpper( CultureInfo.InvariantCulture );
            // Empty when no format clause is given. When there are several clauses, the last one's
            // capture is used.
            string formatStr = match.Result( "${Format}" );
            string value = String.Empty;

            if( fctName == "PAGE" )
            {
              if( m_formatProvider != null )
              {
                // Have format string and format provider
                if( formatStr.Length > 0 )
                {
                  // The format is spliced into a composite format item, so %PAGE format="000"% on
                  // page 7 gives "{0:000}" and the text 007.
                  value = String.Format( m_formatProvider, "{0:" + formatStr + "}", environment.PageNumber );
                }
                else
                {
                  // Have format provider only
                  value = String.Format( m_formatProvider, "{0:g}", environment.PageNumber );
                }
              }
              else
              {
                // Have format string only
                if( formatStr.Length > 0 )
                {
                  // Without a provider, the current culture's number format is used, and "g" is
                  // the format when none is given.
                  value = String.Format( CultureInfo.CurrentCulture.NumberFormat, "{0:" + formatStr + "}", environment.PageNumber );
                }
                else
                {
                  // No format string and no format provider
                  value = String.Format( CultureInfo.CurrentCulture.NumberFormat, "{0:g}", environment.PageNumber );
                }
              }
            }
            else if( fctName == "TOTALPAGES" )
            {
              if( m_report.CalculateTotalPages )
              {
                if( m_formatProvider != null )
                {
                  // Have format string and format provider
				  if( formatStr.Length > 0 )
				  {
                    value = String.Format( m_formatProvider, "{0:" + formatStr + "}", environment.ReportRenderer.TotalNumberOfPages );
                  }
                  else
                  {
				    // Have format provider only
                    value = String.Format( m_formatProvider, "{0:g}", environment.ReportRenderer.TotalNumberOfPages );
                  }
                }
                else
                {
				  // Have format string only
                  if( formatStr.Length > 0 )
                  {
                    value = String.Format( CultureInfo.CurrentCulture.NumberFormat, "{0:" + formatStr + "}", environment.ReportRenderer.TotalNumberOfPages );
                  }
                  else
                  {
				    // No format string and no format provider
                    value = String.Format( CultureInfo.CurrentCulture.NumberFormat, "{0:g}", environment.ReportRenderer.TotalNumberOfPages );
                  }
                }
              }
              else
              {
                // Placeholder shown when the report does not calculate the total page count.
                value = "...";
              }
            }
            else if( fctName == "TITLE" )
            {
              value = m_report.GridControl.ReportSettings.Title;
            }
            else
            {
              // A name missing from the custom variables leaves the value empty, but it still goes
              // through the query below.
              string str = m_report.GridControl.ReportSettings.CustomVariables[ fctName ];
              if( str != null )
              {
                value = str;
              }
            }

            QueryVariableTextEventArgs queryVariableTextArgs = new QueryVariableTextEventArgs( m_formatProvider, formatStr, environment.PageNumber, environment.ReportRenderer.TotalNumberOfPages, fctName, value );

            m_report.InvokeQueryVariableText( queryVariableTextArgs );

            result.Append( queryVariableTextArgs.VariableText );
          }
        }

        startScanningIndex = variableIndex + 1;
        variableIndex = m_textFormat.IndexOf( '%', startScanningIndex );
      }

      result.Append( m_textFormat.Substring( startScanningIndex ) );//To get the last part of the string

      return result.ToString();
    }

    private string m_textFormat = null;
    private Report m_report = null;
    private IFormatProvider m_formatProvider = null;

    private static Regex s_regex = new Regex( @"^\s*(?<FctName>\w+)(\s+format\s*=\s*((\""(?<Format>.+?)\"")|(?<Format>\w+)))*\s*$",
          RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant );
  }
}
