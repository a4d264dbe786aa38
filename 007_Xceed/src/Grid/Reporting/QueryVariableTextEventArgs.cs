using System;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Provides data for the QueryVariableText event: a variable of a header or footer text
  /// (%PAGE%, %TOTALPAGES%, %DATETIME%, %TITLE% or a custom one), the text computed for it, which
  /// a handler may replace, and what it was computed from.
  /// </summary>
  public class QueryVariableTextEventArgs : EventArgs
  {
    private IFormatProvider m_formatProvider;
    private string m_format;
    private int m_pageNumber;
    private int m_totalPages;
    private string m_variableName;
    private string m_variableText;

    public QueryVariableTextEventArgs( IFormatProvider formatProvider, string format, int pageNumber, int totalPages, string variableName, string variableText )
    {
      m_formatProvider = formatProvider;
      m_format = format;
      m_pageNumber = pageNumber;
      m_totalPages = totalPages;
      m_variableName = variableName;
      m_variableText = variableText;
    }

    /// <summary>
    /// Gets the format provider of the header or footer element, or null.
    /// </summary>
    public IFormatProvider FormatProvider
    {
      get
      {
        return m_formatProvider;
      }
    }

    /// <summary>
    /// Gets the format given with the variable, or an empty string.
    /// </summary>
    public string Format
    {
      get
      {
        return m_format;
      }
    }

    /// <summary>
    /// Gets the number of the page being printed.
    /// </summary>
    public int PageNumber
    {
      get
      {
        return m_pageNumber;
      }
    }

    /// <summary>
    /// Gets the total number of pages, or -1 when it is not calculated.
    /// </summary>
    public int TotalPages
    {
      get
      {
        return m_totalPages;
      }
    }

    /// <summary>
    /// Gets the name of the variable, in upper case.
    /// </summary>
    public string VariableName
    {
      get
      {
        return m_variableName;
      }
    }

    /// <summary>
    /// Gets or sets the text that replaces the variable.
    /// </summary>
    public string VariableText
    {
      get
      {
        return m_variableText;
      }
      set
      {
        m_variableText = value;
      }
    }
  }
}
