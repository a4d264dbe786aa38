using System;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Provides data for the QueryVariableText event: the text computed for a variable of a header
  /// or footer text (%PAGE%, %TOTALPAGES%, %DATETIME%, %TITLE% or a custom one), which a handler
  /// may replace.
  /// </summary>
  public class QueryVariableTextEventArgs : EventArgs
  {
    private string m_variableText;

    public QueryVariableTextEventArgs( IFormatProvider formatProvider, string format, int pageNumber, int totalPages, string variableName, string variableText )
    {
      m_variableText = variableText;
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
