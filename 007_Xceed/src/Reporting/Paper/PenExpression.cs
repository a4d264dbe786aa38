/*
 * Base for expressions that yield a Pen: EvaluatePen, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluatePenCore and returns that pen unchanged.
 */
using System;
using System.Drawing;


namespace Xceed.Reporting.Paper
{
  internal abstract class PenExpression : TypedExpression
  {
    protected abstract Pen EvaluatePenCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public Pen EvaluatePen( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      Pen pen = this.EvaluatePenCore( elementRenderer, environment );
      
      return pen;
    }
  }

}
