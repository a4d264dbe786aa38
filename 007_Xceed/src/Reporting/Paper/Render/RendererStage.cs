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
    /// All leaves out the Render bit, so a check against All does not match Render.
    /// </summary>
    All = Setup | Prepare | End | Cleanup
  }
}
