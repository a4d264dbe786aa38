/*
 * Base for expressions that yield a report element. The public EvaluateElement, marked as the
 * evaluation method, only forwards to EvaluateElementCore, which may return a group or a page
 * break.
 */
using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
  internal abstract class ElementExpression : TypedExpression
  {
    [ExpressionEvaluationMethod]
    public Element EvaluateElement( ElementRenderer elementRenderer, Environment environment )
    {
      Element result = this.EvaluateElementCore( elementRenderer, environment );
      return result;
    }

    protected abstract Element EvaluateElementCore( ElementRenderer elementRenderer, Environment environment );

    protected ElementExpression()
      : base()
    {
    }
  }
}
