/*
 * Defines two exception types for POP3 messages, a general one and one for a missing boundary.
 * Each keeps the constructor's text in its own field and returns that field from ToString.
 */
using System;


namespace MeldeTo.Util.Pop3
{
		

		public class Pop3MessageException : Exception
		{
			string m_exceptionString;

			public Pop3MessageException()
			{
				m_exceptionString = null;
			}

			public Pop3MessageException(string exceptionString)
			{
				m_exceptionString = exceptionString;
			}

			/// <summary>
			/// Passes the text and the inner exception to the base class only, so Message holds the
			/// text while the field that ToString returns stays null.
			/// </summary>
			public Pop3MessageException(string exceptionString, Exception ex)
				:	base(exceptionString, ex)
			{
			}

			public override string ToString()
			{
				return m_exceptionString;
			}

		}

		public class Pop3MissingBoundaryException : Exception
		{
			string m_exceptionString;

			public Pop3MissingBoundaryException()
			{
				m_exceptionString = null;
			}

			public Pop3MissingBoundaryException(string exceptionString)
			{
				m_exceptionString = exceptionString;
			}

			public Pop3MissingBoundaryException(string exceptionString, Exception ex)
				:	base(exceptionString, ex)
			{
			}

			public override string ToString()
			{
				return m_exceptionString;
			}

		}

}
