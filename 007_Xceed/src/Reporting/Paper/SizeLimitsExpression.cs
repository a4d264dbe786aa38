/*
 * Declares a typed expression yielding SizeLimits: the attributed EvaluateSizeLimits passes the
 * renderer and environment to a subclass's EvaluateSizeLimitsCore and returns its value.
 */
namespace Xceed.Reporting.Paper {
	using Xceed.Reporting.Paper.Render;

	internal abstract class SizeLimitsExpression : TypedExpression {
		#region Methods: Protected
		protected abstract SizeLimits EvaluateSizeLimitsCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public SizeLimits EvaluateSizeLimits(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateSizeLimitsCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
