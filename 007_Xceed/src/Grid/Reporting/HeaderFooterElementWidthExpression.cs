/*
 * Gives each of several header or footer elements an equal share of the page's margin width, and
 * returns NaN on an infinite page.
 */
using System;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
  internal class HeaderFooterElementWidthExpression : DoubleExpression
  {
    public HeaderFooterElementWidthExpression( int elementCount )
    {
      m_elementCount = elementCount;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnSetup;
      }
    }

    protected override double EvaluateDoubleCore( ElementRenderer elementRenderer, Environment environment )
    {
      double width = double.NaN;

      if( environment.IsCurrentPageInfinite() == false )
      {
        // Leaves 8 units between neighbours and takes 1 unit off each share. For a margin width of
        // 800 and 3 elements, (800 - 16) / 3 - 1 ≈ 260.33.
        width = ( ( environment.MarginBounds.Width - 8f * ( m_elementCount - 1 ) ) / m_elementCount ) - 1f;
      }

      return width;
    }

    private int m_elementCount;
  }
}
