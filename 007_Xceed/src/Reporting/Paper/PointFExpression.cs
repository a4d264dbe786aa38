/*
 * Declares a typed expression for PointF results: the attributed EvaluatePointF passes the
 * renderer and environment to a subclass's EvaluatePointFCore and returns its value.
 */
namespace Xceed.Reporting.Paper {
	using System.Drawing;
	using Xceed.Reporting.Paper.Render;

	internal abstract class PointFExpression : TypedExpression {
		#region Methods: Protected
		protected abstract PointF EvaluatePointFCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public PointF EvaluatePointF(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluatePointFCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
