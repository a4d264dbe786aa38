/*
 * Defines a label cell for a row of slanted column titles, plus a four-corner shape for its
 * outline. The cell takes its column's title as its value and, as a HiddenCell, paints nothing
 * itself. It reads Angle, Sin, Cos, Tan, LabelOffset and its colors from the parent row, cast to
 * SlantLabelRow. An Angle of 90 means upright text and skips the Sin, Cos and Tan terms. The
 * measuring methods turn the measured text size into the width and height the slant needs.
 * CalculateTrapezoid caches the slanted outline returned by Trapezoid and GetCachedTrapezoid.
 */
using System;
using System.Drawing;
using Xceed.Grid;

namespace Xceed.PeldaVo
{
   public class SlantLabelCell : HiddenCell
   {
      protected SlantLabelCell( SlantLabelCell template )
         : base( template )
      {
      }

      public SlantLabelCell( Xceed.Grid.Column parentColumn )
         : base( parentColumn )
      {
         this.Value = this.ParentColumn.Title;
      }

      protected override Xceed.Grid.Cell CreateInstance()
      {
         return new SlantLabelCell( this );
      }

      public Trapezoid Trapezoid
      {
         get
         {
            this.CalculateTrapezoid();
            return m_cachedTrapezoid;
         }
      }

      /// <summary>
      /// The overloads without a Graphics argument measure on a temporary bitmap sized to the
      /// column width and row height.
      /// </summary>
      public int GetTextFittedWidth()
      {
         using( Graphics graphics = Graphics.FromImage( new Bitmap( this.ParentColumn.Width, this.ParentRow.Height ) ) )
         {
            return this.GetTextFittedWidth( graphics );
         }
      }

      /// <summary>
      /// Upright text needs its measured height plus LabelOffset. Slanted text needs (text width +
      /// GetTextOffset) times Cos, plus 8. For example, width 50, offset 13 and Cos 0.5 give 31.5 +
      /// 8 = 39.5, which Convert.ToInt32 rounds to even, giving 40.
      /// </summary>
      public int GetTextFittedWidth( Graphics graphics )
      {
         SlantLabelRow cellRow = this.ParentRow as SlantLabelRow;         

         int angle = cellRow.Angle;

         string text = ( this.Value == null ) ? string.Empty : this.Value.ToString();
         SizeF textSize = graphics.MeasureString( text, this.Font );
         if( angle == 90 )
            return Convert.ToInt32( textSize.Height + cellRow.LabelOffset ); 

         int textWidth = Convert.ToInt32( textSize.Width ) + this.GetTextOffset();
         return Convert.ToInt32( cellRow.Cos * textWidth + 8d );
      }

      public int GetTextFittedHeight()
      {
         using( Graphics graphics = Graphics.FromImage( new Bitmap( this.ParentColumn.Width, this.ParentRow.Height ) ) )
         {
            return this.GetTextFittedHeight( graphics );
         }
      }

      /// <summary>
      /// The height is the text run (width plus offset) times Sin, or the run itself when upright.
      /// For example, a run of 63 with Sin 0.5 gives 31.5, which rounds to even, giving 32.
      /// </summary>
      public int GetTextFittedHeight( Graphics graphics )
      {
         SlantLabelRow cellRow = this.ParentRow as SlantLabelRow;

         int angle = cellRow.Angle;

         string text = ( this.Value == null ) ? string.Empty : this.Value.ToString();
         int coeff = Convert.ToInt32( graphics.MeasureString( text, this.Font ).Width );
         coeff += this.GetTextOffset( graphics );

         if( angle == 90 )
            return coeff;
         
         int fittedTextHeight = Convert.ToInt32( cellRow.Sin * coeff );
         return fittedTextHeight;
      }

      public int GetTextOffset()
      {
         using( Graphics graphics = Graphics.FromImage( new Bitmap( this.ParentColumn.Width, this.ParentRow.Height ) ) )
         {
            return this.GetTextOffset( graphics );
         }
      }

      /// <summary>
      /// Horizontal shift of one line of text: the font height divided by the row's Tan. For
      /// example, 13 / 1 gives 13. Upright text returns zero.
      /// </summary>
      public int GetTextOffset( Graphics graphics )
      {
         SlantLabelRow cellRow = this.ParentRow as SlantLabelRow;
         int angle = cellRow.Angle;

         if( angle == 90 )
            return 0;

         int coeff = Convert.ToInt32( this.Font.GetHeight( graphics ) );
         return Convert.ToInt32( coeff / cellRow.Tan );
      }

      public int GetSlantWidth()
      {
         SlantLabelRow cellRow = this.ParentRow as SlantLabelRow;         
         int angle = cellRow.Angle;
         if( angle == 90 )
            return 0;

         // Horizontal distance the slant covers over the full row height, computed as Height /
         // Tan.
         return Convert.ToInt32( cellRow.Height / cellRow.Tan );
      }

      protected override Color DefaultBackColor
      {
         get
         {
            return Color.Transparent;
         }
      }

      protected override Color AmbientBackColor
      {
         get
         {
            SlantLabelRow cellRow = this.ParentRow as SlantLabelRow;
            return cellRow.SlantLabelsBackColor;
         }
      }

