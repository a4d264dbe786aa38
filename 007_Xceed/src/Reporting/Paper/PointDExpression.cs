/*
 * Base for expressions that yield a PointD: EvaluatePointD, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluatePointDCore and returns its value unchanged.
 */
using System;


namespace Xceed.Reporting.Paper
{
  internal abstract class PointDExpression : TypedExpression
  {
    protected abstract PointD EvaluatePointDCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public PointD EvaluatePointD( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      PointD pointD = this.EvaluatePointDCore( elementRenderer, environment );

      return pointD;
    }
  }

}
