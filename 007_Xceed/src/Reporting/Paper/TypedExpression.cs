/*
 * Common abstract base of the typed expressions, adding no members.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
  internal abstract class TypedExpression : Expression
  {
    public TypedExpression() : base()
    {
    }
  }
}
