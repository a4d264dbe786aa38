/*
 * Base for expressions that yield an ElementContainerList: EvaluateElementContainerList, tagged
 * with ExpressionEvaluationMethodAttribute, calls EvaluateElementContainerListCore with the same
 * renderer and environment and returns its result unchanged.
 */
using System;


namespace Xceed.Reporting.Paper
{
  internal abstract class ElementContainerListExpression : TypedExpression
  {
    protected abstract ElementContainerList EvaluateElementContainerListCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public ElementContainerList EvaluateElementContainerList( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      ElementContainerList elementContainerList = this.EvaluateElementContainerListCore( elementRenderer, environment );

      return elementContainerList;
    }
  }

}
