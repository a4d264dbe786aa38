/*
 * Base for expressions that yield an Axis: EvaluateAxis, tagged with
 * ExpressionEvaluationMethodAttribute, calls the subclass's EvaluateAxisCore and returns its
 * result unchanged.
 */
using Xceed.Reporting.Paper.Render;


namespace Xceed.Reporting.Paper
{
  internal abstract class AxisExpression : TypedExpression
  {
    protected abstract Axis EvaluateAxisCore( ElementRenderer elementRenderer, Environment environment );

    [ExpressionEvaluationMethod()]
    public Axis EvaluateAxis( ElementRenderer elementRenderer, Environment environment )
    {
      Axis axis = this.EvaluateAxisCore( elementRenderer, environment );

      return axis;
    }
  }

}
