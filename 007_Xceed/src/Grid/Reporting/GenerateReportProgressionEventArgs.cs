using System;
using System.ComponentModel;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Provides data for the GenerateReportProgression events.
  /// </summary>
  public class GenerateReportProgressionEventArgs : CancelEventArgs
  {
    /// <summary>
    /// All three fields are set only in the constructor, so handlers see fixed values; only the
    /// inherited Cancel flag can change.
    /// </summary>
    private GenerateReportStatus m_status;
    /// <summary>
    /// Counts pages or rows depending on m_valueType; the dialog shows it with no total.
    /// </summary>
    private int m_progressionValue;
    private ProgressionValueType m_valueType;

    /// <summary>
    /// Initializes a new instance of GenerateReportProgressionEventArgs.
    /// </summary>
    /// <param name="status">The current status of the report.</param>
    /// <param name="progressionValue">The current progression value.</param>
    /// <param name="valueType">The measure unit of the progression value.</param>
    public GenerateReportProgressionEventArgs( GenerateReportStatus status, int progressionValue, ProgressionValueType valueType )
    {
      m_status = status;
      m_progressionValue = progressionValue;
      m_valueType = valueType;
    }

    /// <summary>
    /// Gets the current status of the report.
    /// </summary>
    public GenerateReportStatus Status
    {
      get
      {
        return m_status;
      }
    }

    /// <summary>
    /// Gets the current progression value.
    /// </summary>
    public int ProgressionValue
    {
      get
      {
        return m_progressionValue;
      }
    }

    /// <summary>
    /// Gets the measure unit of progression value.
    /// </summary>
    public ProgressionValueType ValueType
    {
      get
      {
        return m_valueType;
      }
    }
  }
}
