/*
 * Base for expressions that yield a FontStyle: EvaluateFontStyle, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluateFontStyleCore and returns its value
 * unchanged.
 */
using System;
using System.Drawing;


namespace Xceed.Reporting.Paper
{
  internal abstract class FontStyleExpression : TypedExpression
  {
    protected abstract FontStyle EvaluateFontStyleCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public FontStyle EvaluateFontStyle( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      FontStyle style = this.EvaluateFontStyleCore( elementRenderer, environment );

      return style;
    }
  }

}
