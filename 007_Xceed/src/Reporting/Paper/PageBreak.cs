/*
 * An element that marks a page break along an Axis and is drawn by PageBreakRenderer. The axis has
 * no field of its own; it is packed into bits 9 and 10 of the inherited Flags word, with an
 * optional AxisExpression and its schedule kept beside it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using Xceed.Reporting.Paper.Render;
using ArrayList = System.Collections.ArrayList;
namespace Xceed.Reporting.Paper
{
   [DefaultRenderer( typeof( PageBreakRenderer ) )]
   internal class PageBreak : Element
   {
      #region EXPOSED ENUMS
      private enum FlagBits
      {
        Axis       = 9 
      }
      [System.FlagsAttribute]
      private enum FlagMasks
      {
        Axis       = 0x0600   // Aligns the bits 9 and 10.
      }
      #endregion

      #region INTERNAL FIELDS
      protected AxisExpression  AxisExpressionInternal;
      protected ExpressionSchedule AxisExpressionScheduleInternal;
      #endregion //INTERNAL FIELDS

      #region LIFETIME

      /// <summary>
      /// With no axis given, the break starts as Axis.None, matching the DefaultValue attribute.
      /// </summary>
      public PageBreak(): base()
      {
        Initialize( Axis.None );
      }

      public PageBreak( Axis axis ) : base()
      {
        Initialize( axis );
      }

      private void Initialize( Axis axis )
      {
        this.Axis = axis;
        AxisExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      }
      #endregion

      #region PUBLIC CLR PROPERTIES
      [DefaultValueAttribute( Axis.None )]
      public Axis Axis 
      { 
        get 
        {
            return   ( Axis )( ( Flags & ( Int32 )FlagMasks.Axis )
                             >> ( Int32 )FlagBits.Axis ); 
        }
        // The old bits are cleared first, then the new value is shifted into place and masked, so
        // the two bits hold 0 to 3. For example, value 1 gives 1 << 9 = 0x200, and the getter
        // reads (0x200 & 0x600) >> 9 = 1. Any higher bits of a larger value are dropped.
        set
        {
            Flags &= ~( Int32 )FlagMasks.Axis;
            Flags |=  ( Int32 )value 
                   << ( Int32 )FlagBits.Axis
                   &  ( Int32 )FlagMasks.Axis;
        }
      }

      [DefaultValueAttribute( null )]
      public AxisExpression AxisExpression
      {
        get { return AxisExpressionInternal; }
        set { AxisExpressionInternal = value; }
      }
      
      [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      public ExpressionSchedule AxisExpressionSchedule
      {
        get { return AxisExpressionScheduleInternal; }
        set { AxisExpressionScheduleInternal = value; }
      }
      #endregion //PUBLIC CLR PROPERTIES
   }
}
