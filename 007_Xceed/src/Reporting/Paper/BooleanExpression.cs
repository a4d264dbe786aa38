/*
 * Base for expressions that yield a bool. The public EvaluateBoolean, marked as the evaluation
 * method, only forwards the renderer and environment to the derived EvaluateBooleanCore and
 * returns its result.
 */
using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
  internal abstract class BooleanExpression : TypedExpression
  {
    [ExpressionEvaluationMethod]
    public bool EvaluateBoolean( ElementRenderer elementRenderer, Environment environment )
    {
      bool result = this.EvaluateBooleanCore( elementRenderer, environment );
      return result;
    }

    protected abstract bool EvaluateBooleanCore( ElementRenderer elementRenderer, Environment environment );

    protected BooleanExpression()
      : base()
    {
    }
  }
}
