/*
 * Declares a typed expression for float results: EvaluateSingle, marked with the evaluation
 * attribute, returns what a subclass's EvaluateSingleCore produces.
 */
namespace Xceed.Reporting.Paper {
	using Xceed.Reporting.Paper.Render;

	internal abstract class SingleExpression : TypedExpression {
		#region Methods: Protected
		protected abstract float EvaluateSingleCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public float EvaluateSingle(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateSingleCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
