/*
 * Declares a typed expression for SizeD results: the attributed EvaluateSizeD returns the value
 * computed by a subclass's EvaluateSizeDCore.
 */
namespace Xceed.Reporting.Paper {
	using Xceed.Reporting.Paper.Render;

	internal abstract class SizeDExpression : TypedExpression {
		#region Methods: Protected
		protected abstract SizeD EvaluateSizeDCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public SizeD EvaluateSizeD(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateSizeDCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
