/*
 * Base for expressions that yield an ImageSizing: EvaluateImageSizing, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluateImageSizingCore and returns its value
 * unchanged.
 */
using System;


namespace Xceed.Reporting.Paper
{
  internal abstract class ImageSizingExpression : TypedExpression
  {
    protected abstract ImageSizing EvaluateImageSizingCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public ImageSizing EvaluateImageSizing( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      ImageSizing sizing = this.EvaluateImageSizingCore( elementRenderer, environment );

      return sizing;
    }
  }
}
