/*
 * A Group that always gives its base Layouters.LayeredLayouter, with or without initial child
 * elements, and is drawn by GroupRenderer.
 */
using Xceed.Reporting.Paper.Render;


namespace Xceed.Reporting.Paper
{
   [DefaultRenderer(typeof( GroupRenderer ))]
   internal class LayeredGroup : Group
   {
      #region LIFETIME

      public LayeredGroup() : 
        base( Layouters.LayeredLayouter )
      {
      }

      public LayeredGroup(params Element[] elements): 
        base( Layouters.LayeredLayouter , elements )
      {
      }
      #endregion
   }
}