      protected override Color AmbientForeColor
      {
         get
         {
            SlantLabelRow cellRow = this.ParentRow as SlantLabelRow;
            return cellRow.SlantLabelsForeColor;
         }
      }

      /// <summary>
      /// AutoGrow ignores cellDisplayWidth and the Graphics passed in, and measures on a temporary
      /// bitmap instead.
      /// </summary>
      protected override int GetFittedDisplayHeight( AutoHeightMode mode, int cellDisplayWidth, Graphics graphics, bool printing )
      {
         switch( mode )
         {
            case AutoHeightMode.UseMinHeight:
               return this.ParentRow.MinHeight;

            case AutoHeightMode.AutoGrow:
               return this.GetTextFittedHeight();
         }

         return base.GetFittedDisplayHeight( mode, cellDisplayWidth, graphics, printing );
      }

      /// <summary>
      /// Width for one slanted line: the font height plus LabelOffset, divided by Sin when slanted.
      /// For example, 13 + 2 = 15 with Sin 0.5 gives 30.
      /// </summary>
      protected override int GetFittedDisplayWidth( AutoWidthMode mode, Graphics graphics, bool printing )
      {
         SlantLabelRow cellRow = this.ParentRow as SlantLabelRow;
         int angle = cellRow.Angle;
         int coeff = Convert.ToInt32(this.Font.GetHeight()) + cellRow.LabelOffset;

         int fittedDisplayWidth = coeff;
         if( angle < 90 )
            fittedDisplayWidth = Convert.ToInt32( coeff / cellRow.Sin ); 

         return fittedDisplayWidth;
      }

      /// <summary>
      /// Builds the outline from the cell's bounds in row coordinates. The bottom corners sit on
      /// the cell's last pixel row, and the top corners are shifted right by extraWidth. Example:
      /// Left 10, Right 60, Top 0, Bottom 40 and Tan 2 give extraWidth 20, so the bottom runs
      /// (10,39) to (59,39) and the top (30,0) to (79,0). An upright row gives a plain rectangle,
      /// and a negative width caches Empty.
      /// </summary>
      internal void CalculateTrapezoid()
      {
         SlantLabelRow cellRow = this.ParentRow as SlantLabelRow;         
         Rectangle unclippedRowRectangle = cellRow.RectangleToClient( this.RectangleToScreen( this.ClientRectangle ) );
         
         if( unclippedRowRectangle.Width < 0 )
         {
            m_cachedTrapezoid = Trapezoid.Empty;
            return;
         }

         Point bottomLeft = new Point( unclippedRowRectangle.Left, unclippedRowRectangle.Bottom - 1 );
         Point bottomRight = new Point( unclippedRowRectangle.Right - 1, unclippedRowRectangle.Bottom - 1 );

         int extraWidth = 0;

         if( cellRow.Angle < 90 )
            extraWidth = Convert.ToInt32( Math.Ceiling( unclippedRowRectangle.Bottom / cellRow.Tan ) );

         Point topLeft = new Point( unclippedRowRectangle.Left + extraWidth, unclippedRowRectangle.Top );
         Point topRight = new Point( unclippedRowRectangle.Right + extraWidth - 1, unclippedRowRectangle.Top );

         m_cachedTrapezoid = new Trapezoid( bottomLeft, bottomRight, topRight, topLeft );
      }

      internal Trapezoid GetCachedTrapezoid()
      {
         return m_cachedTrapezoid;
      }

      private Trapezoid m_cachedTrapezoid = Trapezoid.Empty;
   }

   /// <summary>
   /// Holds four corners in the order bottom-left, bottom-right, top-right, top-left. ToPointArray
   /// returns them in that order, so consecutive points trace the outline.
   /// </summary>
   public struct Trapezoid
   {
      public Point m_bottomLeft;
      public Point m_bottomRight;
      private Point m_topRight;
      private Point m_topLeft;

      public Trapezoid( Point bottomLeft, Point bottomRight, Point topRight, Point topLeft )
      {
         m_bottomLeft = bottomLeft;
         m_bottomRight = bottomRight;
         m_topRight = topRight;
         m_topLeft = topLeft;
      }

      public Point BottomLeft
      {
         get
         {
            return m_bottomLeft;
         }
      }

      public Point BottomRight
      {
         get
         {
            return m_bottomRight;
         }
      }

      public Point TopRight
      {
         get
         {
            return m_topRight;
         }
      }

      public Point TopLeft
      {
         get
         {
            return m_topLeft;
         }
      }

      public Point[] ToPointArray()
      {
         Point[] pointArray = new Point[ 4 ];
         pointArray[ 0 ] = m_bottomLeft;
         pointArray[ 1 ] = m_bottomRight;
         pointArray[ 2 ] = m_topRight;
         pointArray[ 3 ] = m_topLeft;
         return pointArray;
      }

      /// <summary>
      /// All four corners are at the origin. CalculateTrapezoid caches this for a cell whose width
      /// is negative.
      /// </summary>
      public static Trapezoid Empty = new Trapezoid( Point.Empty, Point.Empty, Point.Empty, Point.Empty );
   }
}
