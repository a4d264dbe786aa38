/*
 * Base for expressions that yield a Color: EvaluateColor, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluateColorCore and returns its value unchanged.
 */
using System;
using System.Drawing;


namespace Xceed.Reporting.Paper
{
  internal abstract class ColorExpression : TypedExpression
  {
    protected abstract Color EvaluateColorCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public Color EvaluateColor( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      Color color = this.EvaluateColorCore( elementRenderer, environment );

      return color;
    }
  }

}
