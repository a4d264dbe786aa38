using System;


namespace Xceed.Reporting.Paper
{
  /// <summary>
  /// Carries the exception type for which the Exception event handler was called, alongside the
  /// message.
  /// </summary>
  internal class ExpressionException : Exception
  {
    // Type of the exception for which the handler of the Exception event was called
    public Type ExceptionType;

    public ExpressionException( Type exceptionType )
    {
      this.ExceptionType = exceptionType;
    }

    public ExpressionException( Type exceptionType, string message )
      : base( message )
    {
      this.ExceptionType = exceptionType;
    }
  }
}
