/*
 * Declares a typed expression yielding a RectangleF: EvaluateRectangleF carries the evaluation
 * attribute and returns whatever the subclass's EvaluateRectangleFCore computes.
 */
namespace Xceed.Reporting.Paper {
	using System.Drawing;
	using Xceed.Reporting.Paper.Render;

	internal abstract class RectangleFExpression : TypedExpression {
		#region Methods: Protected
		protected abstract RectangleF EvaluateRectangleFCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public RectangleF EvaluateRectangleF(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateRectangleFCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
