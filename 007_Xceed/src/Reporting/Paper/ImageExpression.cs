/*
 * Base for expressions that yield a System.Drawing.Image: EvaluateImage, tagged with
 * ExpressionEvaluationMethodAttribute, calls EvaluateImageCore and returns that image unchanged.
 */
using System;
using System.Drawing;


namespace Xceed.Reporting.Paper
{
  internal abstract class ImageExpression : TypedExpression
  {
    protected abstract System.Drawing.Image EvaluateImageCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public System.Drawing.Image EvaluateImage( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      System.Drawing.Image image = this.EvaluateImageCore( elementRenderer, environment );

      return image;
    }
  }

}
