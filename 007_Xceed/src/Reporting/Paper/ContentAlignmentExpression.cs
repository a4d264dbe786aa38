/*
 * Base for expressions that yield a ContentAlignment: EvaluateContentAlignment, tagged with
 * ExpressionEvaluationMethodAttribute, forwards the renderer and environment to
 * EvaluateContentAlignmentCore and returns its result.
 */
using System;
using System.Drawing;


namespace Xceed.Reporting.Paper
{
  internal abstract class ContentAlignmentExpression : TypedExpression
  {
    protected abstract ContentAlignment EvaluateContentAlignmentCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public ContentAlignment EvaluateContentAlignment( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      ContentAlignment align = this.EvaluateContentAlignmentCore( elementRenderer, environment );

      return align;
    }
  }

}
