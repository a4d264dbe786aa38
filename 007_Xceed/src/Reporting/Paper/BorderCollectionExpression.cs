/*
 * Base for expressions that yield borders. EvaluateBorderCollection forwards to the derived core
 * method and passes its result through unchanged, including the null that the group borders
 * expression returns for hidden groups.
 */
using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
  internal abstract class BorderCollectionExpression : TypedExpression
  {
    [ExpressionEvaluationMethod]
    public BorderCollection EvaluateBorderCollection( ElementRenderer elementRenderer, Environment environment )
    {
      BorderCollection result = this.EvaluateBorderCollectionCore( elementRenderer, environment );
      return result;
    }

    protected abstract BorderCollection EvaluateBorderCollectionCore( ElementRenderer elementRenderer, Environment environment );

    protected BorderCollectionExpression()
      : base()
    {
    }
  }
}
