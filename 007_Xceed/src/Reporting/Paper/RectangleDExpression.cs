/*
 * Declares a typed expression for RectangleD results: EvaluateRectangleD, marked with the
 * evaluation attribute, forwards to a subclass's EvaluateRectangleDCore and returns its value.
 */
namespace Xceed.Reporting.Paper {
	using Xceed.Reporting.Paper.Render;

	internal abstract class RectangleDExpression : TypedExpression {
		#region Methods: Protected
		protected abstract RectangleD EvaluateRectangleDCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public RectangleD EvaluateRectangleD(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateRectangleDCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
