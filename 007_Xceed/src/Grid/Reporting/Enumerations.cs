namespace Xceed.Grid.Reporting
{
  #region ExportFormat Enumeration

  //<summary>
  //  Supported formats for exporting a GridControl.
  //</summary>
  public enum ExportFormat
  {
    //<summary>
    //  Specifies PDF (.pdf)
    //</summary>
    Pdf,
    //<summary>
    //  Specifies HTML (.htm)
    //</summary>
    Html,
    //<summary>
    //  Specifies Tiff Image (.tif)
    //</summary>
    Tiff,
    //<summary>
    //  Specifies Jpeg Image (.jpg)
    //</summary>
    Jpeg
  }
  #endregion

  #region ProgressionValueType Enumeration
  /// <summary>
  /// Tells whether a progression value counts pages or rows.
  /// </summary>
  public enum ProgressionValueType
  {
    PageNumber,
    RowNumber
  }
  #endregion

  #region GenerateReportStatus Enumeration

  /// <summary>
  /// These are the stages reported while a report is generated.
  /// </summary>
  public enum GenerateReportStatus
  {
    Preparing,
    Printing,
    Exporting,
  }
  #endregion

  #region ImageExportResolution Enumeration

  /// <summary>
  /// Each value is the scale factor applied to page pixels and to the 100 DPI base, so Standard is
  /// 100 DPI and SuperFine is 300 DPI.
  /// </summary>
  public enum ImageExportResolution
  {
    Standard = 1,
    Fine = 2,
    Medium = Fine,
    SuperFine = 3
  }
  #endregion
}
