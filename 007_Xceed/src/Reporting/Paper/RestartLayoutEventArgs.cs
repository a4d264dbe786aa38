/*
 * Layout event data that adds a Restart flag to LayoutEventArgs; the four-argument constructor
 * sets Restart to false, and the field stays public and writable.
 */
namespace Xceed.Reporting.Paper  {
	internal class RestartLayoutEventArgs : LayoutEventArgs  {
		public RestartLayoutEventArgs( ILayoutable layoutable, LayoutPhase layoutPhase, Xceed.Reporting.Paper.LayoutableCollection  parentList, object context ) : this( layoutable, false, layoutPhase, parentList, context ) {
		}
		public RestartLayoutEventArgs( ILayoutable layoutable, bool restart, LayoutPhase layoutPhase, Xceed.Reporting.Paper.LayoutableCollection  parentList, object context ) : base( layoutable, layoutPhase, parentList, context )  {
			this.Restart = restart;
		}
		public bool Restart;
	}
}
