/*
 * Declares a typed expression for StringAlignment values: EvaluateStringAlignment carries the
 * evaluation attribute and returns whatever a subclass's EvaluateStringAlignmentCore computes.
 */
namespace Xceed.Reporting.Paper {
	using System.Drawing;
	using Xceed.Reporting.Paper.Render;

	internal abstract class StringAlignmentExpression : TypedExpression {
		#region Methods: Protected
		protected abstract StringAlignment EvaluateStringAlignmentCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public StringAlignment EvaluateStringAlignment(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateStringAlignmentCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
