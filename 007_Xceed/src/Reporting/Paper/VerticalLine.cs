/*
 * A Line whose constructors all pass true as the vertical flag, and forward any color, pen width
 * or pen to the matching Line constructor.
 */
using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
   internal class VerticalLine : Line
   {
      #region LIFETIME

      public VerticalLine() : base( true )
      {
      }

      public VerticalLine( Color color ) : base ( true , color )
      {
      }
      
      public VerticalLine( Color color , float penWidth ) : base ( true , color , penWidth )
      {
      }

      public VerticalLine( Pen pen ) : base( true , pen )
      {
      }
      #endregion
   }
}
