/*
 * Base for expressions that yield a double. The public EvaluateDouble, marked as the evaluation
 * method, only forwards to the derived EvaluateDoubleCore and returns its result, NaN included.
 */
using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
  internal abstract class DoubleExpression : TypedExpression
  {
    [ExpressionEvaluationMethod]
    public double EvaluateDouble( ElementRenderer elementRenderer, Environment environment )
    {
      double result = this.EvaluateDoubleCore( elementRenderer, environment );
      return result;
    }

    protected abstract double EvaluateDoubleCore( ElementRenderer elementRenderer, Environment environment );

    protected DoubleExpression()
      : base()
    {
    }
  }
}
