namespace MeldeTo.ProX.ProXiViewer.AppFlow.Builtin
{
    /// <summary>
    /// The viewer of the direct access flow. IAppFlowViewer asks nothing of it.
    /// </summary>
    public class CitrixDirectAccessViewer : IAppFlowViewer
    {
    }
}
