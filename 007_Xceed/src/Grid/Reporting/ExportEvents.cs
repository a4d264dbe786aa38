using Xceed.Grid;

namespace Xceed.Grid.Reporting
{
  #region QueryVariableTextEventHandler
  //<summary>
  //  Query Variable Text Event Handler.
  //</summary>
  public delegate void QueryVariableTextEventHandler( object sender, QueryVariableTextEventArgs e );
  #endregion
}
