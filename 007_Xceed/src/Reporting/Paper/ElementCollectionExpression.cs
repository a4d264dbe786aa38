/*
 * Base for expressions that yield an ElementCollection: EvaluateElementCollection, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluateElementCollectionCore with the same renderer
 * and environment and returns its result unchanged.
 */
using Xceed.Reporting.Paper.Render;


namespace Xceed.Reporting.Paper
{
  internal abstract class ElementCollectionExpression : TypedExpression
  {
    protected abstract ElementCollection EvaluateElementCollectionCore( ElementRenderer elementRenderer, Environment environment );

    [ExpressionEvaluationMethod()]
    public ElementCollection EvaluateElementCollection( ElementRenderer elementRenderer, Environment environment )
    {
      ElementCollection elementCollection = this.EvaluateElementCollectionCore( elementRenderer, environment );

      return elementCollection;
    }
  }

}
