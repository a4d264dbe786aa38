namespace Xceed.Reporting.Paper.Render
{
  [System.Flags]
  internal enum RendererStage
  {
    Setup = 1,
    Prepare = 2,
    Render = 4,
    End = 8,
    Cleanup = 16,
    None = 0,
    /// <summary>
    /// All combines every stage bit, so a check against All matches each stage.
    /// </summary>
    All = Setup | Prepare | Render | End | Cleanup
  }
}
