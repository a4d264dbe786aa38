/*
 * Declares a typed expression yielding a StepRuleCollection: the attributed
 * EvaluateStepRuleCollection forwards both arguments to a subclass's
 * EvaluateStepRuleCollectionCore and returns its result.
 */
namespace Xceed.Reporting.Paper {
	using Xceed.Reporting.Paper.Render;

	internal abstract class StepRuleCollectionExpression : TypedExpression {
		#region Methods: Protected
		protected abstract StepRuleCollection EvaluateStepRuleCollectionCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public StepRuleCollection EvaluateStepRuleCollection(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateStepRuleCollectionCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
