/*
 * Base for expressions that yield a Layouter: EvaluateLayouter, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluateLayouterCore and returns its result
 * unchanged.
 */
using Xceed.Reporting.Paper.Render;


namespace Xceed.Reporting.Paper
{
  internal abstract class LayouterExpression : TypedExpression
  {
    protected abstract Layouter EvaluateLayouterCore( ElementRenderer elementRenderer, Environment environment );

    [ExpressionEvaluationMethod()]
    public Layouter EvaluateLayouter( ElementRenderer elementRenderer, Environment environment )
    {
      Layouter objectsToDisplay = this.EvaluateLayouterCore( elementRenderer, environment );

      return objectsToDisplay;
    }
  }

}
