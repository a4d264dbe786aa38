/*
 * Defines a row type whose cells are all HiddenCell instances, so the row's own cells paint
 * nothing. CreateCell and CellType both name HiddenCell, and CreateInstance clones to the same
 * type. By default the row cannot become current or be selected, is read-only, and is at least 17
 * pixels tall.
 */
using System;
using Xceed.Grid;

namespace Xceed.PeldaVo
{
   public class HiddenCellsRow : Xceed.Grid.CellRow
   {
      public HiddenCellsRow()
      {
      }
      protected HiddenCellsRow( HiddenCellsRow template )
         : base( template )
      {
      }

      public HiddenCellsRow( Xceed.Grid.RowSelector rowSelector )
         : base( rowSelector )
      {
      }

      protected override Xceed.Grid.Row CreateInstance()
      {
         return new HiddenCellsRow( this );
      }
      
      /// <summary>
      /// Every cell created for this row is a HiddenCell. Derived rows such as MergedCellRow must
      /// therefore draw any visible content themselves.
      /// </summary>
      protected override Xceed.Grid.Cell CreateCell( Xceed.Grid.Column parentColumn )
      {
         return new HiddenCell( parentColumn );
      }

      protected override Type CellType
      {
         get
         {
            return typeof( HiddenCell );
         }
      }

      public override bool IsReadOnlyAmbient
      {
         get
         {
            return false;
         }
      }

      protected override bool DefaultCanBeCurrent
      {
         get
         {
            return false;
         }
      }

      protected override bool DefaultCanBeSelected
      {
         get
         {
            return false;
         }
      }

      protected override bool DefaultReadOnly
      {
         get
         {
            return true;
         }
      }

      protected override int DefaultMinHeight
      {
         get
         {
            return 17;
         }
      }
   }
}
