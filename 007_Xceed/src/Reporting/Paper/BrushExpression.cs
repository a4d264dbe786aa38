/*
 * Base for expressions that yield a Brush: EvaluateBrush, tagged with
 * ExpressionEvaluationMethodAttribute, delegates to EvaluateBrushCore and returns that brush as
 * is.
 */
using System;
using System.Drawing;


namespace Xceed.Reporting.Paper
{
  internal abstract class BrushExpression : TypedExpression
  {
    protected abstract Brush EvaluateBrushCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public Brush EvaluateBrush( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      Brush bruchColor = this.EvaluateBrushCore( elementRenderer, environment );

      return bruchColor;
    }
  }

}
