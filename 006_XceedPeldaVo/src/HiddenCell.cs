/*
 * Defines a grid cell that holds a value but draws nothing. It keeps the value in its own field,
 * paints neither background nor foreground, reports empty borders and offers no cell viewer
 * manager, so whatever its row paints in its place is what shows. Color changes invalidate the
 * whole parent row so that row-level drawing picks them up.
 */
using System;

namespace Xceed.PeldaVo
{
   public class HiddenCell : Xceed.Grid.Cell
   {
      /// <summary>
      /// CreateInstance calls this when the cell is cloned. It copies m_value by hand because the
      /// value lives here and not in the base cell.
      /// </summary>
      protected HiddenCell( HiddenCell template )
         : base( template )
      {
         m_value = template.m_value;
      }

      public HiddenCell( Xceed.Grid.Column parentColumn )
         : base( parentColumn )
      {
      }

      protected override Xceed.Grid.Cell CreateInstance()
      {
         return new HiddenCell( this );
      }

      public override Xceed.Grid.Borders Borders
      {
         get
         {
            return Xceed.Grid.Borders.Empty;
         }
      }

      protected override void OnBackColorChanged( EventArgs e )
      {
         base.OnBackColorChanged( e );
         this.ParentRow.Invalidate();
      }

      protected override void OnForeColorChanged( EventArgs e )
      {
         base.OnForeColorChanged( e );
         this.ParentRow.Invalidate();
      }

      protected override void SetValue( object value )
      {
         m_value = value;
      }

      protected override object GetValue()
      {
         return m_value;
      }

      protected override void PaintBackground( Xceed.Grid.GridPaintEventArgs e )
      {
      }

      protected override void PaintForeground( Xceed.Grid.GridPaintEventArgs e )
      {
      }

      public override bool IsCellViewerManagerAmbient
      {
         get
         {
            return false;
         }
      }

      protected override Xceed.Grid.Viewers.CellViewerManager DefaultCellViewerManager
      {
         get
         {
            return null;
         }
      }

      private object m_value;
   }
}
