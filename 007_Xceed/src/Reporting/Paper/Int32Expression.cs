/*
 * Base for expressions that yield an int: EvaluateInt32, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluateInt32Core and returns its value unchanged.
 */
using System;


namespace Xceed.Reporting.Paper
{
  internal abstract class Int32Expression : TypedExpression
  {
    protected abstract int EvaluateInt32Core( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public int EvaluateInt32( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      int integer = this.EvaluateInt32Core( elementRenderer, environment );

      return integer;
    }
  }

}
