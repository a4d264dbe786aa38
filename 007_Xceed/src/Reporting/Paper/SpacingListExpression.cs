/*
 * Declares a typed expression yielding a SpacingList: EvaluateSpacingList, marked with the
 * evaluation attribute, returns what a subclass's EvaluateSpacingListCore builds.
 */
namespace Xceed.Reporting.Paper {
	using Xceed.Reporting.Paper.Render;

	internal abstract class SpacingListExpression : TypedExpression {
		#region Methods: Protected
		protected abstract SpacingList EvaluateSpacingListCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public SpacingList EvaluateSpacingList(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateSpacingListCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
