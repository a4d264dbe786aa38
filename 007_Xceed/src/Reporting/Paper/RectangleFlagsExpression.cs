/*
 * Declares a typed expression yielding RectangleFlags: the attributed EvaluateRectangleFlags hands
 * both arguments to a subclass's EvaluateRectangleFlagsCore and returns its value.
 */
namespace Xceed.Reporting.Paper {
	using Xceed.Reporting.Paper.Render;

	internal abstract class RectangleFlagsExpression : TypedExpression {
		#region Methods: Protected
		protected abstract RectangleFlags EvaluateRectangleFlagsCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public RectangleFlags EvaluateRectangleFlags(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateRectangleFlagsCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
