/*
 * Base for expressions that yield text. The public EvaluateString, marked as the evaluation
 * method, only forwards to the derived EvaluateStringCore and returns its result.
 */
using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
  internal abstract class StringExpression : TypedExpression
  {
    [ExpressionEvaluationMethod]
    public string EvaluateString( ElementRenderer elementRenderer, Environment environment )
    {
      string result = this.EvaluateStringCore( elementRenderer, environment );
      return result;
    }

    protected abstract string EvaluateStringCore( ElementRenderer elementRenderer, Environment environment );

    protected StringExpression()
      : base()
    {
    }
  }
}
