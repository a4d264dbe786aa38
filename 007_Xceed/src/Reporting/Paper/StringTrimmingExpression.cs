namespace Xceed.Reporting.Paper {
	using System.Drawing;
	using Xceed.Reporting.Paper.Render;

	/// <summary>
	/// Base for expressions that yield a StringTrimming; subclasses supply the value in
	/// EvaluateStringTrimmingCore and callers use EvaluateStringTrimming.
	/// </summary>
	internal abstract class StringTrimmingExpression : TypedExpression {
		#region Methods: Protected
		protected abstract StringTrimming EvaluateStringTrimmingCore(ElementRenderer elementRenderer, Environment environment);
		#endregion

		#region Methods: Public
		[ExpressionEvaluationMethod]
		public StringTrimming EvaluateStringTrimming(ElementRenderer elementRenderer, Environment environment) {
			var result = this.EvaluateStringTrimmingCore(elementRenderer, environment);
			return result;
		}
		#endregion
	}
}
