/*
 * Reads a string column of the data source's current record, optionally cuts out a substring, and
 * returns null for database nulls. When the field or reader cannot be used, it returns an error
 * message as text. Evaluation is scheduled at setup.
 */
namespace Xceed.Reporting.Paper {
	using System;
	using System.Data;
	using Xceed.Reporting.Paper.Render;

	internal class StringFieldExpression : StringExpression {
		#region Constructors
		/// <summary>
		/// A field index of -1 and a null name both mean that the value is not given.
		/// </summary>
		public StringFieldExpression(string fieldName, DataSource dataSource) : this(fieldName, -1, dataSource) {
		}

		public StringFieldExpression(int fieldIndex, DataSource dataSource) : this(null, fieldIndex, dataSource) {
		}

		public StringFieldExpression(DataSource dataSource) : this(null, -1, dataSource) {
		}

		protected StringFieldExpression(String fieldName, int fieldIndex, DataSource dataSource) {
			this.FieldName = fieldName;
			this.FieldIndex = fieldIndex;
			this.DataSource = dataSource;
		}
		#endregion Constructors

		public String FieldName;
		public int FieldIndex;
		public DataSource DataSource;
		public int SubStringIndex = -1;
		public int SubStringLength = -1;

		#region Methods: Protected
		protected override string EvaluateStringCore(ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {
			String result;
			Expression.Errors error;

			// The index that GetFieldIndex resolves is stored back in FieldIndex, so later
			// evaluations start from it.
			int fieldIndex = this.GetFieldIndex(this.FieldName, this.FieldIndex, this.DataSource);
			if ((fieldIndex >= 0) && (this.DataSource != null) && (this.DataSource.IsReaderReady())) {
				this.FieldIndex = fieldIndex;
				var reader = this.DataSource.Reader;

				if (!reader.IsDBNull(fieldIndex)) {
					result = reader.GetString(fieldIndex);

					// With "abcdefg": index 2 and length 3 give "cde", index 2 alone gives
					// "cdefg", and length 3 alone gives "abc". Substring throws
					// ArgumentOutOfRangeException when the range passes the end of the string.
					if (this.SubStringIndex >= 0 || this.SubStringLength >= 0) {
						if (this.SubStringIndex >= 0) {
							if (this.SubStringLength >= 0) {
								result = result.Substring(this.SubStringIndex, this.SubStringLength);
							} else {
								result = result.Substring(this.SubStringIndex);
							}
						} else {
							result = result.Substring(0, this.SubStringLength);
						}
					}
				} else {
					result = null;
				}
			} else {
				// Error cases return readable text instead of throwing, so the message appears
				// where the field value would.
				error = this.GetFieldError(this.FieldName, this.FieldIndex, this.DataSource);

				switch (error) {
					case Expression.Errors.NoDataSource:
						result = "No data source";
						break;

					case Expression.Errors.DataReaderNotReady:
						result = "Not ready: " + this.DataSource.ToString();
						break;

					case Expression.Errors.BadFieldName:
						result = string.Format("Bad field name: {0}", this.FieldName);
						break;

					case Expression.Errors.BadFieldIndex:
						result = String.Format("Bad field index: {0}", this.FieldIndex);
						break;

					default:
						result = "Unknown error";
						break;
				}
			}

			return result;
		}
		#endregion

		#region Properties: Public
		public override ExpressionSchedule EvaluationSchedule {
			get {
				return ExpressionSchedule.OnSetup;
			}
		}
		#endregion
	}
}
