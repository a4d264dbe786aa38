/*
 * Base for expressions that yield a Font: EvaluateFont, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluateFontCore and returns that font unchanged.
 */
using System;
using System.Drawing;


namespace Xceed.Reporting.Paper
{
  internal abstract class FontExpression : TypedExpression
  {
    protected abstract Font EvaluateFontCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public Font EvaluateFont( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      Font font = this.EvaluateFontCore( elementRenderer, environment );

      return font;
    }
  }

}
