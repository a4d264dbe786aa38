using System;
using System.Drawing;


namespace Xceed.Reporting.Paper
{
  /// <summary>
  /// Abstract base for expressions that yield an Image; subclasses implement EvaluateImageCore.
  /// </summary>
  internal abstract class ImageExpression : TypedExpression
  {
    protected abstract Image EvaluateImageCore( Render.ElementRenderer elementRenderer, Render.Environment environment );

    [ExpressionEvaluationMethod()]
    public Image EvaluateImage( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      Image image = this.EvaluateImageCore( elementRenderer, environment );

      return image;
    }
  }

}
