/*
 * Declares a typed expression for SizeF results: EvaluateSizeF carries the evaluation attribute
 * and forwards to a subclass's EvaluateSizeFCore.
 */
namespace Xceed.Reporting.Paper {
	using System.Drawing;
	using Xceed.Reporting.Paper.Render;

	internal abstract class SizeFExpression : TypedExpression {
		#region Methods: Protected
		protected abstract SizeF EvaluateSizeFCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public SizeF EvaluateSizeF(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateSizeFCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
