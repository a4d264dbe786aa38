/*
 * Implements a row whose cells paint nothing and which draws merged spans instead. Each
 * MergeRegion in the row's list gets one background fill, a grid line on its right edge, and the
 * left cell's text laid across the whole span. Painting runs in four separate passes over the
 * list: compute every rectangle, fill every background, draw every right-edge line, then draw
 * every text. Because of this order, no region's fill covers another region's line or text.
 * Callers add regions through the MergeRegions list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Xceed.Grid;

namespace Xceed.PeldaVo
{
   public class MergedCellRow : HiddenCellsRow
   {
      public MergedCellRow()
      {
         m_mergeRegions = new List<MergeRegion>();
      }

      /// <summary>
      /// Clones each region into a new MergeRegion so that editing the clone's list leaves the
      /// template's list alone. Each copied region still refers to the same left cell object.
      /// </summary>
      protected MergedCellRow( MergedCellRow template )
         : base( template )
      {
         m_mergeRegions = new List<MergeRegion>();
         List<MergeRegion> mergedRegions = template.MergeRegions;
         for( int i = 0, count = mergedRegions.Count; i < count; i++ )
         {
            m_mergeRegions.Add( new MergeRegion( mergedRegions[ i ] ) );
         }
      }

      public MergedCellRow( Xceed.Grid.RowSelector rowSelector )
         : base( rowSelector )
      {
         m_mergeRegions = new List<MergeRegion>();
      }

      protected override Xceed.Grid.Row CreateInstance()
      {
         return new MergedCellRow( this );
      }

      public List<MergeRegion> MergeRegions
      {
         get
         {
            return m_mergeRegions;
         }
      }

      
      /// <summary>
      /// In AutoGrow mode, the height comes from measuring a region's display text wrapped to that
      /// region's merged width. A region with empty text falls back to the base minimum-height
      /// calculation. Other modes, or a row with no regions, use the base behaviour.
      /// </summary>
      protected override int GetFittedDisplayHeight( AutoHeightMode mode, Graphics graphics, bool printing )
      {
         if( mode == AutoHeightMode.AutoGrow )
         {
            foreach( MergeRegion mergeRegion in m_mergeRegions )
            {
               Xceed.Grid.Cell leftCell = mergeRegion.LeftCell;
               string displayText = leftCell.GetDisplayText();
               if( displayText.Length != 0 )
               {
                  using( StringFormat format = leftCell.GetDisplayStringFormat() )
                  {
                     // Reading RegionRectangle recalculates it, so the width reflects the current
                     // column layout.
                     int mergedWidth = mergeRegion.RegionRectangle.Width;
                     return (int)graphics.MeasureString( displayText, leftCell.Font, new SizeF( mergedWidth, -1 ), format ).Height;
                  }
               }
               else
               {
                  return base.GetFittedDisplayHeight( AutoHeightMode.UseMinHeight, graphics, printing );
               }
            }
         }

         return base.GetFittedDisplayHeight( mode, graphics, printing );
      }

      protected override void PaintBackground( GridPaintEventArgs e )
      {
         base.PaintBackground(e);

         int count = m_mergeRegions.Count;

         {
            // Calculate unclipped rect for every merge region.
            for( int i = 0; i < count; i++ )
            {
               // Each region has its own try/catch, so a region that fails is logged to the
               // console and the remaining regions still paint.
               try
               {
                  MergeRegion mergeRegion = m_mergeRegions[ i ];
                  mergeRegion.CalculateRegionRectangle();
               }
               catch( Exception exc )
               {
                  Console.WriteLine( exc ); 
               }
            }
         }

         {
            // Paint region rect
            for( int i = 0; i < count; i++ )
            {
               try
               {
                  MergeRegion mergeRegion = m_mergeRegions[ i ];
                  Rectangle regionRect = mergeRegion.GetCachedRegionRectangle();
                  // Skips regions cached as empty, which means scrolled out of view or never
                  // calculated successfully.
                  if( regionRect.Width < 0 || regionRect.Height < 0 || regionRect.IsEmpty )
                     continue;

                  this.PaintMergedRegionBackground( e, regionRect, mergeRegion.LeftCell.BackColor );
               }
               catch( Exception exc )
               {
                  Console.WriteLine( exc );
               }
            }
         }

         {
            // Draw no-brush vertical lines
            for( int i = 0; i < count; i++ )
            {
               try
               {
                  MergeRegion mergeRegion = m_mergeRegions[ i ];
                  Rectangle regionRect = mergeRegion.GetCachedRegionRectangle();
                  if( regionRect.Width < 0 || regionRect.Height < 0 || regionRect.IsEmpty )
                     continue;
               
                  // This runs after every fill, so no neighbouring fill covers it. Only the
                  // region's right edge gets a line, drawn with the grid's line pen.
                  e.Graphics.DrawLine( this.GridControl.GridLinePen, regionRect.Right, regionRect.Top, regionRect.Right, regionRect.Bottom );
               }
               catch( Exception exc )
               {
                  Console.WriteLine( exc );
               }
            }
         }

         {
            // Draw merged text
            for( int i = 0; i < count; i++ )
            {
               try
               {
                  MergeRegion mergeRegion = m_mergeRegions[ i ];
                  Rectangle regionRect = mergeRegion.GetCachedRegionRectangle();
                  if( regionRect.Width < 0 || regionRect.Height < 0 || regionRect.IsEmpty )
                     continue;

                  Xceed.Grid.Cell mergedCell = mergeRegion.LeftCell;
                  using( StringFormat format = mergedCell.GetDisplayStringFormat() )
                  {
                     // A null value becomes an empty string, which PaintMergedRegionForeground
                     // then skips.
                     string text = ( mergedCell.Value == null ) ? string.Empty : mergedCell.Value.ToString();
                     this.PaintMergedRegionForeground( e, regionRect, mergedCell.ForeColor, mergedCell.Font, text, format );
                  }
               }
               catch( Exception exc )
               {
                  Console.WriteLine( exc );
               }
            }
         }
      }

      /// <summary>
      /// A transparent region is left unpainted so the background from base.PaintBackground shows
      /// through. The same-colored outline adds the last pixel column and row. FillRectangle covers
      /// Width by Height pixels, while DrawRectangle reaches Right and Bottom inclusive.
      /// </summary>
      private void PaintMergedRegionBackground( Xceed.Grid.GridPaintEventArgs e, Rectangle rectangle, Color backColor )
      {
         if( backColor != Color.Transparent )
         {
            using( Brush brush = new SolidBrush( backColor ) )
            {
               e.Graphics.FillRectangle( brush, rectangle );
               using( Pen pen = new Pen( brush ) )
               {
                  e.Graphics.DrawRectangle( pen, rectangle );
               }
            }
         }
      }

      /// <summary>
      /// Shrinks the box by one pixel on each side before drawing. For example, a region at X 10
      /// with width 100 draws its text at X 11 with width 98. Empty text draws nothing.
      /// </summary>
      private void PaintMergedRegionForeground( Xceed.Grid.GridPaintEventArgs e, Rectangle rectangle, Color foreColor, Font font, string text, StringFormat stringFormat )
      {
         if( text.Length != 0 )
         {
            using( Brush brush = new SolidBrush( foreColor ) )
            {
               // Remove the borders width.
               rectangle.Width -= 2;
               rectangle.X += 1;
               rectangle.Height -= 2;
               rectangle.Y += 1;
               e.Graphics.DrawString( text, font, brush, rectangle, stringFormat );
            }
         }
      }
      
      private List<MergeRegion> m_mergeRegions;
   }
}
