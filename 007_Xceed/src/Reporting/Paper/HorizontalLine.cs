/*
 * A Line whose constructors all pass false as the vertical flag, and forward any color, pen width
 * or pen to the matching Line constructor.
 */
using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
   internal class HorizontalLine : Line
   {
      #region LIFETIME

      public HorizontalLine() : base( false )
      {
      }

      public HorizontalLine( Color color ) : base ( false , color )
      {
      }

      public HorizontalLine( Color color , float penWidth) : base ( false , color , penWidth )
      {
      }

      public HorizontalLine( Pen pen ) : base( false , pen )
      {
      }
      #endregion
   }
}
