/*
 * A drawable line element built on BorderElement, whose orientation is set by the vertical flag
 * passed to the base constructor. Each constructor funnels into Initialize, which settles the pen,
 * so a freshly built Line always has a non-null pen. The color and width overloads build a new
 * Pen, while the Pen overload keeps the caller's instance. A PenExpression with its own schedule
 * can sit beside the fixed pen, and LineRenderer draws the element.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using Xceed.Reporting.Paper.Render;
namespace Xceed.Reporting.Paper
{
   [DefaultRenderer(typeof( LineRenderer ))]   
   internal class Line : BorderElement
   {
      #region INTERNAL FIELDS
      protected Pen            PenInternal;
      protected PenExpression   PenExpressionInternal;
      protected ExpressionSchedule PenExpressionScheduleInternal; 
    
      #endregion //INTERNAL FIELDS

      #region LIFETIME

      /// <summary>
      /// The parameterless form is horizontal, the same as passing false.
      /// </summary>
      public Line() : base( false )
      {
        Initialize( null );
      }

      public Line( bool vertical ) : base( vertical )
      {
        Initialize( null );
      }

      public Line( bool vertical , Color color ) : base( vertical )
      {
        Initialize( new Pen( color ) );
      }

      public Line( bool vertical , Color color , float penWidth ) : base( vertical )
      {
        Initialize( new Pen( color, penWidth ) );
      }

      /// <summary>
      /// The given pen is stored as is, not copied; passing null yields the default black pen.
      /// </summary>
      public Line( bool vertical , Pen pen ) : base( vertical )
      {
        Initialize( pen );
      }
   
      /// <summary>
      /// A null pen falls back to a new 1-pixel black pen. The pen schedule starts at EveryPage,
      /// which the PenExpressionSchedule attribute also names as its default.
      /// </summary>
      private void Initialize( Pen pen )
      {
        if( pen == null )
        {
          pen = new Pen( Color.Black );
        }
        PenInternal = pen;
        PenExpressionInternal = null;
        PenExpressionScheduleInternal = ExpressionSchedule.EveryPage; 
      }

     protected override void Dispose( bool disposeManagedResources )
     {
       base.Dispose (disposeManagedResources);
     }

		#endregion //LIFETIME

      #region PUBLIC CLR PROPERTIES
      [DefaultValueAttribute(typeof(Color), "System.Drawing.Color.Black")]
      public Pen Pen
      {
        get
        {
          return PenInternal;
        }
        set
        {
          // The setter has no null check, so unlike the constructor path, a null assigned here
          // stays null.
          PenInternal = value;
        }
      }

      [DefaultValueAttribute( null )]
      public PenExpression PenExpression
      {
        get { return PenExpressionInternal; }
        set { PenExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule PenExpressionSchedule
      {
        get { return PenExpressionScheduleInternal; }
        set { PenExpressionScheduleInternal = value; }
      }
      #endregion //PUBLIC CLR PROPERTIES
   }
}
