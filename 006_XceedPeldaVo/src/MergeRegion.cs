/*
 * Describes a horizontal span of cells in one row, given by its leftmost cell and a count of
 * columns. It computes the rectangle the span covers in the parent row's client coordinates and
 * caches it. RegionRectangle recalculates on every read. GetCachedRegionRectangle returns only
 * what the last calculation stored, so callers must calculate in each paint pass before reading
 * the cache.
 */
using System;
using System.Drawing;

namespace Xceed.PeldaVo
{
   public class MergeRegion
   {
      public MergeRegion( Xceed.Grid.Cell leftCell, int numberOfColumnToMerge )
      {
         if( leftCell == null )
            throw new NullReferenceException( "leftCell" );

         if( numberOfColumnToMerge < 1 )
            throw new ArgumentOutOfRangeException( "numberOfColumnToMerge" );

         m_leftCell = leftCell;
         m_numberOfColumnToMerge = numberOfColumnToMerge;
      }

      /// <summary>
      /// Copies the anchor and count, and the copy refers to the same left cell object as the
      /// template.
      /// </summary>
      public MergeRegion( MergeRegion template )
      {
         m_leftCell = template.m_leftCell;
         m_numberOfColumnToMerge = template.m_numberOfColumnToMerge;
      }

      public Rectangle RegionRectangle
      {
         get
         {
            this.CalculateRegionRectangle();
            return m_cachedRectangle;
         }
      }

      public Xceed.Grid.Cell LeftCell
      {
         get
         {
            return m_leftCell;
         }
         set
         {
            if( value == null )
               throw new ArgumentNullException( "LeftCell" );

            m_leftCell = value;
         }
      }

      public int NumberOfColumnToMerge
      {
         get
         {
            return m_numberOfColumnToMerge;
         }
         set
         {
            if( value < 1 )
               throw new ArgumentOutOfRangeException( "NumberOfColumnToMerge" );

            m_numberOfColumnToMerge = value;
         }
      }

      /// <summary>
      /// Example: a left cell at visible index 2 with a count of 3 spans visible indexes 2 to 4,
      /// while a count of 1 covers only the left cell. Any exception is written to the console and
      /// leaves the previous cached rectangle in place.
      /// </summary>
      internal void CalculateRegionRectangle()
      {
         try
         {
            Xceed.Grid.Cell leftCell = this.LeftCell;
            Xceed.Grid.CellRow parentRow = leftCell.ParentRow;

            int leftVisibleIndex = leftCell.ParentColumn.VisibleIndex;
            int rightVisibleIndex = leftVisibleIndex + this.NumberOfColumnToMerge - 1;

            // With a count of at least 1, this only happens when the addition wraps past
            // int.MaxValue.
            if( rightVisibleIndex < leftVisibleIndex )
            {
               m_cachedRectangle = Rectangle.Empty;
               return;
            }

            Xceed.Grid.Column rightColumn = leftCell.ParentGrid.Columns.GetColumnAtVisibleIndex( rightVisibleIndex );
            Xceed.Grid.Cell rightCell = parentRow.Cells[ rightColumn.FieldName ];
            Rectangle leftRectangle = parentRow.RectangleToClient( leftCell.RectangleToScreen( leftCell.ClientRectangle ) );
            Rectangle rightRectangle = parentRow.RectangleToClient( rightCell.RectangleToScreen( rightCell.ClientRectangle ) );
            // Right and bottom are reduced by one so they are inclusive pixel positions, which is
            // what DrawRectangle and DrawLine expect.
            Rectangle unclippedRectangle = Rectangle.FromLTRB( leftRectangle.Left, leftRectangle.Top, rightRectangle.Right - 1, rightRectangle.Bottom - 1 );
            Rectangle intersectedRectangle = Rectangle.Intersect( parentRow.DisplayRectangle, unclippedRectangle );

            // A span scrolled completely out of the row's display area is cached as empty, so
            // painting skips it. A partly visible span keeps its unclipped bounds.
            if( intersectedRectangle.Width < 1 || intersectedRectangle.Height < 1 )
               unclippedRectangle = Rectangle.Empty;

            m_cachedRectangle = unclippedRectangle;
         }
         catch( Exception e )
         {
            Console.WriteLine( e );
         }
      }

      internal Rectangle GetCachedRegionRectangle()
      {
         return m_cachedRectangle;
      }

      private Xceed.Grid.Cell m_leftCell;
      private int m_numberOfColumnToMerge;
      private Rectangle m_cachedRectangle = Rectangle.Empty;
   }
}
