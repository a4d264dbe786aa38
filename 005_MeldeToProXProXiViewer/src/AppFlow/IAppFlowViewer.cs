namespace MeldeTo.ProX.ProXiViewer.AppFlow
{
	/// <summary>
	/// Marks the view of a configured application flow. Nothing asks a viewer for more than being
	/// one, so the interface has no members.
	/// </summary>
	public interface IAppFlowViewer
	{
	}
}
